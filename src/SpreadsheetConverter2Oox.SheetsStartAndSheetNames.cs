public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Gathers, from content.xml and styles.xml, a set of values for the first table of each sheet
    /// container and passes them, with that table, to ApplySheetFirstTableTemplates. Counts and the
    /// true/false flag are passed as small text trees rather than numbers, so the callee sees them
    /// through their string values. Nothing is computed or written when content.xml is unavailable.
    /// </summary>
    private static void WriteWorksheets(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        // Each navigator is passed back into SyncToNavigator on every use, so one variable serves
        // every iteration of its loop and only reflects the latest node it was moved to.
        System.Xml.XPath.XPathNavigator styleNavigator = null;
        System.Xml.XPath.XPathNavigator siblingNavigator = null;
        System.Xml.XPath.XPathNavigator contentStyleNavigator = null;
        System.Xml.XPath.XPathNavigator officeStyleNavigator = null;
        System.Xml.XPath.XPathNavigator propertiesNavigator = null;
        System.Xml.XPath.XPathNavigator tableNavigator = null;
        // Both node sequences are reset with CreateOrReuse just before they are filled, so entries
        // from an earlier container's pass are not kept.
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence secondParagraphs = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence tableNames = null;
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.XPath.XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
        if (content != null) {
            // Output is redirected into a temporary tree here; every number written before
            // EndRtfConstruction becomes part of hyperlinkStyle and never reaches the method's
            // real output.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl", out output);
            System.Xml.XPath.XPathNavigator styles = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
            // If styles.xml is unavailable, the tree stays empty and hyperlinkStyle has an empty
            // string value.
            if (styles != null) {
                System.Xml.Xsl.Runtime.ElementContentIterator styleRoots = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                styleRoots.Create(styles, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
                while (styleRoots.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator styleGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    styleGroups.Create(styleRoots.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
                    while (styleGroups.MoveNext()) {
                        System.Xml.Xsl.Runtime.ElementContentIterator styleElements = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                        styleElements.Create(styleGroups.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                        while (styleElements.MoveNext()) {
                            styleNavigator = SyncToNavigator(styleNavigator, styleElements.Current);
                            if (styleNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6))) {
                                // Only elements whose tested attribute is exactly "Hyperlink"
                                // contribute; other elements are passed over without writing
                                // anything.
                                if (string.Equals(styleNavigator.Value, "Hyperlink")) {
                                    System.Xml.Xsl.Runtime.XmlQueryOutput hyperlinkOutput = output;
                                    int precedingCellStyles = 0;
                                    System.Xml.Xsl.Runtime.PrecedingSiblingDocOrderIterator precedingStyles = default(System.Xml.Xsl.Runtime.PrecedingSiblingDocOrderIterator);
                                    // Counts the earlier siblings whose tested attribute is
                                    // "table-cell", then writes that count + 1 as a 1-based
                                    // position among them. For example, two such earlier siblings
                                    // give "3". If several "Hyperlink" elements exist, their
                                    // numbers are written one after another into the same tree.
                                    precedingStyles.Create(styleElements.Current, runtime.GetNameFilter(6));
                                    while (precedingStyles.MoveNext()) {
                                        siblingNavigator = SyncToNavigator(siblingNavigator, precedingStyles.Current);
                                        if (siblingNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6))) {
                                            if (string.Equals(siblingNavigator.Value, "table-cell")) {
                                                precedingCellStyles++;
                                            }
                                        }
                                    }
                                    hyperlinkOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(precedingCellStyles) + 1d));
                                }
                            }
                        }
                    }
                }
            }
            // The tree is closed once, and the same navigator is reused for every
            // ApplySheetFirstTableTemplates call below.
            System.Xml.XPath.XPathNavigator hyperlinkStyle = runtime.EndRtfConstruction(out output);
            System.Xml.Xsl.Runtime.ElementContentIterator bodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            bodies.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator spreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator containers = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    containers.Create(spreadsheets.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (containers.MoveNext()) {
                        // position restarts at zero for each container, so the first table of
                        // every container is handled, not just the first table in the document.
                        int position = 0;
                        System.Xml.Xsl.Runtime.ElementContentIterator tables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                        tables.Create(containers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                        while (tables.MoveNext()) {
                            ++position;
                            // Stopping at the second table ends the scan as soon as the first one
                            // has been handled.
                            if (position > 1) {
                                break;
                            }
                            if (position == 1) {
                                System.Xml.XPath.XPathNavigator firstTable = tables.Current;
                                // The first table is always handed an offset of 0 and an index of
                                // 1.
                                double initialOffset = 0;
                                double initialIndex = 1;
                                // A second temporary tree collects one count per spreadsheet
                                // element. These elements are reached again from the document
                                // root, independently of the outer loop, so the tree covers the
                                // whole document.
                                runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl", out output);
                                System.Xml.Xsl.Runtime.ElementContentIterator multilineDocuments = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                multilineDocuments.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                                while (multilineDocuments.MoveNext()) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator multilineBodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    multilineBodies.Create(multilineDocuments.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                    while (multilineBodies.MoveNext()) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator multilineSpreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        multilineSpreadsheets.Create(multilineBodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                        while (multilineSpreadsheets.MoveNext()) {
                                            System.Xml.Xsl.Runtime.XmlQueryOutput multilineOutput = output;
                                            // Reset for each spreadsheet element so each written
                                            // count covers only that element's descendants.
                                            secondParagraphs = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(secondParagraphs);
                                            System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
                                            // For every descendant that passes the name filter,
                                            // only its second matching child is collected;
                                            // children after the second are not scanned, and
                                            // descendants with fewer than two add nothing.
                                            descendants.Create(multilineSpreadsheets.Current, runtime.GetNameFilter(19), false);
                                            while (descendants.MoveNext()) {
                                                int childPosition = 0;
                                                System.Xml.Xsl.Runtime.ElementContentIterator children = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                                children.Create(descendants.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
                                                while (children.MoveNext()) {
                                                    ++childPosition;
                                                    if (childPosition > 2) {
                                                        break;
                                                    }
                                                    if (childPosition == 2) {
                                                        secondParagraphs.AddClone(children.Current);
                                                    }
                                                }
                                            }
                                            // DocOrderDistinct orders and de-duplicates the
                                            // collected nodes before counting. For example, three
                                            // descendants that each have at least two matching
                                            // children make this write "3".
                                            multilineOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(runtime.DocOrderDistinct(secondParagraphs).Count)));
                                        }
                                    }
                                }
                                // Closing the tree points output back at the caller's writer;
                                // multilineCellCount holds the counts written above, one after
                                // another.
                                System.Xml.XPath.XPathNavigator multilineCellCount = runtime.EndRtfConstruction(out output);
                                // styleCount counts every element on the nested styles.xml path,
                                // whatever its attributes; it stays 0 when styles.xml is missing.
                                int styleCount = 0;
                                System.Xml.XPath.XPathNavigator stylesDocument = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                                if (stylesDocument != null) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator countRoots = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    countRoots.Create(stylesDocument, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
                                    while (countRoots.MoveNext()) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator countGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        countGroups.Create(countRoots.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
                                        while (countGroups.MoveNext()) {
                                            System.Xml.Xsl.Runtime.ElementContentIterator countStyles = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                            countStyles.Create(countGroups.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                                            while (countStyles.MoveNext()) {
                                                styleCount++;
                                            }
                                        }
                                    }
                                }
                                // TextRtfConstruction wraps the count's string form, so it is
                                // passed in the same tree form as the other values.
                                System.Xml.XPath.XPathNavigator styleCountValue = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(styleCount)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                                // Counts elements on the nested content.xml path whose tested
                                // attribute equals "table-cell"; elements without the attribute
                                // are not counted.
                                int contentCellStyles = 0;
                                System.Xml.Xsl.Runtime.ElementContentIterator automaticBodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                automaticBodies.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                                while (automaticBodies.MoveNext()) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator automaticGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    automaticGroups.Create(automaticBodies.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                                    while (automaticGroups.MoveNext()) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator automaticStyles = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        automaticStyles.Create(automaticGroups.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                                        while (automaticStyles.MoveNext()) {
                                            contentStyleNavigator = SyncToNavigator(contentStyleNavigator, automaticStyles.Current);
                                            if (contentStyleNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6))) {
                                                if (string.Equals(contentStyleNavigator.Value, "table-cell")) {
                                                    contentCellStyles++;
                                                }
                                            }
                                        }
                                    }
                                }
                                // cellXfs holds the named table-cell styles after the automatic ones.
                                foreach (System.Xml.XPath.XPathNavigator namedStyle in SelectFamilyStyles(runtime, "styles.xml", 156, 158, "table-cell")) {
                                    contentCellStyles++;
                                }
                                // Passes the next position after all counted cell styles. For
                                // example, 4 from content.xml plus 2 from SelectFamilyStyles give
                                // "7"; with none at all the value is "1".
                                System.Xml.XPath.XPathNavigator nextCellStyle = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(contentCellStyles) + 1d), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                                int officeCellStyles = 0;
                                System.Xml.Xsl.Runtime.ElementContentIterator officeRoots = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                // When styles.xml is unavailable, the same nested path is searched
                                // in content.xml instead, so this count can be non-zero even
                                // without a styles document.
                                officeRoots.Create(stylesDocument ?? content, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
                                while (officeRoots.MoveNext()) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator officeGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    officeGroups.Create(officeRoots.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
                                    while (officeGroups.MoveNext()) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator officeStyles = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        officeStyles.Create(officeGroups.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                                        while (officeStyles.MoveNext()) {
                                            officeStyleNavigator = SyncToNavigator(officeStyleNavigator, officeStyles.Current);
                                            if (officeStyleNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6))) {
                                                if (string.Equals(officeStyleNavigator.Value, "table-cell")) {
                                                    officeCellStyles++;
                                                }
                                            }
                                        }
                                    }
                                }
                                System.Xml.XPath.XPathNavigator officeCellStyleCount = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(officeCellStyles)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                                // found stops all four nested loops at the first element whose
                                // tested attribute is present and non-empty. If the attribute is
                                // missing or empty everywhere, the flag stays false.
                                bool found = false;
                                System.Xml.Xsl.Runtime.ElementContentIterator propertyBodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                propertyBodies.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                                while (!found && propertyBodies.MoveNext()) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator propertyGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    propertyGroups.Create(propertyBodies.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                                    while (!found && propertyGroups.MoveNext()) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator propertyStyles = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        propertyStyles.Create(propertyGroups.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                                        while (!found && propertyStyles.MoveNext()) {
                                            System.Xml.Xsl.Runtime.ElementContentIterator properties = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                            properties.Create(propertyStyles.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(6));
                                            while (!found && properties.MoveNext()) {
                                                propertiesNavigator = SyncToNavigator(propertiesNavigator, properties.Current);
                                                if (propertiesNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(6))) {
                                                    if (!string.Equals(propertiesNavigator.Value, "")) {
                                                        found = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The flag is passed as the text "true" or "false" inside a text
                                // tree, not as a boolean.
                                string foundText = found ? "true" : "false";
                                System.Xml.XPath.XPathNavigator foundValue = runtime.TextRtfConstruction(foundText, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                                // tableNames collects the tested attribute node from the first
                                // table of every container in the document, not only the container
                                // being handled now; a first table without that attribute adds
                                // nothing.
                                tableNames = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(tableNames);
                                System.Xml.Xsl.Runtime.ElementContentIterator nameBodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                nameBodies.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                                while (nameBodies.MoveNext()) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator nameSpreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    nameSpreadsheets.Create(nameBodies.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                    while (nameSpreadsheets.MoveNext()) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator nameContainers = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        nameContainers.Create(nameSpreadsheets.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                        while (nameContainers.MoveNext()) {
                                            int tablePosition = 0;
                                            System.Xml.Xsl.Runtime.ElementContentIterator nameTables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                            nameTables.Create(nameContainers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                                            while (nameTables.MoveNext()) {
                                                ++tablePosition;
                                                if (tablePosition > 1) {
                                                    break;
                                                }
                                                if (tablePosition == 1) {
                                                    tableNavigator = SyncToNavigator(tableNavigator, nameTables.Current);
                                                    if (tableNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10))) {
                                                        // AddClone stores a copy, so the entry keeps its
                                                        // position when tableNavigator is moved for the next
                                                        // table.
                                                        tableNames.AddClone(tableNavigator);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Called once per container. Only firstTable changes between
                                // calls; the values computed above are rebuilt each time but read
                                // the same documents. hyperlinkStyle fills two argument positions.
                                ApplySheetFirstTableTemplates(runtime, firstTable, initialOffset, initialIndex, multilineCellCount, hyperlinkStyle, hyperlinkStyle, styleCountValue, nextCellStyle, officeCellStyleCount, foundValue, tableNames);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Writes name's value unless two or more tables in a single container match it; in that case
    /// it writes a shortened name with a numeric suffix. A match compares name.Value with each
    /// table's attribute after the characters *\/[]:'? are removed and the first 31 characters
    /// kept, so it only succeeds when name already holds that cleaned form.
    /// </summary>
    private static void WriteUniqueSheetName(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator table, System.Xml.XPath.XPathNavigator name, System.Xml.XPath.XPathNavigator sheetNumber) {
        System.Xml.XPath.XPathNavigator tableNavigator = null;
        System.Xml.XPath.XPathNavigator otherTableNavigator = null;
        System.Xml.XPath.XPathNavigator sheetNavigator = null;
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // resultOutput keeps the caller's writer, because output is redirected into a temporary
        // tree in the duplicate branch before the result is written.
        System.Xml.Xsl.Runtime.XmlQueryOutput resultOutput = output;
        System.Xml.XPath.XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
        bool duplicate = false;
        if (content != null) {
            System.Xml.Xsl.Runtime.ElementContentIterator bodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            bodies.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (!duplicate && bodies.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator spreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (!duplicate && spreadsheets.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator containers = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    containers.Create(spreadsheets.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (!duplicate && containers.MoveNext()) {
                        // matches restarts for each container, so duplicates are only found among
                        // tables of the same container. The table being named matches itself,
                        // which is why it takes the second match to mark a duplicate.
                        int matches = 0;
                        System.Xml.Xsl.Runtime.ElementContentIterator tables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                        tables.Create(containers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                        while (tables.MoveNext()) {
                            string sheetName = name.Value;
                            tableNavigator = SyncToNavigator(tableNavigator, tables.Current);
                            // Translate with an empty replacement string deletes every listed
                            // character, and Substring with start 1 and length 31 keeps at most
                            // the first 31. For example, "Q1/Q2: Sales" becomes "Q1Q2 Sales".
                            if (string.Equals(sheetName, System.Xml.Xsl.Runtime.XsltFunctions.Substring(System.Xml.Xsl.Runtime.XsltFunctions.Translate(!tableNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? "" : tableNavigator.Value, "*\\/[]:'?", ""), 1d, 31d))) {
                                ++matches;
                                if (matches == 2) {
                                    duplicate = true;
                                    // The break ends this container's scan, and the !duplicate
                                    // guards then stop the outer loops without visiting further
                                    // containers.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        string result;
        if (!duplicate) {
            result = name.Value;
        } else {
            // The suffix number is computed into a temporary tree, the same way counts are built
            // elsewhere in this class.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl", out output);
            System.Xml.XPath.XPathNavigator positionContent = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
            if (positionContent != null) {
                System.Xml.Xsl.Runtime.ElementContentIterator positionBodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                positionBodies.Create(positionContent, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (positionBodies.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator positionSpreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    positionSpreadsheets.Create(positionBodies.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (positionSpreadsheets.MoveNext()) {
                        System.Xml.Xsl.Runtime.ElementContentIterator positionContainers = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                        positionContainers.Create(positionSpreadsheets.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (positionContainers.MoveNext()) {
                            // Positions are counted per container and compared with sheetNumber,
                            // which is read as a 1-based table index.
                            int position = 0;
                            System.Xml.Xsl.Runtime.ElementContentIterator positionTables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                            positionTables.Create(positionContainers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                            while (positionTables.MoveNext()) {
                                ++position;
                                // Only the table at position sheetNumber starts the count of
                                // earlier matches; every other position writes nothing.
                                if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(sheetNumber.Value) == System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position)) {
                                    System.Xml.Xsl.Runtime.XmlQueryOutput countOutput = output;
                                    int earlierMatches = 0;
                                    System.Xml.XPath.XPathNavigator countContent = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
                                    if (countContent != null) {
                                        System.Xml.Xsl.Runtime.ElementContentIterator countBodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                        countBodies.Create(countContent, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                                        while (countBodies.MoveNext()) {
                                            System.Xml.Xsl.Runtime.ElementContentIterator countSpreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                            countSpreadsheets.Create(countBodies.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                            while (countSpreadsheets.MoveNext()) {
                                                System.Xml.Xsl.Runtime.ElementContentIterator countContainers = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                                countContainers.Create(countSpreadsheets.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                                while (countContainers.MoveNext()) {
                                                    int otherPosition = 0;
                                                    System.Xml.Xsl.Runtime.ElementContentIterator countTables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                                    countTables.Create(countContainers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                                                    while (countTables.MoveNext()) {
                                                        ++otherPosition;
                                                        string otherName = name.Value;
                                                        otherTableNavigator = SyncToNavigator(otherTableNavigator, countTables.Current);
                                                        if (string.Equals(otherName, System.Xml.Xsl.Runtime.XsltFunctions.Substring(System.Xml.Xsl.Runtime.XsltFunctions.Translate(!otherTableNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? "" : otherTableNavigator.Value, "*\\/[]:'?", ""), 1d, 31d))) {
                                                            // Counts tables, across all containers, whose
                                                            // cleaned name equals name and whose own position is
                                                            // lower than sheetNumber. For example, with "Data"
                                                            // at positions 1 and 3 and sheetNumber 3,
                                                            // earlierMatches is 1.
                                                            if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(sheetNumber.Value) > System.Xml.Xsl.Runtime.XsltConvert.ToDouble(otherPosition)) {
                                                                ++earlierMatches;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Writes the count of earlier matches into the temporary tree;
                                    // a name with no earlier match writes "0".
                                    countOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(earlierMatches)));
                                }
                            }
                        }
                    }
                }
            }
            System.Xml.XPath.XPathNavigator duplicateCount = runtime.EndRtfConstruction(out output);
            // The suffix is earlierMatches + 1, and the cleaned name of table is cut to 29 minus
            // the suffix's length, so name, underscore and suffix stay within 30 characters. For
            // example, a count of 1 gives suffix "2", the name is cut to 28 characters, and "Data"
            // becomes "Data_2"; a suffix of "10" cuts the name to 27.
            sheetNavigator = SyncToNavigator(sheetNavigator, table);
            result = string.Concat(System.Xml.Xsl.Runtime.XsltFunctions.Substring(System.Xml.Xsl.Runtime.XsltFunctions.Translate(!sheetNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? "" : sheetNavigator.Value, "*\\/[]:'?", ""), 1d, 29d - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(duplicateCount.Value) + 1d).Length)), "_", System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(duplicateCount.Value) + 1d));
        }
        // Written to the writer saved before any redirection, so it reaches the caller's output in
        // both branches.
        resultOutput.WriteString(result);
    }
}
