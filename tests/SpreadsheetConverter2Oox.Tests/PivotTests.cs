/*
 * Checks how a data pilot table in an .ods becomes a pivot table in the .xlsx: the pivot table
 * part on its sheet, the pivot cache definition and records it links to, the workbook's
 * pivotCaches entry and the content types. ConvertPivot builds a Data sheet with a header and four
 * region/amount rows, plus a Report sheet holding the pilot table. Each test can swap the header
 * cell, the source range or the table attributes, or append rows. The last test checks that a cell
 * linked to another file's range becomes a query table with a defined name and a web connection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class PivotTests
{
    /// <summary>
    /// Namespace of the package .rels parts. R below qualifies the r:id attributes inside
    /// workbook.xml.
    /// </summary>
    static readonly XNamespace Relationships = "http://schemas.openxmlformats.org/package/2006/relationships";
    static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

    static string Text(string text) => "<table:table-cell office:value-type='string'><text:p>" + text + "</text:p></table:table-cell>";

    /// <summary>
    /// The value goes into both the attribute and the paragraph text through double's default
    /// formatting. The tests pass only whole numbers, so no decimal separator appears.
    /// </summary>
    static string Number(double value) => "<table:table-cell office:value-type='float' office:value='" + value + "'><text:p>" + value + "</text:p></table:table-cell>";

    static string Row(params string[] cells) => "<table:table-row>" + string.Concat(cells) + "</table:table-row>";

    /// <summary>A Data sheet of regions and amounts (header first) and a Report sheet with a data pilot table over it.</summary>
    static Dictionary<string, string> ConvertPivot(string header = "<table:table-cell office:value-type='string'><text:p>amount</text:p></table:table-cell>",
        string source = "Data.A1:Data.B5", string pivotAttributes = "", string dataRows = "") =>
        Ods.Convert(Ods.Content("<table:table table:name='Data'>" + Row(Text("region"), header) + Row(Text("East"), Number(10)) +
            Row(Text("West"), Number(20)) + Row(Text("East"), Number(5)) + Row(Text("North"), Number(7)) + dataRows + "</table:table>" +
            "<table:table table:name='Report'>" + Row("<table:table-cell/>") + "</table:table>" +
            "<table:data-pilot-tables><table:data-pilot-table table:name='DataPilot1' table:target-range-address='Report.A1:Report.B7'" + pivotAttributes + ">" +
            "<table:source-cell-range table:cell-range-address='" + source + "'/>" +
            "<table:data-pilot-field table:source-field-name='region' table:orientation='row' table:function='auto'/>" +
            "<table:data-pilot-field table:source-field-name='amount' table:orientation='data' table:function='sum'/>" +
            "<table:data-pilot-field table:source-field-name='' table:is-data-layout-field='true' table:orientation='column' table:function='auto'/>" +
            "</table:data-pilot-table></table:data-pilot-tables>"));

    [Fact]
    public void DataPilotTableGetsPivotTableCacheRecordsAndTheirRelationships()
    {
        // Default arguments: header amount, source Data.A1:Data.B5, no extra attributes and no
        // extra rows.
        var xlsx = ConvertPivot();

        // Report is the second table, so its sheet2 relationships must hold exactly one entry, the
        // pivot table.
        var sheetRelationship = xlsx.Xml("xl/worksheets/_rels/sheet2.xml.rels").Root.Elements(Relationships + "Relationship").Single();
        Assert.Equal("../pivotTables/pivotTable2_1.xml", (string)sheetRelationship.Attribute("Target"));
        var pivot = xlsx.Xml("xl/pivotTables/pivotTable2_1.xml").Root;
        Assert.Equal("DataPilot1", (string)pivot.Attribute("name"));
        // The target range Report.A1:Report.B7 minus the two rows above the table gives A3:B7.
        Assert.Equal("A3:B7", (string)pivot.Element(Ods.Main + "location").Attribute("ref"));
        // Field order follows the source columns. region is on the row axis, and amount, used only
        // as a data field, has no axis.
        Assert.Equal(new[] { "axisRow", null }, pivot.Descendants(Ods.Main + "pivotField").Select(f => (string)f.Attribute("axis")));
        Assert.Equal(4, pivot.Descendants(Ods.Main + "pivotField").First().Descendants(Ods.Main + "item").Count());
        // x=0 points at region, the first field. The data layout field in column orientation
        // produces no colFields.
        Assert.Equal("0", (string)pivot.Element(Ods.Main + "rowFields").Element(Ods.Main + "field").Attribute("x"));
        Assert.Null(pivot.Element(Ods.Main + "colFields"));
        var dataField = pivot.Element(Ods.Main + "dataFields").Element(Ods.Main + "dataField");
        // fld 1 is amount, and the ODF function sum keeps the name sum.
        Assert.Equal("1 sum", (string)dataField.Attribute("fld") + " " + (string)dataField.Attribute("subtotal"));
        Assert.Equal("../pivotCache/pivotCacheDefinition1.xml", (string)xlsx.Xml("xl/pivotTables/_rels/pivotTable2_1.xml.rels").Root.Element(Relationships + "Relationship").Attribute("Target"));

        var cache = xlsx.Xml("xl/pivotCache/pivotCacheDefinition1.xml").Root;
        var source = cache.Descendants(Ods.Main + "worksheetSource").Single();
        // The ODF range Data.A1:Data.B5 is split into the sheet name and a ref without sheet
        // prefixes.
        Assert.Equal("Data A1:B5", (string)source.Attribute("sheet") + " " + (string)source.Attribute("ref"));
        Assert.Equal(new[] { "region", "amount" }, cache.Descendants(Ods.Main + "cacheField").Select(f => (string)f.Attribute("name")));
        // The shared items of region come out sorted, so the indexes are East=0, North=1, West=2.
        Assert.Equal(new[] { "East", "North", "West" }, cache.Descendants(Ods.Main + "cacheField").First().Descendants(Ods.Main + "s").Select(s => (string)s.Attribute("v")));
        Assert.Equal("pivotCacheRecords1.xml", (string)xlsx.Xml("xl/pivotCache/_rels/pivotCacheDefinition1.xml.rels").Root.Element(Relationships + "Relationship").Attribute("Target"));
        var records = xlsx.Xml("xl/pivotCache/pivotCacheRecords1.xml").Root.Elements(Ods.Main + "r");
        // Each record holds one index per field. The rows East 10, West 20, East 5, North 7 map to
        // region indexes 0, 2, 0, 1. With the amounts ordered 5, 7, 10, 20 they map to amount
        // indexes 2, 3, 0, 1, which gives 0 2, 2 3, 0 0 and 1 1.
        Assert.Equal(new[] { "0 2", "2 3", "0 0", "1 1" }, records.Select(r => string.Join(" ", r.Elements(Ods.Main + "x").Select(x => (string)x.Attribute("v")))));

        var pivotCache = xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "pivotCaches").Element(Ods.Main + "pivotCache");
        // The workbook's pivotCache r:id must resolve through workbook.xml.rels to the cache
        // definition.
        var workbookRelationship = xlsx.Xml("xl/_rels/workbook.xml.rels").Root.Elements(Relationships + "Relationship").Single(r => (string)r.Attribute("Id") == (string)pivotCache.Attribute(R + "id"));
        Assert.Equal("pivotCache/pivotCacheDefinition1.xml", (string)workbookRelationship.Attribute("Target"));
        Assert.Contains("/xl/pivotCache/pivotCacheRecords1.xml", xlsx["[Content_Types].xml"]);
        Assert.Contains("/xl/pivotTables/pivotTable2_1.xml", xlsx["[Content_Types].xml"]);
    }

    [Theory]
    // A header cell in the range without text leaves the data pilot table out (PivotSourceHeaderCellCheck); one beyond the range does not.
    [InlineData("<table:table-cell/>", "Data.A1:Data.B5", null)]
    [InlineData("<table:table-cell office:value-type='string'><text:p>amount</text:p></table:table-cell><table:table-cell/>", "Data.A1:Data.B5", "A1:B5")]
    // A range past the last used row of the source table is cut to it (PivotSourceLastUsedRow), also over a long empty run.
    [InlineData("<table:table-cell office:value-type='string'><text:p>amount</text:p></table:table-cell>", "Data.A1:Data.B65536", "A1:B5")]
    public void SourceRangeRules(string header, string source, string expectedRef)
    {
        // Every case appends a run of empty rows, each repeating empty cells across many columns,
        // after the four data rows. The converter therefore has to find the last used row past
        // repeated empties.
        var xlsx = ConvertPivot(header, source, dataRows: "<table:table-row table:number-rows-repeated='1048570'><table:table-cell table:number-columns-repeated='1024'/></table:table-row>");

        if (expectedRef == null)
        {
            // With the pilot table dropped, no xl/pivot part, no pivotCaches element and no sheet
            // relationship may remain.
            Assert.DoesNotContain(xlsx.Keys, k => k.StartsWith("xl/pivot"));
            Assert.Null(xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "pivotCaches"));
            Assert.Empty(xlsx.Xml("xl/worksheets/_rels/sheet2.xml.rels").Root.Elements());
            return;
        }
        // Only the ref is compared. In the second case the extra empty cell in column C lies
        // outside A1:B5 and leaves the range unchanged.
        Assert.Equal(expectedRef, (string)xlsx.Xml("xl/pivotCache/pivotCacheDefinition1.xml").Root.Descendants(Ods.Main + "worksheetSource").Single().Attribute("ref"));
    }

    [Theory]
    // The target range holds the filter button row and an empty row above the table unless the button is not shown.
    [InlineData("", "A3:B7")]
    [InlineData(" table:show-filter-button='false'", "A1:B7")]
    public void LocationLeavesOutTheFilterButtonRows(string pivotAttributes, string expectedRef)
    {
        var xlsx = ConvertPivot(pivotAttributes: pivotAttributes);

        Assert.Equal(expectedRef, (string)xlsx.Xml("xl/pivotTables/pivotTable2_1.xml").Root.Element(Ods.Main + "location").Attribute("ref"));
    }

    [Theory]
    // A relative link counts from inside the .ods package, the connection's url from the .xlsx's folder.
    [InlineData("file:///tmp/other.ods", "file:///tmp/other.ods")]
    [InlineData("../other.ods", "other.ods")]
    public void LinkedCellRangeGetsQueryTableNamedAsItsDefinedNameOnItsOwnSheetOnlyAndItsConnection(string href, string expectedUrl)
    {
        // The linked cell spans two columns and three rows from its own position, and table:name
        // gives the source range's name in the linked file.
        string linked = "<table:table-cell office:value-type='float' office:value='1'><table:cell-range-source table:name='Sheet1' xlink:type='simple' " +
            "xlink:href='" + href + "' table:filter-name='calc8' table:last-column-spanned='2' table:last-row-spanned='3'/><text:p>1</text:p></table:table-cell>";
        // In Second the linked cell follows an empty cell in the second row, so it sits at B2 and
        // its span reaches C4.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='First'>" + Row(Text("a")) + "</table:table>" +
            "<table:table table:name='Second'>" + Row(Text("x")) + Row("<table:table-cell/>", linked) + "</table:table>"));

        var queryTable = xlsx.Xml("xl/queryTables/queryTable1.xml").Root;
        var definedName = xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "definedNames").Element(Ods.Main + "definedName");
        // The query table is found through the defined name that shares its name.
        Assert.Equal((string)definedName.Attribute("name"), (string)queryTable.Attribute("name"));
        // localSheetId 1 is Second, counted from zero, and B2 spanning two columns and three rows
        // gives $B$2:$C$4.
        Assert.Equal("1 'Second'!$B$2:$C$4", (string)definedName.Attribute("localSheetId") + " " + definedName.Value);
        Assert.Equal("../queryTables/queryTable1.xml", (string)xlsx.Xml("xl/worksheets/_rels/sheet2.xml.rels").Root.Element(Relationships + "Relationship").Attribute("Target"));
        // First holds no link, so its relationships part is present but empty.
        Assert.Empty(xlsx.Xml("xl/worksheets/_rels/sheet1.xml.rels").Root.Elements());
        Assert.Contains("/xl/queryTables/queryTable1.xml", xlsx["[Content_Types].xml"]);
        var connection = xlsx.Xml("xl/connections.xml").Root.Elements(Ods.Main + "connection").Single();
        // The single connection has id 1, takes the query table's name and carries the link in
        // webPr's url. From inside in.ods, ../ climbs to the folder that also holds out.xlsx, so
        // ../other.ods becomes other.ods.
        Assert.Equal("1 " + (string)queryTable.Attribute("name") + " " + expectedUrl, (string)connection.Attribute("id") + " " + (string)connection.Attribute("name") + " " +
            (string)connection.Element(Ods.Main + "webPr").Attribute("url"));
        Assert.Contains("Target=\"connections.xml\"", xlsx["xl/_rels/workbook.xml.rels"]);
        Assert.Contains("\"/xl/connections.xml\"", xlsx["[Content_Types].xml"]);
    }
}
