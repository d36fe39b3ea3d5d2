using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Collections.Generic;


public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// Emits inputCells output for one cell, then hands the next cell sibling on to
    /// ApplyScenarioTemplates. colNumber is the cell's first column, rowNumber its row, and
    /// startCol and endCol bound the columns that may be written. row1 and row2 are only passed
    /// through to ApplyScenarioTemplates. The item lists are converted with XsltConvert, so each
    /// contributes the string or number of its contents.
    /// </summary>
    private static void WriteScenarioInputCells(XmlQueryRuntime runtime, XPathNavigator cell, IList<XPathItem> colNumber, IList<XPathItem> rowNumber, IList<XPathItem> row1, IList<XPathItem> row2, IList<XPathItem> startCol, IList<XPathItem> endCol)
    {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator documentMetaIterator = default(ElementContentIterator);
        ElementContentIterator metaIterator = default(ElementContentIterator);
        ElementContentIterator generatorIterator = default(ElementContentIterator);
        ElementContentIterator valueIterator = default(ElementContentIterator);
        ElementContentIterator valueTextIterator = default(ElementContentIterator);
        XPathNavigator find_1 = null;
        XPathNavigator find_2 = null;
        XPathNavigator find_3 = null;
        XPathNavigator find_4 = null;
        XPathNavigator find_5 = null;
        XmlQueryItemSequence getValue = null;
        XmlQueryItemSequence getValue_1 = null;
        XmlQueryItemSequence getValue_2 = null;
        XmlQueryItemSequence getValue_3 = null;
        XmlQueryItemSequence getValue_4 = null;
        XmlQueryItemSequence previousColumn = null;
        FollowingSiblingIterator descendant = default(FollowingSiblingIterator);
        FollowingSiblingIterator descendant_1 = default(FollowingSiblingIterator);
        string storedGenerator = null;
        string tempVarCmp;

        // meta.xml is resolved against the given base URI; a null navigator means there is no
        // document to search.
        XPathNavigator find = runtime.ExternalContext.GetDataSource(@"meta.xml", @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl");
        // If the file cannot be loaded, or has no generator element, use an empty string
        if (find != null)
        {
            documentMetaIterator.Create(find, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // The break inside only leaves the innermost loop. The non-null storedGenerator check
            // here stops the outer loop too, so the first generator value found in document order
            // wins.
            while (storedGenerator == null && documentMetaIterator.MoveNext())
            {
                metaIterator.Create(documentMetaIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (metaIterator.MoveNext())
                {
                    generatorIterator.Create(metaIterator.Current, runtime.GetAtomizedName(78), runtime.GetAtomizedName(4));
                    if (generatorIterator.MoveNext())
                    {
                        storedGenerator = generatorIterator.Current.Value;
                        break;
                    }
                }
            }
        }
        if (storedGenerator == null)
        {
            storedGenerator = String.Empty;
        }
        // Wrapping the string as a text node lets the prefix tests below read it through Value,
        // the same way the other wrapped values are read.
        XPathNavigator kind = runtime.TextRtfConstruction(storedGenerator, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl");

        // The generator prefix decides how the attribute value is read. The first prefix takes it
        // unchanged, and the second rewrites values above 256. Any other generator falls to the
        // final branch, which also reads it unchanged.
        if (XsltFunctions.StartsWith(kind.Value, "OpenOffice.org"))
        {
            find_1 = SyncToNavigator(find_1, cell);
            if (find_1.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)))
            {
                tempVarCmp = find_1.Value;
            }
            else
            {
                tempVarCmp = String.Empty;
            }
        }
        else if (XsltFunctions.StartsWith(kind.Value, "MicrosoftOffice"))
        {
            find_2 = SyncToNavigator(find_2, cell);
            // The rewrite applies only when the attribute exists and parses to more than 256. A
            // missing or non-numeric attribute goes to the plain read below.
            if (find_2.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) && XsltConvert.ToDouble(find_2.Value) > 256.0)
            {
                find_4 = SyncToNavigator(find_4, cell);
                // Worked example: an attribute of 16300 gives 256 - (16384 - 16300) = 256 - 84 =
                // 172, stored as the string "172". The attribute is looked up a second time on a
                // fresh navigator, and its absence would yield NaN.
                tempVarCmp = XsltConvert.ToString(256.0 - (16384.0 - XsltConvert.ToDouble(find_4.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? find_4.Value : String.Empty)));
            }
            else
            {
                find_3 = SyncToNavigator(find_3, cell);
                if (find_3.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)))
                {
                    tempVarCmp = find_3.Value;
                }
                else
                {
                    tempVarCmp = String.Empty;
                }
            }
        }
        else
        {
            find_5 = SyncToNavigator(find_5, cell);
            if (find_5.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)))
            {
                tempVarCmp = find_5.Value;
            }
            else
            {
                tempVarCmp = String.Empty;
            }
        }
        // An empty string here means the cell had no such attribute. Later code turns it into NaN
        // in sums and tests it directly for the next column number.
        XPathNavigator repeatedColumns = runtime.TextRtfConstruction(tempVarCmp, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl");

        // A matching child marks the cell as holding its own value, so exactly one inputCells is
        // written for it. The clipping of the column span to [startCol, endCol] below is skipped.
        valueIterator.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        if (valueIterator.MoveNext())
        {
            // Each namespace is declared on the element itself, so the fragment is complete
            // wherever the caller places it.
            output.WriteStartElement("", "inputCells", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("config", "urn:oasis:names:tc:opendocument:xmlns:config:1.0");
            output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            output.WriteNamespaceDeclarationUnchecked("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            output.WriteNamespaceDeclarationUnchecked("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
            output.WriteNamespaceDeclarationUnchecked("x", "urn:schemas-microsoft-com:office:excel");
            output.WriteNamespaceDeclarationUnchecked("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");

            // The r attribute is opened on the real output before output is swapped for a fragment
            // writer. The attribute must be closed only after EndRtfConstruction restores output.
            output.WriteStartAttributeUnchecked("r");
            XmlQueryOutput referenceOutput = output;
            runtime.StartRtfConstruction(@"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl", out output);
            // ColumnLettersFromIndex receives colNumber minus one. Its output, captured in the
            // fragment, becomes the column part of the reference.
            previousColumn = XmlQueryItemSequence.CreateOrReuse(previousColumn, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(colNumber) - 1, 2, runtime));
            ColumnLettersFromIndex(runtime, previousColumn);
            // The captured column letters are concatenated with the row number and written as the
            // attribute text. For example, letters "D" and row 7 give "D7".
            referenceOutput.WriteStringUnchecked(String.Concat(runtime.EndRtfConstruction(out output).Value, XsltConvert.ToString(rowNumber)));
            output.WriteEndAttributeUnchecked();

            output.WriteStartAttributeUnchecked("val");
            XmlQueryOutput valueOutput = output;
            // The value child is looked up again by the same names as the test above. The val
            // attribute therefore holds its string value, or empty if none is found.
            valueTextIterator.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            valueOutput.WriteStringUnchecked(valueTextIterator.MoveNext() ? valueTextIterator.Current.Value : String.Empty);
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        else
        {
            // The four tests below are tried in order, and cellsWritten keeps any later case from
            // running once one has emitted cells. The span under test is colNumber through
            // colNumber + count - 1.
            bool cellsWritten = false;

            // First case: the span starts before startCol and reaches past endCol, so the full
            // range startCol..endCol is written. Example: colNumber 2, count 20, bounds 4..10
            // gives 22 > 10, so columns 4 to 10 are written.
            if (runtime.XsltFunctions.RelationalOperator(2d /* < */, colNumber, startCol))
            {
                getValue = XmlQueryItemSequence.CreateOrReuse(getValue, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value), 2, runtime));
                if (runtime.XsltFunctions.RelationalOperator(4d /* > */, getValue, endCol))
                {
                    WriteScenarioInputCellRange(runtime, cell, runtime.TextRtfConstruction(XsltConvert.ToString(startCol), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(endCol), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(rowNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"));
                    cellsWritten = true;
                }
            }

            // Second case: the span starts before startCol and ends inside the bounds. It writes
            // startCol..colNumber + count - 1. Example: colNumber 3, count 5, bounds 4..10 gives 4
            // <= 8 < 10, so columns 4 to 7 are written.
            if (!cellsWritten && runtime.XsltFunctions.RelationalOperator(2d /* < */, colNumber, startCol))
            {
                getValue_1 = XmlQueryItemSequence.CreateOrReuse(getValue_1, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value), 2, runtime));
                if (runtime.XsltFunctions.RelationalOperator(3d /* <= */, startCol, getValue_1))
                {
                    getValue_2 = XmlQueryItemSequence.CreateOrReuse(getValue_2, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value), 2, runtime));
                    if (runtime.XsltFunctions.RelationalOperator(2d /* < */, getValue_2, endCol))
                    {
                        WriteScenarioInputCellRange(runtime, cell, runtime.TextRtfConstruction(XsltConvert.ToString(startCol), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value) - 1), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(rowNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"));
                        cellsWritten = true;
                    }
                }
            }

            // Third case: the span starts strictly inside (startCol, endCol] and runs past endCol,
            // so colNumber..endCol is written. Example: colNumber 8, count 5, bounds 4..10 gives
            // 13 > 10, so columns 8 to 10 are written.
            if (!cellsWritten && runtime.XsltFunctions.RelationalOperator(2d /* < */, startCol, colNumber) && runtime.XsltFunctions.RelationalOperator(5d /* >= */, endCol, colNumber))
            {
                getValue_3 = XmlQueryItemSequence.CreateOrReuse(getValue_3, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value), 2, runtime));
                if (runtime.XsltFunctions.RelationalOperator(4d /* > */, getValue_3, endCol))
                {
                    WriteScenarioInputCellRange(runtime, cell, runtime.TextRtfConstruction(XsltConvert.ToString(colNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(endCol), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(rowNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"));
                    cellsWritten = true;
                }
            }

            // Last case: the span starts at or after startCol and ends within endCol, so
            // colNumber..colNumber + count - 1 is written. With NaN from a missing count, this
            // test and the earlier ones that add the count are false, and nothing is written.
            if (!cellsWritten && runtime.XsltFunctions.RelationalOperator(5d /* >= */, colNumber, startCol))
            {
                getValue_4 = XmlQueryItemSequence.CreateOrReuse(getValue_4, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value), 2, runtime));
                if (runtime.XsltFunctions.RelationalOperator(3d /* <= */, getValue_4, endCol))
                {
                    WriteScenarioInputCellRange(runtime, cell, runtime.TextRtfConstruction(XsltConvert.ToString(colNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value) - 1), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(rowNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"));
                }
            }
        }

        // The continuation runs only when at least one following sibling passes this name filter.
        // The loop below still scans every following sibling.
        descendant.Create(cell, runtime.GetNameFilter(19));
        if (descendant.MoveNext())
        {
            Int32 count = 0;
            // The match is on the literal prefix "table" plus local name, not on namespace URI, so
            // a document binding that namespace to another prefix finds no next cell.
            descendant_1.Create(cell, runtime.GetTypeFilter(XPathNodeType.All));
            while (descendant_1.MoveNext())
            {
                string nodeType2 = descendant_1.Current.Prefix;
                string nodeType3 = descendant_1.Current.LocalName;
                string qualifiedName = (nodeType2.Length != 0) ? nodeType2 + ":" + nodeType3 : nodeType3;
                if (!String.Equals(qualifiedName, "table:table-cell") && !String.Equals(qualifiedName, "table:covered-table-cell"))
                {
                    continue;
                }
                count = checked(count + 1);
                if (count > 1)
                {
                    break;
                }
                if (count == 1)
                {
                    // Only the first matching sibling is handed on, with the column advanced past
                    // this cell. That is colNumber + 1 when the count is empty, otherwise
                    // colNumber + count; for example, colNumber 3 and count 5 give 8. The method
                    // returns right after.
                    ApplyScenarioTemplates(runtime, descendant_1.Current, runtime.TextRtfConstruction(XsltConvert.ToString(rowNumber), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(String.Equals(repeatedColumns.Value, "") ? XsltConvert.ToString(XsltConvert.ToDouble(colNumber) + 1) : XsltConvert.ToString(XsltConvert.ToDouble(colNumber) + XsltConvert.ToDouble(repeatedColumns.Value)), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(row1), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(row2), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(startCol), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(XsltConvert.ToString(endCol), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Writes one inputCells element for column start, then recurses with start + 1 until start
    /// exceeds end, so start..end inclusive yields end - start + 1 elements. Each element takes its
    /// val from the same value child of cell. Example: start 4 and end 6 write columns 4, 5 and 6
    /// and then stop at 7. The recursion depth grows with the width of the range.
    /// </summary>
    private static void WriteScenarioInputCellRange(XmlQueryRuntime runtime, XPathNavigator cell, XPathNavigator start, XPathNavigator end, XPathNavigator rowNumber)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence previousColumn = null;
        ElementContentIterator valueIterator = default(ElementContentIterator);
        // This is the stopping rule. When start > end, or when either bound parses to NaN, the
        // comparison is false and nothing is written.
        if (XsltConvert.ToDouble(start.Value) <= XsltConvert.ToDouble(end.Value))
        {
            output.WriteStartElement("", "inputCells", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("config", "urn:oasis:names:tc:opendocument:xmlns:config:1.0");
            output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            output.WriteNamespaceDeclarationUnchecked("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            output.WriteNamespaceDeclarationUnchecked("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
            output.WriteNamespaceDeclarationUnchecked("x", "urn:schemas-microsoft-com:office:excel");
            output.WriteNamespaceDeclarationUnchecked("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");

            // As in the single-cell path, the attribute is opened on the real output. The fragment
            // writer replaces output only while the column letters are produced.
            output.WriteStartAttributeUnchecked("r");
            XmlQueryOutput referenceOutput = output;
            runtime.StartRtfConstruction(@"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl", out output);
            // The column letters come from start minus one. Each recursion level therefore
            // references its own column, with the row number unchanged.
            previousColumn = XmlQueryItemSequence.CreateOrReuse(previousColumn, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(start.Value) - 1, 2, runtime));
            ColumnLettersFromIndex(runtime, previousColumn);
            referenceOutput.WriteStringUnchecked(String.Concat(runtime.EndRtfConstruction(out output).Value, rowNumber.Value));
            output.WriteEndAttributeUnchecked();

            output.WriteStartAttributeUnchecked("val");
            XmlQueryOutput valueOutput = output;
            valueIterator.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            valueOutput.WriteStringUnchecked(valueIterator.MoveNext() ? valueIterator.Current.Value : String.Empty);
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();

            // Both bounds and the row are rewrapped as new text nodes for the next level. end and
            // rowNumber keep their text exactly, while start is reformatted through
            // XsltConvert.ToString.
            WriteScenarioInputCellRange(runtime, cell, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(start.Value) + 1), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(end.Value, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"), runtime.TextRtfConstruction(rowNumber.Value, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl"));
        }
    }
}
