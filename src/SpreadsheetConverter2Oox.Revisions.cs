/*
 * Turns a spreadsheet document's scenarios and tracked changes into SpreadsheetML. Scenario tables
 * become one scenarios element inside the worksheet that precedes them. Each recorded change
 * becomes a revision header plus its own revisionLog part. Scenarios are written by a recursive
 * chain: WriteScenario handles one scenario table, passes its rows to WriteScenarioRow, then calls
 * itself for the next scenario table, and the call with number 1 opens and closes the enclosing
 * element. On the revision side, every entry point re-reads content.xml through TrackedChanges, so
 * the headers part, its overrides and the workbook relationship appear only when changes exist.
 * Revision ids and GUIDs come from a change's place among its sibling changes, and part names come
 * from GenerateId on the change node. The new value of a changed cell is found by walking rows and
 * then cells, counting repeats, with an empty nc when the walk runs off the table.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI for every result-tree fragment that WriteScenario and WriteScenarioRow build, both
    /// for their parameters and for the column and row numbers of a reference.
    /// </summary>
    private const string ScenarioStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/scenario.xsl";
    /// <summary>
    /// Base URI of the revision fragments, and the one against which TrackedChanges resolves
    /// content.xml for the parts, overrides and workbook relationship.
    /// </summary>
    private const string RevisionsStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/revisions.xsl";
    /// <summary>
    /// Base URI used only by WriteRevisionLogRelationships when it looks up the tracked changes.
    /// </summary>
    private const string RelationshipsStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/part_relationships.xsl";
    /// <summary>
    /// Namespace of every element written here except the zip entry wrappers and the Relationships
    /// root.
    /// </summary>
    private const string SpreadsheetMainNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

    /// <summary>
    /// The scenarios of a sheet (called by WriteWorksheetEntries after sheetData): the scenario tables that follow a
    /// table which is not one itself go through the scenario mode, whose first table (WriteScenario with 1)
    /// writes the scenarios element around all of them.
    /// </summary>
    private static void WriteScenarios(XmlQueryRuntime runtime, XPathNavigator table) {
        ElementContentIterator scenarios = default(ElementContentIterator);
        FollowingSiblingIterator nextTables = default(FollowingSiblingIterator);
        // A table that itself has a scenario child is a scenario table. Its scenario is written
        // from the table before it, so it writes nothing here.
        scenarios.Create(table, runtime.GetAtomizedName(349), runtime.GetAtomizedName(10));
        if (scenarios.MoveNext()) {
            return;
        }
        // Only the sibling directly after this table is tried. If that sibling is not a scenario
        // table, the sheet gets no scenarios element at all.
        nextTables.Create(table, runtime.GetNameFilter(3));
        if (nextTables.MoveNext()) {
            scenarios.Create(nextTables.Current, runtime.GetAtomizedName(349), runtime.GetAtomizedName(10));
            if (scenarios.MoveNext()) {
                // Starts the chain at the first scenario table, whose call opens the scenarios
                // element and keeps it open for every scenario after it.
                ApplyScenarioTemplatesWithoutParameters(runtime, nextTables.Current);
            }
        }
    }

    /// <summary>
    /// table:table in the scenario mode: one scenario with its name, comment and the inputCells of
    /// the first range of table:scenario-ranges (rows through ApplyScenarioTemplates to WriteScenarioRow, cells to WriteScenarioInputCells/WriteScenarioInputCellRange), then the
    /// next scenario table through ApplyScenarioNextTableTemplates with the number carried on. The first one (number 1) opens
    /// the scenarios element, naming the active scenario as the current and shown one, and closes
    /// it after the others.
    /// </summary>
    private static void WriteScenario(XmlQueryRuntime runtime, XPathNavigator table, IList<XPathItem> scenarioNumber) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator scenarios = default(ElementContentIterator);
        FollowingSiblingIterator nextTables = default(FollowingSiblingIterator);
        DescendantIterator rows = default(DescendantIterator);
        XPathNavigator attribute = null;
        // Number 1 marks the first scenario table of the chain. An empty or non-numeric parameter
        // converts to NaN, which never equals 1, so such a call writes only its own scenario
        // element.
        double number = XsltConvert.ToDouble(XsltConvert.ToString(scenarioNumber));
        scenarios.Create(table, runtime.GetAtomizedName(349), runtime.GetAtomizedName(10));
        // A table without a scenario child ends the chain here and writes nothing.
        if (!scenarios.MoveNext()) {
            return;
        }
        // Cloned because the scenarios iterator is recreated below for other tables while this
        // scenario's attributes are still needed.
        XPathNavigator scenario = scenarios.Current.Clone();
        if (number == 1) {
            output.WriteStartElement("", "scenarios", SpreadsheetMainNamespace);
            // position counts scenario tables from this one, starting at 0. With S1, S2 and S3
            // after the sheet table and S2 active, current and show both become 1.
            double position = 0;
            XPathNavigator scenarioTable = table.Clone();
            do {
                scenarios.Create(scenarioTable, runtime.GetAtomizedName(349), runtime.GetAtomizedName(10));
                if (!scenarios.MoveNext()) {
                    break;
                }
                attribute = SyncToNavigator(attribute, scenarios.Current);
                // The first table whose scenario has this attribute equal to true sets current and
                // show. If none does, both attributes are left out.
                if (attribute.MoveToAttribute(runtime.GetAtomizedName(351), runtime.GetAtomizedName(10)) && string.Equals(attribute.Value, "true")) {
                    output.WriteStartAttributeUnchecked("current");
                    output.WriteStringUnchecked(XsltConvert.ToString(position));
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("show");
                    output.WriteStringUnchecked(XsltConvert.ToString(position));
                    output.WriteEndAttributeUnchecked();
                    break;
                }
                position++;
                // Moves to the next table sibling. The next pass stops at the first table that has
                // no scenario child.
                nextTables.Create(scenarioTable, runtime.GetNameFilter(3));
            } while (nextTables.MoveNext() && scenarioTable.MoveTo(nextTables.Current));
        }
        output.WriteStartElement("", "scenario", SpreadsheetMainNamespace);
        output.WriteStartAttributeUnchecked("name");
        // The scenario name is the table's own name attribute, or empty when the table has none.
        attribute = SyncToNavigator(attribute, table);
        output.WriteStringUnchecked(attribute.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? attribute.Value : "");
        output.WriteEndAttributeUnchecked();
        attribute = SyncToNavigator(attribute, scenario);
        // locked is written only for the exact value true; any other value, or none, leaves it
        // out.
        if (attribute.MoveToAttribute(runtime.GetAtomizedName(353), runtime.GetAtomizedName(10)) && string.Equals(attribute.Value, "true")) {
            output.WriteStartAttributeUnchecked("locked");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
        }
        attribute = SyncToNavigator(attribute, scenario);
        if (attribute.MoveToAttribute(runtime.GetAtomizedName(352), runtime.GetAtomizedName(10))) {
            output.WriteStartAttributeUnchecked("comment");
            output.WriteStringUnchecked(attribute.Value);
            output.WriteEndAttributeUnchecked();
        }
        // "Sheet1.B1:Sheet1.C2" (or with $ signs): the cells of the first range, without the table.
        attribute = SyncToNavigator(attribute, scenario);
        string ranges = attribute.MoveToAttribute(runtime.GetAtomizedName(350), runtime.GetAtomizedName(10)) ? XsltFunctions.Translate(attribute.Value, "$", "") : "";
        // Only the first space-separated range is used. A lone "Sheet1.B1" has no colon, so both
        // startCell and endCell become B1 after the table prefix is dropped.
        string range = XsltFunctions.Contains(ranges, " ") ? XsltFunctions.SubstringBefore(ranges, " ") : ranges;
        string startCell = XsltFunctions.Contains(range, ":") ? XsltFunctions.SubstringBefore(range, ":") : range;
        string endCell = XsltFunctions.Contains(range, ":") ? XsltFunctions.SubstringAfter(range, ":") : range;
        // Only the text after the first dot is kept, which removes the table name from the
        // reference.
        startCell = XsltFunctions.Contains(startCell, ".") ? XsltFunctions.SubstringAfter(startCell, ".") : startCell;
        endCell = XsltFunctions.Contains(endCell, ".") ? XsltFunctions.SubstringAfter(endCell, ".") : endCell;
        XmlQueryOutput scenarioOutput = output;
        // The reference helpers write to the current output, so each runs inside a result-tree
        // fragment and its navigator becomes the value. EndRtfConstruction hands the scenario
        // writer back in output.
        runtime.StartRtfConstruction(ScenarioStylesheetUri, out output);
        ColumnNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(startCell, 1, runtime)), "");
        XPathNavigator startCol = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction(ScenarioStylesheetUri, out output);
        ColumnNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(endCell, 1, runtime)), "");
        XPathNavigator endCol = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction(ScenarioStylesheetUri, out output);
        RowNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(startCell, 1, runtime)));
        XPathNavigator row1 = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction(ScenarioStylesheetUri, out output);
        RowNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(endCell, 1, runtime)));
        XPathNavigator row2 = runtime.EndRtfConstruction(out output);
        // The first table-row anywhere below the table, but not the table itself, starts the row
        // walk at row 1 and column 1.
        rows.Create(table, runtime.GetNameFilter(5), false);
        if (rows.MoveNext()) {
            ApplyScenarioTemplates(runtime, rows.Current, runtime.TextRtfConstruction("1", ScenarioStylesheetUri), runtime.TextRtfConstruction("1", ScenarioStylesheetUri), row1, row2, startCol, endCol);
        }
        // Closes scenario before the next one is written, so scenarios are siblings while the
        // enclosing scenarios element stays open across the recursion.
        output.WriteEndElement();
        // Only an immediately following scenario table continues the chain. Its number is raised
        // by one, so it neither reopens nor closes the scenarios element.
        nextTables.Create(table, runtime.GetNameFilter(3));
        if (nextTables.MoveNext()) {
            scenarios.Create(nextTables.Current, runtime.GetAtomizedName(349), runtime.GetAtomizedName(10));
            if (scenarios.MoveNext()) {
                ApplyScenarioNextTableTemplates(runtime, nextTables.Current, runtime.TextRtfConstruction(XsltConvert.ToString(number + 1), ScenarioStylesheetUri));
            }
        }
        // The first call returns last, after every later scenario has been written, so it is the
        // one that closes scenarios.
        if (number == 1) {
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// table:table-row in the scenario mode: for each row it stands for inside row1…row2 the cells
    /// from the first one on (ApplyScenarioTemplates, WriteScenarioInputCells), then the next row through ApplyScenarioNextRowTemplates while row2 is not passed.
    /// </summary>
    private static void WriteScenarioRow(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> rowNumber, IList<XPathItem> colNumber, IList<XPathItem> row1, IList<XPathItem> row2, IList<XPathItem> startCol, IList<XPathItem> endCol) {
        ContentIterator cells = default(ContentIterator);
        FollowingSiblingIterator nextRows = default(FollowingSiblingIterator);
        XPathNavigator repeat = null;
        // first is the sheet row this element starts at; top and bottom bound the scenario's rows.
        double first = XsltConvert.ToDouble(XsltConvert.ToString(rowNumber));
        double top = XsltConvert.ToDouble(XsltConvert.ToString(row1));
        double bottom = XsltConvert.ToDouble(XsltConvert.ToString(row2));
        repeat = SyncToNavigator(repeat, row);
        // A repeated row element stands for several sheet rows; without the attribute it stands
        // for one.
        double rowsRepeated = repeat.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeat.Value) : 1;
        cells.Create(row);
        while (cells.MoveNext()) {
            // Only the first cell or covered-cell child is passed on, once for each sheet row in
            // range. The break stops the search there.
            if (cells.Current.NodeType == XPathNodeType.Element && (runtime.IsQNameEqual(cells.Current, 33, 10) || runtime.IsQNameEqual(cells.Current, 189, 10))) {
                // Loops over the overlap of this element's rows with top..bottom. First 3 repeated
                // 4 times (rows 3 to 6) with top 5 and bottom 8 yields rows 5 and 6; when there is
                // no overlap, no pass is made.
                for (double number = Math.Max(first, top); number <= Math.Min(first + rowsRepeated - 1, bottom); number++) {
                    ApplyScenarioTemplates(runtime, cells.Current, runtime.TextRtfConstruction(XsltConvert.ToString(number), ScenarioStylesheetUri), runtime.TextRtfConstruction("1", ScenarioStylesheetUri),
                        runtime.TextRtfConstruction(XsltConvert.ToString(row1), ScenarioStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(row2), ScenarioStylesheetUri),
                        runtime.TextRtfConstruction(XsltConvert.ToString(startCol), ScenarioStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(endCol), ScenarioStylesheetUri));
                }
                break;
            }
        }
        // Continues while later rows can still fall inside the range. In the example above 3 + 4 =
        // 7 is at most 8, so the next row element starts as row 7.
        if (first + rowsRepeated <= bottom) {
            nextRows.Create(row, runtime.GetNameFilter(5));
            if (nextRows.MoveNext()) {
                // The next row gets an empty column; the row and column bounds are passed on as
                // text fragments of their string values.
                ApplyScenarioNextRowTemplates(runtime, nextRows.Current, runtime.TextRtfConstruction(XsltConvert.ToString(first + rowsRepeated), ScenarioStylesheetUri), runtime.TextRtfConstruction("", ScenarioStylesheetUri),
                    runtime.TextRtfConstruction(XsltConvert.ToString(row1), ScenarioStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(row2), ScenarioStylesheetUri),
                    runtime.TextRtfConstruction(XsltConvert.ToString(startCol), ScenarioStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(endCol), ScenarioStylesheetUri));
            }
        }
    }

    /// <summary>
    /// table:table-row in the ApplyNewCellTemplates mode, the walk to one cell of a table (WriteRevisionLog's new value of a changed
    /// cell): the row that holds targetRow goes on to its first cell with colNumber 1, an earlier
    /// row to the next row. Rows get no column from ApplyNewCellTemplates; the walk starts every row at column 1.
    /// </summary>
    private static void WriteNewCellAtRow(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> rowNumber, IList<XPathItem> colNumber, IList<XPathItem> targetColumn, IList<XPathItem> targetRow, IList<XPathItem> reference) {
        ContentIterator cells = default(ContentIterator);
        FollowingSiblingIterator nextRows = default(FollowingSiblingIterator);
        XPathNavigator repeat = null;
        double first = XsltConvert.ToDouble(XsltConvert.ToString(rowNumber));
        double target = XsltConvert.ToDouble(XsltConvert.ToString(targetRow));
        repeat = SyncToNavigator(repeat, row);
        double rowsRepeated = repeat.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeat.Value) : 1;
        // Earlier rows were already passed by the time this runs, so a target below first + repeat
        // lies in this element. First 1 repeated 3 times covers rows 1 to 3, so target 5 moves on
        // with row number 4.
        if (target < first + rowsRepeated) {
            cells.Create(row);
            while (cells.MoveNext()) {
                // Only the first cell or covered cell starts the column walk; the break keeps the
                // row from being walked twice.
                if (cells.Current.NodeType == XPathNodeType.Element && (runtime.IsQNameEqual(cells.Current, 33, 10) || runtime.IsQNameEqual(cells.Current, 189, 10))) {
                    ApplyNewCellTemplates(runtime, cells.Current, runtime.TextRtfConstruction("1", RevisionsStylesheetUri), rowNumber, targetColumn, targetRow, reference);
                    break;
                }
            }
            return;
        }
        nextRows.Create(row, runtime.GetNameFilter(5));
        if (nextRows.MoveNext()) {
            // The next row gets the first sheet row after this element's repeats as its row number
            // and an empty column, because the column walk restarts at 1 in every row.
            ApplyNewCellTemplates(runtime, nextRows.Current, runtime.TextRtfConstruction("", RevisionsStylesheetUri), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(first + rowsRepeated, 2, runtime)), targetColumn, targetRow, reference);
        }
        else {
            // No row is left before the target, so the cell lies past the written table. An empty
            // nc keeps rcc complete.
            WriteEmptyNewCell(runtime, reference);
        }
    }

    /// <summary>
    /// table-cell or covered-table-cell in the ApplyNewCellTemplates mode: the cell that covers targetColumn writes the
    /// nc element of the reference with its value; an earlier one hands the walk to the next cell
    /// with colNumber moved on by its number-columns-repeated.
    /// </summary>
    private static void WriteNewCellAtColumn(XmlQueryRuntime runtime, XPathNavigator cell, IList<XPathItem> colNumber, IList<XPathItem> rowNumber, IList<XPathItem> targetColumn, IList<XPathItem> targetRow, IList<XPathItem> reference) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator nextCells = default(ContentIterator);
        XPathNavigator repeat = null;
        double first = XsltConvert.ToDouble(XsltConvert.ToString(colNumber));
        double target = XsltConvert.ToDouble(XsltConvert.ToString(targetColumn));
        repeat = SyncToNavigator(repeat, cell);
        // A repeated cell covers several columns; without the attribute it covers one.
        double columnsRepeated = repeat.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeat.Value) : 1;
        // A cell at column 1 repeated 3 times covers columns 1 to 3. Target 4 is not below 4, so
        // the walk goes to the next cell with colNumber 4, where 4 < 5 writes nc.
        if (target < first + columnsRepeated) {
            output.WriteStartElement("", "nc", SpreadsheetMainNamespace);
            output.WriteStartAttributeUnchecked("r");
            // The reference comes from WriteRevisionLog's change address, not from this walk.
            output.WriteStringUnchecked(XsltConvert.ToString(reference));
            output.WriteEndAttributeUnchecked();
            // Every column a repeated cell covers gets that cell's value.
            WriteRevisionCellValue(runtime, cell);
            output.WriteEndElement();
            return;
        }
        FollowingSiblingIterator siblings = default(FollowingSiblingIterator);
        // Non-cell elements among the siblings are skipped; the first cell or covered cell takes
        // over the walk.
        siblings.Create(cell, runtime.GetTypeFilter(XPathNodeType.Element));
        while (siblings.MoveNext()) {
            if (runtime.IsQNameEqual(siblings.Current, 33, 10) || runtime.IsQNameEqual(siblings.Current, 189, 10)) {
                ApplyNewCellTemplates(runtime, siblings.Current, runtime.TextRtfConstruction(XsltConvert.ToString(first + columnsRepeated), RevisionsStylesheetUri), rowNumber, targetColumn, targetRow, reference);
                return;
            }
        }
        // No cell is left in the row, so the target column lies past the row's last cell.
        WriteEmptyNewCell(runtime, reference);
    }

    /// <summary>rcc requires nc: an empty one for a cell past the last cell or row that the table writes.</summary>
    private static void WriteEmptyNewCell(XmlQueryRuntime runtime, IList<XPathItem> reference) {
        XmlQueryOutput output = runtime.Output;
        // Only the r attribute, with no value child, marks the new content as empty.
        output.WriteStartElement("", "nc", SpreadsheetMainNamespace);
        output.WriteStartAttributeUnchecked("r");
        output.WriteStringUnchecked(XsltConvert.ToString(reference));
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    /// <summary>
    /// The no-parameter dispatcher of the ApplyNewCellTemplates mode (its built-in rule): cells and covered cells to WriteNewCellAtColumn,
    /// rows to WriteNewCellAtRow, each parameter its default ""; other nodes walk their children, text is copied.
    /// </summary>
    private static void ApplyNewCellTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator current) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator children = default(ContentIterator);
        // Every parameter is passed as "", which reads as NaN wherever the walk converts it to a
        // number.
        if ((current.NodeType == XPathNodeType.Element) && (runtime.IsQNameEqual(current, 33, 10) || runtime.IsQNameEqual(current, 189, 10))) {
            WriteNewCellAtColumn(runtime, current, ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""));
        }
        else if ((current.NodeType == XPathNodeType.Element) && runtime.IsQNameEqual(current, 15, 10)) {
            WriteNewCellAtRow(runtime, current, ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""));
        }
        else if (((1 << ((int)(current.NodeType))) & 508) == 0) {
            children.Create(current);
            while (children.MoveNext()) {
                ApplyNewCellTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << ((int)(current.NodeType))) & 395) == 0) {
            output.WriteString(current.Value);
        }
    }

    /// <summary>
    /// The value of a cell (table-cell or table:change-track-table-cell) inside nc or oc: a number,
    /// percentage or currency as v, a date or time as its serial, a boolean as t="b", any other text
    /// as an inline string; nothing for an empty cell.
    /// </summary>
    private static void WriteRevisionCellValue(XmlQueryRuntime runtime, XPathNavigator cell) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator paragraphs = default(ElementContentIterator);
        XPathNavigator attribute = null;
        // GetValueType chooses the branch. Any type not listed below, including none, is treated
        // as text.
        string valueType = GetValueType(runtime, cell);
        string value = null;
        attribute = SyncToNavigator(attribute, cell);
        if (string.Equals(valueType, "float") || string.Equals(valueType, "percentage") || string.Equals(valueType, "currency")) {
            // Number, percentage and currency values are copied as written; a missing value
            // attribute leaves v out.
            value = attribute.MoveToAttribute(runtime.GetAtomizedName(70), runtime.GetAtomizedName(1)) ? attribute.Value : null;
        }
        else if (string.Equals(valueType, "date")) {
            // Dates and times become serial numbers through DateSerial and TimeSerial; a missing
            // attribute leaves v out.
            value = attribute.MoveToAttribute(runtime.GetAtomizedName(74), runtime.GetAtomizedName(1)) ? DateSerial(attribute.Value) : null;
        }
        else if (string.Equals(valueType, "time")) {
            value = attribute.MoveToAttribute(runtime.GetAtomizedName(75), runtime.GetAtomizedName(1)) ? TimeSerial(attribute.Value) : null;
        }
        else if (string.Equals(valueType, "boolean")) {
            // t is an attribute of the enclosing oc or nc, so it must come before any child
            // element. Callers call this right after writing r.
            output.WriteStartAttributeUnchecked("t");
            output.WriteStringUnchecked("b");
            output.WriteEndAttributeUnchecked();
            // Any value other than true, including a missing attribute, becomes 0, so a boolean
            // cell always gets a v.
            value = attribute.MoveToAttribute(runtime.GetAtomizedName(342), runtime.GetAtomizedName(1)) && string.Equals(attribute.Value, "true") ? "1" : "0";
        }
        else {
            string text = null;
            paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            while (paragraphs.MoveNext()) {
                // Paragraphs are joined with a newline: paragraphs "a" and "b" give "a\nb".
                text = text == null ? paragraphs.Current.Value : string.Concat(text, "\n", paragraphs.Current.Value);
            }
            // A cell with no paragraph gets no value at all, while an empty paragraph still gives
            // an empty inline string.
            if (text != null) {
                output.WriteStartAttributeUnchecked("t");
                output.WriteStringUnchecked("inlineStr");
                output.WriteEndAttributeUnchecked();
                output.WriteStartElement("", "is", SpreadsheetMainNamespace);
                output.WriteStartElement("", "t", SpreadsheetMainNamespace);
                output.WriteString(text);
                output.WriteEndElement();
                output.WriteEndElement();
            }
        }
        if (value != null) {
            output.WriteStartElement("", "v", SpreadsheetMainNamespace);
            output.WriteString(value);
            output.WriteEndElement();
        }
    }

    /// <summary>content.xml's table:tracked-changes, or null when it holds no change.</summary>
    private static XPathNavigator TrackedChanges(XmlQueryRuntime runtime, string stylesheetUri) {
        // Read anew on every call, so the parts, the overrides and the workbook relationship each
        // check for themselves whether changes exist and agree on it.
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", stylesheetUri);
        if (content == null) {
            return null;
        }
        ElementContentIterator documents = default(ElementContentIterator);
        // Walks the document, body and spreadsheet children down to the tracked-changes element,
        // taking only the first one under each spreadsheet.
        documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            ElementContentIterator bodies = default(ElementContentIterator);
            bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                ElementContentIterator spreadsheets = default(ElementContentIterator);
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    ElementContentIterator changes = default(ElementContentIterator);
                    changes.Create(spreadsheets.Current, runtime.GetAtomizedName(354), runtime.GetAtomizedName(10));
                    // LibreOffice keeps an empty table:tracked-changes while changes are recorded: no parts for it.
                    if (changes.MoveNext()) {
                        ContentIterator children = default(ContentIterator);
                        children.Create(changes.Current);
                        while (children.MoveNext()) {
                            // One tracked-change element is enough; other children such as
                            // whitespace text do not count.
                            if (IsTrackedChange(runtime, children.Current)) {
                                // Cloned so the returned navigator does not move along with the
                                // iterator.
                                return changes.Current.Clone();
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The four element kinds that get a revision: the cell change written as rcc, the movement
    /// written as rm, and the two that WriteRevisionLog maps to insert and delete.
    /// </summary>
    private static bool IsTrackedChange(XmlQueryRuntime runtime, XPathNavigator node) {
        return node.NodeType == XPathNodeType.Element && (runtime.IsQNameEqual(node, 13, 10) || runtime.IsQNameEqual(node, 396, 10) || runtime.IsQNameEqual(node, 397, 10) || runtime.IsQNameEqual(node, 398, 10));
    }

    /// <summary>The place of a change among the changes of table:tracked-changes, from 1: its revision id.</summary>
    private static double RevisionNumber(XmlQueryRuntime runtime, XPathNavigator change) {
        double number = 1;
        PrecedingSiblingIterator earlier = default(PrecedingSiblingIterator);
        earlier.Create(change, runtime.GetTypeFilter(XPathNodeType.Element));
        while (earlier.MoveNext()) {
            // Only tracked-change elements are counted, matching the count in WriteRevisionParts.
            // With siblings change, other element, change, the last change gets 2.
            if (IsTrackedChange(runtime, earlier.Current)) {
                number++;
            }
        }
        return number;
    }

    /// <summary>The GUID of revision n: {00000000-0000-0000-0000-nnnnnnnnnnnn}.</summary>
    private static string RevisionGuid(double number) {
        // Pads to twelve digits by taking the last twelve characters of twelve zeros followed by
        // the number. For 5, "0000000000005" read from position 2 gives 000000000005; longer
        // numbers keep only their last twelve digits.
        return string.Concat("{00000000-0000-0000-0000-", XsltFunctions.Substring(string.Concat("000000000000", XsltConvert.ToString(number)), XsltConvert.ToString(number).Length + 1, 12), "}");
    }

    /// <summary>
    /// The parts of the recorded changes (called by WriteArchive inside the archive when content.xml has
    /// table:tracked-changes): xl/revisions/revisionHeaders.xml with a header per change (ApplyRevisionHeaderTemplates, WriteRevisionHeader),
    /// its relationships (WriteRevisionHeadersRelationshipsEntry), and a revisionLog part per change (ApplyRevisionLogTemplates, WriteRevisionLog).
    /// </summary>
    private static void WriteRevisionParts(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator trackedChanges = TrackedChanges(runtime, RevisionsStylesheetUri);
        if (trackedChanges == null) {
            return;
        }
        ContentIterator changes = default(ContentIterator);
        // Counts tracked-change children only, by the same rule RevisionNumber uses.
        double count = 0;
        changes.Create(trackedChanges);
        while (changes.MoveNext()) {
            if (IsTrackedChange(runtime, changes.Current)) {
                count++;
            }
        }
        // The entry element names the archive path that the zip post-processing writes its content
        // to.
        output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStringUnchecked("xl/revisions/revisionHeaders.xml");
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("", "headers", SpreadsheetMainNamespace);
        output.WriteNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        output.WriteStartAttributeUnchecked("guid");
        // The headers GUID equals the last change's header GUID, because that change's revision
        // number is the count. With 3 changes it ends in 000000000003 and revisionId is 4, one
        // past the last id.
        output.WriteStringUnchecked(RevisionGuid(count));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("diskRevisions");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("revisionId");
        output.WriteStringUnchecked(XsltConvert.ToString(count + 1));
        output.WriteEndAttributeUnchecked();
        // The table count is wrapped once as a text fragment and shared by every header.
        XPathNavigator sheets = runtime.TextRtfConstruction(XsltConvert.ToString(TableCount(runtime)), RevisionsStylesheetUri);
        changes.Create(trackedChanges);
        while (changes.MoveNext()) {
            // Every child node is handed to the header mode, including nodes that are not changes.
            ApplyRevisionHeaderTemplates(runtime, changes.Current, sheets);
        }
        output.WriteEndElement();
        // Closes headers and then the entry before the other parts start, so each pzip entry holds
        // one part.
        output.WriteEndElement();
        WriteRevisionHeadersRelationshipsEntry(runtime);
        // The log mode receives the tracked-changes element itself, not each change.
        ApplyRevisionLogTemplates(runtime, trackedChanges);
    }

    /// <summary>
    /// The [Content_Types].xml overrides of the revision parts: the headers and one log per change.
    /// </summary>
    private static void WriteRevisionOverrides(XmlQueryRuntime runtime) {
        XPathNavigator trackedChanges = TrackedChanges(runtime, RevisionsStylesheetUri);
        if (trackedChanges == null) {
            return;
        }
        WriteOverride(runtime, "/xl/revisions/revisionHeaders.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionHeaders+xml");
        ContentIterator changes = default(ContentIterator);
        changes.Create(trackedChanges);
        while (changes.MoveNext()) {
            if (IsTrackedChange(runtime, changes.Current)) {
                // Same name as the part target in WriteRevisionLog, because generate-id gives the
                // same string for the same node within one run.
                WriteOverride(runtime, string.Concat("/xl/revisions/revisionLog", runtime.GenerateId(changes.Current), ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionLog+xml");
            }
        }
    }

    /// <summary>The workbook's relationship to the revision headers, when content.xml records changes.</summary>
    private static void WriteRevisionHeadersRelationship(XmlQueryRuntime runtime) {
        if (TrackedChanges(runtime, RevisionsStylesheetUri) != null) {
            // The target is relative to the workbook part, and this relationship uses the same
            // TrackedChanges check as the headers part it points to.
            WriteRelationship(runtime, "rIdRevisionHeaders", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionHeaders", "revisions/revisionHeaders.xml");
        }
    }

    /// <summary>
    /// Body of xl/revisions/_rels/revisionHeaders.xml.rels: the ApplyRevisionLogRelationshipTemplates mode on the first node of
    /// table:tracked-changes; WriteRevisionLogRelationship writes its revisionLog relationship and goes on to the next change.
    /// </summary>
    private static void WriteRevisionLogRelationships(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator changes = default(ContentIterator);
        output.WriteStartElement("", "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        // With no changes the Relationships element is still written, but empty.
        XPathNavigator trackedChanges = TrackedChanges(runtime, RelationshipsStylesheetUri);
        if (trackedChanges != null) {
            changes.Create(trackedChanges);
            if (changes.MoveNext()) {
                ApplyRevisionLogRelationshipTemplates(runtime, changes.Current);
            }
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// A tracked change in the ApplyRevisionHeaderTemplates/ApplyRevisionHeaderTemplatesWithoutParameters mode: its header in revisionHeaders.xml — GUID by its revision
    /// number, date and author from office:change-info, r:id = generate-id() as WriteRevisionLogRelationship gives its
    /// relationship — with the sheet-id map of the sheets (one per table; sheets is their count).
    /// </summary>
    private static void WriteRevisionHeader(XmlQueryRuntime runtime, XPathNavigator change, IList<XPathItem> sheets) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator changeInfo = default(ElementContentIterator);
        ElementContentIterator items = default(ElementContentIterator);
        // sheets arrives as a text fragment holding the table count and is read back here as a
        // number.
        double sheetCount = XsltConvert.ToDouble(XsltConvert.ToString(sheets));
        string date = "";
        string creator = "";
        changeInfo.Create(change, runtime.GetAtomizedName(339), runtime.GetAtomizedName(1));
        // Without change-info, the date and user name are written as empty attributes.
        if (changeInfo.MoveNext()) {
            items.Create(changeInfo.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(364));
            date = items.MoveNext() ? items.Current.Value : "";
            items.Create(changeInfo.Current, runtime.GetAtomizedName(371), runtime.GetAtomizedName(364));
            creator = items.MoveNext() ? items.Current.Value : "";
        }
        output.WriteStartElement("", "header", SpreadsheetMainNamespace);
        output.WriteStartAttributeUnchecked("guid");
        // Computed per change from its preceding siblings, so it matches the rId in the same
        // change's log.
        output.WriteStringUnchecked(RevisionGuid(RevisionNumber(runtime, change)));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("dateTime");
        output.WriteStringUnchecked(date);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("maxSheetId");
        // maxSheetId is one past the count: 2 tables give maxSheetId 3 and sheetId entries 1 and
        // 2.
        output.WriteStringUnchecked(XsltConvert.ToString(sheetCount + 1));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("userName");
        output.WriteStringUnchecked(creator);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        output.WriteStringUnchecked(runtime.GenerateId(change));
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("", "sheetIdMap", SpreadsheetMainNamespace);
        output.WriteStartAttributeUnchecked("count");
        output.WriteStringUnchecked(XsltConvert.ToString(sheetCount));
        output.WriteEndAttributeUnchecked();
        // Sheet ids simply run from 1 to count, the same numbering WriteRevisionLog gets by adding
        // one to a 0-based table index.
        for (double sheet = 1; sheet <= sheetCount; sheet++) {
            output.WriteStartElement("", "sheetId", SpreadsheetMainNamespace);
            output.WriteStartAttributeUnchecked("val");
            output.WriteStringUnchecked(XsltConvert.ToString(sheet));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>An attribute of a change element (table namespace) as a number, or def when it is absent.</summary>
    private static double ChangeNumber(XmlQueryRuntime runtime, XPathNavigator element, int name, double def) {
        // Cloned so the caller's navigator stays on the element. A value that is present but not
        // numeric comes back as NaN.
        XPathNavigator attribute = element.Clone();
        return attribute.MoveToAttribute(runtime.GetAtomizedName(name), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(attribute.Value) : def;
    }

    /// <summary>The column letters of a 0-based column number (ColumnLettersFromIndex).</summary>
    private static string RevisionColumnLetters(XmlQueryRuntime runtime, double column) {
        XmlQueryOutput output = runtime.Output;
        // ColumnLettersFromIndex writes to the current output, so it runs in a result-tree
        // fragment whose string value is returned; EndRtfConstruction restores the outer output.
        runtime.StartRtfConstruction(RevisionsStylesheetUri, out output);
        ColumnLettersFromIndex(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(column, 2, runtime)));
        return runtime.EndRtfConstruction(out output).Value;
    }

    /// <summary>"A1:B2" of a table:source-range-address or table:target-range-address (0-based columns and rows).</summary>
    private static string RangeAddress(XmlQueryRuntime runtime, XPathNavigator address) {
        // The end column and row default to the start ones, so an address without them gives a
        // one-cell range. With row 2, both halves end in 3.
        double column = ChangeNumber(runtime, address, 337, 0);
        double row = ChangeNumber(runtime, address, 338, 0);
        return string.Concat(RevisionColumnLetters(runtime, column), XsltConvert.ToString(row + 1), ":",
            RevisionColumnLetters(runtime, ChangeNumber(runtime, address, 347, column)), XsltConvert.ToString(ChangeNumber(runtime, address, 348, row) + 1));
    }

    /// <summary>
    /// A tracked change in the ApplyRevisionLogTemplates mode: its part xl/revisions/revisionLog{generate-id()}.xml (the
    /// Target of WriteRevisionLogRelationship) with its revision: a cell-content-change as rcc with the old value (oc, from
    /// table:previous) and the new one (nc, from the cell of the table through ApplyNewCellTemplates); a row or column
    /// insertion or deletion as rrc; a movement as rm.
    /// </summary>
    private static void WriteRevisionLog(XmlQueryRuntime runtime, XPathNavigator change) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator children = default(ElementContentIterator);
        ElementContentIterator cells = default(ElementContentIterator);
        // Uses the same number as the GUID of this change's header.
        double number = RevisionNumber(runtime, change);
        output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // This path must equal the override name in WriteRevisionOverrides and the target of the
        // change's relationship.
        output.WriteStringUnchecked(string.Concat("xl/revisions/revisionLog", runtime.GenerateId(change), ".xml"));
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("", "revisions", SpreadsheetMainNamespace);
        output.WriteNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        // Branches on the change kind; each branch writes at most one revision element inside
        // revisions.
        if (runtime.IsQNameEqual(change, 13, 10)) {
            children.Create(change, runtime.GetAtomizedName(336), runtime.GetAtomizedName(10));
            if (children.MoveNext()) {
                XPathNavigator address = children.Current.Clone();
                double column = ChangeNumber(runtime, address, 337, 0);
                double row = ChangeNumber(runtime, address, 338, 0);
                // The table attribute is a 0-based sheet index; a missing attribute means the
                // first sheet.
                double table = ChangeNumber(runtime, address, 11, 0);
                // Row 4 in the address gives a reference ending in 5, because rows are 0-based
                // there.
                string reference = string.Concat(RevisionColumnLetters(runtime, column), XsltConvert.ToString(row + 1));
                output.WriteStartElement("", "rcc", SpreadsheetMainNamespace);
                output.WriteStartAttributeUnchecked("rId");
                output.WriteStringUnchecked(XsltConvert.ToString(number));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("sId");
                output.WriteStringUnchecked(XsltConvert.ToString(table + 1));
                output.WriteEndAttributeUnchecked();
                // The old value comes from the first cell of the previous child. A missing
                // previous, or a cell HasCellContent rejects, leaves oc out.
                children.Create(change, runtime.GetAtomizedName(340), runtime.GetAtomizedName(10));
                if (children.MoveNext()) {
                    cells.Create(children.Current, runtime.GetAtomizedName(341), runtime.GetAtomizedName(10));
                    if (cells.MoveNext() && HasCellContent(runtime, cells.Current)) {
                        output.WriteStartElement("", "oc", SpreadsheetMainNamespace);
                        output.WriteStartAttributeUnchecked("r");
                        output.WriteStringUnchecked(reference);
                        output.WriteEndAttributeUnchecked();
                        WriteRevisionCellValue(runtime, cells.Current);
                        output.WriteEndElement();
                    }
                }
                // The new value: the cell at the address in the table that the address names.
                XPathNavigator spreadsheet = change.Clone();
                // Two steps up from the change reach the spreadsheet element on which
                // TrackedChanges found the change list.
                spreadsheet.MoveToParent();
                spreadsheet.MoveToParent();
                ElementContentIterator tables = default(ElementContentIterator);
                tables.Create(spreadsheet, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                // Tables are counted from 0 to find the one the address names. An index past the
                // last table writes no nc.
                for (double position = 0; tables.MoveNext(); position++) {
                    if (position == table) {
                        DescendantIterator rows = default(DescendantIterator);
                        // The first row at any depth below the table starts the walk.
                        rows.Create(tables.Current, runtime.GetNameFilter(5), false);
                        if (rows.MoveNext()) {
                            // The row number starts at 1 and the targets are 1-based, so address
                            // column 2, row 4 looks for column 3 in sheet row 5.
                            ApplyNewCellTemplates(runtime, rows.Current, runtime.TextRtfConstruction("", RevisionsStylesheetUri), ToItemSequence(runtime, "1"), ToItemSequence(runtime, XsltConvert.ToString(column + 1)),
                                ToItemSequence(runtime, XsltConvert.ToString(row + 1)), ToItemSequence(runtime, reference));
                        }
                        break;
                    }
                }
                output.WriteEndElement();
            }
        }
        else if (runtime.IsQNameEqual(change, 397, 10)) {
            // A movement needs both its source and target addresses; without either, revisions is
            // left empty.
            children.Create(change, runtime.GetAtomizedName(346), runtime.GetAtomizedName(10));
            if (children.MoveNext()) {
                XPathNavigator source = children.Current.Clone();
                children.Create(change, runtime.GetAtomizedName(61), runtime.GetAtomizedName(10));
                if (children.MoveNext()) {
                    output.WriteStartElement("", "rm", SpreadsheetMainNamespace);
                    output.WriteStartAttributeUnchecked("rId");
                    output.WriteStringUnchecked(XsltConvert.ToString(number));
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("sheetId");
                    // sheetId comes from the target address and sourceSheetId from the source,
                    // each as its 0-based index plus one.
                    output.WriteStringUnchecked(XsltConvert.ToString(ChangeNumber(runtime, children.Current, 11, 0) + 1));
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("source");
                    output.WriteStringUnchecked(RangeAddress(runtime, source));
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("destination");
                    output.WriteStringUnchecked(RangeAddress(runtime, children.Current));
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("sourceSheetId");
                    output.WriteStringUnchecked(XsltConvert.ToString(ChangeNumber(runtime, source, 11, 0) + 1));
                    output.WriteEndAttributeUnchecked();
                    output.WriteEndElement();
                }
            }
        }
        else {
            // table:insertion or table:deletion of rows or columns (table:type); tables are not mapped.
            XPathNavigator type = change.Clone();
            string kind = type.MoveToAttribute(runtime.GetAtomizedName(343), runtime.GetAtomizedName(10)) ? type.Value : "";
            double position = ChangeNumber(runtime, change, 344, 0);
            // last is the final row or column touched: position 4 with count 2 gives 5, and a
            // missing count means one.
            double last = position + ChangeNumber(runtime, change, 345, 1) - 1;
            string action = runtime.IsQNameEqual(change, 398, 10) ? "insert" : "delete";
            // Any other type value writes nothing, which leaves revisions empty.
            if (string.Equals(kind, "row") || string.Equals(kind, "column")) {
                output.WriteStartElement("", "rrc", SpreadsheetMainNamespace);
                output.WriteStartAttributeUnchecked("rId");
                output.WriteStringUnchecked(XsltConvert.ToString(number));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("sId");
                output.WriteStringUnchecked(XsltConvert.ToString(ChangeNumber(runtime, change, 11, 0) + 1));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("ref");
                if (string.Equals(kind, "row")) {
                    // Rows span every column up to XFD, the last SpreadsheetML column. Position 4
                    // with count 2 gives A5:XFD6.
                    output.WriteStringUnchecked(string.Concat("A", XsltConvert.ToString(position + 1), ":XFD", XsltConvert.ToString(last + 1)));
                }
                else {
                    // Columns span every row from 1 down to 1048576, the last SpreadsheetML row.
                    output.WriteStringUnchecked(string.Concat(RevisionColumnLetters(runtime, position), "1:", RevisionColumnLetters(runtime, last), "1048576"));
                }
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("action");
                // Joins the action and the kind, giving insertRow, deleteRow, insertCol or
                // deleteCol.
                output.WriteStringUnchecked(string.Concat(action, string.Equals(kind, "row") ? "Row" : "Col"));
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
            }
        }
        // Closes revisions and the entry in every branch, even when no revision element was
        // written.
        output.WriteEndElement();
        output.WriteEndElement();
    }
}
