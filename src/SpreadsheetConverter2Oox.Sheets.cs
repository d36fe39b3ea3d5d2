/*
 * Writes each spreadsheet table as a worksheet zip entry followed by its relationships entry.
 * ApplySheetCellTemplates picks the writer by element kind. WriteWorksheetEntries writes one
 * sheet, counting row numbers and shared-string indexes as it walks the rows, then hands the next
 * sibling table to ApplySheetNextTableTemplates with the next sheet number and the running string
 * index. WriteWorksheetRow writes one row element per repetition and starts each row's cell chain
 * at its first cell, and WriteWorksheetCell writes that cell's c elements and passes the last
 * column it covers on to WriteNextCell. Positions travel only through these parameters, often as
 * text fragments, and DateSerial and TimeSerial turn date and time values into day serials.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI given to every result tree fragment that this file builds from a string.
    /// </summary>
    private const string WorksheetsStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl";

    /// <summary>
    /// The sheet-mode dispatcher for the fourteen parameters that WriteNextCell hands on: a table goes to WriteWorksheetEntries, a
    /// cell or covered cell to WriteWorksheetCell, a row to WriteWorksheetRow and a table column to WriteColumn, like ApplySheetCoveredCellTemplates without its fourth
    /// parameter.
    /// </summary>
    private static void ApplySheetCellTemplates(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator colNumber, XPathNavigator rowNumber, XPathNavigator cellNumber, XPathNavigator TableColumnTagNum, XPathNavigator MergeCell, XPathNavigator MergeCellStyle, XPathNavigator multilines, XPathNavigator hyperlinkStyle, XPathNavigator contentFontsCount, XPathNavigator styleFontsCount, XPathNavigator cellFormats, XPathNavigator cellStyles, XPathNavigator CheckIfConditional, XPathNavigator pivotCells) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator children = default(ContentIterator);
        // Each matched element name maps to a case number. A non-element or an unmatched element
        // takes the default branch, which is XSLT's built-in template behaviour.
        switch (current.NodeType != XPathNodeType.Element ? -1 : runtime.IsQNameEqual(current, 11, 10) ? 4 : runtime.IsQNameEqual(current, 33, 10) ? 3 : runtime.IsQNameEqual(current, 189, 10) ? 2 : runtime.IsQNameEqual(current, 15, 10) ? 1 : runtime.IsQNameEqual(current, 159, 10) ? 0 : -1) {
        case 0:
            // Columns receive only the column number; the three trailing parameters are empty
            // strings.
            WriteColumn(runtime, current, XmlQueryNodeSequence.CreateOrReuse(null, colNumber), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""));
            return;
        case 1:
            // The row writer receives the row number and string index, and its parameters p3 and
            // p7 to p10 get empty strings.
            WriteWorksheetRow(runtime, current, XmlQueryNodeSequence.CreateOrReuse(null, rowNumber), XmlQueryNodeSequence.CreateOrReuse(null, cellNumber), ToItemSequence(runtime, ""),
                XmlQueryNodeSequence.CreateOrReuse(null, TableColumnTagNum), XmlQueryNodeSequence.CreateOrReuse(null, MergeCell), XmlQueryNodeSequence.CreateOrReuse(null, MergeCellStyle),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                XmlQueryNodeSequence.CreateOrReuse(null, multilines), XmlQueryNodeSequence.CreateOrReuse(null, hyperlinkStyle), XmlQueryNodeSequence.CreateOrReuse(null, contentFontsCount),
                XmlQueryNodeSequence.CreateOrReuse(null, styleFontsCount), XmlQueryNodeSequence.CreateOrReuse(null, cellFormats), XmlQueryNodeSequence.CreateOrReuse(null, cellStyles),
                XmlQueryNodeSequence.CreateOrReuse(null, CheckIfConditional), XmlQueryNodeSequence.CreateOrReuse(null, pivotCells));
            return;
        case 2:
        case 3:
            // Cells and covered cells go to the same writer with the same fourteen values.
            WriteWorksheetCell(runtime, current, XmlQueryNodeSequence.CreateOrReuse(null, colNumber), XmlQueryNodeSequence.CreateOrReuse(null, rowNumber), XmlQueryNodeSequence.CreateOrReuse(null, cellNumber),
                XmlQueryNodeSequence.CreateOrReuse(null, TableColumnTagNum), XmlQueryNodeSequence.CreateOrReuse(null, MergeCell), XmlQueryNodeSequence.CreateOrReuse(null, MergeCellStyle),
                XmlQueryNodeSequence.CreateOrReuse(null, multilines), XmlQueryNodeSequence.CreateOrReuse(null, hyperlinkStyle), XmlQueryNodeSequence.CreateOrReuse(null, contentFontsCount),
                XmlQueryNodeSequence.CreateOrReuse(null, styleFontsCount), XmlQueryNodeSequence.CreateOrReuse(null, cellFormats), XmlQueryNodeSequence.CreateOrReuse(null, cellStyles),
                XmlQueryNodeSequence.CreateOrReuse(null, CheckIfConditional), XmlQueryNodeSequence.CreateOrReuse(null, pivotCells));
            return;
        case 4:
            // A table receives the string index, an empty sheet number, its generated id as
            // tableId and empty tableNames. The row and column positions are not passed.
            WriteWorksheetEntries(runtime, current, XmlQueryNodeSequence.CreateOrReuse(null, cellNumber), ToItemSequence(runtime, ""), ToItemSequence(runtime, runtime.GenerateId(current)),
                XmlQueryNodeSequence.CreateOrReuse(null, multilines), XmlQueryNodeSequence.CreateOrReuse(null, hyperlinkStyle), XmlQueryNodeSequence.CreateOrReuse(null, contentFontsCount),
                XmlQueryNodeSequence.CreateOrReuse(null, styleFontsCount), XmlQueryNodeSequence.CreateOrReuse(null, cellFormats), XmlQueryNodeSequence.CreateOrReuse(null, cellStyles),
                XmlQueryNodeSequence.CreateOrReuse(null, CheckIfConditional), ToItemSequence(runtime, ""));
            return;
        default:
            // 1 << NodeType tests the node kind against a bit set. 508 covers attribute through
            // comment, so only root and element give zero and have their children processed
            // without parameters. For example, an element gives 1 << 1 = 2, and 2 & 508 = 0.
            if ((1 << (int)current.NodeType & 508) == 0) {
                children.Create(current);
                while (children.MoveNext()) {
                    ApplySheetTemplatesWithoutParameters(runtime, children.Current);
                }
            } else if ((1 << (int)current.NodeType & 395) == 0) {
                output.WriteString(current.Value);
            }
            return;
        }
    }

    /// <summary>
    /// table:table in the sheet mode: the worksheet entry of sheet p2 with its rows, the entry of its
    /// relationships, then the next table with the shared-string count carried on.
    /// </summary>
    private static void WriteWorksheetEntries(XmlQueryRuntime runtime, XPathNavigator table, IList<XPathItem> cellNumber, IList<XPathItem> sheetNum, IList<XPathItem> tableId, IList<XPathItem> multilines, IList<XPathItem> hyperlinkStyle, IList<XPathItem> contentFontsCount, IList<XPathItem> styleFontsCount, IList<XPathItem> cellFormats, IList<XPathItem> cellStyles, IList<XPathItem> CheckIfConditional, IList<XPathItem> tableNames) {
        XmlQueryOutput output = runtime.Output;
        DescendantIterator rows = default(DescendantIterator);
        ElementContentIterator cells = default(ElementContentIterator);
        DescendantIterator descendants = default(DescendantIterator);
        FollowingSiblingIterator nextTables = default(FollowingSiblingIterator);
        XPathNavigator repeat = null;
        double sheet = XsltConvert.ToDouble(XsltConvert.ToString(sheetNum));
        double rowNumber = 1;
        // stringCount is the shared-string index for the next string cell. It starts at the value
        // this sheet received and grows as rows are passed.
        double stringCount = XsltConvert.ToDouble(XsltConvert.ToString(cellNumber));
        output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // Sheet 2 gives the entry target xl/worksheets/sheet2.xml.
        output.WriteStringUnchecked(string.Concat("xl/worksheets/sheet", XsltConvert.ToString(sheet), ".xml"));
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("", "worksheet", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        // The worksheet children are written in the fixed order the SpreadsheetML schema requires.
        // WriteColumns' output comes first, then sheetData, then the sheet-level parts down to
        // drawing and legacy drawing; reordering these calls yields a worksheet out of schema
        // order.
        WriteColumns(runtime, table);
        output.WriteStartElement("", "sheetData", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        // Rows are taken in document order, also those inside header rows and row groups; each
        // moves the row number on by its repeat count and the shared-string index by the string
        // cells it holds (the order in which WriteSharedStringItems lists them).
        rows.Create(table, runtime.GetNameFilter(5), false);
        while (rows.MoveNext()) {
            // Each row receives its first row number and the string index at its start. The index
            // is advanced only afterwards, so it counts string cells of earlier rows alone.
            WriteWorksheetRow(runtime, rows.Current, ToItemSequence(runtime, XsltConvert.ToString(rowNumber)), ToItemSequence(runtime, XsltConvert.ToString(stringCount)), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                multilines, hyperlinkStyle, contentFontsCount, styleFontsCount, cellFormats, cellStyles, CheckIfConditional, ToItemSequence(runtime, ""));
            // A row with repeat 3 starting at row 1 moves the next row to 4.
            rowNumber = rowNumber + RowRepeatCount(runtime, rows.Current);
            // Only elements matching the cell name count, not covered cells. A cell repeated
            // across columns counts once.
            cells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
            while (cells.MoveNext()) {
                if (IsSharedStringCell(runtime, cells.Current)) {
                    stringCount = stringCount + 1;
                }
            }
        }
        output.WriteEndElement();
        WriteScenarios(runtime, table);
        WriteAutoFilter(runtime, table);
        repeat = SyncToNavigator(repeat, table);
        // The table's attribute of name index 12, or an empty string when it is absent, goes to
        // the sort-state writer as a text fragment.
        WriteDatabaseRangeSortStates(runtime, table, runtime.TextRtfConstruction(repeat.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? repeat.Value : "", WorksheetsStylesheetUri));
        WriteMergeCells(runtime, table);
        WriteConditionalFormatting(runtime, table, CheckIfConditional);
        WriteHyperlinks(runtime, table);
        WritePageSetup(runtime, table);
        // Each flag is either "true" or an empty string, so concatenating them tells whether any
        // is set.
        string chart = ChartFrames(runtime, table).Count != 0 ? "true" : "";
        string picture = "";
        string textBox = "";
        foreach (XPathNavigator frame in DrawingFrames(runtime, table)) {
            XPathNavigator shape = DrawingShape(runtime, frame);
            // Once a frame sets a flag it stays set. A frame with no shape, or with another shape,
            // keeps the earlier value.
            picture = shape != null && runtime.IsQNameEqual(shape, 208, 54) ? "true" : picture;
            textBox = shape != null && runtime.IsQNameEqual(shape, 209, 54) ? "true" : textBox;
        }
        if (string.Concat(chart, picture, textBox).Length != 0) {
            output.WriteStartElement("", "drawing", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttribute("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            // Sheet 3 gets the relationship id d_rId3.
            output.WriteString(string.Concat("d_rId", XsltConvert.ToString(sheet)));
            output.WriteEndAttribute();
            output.WriteEndElement();
        }
        WriteLegacyDrawing(runtime, table);
        output.WriteEndElement();
        output.WriteEndElement();
        // The sheet's relationships: WriteSheetRelationships is told which kinds of parts the table has.
        string comment = "";
        // Any one descendant that passes name filter 29 sets the comment flag, and one that passes
        // filter 26 sets the hyperlink flag.
        descendants.Create(table, runtime.GetNameFilter(29), false);
        if (descendants.MoveNext()) {
            comment = "true";
        }
        string hyperlink = "";
        descendants.Create(table, runtime.GetNameFilter(26), false);
        if (descendants.MoveNext()) {
            hyperlink = "true";
        }
        output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStringUnchecked(string.Concat("xl/worksheets/_rels/sheet", XsltConvert.ToString(sheet), ".xml.rels"));
        output.WriteEndAttributeUnchecked();
        // The flags go as text fragments in this order: comment, picture, hyperlink, chart, text
        // box, then a constant empty string and a constant "true".
        WriteSheetRelationships(runtime, table, sheet, runtime.TextRtfConstruction(comment, WorksheetsStylesheetUri), runtime.TextRtfConstruction(picture, WorksheetsStylesheetUri), runtime.TextRtfConstruction(hyperlink, WorksheetsStylesheetUri),
            runtime.TextRtfConstruction(chart, WorksheetsStylesheetUri), runtime.TextRtfConstruction(textBox, WorksheetsStylesheetUri), runtime.TextRtfConstruction("", WorksheetsStylesheetUri), runtime.TextRtfConstruction("true", WorksheetsStylesheetUri));
        output.WriteEndElement();
        // Only the first following sibling that passes name filter 3 is handed on, with the string
        // index after this sheet's rows and the sheet number plus one.
        nextTables.Create(table, runtime.GetNameFilter(3));
        if (nextTables.MoveNext()) {
            ApplySheetNextTableTemplates(runtime, nextTables.Current, runtime.TextRtfConstruction(XsltConvert.ToString(stringCount), WorksheetsStylesheetUri), sheet + 1, multilines, hyperlinkStyle, contentFontsCount, styleFontsCount, cellFormats, cellStyles, CheckIfConditional, XmlILStorageConverter.ItemsToNavigators(tableNames));
        }
    }

    /// <summary>
    /// The number of rows that a table-row stands for: its number-rows-repeated, with the limit of
    /// AccumulateRowRepeatCount for the long runs that end a sheet.
    /// </summary>
    private static double RowRepeatCount(XmlQueryRuntime runtime, XPathNavigator row) {
        XPathNavigator repeat = SyncToNavigator(null, row);
        // A row without the repeat attribute stands for one row.
        if (!repeat.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10))) {
            return 1;
        }
        double count = XsltConvert.ToDouble(repeat.Value);
        // Counts above 65536 are reduced by their distance from 1048576, so 1048570 gives 65536 -
        // 6 = 65530. Counts up to 65536 are kept as they are.
        return count > 65536 ? 65536 - (1048576 - count) : count;
    }

    /// <summary>
    /// table:table-row in the sheet mode: one row element per repetition of a row that holds
    /// content, its cells written by the sheet mode from the first cell on (WriteWorksheetCell, then WriteNextCell).
    /// </summary>
    private static void WriteWorksheetRow(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> rowNumber, IList<XPathItem> cellNumber, IList<XPathItem> p3, IList<XPathItem> TableColumnTagNum, IList<XPathItem> MergeCell, IList<XPathItem> MergeCellStyle, IList<XPathItem> p7, IList<XPathItem> p8, IList<XPathItem> p9, IList<XPathItem> p10, IList<XPathItem> multilines, IList<XPathItem> hyperlinkStyle, IList<XPathItem> contentFontsCount, IList<XPathItem> styleFontsCount, IList<XPathItem> cellFormats, IList<XPathItem> cellStyles, IList<XPathItem> CheckIfConditional, IList<XPathItem> pivotCells) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator cells = default(ElementContentIterator);
        ContentIterator firstCells = default(ContentIterator);
        double first = XsltConvert.ToDouble(XsltConvert.ToString(rowNumber));
        double repeat = RowRepeatCount(runtime, row);
        bool content = false;
        bool styled = false;
        cells.Create(row, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
        // The scan stops at the first cell with content. styled therefore reflects only the cells
        // up to and including that one, and it no longer matters once content is found.
        while (!content && cells.MoveNext()) {
            content = HasCellContent(runtime, cells.Current);
            styled = styled || HasOwnStyle(runtime, cells.Current);
        }
        // Styled empty cells are written, but not in the table's last run of rows, the filler to the end of the sheet.
        if (!content && !(styled && NextInTable(runtime, row, 5) != null) && !HasRowLayout(runtime, row)) {
            return;
        }
        // First 5 and repeat 3 give rows 5, 6 and 7. Numbering stops at 1048576, the last row a
        // worksheet holds, however large the repeat.
        for (double number = first; number < first + repeat && number <= 1048576; number++) {
            output.WriteStartElement("", "row", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttributeUnchecked("r");
            output.WriteStringUnchecked(XsltConvert.ToString(number));
            output.WriteEndAttributeUnchecked();
            WriteRowLayout(runtime, row);
            // Only the first cell or covered cell child starts the chain, at column 1, and the
            // break leaves the rest to WriteNextCell. Every repetition writes the same cells with
            // the same string index.
            firstCells.Create(row);
            while (firstCells.MoveNext()) {
                if (firstCells.Current.NodeType == XPathNodeType.Element && (runtime.IsQNameEqual(firstCells.Current, 33, 10) || runtime.IsQNameEqual(firstCells.Current, 189, 10))) {
                    ApplySheetCellTemplates(runtime, firstCells.Current, runtime.TextRtfConstruction("1", WorksheetsStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(number), WorksheetsStylesheetUri),
                        ToTextRtf(runtime, cellNumber), ToTextRtf(runtime, TableColumnTagNum), ToTextRtf(runtime, MergeCell), ToTextRtf(runtime, MergeCellStyle), ToTextRtf(runtime, multilines), ToTextRtf(runtime, hyperlinkStyle),
                        ToTextRtf(runtime, contentFontsCount), ToTextRtf(runtime, styleFontsCount), ToTextRtf(runtime, cellFormats), ToTextRtf(runtime, cellStyles), ToTextRtf(runtime, CheckIfConditional), ToTextRtf(runtime, pivotCells));
                    break;
                }
            }
            output.WriteEndElement();
        }
    }

    private static XPathNavigator ToTextRtf(XmlQueryRuntime runtime, IList<XPathItem> value) {
        // Turns a sequence into a text fragment of its string value, the form that the
        // navigator-typed writers take. An empty sequence becomes an empty fragment.
        return runtime.TextRtfConstruction(XsltConvert.ToString(value), WorksheetsStylesheetUri);
    }

    /// <summary>Opens the c element of the given column in the row, its r the column letters and the row number.</summary>
    private static void StartCell(XmlQueryRuntime runtime, double column, IList<XPathItem> rowNumber) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput letterOutput;
        output.WriteStartElement("", "c", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartAttributeUnchecked("r");
        // Output is redirected into a new fragment until EndRtfConstruction, so the letters are
        // gathered as text before they are joined with the row number.
        runtime.StartRtfConstruction(WorksheetsStylesheetUri, out letterOutput);
        // The column goes in zero-based, so column 3 is passed as 2.
        ColumnLettersFromIndex(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(column - 1, 2, runtime)));
        // The c element is left open. The caller adds t and s before the v child and must close
        // the element itself.
        output.WriteStringUnchecked(string.Concat(runtime.EndRtfConstruction(out letterOutput).Value, XsltConvert.ToString(rowNumber)));
        output.WriteEndAttributeUnchecked();
    }

    private static bool HasOwnStyle(XmlQueryRuntime runtime, XPathNavigator cell) {
        // Any value of the attribute counts, even an empty one; only its absence makes the cell
        // unstyled.
        return GetAttributeValue(runtime, cell, 34, 10) != null;
    }

    private static bool HasCellContent(XmlQueryRuntime runtime, XPathNavigator cell) {
        ElementContentIterator paragraphs = default(ElementContentIterator);
        paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        // A value-type attribute alone counts as content, even when there is no paragraph.
        return paragraphs.MoveNext() || GetValueType(runtime, cell) != null;
    }

    /// <summary>
    /// A table-cell or covered cell in the sheet mode: one c element per repetition of a cell that
    /// holds content (a shared string by its index, a number, date or time as its value), then WriteNextCell
    /// goes on to the next cell from the last column this cell covers.
    /// </summary>
    private static void WriteWorksheetCell(XmlQueryRuntime runtime, XPathNavigator cell, IList<XPathItem> colNumber, IList<XPathItem> rowNumber, IList<XPathItem> cellNumber, IList<XPathItem> TableColumnTagNum, IList<XPathItem> MergeCell, IList<XPathItem> MergeCellStyle, IList<XPathItem> multilines, IList<XPathItem> hyperlinkStyle, IList<XPathItem> contentFontsCount, IList<XPathItem> styleFontsCount, IList<XPathItem> cellFormats, IList<XPathItem> cellStyles, IList<XPathItem> CheckIfConditional, IList<XPathItem> pivotCells) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator paragraphs = default(ElementContentIterator);
        XPathNavigator attribute = null;
        double first = XsltConvert.ToDouble(XsltConvert.ToString(colNumber));
        double repeat = 1;
        attribute = SyncToNavigator(attribute, cell);
        // Without the repeat attribute the cell covers one column.
        if (attribute.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10))) {
            repeat = XsltConvert.ToDouble(attribute.Value);
        }
        XPathNavigator next = SyncToNavigator(null, cell);
        if (!HasCellContent(runtime, cell) && HasOwnStyle(runtime, cell) && next.MoveToNext(XPathNodeType.Element)) {
            // An empty cell with a style of its own keeps its format (fill, borders, number format), but not the
            // row's last run of cells, the filler to the end of the row.
            for (double column = first; column < first + repeat && column <= 16384; column++) {
                string styleIndex = CellStyleIndex(runtime, cell, column, multilines, cellFormats);
                if (styleIndex == null) {
                    break;
                }
                StartCell(runtime, column, rowNumber);
                output.WriteStartAttributeUnchecked("s");
                output.WriteStringUnchecked(styleIndex);
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
            }
        }
        // Cells without content skip this block but still pass the chain on below.
        if (HasCellContent(runtime, cell)) {
            string valueType = GetValueType(runtime, cell);
            string value = null;
            // The shared-string test comes first, so a string or boolean cell is written as an
            // index rather than as its value attribute.
            if (IsSharedStringCell(runtime, cell)) {
                // Only table-cells have a shared string item; the text of a covered cell has none.
                value = runtime.IsQNameEqual(cell, 33, 10) ? XsltConvert.ToString(cellNumber) : null;
            } else if (string.Equals(valueType, "date")) {
                attribute = SyncToNavigator(attribute, cell);
                // A missing date attribute leaves value null, and the loop below then writes no c
                // at all.
                value = attribute.MoveToAttribute(runtime.GetAtomizedName(74), runtime.GetAtomizedName(1)) ? DateSerial(attribute.Value) : null;
            } else if (string.Equals(valueType, "time")) {
                attribute = SyncToNavigator(attribute, cell);
                value = attribute.MoveToAttribute(runtime.GetAtomizedName(75), runtime.GetAtomizedName(1)) ? TimeSerial(attribute.Value) : null;
            } else if (valueType != null) {
                attribute = SyncToNavigator(attribute, cell);
                // Other value types, such as float, take their value attribute exactly as written.
                value = attribute.MoveToAttribute(runtime.GetAtomizedName(70), runtime.GetAtomizedName(1)) ? attribute.Value : null;
            } else {
                paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
                // With no value type, the first paragraph is written as a number in XPath string
                // form, so "12.50" becomes "12.5".
                value = paragraphs.MoveNext() ? XsltConvert.ToString(XsltConvert.ToDouble(paragraphs.Current.Value)) : null;
            }
            // A repeat of 3 starting at column 2 writes columns 2, 3 and 4 with the same value. A
            // null value writes nothing.
            for (double column = first; column < first + repeat && column <= 16384 && value != null; column++) {
                StartCell(runtime, column, rowNumber);
                if (IsSharedStringCell(runtime, cell)) {
                    // t="s" marks the v content as an index into the shared string table rather
                    // than a number.
                    output.WriteStartAttributeUnchecked("t");
                    output.WriteStringUnchecked("s");
                    output.WriteEndAttributeUnchecked();
                }
                // t and s must be written before the v child, because no attribute may follow
                // element content.
                string styleIndex = CellStyleIndex(runtime, cell, column, multilines, cellFormats);
                if (styleIndex != null) {
                    output.WriteStartAttributeUnchecked("s");
                    output.WriteStringUnchecked(styleIndex);
                    output.WriteEndAttributeUnchecked();
                }
                output.WriteStartElement("", "v", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                output.WriteString(value);
                output.WriteEndElement();
                output.WriteEndElement();
            }
        }
        // The last column this cell covers goes on, so with first 2 and repeat 3 the value passed
        // is 4. cellNumber is passed on unchanged.
        WriteNextCell(runtime, cell, runtime.TextRtfConstruction(XsltConvert.ToString(first + repeat - 1), WorksheetsStylesheetUri), ToTextRtf(runtime, rowNumber), ToTextRtf(runtime, cellNumber), ToTextRtf(runtime, TableColumnTagNum),
            ToTextRtf(runtime, MergeCell), ToTextRtf(runtime, MergeCellStyle), ToTextRtf(runtime, multilines), ToTextRtf(runtime, hyperlinkStyle), ToTextRtf(runtime, contentFontsCount), ToTextRtf(runtime, styleFontsCount),
            ToTextRtf(runtime, cellFormats), ToTextRtf(runtime, cellStyles), ToTextRtf(runtime, CheckIfConditional), ToTextRtf(runtime, pivotCells));
    }

    /// <summary>office:date-value (yyyy-mm-dd with an optional Thh:mm:ss) as a serial day number from 1899-12-30.</summary>
    private static string DateSerial(string date) {
        // XPath substring is 1-based: characters 1 to 4 are the year, 6 and 7 the month, and 9 and
        // 10 the day.
        double year = XsltConvert.ToDouble(XsltFunctions.Substring(date, 1, 4));
        double month = XsltConvert.ToDouble(XsltFunctions.Substring(date, 6, 2));
        double day = XsltConvert.ToDouble(XsltFunctions.Substring(date, 9, 2));
        // Days from 0000-03-01, counting years from March so that the leap day ends a year.
        double y = month <= 2 ? year - 1 : year;
        double m = month <= 2 ? month + 9 : month - 3;
        // Traced for 1899-12-30: y = 1899 and m = 9 give 693135 + 474 - 18 + 4 + 275 + 29 =
        // 693899, which the next line turns into 0.
        double days = 365 * y + System.Math.Floor(y / 4) - System.Math.Floor(y / 100) + System.Math.Floor(y / 400) + System.Math.Floor((153 * m + 2) / 5) + day - 1;
        // 2000-01-01 gives 730425 - 693899 = 36526. Dates before 1899-12-30 come out negative.
        double serial = days - 693899;
        string time = XsltFunctions.SubstringAfter(date, "T");
        if (time.Length != 0) {
            // The time after T adds its seconds divided by 86400, so T12:00:00 adds 0.5. Seconds
            // are read as two digits, so any fraction is dropped.
            serial = serial + (XsltConvert.ToDouble(XsltFunctions.Substring(time, 1, 2)) * 3600 + XsltConvert.ToDouble(XsltFunctions.Substring(time, 4, 2)) * 60 + XsltConvert.ToDouble(XsltFunctions.Substring(time, 7, 2))) / 86400;
        }
        return XsltConvert.ToString(serial);
    }

    /// <summary>office:time-value ([-]PThhHmmMss.sssS) as a fraction of a day.</summary>
    private static string TimeSerial(string duration) {
        // Only the part after T is read. Without a T, hours, minutes and seconds are all 0.
        string rest = XsltFunctions.SubstringAfter(duration, "T");
        double hours = XsltFunctions.Contains(rest, "H") ? XsltConvert.ToDouble(XsltFunctions.SubstringBefore(rest, "H")) : 0;
        // Each unit's number is cut off before its letter and the rest is kept, so a missing unit
        // counts as 0.
        rest = XsltFunctions.Contains(rest, "H") ? XsltFunctions.SubstringAfter(rest, "H") : rest;
        double minutes = XsltFunctions.Contains(rest, "M") ? XsltConvert.ToDouble(XsltFunctions.SubstringBefore(rest, "M")) : 0;
        rest = XsltFunctions.Contains(rest, "M") ? XsltFunctions.SubstringAfter(rest, "M") : rest;
        double seconds = XsltFunctions.Contains(rest, "S") ? XsltConvert.ToDouble(XsltFunctions.SubstringBefore(rest, "S")) : 0;
        // PT12H30M00S gives (43200 + 1800 + 0) / 86400 ≈ 0.5208. A leading minus sign makes the
        // fraction negative.
        return XsltConvert.ToString((XsltFunctions.StartsWith(duration, "-") ? -1 : 1) * (hours * 3600 + minutes * 60 + seconds) / 86400);
    }
}
