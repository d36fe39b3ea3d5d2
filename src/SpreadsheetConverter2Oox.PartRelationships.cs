/*
 * Builds the relationship parts of an Open XML spreadsheet package from an OpenDocument
 * spreadsheet by writing XML straight to the XSLT runtime's output. WriteSheetRelationships emits
 * one Relationships element for a sheet. It adds entries for comments, hyperlinks, query tables,
 * drawings, VML drawings and pivot tables, driven by flag navigators compared with "true" and by
 * lookups in content.xml. WriteChartRelationships emits image relationships for a chart, each
 * preceded by a pzip:copy element with a source and a target path. Both use result-tree fragments:
 * StartRtfConstruction redirects output and the matching EndRtfConstruction restores it, so these
 * calls must stay paired and correctly nested.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// Writes one sheet's Relationships element. comment, picture, hyperlink, textBox, OLEObject
    /// and pivot count as set only when their value equals "true" exactly, while chart only has to
    /// contain "true". sheetNum goes into ids and file names. context is the sheet's node:
    /// hyperlinks are searched below it, query tables are matched to it by position, and the pivot
    /// pass reads its name attribute.
    /// </summary>
    private static void WriteSheetRelationships(XmlQueryRuntime runtime, XPathNavigator context, double sheetNum, XPathNavigator comment, XPathNavigator picture, XPathNavigator hyperlink, XPathNavigator chart, XPathNavigator textBox, XPathNavigator OLEObject, XPathNavigator pivot)
    {
        const string StylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/part_relationships.xsl";
        XmlQueryOutput output = runtime.Output;
        // Single-quote text fragment; its value is passed to Translate below to strip quotes from
        // sheet names taken from range addresses.
        XPathNavigator apostrophe = runtime.TextRtfConstruction("'", StylesheetUri);
        output.WriteStartElement("", "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        // Comments relationship. The Id is sheetNum plus one, so sheetNum 3 gives Id rId4 and
        // Target ../comments3.xml. XsltConvert formats the double as an XPath number, so a whole
        // value prints without a decimal point.
        if (string.Equals(comment.Value, "true"))
        {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
            output.WriteStartAttributeUnchecked("Id");
            output.WriteStringUnchecked(string.Concat("rId", XsltConvert.ToString(sheetNum + 1d)));
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("Type");
            output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("Target");
            output.WriteStringUnchecked(string.Concat("../comments", XsltConvert.ToString(sheetNum), ".xml"));
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
        }
        if (string.Equals(hyperlink.Value, "true"))
        {
            // Hyperlink pass: each descendant of context that passes name filter 26 becomes one
            // Relationship, unless it has an ancestor passing filter 32 or filter 29. Each entry
            // is written with TargetMode External.
            DescendantIterator links = default(DescendantIterator);
            XPathNavigator href = null;
            XmlQueryNodeSequence externalLinks = null;
            XmlQueryNodeSequence localLinks = null;
            links.Create(context, runtime.GetNameFilter(26), false);
            while (links.MoveNext())
            {
                // Only the existence of a matching ancestor matters, so a single MoveNext decides
                // whether the link is skipped.
                AncestorDocOrderIterator excludedAncestors = default(AncestorDocOrderIterator);
                excludedAncestors.Create(links.Current, runtime.GetNameFilter(32), false);
                if (excludedAncestors.MoveNext())
                {
                    continue;
                }
                AncestorDocOrderIterator otherExcludedAncestors = default(AncestorDocOrderIterator);
                otherExcludedAncestors.Create(links.Current, runtime.GetNameFilter(29), false);
                if (otherExcludedAncestors.MoveNext())
                {
                    continue;
                }
                output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                output.WriteStartAttributeUnchecked("Id");
                // The Id is the runtime-generated id of the link node, which is stable for that
                // node within one transformation run.
                output.WriteStringUnchecked(runtime.GenerateId(links.Current));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("Type");
                output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("TargetMode");
                output.WriteStringUnchecked("External");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("Target");
                // Re-positions the reusable navigator on the current link first, because the
                // previous iteration left it on an attribute.
                href = SyncToNavigator(href, links.Current);
                // When the link lacks this attribute, the Target attribute opened above is still
                // closed below, so it is written empty.
                if (href.MoveToAttribute(runtime.GetAtomizedName(43), runtime.GetAtomizedName(44)))
                {
                    // A value that contains a colon and does not start with a slash is handed to
                    // WriteEncodedHyperlinkTarget. Every other value is treated as a file path and
                    // rewritten below.
                    if (XsltFunctions.Contains(href.Value, ":") && !XsltFunctions.StartsWith(href.Value, "/"))
                    {
                        // CreateOrReuse empties and reuses one sequence across iterations, so it
                        // holds only the current href node.
                        externalLinks = XmlQueryNodeSequence.CreateOrReuse(externalLinks);
                        externalLinks.AddClone(href);
                        WriteEncodedHyperlinkTarget(runtime, externalLinks);
                    }
                    else
                    {
                        // Keeps the writer that has the Target attribute open, because
                        // StartRtfConstruction replaces output with a fragment builder.
                        // DecodeSpaces writes into that fragment, and EndRtfConstruction returns
                        // its text and restores output.
                        XmlQueryOutput targetOutput = output;
                        runtime.StartRtfConstruction(StylesheetUri, out output);
                        localLinks = XmlQueryNodeSequence.CreateOrReuse(localLinks);
                        localLinks.AddClone(href);
                        DecodeSpaces(runtime, localLinks);
                        string target = runtime.EndRtfConstruction(out output).Value;
                        string path;
                        if (XsltFunctions.StartsWith(target, "../"))
                        {
                            path = XsltFunctions.Translate(XsltFunctions.SubstringAfter(target, "../"), "/", "\\");
                        }
                        else if (XsltFunctions.StartsWith(target, "/"))
                        {
                            path = string.Concat("file:///", XsltFunctions.Translate(XsltFunctions.SubstringAfter(target, "/"), "/", "\\"));
                        }
                        else
                        {
                            path = XsltFunctions.Translate(target, "/", "\\");
                        }
                        // Written through the saved writer into the Target attribute that is still
                        // open.
                        targetOutput.WriteStringUnchecked(path);
                    }
                }
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
            }
        }
        // Query-table pass. queryTableCount numbers every matching element across all tables of
        // content.xml in document order, and it is incremented before the check for the current
        // sheet, so the numbering is global. If an earlier table holds two and this sheet's table
        // holds one, this sheet's entry targets ../queryTables/queryTable3.xml.
        int queryTableCount = 0;
        // content.xml is read through the external context; when it cannot be loaded, the pass is
        // skipped and no query-table relationships are written.
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", StylesheetUri);
        if (content != null)
        {
            // Each nested loop walks the children of one atomized name under the current element
            // of the loop above, so every matching element at every level is visited in document
            // order.
            ElementContentIterator documents = default(ElementContentIterator);
            documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (documents.MoveNext())
            {
                ElementContentIterator bodies = default(ElementContentIterator);
                bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (bodies.MoveNext())
                {
                    ElementContentIterator spreadsheets = default(ElementContentIterator);
                    spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (spreadsheets.MoveNext())
                    {
                        ElementContentIterator tables = default(ElementContentIterator);
                        tables.Create(spreadsheets.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                        while (tables.MoveNext())
                        {
                            ElementContentIterator rows = default(ElementContentIterator);
                            rows.Create(tables.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
                            while (rows.MoveNext())
                            {
                                ElementContentIterator cells = default(ElementContentIterator);
                                cells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
                                while (cells.MoveNext())
                                {
                                    ElementContentIterator sources = default(ElementContentIterator);
                                    sources.Create(cells.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(10));
                                    while (sources.MoveNext())
                                    {
                                        queryTableCount++;
                                        // IsSamePosition compares node identity rather than
                                        // content, so only matches inside the table node passed in
                                        // as context produce output, while all matches still
                                        // advance the counter.
                                        if (!tables.Current.IsSamePosition(context))
                                            continue;
                                        output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                                        output.WriteStartAttributeUnchecked("Id");
                                        // Id is the generated id of the matched element itself.
                                        output.WriteStringUnchecked(runtime.GenerateId(sources.Current));
                                        output.WriteEndAttributeUnchecked();
                                        output.WriteStartAttributeUnchecked("Target");
                                        output.WriteStringUnchecked(string.Concat("../queryTables/queryTable", XsltConvert.ToString(XsltConvert.ToDouble(queryTableCount)), ".xml"));
                                        output.WriteEndAttributeUnchecked();
                                        output.WriteStartAttributeUnchecked("Type");
                                        output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable");
                                        output.WriteEndAttributeUnchecked();
                                        output.WriteEndElement();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // One drawing relationship covers charts, pictures and text boxes together. For sheetNum 3
        // it writes Id d_rId3 and Target ../drawings/drawing3.xml.
        if (XsltFunctions.Contains(chart.Value, "true") || string.Equals(picture.Value, "true") || string.Equals(textBox.Value, "true"))
        {
            output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
            output.WriteStartAttributeUnchecked("Id");
            output.WriteStringUnchecked(string.Concat("d_rId", XsltConvert.ToString(sheetNum)));
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("Type");
            output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("Target");
            output.WriteStringUnchecked(string.Concat("../drawings/drawing", XsltConvert.ToString(sheetNum), ".xml"));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        // Either flag triggers the VML drawing entry. Its Id is v_rId1 for every sheet, and for
        // sheetNum 3 its target is ../drawings/vmlDrawing3.vml.
        if (string.Equals(OLEObject.Value, "true") || string.Equals(comment.Value, "true"))
        {
            output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
            output.WriteStartAttributeUnchecked("Id");
            output.WriteStringUnchecked("v_rId1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("Type");
            output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("Target");
            output.WriteStringUnchecked(string.Concat("../drawings/vmlDrawing", XsltConvert.ToString(sheetNum), ".vml"));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        if (string.Equals(pivot.Value, "true"))
        {
            // Pivot pass. pivotCounter counts pivot tables whose target range names this sheet,
            // and it is incremented before the source check, so a pivot that is later skipped
            // still uses up a number. The navigators, sequences and StringConcat are declared once
            // and reused across iterations.
            int pivotCounter = 0;
            XPathNavigator sheetNameNavigator = null;
            XPathNavigator rangeNavigator = null;
            XPathNavigator sourceNavigator = null;
            XPathNavigator tableNameNavigator = null;
            XmlQueryItemSequence endRowItems = null;
            XmlQueryItemSequence endColumnItems = null;
            XmlQueryNodeSequence previousColumnNodes = null;
            StringConcat targetPath = default(StringConcat);
            // PivotKey is called with an empty key, and every node it returns is filtered by sheet
            // name below.
            IList<XPathNavigator> pivotTables = PivotKey(runtime, context, "");
            for (int pivotPosition = 0; pivotPosition < pivotTables.Count; pivotPosition++)
            {
                XPathNavigator pivotTable = pivotTables[pivotPosition];
                sheetNameNavigator = SyncToNavigator(sheetNameNavigator, context);
                // The sheet name comes from context's attribute, or is empty if absent, and is
                // wrapped as a text fragment so that only its string value is compared.
                string sheetName = runtime.TextRtfConstruction(sheetNameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? sheetNameNavigator.Value : "", StylesheetUri).Value;
                rangeNavigator = SyncToNavigator(rangeNavigator, pivotTable);
                string targetRange = rangeNavigator.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? rangeNavigator.Value : "";
                // Keeps only pivots whose target range names this sheet. For 'Sheet 1'.A1:C9, the
                // text before the first dot is 'Sheet 1', and Translate with the apostrophe
                // removes the quotes, leaving Sheet 1.
                if (!string.Equals(sheetName, XsltFunctions.Translate(XsltFunctions.SubstringBefore(targetRange, "."), apostrophe.Value, "")))
                {
                    continue;
                }
                pivotCounter++;

                // The first child of name 62 that carries attribute 63 supplies the address; if
                // none carries it, the address and the derived source sheet stay empty.
                string sourceAddress = "";
                ElementContentIterator sources = default(ElementContentIterator);
                sources.Create(pivotTable, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
                while (sources.MoveNext())
                {
                    sourceNavigator = SyncToNavigator(sourceNavigator, sources.Current);
                    if (sourceNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)))
                    {
                        sourceAddress = sourceNavigator.Value;
                        break;
                    }
                }
                // Source sheet name without quotes; for example, 'Data'.A1:'Data'.D100 gives Data.
                XPathNavigator sourceSheet = runtime.TextRtfConstruction(XsltFunctions.Translate(XsltFunctions.SubstringBefore(sourceAddress, "."), apostrophe.Value, ""), StylesheetUri);

                // Same lookup as above, kept here as the full address for range parsing.
                string sourceRangeAddress = "";
                ElementContentIterator rangeSources = default(ElementContentIterator);
                rangeSources.Create(pivotTable, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
                while (rangeSources.MoveNext())
                {
                    sourceNavigator = SyncToNavigator(sourceNavigator, rangeSources.Current);
                    if (sourceNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)))
                    {
                        sourceRangeAddress = sourceNavigator.Value;
                        break;
                    }
                }
                XPathNavigator sourceRange = runtime.TextRtfConstruction(sourceRangeAddress, StylesheetUri);

                // PivotSourceLastUsedRow writes into a fragment whose text becomes lastRow, which
                // is compared numerically with the range's end row below.
                runtime.StartRtfConstruction(StylesheetUri, out output);
                PivotSourceLastUsedRow(runtime, runtime.TextRtfConstruction(sourceSheet.Value, StylesheetUri), runtime.TextRtfConstruction(sourceRange.Value, StylesheetUri));
                XPathNavigator lastRow = runtime.EndRtfConstruction(out output);

                // This fragment collects everything ApplyPivotSourceCheckTemplates writes for
                // matching source tables. It stays open across the loops, and its text decides
                // whether the pivot relationship is written.
                runtime.StartRtfConstruction(StylesheetUri, out output);
                // content.xml is fetched again here; if it cannot be loaded, the fragment stays
                // empty and the relationship is still written.
                XPathNavigator sourceContent = runtime.ExternalContext.GetDataSource("content.xml", StylesheetUri);
                if (sourceContent != null)
                {
                    ElementContentIterator documents = default(ElementContentIterator);
                    documents.Create(sourceContent, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                    while (documents.MoveNext())
                    {
                        ElementContentIterator bodies = default(ElementContentIterator);
                        bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                        while (bodies.MoveNext())
                        {
                            ElementContentIterator spreadsheets = default(ElementContentIterator);
                            spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                            while (spreadsheets.MoveNext())
                            {
                                ElementContentIterator tables = default(ElementContentIterator);
                                tables.Create(spreadsheets.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                                while (tables.MoveNext())
                                {
                                    tableNameNavigator = SyncToNavigator(tableNameNavigator, tables.Current);
                                    // Only tables whose name attribute equals the source sheet are
                                    // checked; a table without that attribute is skipped.
                                    if (!tableNameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) || !string.Equals(tableNameNavigator.Value, sourceSheet.Value))
                                    {
                                        continue;
                                    }
                                    ElementContentIterator rows = default(ElementContentIterator);
                                    rows.Create(tables.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
                                    // A matching table with no child of name 15 produces nothing;
                                    // otherwise only its first such child is passed on.
                                    if (!rows.MoveNext())
                                    {
                                        continue;
                                    }
                                    XPathNavigator firstRow = rows.Current;
                                    // Start cell: for 'Data'.A1:'Data'.D100, the text after the
                                    // first dot is A1:'Data'.D100, and the part before the colon
                                    // is A1.
                                    XPathNavigator rowNumber = runtime.TextRtfConstruction("1", StylesheetUri);
                                    XPathNavigator startCell = runtime.TextRtfConstruction(XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(sourceRange.Value, "."), ":"), StylesheetUri);
                                    runtime.StartRtfConstruction(StylesheetUri, out output);
                                    // The end reference, text after the colon then after the dot
                                    // (D100 here), is passed as an atomic string to
                                    // RowNumberFromReference, which writes into the fragment
                                    // opened just above. With an empty range, nothing is written,
                                    // the value converts to NaN, the comparison is false, and
                                    // endCell becomes empty.
                                    if (!string.Equals(sourceRange.Value, ""))
                                    {
                                        endRowItems = XmlQueryItemSequence.CreateOrReuse(endRowItems, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(sourceRange.Value, ":"), "."), 1, runtime));
                                        RowNumberFromReference(runtime, endRowItems);
                                    }
                                    string endCell;
                                    // When the range's end row exceeds lastRow (say 100 against
                                    // 40), the end cell is rebuilt with lastRow as its row;
                                    // otherwise the range's own end reference is kept.
                                    if (XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) > XsltConvert.ToDouble(lastRow.Value))
                                    {
                                        runtime.StartRtfConstruction(StylesheetUri, out output);
                                        if (!string.Equals(sourceRange.Value, ""))
                                        {
                                            runtime.StartRtfConstruction(StylesheetUri, out output);
                                            // An inner fragment receives the number that
                                            // ColumnNumberFromReference writes. One is subtracted
                                            // from it, and ColumnLettersFromIndex writes its
                                            // result into the outer fragment, whose text is then
                                            // joined with lastRow.
                                            endColumnItems = XmlQueryItemSequence.CreateOrReuse(endColumnItems, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(sourceRange.Value, ":"), "."), 1, runtime));
                                            ColumnNumberFromReference(runtime, endColumnItems, "");
                                            previousColumnNodes = XmlQueryNodeSequence.CreateOrReuse(previousColumnNodes, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) - 1d), StylesheetUri));
                                            ColumnLettersFromIndex(runtime, previousColumnNodes);
                                        }
                                        endCell = string.Concat(runtime.EndRtfConstruction(out output).Value, lastRow.Value);
                                    }
                                    else
                                    {
                                        endCell = XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(sourceRange.Value, ":"), ".");
                                    }
                                    // Its output goes into the fragment opened before the table
                                    // loops.
                                    ApplyPivotSourceCheckTemplates(runtime, firstRow, rowNumber, startCell, runtime.TextRtfConstruction(endCell, StylesheetUri));
                                }
                            }
                        }
                    }
                }
                // Closes the fragment opened before the loops. Any text other than exactly "false"
                // writes the relationship, including an empty result when no source table matched.
                if (!string.Equals(runtime.EndRtfConstruction(out output).Value, "false"))
                {
                    output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                    output.WriteStartAttributeUnchecked("Id");
                    output.WriteStringUnchecked(runtime.GenerateId(pivotTable));
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("Type");
                    output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("Target");
                    // For sheetNum 2 and the second pivot counted for this sheet, the target is
                    // ../pivotTables/pivotTable2_2.xml. targetPath is cleared first because it is
                    // reused across pivots.
                    XmlQueryOutput targetOutput = output;
                    targetPath.Clear();
                    targetPath.Concat("../pivotTables/pivotTable");
                    targetPath.Concat(XsltConvert.ToString(sheetNum));
                    targetPath.Concat("_");
                    targetPath.Concat(XsltConvert.ToString(XsltConvert.ToDouble(pivotCounter)));
                    targetPath.Concat(".xml");
                    targetOutput.WriteStringUnchecked(targetPath.GetResult());
                    output.WriteEndAttributeUnchecked();
                    output.WriteEndElement();
                }
            }
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes a chart's Relationships element. chartDirectory's value is the path prefix under
    /// which the chart's styles.xml is loaded, and it is also prefixed to each copy source.
    /// </summary>
    private static void WriteChartRelationships(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator chartDirectory)
    {
        const string StylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/part_relationships.xsl";
        XPathNavigator typeNavigator = null;
        XPathNavigator nameNavigator = null;
        XPathNavigator imageHrefNavigator = null;
        XPathNavigator fileNavigator = null;
        XPathNavigator sourceNavigator = null;
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        // The walk starts at the document root, whatever node context is on.
        XPathNavigator root = SyncToNavigator(null, context);
        root.MoveToRoot();
        // Nested loops walk children of one atomized name per level down to the elements of name
        // 212 under each style.
        ElementContentIterator documents = default(ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            ElementContentIterator automaticStyles = default(ElementContentIterator);
            automaticStyles.Create(documents.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
            while (automaticStyles.MoveNext())
            {
                ElementContentIterator styles = default(ElementContentIterator);
                styles.Create(automaticStyles.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                while (styles.MoveNext())
                {
                    ElementContentIterator backgroundImages = default(ElementContentIterator);
                    backgroundImages.Create(styles.Current, runtime.GetAtomizedName(212), runtime.GetAtomizedName(6));
                    while (backgroundImages.MoveNext())
                    {
                        typeNavigator = SyncToNavigator(typeNavigator, backgroundImages.Current);
                        // Only elements whose attribute 234 reads exactly bitmap go on; all others
                        // are skipped.
                        if (!typeNavigator.MoveToAttribute(runtime.GetAtomizedName(234), runtime.GetAtomizedName(54)) || !string.Equals(typeNavigator.Value, "bitmap"))
                        {
                            continue;
                        }
                        // The generated id of the background element serves as the relationship Id
                        // and as the prefix of the media file name. Two images with the same file
                        // name therefore get different targets as long as their ids differ.
                        XPathNavigator imageId = runtime.TextRtfConstruction(runtime.GenerateId(backgroundImages.Current), StylesheetUri);
                        // The chart's styles.xml is loaded for each qualifying element; if it
                        // cannot be loaded, that element gets no copy and no relationship.
                        XPathNavigator stylesDocument = runtime.ExternalContext.GetDataSource(string.Concat(chartDirectory.Value, "/styles.xml"), StylesheetUri);
                        if (stylesDocument == null)
                        {
                            continue;
                        }
                        ElementContentIterator documentStyles = default(ElementContentIterator);
                        documentStyles.Create(stylesDocument, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
                        while (documentStyles.MoveNext())
                        {
                            ElementContentIterator officeStyles = default(ElementContentIterator);
                            officeStyles.Create(documentStyles.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
                            while (officeStyles.MoveNext())
                            {
                                ElementContentIterator fillImages = default(ElementContentIterator);
                                fillImages.Create(officeStyles.Current, runtime.GetAtomizedName(246), runtime.GetAtomizedName(54));
                                while (fillImages.MoveNext())
                                {
                                    nameNavigator = SyncToNavigator(nameNavigator, fillImages.Current);
                                    if (!nameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(54)))
                                    {
                                        continue;
                                    }
                                    string fillImageName = nameNavigator.Value;
                                    imageHrefNavigator = SyncToNavigator(imageHrefNavigator, backgroundImages.Current);
                                    string imageName = runtime.TextRtfConstruction(imageHrefNavigator.MoveToAttribute(runtime.GetAtomizedName(247), runtime.GetAtomizedName(54)) ? imageHrefNavigator.Value : "", StylesheetUri).Value;
                                    // A fill image is used only when its name attribute equals the
                                    // background element's attribute 247; when the latter is
                                    // absent, the empty string is compared instead.
                                    if (!string.Equals(fillImageName, imageName))
                                    {
                                        continue;
                                    }
                                    fileNavigator = SyncToNavigator(fileNavigator, fillImages.Current);
                                    // fileName is the text after the first slash of attribute 43;
                                    // for example, Pictures/img.png gives img.png, and a value
                                    // with no slash gives an empty name.
                                    string fileName = XsltFunctions.SubstringAfter(fileNavigator.MoveToAttribute(runtime.GetAtomizedName(43), runtime.GetAtomizedName(44)) ? fileNavigator.Value : "", "/");
                                    // With directory dir and id X, this writes source
                                    // dir/Pictures/img.png and target xl/media/Ximg.png.
                                    output.WriteStartElement("pzip", "copy", "urn:lanlebex:xmlns:post-processings:zip");
                                    output.WriteStartAttributeUnchecked("pzip", "source", "urn:lanlebex:xmlns:post-processings:zip");
                                    XmlQueryOutput sourceOutput = output;
                                    sourceNavigator = SyncToNavigator(sourceNavigator, fillImages.Current);
                                    sourceOutput.WriteStringUnchecked(string.Concat(chartDirectory.Value, "/", sourceNavigator.MoveToAttribute(runtime.GetAtomizedName(43), runtime.GetAtomizedName(44)) ? sourceNavigator.Value : ""));
                                    output.WriteEndAttributeUnchecked();
                                    output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
                                    output.WriteStringUnchecked("xl/media/");
                                    output.WriteStringUnchecked(string.Concat(imageId.Value, fileName));
                                    output.WriteEndAttributeUnchecked();
                                    output.WriteEndElement();
                                    // The relationship points at the same copied file relative to
                                    // the chart part, here ../media/Ximg.png. Type is written
                                    // before Id, which changes only the attribute order.
                                    output.WriteStartElementUnchecked("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                                    output.WriteStartAttributeUnchecked("Type");
                                    output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image");
                                    output.WriteEndAttributeUnchecked();
                                    output.WriteStartAttributeUnchecked("Id");
                                    output.WriteStringUnchecked(imageId.Value);
                                    output.WriteEndAttributeUnchecked();
                                    output.WriteStartAttributeUnchecked("Target");
                                    output.WriteStringUnchecked("../media/");
                                    output.WriteStringUnchecked(string.Concat(imageId.Value, fileName));
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                                }
                            }
                        }
                    }
                }
            }
        }
        output.WriteEndElement();
    }
}
