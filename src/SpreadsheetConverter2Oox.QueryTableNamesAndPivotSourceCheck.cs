public static partial class SpreadsheetConverter2Oox {
    
    /// <summary>
    /// Emits query-table entries for the first cell that follows the context node, and nothing
    /// else. It first requires at least one following sibling that matches name filter 19. It then
    /// scans the following siblings for the first one whose written qualified name is
    /// "table:table-cell" or "table:covered-table-cell". From that cell it derives a column value
    /// and hands it, together with rowNumber, SheetId and tableName, to
    /// ApplyQueryTableNextCellTemplates. The match compares the prefix text, not the namespace URI,
    /// so a cell written with any other prefix is skipped.
    /// </summary>
    private static void WriteCoveredCellQueryTableDefinedNames(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> colNumber, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> rowNumber, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> SheetId, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> tableName) {
        // The iterators are structs reused through Create, so each Create call restarts the
        // iterator over a new node or filter.
        System.Xml.Xsl.Runtime.FollowingSiblingIterator siblingRows = default(System.Xml.Xsl.Runtime.FollowingSiblingIterator);
        System.Xml.Xsl.Runtime.FollowingSiblingIterator siblingNodes = default(System.Xml.Xsl.Runtime.FollowingSiblingIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator documentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator metaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator generatorIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Each SyncToNavigator call moves this one navigator back to the context node. A failed
        // MoveToAttribute therefore never leaves it stranded on another node.
        System.Xml.XPath.XPathNavigator repeatNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // This only tests whether a following sibling matching name filter 19 exists. If none
        // does, the method returns before any output is written.
        siblingRows.Create(context, runtime.GetNameFilter(19));
        if (!siblingRows.MoveNext()) {
            return;
        }
        int cellCount = 0;
        // The type filter All walks every following sibling node, including text and comments. The
        // qualified-name test below does the real filtering.
        siblingNodes.Create(context, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All));
        while (true) {
            if (!siblingNodes.MoveNext()) {
                break;
            }
            string prefix = siblingNodes.Current.Prefix;
            string localName = siblingNodes.Current.LocalName;
            // The name is rebuilt as "prefix:local", or just the local name when there is no
            // prefix, and then compared as text. A sibling that is neither a table-cell nor a
            // covered-table-cell is skipped with continue and is not counted.
            if (!System.String.Equals(((prefix.Length != 0) ? string.Concat(prefix, ":", localName) : localName), "table:table-cell")) {
                string coveredPrefix = siblingNodes.Current.Prefix;
                string coveredLocalName = siblingNodes.Current.LocalName;
                if (!System.String.Equals(((coveredPrefix.Length != 0) ? string.Concat(coveredPrefix, ":", coveredLocalName) : coveredLocalName), "table:covered-table-cell")) {
                    continue;
                }
            }
            // Only matching cells are counted. The first match sets cellCount to 1, is processed,
            // and the method returns, so no later cell is ever handled.
            cellCount = (cellCount + 1);
            if ((cellCount <= 1)) {
                if ((cellCount != 1)) {
                    continue;
                }
                // The matched cell is captured before column is worked out, because it is the node
                // passed on to ApplyQueryTableNextCellTemplates.
                System.Xml.XPath.XPathNavigator cell = siblingNodes.Current;
                string column;
                repeatNavigator = SyncToNavigator(repeatNavigator, context);
                // If the context lacks the attribute named by atomized names 79/10, or that
                // attribute is empty, column is simply colNumber + 1. For example, colNumber 4
                // gives "5".
                if (!(repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) && !System.String.Equals(repeatNavigator.Value, ""))) {
                    column = System.Xml.Xsl.Runtime.XsltConvert.ToString((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber) + 1));
                }
                else {
                    // The generator text is read from the external meta.xml data source. When
                    // GetDataSource returns null, generator stays empty and the final else branch
                    // is used.
                    System.Xml.XPath.XPathNavigator metaDocument = runtime.ExternalContext.GetDataSource("meta.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                    string generator = "";
                    if (metaDocument != null) {
                        bool found = false;
                        // This descends three levels: document children matching names 0/1, then
                        // their children matching 2/1, then the first child matching 78/4. The
                        // found flag stops both loops at the first match, so only that node's
                        // string value is used.
                        documentIterator.Create(metaDocument, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                        while (!found && documentIterator.MoveNext()) {
                            metaIterator.Create(documentIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                            while (!found && metaIterator.MoveNext()) {
                                generatorIterator.Create(metaIterator.Current, runtime.GetAtomizedName(78), runtime.GetAtomizedName(4));
                                if (generatorIterator.MoveNext()) {
                                    generator = generatorIterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                    // The generator string is wrapped as a text result-tree fragment, and the
                    // prefix tests below read its Value.
                    System.Xml.XPath.XPathNavigator generatorText = runtime.TextRtfConstruction(generator, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                    // For this generator prefix, column = colNumber + attribute value. For
                    // example, colNumber 4 with the attribute "3" gives "7". A non-numeric
                    // attribute value converts to NaN, and the result becomes "NaN".
                    if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(generatorText.Value, "OpenOffice.org")) {
                        double startColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                        repeatNavigator = SyncToNavigator(repeatNavigator, context);
                        column = System.Xml.Xsl.Runtime.XsltConvert.ToString((startColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))));
                    }
                    else if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(generatorText.Value, "MicrosoftOffice")) {
                        // For this generator prefix, an attribute value of 256 or less is added
                        // directly, just as in the other branches. Only a value above 256 takes
                        // the offset formula below.
                        repeatNavigator = SyncToNavigator(repeatNavigator, context);
                        if (!(repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) && (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(repeatNavigator.Value) > 256))) {
                            double startColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                            repeatNavigator = SyncToNavigator(repeatNavigator, context);
                            column = System.Xml.Xsl.Runtime.XsltConvert.ToString((startColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))));
                        }
                        else {
                            // Computes colNumber + (256 − (16384 − value)), which equals colNumber
                            // + value − 16128. For example, colNumber 2 with value 16380 gives 2 +
                            // (256 − 4) = 254.
                            double startColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                            double maxOldColumns = 256;
                            double maxNewColumns = 16384;
                            repeatNavigator = SyncToNavigator(repeatNavigator, context);
                            column = System.Xml.Xsl.Runtime.XsltConvert.ToString((startColumn + (maxOldColumns - (maxNewColumns - System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))))));
                        }
                    }
                    else {
                        // Any other generator, including an empty one, adds the attribute value to
                        // colNumber with no adjustment.
                        double startColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                        repeatNavigator = SyncToNavigator(repeatNavigator, context);
                        column = System.Xml.Xsl.Runtime.XsltConvert.ToString((startColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))));
                    }
                }
                // All four values are passed as text fragments, so numbers arrive as strings. The
                // return ends the scan after this first cell.
                ApplyQueryTableNextCellTemplates(runtime, cell, runtime.TextRtfConstruction(column, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"), runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(rowNumber), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"), runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(SheetId), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"), runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(tableName), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"));
                return;
            }
            break;
        }
    }
    
    /// <summary>
    /// Writes one definedName element for each child of the context that matches names 50/10. It
    /// then performs the same first-following-cell step as WriteCoveredCellQueryTableDefinedNames.
    /// Output from the first loop always comes before anything written for the following cell.
    /// </summary>
    private static void WriteCellQueryTableDefinedNames(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> colNumber, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> rowNumber, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> SheetId, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> tableName) {
        System.Xml.Xsl.Runtime.ElementContentIterator rangeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.StringConcat reference = default(System.Xml.Xsl.Runtime.StringConcat);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence startColumnSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence endColumnSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.XPath.XPathNavigator columnSpanNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator rowSpanNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.FollowingSiblingIterator siblingRows = default(System.Xml.Xsl.Runtime.FollowingSiblingIterator);
        System.Xml.Xsl.Runtime.FollowingSiblingIterator siblingNodes = default(System.Xml.Xsl.Runtime.FollowingSiblingIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator documentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator metaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator generatorIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator repeatNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The ElementContentIterator walks only the context's element children that match names
        // 50/10. With no such child, the loop writes nothing and the method goes straight to the
        // sibling scan.
        rangeIterator.Create(context, runtime.GetAtomizedName(50), runtime.GetAtomizedName(10));
        while (true) {
            if (!rangeIterator.MoveNext()) {
                break;
            }
            // The r, draw and meta namespace declarations are written onto every definedName
            // element emitted here.
            output.WriteStartElement("", "definedName", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            output.WriteStartAttributeUnchecked("name");
            // GenerateId gives each range node its own id string, so two range children produce
            // two distinct name attributes.
            output.WriteStringUnchecked(runtime.GenerateId(rangeIterator.Current));
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("localSheetId");
            // localSheetId is the string form of SheetId, written without any numeric conversion.
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(SheetId));
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // StartRtfConstruction below reassigns output through its out parameter. elementOutput
            // keeps the writer that is inside the open definedName element, so the finished
            // reference text is written there.
            System.Xml.Xsl.Runtime.XmlQueryOutput elementOutput = output;
            // The StringConcat is reused across loop passes, so it is cleared for each range. The
            // reference has the form tableName!$col$row:$endCol$endRow.
            reference.Clear();
            reference.Concat(System.Xml.Xsl.Runtime.XsltConvert.ToString(tableName));
            reference.Concat("!$");
            // ColumnLettersFromIndex writes to runtime output. Wrapping the call in an RTF
            // construction captures that output as a string instead of emitting it into the
            // result.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl", out output);
            // The start column is colNumber converted to text and wrapped as a one-item node
            // sequence. CreateOrReuse recycles the same sequence object on each loop pass.
            startColumnSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(startColumnSequence, runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(colNumber), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"));
            ColumnLettersFromIndex(runtime, startColumnSequence);
            // EndRtfConstruction restores output to the outer writer and returns the captured
            // fragment. Its Value is the start-column text.
            reference.Concat(runtime.EndRtfConstruction(out output).Value);
            reference.Concat("$");
            reference.Concat(System.Xml.Xsl.Runtime.XsltConvert.ToString(rowNumber));
            reference.Concat(":$");
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl", out output);
            // End column index = colNumber + span − 1, where the span is the attribute named by
            // 383/10 on the range node. For example, colNumber 2 with span 3 gives index 4. A
            // missing span converts "" to NaN, which is what then goes into
            // ColumnLettersFromIndex.
            double startColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
            columnSpanNavigator = SyncToNavigator(columnSpanNavigator, rangeIterator.Current);
            endColumnSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(endColumnSequence, runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString((startColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((columnSpanNavigator.MoveToAttribute(runtime.GetAtomizedName(383), runtime.GetAtomizedName(10)) ? columnSpanNavigator.Value : "")) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"));
            ColumnLettersFromIndex(runtime, endColumnSequence);
            reference.Concat(runtime.EndRtfConstruction(out output).Value);
            reference.Concat("$");
            // End row = rowNumber + span − 1, using the attribute named by 384/10. For example,
            // rowNumber 5 with span 2 gives 6, and a missing span gives "NaN". With the sample
            // values, the full text is tableName!$ + letters(2) + $5:$ + letters(4) + $6.
            double startRow = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(rowNumber);
            rowSpanNavigator = SyncToNavigator(rowSpanNavigator, rangeIterator.Current);
            reference.Concat(System.Xml.Xsl.Runtime.XsltConvert.ToString((startRow + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((rowSpanNavigator.MoveToAttribute(runtime.GetAtomizedName(384), runtime.GetAtomizedName(10)) ? rowSpanNavigator.Value : "")) - 1)));
            // The whole reference becomes the element's text content, written through the saved
            // writer.
            elementOutput.WriteStringUnchecked(reference.GetResult());
            // After EndRtfConstruction, output is the outer writer again, so this closes the
            // definedName element opened for this range.
            output.WriteEndElement();
        }
        // From here on the body matches the covered-cell variant. The method returns early unless
        // a following sibling matches name filter 19.
        siblingRows.Create(context, runtime.GetNameFilter(19));
        if (!siblingRows.MoveNext()) {
            return;
        }
        int cellCount = 0;
        // Only the first following sibling named "table:table-cell" or "table:covered-table-cell"
        // is processed, and the method returns after it.
        siblingNodes.Create(context, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All));
        while (true) {
            if (!siblingNodes.MoveNext()) {
                break;
            }
            string prefix = siblingNodes.Current.Prefix;
            string localName = siblingNodes.Current.LocalName;
            if (!System.String.Equals(((prefix.Length != 0) ? string.Concat(prefix, ":", localName) : localName), "table:table-cell")) {
                string coveredPrefix = siblingNodes.Current.Prefix;
                string coveredLocalName = siblingNodes.Current.LocalName;
                if (!System.String.Equals(((coveredPrefix.Length != 0) ? string.Concat(coveredPrefix, ":", coveredLocalName) : coveredLocalName), "table:covered-table-cell")) {
                    continue;
                }
            }
            cellCount = (cellCount + 1);
            if ((cellCount <= 1)) {
                if ((cellCount != 1)) {
                    continue;
                }
                System.Xml.XPath.XPathNavigator cell = siblingNodes.Current;
                string column;
                repeatNavigator = SyncToNavigator(repeatNavigator, context);
                // With no repeat attribute (names 79/10), or an empty one, the column is colNumber
                // + 1.
                if (!(repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) && !System.String.Equals(repeatNavigator.Value, ""))) {
                    column = System.Xml.Xsl.Runtime.XsltConvert.ToString((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber) + 1));
                }
                else {
                    // The generator value from meta.xml picks the column formula. A null data
                    // source leaves it empty, which selects the plain addition branch.
                    System.Xml.XPath.XPathNavigator metaDocument = runtime.ExternalContext.GetDataSource("meta.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                    string generator = "";
                    if (metaDocument != null) {
                        bool found = false;
                        documentIterator.Create(metaDocument, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                        while (!found && documentIterator.MoveNext()) {
                            metaIterator.Create(documentIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                            while (!found && metaIterator.MoveNext()) {
                                generatorIterator.Create(metaIterator.Current, runtime.GetAtomizedName(78), runtime.GetAtomizedName(4));
                                if (generatorIterator.MoveNext()) {
                                    generator = generatorIterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                    System.Xml.XPath.XPathNavigator generatorText = runtime.TextRtfConstruction(generator, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                    // For the first generator prefix, the column is colNumber plus the attribute
                    // value.
                    if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(generatorText.Value, "OpenOffice.org")) {
                        double firstColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                        repeatNavigator = SyncToNavigator(repeatNavigator, context);
                        column = System.Xml.Xsl.Runtime.XsltConvert.ToString((firstColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))));
                    }
                    else if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(generatorText.Value, "MicrosoftOffice")) {
                        repeatNavigator = SyncToNavigator(repeatNavigator, context);
                        // For the second prefix, the offset formula applies only when the value
                        // exceeds 256. Otherwise the value is added directly.
                        if (!(repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) && (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(repeatNavigator.Value) > 256))) {
                            double firstColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                            repeatNavigator = SyncToNavigator(repeatNavigator, context);
                            column = System.Xml.Xsl.Runtime.XsltConvert.ToString((firstColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))));
                        }
                        else {
                            double firstColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                            double maxOldColumns = 256;
                            double maxNewColumns = 16384;
                            repeatNavigator = SyncToNavigator(repeatNavigator, context);
                            // colNumber + (256 − (16384 − value)). For example, colNumber 0 with
                            // value 16384 gives 256.
                            column = System.Xml.Xsl.Runtime.XsltConvert.ToString((firstColumn + (maxOldColumns - (maxNewColumns - System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))))));
                        }
                    }
                    else {
                        // For any other or empty generator, the attribute value is added to
                        // colNumber unchanged.
                        double firstColumn = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(colNumber);
                        repeatNavigator = SyncToNavigator(repeatNavigator, context);
                        column = System.Xml.Xsl.Runtime.XsltConvert.ToString((firstColumn + System.Xml.Xsl.Runtime.XsltConvert.ToDouble((repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? repeatNavigator.Value : ""))));
                    }
                }
                // Passes the cell and the four values as text fragments, then returns, so later
                // sibling cells are never visited.
                ApplyQueryTableNextCellTemplates(runtime, cell, runtime.TextRtfConstruction(column, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"), runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(rowNumber), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"), runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(SheetId), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"), runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(tableName), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"));
                return;
            }
            break;
        }
    }
    
    /// <summary>
    /// Writes the text after the last "/" in url by recursing on the substring after the first "/"
    /// until no "/" remains. For "a/b/c" this recurses on "b/c", then "c", and writes "c". A value
    /// with no "/" is written whole.
    /// </summary>
    private static void UrlLastSegment(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> url) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The url sequence is converted to a single string and wrapped as a text fragment, and
        // every step below reads it through Value.
        System.Xml.XPath.XPathNavigator urlText = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(url), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence remainder = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        // The test checks that the text after the first "/" is non-empty, not merely that a "/"
        // exists. For a trailing slash, as in "a/b/", the recursion stops at "b/" and writes "b/".
        if (!System.String.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(urlText.Value, "/"), "")) {
            remainder = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(remainder, runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(urlText.Value, "/"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl"));
            // Each recursive call shortens the text by at least one character, so the recursion
            // always ends.
            UrlLastSegment(runtime, remainder);
        }
        else {
            // The final segment goes through the checked WriteString, which writes plain text into
            // whatever the caller currently has open.
            output.WriteString(urlText.Value);
        }
    }
    
    /// <summary>
    /// Dispatches a node the way template application does, forwarding three caller arguments.
    /// Elements matching names 15/10 go to PivotSourceRowCheck, and those matching 33/10 go to
    /// PivotSourceHeaderCellCheck. Other nodes fall through to the built-in behaviour.
    /// </summary>
    private static void ApplyPivotSourceCheckTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node, System.Xml.XPath.XPathNavigator firstArgument, System.Xml.XPath.XPathNavigator secondArgument, System.Xml.XPath.XPathNavigator thirdArgument) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence firstSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence secondSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence thirdSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence otherFirstSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence firstEmptyValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence otherSecondSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence otherThirdSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence secondEmptyValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Selector values: text and whitespace node types (mask 112 over XPathNodeType bits) give
        // 0. An element matching 33/10 gives 2, and one matching 15/10 gives 1. Any other element
        // or node type gives −1 and takes the default branch.
        switch (((node.NodeType != System.Xml.XPath.XPathNodeType.Element) ? ((((1 << ((int)(node.NodeType))) & 112) == 0) ? -1 : 0) : (runtime.IsQNameEqual(node, 33, 10) ? 2 : (runtime.IsQNameEqual(node, 15, 10) ? 1 : -1)))) {
            // Text, significant-whitespace and whitespace nodes produce no output at all.
            case 0:
                break;
            case 1:
                // The three navigator arguments are each wrapped as a one-node sequence in the
                // same order, matching PivotSourceRowCheck's three parameters.
                firstSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstSequence, firstArgument);
                secondSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(secondSequence, secondArgument);
                thirdSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(thirdSequence, thirdArgument);
                PivotSourceRowCheck(runtime, node, firstSequence, secondSequence, thirdSequence);
                break;
            case 2:
                otherFirstSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(otherFirstSequence, firstArgument);
                // The header-cell check takes five parameters. The caller's arguments fill the
                // first, third and fourth, and empty-string atomic values fill the second and
                // fifth.
                firstEmptyValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(firstEmptyValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                otherSecondSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(otherSecondSequence, secondArgument);
                otherThirdSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(otherThirdSequence, thirdArgument);
                secondEmptyValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(secondEmptyValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                PivotSourceHeaderCellCheck(runtime, node, otherFirstSequence, firstEmptyValue, otherSecondSequence, otherThirdSequence, secondEmptyValue);
                break;
            default:
                // Mask 508 covers every type from Attribute through Comment, so this branch runs
                // only for root and element nodes. Their children are handed to the parameterless
                // variant, so the caller's three arguments are not passed down.
                if ((((1 << ((int)(node.NodeType))) & 508) == 0)) {
                    children.Create(node);
                    while (children.MoveNext()) {
                        ApplyPivotSourceCheckTemplatesWithoutParameters(runtime, children.Current);
                    }
                }
                else {
                    // Mask 395 excludes root, element, namespace, processing-instruction and
                    // comment nodes. Because text types were already caught by case 0, only
                    // attributes reach this write, and their value is emitted.
                    if ((((1 << ((int)(node.NodeType))) & 395) == 0)) {
                        output.WriteStringUnchecked(node.Value);
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Performs the same dispatch as ApplyPivotSourceCheckTemplates, but every check receives
    /// empty-string atomic values instead of caller arguments. The default branch recurses into
    /// this method again, so a whole subtree is walked without parameters.
    /// </summary>
    private static void ApplyPivotSourceCheckTemplatesWithoutParameters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence firstValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence secondValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence otherFirstValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence otherSecondValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence otherThirdValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence otherFourthValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.XmlQueryItemSequence otherFifthValue = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // The selector matches the one above: 0 for text and whitespace, 2 for elements matching
        // 33/10, 1 for those matching 15/10, and −1 for everything else.
        switch (((node.NodeType != System.Xml.XPath.XPathNodeType.Element) ? ((((1 << ((int)(node.NodeType))) & 112) == 0) ? -1 : 0) : (runtime.IsQNameEqual(node, 33, 10) ? 2 : (runtime.IsQNameEqual(node, 15, 10) ? 1 : -1)))) {
            case 0:
                break;
            case 1:
                // PivotSourceRowCheck receives an empty string for each of its three parameters.
                firstValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(firstValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                secondValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(secondValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                thirdValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(thirdValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                PivotSourceRowCheck(runtime, node, firstValue, secondValue, thirdValue);
                break;
            case 2:
                // PivotSourceHeaderCellCheck receives empty strings for all five of its
                // parameters.
                otherFirstValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(otherFirstValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                otherSecondValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(otherSecondValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                otherThirdValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(otherThirdValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                otherFourthValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(otherFourthValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                otherFifthValue = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(otherFifthValue, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                PivotSourceHeaderCellCheck(runtime, node, otherFirstValue, otherSecondValue, otherThirdValue, otherFourthValue, otherFifthValue);
                break;
            default:
                // Root and element nodes recurse into their children through this same method, in
                // document order.
                if ((((1 << ((int)(node.NodeType))) & 508) == 0)) {
                    children.Create(node);
                    while (children.MoveNext()) {
                        ApplyPivotSourceCheckTemplatesWithoutParameters(runtime, children.Current);
                    }
                }
                else {
                    // In practice only attribute values are written here, since text was handled
                    // by case 0. This path uses the checked WriteString, whereas the parameterised
                    // variant uses WriteStringUnchecked.
                    if ((((1 << ((int)(node.NodeType))) & 395) == 0)) {
                        output.WriteString(node.Value);
                    }
                }
                break;
        }
    }
}
