/*
 * Builds a semicolon-separated list of cell coordinates covered by pivot source ranges, and
 * provides the templates that flatten pivot cell text. WritePivotCellList writes a leading ';'.
 * For each distinct source range on the context table that passes a source check, it works out the
 * start and end rows and columns as text fragments. It then hands these to WritePivotCellListRows,
 * which recurses over rows and calls WritePivotCellListColumns to recurse over columns and write
 * 'column:row;' entries. Intermediate values are captured by redirecting the runtime output into
 * fragments between StartRtfConstruction and EndRtfConstruction, so helpers such as
 * RowNumberFromReference deliver results by writing them. The text methods walk paragraph, span
 * and link content through ApplyPivotCellTextTemplates, adding spaces between paragraphs and
 * delegating space elements to WriteTextSpaces.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Expects the navigator on an element whose name attribute identifies the current table;
    /// everything after the opening ';' depends on which PivotKey results reach the final call to
    /// WritePivotCellListRows.
    /// </summary>
    private static void WritePivotCellList(XmlQueryRuntime runtime, XPathNavigator navigator) {
        // All iterators, navigators and argument sequences are declared once here and reassigned
        // on each pass of the loops below.
        XPathNavigator contextNode = null;
        PrecedingSiblingDocOrderIterator precedingSiblings = default(PrecedingSiblingDocOrderIterator);
        ElementContentIterator siblingRanges = default(ElementContentIterator);
        XPathNavigator siblingRange = null;
        ElementContentIterator ownRanges = default(ElementContentIterator);
        XPathNavigator ownRange = null;
        ElementContentIterator rangeIterator = default(ElementContentIterator);
        XPathNavigator rangeNode = null;
        XmlQueryNodeSequence columnIndexArg = null;
        XmlQueryItemSequence columnNameArg = null;
        ElementContentIterator sourceRangeIterator = default(ElementContentIterator);
        XPathNavigator sourceRangeNode = null;
        XmlQueryItemSequence lastCellArg = null;
        ElementContentIterator documentIterator = default(ElementContentIterator), bodyIterator = default(ElementContentIterator), spreadsheetIterator = default(ElementContentIterator), tableIterator = default(ElementContentIterator);
        XPathNavigator table = null;
        ElementContentIterator tableRangeIterator = default(ElementContentIterator);
        XPathNavigator tableRangeNode = null;
        ElementContentIterator rowIterator = default(ElementContentIterator);
        ElementContentIterator rowStartIterator = default(ElementContentIterator);
        XmlQueryNodeSequence rowStartArg = null;
        XPathNavigator rowStartNode = null;
        ElementContentIterator rowEndIterator = default(ElementContentIterator);
        XmlQueryNodeSequence rowEndArg = null;
        XPathNavigator rowEndNode = null;
        ElementContentIterator colStartIterator = default(ElementContentIterator);
        XmlQueryNodeSequence colStartArg = null;
        XPathNavigator colStartNode = null;
        ElementContentIterator colEndIterator = default(ElementContentIterator);
        XmlQueryNodeSequence colEndArg = null;
        XPathNavigator colEndNode = null;
        XmlQueryNodeSequence firstRow = null;
        // Each Start/EndRtfConstruction pair swaps this variable through its out parameter; after
        // EndRtfConstruction it again refers to the writer that was active before the matching
        // start.
        XmlQueryOutput output = runtime.Output;

        contextNode = SyncToNavigator(contextNode, navigator);
        // Empty when the context node lacks the attribute; this text is compared later with the
        // table part of every source range.
        XPathNavigator currentTableName = runtime.TextRtfConstruction((!contextNode.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? "" : contextNode.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl");
        // The list opens with a separator, so when no candidate qualifies the whole output is just
        // ';'.
        output.WriteStringUnchecked(";");

        // Each returned node is one candidate source whose range child elements carry the address
        // in an attribute; the loop body decides whether it contributes cells.
        IList<XPathNavigator> sourceNodes = PivotKey(runtime, navigator, "");
        for (int index = 0; index < sourceNodes.Count; index++)
        {
            XPathNavigator sourceNode = sourceNodes[index];

            // A candidate is skipped when an earlier sibling matching name filter 2 has a range
            // child whose address equals one of this node's addresses, so a shared address is
            // listed only once.
            bool alreadyHandled = false;
            precedingSiblings.Create(sourceNode, runtime.GetNameFilter(2));
            // The !alreadyHandled tests end the outer scans as soon as the innermost break fires,
            // since that break leaves only its own loop.
            while (!alreadyHandled && precedingSiblings.MoveNext())
            {
                siblingRanges.Create(precedingSiblings.Current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
                while (!alreadyHandled && siblingRanges.MoveNext())
                {
                    siblingRange = SyncToNavigator(siblingRange, siblingRanges.Current);
                    // A sibling range without the address attribute cannot match, so the inner
                    // comparison is not run for it.
                    if (!siblingRange.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)))
                        continue;
                    ownRanges.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
                    while (ownRanges.MoveNext())
                    {
                        ownRange = SyncToNavigator(ownRange, ownRanges.Current);
                        if (ownRange.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)) && string.Equals(siblingRange.Value, ownRange.Value))
                        {
                            alreadyHandled = true;
                            break;
                        }
                    }
                }
            }
            if (alreadyHandled)
                continue;

            // The apostrophe is removed from quoted table names with translate before comparing,
            // e.g. "'Sheet 1'.A1:'Sheet 1'.C9" gives the table part Sheet 1.
            XPathNavigator apostrophe = runtime.TextRtfConstruction("'", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl");
            // Only the first range child that has the address attribute is used; the same
            // first-match scan is repeated below for sourceRangeText and tableRangeText.
            string rangeAddressText = "";
            rangeIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
            while (rangeIterator.MoveNext())
            {
                rangeNode = SyncToNavigator(rangeNode, rangeIterator.Current);
                if (rangeNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)))
                {
                    rangeAddressText = rangeNode.Value;
                    break;
                }
            }
            // Stays empty when no range child has the address, which disables the end-cell
            // derivations that test for an empty address.
            XPathNavigator rangeAddress = runtime.TextRtfConstruction(rangeAddressText, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl");
            // translatedEnd captures whatever PivotSourceLastUsedRow writes for this table and
            // address; it is later compared numerically with lastRow to decide whether the end row
            // is cut short.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            PivotSourceLastUsedRow(runtime, runtime.TextRtfConstruction(currentTableName.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"), runtime.TextRtfConstruction(rangeAddress.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
            XPathNavigator translatedEnd = runtime.EndRtfConstruction(out output);
            // lastColumnLetter remains an empty fragment when the address is empty.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            if (!string.Equals(rangeAddress.Value, ""))
            {
                // Nested capture: the inner fragment collects the column number of the end cell,
                // and the inner EndRtfConstruction restores the outer fragment before
                // ColumnLettersFromIndex writes into it.
                runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
                // The end cell is the text after ':' and then after '.', e.g.
                // "Sheet1.A1:Sheet1.D20" gives "D20".
                columnNameArg = XmlQueryItemSequence.CreateOrReuse(columnNameArg, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress.Value, ":"), "."), 1, runtime));
                ColumnNumberFromReference(runtime, columnNameArg, "");
                // The captured number is reduced by one before being passed as the index, e.g. a
                // captured "4" becomes 3.
                columnIndexArg = XmlQueryNodeSequence.CreateOrReuse(columnIndexArg, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) - 1d), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
                ColumnLettersFromIndex(runtime, columnIndexArg);
            }
            XPathNavigator lastColumnLetter = runtime.EndRtfConstruction(out output);

            string sourceRangeText = "";
            sourceRangeIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
            while (sourceRangeIterator.MoveNext())
            {
                sourceRangeNode = SyncToNavigator(sourceRangeNode, sourceRangeIterator.Current);
                if (sourceRangeNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)))
                {
                    sourceRangeText = sourceRangeNode.Value;
                    break;
                }
            }
            // The candidate must lie on the context table: its table part, with apostrophes
            // removed, must equal currentTableName, or nothing is written for it.
            bool isSameTable = string.Equals(currentTableName.Value, XsltFunctions.SubstringBefore(XsltFunctions.Translate(sourceRangeText, apostrophe.Value, ""), "."));
            if (!isSameTable)
                continue;

            // lastRow is the row written by RowNumberFromReference for the end cell. It is empty
            // for an empty address, and empty converts to NaN, so every 'lastRow > translatedEnd'
            // test is then false.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            if (!string.Equals(rangeAddress.Value, ""))
            {
                lastCellArg = XmlQueryItemSequence.CreateOrReuse(lastCellArg, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress.Value, ":"), "."), 1, runtime));
                RowNumberFromReference(runtime, lastCellArg);
            }
            XPathNavigator lastRow = runtime.EndRtfConstruction(out output);

            // The source check result is whatever ApplyPivotSourceCheckTemplates writes into this
            // fragment.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            // content.xml is walked down three nested element levels to each table element whose
            // name attribute matches the source's table part.
            XPathNavigator contentDocument = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl");
            // If content.xml cannot be loaded, the fragment stays empty, which is not 'false', so
            // the candidate continues to be processed.
            if (contentDocument != null)
            {
                documentIterator.Create(contentDocument, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (documentIterator.MoveNext())
                {
                    bodyIterator.Create(documentIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (bodyIterator.MoveNext())
                    {
                        spreadsheetIterator.Create(bodyIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (spreadsheetIterator.MoveNext())
                        {
                            tableIterator.Create(spreadsheetIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                            while (tableIterator.MoveNext())
                            {
                                table = SyncToNavigator(table, tableIterator.Current);
                                // Tables without a name attribute cannot be compared and are
                                // passed over.
                                if (!table.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)))
                                    continue;
                                string tableNameText = table.Value;
                                string tableRangeText = "";
                                tableRangeIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
                                while (tableRangeIterator.MoveNext())
                                {
                                    tableRangeNode = SyncToNavigator(tableRangeNode, tableRangeIterator.Current);
                                    if (tableRangeNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)))
                                    {
                                        tableRangeText = tableRangeNode.Value;
                                        break;
                                    }
                                }
                                // Here the table part is taken before removing apostrophes, the
                                // reverse of the earlier same-table test.
                                if (string.Equals(tableNameText, runtime.TextRtfConstruction(XsltFunctions.Translate(XsltFunctions.SubstringBefore(tableRangeText, "."), apostrophe.Value, ""), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl").Value))
                                {
                                    // Only the first child element selected by name 15 of the
                                    // matching table is checked.
                                    rowIterator.Create(tableIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
                                    if (rowIterator.MoveNext())
                                    {
                                        // The arguments are '1', the start cell (the text between
                                        // the first '.' and ':', e.g. "A1"), and an end cell. The
                                        // end cell is lastColumnLetter plus translatedEnd when
                                        // lastRow exceeds translatedEnd, otherwise the range's own
                                        // end cell. For example, with lastRow 500, translatedEnd
                                        // 120 and lastColumnLetter D, it is D120.
                                        ApplyPivotSourceCheckTemplates(runtime, rowIterator.Current, runtime.TextRtfConstruction("1", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"), runtime.TextRtfConstruction(XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(rangeAddress.Value, "."), ":"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"), runtime.TextRtfConstruction((!(XsltConvert.ToDouble(lastRow.Value) > XsltConvert.ToDouble(translatedEnd.Value)) ? XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress.Value, ":"), ".") : string.Concat(lastColumnLetter.Value, translatedEnd.Value)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Only the literal text 'false' rejects the candidate; any other captured text,
            // including empty, lets it through.
            if (string.Equals(runtime.EndRtfConstruction(out output).Value, "false"))
                continue;

            // The start row comes from the cell before ':' with its table prefix removed, e.g.
            // "Sheet1.B3:Sheet1.D20" gives "B3". Every range child writes into this one fragment,
            // and a child lacking the address contributes an empty reference.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            rowStartIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
            while (rowStartIterator.MoveNext())
            {
                rowStartNode = SyncToNavigator(rowStartNode, rowStartIterator.Current);
                rowStartArg = XmlQueryNodeSequence.CreateOrReuse(rowStartArg, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore((!rowStartNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)) ? "" : rowStartNode.Value), ":"), "."), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
                RowNumberFromReference(runtime, rowStartArg);
            }
            XPathNavigator rowStart = runtime.EndRtfConstruction(out output);

            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            rowEndIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
            while (rowEndIterator.MoveNext())
            {
                string rowEndText;
                // The same cut-off rule as in the source check: when lastRow exceeds
                // translatedEnd, the rows end at translatedEnd instead of at the range's end row.
                if (XsltConvert.ToDouble(lastRow.Value) > XsltConvert.ToDouble(translatedEnd.Value))
                {
                    rowEndText = string.Concat(lastColumnLetter.Value, translatedEnd.Value);
                }
                else
                {
                    rowEndNode = SyncToNavigator(rowEndNode, rowEndIterator.Current);
                    // Without the cut-off, the range's own end cell is used; a missing address
                    // attribute yields an empty reference.
                    rowEndText = XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter((!rowEndNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)) ? "" : rowEndNode.Value), ":"), ".");
                }
                rowEndArg = XmlQueryNodeSequence.CreateOrReuse(rowEndArg, runtime.TextRtfConstruction(rowEndText, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
                RowNumberFromReference(runtime, rowEndArg);
            }
            XPathNavigator rowEnd = runtime.EndRtfConstruction(out output);

            // The start column is derived from the same start cell as rowStart.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            colStartIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
            while (colStartIterator.MoveNext())
            {
                colStartNode = SyncToNavigator(colStartNode, colStartIterator.Current);
                colStartArg = XmlQueryNodeSequence.CreateOrReuse(colStartArg, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore((!colStartNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)) ? "" : colStartNode.Value), ":"), "."), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
                ColumnNumberFromReference(runtime, colStartArg, "");
            }
            XPathNavigator colStart = runtime.EndRtfConstruction(out output);

            // The end column always comes from the range's own end cell; the row cut-off does not
            // apply to it.
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl", out output);
            colEndIterator.Create(sourceNode, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
            while (colEndIterator.MoveNext())
            {
                colEndNode = SyncToNavigator(colEndNode, colEndIterator.Current);
                colEndArg = XmlQueryNodeSequence.CreateOrReuse(colEndArg, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter((!colEndNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10)) ? "" : colEndNode.Value), ":"), "."), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
                ColumnNumberFromReference(runtime, colEndArg, "");
            }
            XPathNavigator colEnd = runtime.EndRtfConstruction(out output);

            // Row recursion begins at the start row, with the rowStart fragment itself serving as
            // the first row value.
            firstRow = XmlQueryNodeSequence.CreateOrReuse(firstRow, rowStart);
            WritePivotCellListRows(runtime, rowStart, rowEnd, colStart, colEnd, firstRow);
        }
    }

    /// <summary>
    /// Writes one row of cells, then recurses with the row plus one while the runtime comparison
    /// (operator code 1) between the current row and rowEnd holds. Each row adds a stack frame, so
    /// depth grows with the number of rows.
    /// </summary>
    private static void WritePivotCellListRows(XmlQueryRuntime runtime, XPathNavigator rowStart, XPathNavigator rowEnd, XPathNavigator colStart, XPathNavigator colEnd, IList<XPathItem> row) {
        XmlQueryNodeSequence firstColumn = null;
        firstColumn = XmlQueryNodeSequence.CreateOrReuse(firstColumn, colStart);
        // Every row restarts its columns at colStart.
        WritePivotCellListColumns(runtime, row, colStart, colEnd, firstColumn);
        XmlQueryNodeSequence lastRow = null;
        lastRow = XmlQueryNodeSequence.CreateOrReuse(lastRow, rowEnd);
        XmlQueryItemSequence nextRow = null;
        if (runtime.XsltFunctions.EqualityOperator(1d, row, lastRow))
        {
            // Later rows are doubles, so a row of "3" becomes 4, and XsltConvert.ToString later
            // renders it as "4".
            nextRow = XmlQueryItemSequence.CreateOrReuse(nextRow, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(row) + 1d, 2, runtime));
            WritePivotCellListRows(runtime, rowStart, rowEnd, colStart, colEnd, nextRow);
        }
    }

    /// <summary>
    /// Writes one 'column:row;' entry, e.g. column 2 and row 5 give "2:5;", then recurses with the
    /// column plus one under the same operator-code-1 comparison against colEnd.
    /// </summary>
    private static void WritePivotCellListColumns(XmlQueryRuntime runtime, IList<XPathItem> row, XPathNavigator colStart, XPathNavigator colEnd, IList<XPathItem> column) {
        XmlQueryOutput output = runtime.Output;
        output.WriteString(XsltConvert.ToString(column));
        output.WriteString(":");
        output.WriteString(XsltConvert.ToString(row));
        output.WriteString(";");
        XmlQueryNodeSequence lastColumn = null;
        lastColumn = XmlQueryNodeSequence.CreateOrReuse(lastColumn, colEnd);
        XmlQueryItemSequence nextColumn = null;
        if (runtime.XsltFunctions.EqualityOperator(1d, column, lastColumn))
        {
            // As with rows, the next column is numeric while the first is the colStart fragment.
            nextColumn = XmlQueryItemSequence.CreateOrReuse(nextColumn, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(column) + 1d, 2, runtime));
            WritePivotCellListColumns(runtime, row, colStart, colEnd, nextColumn);
        }
    }

    /// <summary>
    /// A space is written only when a preceding sibling matches name filter 43, so the first
    /// paragraph gets no leading space and later ones are separated by single spaces.
    /// </summary>
    private static void WritePivotCellTextParagraph(XmlQueryRuntime runtime, XPathNavigator navigator) {
        PrecedingSiblingIterator precedingSiblings = default(PrecedingSiblingIterator);
        ContentIterator children = default(ContentIterator);
        XmlQueryOutput output = runtime.Output;
        precedingSiblings.Create(navigator, runtime.GetNameFilter(43));
        if (precedingSiblings.MoveNext())
        {
            output.WriteString(" ");
        }
        // Every child node, not only elements, is passed to ApplyPivotCellTextTemplates, which
        // chooses how it is written.
        children.Create(navigator);
        while (children.MoveNext())
        {
            ApplyPivotCellTextTemplates(runtime, children.Current);
        }
    }

    /// <summary>
    /// A span adds nothing itself; only its children's output appears.
    /// </summary>
    private static void WritePivotCellTextSpan(XmlQueryRuntime runtime, XPathNavigator navigator) {
        ContentIterator children = default(ContentIterator);
        children.Create(navigator);
        while (children.MoveNext())
        {
            ApplyPivotCellTextTemplates(runtime, children.Current);
        }
    }

    /// <summary>
    /// A link contributes only its children's output; nothing from the element itself is written.
    /// </summary>
    private static void WritePivotCellTextLink(XmlQueryRuntime runtime, XPathNavigator navigator) {
        ContentIterator children = default(ContentIterator);
        children.Create(navigator);
        while (children.MoveNext())
        {
            ApplyPivotCellTextTemplates(runtime, children.Current);
        }
    }

    /// <summary>
    /// Passes the text '1' and the value of the attribute selected by names 217 and 42 (empty when
    /// absent) to WriteTextSpaces, which produces the output.
    /// </summary>
    private static void WritePivotCellTextSpaces(XmlQueryRuntime runtime, XPathNavigator navigator) {
        XPathNavigator one = runtime.TextRtfConstruction("1", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl");
        XPathNavigator current = null;
        current = SyncToNavigator(current, navigator);
        WriteTextSpaces(runtime, one, runtime.TextRtfConstruction((!current.MoveToAttribute(runtime.GetAtomizedName(217), runtime.GetAtomizedName(42)) ? "" : current.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl"));
    }

    /// <summary>
    /// Writes the node's string value, which for an element is the concatenated text of its
    /// descendants.
    /// </summary>
    private static void WritePivotCellTextValue(XmlQueryRuntime runtime, XPathNavigator navigator) {
        XmlQueryOutput output = runtime.Output;
        output.WriteString(navigator.Value);
    }
}
