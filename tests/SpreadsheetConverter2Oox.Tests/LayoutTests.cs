/*
 * Checks the worksheet layout the converter writes: column widths, row heights, merged cells, sort
 * state, page setup, header and footer codes and defined names. Cell and Row build ODF markup;
 * Attributes reads attributes back, joining the named values with spaces and using an empty string
 * for a missing one, which is why many expected strings end in spaces. PageStyles and ConvertPage
 * tie a master page to the sheet through the table style ta1, so the page tests only vary the
 * page-layout properties and the header and footer content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class LayoutTests
{
    static XDocument Sheet(Dictionary<string, string> xlsx) => xlsx.Xml("xl/worksheets/sheet1.xml");

    static string Cell(string text) => "<table:table-cell office:value-type='string'><text:p>" + text + "</text:p></table:table-cell>";

    /// <summary>
    /// attributes must begin with a space, as every caller passes it.
    /// </summary>
    static string Row(string cells, string attributes = "") => "<table:table-row" + attributes + ">" + cells + "</table:table-row>";

    /// <summary>
    /// One string per element, e.g. min, max, width, customWidth and hidden of a col joined as '1 1
    /// 18.90625 1 '.
    /// </summary>
    static string[] Attributes(IEnumerable<XElement> elements, params string[] names) =>
        elements.Select(e => string.Join(" ", names.Select(n => (string)e.Attribute(n)))).ToArray();

    /// <summary>styles.xml with a table style's master page: its page layout and its header/footer.</summary>
    static string PageStyles(string layoutProperties, string masterPageContent) =>
        "<office:document-styles " + Ods.Namespaces + "><office:automatic-styles><style:page-layout style:name='pm1'>" +
        "<style:page-layout-properties " + layoutProperties + "/></style:page-layout></office:automatic-styles>" +
        "<office:master-styles><style:master-page style:name='Page1' style:page-layout-name='pm1'>" + masterPageContent +
        "</style:master-page></office:master-styles></office:document-styles>";

    /// <summary>
    /// Table style ta1 names master page Page1, which uses page layout pm1 from PageStyles.
    /// </summary>
    static Dictionary<string, string> ConvertPage(string layoutProperties, string masterPageContent) =>
        Ods.Convert(Ods.Content("<table:table table:name='Sheet1' table:style-name='ta1'>" + Row(Cell("x")) + "</table:table>",
            "<style:style style:name='ta1' style:family='table' style:master-page-name='Page1'/>"),
            PageStyles(layoutProperties, masterPageContent));

    [Fact]
    public void ColumnsAlsoInGroupsGetTheirWidthRepeatSpanAndVisibility()
    {
        // Column 1 is co1 (3.5 cm), columns 2-4 are three repeats of co2 (1 in) inside a column
        // group, column 5 is co2 but collapsed, and column 6 has no style; the second sheet has
        // only an unstyled column.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='Sheet1'>" +
            "<table:table-column table:style-name='co1'/>" +
            "<table:table-column-group><table:table-column table:style-name='co2' table:number-columns-repeated='3'/></table:table-column-group>" +
            "<table:table-column table:style-name='co2' table:visibility='collapse'/><table:table-column/>" +
            Row(Cell("x")) + "</table:table><table:table table:name='Plain'><table:table-column/>" + Row(Cell("x")) + "</table:table>",
            "<style:style style:name='co1' style:family='table-column'><style:table-column-properties style:column-width='3.5cm'/></style:style>" +
            "<style:style style:name='co2' style:family='table-column'><style:table-column-properties style:column-width='1in'/></style:style>"));

        var cols = Sheet(xlsx).Root.Element(Ods.Main + "cols").Elements(Ods.Main + "col");
        // 3.5 cm = 794 eighths of a point; 1 in = 576; widths in 7-pixel digits (96 dpi), in 1/256.
        Assert.Equal(new[] { "1 1 18.90625 1 ", "2 4 13.71484375 1 ", "5 5 13.71484375 1 1" }, Attributes(cols, "min", "max", "width", "customWidth", "hidden"));
        // cols must come right before sheetData.
        Assert.Equal("sheetData", Sheet(xlsx).Root.Element(Ods.Main + "cols").ElementsAfterSelf().First().Name.LocalName);
        // A sheet whose only column has no style gets no cols element.
        Assert.Null(xlsx.Xml("xl/worksheets/sheet2.xml").Root.Element(Ods.Main + "cols"));
    }

    [Fact]
    public void RowsGetTheHeightAndVisibilityOfTheirStyleAlsoWhenEmptyButNotTheLastRun()
    {
        // ro1 is a fixed 0.6 cm, ro2 is 0.178 in with optimal height, ro3 is 20dpt with no optimal
        // flag; the last run of 1048571 rows brings the total to 1048576.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='Sheet1'>" +
            Row(Cell("tall"), " table:style-name='ro1'") + Row("<table:table-cell/>", " table:style-name='ro1'") +
            Row(Cell("auto"), " table:style-name='ro2'") + Row(Cell("hidden"), " table:visibility='collapse'") + Row(Cell("didot"), " table:style-name='ro3'") +
            Row("<table:table-cell/>", " table:style-name='ro1' table:number-rows-repeated='1048571'") + "</table:table>",
            "<style:style style:name='ro1' style:family='table-row'><style:table-row-properties style:row-height='0.6cm' style:use-optimal-row-height='false'/></style:style>" +
            "<style:style style:name='ro2' style:family='table-row'><style:table-row-properties style:row-height='0.178in' style:use-optimal-row-height='true'/></style:style>" +
            "<style:style style:name='ro3' style:family='table-row'><style:table-row-properties style:row-height='20dpt'/></style:style>"));

        var rows = Sheet(xlsx).Descendants(Ods.Main + "row");
        // 0.6 cm is about 17.008 points, written as 17 with customHeight, and row 2 is written
        // though empty because its style sets a height. 0.178 in is about 12.816 points, written
        // as 12.875 (103 eighths) without customHeight since ro2 asks for optimal height. The
        // hidden row has no height, and 20dpt gives 20 with customHeight.
        Assert.Equal(new[] { "1 17 1 ", "2 17 1 ", "3 12.875  ", "4   1", "5 20 1 " }, Attributes(rows, "r", "ht", "customHeight", "hidden"));
    }

    [Fact]
    public void SpannedCellsBecomeMergeCellsCountedAfterRepeatedAndHeaderRowsAndCells()
    {
        // Row 1 spans A1:C1; the two repeated header rows are rows 2 and 3; row 4 skips two
        // repeated cells, so its 2×2 span starts at C4 and covers C4:D5. Covered cells, row 5's
        // four included, add no merges.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='Sheet1'>" +
            Row("<table:table-cell table:number-columns-spanned='3' office:value-type='string'><text:p>a</text:p></table:table-cell><table:covered-table-cell table:number-columns-repeated='2'/>") +
            "<table:table-header-rows>" + Row("<table:table-cell/>", " table:number-rows-repeated='2'") + "</table:table-header-rows>" +
            Row("<table:table-cell table:number-columns-repeated='2'/><table:table-cell table:number-columns-spanned='2' table:number-rows-spanned='2' office:value-type='string'><text:p>b</text:p></table:table-cell><table:covered-table-cell/>") +
            Row("<table:covered-table-cell table:number-columns-repeated='4'/>") + "</table:table>"));

        var merges = Sheet(xlsx).Root.Element(Ods.Main + "mergeCells");
        Assert.Equal("2", (string)merges.Attribute("count"));
        Assert.Equal(new[] { "A1:C1", "C4:D5" }, Attributes(merges.Elements(Ods.Main + "mergeCell"), "ref"));
    }

    [Theory]
    [InlineData("", "table:orientation='row'", "A2:D3", "D2:D3", null)]
    [InlineData("table:contains-header='false'", "", "A1:D3", "D1:D3", null)]
    [InlineData("table:contains-header='false'", "table:orientation='column'", "A1:D3", "A4:D4", "1")]
    public void SortOfADatabaseRangeBecomesTheSortState(string header, string orientation, string reference, string condition, string columnSort)
    {
        // field-number 3 is the fourth field from the range start: column D when sorting rows, row
        // 4 when sorting columns. A header, assumed when contains-header is absent, moves the
        // range and condition down one row; with no orientation rows are sorted and no columnSort
        // is written.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='Sheet1'>" + Row(Cell("a") + Cell("b") + Cell("c") + Cell("d")) + "</table:table>" +
            "<table:database-ranges><table:database-range table:name='Data' table:target-range-address='Sheet1.A1:Sheet1.D3' " + header + " " + orientation + ">" +
            "<table:sort><table:sort-by table:field-number='3' table:order='descending'/></table:sort></table:database-range></table:database-ranges>"));

        var sort = Sheet(xlsx).Root.Element(Ods.Main + "sortState");
        Assert.Equal(reference, (string)sort.Attribute("ref"));
        Assert.Equal(columnSort, (string)sort.Attribute("columnSort"));
        // descending is written as 1.
        Assert.Equal(new[] { condition + " 1" }, Attributes(sort.Elements(Ods.Main + "sortCondition"), "ref", "descending"));
    }

    [Fact]
    public void MasterPageGivesMarginsPaperOrientationHeaderAndFooter()
    {
        // 11.6929 × 8.2681 in with landscape orientation; each 2 cm margin is 1134 twips, and
        // 1134/1440 = 0.7875 in.
        var xlsx = ConvertPage("fo:page-width='11.6929in' fo:page-height='8.2681in' style:print-orientation='landscape' fo:margin-top='2cm' fo:margin-bottom='2cm' fo:margin-left='2cm' fo:margin-right='2cm'",
            "<style:header><style:region-center><text:p><text:sheet-name>???</text:sheet-name></text:p></style:region-center></style:header>" +
            "<style:footer><text:p>Page <text:page-number>1</text:page-number> of <text:page-count>1</text:page-count></text:p></style:footer>");

        var root = Sheet(xlsx).Root;
        Assert.Equal(new[] { "0.7875 0.7875 0.7875 0.7875" }, Attributes(root.Elements(Ods.Main + "pageMargins"), "left", "right", "top", "bottom"));
        Assert.Equal(new[] { "9 landscape" }, Attributes(root.Elements(Ods.Main + "pageSetup"), "paperSize", "orientation"));
        var headerFooter = root.Element(Ods.Main + "headerFooter");
        Assert.Null(headerFooter.Attribute("differentOddEven"));
        // text:sheet-name becomes &A in the centre section &C; a footer without regions also goes
        // to &C, with page-number as &P and page-count as &N. With no left-page content
        // differentOddEven is absent.
        Assert.Equal("&C&A", (string)headerFooter.Element(Ods.Main + "oddHeader"));
        Assert.Equal("&CPage &P of &N", (string)headerFooter.Element(Ods.Main + "oddFooter"));
        var order = root.Elements().Select(e => e.Name.LocalName).ToList();
        // The three elements must be adjacent and in this order.
        Assert.Equal(new[] { "pageMargins", "pageSetup", "headerFooter" }, order.Skip(order.IndexOf("pageMargins")).Take(3));
    }

    [Theory]
    [InlineData("1in", "1")]
    [InlineData("25.4mm", "1")]
    [InlineData("2.54cm", "1")]
    [InlineData("36pt", "0.5")]
    [InlineData("3pica", "0.5")]
    public void MarginsAreConvertedToInchesThroughTwips(string margin, string inches)
    {
        // Each unit reaches the same inches through twips, e.g. 36 pt is 720 twips and 720/1440 =
        // 0.5; 3 pica are also 36 pt.
        var xlsx = ConvertPage("fo:margin-left='" + margin + "'", "");
        Assert.Equal(inches, (string)Sheet(xlsx).Root.Element(Ods.Main + "pageMargins").Attribute("left"));
    }

    [Theory]
    [InlineData("fo:page-width='14.8cm' fo:page-height='21cm'", "11")]
    [InlineData("fo:page-width='16.5354in' fo:page-height='11.6929in'", "8")]
    [InlineData("fo:page-width='8.5in' fo:page-height='11in'", "1")]
    [InlineData("fo:page-width='215.9mm' fo:page-height='355.7mm'", "5")]
    public void PageSizeGivesThePaperSize(string size, string paperSize)
    {
        // Sizes come in cm, in and mm, and the second has its width greater than its height.
        var xlsx = ConvertPage(size, "");
        Assert.Equal(paperSize, (string)Sheet(xlsx).Root.Element(Ods.Main + "pageSetup").Attribute("paperSize"));
    }

    /// <summary>
    /// Case 1: regions map to &amp;L and &amp;R, a literal &amp; doubles to &amp;&amp;, and date
    /// and time become &amp;D and &amp;T. Case 2: file-name with display name gives &amp;F, the
    /// full file-name &amp;Z&amp;F, text:s gives two spaces, title is written as its text and a
    /// second paragraph adds a line break. Case 3: the span's bold 12 pt underlined Arial style
    /// opens with a font code, &amp;12 and &amp;U, then a regular font code and &amp;U close it.
    /// </summary>
    [Theory]
    [InlineData("<style:region-left><text:p>A &amp; B</text:p></style:region-left><style:region-right><text:p><text:date>1.1.</text:date> <text:time>12:00</text:time></text:p></style:region-right>", "&LA && B&R&D &T")]
    [InlineData("<text:p><text:file-name text:display='name'>f</text:file-name>/<text:file-name>f</text:file-name><text:s text:c='2'/><text:title>My title</text:title></text:p><text:p>2nd</text:p>", "&C&F/&Z&F  My title\n2nd")]
    [InlineData("<text:p><text:span text:style-name='T1'>bold</text:span> plain</text:p>", "&C&\"Arial,Bold\"&12&Ubold&\"-,Regular\"&U plain")]
    public void HeaderTextBecomesHeaderFooterCodes(string header, string code)
    {
        // Inserts text style T1 into the automatic styles so the third case's span can refer to
        // it.
        var styles = PageStyles("", "<style:header>" + header + "</style:header>").Replace("<office:automatic-styles>",
            "<office:automatic-styles><style:style style:name='T1' style:family='text'><style:text-properties style:font-name='Arial' fo:font-weight='bold' fo:font-size='12pt' style:text-underline-style='solid'/></style:style>");
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='Sheet1' table:style-name='ta1'>" + Row(Cell("x")) + "</table:table>",
            "<style:style style:name='ta1' style:family='table' style:master-page-name='Page1'/>"), styles);
        Assert.Equal(code, (string)Sheet(xlsx).Descendants(Ods.Main + "oddHeader").Single());
    }

    [Fact]
    public void VisibleLeftPagesGiveEvenHeaderAndFooter()
    {
        // header-left is shown, while footer-left has display false.
        var xlsx = ConvertPage("", "<style:header><text:p>odd</text:p></style:header><style:header-left><text:p>even</text:p></style:header-left>" +
            "<style:footer><text:p>f</text:p></style:footer><style:footer-left style:display='false'><text:p>hidden</text:p></style:footer-left>");
        var headerFooter = Sheet(xlsx).Root.Element(Ods.Main + "headerFooter");
        // A visible left-page header turns differentOddEven on.
        Assert.Equal("1", (string)headerFooter.Attribute("differentOddEven"));
        // footer-left hidden: left pages share the footer (as LibreOffice writes "same content left and right").
        Assert.Equal(new[] { "oddHeader:&Codd", "oddFooter:&Cf", "evenHeader:&Ceven", "evenFooter:&Cf" }, headerFooter.Elements().Select(e => e.Name.LocalName + ":" + e.Value));
    }

    [Fact]
    public void CellRangeSourcesBecomeDefinedNamesOfTheirSheet()
    {
        // Sheet Two has two rows from the repeated row, so the source sits in B3;
        // last-column-spanned 2 and last-row-spanned 3 make it 2 columns by 3 rows.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='One'>" + Row(Cell("x")) + "</table:table><table:table table:name='Two'>" + Row(Cell("x"), " table:number-rows-repeated='2'") +
            Row("<table:table-cell/><table:table-cell><table:cell-range-source table:name='q' xlink:href='file:///q.ods' table:last-column-spanned='2' table:last-row-spanned='3'/><text:p>y</text:p></table:table-cell>") + "</table:table>"));
        var name = xlsx.Xml("xl/workbook.xml").Descendants(Ods.Main + "definedName").Single();
        // localSheetId is the zero-based index of Two, and the reference is absolute with the
        // sheet name quoted.
        Assert.Equal("1", (string)name.Attribute("localSheetId"));
        Assert.Equal("'Two'!$B$3:$C$5", name.Value);
    }
}
