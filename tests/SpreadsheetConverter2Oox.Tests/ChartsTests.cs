/*
 * Packs a sheet holding a draw:frame that points at an embedded chart object into a two-part ODS
 * input, converts it, and checks the drawing, chart and relationship parts written for it. Frame's
 * object link './Object 1' matches the 'Object 1/content.xml' key in Convert. Chart builds that
 * object's content with a small local table whose cells feed the cached series values. Anchor and
 * Position read back the single anchor of drawing1.xml. The tests cover anchor coordinates and
 * units, series data and styles, number formats, and objects that are not charts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class ChartsTests
{
    /// <summary>
    /// These are the namespaces of the spreadsheet drawing, chart and relationship-id elements that
    /// the assertions look up.
    /// </summary>
    static readonly XNamespace Xdr = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
    static readonly XNamespace C = "http://schemas.openxmlformats.org/drawingml/2006/chart";
    static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

    /// <summary>
    /// A numeric cell whose office:value and displayed text are the same string.
    /// </summary>
    static string Cell(string value) =>
        "<table:table-cell office:value-type='float' office:value='" + value + "'><text:p>" + value + "</text:p></table:table-cell>";

    static string Text(string value) => "<table:table-cell office:value-type='string'><text:p>" + value + "</text:p></table:table-cell>";

    /// <summary>A bar chart object over Sheet1.A1:B3 (categories a, b; series "Sales" 10, 20) with its local table.</summary>
    static string Chart(string chartClass = "chart:bar", string automaticStyles = "", string seriesStyle = "") =>
        "<office:document-content " + Ods.Namespaces + "><office:automatic-styles>" + automaticStyles + "</office:automatic-styles><office:body><office:chart>" +
        "<chart:chart chart:class='" + chartClass + "'><chart:title><text:p>Sales by month</text:p></chart:title><chart:legend chart:legend-position='end'/>" +
        "<chart:plot-area><chart:axis chart:dimension='x' chart:name='primary-x'><chart:categories table:cell-range-address='Sheet1.A2:Sheet1.A3'/></chart:axis>" +
        "<chart:axis chart:dimension='y' chart:name='primary-y'/>" +
        "<chart:series chart:style-name='" + seriesStyle + "' chart:values-cell-range-address='Sheet1.B2:Sheet1.B3' chart:label-cell-address='Sheet1.B1'/></chart:plot-area>" +
        "<table:table table:name='local-table'><table:table-header-rows><table:table-row><table:table-cell/>" + Text("Sales") + "</table:table-row></table:table-header-rows>" +
        "<table:table-rows><table:table-row>" + Text("a") + Cell("10") + "</table:table-row><table:table-row>" + Text("b") + Cell("20") + "</table:table-row></table:table-rows>" +
        "</table:table></chart:chart></office:chart></office:body></office:document-content>";

    /// <summary>
    /// The href './Object 1' ties the frame to the 'Object 1/content.xml' entry built in Convert.
    /// The attributes argument supplies the position and either an end cell or a size.
    /// </summary>
    static string Frame(string attributes) =>
        "<draw:frame draw:name='Chart 1' " + attributes + "><draw:object xlink:href='./Object 1'/></draw:frame>";

    /// <summary>
    /// When chart is null, the default bar chart from Chart() is used.
    /// </summary>
    static Dictionary<string, string> Convert(string rows, string chart = null) =>
        Ods.Convert(new Dictionary<string, string>
        {
            ["content.xml"] = Ods.Content("<table:table table:name='Sheet1'>" + rows + "</table:table>"),
            ["Object 1/content.xml"] = chart ?? Chart(),
        });

    /// <summary>
    /// Single fails the test if the drawing holds more than one anchor.
    /// </summary>
    static XElement Anchor(Dictionary<string, string> xlsx) => xlsx.Xml("xl/drawings/drawing1.xml").Root.Elements().Single();

    /// <summary>
    /// Returns the text of each child of the from or to element in document order. The tests read
    /// these as column, column offset, row and row offset.
    /// </summary>
    static string[] Position(XElement anchor, string corner) =>
        anchor.Element(Xdr + corner).Elements().Select(e => e.Value).ToArray();

    [Fact]
    public void WritesTheDrawingOfACellAnchoredChart()
    {
        var xlsx = Convert("<table:table-row>" + Text("Month") + "<table:table-cell>" +
            Frame("svg:x='1cm' svg:y='0.5cm' table:end-cell-address='Sheet1.F12' table:end-x='2mm' table:end-y='1in'") + "</table:table-cell></table:table-row>");

        // The sheet refers to its drawing through the relationship id d_rId1.
        Assert.Equal("d_rId1", (string)xlsx.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "drawing").Attribute(R + "id"));
        Assert.Contains("Target=\"../drawings/drawing1.xml\"", xlsx["xl/worksheets/_rels/sheet1.xml.rels"]);
        var anchor = Anchor(xlsx);
        Assert.Equal("twoCellAnchor", anchor.Name.LocalName);
        // The frame sits in the second cell of the first row, so the start is column 1, row 0.
        // svg:x of 1cm gives 360000 EMU and svg:y of 0.5cm gives 180000.
        Assert.Equal(new[] { "1", "360000", "0", "180000" }, Position(anchor, "from"));
        // End cell F12 gives zero-based column 5 and row 11; end-x of 2mm is 72000 EMU and end-y
        // of 1in is 914400.
        Assert.Equal(new[] { "5", "72000", "11", "914400" }, Position(anchor, "to"));
        // The chart's relationship id is read from the drawing rather than fixed, then matched in
        // the drawing's rels part.
        string id = (string)anchor.Descendants(C + "chart").Single().Attribute(R + "id");
        Assert.Contains("Id=\"" + id + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart\" Target=\"../charts/chart1.xml\"", xlsx["xl/drawings/_rels/drawing1.xml.rels"]);
        Assert.Contains("PartName=\"/xl/charts/chart1.xml\"", xlsx["[Content_Types].xml"]);
        Assert.Contains("PartName=\"/xl/drawings/drawing1.xml\"", xlsx["[Content_Types].xml"]);
    }

    [Fact]
    public void WritesTheChartWithItsSeries()
    {
        // Automatic style ch1 gives the series a fill color, which must reach the series spPr.
        var xlsx = Convert("<table:table-row><table:table-cell>" + Frame("table:end-cell-address='Sheet1.D5'") + "</table:table-cell></table:table-row>",
            Chart(automaticStyles: "<style:style style:name='ch1' style:family='chart'><style:graphic-properties draw:fill-color='#004586' draw:stroke='none'/></style:style>", seriesStyle: "ch1"));

        var chart = xlsx.Xml("xl/charts/chart1.xml").Root.Element(C + "chart");
        Assert.Equal("Sales by month", chart.Element(C + "title").Value);
        var bar = chart.Element(C + "plotArea").Element(C + "barChart");
        // Class chart:bar becomes a barChart with vertical (col) bars.
        Assert.Equal("col", (string)bar.Element(C + "barDir").Attribute("val"));
        var ser = bar.Element(C + "ser");
        // The series name keeps an absolute reference to the label cell and caches the text
        // 'Sales' from the local table header.
        Assert.Equal("Sheet1!$B$1", ser.Element(C + "tx").Descendants(C + "f").Single().Value);
        Assert.Equal("Sales", ser.Element(C + "tx").Descendants(C + "v").Single().Value);
        // The leading # of the fill color is dropped.
        Assert.Equal("004586", (string)ser.Element(C + "spPr").Descendants().First(e => e.Name.LocalName == "srgbClr").Attribute("val"));
        Assert.Equal("Sheet1!$A$2:$A$3", ser.Element(C + "cat").Descendants(C + "f").Single().Value);
        // The category and value caches come from the local table's rows, since the sheet here
        // holds only the frame.
        Assert.Equal(new[] { "a", "b" }, ser.Element(C + "cat").Descendants(C + "v").Select(v => v.Value));
        Assert.Equal("Sheet1!$B$2:$B$3", ser.Element(C + "val").Descendants(C + "f").Single().Value);
        Assert.Equal(new[] { "10", "20" }, ser.Element(C + "val").Descendants(C + "v").Select(v => v.Value));
        // The category axis is written before the value axis.
        Assert.Equal(new[] { "catAx", "valAx" }, chart.Element(C + "plotArea").Elements().Where(e => e.Name.LocalName.EndsWith("Ax")).Select(e => e.Name.LocalName));
        // Legend position end maps to r.
        Assert.Equal("r", (string)chart.Element(C + "legend").Element(C + "legendPos").Attribute("val"));
    }

    /// <summary>
    /// Each case traces back to 914400 EMU per inch. 2.54cm, 72pt and 96px are each one inch, 10mm
    /// is 360000 at 36000 per mm, 0.5in is 457200, and a bare 0 stays 0.
    /// </summary>
    [Theory]
    [InlineData("2.54cm", "914400")]
    [InlineData("10mm", "360000")]
    [InlineData("0.5in", "457200")]
    [InlineData("72pt", "914400")]
    [InlineData("96px", "914400")]
    [InlineData("0", "0")]
    public void ConvertsAnchorOffsetsToEmu(string length, string emu)
    {
        var xlsx = Convert("<table:table-row><table:table-cell>" + Frame("svg:x='" + length + "' svg:y='0cm' table:end-cell-address='Sheet1.D5'") + "</table:table-cell></table:table-row>");

        // Index 1 of the from corner is the column offset that svg:x sets.
        Assert.Equal(emu, Position(Anchor(xlsx), "from")[1]);
    }

    [Fact]
    public void CountsRepeatedRowsAndCellsForTheStartCell()
    {
        // Three repeated rows put the frame's row at index 3. Two repeated cells plus one covered
        // cell put its cell at column index 3, so covered cells count as columns.
        var xlsx = Convert("<table:table-row table:number-rows-repeated='3'><table:table-cell/></table:table-row>" +
            "<table:table-row><table:table-cell table:number-columns-repeated='2'/><table:covered-table-cell/><table:table-cell>" +
            Frame("svg:x='0cm' svg:y='0cm' table:end-cell-address='$Sheet1.$AB$40'") + "</table:table-cell></table:table-row>");

        var anchor = Anchor(xlsx);
        Assert.Equal(new[] { "3", "0", "3", "0" }, Position(anchor, "from"));
        // The $ markers in the end address are ignored: AB is zero-based column 27, and row 40 is
        // index 39.
        Assert.Equal(new[] { "27", "39" }, new[] { Position(anchor, "to")[0], Position(anchor, "to")[2] });
    }

    [Fact]
    public void AnchorsAFrameWithoutEndCellAtOneCellWithItsSize()
    {
        // Without table:end-cell-address, the frame's svg:width and svg:height set the size
        // instead.
        var xlsx = Convert("<table:table-row><table:table-cell>" + Frame("svg:x='0cm' svg:y='0cm' svg:width='8cm' svg:height='6cm'") + "</table:table-cell></table:table-row>");

        var anchor = Anchor(xlsx);
        Assert.Equal("oneCellAnchor", anchor.Name.LocalName);
        // At 360000 EMU per cm, 8cm and 6cm give 2880000 and 2160000.
        Assert.Equal(new[] { "2880000", "2160000" }, new[] { (string)anchor.Element(Xdr + "ext").Attribute("cx"), (string)anchor.Element(Xdr + "ext").Attribute("cy") });
    }

    [Fact]
    public void WritesNoDrawingForAnObjectThatIsNoChart()
    {
        // The object's body holds office:text instead of office:chart.
        var xlsx = Convert("<table:table-row><table:table-cell>" + Frame("table:end-cell-address='Sheet1.D5'") + "</table:table-cell></table:table-row>",
            "<office:document-content " + Ods.Namespaces + "><office:body><office:text/></office:body></office:document-content>");

        // No drawing or chart part may be written, and the sheet gets no drawing element.
        Assert.DoesNotContain(xlsx.Keys, k => k.StartsWith("xl/drawings/") || k.StartsWith("xl/charts/"));
        Assert.Null(xlsx.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "drawing"));
    }

    /// <summary>
    /// The series style names data style N1. A text style maps to format code @, and five minimum
    /// integer digits map to 00000.
    /// </summary>
    [Theory]
    [InlineData("<number:text-style style:name='N1'><number:text-content/></number:text-style>", "@")]
    [InlineData("<number:number-style style:name='N1'><number:number number:min-integer-digits='5'/></number:number-style>", "00000")]
    public void WritesTheSeriesNumberFormat(string numberStyle, string formatCode)
    {
        var xlsx = Convert("<table:table-row><table:table-cell>" + Frame("table:end-cell-address='Sheet1.D5'") + "</table:table-cell></table:table-row>",
            Chart(automaticStyles: numberStyle + "<style:style style:name='ch1' style:family='chart' style:data-style-name='N1'/>", seriesStyle: "ch1"));

        // Single also checks that the chart has exactly one numCache.
        Assert.Equal(formatCode, xlsx.Xml("xl/charts/chart1.xml").Descendants(C + "numCache").Single().Element(C + "formatCode").Value);
    }

    [Fact]
    public void AScatterChartWithoutXRangeHasNoXValues()
    {
        // Removing the categories element leaves the scatter series without an x range.
        var chart = Chart("chart:scatter").Replace("<chart:categories table:cell-range-address='Sheet1.A2:Sheet1.A3'/>", "");
        var series = Convert("<table:table-row><table:table-cell>" + Frame("table:end-cell-address='Sheet1.F12'") + "</table:table-cell></table:table-row>", chart)
            .Xml("xl/charts/chart1.xml").Descendants(C + "ser").Single();
        // With no x range, no xVal is written, while the values range still becomes yVal.
        Assert.Null(series.Element(C + "xVal"));
        Assert.Equal("Sheet1!$B$2:$B$3", series.Element(C + "yVal").Descendants(C + "f").Single().Value);
    }
}
