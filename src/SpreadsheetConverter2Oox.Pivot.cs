/*
 * Turns the data pilot tables and cell-range sources of content.xml into pivot table, pivot cache
 * and query table parts. WritePivotParts walks the list PivotKey gives and keeps only tables for
 * which PivotTablePartNumber writes a number. It groups them into caches by PivotCacheNumber and
 * emits that one selection in four forms, so archive entries, workbook pivotCaches, workbook
 * relationships and content types stay in step. Cell data comes from PivotSourceCells, cut to the
 * last used row by PivotSourceEndCell. The cache definition, records and table definition each
 * rebuild the sorted shared items from it, so record indexes and item counts agree. Helpers that
 * write their result are read back through StartRtfConstruction and EndRtfConstruction.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI for every temporary tree built here and the base against which GetDataSource
    /// resolves content.xml.
    /// </summary>
    private const string PivotTableXslUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/pivotTable.xsl";
    /// <summary>
    /// Namespace of every element written into the pivot table, cache definition, cache records,
    /// query table and connections parts, and of the workbook's pivotCaches element.
    /// </summary>
    private const string PivotMainNs = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
    /// <summary>
    /// Used for the root element of the single-relationship parts that WritePivotRelationships
    /// writes.
    /// </summary>
    private const string PivotPackageRelationshipsNs = "http://schemas.openxmlformats.org/package/2006/relationships";
    /// <summary>
    /// Namespace of the r:id attributes on pivotCacheDefinition and on each workbook pivotCache
    /// element.
    /// </summary>
    private const string PivotRelationshipsNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

    // The forms of WritePivotParts and WriteQueryTableParts: what each writes for one part.
    private const int PivotEntriesForm = 0, PivotCacheForm = 1, PivotWorkbookRelationshipForm = 2, PivotContentTypeForm = 3;

    /// <summary>
    /// The last row (1-based) of the table named tableName that holds a cell with text or a value. WritePivotCellList and WriteSheetRelationships cut a source
    /// range that runs past it (a whole column such as A1:F65536) down to it. range is passed by both callers but not read.
    /// </summary>
    private static void PivotSourceLastUsedRow(XmlQueryRuntime runtime, XPathNavigator tableName, XPathNavigator range) {
        XmlQueryOutput output = runtime.Output;
        DescendantIterator rows = default(DescendantIterator);
        DescendantIterator paragraphs = default(DescendantIterator);
        ElementContentIterator cells = default(ElementContentIterator);
        XPathNavigator repeatNavigator = null;
        XPathNavigator valueTypeNavigator = null;
        // rowNumber is the number of the last row in the blocks read so far; lastRow keeps that
        // value for the latest used block and stays 0 when no row is used or the table is missing,
        // so "0" is written then.
        double rowNumber = 0d;
        double lastRow = 0d;
        double position;
        // Only the table is used here; the position out value is ignored.
        XPathNavigator table = PivotNamedTable(runtime, tableName.Value, out position);
        if (table != null) {
            // Rows are taken from all descendants, not just children, so rows nested inside
            // grouping elements are counted too, in document order.
            rows.Create(table, runtime.GetNameFilter(5), false);
            while (rows.MoveNext()) {
                repeatNavigator = SyncToNavigator(repeatNavigator, rows.Current);
                // A row block adds its repeat count when the attribute is present, else 1. For
                // blocks repeated 1, 3 and 1000 times with only the second used, rowNumber runs 1,
                // 4, 1004 and lastRow ends as 4, the last row of the used block.
                rowNumber = rowNumber + (repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeatNavigator.Value) : 1d);
                paragraphs.Create(rows.Current, runtime.GetNameFilter(43), false);
                // A paragraph anywhere below the row marks it as used at once, so the cell scan
                // below is skipped.
                bool used = paragraphs.MoveNext();
                cells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
                // Without a paragraph, a row counts as used when any of its cells carries the
                // value-type attribute; the loop stops at the first such cell.
                while (!used && cells.MoveNext()) {
                    valueTypeNavigator = SyncToNavigator(valueTypeNavigator, cells.Current);
                    used = valueTypeNavigator.MoveToAttribute(runtime.GetAtomizedName(154), runtime.GetAtomizedName(1));
                }
                // Only rows with content move lastRow, so trailing empty blocks, however large
                // their repeat, leave it unchanged.
                if (used) {
                    lastRow = rowNumber;
                }
            }
        }
        // XsltConvert.ToString writes a whole double without a fraction, such as "4".
        output.WriteString(XsltConvert.ToString(lastRow));
    }

    /// <summary>
    /// Dispatcher of the pivot cell-text mode (the text of a source cell: field names and shared items): text:p → WritePivotCellTextParagraph,
    /// text:span → WritePivotCellTextSpan, text:a → WritePivotCellTextLink, text:s → WritePivotCellTextSpaces, text → WritePivotCellTextValue; other elements pass the mode to their children.
    /// </summary>
    private static void ApplyPivotCellTextTemplates(XmlQueryRuntime runtime, XPathNavigator node) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator children = default(ContentIterator);
        // The node type is shifted into a bit set: 112 covers the text and whitespace node types,
        // which go to case 4; elements are matched by qualified name, and anything else takes the
        // default case.
        switch ((node.NodeType != XPathNodeType.Element) ? ((((1 << ((int)(node.NodeType))) & 112) == 0) ? -1 : 4) : (runtime.IsQNameEqual(node, 55, 42) ? 0 : (runtime.IsQNameEqual(node, 193, 42) ? 1 : (runtime.IsQNameEqual(node, 41, 42) ? 2 : (runtime.IsQNameEqual(node, 325, 42) ? 3 : -1))))) {
            case 0:
                WritePivotCellTextParagraph(runtime, node);
                break;
            case 1:
                WritePivotCellTextSpan(runtime, node);
                break;
            case 2:
                WritePivotCellTextLink(runtime, node);
                break;
            case 3:
                WritePivotCellTextSpaces(runtime, node);
                break;
            case 4:
                WritePivotCellTextValue(runtime, node);
                break;
            default:
                // The 508 mask is zero only for the root and for elements, so those pass the mode
                // on to each child in order.
                if ((((1 << ((int)(node.NodeType))) & 508) == 0)) {
                    children.Create(node);
                    while (children.MoveNext()) {
                        ApplyPivotCellTextTemplates(runtime, children.Current);
                    }
                }
                else {
                    // The 395 mask is zero for attributes and the text kinds, but text never gets
                    // this far, so only attributes write their value; namespaces, processing
                    // instructions and comments write nothing.
                    if ((((1 << ((int)(node.NodeType))) & 395) == 0)) {
                        output.WriteString(node.Value);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// table:table-row in the pivot-source check mode (ApplyPivotSourceCheckTemplates, ApplyPivotSourceCheckTemplatesWithoutParameters, ApplyPivotSourceCheckCellTemplates, ApplyPivotSourceCheckNextRowTemplates): goes down the source table to the row of startCell
    /// (the header row of the range), whose cells PivotSourceHeaderCellCheck checks from the first one (column 1).
    /// </summary>
    private static void PivotSourceRowCheck(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> rowNumber, IList<XPathItem> startCell, IList<XPathItem> endCell) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator cells = default(ElementContentIterator);
        FollowingSiblingIterator nextRows = default(FollowingSiblingIterator);
        XPathNavigator repeatNavigator = null;
        // StartRtfConstruction points output at a temporary writer and EndRtfConstruction restores
        // it, handing back a node whose Value is the row number as text.
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        RowNumberFromReference(runtime, startCell);
        XPathNavigator headerRow = runtime.EndRtfConstruction(out output);
        repeatNavigator = SyncToNavigator(repeatNavigator, row);
        // The row stands for rows rowNumber through rowNumber + repeat - 1.
        double repeat = repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeatNavigator.Value) : 1d;
        // True when the header row falls in this block, since earlier blocks were already passed.
        // For startCell B3 with a first row repeated twice, 3 < 1 + 2 fails, so the next row is
        // visited with rowNumber 3, where 3 < 3 + 1 holds.
        if (XsltConvert.ToDouble(headerRow.Value) < XsltConvert.ToDouble(rowNumber) + repeat) {
            cells.Create(row, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
            if (cells.MoveNext()) {
                // Only the first cell is handed on, with column 1 and an empty p5;
                // PivotSourceHeaderCellCheck then walks the rest of the row one sibling at a time.
                ApplyPivotSourceCheckCellTemplates(runtime, cells.Current, rowNumber, runtime.TextRtfConstruction("1", PivotTableXslUri), startCell, endCell, runtime.TextRtfConstruction("", PivotTableXslUri));
            }
        }
        else {
            // Only the first following sibling that the filter matches is visited; when none is
            // left nothing is written, which PivotTablePartNumber reads as a pass.
            nextRows.Create(row, runtime.GetNameFilter(5));
            if (nextRows.MoveNext()) {
                ApplyPivotSourceCheckNextRowTemplates(runtime, nextRows.Current, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(rowNumber) + repeat), PivotTableXslUri), startCell, endCell);
            }
        }
    }

    /// <summary>
    /// table:table-cell of the header row in the pivot-source check mode: a cell within the columns of startCell…endCell
    /// that has neither text nor a value would give its pivot field no name, so it writes "false" (once: the walk stops
    /// there) and WritePivotCellList and WriteSheetRelationships leave the data pilot table out; otherwise the next cell follows at colNumber + its repeat.
    /// p5 is passed on unchanged.
    /// </summary>
    private static void PivotSourceHeaderCellCheck(XmlQueryRuntime runtime, XPathNavigator cell, IList<XPathItem> rowNumber, IList<XPathItem> colNumber, IList<XPathItem> startCell, IList<XPathItem> endCell, IList<XPathItem> p5) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator paragraphs = default(ElementContentIterator);
        FollowingSiblingIterator nextCells = default(FollowingSiblingIterator);
        XPathNavigator repeatNavigator = null;
        XPathNavigator valueTypeNavigator = null;
        // Both column bounds are worked out again on every cell of the walk, since each cell
        // arrives as a fresh call.
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        ColumnNumberFromReference(runtime, startCell, "");
        XPathNavigator firstColumn = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        ColumnNumberFromReference(runtime, endCell, "");
        XPathNavigator lastColumn = runtime.EndRtfConstruction(out output);
        double column = XsltConvert.ToDouble(colNumber);
        repeatNavigator = SyncToNavigator(repeatNavigator, cell);
        double repeat = repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeatNavigator.Value) : 1d;
        // Tests whether the cell's columns, column through column + repeat - 1, overlap the
        // range's columns; cells wholly before the first column are passed over without a check.
        if (column + repeat - 1d >= XsltConvert.ToDouble(firstColumn.Value) && column <= XsltConvert.ToDouble(lastColumn.Value)) {
            paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            valueTypeNavigator = SyncToNavigator(valueTypeNavigator, cell);
            // Only direct paragraph children count here, unlike PivotSourceLastUsedRow, which
            // accepts a paragraph anywhere below the row.
            if (!paragraphs.MoveNext() && !valueTypeNavigator.MoveToAttribute(runtime.GetAtomizedName(154), runtime.GetAtomizedName(1))) {
                // Returning here ends the walk, so "false" is written at most once per check.
                output.WriteString("false");
                return;
            }
        }
        // The walk goes on while the next block still starts inside the range. For range B1:D5 and
        // cells at column 1, column 2 repeated twice, and column 4, the calls get columns 1, 2 and
        // 4, check only the last two, and stop after column 4 because 5 <= 4 fails.
        if (column + repeat <= XsltConvert.ToDouble(lastColumn.Value)) {
            nextCells.Create(cell, runtime.GetNameFilter(19));
            if (nextCells.MoveNext()) {
                // p5 is copied as text into a new tree for the next call.
                ApplyPivotSourceCheckCellTemplates(runtime, nextCells.Current, rowNumber, runtime.TextRtfConstruction(XsltConvert.ToString(column + repeat), PivotTableXslUri), startCell, endCell, runtime.TextRtfConstruction(XsltConvert.ToString(p5), PivotTableXslUri));
            }
        }
    }

    /// <summary>@table:cell-range-address of the data pilot table's table:source-cell-range ("Sheet1.A1:Sheet1.B5").</summary>
    private static string PivotSourceRangeAddress(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        ElementContentIterator sources = default(ElementContentIterator);
        XPathNavigator sourceNavigator = null;
        // Only the first source child that has the address attribute is used; with none the result
        // is the empty string, and callers then look up a table by an empty name.
        sources.Create(pivotTable, runtime.GetAtomizedName(62), runtime.GetAtomizedName(10));
        while (sources.MoveNext()) {
            sourceNavigator = SyncToNavigator(sourceNavigator, sources.Current);
            if (sourceNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(10))) {
                return sourceNavigator.Value;
            }
        }
        return "";
    }

    /// <summary>The table:table of content.xml named tableName, or null.</summary>
    private static XPathNavigator PivotNamedTable(XmlQueryRuntime runtime, string tableName, out double position) {
        ElementContentIterator documents = default(ElementContentIterator), bodies = default(ElementContentIterator), spreadsheets = default(ElementContentIterator), tables = default(ElementContentIterator);
        XPathNavigator tableNameNavigator = null;
        // position counts every table visited, so on a match it is the table's 1-based place among
        // all tables, and on no match it ends as the total number of tables.
        position = 0d;
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", PivotTableXslUri);
        // When GetDataSource gives null, the result is null with position 0.
        if (content != null) {
            documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (documents.MoveNext()) {
                bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (bodies.MoveNext()) {
                    spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (spreadsheets.MoveNext()) {
                        tables.Create(spreadsheets.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                        while (tables.MoveNext()) {
                            position = position + 1d;
                            tableNameNavigator = SyncToNavigator(tableNameNavigator, tables.Current);
                            // Tables without the name attribute are counted but never matched, and
                            // the first of several tables with the same name wins.
                            if (tableNameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) && string.Equals(tableNameNavigator.Value, tableName)) {
                                // Clone detaches the result from the iterator's current navigator.
                                return tables.Current.Clone();
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The end cell of the data pilot table's source range as WritePivotCellList and WriteSheetRelationships take it: the range's end cut to the last used row
    /// of the source table (PivotSourceLastUsedRow) when it runs past it.
    /// </summary>
    private static void PivotSourceEndCell(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence endCellItems = null;
        XmlQueryNodeSequence previousColumnNodes = null;
        // The apostrophe travels as a temporary tree and is used through its Value, as the
        // character that Translate removes from the sheet name.
        XPathNavigator apostrophe = runtime.TextRtfConstruction("'", PivotTableXslUri);
        XPathNavigator sourceRange = runtime.TextRtfConstruction(PivotSourceRangeAddress(runtime, pivotTable), PivotTableXslUri);
        // For "Sheet1.A1:Sheet1.F65536" this takes the text after the colon and then after its
        // dot, giving "F65536".
        string endCell = XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(sourceRange.Value, ":"), ".");
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        // The table name is the text before the first dot with apostrophes removed, so "'My
        // Sheet'.A1:'My Sheet'.F9" looks up My Sheet.
        PivotSourceLastUsedRow(runtime, runtime.TextRtfConstruction(XsltFunctions.Translate(XsltFunctions.SubstringBefore(sourceRange.Value, "."), apostrophe.Value, ""), PivotTableXslUri), runtime.TextRtfConstruction(sourceRange.Value, PivotTableXslUri));
        XPathNavigator lastRow = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        endCellItems = XmlQueryItemSequence.CreateOrReuse(endCellItems, XmlILStorageConverter.StringToAtomicValue(endCell, 1, runtime));
        RowNumberFromReference(runtime, endCellItems);
        XPathNavigator endRow = runtime.EndRtfConstruction(out output);
        // The end is cut only when it lies below the last used row; an end at or above it is
        // written unchanged. With no used row at all lastRow is 0, so any end row is cut and the
        // row part becomes 0.
        if (XsltConvert.ToDouble(endRow.Value) > XsltConvert.ToDouble(lastRow.Value)) {
            runtime.StartRtfConstruction(PivotTableXslUri, out output);
            // Two trees are open at once: the inner one catches the column number and is closed
            // inside the next statement, before ColumnLettersFromIndex writes into the outer one,
            // whose text becomes columnLetters.
            runtime.StartRtfConstruction(PivotTableXslUri, out output);
            ColumnNumberFromReference(runtime, endCellItems, "");
            // ColumnLettersFromIndex is given the 1-based column number of endCell less one.
            previousColumnNodes = XmlQueryNodeSequence.CreateOrReuse(previousColumnNodes, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) - 1d), PivotTableXslUri));
            ColumnLettersFromIndex(runtime, previousColumnNodes);
            string columnLetters = runtime.EndRtfConstruction(out output).Value;
            // The column letters are joined with the last used row, so with a last used row of 20
            // the end cell ends in 20.
            output.WriteString(string.Concat(columnLetters, lastRow.Value));
        }
        else {
            output.WriteString(endCell);
        }
    }

    /// <summary>
    /// Writes what the pivot-source check mode (ApplyPivotSourceCheckTemplates) writes for the data pilot table's source, run from the first row of
    /// the source table as WriteSheetRelationships runs it: "false" when the pivot table is left out.
    /// </summary>
    private static void PivotSourceCheck(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator rows = default(ElementContentIterator);
        double position;
        string sourceRange = PivotSourceRangeAddress(runtime, pivotTable);
        XPathNavigator sourceTable = PivotNamedTable(runtime, XsltFunctions.Translate(XsltFunctions.SubstringBefore(sourceRange, "."), "'", ""), out position);
        // A missing source table writes nothing, which PivotTablePartNumber, testing only for
        // "false", treats as a pass.
        if (sourceTable == null) {
            return;
        }
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        PivotSourceEndCell(runtime, pivotTable);
        XPathNavigator endCell = runtime.EndRtfConstruction(out output);
        // Only direct row children of the table are looked at, and the check starts at the first
        // of them as row 1.
        rows.Create(sourceTable, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
        if (rows.MoveNext()) {
            // The start cell is the text between the first dot and the colon, "A1" for
            // "Sheet1.A1:Sheet1.F9"; the end cell is the cut one from PivotSourceEndCell, passed
            // as a tree.
            ApplyPivotSourceCheckTemplates(runtime, rows.Current, runtime.TextRtfConstruction("1", PivotTableXslUri), runtime.TextRtfConstruction(XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(sourceRange, "."), ":"), PivotTableXslUri), endCell);
        }
    }

    /// <summary>
    /// Writes "{sheetNum}_{k}" of the part xl/pivotTables/pivotTable{sheetNum}_{k}.xml that WriteSheetRelationships names for the data pilot
    /// table (sheetNum: position of the table of its target range; k: its place among the data pilot tables that target that
    /// table), or nothing when WriteSheetRelationships writes no relationship for it (no such table, or the source check says "false").
    /// </summary>
    private static void PivotTablePartNumber(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator targetNavigator = null;
        double sheetNum;
        targetNavigator = SyncToNavigator(targetNavigator, pivotTable);
        // The target sheet is the part before the first dot of the attribute read through
        // targetNavigator, with apostrophes removed; a missing attribute gives an empty name.
        string targetSheet = XsltFunctions.Translate(XsltFunctions.SubstringBefore(targetNavigator.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? targetNavigator.Value : "", "."), "'", "");
        // sheetNum is the matched table's place among all tables; without a match no number is
        // written.
        if (PivotNamedTable(runtime, targetSheet, out sheetNum) == null) {
            return;
        }
        int pivotCounter = 0;
        // pivotCounter counts the tables in PivotKey's list, up to and including this one, that
        // share its target sheet. For tables targeting Sheet2, Sheet3 and Sheet2, where Sheet2 is
        // the second table, the third gets "2_2". Earlier tables count even when they get no part,
        // so the k numbers of one sheet can skip.
        IList<XPathNavigator> pivotTables = PivotKey(runtime, pivotTable, "");
        for (int pivotPosition = 0; pivotPosition < pivotTables.Count; pivotPosition++) {
            targetNavigator = SyncToNavigator(targetNavigator, pivotTables[pivotPosition]);
            if (string.Equals(targetSheet, XsltFunctions.Translate(XsltFunctions.SubstringBefore(targetNavigator.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? targetNavigator.Value : "", "."), "'", ""))) {
                pivotCounter++;
            }
            // The break comes after the count, so this table counts itself and k is at least 1.
            if (pivotTables[pivotPosition].IsSamePosition(pivotTable)) {
                break;
            }
        }
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        PivotSourceCheck(runtime, pivotTable);
        // The source check runs only after the sheet lookup; its output is caught in a tree and
        // compared as a whole with "false".
        if (string.Equals(runtime.EndRtfConstruction(out output).Value, "false")) {
            return;
        }
        output.WriteString(string.Concat(XsltConvert.ToString(sheetNum), "_", XsltConvert.ToString(XsltConvert.ToDouble(pivotCounter))));
    }

    /// <summary>
    /// Writes the number of the pivot cache of the data pilot table: the position among all data pilot tables of the first
    /// one with the same source range (as no lists the source cells once per source range).
    /// </summary>
    private static void PivotCacheNumber(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        string sourceRange = PivotSourceRangeAddress(runtime, pivotTable);
        IList<XPathNavigator> pivotTables = PivotKey(runtime, pivotTable, "");
        // Addresses are compared as raw strings, so one range written with and without apostrophes
        // gives two caches. For ranges R1, R1, R2 the cache numbers are 1, 1 and 3: they are
        // positions in the list and can skip.
        for (int pivotPosition = 0; pivotPosition < pivotTables.Count; pivotPosition++) {
            if (string.Equals(PivotSourceRangeAddress(runtime, pivotTables[pivotPosition]), sourceRange)) {
                // Nothing is written only when no listed table has the same address.
                output.WriteString(XsltConvert.ToString(XsltConvert.ToDouble(pivotPosition + 1)));
                return;
            }
        }
    }

    /// <summary>
    /// The source cells of the data pilot table, the cells that WritePivotCellListRows and WritePivotCellListColumns list: one array per row of the source range
    /// (the header row first), one cell per column of it (null where the row has no cell there). Covered cells count.
    /// </summary>
    private static List<XPathNavigator[]> PivotSourceCells(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence cellItems = null;
        DescendantIterator rows = default(DescendantIterator);
        ContentIterator cells = default(ContentIterator);
        XPathNavigator repeatNavigator = null;
        List<XPathNavigator[]> sourceCells = new List<XPathNavigator[]>();
        double position;
        string sourceRange = PivotSourceRangeAddress(runtime, pivotTable);
        XPathNavigator sourceTable = PivotNamedTable(runtime, XsltFunctions.Translate(XsltFunctions.SubstringBefore(sourceRange, "."), "'", ""), out position);
        if (sourceTable == null) {
            return sourceCells;
        }
        // The start cell is the text between the first dot and the colon, and the end cell is the
        // cut one from PivotSourceEndCell; each is turned into 1-based row and column numbers
        // below.
        string startCell = XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(sourceRange, ":"), ".");
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        PivotSourceEndCell(runtime, pivotTable);
        string endCell = runtime.EndRtfConstruction(out output).Value;
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        // cellItems is reused for the end cell further down, and each number is caught in its own
        // tree.
        cellItems = XmlQueryItemSequence.CreateOrReuse(cellItems, XmlILStorageConverter.StringToAtomicValue(startCell, 1, runtime));
        RowNumberFromReference(runtime, cellItems);
        double startRow = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        ColumnNumberFromReference(runtime, cellItems, "");
        double startColumn = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        cellItems = XmlQueryItemSequence.CreateOrReuse(cellItems, XmlILStorageConverter.StringToAtomicValue(endCell, 1, runtime));
        RowNumberFromReference(runtime, cellItems);
        double endRow = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        ColumnNumberFromReference(runtime, cellItems, "");
        double endColumn = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
        // An end column before the start, or a column that does not parse and so is NaN, fails
        // this test and gives an empty list.
        if (!(endColumn >= startColumn)) {
            return sourceCells;
        }
        double rowNumber = 0d;
        // rowNumber is the last row number of the blocks passed so far; the walk stops once it
        // reaches endRow, so rows after the range are never read.
        rows.Create(sourceTable, runtime.GetNameFilter(5), false);
        while (rowNumber < endRow && rows.MoveNext()) {
            repeatNavigator = SyncToNavigator(repeatNavigator, rows.Current);
            double rowRepeat = repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeatNavigator.Value) : 1d;
            // Blocks that end before startRow are skipped whole. For range B2:C4, a first block of
            // 1 row ends at 1 < 2 and is skipped, and a next block repeated 3 times covers rows 2
            // to 4 and is used.
            if (rowNumber + rowRepeat < startRow) {
                rowNumber = rowNumber + rowRepeat;
                continue;
            }
            // One array is built per row block, sized to the range's columns; slots that no cell
            // reaches stay null, which PivotCacheItem reads as empty.
            XPathNavigator[] rowCells = new XPathNavigator[(int)(endColumn - startColumn + 1d)];
            double columnNumber = 0d;
            cells.Create(rows.Current);
            while (columnNumber < endColumn && cells.MoveNext()) {
                // Only the two cell element names matched here take up columns; any other child is
                // skipped without moving columnNumber.
                if (cells.Current.NodeType != XPathNodeType.Element || !(runtime.IsQNameEqual(cells.Current, 33, 10) || runtime.IsQNameEqual(cells.Current, 189, 10))) {
                    continue;
                }
                repeatNavigator = SyncToNavigator(repeatNavigator, cells.Current);
                double columnRepeat = repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeatNavigator.Value) : 1d;
                // A cell repeated over several columns fills each of its slots that lies in the
                // range; the loop stops at endColumn however large the repeat.
                for (double column = columnNumber + 1d; column <= columnNumber + columnRepeat && column <= endColumn; column++) {
                    if (column >= startColumn) {
                        rowCells[(int)(column - startColumn)] = cells.Current.Clone();
                    }
                }
                columnNumber = columnNumber + columnRepeat;
            }
            // The same array is added once per repeated row in the range, so repeated rows share
            // one array; in the B2:C4 example three entries point at it. Changing one row's array
            // would change them all.
            for (double row = rowNumber + 1d; row <= rowNumber + rowRepeat && row <= endRow; row++) {
                if (row >= startRow) {
                    sourceCells.Add(rowCells);
                }
            }
            rowNumber = rowNumber + rowRepeat;
        }
        // Index 0, when present, is always the range's first row; the list is shorter than the
        // range when the table has fewer rows.
        return sourceCells;
    }

    /// <summary>The text of a source cell: its text:p in the pivot cell-text mode (ApplyPivotCellTextTemplates).</summary>
    private static string PivotCellText(XmlQueryRuntime runtime, XPathNavigator cell) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator paragraphs = default(ElementContentIterator);
        // The paragraphs' output is caught in one tree, so two paragraphs "North" and "East" give
        // "NorthEast" with nothing between; a null cell gives the empty string.
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        if (cell != null) {
            paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            while (paragraphs.MoveNext()) {
                ApplyPivotCellTextTemplates(runtime, paragraphs.Current);
            }
        }
        return runtime.EndRtfConstruction(out output).Value;
    }

    /// <summary>
    /// The cache item of a source cell: "n" + @office:value for a float, percentage or currency cell, "s" + its text for a
    /// cell with text:p, "m" for an empty (or missing) cell.
    /// </summary>
    private static string PivotCacheItem(XmlQueryRuntime runtime, XPathNavigator cell) {
        // Each result starts with one letter, n, s or m, that WritePivotCacheDefinition uses as
        // the shared item's element name; the rest becomes its v value.
        ElementContentIterator paragraphs = default(ElementContentIterator);
        XPathNavigator valueNavigator = null;
        // A null slot from PivotSourceCells counts as empty.
        if (cell == null) {
            return "m";
        }
        valueNavigator = SyncToNavigator(valueNavigator, cell);
        string valueType = valueNavigator.MoveToAttribute(runtime.GetAtomizedName(154), runtime.GetAtomizedName(1)) ? valueNavigator.Value : "";
        valueNavigator = SyncToNavigator(valueNavigator, cell);
        // Only float, percentage and currency cells that also carry the value attribute become
        // numbers, as "n3.5"; any other type, or a number cell without a value, falls through to
        // the text test, as "sApple".
        if ((string.Equals(valueType, "float") || string.Equals(valueType, "percentage") || string.Equals(valueType, "currency")) && valueNavigator.MoveToAttribute(runtime.GetAtomizedName(324), runtime.GetAtomizedName(1))) {
            return string.Concat("n", valueNavigator.Value);
        }
        // Only direct paragraph children count; a cell with neither a number nor a paragraph gives
        // "m".
        paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        if (paragraphs.MoveNext()) {
            return string.Concat("s", PivotCellText(runtime, cell));
        }
        return "m";
    }

    /// <summary>
    /// The shared items of one source column: the cache items of its data cells, each once, in the ascending order in
    /// which a data pilot field without table:data-pilot-sort-info shows its members: numbers, then texts, then the empty.
    /// </summary>
    private static List<string> PivotSharedItems(XmlQueryRuntime runtime, List<XPathNavigator[]> sourceCells, int column) {
        List<string> items = new List<string>();
        // Row 0 is the header and names the field, so items come from row 1 on; duplicates are
        // dropped by the whole encoded string, so "n1" and "n1.0" stay apart.
        for (int row = 1; row < sourceCells.Count; row++) {
            string item = PivotCacheItem(runtime, sourceCells[row][column]);
            if (!items.Contains(item)) {
                items.Add(item);
            }
        }
        // Kinds are ordered by their place in "nsm"; numbers compare as doubles and texts without
        // regard to case. For cells 10, b, empty, 2, A and 10 the list becomes n2, n10, sA, sb, m.
        items.Sort(delegate(string first, string second) {
            int kinds = "nsm".IndexOf(first[0]).CompareTo("nsm".IndexOf(second[0]));
            if (kinds != 0) {
                return kinds;
            }
            if (first[0] == 'n') {
                return XsltConvert.ToDouble(first.Substring(1)).CompareTo(XsltConvert.ToDouble(second.Substring(1)));
            }
            // Both strings start with "s" at this point, so the comparison falls on the texts.
            return string.Compare(first, second, StringComparison.InvariantCultureIgnoreCase);
        });
        // An item's index in this list is what WritePivotCacheRecords writes, so every caller must
        // build it from the same source cells.
        return items;
    }

    /// <summary>Writes one attribute with a value in the current element.</summary>
    private static void WritePivotAttribute(XmlQueryOutput output, string name, string value) {
        // The r:id attributes, which need a prefix and namespace, are written by their callers
        // directly instead.
        output.WriteStartAttributeUnchecked(name);
        output.WriteString(value);
        output.WriteEndAttributeUnchecked();
    }

    /// <summary>Writes a relationships part with one relationship (Id rId1).</summary>
    private static void WritePivotRelationships(XmlQueryRuntime runtime, string type, string target) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "Relationships", PivotPackageRelationshipsNs);
        // Each of these parts has one relationship, so the Id is always rId1, which the r:id of
        // WritePivotCacheDefinition relies on.
        WriteRelationship(runtime, "rId1", type, target);
        output.WriteEndElement();
    }

    /// <summary>
    /// xl/pivotCache/pivotCacheDefinition{n}.xml: the worksheet source of the data pilot table and one cache field per
    /// column of its source range, named by the header row, with the shared items of the column. The sheet is named as WriteWorkbookSheets
    /// names it (WriteUniqueSheetName).
    /// </summary>
    private static void WritePivotCacheDefinition(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        // The grid is rebuilt here rather than shared, so the fields and items match those of
        // WritePivotCacheRecords and WritePivotTableDefinition because each builds them from the
        // same table the same way.
        List<XPathNavigator[]> sourceCells = PivotSourceCells(runtime, pivotTable);
        string sourceRange = PivotSourceRangeAddress(runtime, pivotTable);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        PivotSourceEndCell(runtime, pivotTable);
        string endCell = runtime.EndRtfConstruction(out output).Value;
        output.WriteStartElement("", "pivotCacheDefinition", PivotMainNs);
        output.WriteNamespaceDeclarationUnchecked("r", PivotRelationshipsNs);
        // rId1 names the one relationship that WritePivotRelationships writes for this part,
        // pointing at the records.
        output.WriteStartAttributeUnchecked("r", "id", PivotRelationshipsNs);
        output.WriteStringUnchecked("rId1");
        output.WriteEndAttributeUnchecked();
        // recordCount is the number of rows after the header row.
        WritePivotAttribute(output, "recordCount", XsltConvert.ToString(XsltConvert.ToDouble(sourceCells.Count - 1)));
        output.WriteStartElement("", "cacheSource", PivotMainNs);
        WritePivotAttribute(output, "type", "worksheet");
        output.WriteStartElement("", "worksheetSource", PivotMainNs);
        // ref joins the range's start cell with the cut end cell, as A1:F20 for a source A1:F65536
        // whose last used row is 20.
        WritePivotAttribute(output, "ref", string.Concat(XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(sourceRange, ":"), "."), ":", endCell));
        double position;
        XPathNavigator sourceTable = PivotNamedTable(runtime, XsltFunctions.Translate(XsltFunctions.SubstringBefore(sourceRange, "."), "'", ""), out position);
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        // The sheet text loses the characters * \ / [ ] : ' ? and is cut to its first 31
        // characters, since XPath substring counts from 1, so 'Q1/Sales' becomes Q1Sales;
        // WriteUniqueSheetName then gets it with the table and its position.
        WriteUniqueSheetName(runtime, sourceTable, runtime.TextRtfConstruction(XsltFunctions.Substring(XsltFunctions.Translate(XsltFunctions.SubstringBefore(sourceRange, "."), "*\\/[]:'?", ""), 1d, 31d), PivotTableXslUri), runtime.TextRtfConstruction(XsltConvert.ToString(position), PivotTableXslUri));
        string sheetName = runtime.EndRtfConstruction(out output).Value;
        WritePivotAttribute(output, "sheet", sheetName);
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteStartElement("", "cacheFields", PivotMainNs);
        // Every row array has the same length, so the header row gives the field count; an empty
        // grid gives zero fields.
        int fieldCount = sourceCells.Count > 0 ? sourceCells[0].Length : 0;
        WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(fieldCount)));
        for (int column = 0; column < fieldCount; column++) {
            List<string> items = PivotSharedItems(runtime, sourceCells, column);
            bool hasString = false, hasNumber = false, hasBlank = false;
            // The flags are read from the kind letters: for items n2, n10 and m the element gets
            // containsString 0, containsBlank 1 and containsNumber 1, and no
            // containsSemiMixedTypes because a blank is present.
            foreach (string item in items) {
                hasString = hasString || item.StartsWith("s", StringComparison.Ordinal);
                hasNumber = hasNumber || item.StartsWith("n", StringComparison.Ordinal);
                hasBlank = hasBlank || string.Equals(item, "m");
            }
            output.WriteStartElement("", "cacheField", PivotMainNs);
            // The field is named by the header cell's text; an empty header slot gives an empty
            // name.
            WritePivotAttribute(output, "name", PivotCellText(runtime, sourceCells[0][column]));
            WritePivotAttribute(output, "numFmtId", "0");
            output.WriteStartElement("", "sharedItems", PivotMainNs);
            if (!hasString && !hasBlank) {
                WritePivotAttribute(output, "containsSemiMixedTypes", "0");
            }
            if (!hasString) {
                WritePivotAttribute(output, "containsString", "0");
            }
            if (hasBlank) {
                WritePivotAttribute(output, "containsBlank", "1");
            }
            if (hasNumber && hasString) {
                WritePivotAttribute(output, "containsMixedTypes", "1");
            }
            if (hasNumber) {
                WritePivotAttribute(output, "containsNumber", "1");
            }
            WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(items.Count)));
            foreach (string item in items) {
                output.WriteStartElement("", item.Substring(0, 1), PivotMainNs);
                // The m item alone writes no v; an s item with empty text still writes v="", as
                // does an n item with an empty value.
                if (item.Length > 1 || !string.Equals(item, "m")) {
                    WritePivotAttribute(output, "v", item.Substring(1));
                }
                output.WriteEndElement();
            }
            output.WriteEndElement();
            output.WriteEndElement();
        }
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>xl/pivotCache/pivotCacheRecords{n}.xml: one record per data row of the source range, each value as the index of its shared item.</summary>
    private static void WritePivotCacheRecords(XmlQueryRuntime runtime, XPathNavigator pivotTable) {
        XmlQueryOutput output = runtime.Output;
        List<XPathNavigator[]> sourceCells = PivotSourceCells(runtime, pivotTable);
        int fieldCount = sourceCells.Count > 0 ? sourceCells[0].Length : 0;
        // Each column's shared items are built once and kept, so the row loop below only looks up
        // indexes.
        List<string>[] items = new List<string>[fieldCount];
        for (int column = 0; column < fieldCount; column++) {
            items[column] = PivotSharedItems(runtime, sourceCells, column);
        }
        output.WriteStartElement("", "pivotCacheRecords", PivotMainNs);
        // Max keeps the count at 0 when there is no row at all.
        WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(Math.Max(sourceCells.Count - 1, 0))));
        for (int row = 1; row < sourceCells.Count; row++) {
            output.WriteStartElement("", "r", PivotMainNs);
            for (int column = 0; column < fieldCount; column++) {
                output.WriteStartElement("", "x", PivotMainNs);
                // The index is the cell's place in the sorted shared items: with items n2, n10,
                // sA, sb and m, a cell holding b gives 3. The item is always found, since the
                // items were built from these same rows.
                WritePivotAttribute(output, "v", XsltConvert.ToString(XsltConvert.ToDouble(items[column].IndexOf(PivotCacheItem(runtime, sourceCells[row][column])))));
                output.WriteEndElement();
            }
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// xl/pivotTables/pivotTable{sheetNum}_{k}.xml: the pivotTableDefinition of the data pilot table: its location (the
    /// target range below the filter button rows), one pivot field per source column, and the row, column and data fields of its table:data-pilot-field
    /// elements (by table:orientation; the data fields' subtotal from table:function). The data layout field becomes the
    /// field -2 when there is more than one data field.
    /// </summary>
    private static void WritePivotTableDefinition(XmlQueryRuntime runtime, XPathNavigator pivotTable, string cacheNumber) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator attributeNavigator = null;
        List<XPathNavigator[]> sourceCells = PivotSourceCells(runtime, pivotTable);
        int fieldCount = sourceCells.Count > 0 ? sourceCells[0].Length : 0;
        string[] fieldNames = new string[fieldCount];
        string[] axes = new string[fieldCount];
        bool[] isDataField = new bool[fieldCount];
        for (int column = 0; column < fieldCount; column++) {
            // fieldNames follows the header texts of the source columns, and each data pilot field
            // is matched to a column by its name below.
            fieldNames[column] = PivotCellText(runtime, sourceCells[0][column]);
        }
        List<int> rowFields = new List<int>(), columnFields = new List<int>(), dataFields = new List<int>();
        List<string> subtotals = new List<string>();
        string dataLayoutOrientation = "";
        fields.Create(pivotTable, runtime.GetAtomizedName(320), runtime.GetAtomizedName(10));
        while (fields.MoveNext()) {
            attributeNavigator = SyncToNavigator(attributeNavigator, fields.Current);
            string orientation = attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(106), runtime.GetAtomizedName(10)) ? attributeNavigator.Value : "";
            attributeNavigator = SyncToNavigator(attributeNavigator, fields.Current);
            // The data layout field only records its orientation and is not matched to a column.
            if (attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(323), runtime.GetAtomizedName(10)) && string.Equals(attributeNavigator.Value, "true")) {
                dataLayoutOrientation = orientation;
                continue;
            }
            attributeNavigator = SyncToNavigator(attributeNavigator, fields.Current);
            // When two header cells have the same text the first column wins; a name that matches
            // no header is skipped.
            int field = Array.IndexOf(fieldNames, attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(321), runtime.GetAtomizedName(10)) ? attributeNavigator.Value : "");
            if (field < 0) {
                continue;
            }
            // Orientations other than row, column and data leave the field with neither an axis
            // nor a data flag.
            if (string.Equals(orientation, "row")) {
                axes[field] = "axisRow";
                rowFields.Add(field);
            }
            else if (string.Equals(orientation, "column")) {
                axes[field] = "axisCol";
                columnFields.Add(field);
            }
            else if (string.Equals(orientation, "data")) {
                isDataField[field] = true;
                dataFields.Add(field);
                attributeNavigator = SyncToNavigator(attributeNavigator, fields.Current);
                string function = attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(322), runtime.GetAtomizedName(10)) ? attributeNavigator.Value : "";
                // The function is renamed where the names differ: countnums to countNums, stdev to
                // stdDev, stdevp to stdDevp and auto to sum. Other names, such as sum, pass
                // through unchanged, and an empty one later writes no subtotal. subtotals stays in
                // step with dataFields by index.
                subtotals.Add(string.Equals(function, "countnums") ? "countNums" : (string.Equals(function, "stdev") ? "stdDev" : (string.Equals(function, "stdevp") ? "stdDevp" : (string.Equals(function, "auto") ? "sum" : function))));
            }
        }
        // The -2 entry is added after the real fields, and only with at least two data fields;
        // with one, the data layout field is left out.
        if (dataFields.Count > 1 && string.Equals(dataLayoutOrientation, "row")) {
            rowFields.Add(-2);
        }
        if (dataFields.Count > 1 && string.Equals(dataLayoutOrientation, "column")) {
            columnFields.Add(-2);
        }
        attributeNavigator = SyncToNavigator(attributeNavigator, pivotTable);
        string targetRange = attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? attributeNavigator.Value : "";
        // The target range begins with the filter button row and an empty row unless table:show-filter-button is false.
        string firstCell = XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(targetRange, ":"), ".");
        attributeNavigator = SyncToNavigator(attributeNavigator, pivotTable);
        if (!(attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(326), runtime.GetAtomizedName(10)) && string.Equals(attributeNavigator.Value, "false"))) {
            // With the filter button row shown, the location starts two rows lower: the letters
            // before the row number are kept, so B5 becomes B7.
            XmlQueryItemSequence firstCellItems = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(firstCell, 1, runtime));
            runtime.StartRtfConstruction(PivotTableXslUri, out output);
            RowNumberFromReference(runtime, firstCellItems);
            string firstRow = runtime.EndRtfConstruction(out output).Value;
            firstCell = string.Concat(XsltFunctions.SubstringBefore(firstCell, firstRow), XsltConvert.ToString(XsltConvert.ToDouble(firstRow) + 2d));
        }
        attributeNavigator = SyncToNavigator(attributeNavigator, pivotTable);
        output.WriteStartElement("", "pivotTableDefinition", PivotMainNs);
        WritePivotAttribute(output, "name", attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? attributeNavigator.Value : "");
        WritePivotAttribute(output, "cacheId", cacheNumber);
        WritePivotAttribute(output, "dataCaption", "Values");
        output.WriteStartElement("", "location", PivotMainNs);
        // The location's end is the end cell of the target range as written; only its start moves.
        WritePivotAttribute(output, "ref", string.Concat(firstCell, ":", XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(targetRange, ":"), ".")));
        WritePivotAttribute(output, "firstHeaderRow", "1");
        // firstDataRow counts the column fields after the header row and firstDataCol counts the
        // row fields, the -2 entry included; with two row fields and one column field, both are 2.
        WritePivotAttribute(output, "firstDataRow", XsltConvert.ToString(XsltConvert.ToDouble(1 + columnFields.Count)));
        WritePivotAttribute(output, "firstDataCol", XsltConvert.ToString(XsltConvert.ToDouble(rowFields.Count)));
        output.WriteEndElement();
        output.WriteStartElement("", "pivotFields", PivotMainNs);
        WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(fieldCount)));
        for (int column = 0; column < fieldCount; column++) {
            output.WriteStartElement("", "pivotField", PivotMainNs);
            if (axes[column] != null) {
                WritePivotAttribute(output, "axis", axes[column]);
            }
            if (isDataField[column]) {
                WritePivotAttribute(output, "dataField", "1");
            }
            if (axes[column] != null) {
                // Only fields on an axis list their items: one per shared item index, in the
                // cache's sorted order, plus the default subtotal item, so three shared items give
                // a count of 4.
                int itemCount = PivotSharedItems(runtime, sourceCells, column).Count;
                output.WriteStartElement("", "items", PivotMainNs);
                WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(itemCount + 1)));
                for (int item = 0; item < itemCount; item++) {
                    output.WriteStartElement("", "item", PivotMainNs);
                    WritePivotAttribute(output, "x", XsltConvert.ToString(XsltConvert.ToDouble(item)));
                    output.WriteEndElement();
                }
                output.WriteStartElement("", "item", PivotMainNs);
                WritePivotAttribute(output, "t", "default");
                output.WriteEndElement();
                output.WriteEndElement();
            }
            output.WriteEndElement();
        }
        output.WriteEndElement();
        WritePivotFieldList(output, "rowFields", rowFields);
        WritePivotFieldList(output, "colFields", columnFields);
        // dataFields is written only when there is at least one data field.
        if (dataFields.Count > 0) {
            output.WriteStartElement("", "dataFields", PivotMainNs);
            WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(dataFields.Count)));
            for (int dataField = 0; dataField < dataFields.Count; dataField++) {
                output.WriteStartElement("", "dataField", PivotMainNs);
                WritePivotAttribute(output, "fld", XsltConvert.ToString(XsltConvert.ToDouble(dataFields[dataField])));
                if (!string.Equals(subtotals[dataField], "")) {
                    WritePivotAttribute(output, "subtotal", subtotals[dataField]);
                }
                output.WriteEndElement();
            }
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }

    /// <summary>rowFields / colFields with one field per index, nothing when there is none.</summary>
    private static void WritePivotFieldList(XmlQueryOutput output, string name, List<int> fieldIndices) {
        // An empty list writes no element at all rather than one with a count of 0.
        if (fieldIndices.Count == 0) {
            return;
        }
        output.WriteStartElement("", name, PivotMainNs);
        WritePivotAttribute(output, "count", XsltConvert.ToString(XsltConvert.ToDouble(fieldIndices.Count)));
        foreach (int field in fieldIndices) {
            output.WriteStartElement("", "field", PivotMainNs);
            // The data layout entry is written as x="-2".
            WritePivotAttribute(output, "x", XsltConvert.ToString(XsltConvert.ToDouble(field)));
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// The pivot parts of the data pilot tables of content.xml, in one of four forms: PivotEntriesForm (WriteArchive):
    /// the pzip:entry of each pivot table part (the ones WriteSheetRelationships relates the sheets to) and of its relationships to its cache,
    /// and, once per cache, the entries of the cache definition, its relationships and its records; PivotCacheForm (the
    /// workbook): a pivotCache element per cache; PivotWorkbookRelationshipForm (xl/_rels/workbook.xml.rels): a
    /// relationship per cache definition (Id pc_rId{n}); PivotContentTypeForm ([Content_Types].xml): an Override per part.
    /// </summary>
    private static void WritePivotParts(XmlQueryRuntime runtime, int form) {
        XmlQueryOutput output = runtime.Output;
        // cachesWritten holds the cache numbers seen so far, as ";1;3;"; wrapping the test in
        // semicolons keeps 1 from matching inside 13.
        string cachesWritten = ";";
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", PivotTableXslUri);
        // Without content.xml nothing is written in any form.
        if (content == null) {
            return;
        }
        IList<XPathNavigator> pivotTables = PivotKey(runtime, content, "");
        for (int pivotPosition = 0; pivotPosition < pivotTables.Count; pivotPosition++) {
            XPathNavigator pivotTable = pivotTables[pivotPosition];
            runtime.StartRtfConstruction(PivotTableXslUri, out output);
            // Tables whose part number comes out empty are skipped in every form, so all four
            // forms cover the same tables.
            PivotTablePartNumber(runtime, pivotTable);
            string partNumber = runtime.EndRtfConstruction(out output).Value;
            if (string.Equals(partNumber, "")) {
                continue;
            }
            runtime.StartRtfConstruction(PivotTableXslUri, out output);
            PivotCacheNumber(runtime, pivotTable);
            string cacheNumber = runtime.EndRtfConstruction(out output).Value;
            // firstOfCache is judged only among tables that get a part, so the cache parts go with
            // the first such table of a cache. Its cache number may be the position of an earlier
            // table without a part, whose source range is the same string.
            bool firstOfCache = !XsltFunctions.Contains(cachesWritten, string.Concat(";", cacheNumber, ";"));
            cachesWritten = string.Concat(cachesWritten, cacheNumber, ";");
            if (form == PivotEntriesForm) {
                // Each StartEntry is paired with the WriteEndElement after the part's content, so
                // each part's content stays inside its own entry.
                StartEntry(runtime, string.Concat("xl/pivotTables/pivotTable", partNumber, ".xml"));
                WritePivotTableDefinition(runtime, pivotTable, cacheNumber);
                output.WriteEndElement();
                StartEntry(runtime, string.Concat("xl/pivotTables/_rels/pivotTable", partNumber, ".xml.rels"));
                // The target is relative to xl/pivotTables, so ../pivotCache reaches the cache
                // definition.
                WritePivotRelationships(runtime, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition", string.Concat("../pivotCache/pivotCacheDefinition", cacheNumber, ".xml"));
                output.WriteEndElement();
                if (firstOfCache) {
                    StartEntry(runtime, string.Concat("xl/pivotCache/pivotCacheDefinition", cacheNumber, ".xml"));
                    WritePivotCacheDefinition(runtime, pivotTable);
                    output.WriteEndElement();
                    StartEntry(runtime, string.Concat("xl/pivotCache/_rels/pivotCacheDefinition", cacheNumber, ".xml.rels"));
                    // Relative to xl/pivotCache, the records part sits beside the definition.
                    WritePivotRelationships(runtime, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords", string.Concat("pivotCacheRecords", cacheNumber, ".xml"));
                    output.WriteEndElement();
                    StartEntry(runtime, string.Concat("xl/pivotCache/pivotCacheRecords", cacheNumber, ".xml"));
                    WritePivotCacheRecords(runtime, pivotTable);
                    output.WriteEndElement();
                }
            }
            else if (form == PivotCacheForm) {
                if (firstOfCache) {
                    output.WriteStartElement("", "pivotCache", PivotMainNs);
                    // cacheId matches the cacheId written into the pivot table definition, and
                    // r:id matches the Id of the relationship written in
                    // PivotWorkbookRelationshipForm.
                    WritePivotAttribute(output, "cacheId", cacheNumber);
                    output.WriteStartAttributeUnchecked("r", "id", PivotRelationshipsNs);
                    output.WriteStringUnchecked(string.Concat("pc_rId", cacheNumber));
                    output.WriteEndAttributeUnchecked();
                    output.WriteEndElement();
                }
            }
            else if (form == PivotWorkbookRelationshipForm) {
                if (firstOfCache) {
                    // The Id pc_rId{n} is the r:id of the pivotCache element for the same cache;
                    // the target is relative to xl.
                    WriteRelationship(runtime, string.Concat("pc_rId", cacheNumber), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition", string.Concat("pivotCache/pivotCacheDefinition", cacheNumber, ".xml"));
                }
            }
            else {
                // Part names here start with a slash, unlike the entry names, because an Override
                // takes an absolute part name.
                WriteOverride(runtime, string.Concat("/xl/pivotTables/pivotTable", partNumber, ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml");
                if (firstOfCache) {
                    WriteOverride(runtime, string.Concat("/xl/pivotCache/pivotCacheDefinition", cacheNumber, ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml");
                    WriteOverride(runtime, string.Concat("/xl/pivotCache/pivotCacheRecords", cacheNumber, ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml");
                }
            }
        }
    }

    /// <summary>
    /// The workbook's pivotCaches element (CT_Workbook: after definedNames and calcPr), when the document has a data pilot
    /// table that gets a part.
    /// </summary>
    private static void WritePivotCaches(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", PivotTableXslUri);
        if (content == null) {
            return;
        }
        // All part numbers are written into one throwaway tree, and any text at all means at least
        // one table gets a part; WritePivotParts works the numbers out again.
        runtime.StartRtfConstruction(PivotTableXslUri, out output);
        foreach (XPathNavigator pivotTable in PivotKey(runtime, content, "")) {
            PivotTablePartNumber(runtime, pivotTable);
        }
        if (!string.Equals(runtime.EndRtfConstruction(out output).Value, "")) {
            output.WriteStartElement("", "pivotCaches", PivotMainNs);
            WritePivotParts(runtime, PivotCacheForm);
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// The query table parts of the table:cell-range-source elements, numbered k as WriteSheetRelationships numbers them (document order
    /// over the rows and cells of every table): PivotEntriesForm gives the pzip:entry of xl/queryTables/queryTable{k}.xml,
    /// whose queryTable carries the name of the definedName that WriteCellQueryTableDefinedNames writes for the source (its generate-id) and the
    /// connection number k, then the entry of xl/connections.xml with connection k of each (named like its query table,
    /// a web query of the link's href, a relative one without its first ../ as ImageLink gives it);
    /// PivotWorkbookRelationshipForm gives the relationship to xl/connections.xml and PivotContentTypeForm the Overrides.
    /// </summary>
    private static void WriteQueryTableParts(XmlQueryRuntime runtime, int form) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator documents = default(ElementContentIterator), bodies = default(ElementContentIterator), spreadsheets = default(ElementContentIterator), tables = default(ElementContentIterator);
        ElementContentIterator rows = default(ElementContentIterator), cells = default(ElementContentIterator), sources = default(ElementContentIterator);
        // queryTableCount is the running number k of each source; all three forms count the same
        // way, so their names agree.
        int queryTableCount = 0;
        List<XPathNavigator> linkedRanges = new List<XPathNavigator>();
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", PivotTableXslUri);
        if (content == null) {
            return;
        }
        // At each level only direct children are followed, in document order.
        documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    tables.Create(spreadsheets.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                    while (tables.MoveNext()) {
                        rows.Create(tables.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
                        while (rows.MoveNext()) {
                            cells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
                            while (cells.MoveNext()) {
                                sources.Create(cells.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(10));
                                while (sources.MoveNext()) {
                                    queryTableCount++;
                                    string number = XsltConvert.ToString(XsltConvert.ToDouble(queryTableCount));
                                    if (form == PivotWorkbookRelationshipForm) {
                                        // The connections relationship is written once, at the
                                        // first source; with no source there is no relationship.
                                        if (queryTableCount == 1) {
                                            WriteRelationship(runtime, "rIdConnections", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections", "connections.xml");
                                        }
                                        continue;
                                    }
                                    if (form == PivotContentTypeForm) {
                                        // The connections override comes once, before the first
                                        // query table override.
                                        if (queryTableCount == 1) {
                                            WriteOverride(runtime, "/xl/connections.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml");
                                        }
                                        WriteOverride(runtime, string.Concat("/xl/queryTables/queryTable", number, ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.queryTable+xml");
                                        continue;
                                    }
                                    // Forms other than the two above reach this point and write
                                    // the entry; the source is cloned because the iterator moves
                                    // on.
                                    linkedRanges.Add(sources.Current.Clone());
                                    StartEntry(runtime, string.Concat("xl/queryTables/queryTable", number, ".xml"));
                                    output.WriteStartElement("", "queryTable", PivotMainNs);
                                    // The name is the source's generated id, and connectionId is
                                    // k, the same k as the connection written below.
                                    WritePivotAttribute(output, "name", runtime.GenerateId(sources.Current));
                                    WritePivotAttribute(output, "connectionId", number);
                                    output.WriteEndElement();
                                    output.WriteEndElement();
                                }
                            }
                        }
                    }
                }
            }
        }
        // In the relationship and content-type forms linkedRanges stays empty, so those forms end
        // here; the entry form writes connections.xml only when a source was found.
        if (linkedRanges.Count == 0) {
            return;
        }
        StartEntry(runtime, "xl/connections.xml");
        output.WriteStartElement("", "connections", PivotMainNs);
        // Connections follow the order of linkedRanges, so connection k belongs to queryTable k
        // and shares its generated-id name.
        for (int connection = 1; connection <= linkedRanges.Count; connection++) {
            output.WriteStartElement("", "connection", PivotMainNs);
            WritePivotAttribute(output, "id", XsltConvert.ToString(XsltConvert.ToDouble(connection)));
            WritePivotAttribute(output, "name", runtime.GenerateId(linkedRanges[connection - 1]));
            WritePivotAttribute(output, "type", "4");
            WritePivotAttribute(output, "refreshedVersion", "3");
            output.WriteStartElement("", "webPr", PivotMainNs);
            // When GetAttributeValue gives null, href is empty; when ImageLink returns null, the
            // raw href is written.
            string href = GetAttributeValue(runtime, linkedRanges[connection - 1], 43, 44) ?? "";
            WritePivotAttribute(output, "url", ImageLink(href) ?? href);
            output.WriteEndElement();
            output.WriteEndElement();
        }
        output.WriteEndElement();
        output.WriteEndElement();
    }
}
