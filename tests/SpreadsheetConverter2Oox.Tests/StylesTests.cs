/*
 * Checks how ODF cell styles and data styles become xl/styles.xml: fonts, fills, borders,
 * alignment and number formats, gathered into cellXfs entries that the sheet's c elements point at
 * through s. Convert puts the given cells in one row of sheet S with the given automatic styles
 * and optional styles.xml, then returns styles.xml. CellXf picks the xf at an index of cellXfs.
 * FormatCodes and the currency test trace how number, percentage, scientific, fraction, text,
 * date, time and currency data styles turn into format codes. The last test checks which empty
 * styled cells are written.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class StylesTests
{
    static readonly XNamespace M = Ods.Main;

    static XDocument Convert(string cells, string automaticStyles, string styles = null) =>
        Ods.Convert(Ods.Content("<table:table table:name='S'><table:table-row>" + cells + "</table:table-row></table:table>", automaticStyles), styles)
            .Xml("xl/styles.xml");

    /// <summary>
    /// The index counts from zero over cellXfs, and the tests find their styles from index 1 on,
    /// after the xf at 0.
    /// </summary>
    static XElement CellXf(XDocument styles, int index) => styles.Descendants(M + "cellXfs").Single().Elements(M + "xf").ElementAt(index);

    [Fact]
    public void CellStylesBecomeFontsFillsBordersAndXfsThatTheCellsPointAt()
    {
        var parts = Ods.Convert(Ods.Content(
            "<table:table table:name='S'><table:table-row>" +
            "<table:table-cell table:style-name='ce1' office:value-type='string'><text:p>a</text:p></table:table-cell>" +
            "<table:table-cell table:style-name='ce2' office:value-type='float' office:value='1.5'><text:p>1.50</text:p></table:table-cell>" +
            "</table:table-row></table:table>",
            "<number:number-style style:name='N2'><number:number number:decimal-places='2' number:min-integer-digits='1'/></number:number-style>" +
            "<style:style style:name='ce1' style:family='table-cell'><style:table-cell-properties fo:background-color='#ffff00' " +
            "fo:border='2.49pt solid #000000' fo:wrap-option='wrap'/><style:paragraph-properties fo:text-align='center'/>" +
            "<style:text-properties fo:font-weight='bold' fo:font-style='italic' fo:color='#ff0000' fo:font-size='14pt'/></style:style>" +
            "<style:style style:name='ce2' style:family='table-cell' style:data-style-name='N2'/>"));
        XDocument styles = parts.Xml("xl/styles.xml");
        var cells = parts.Xml("xl/worksheets/sheet1.xml").Descendants(M + "c").ToList();
        // ce1 and ce2 point at xf 1 and 2.
        Assert.Equal(new[] { "1", "2" }, cells.Select(c => (string)c.Attribute("s")));

        XElement bold = CellXf(styles, 1);
        // fontId, fillId and borderId are indexes into the font, fill and border lists of
        // styles.xml.
        XElement font = styles.Descendants(M + "font").ElementAt((int)bold.Attribute("fontId"));
        Assert.NotNull(font.Element(M + "b"));
        Assert.NotNull(font.Element(M + "i"));
        // #ff0000 becomes FFFF0000: an FF alpha in front and the hex digits in upper case.
        Assert.Equal("FFFF0000", (string)font.Element(M + "color").Attribute("rgb"));
        Assert.Equal("14", (string)font.Element(M + "sz").Attribute("val"));
        XElement fill = styles.Descendants(M + "fill").ElementAt((int)bold.Attribute("fillId"));
        // The background colour is written as the fill's foreground colour.
        Assert.Equal("FFFFFF00", (string)fill.Descendants(M + "fgColor").Single().Attribute("rgb"));
        XElement border = styles.Descendants(M + "border").ElementAt((int)bold.Attribute("borderId"));
        // A 2.49pt solid border maps to thick, and the left side is the one checked.
        Assert.Equal("thick", (string)border.Element(M + "left").Attribute("style"));
        Assert.Equal("center", (string)bold.Element(M + "alignment").Attribute("horizontal"));
        // fo:text-align center and fo:wrap-option wrap both end up in the xf's alignment.
        Assert.Equal("1", (string)bold.Element(M + "alignment").Attribute("wrapText"));

        // N2, two decimals with one integer digit, is 0.00, which is the built-in format 2.
        Assert.Equal("2", (string)CellXf(styles, 2).Attribute("numFmtId"));
        // The styles part must be linked from the workbook and listed in the content types.
        Assert.Contains(parts.Xml("xl/_rels/workbook.xml.rels").Root.Elements(), r => (string)r.Attribute("Target") == "styles.xml");
        Assert.Contains(parts.Xml("[Content_Types].xml").Root.Elements(), o => (string)o.Attribute("PartName") == "/xl/styles.xml");
    }

    [Theory]
    [InlineData("<number:number-style style:name='N1'><number:number number:decimal-places='3' number:min-integer-digits='2' number:grouping='true'/></number:number-style>", "#,#00.000")]
    [InlineData("<number:number-style style:name='N1'><number:number number:decimal-places='1' number:min-integer-digits='1' number:display-factor='1000000'/></number:number-style>", "0.0,,")]
    [InlineData("<number:percentage-style style:name='N1'><number:number number:decimal-places='1' number:min-integer-digits='1'/><number:text> %</number:text></number:percentage-style>", "0.0 %")]
    [InlineData("<number:number-style style:name='N1'><number:scientific-number number:decimal-places='1' number:min-integer-digits='1' number:min-exponent-digits='3'/></number:number-style>", "0.0E+000")]
    [InlineData("<number:number-style style:name='N1'><number:fraction number:min-integer-digits='0' number:min-numerator-digits='1' number:min-denominator-digits='2'/></number:number-style>", "#\" \"?/??")]
    [InlineData("<number:number-style style:name='N1'><number:fraction number:min-numerator-digits='2' number:denominator-value='16'/></number:number-style>", "??/16")]
    [InlineData("<number:number-style style:name='N1'><number:text>Nr. </number:text><number:number number:min-integer-digits='1'/></number:number-style>", "\"Nr. \"0")]
    [InlineData("<number:date-style style:name='N1'><number:day number:style='long'/><number:text>.</number:text><number:month number:textual='true'/><number:text>.</number:text><number:year/></number:date-style>", "dd.mmm.yy;@")]
    [InlineData("<number:time-style style:name='N1' number:truncate-on-overflow='false'><number:hours/><number:text>:</number:text><number:minutes number:style='long'/><number:text>:</number:text><number:seconds number:style='long' number:decimal-places='2'/><number:text> </number:text><number:am-pm/></number:time-style>", "[h]:mm:ss.00 AM/PM;@")]
    public void FormatCodes(string dataStyle, string code)
    {
        // Each case writes one data style, N1, used by ce1.
        XDocument styles = Convert("<table:table-cell table:style-name='ce1' office:value-type='float' office:value='1'/>",
            dataStyle + "<style:style style:name='ce1' style:family='table-cell' style:data-style-name='N1'/>");
        XElement numFmt = styles.Descendants(M + "numFmt").Single();
        // Single holds because a custom format adds exactly one numFmt. Grouping with two integer
        // digits and three decimals gives #,#00.000. display-factor 1000000 adds two commas, one
        // per thousand. min-integer-digits 0 in a fraction gives # and a quoted space.
        // denominator-value 16 fixes the denominator. A textual month gives mmm, and
        // truncate-on-overflow false wraps the hours in brackets.
        Assert.Equal(code, (string)numFmt.Attribute("formatCode"));
        // Custom formats are numbered from 164, the first id past the built-in ones.
        Assert.Equal("164", (string)CellXf(styles, 1).Attribute("numFmtId"));
    }

    [Fact]
    public void CurrencyTokenColourAndConditionalSection()
    {
        // N1P0 is a separate style reached here only through N1's maps. It gets its own numFmt
        // first, 164, and N1 gets the next one, 165.
        XDocument styles = Convert("<table:table-cell table:style-name='ce1' office:value-type='currency' office:value='-1'/>",
            "<number:currency-style style:name='N1P0'><number:number number:decimal-places='2' number:min-integer-digits='1' number:grouping='true'/>" +
            "<number:text> </number:text><number:currency-symbol number:language='de' number:country='DE'>€</number:currency-symbol></number:currency-style>" +
            "<number:currency-style style:name='N1'><style:text-properties fo:color='#FF0000'/><number:text>-</number:text><number:currency-symbol>$</number:currency-symbol>" +
            "<number:number number:decimal-places='0' number:min-integer-digits='1'/>" +
            "<style:map style:condition='value()&gt;=0' style:apply-style-name='N1P0'/><style:map style:condition='value()=0' style:apply-style-name='N1P0'/></number:currency-style>" +
            "<style:style style:name='ce1' style:family='table-cell' style:data-style-name='N1'/>");
        // The map value()>=0 becomes the plain first section and value()=0 a [=0] section, both
        // taken from N1P0. N1's own content follows as the last section, with its red text colour
        // as [Red]. Language de and country DE give the locale suffix -407 on the euro sign, and
        // the $ symbol with no language is written as [$$].
        Assert.Equal(new[] { "#,##0.00 [$€-407]", "#,##0.00 [$€-407];[=0]#,##0.00 [$€-407];[Red]-[$$]0" },
            styles.Descendants(M + "numFmt").Select(n => (string)n.Attribute("formatCode")));
        Assert.Equal("165", (string)CellXf(styles, 1).Attribute("numFmtId"));
    }

    [Theory]
    [InlineData("<number:number-style style:name='N1'><number:number number:decimal-places='0' number:min-integer-digits='1' number:grouping='true'/></number:number-style>", "N1", "3")]
    [InlineData("<number:percentage-style style:name='N1'><number:number number:decimal-places='2' number:min-integer-digits='1'/><number:text>%</number:text></number:percentage-style>", "N1", "10")]
    [InlineData("<number:number-style style:name='N1'><number:number number:decimal-places='2' number:min-integer-digits='1'/></number:number-style>", "N9", "0")]
    public void BuiltInFormatsKeepTheirIdsAndMissingDataStylesAreGeneral(string dataStyle, string dataStyleName, string numFmtId)
    {
        XDocument styles = Convert("<table:table-cell table:style-name='ce1' office:value-type='float' office:value='1'/>",
            dataStyle + "<style:style style:name='ce1' style:family='table-cell' style:data-style-name='" + dataStyleName + "'/>");
        // Grouping with no decimals is built-in 3, and a two-decimal percentage is 10. A data
        // style name that names no style, N9, gives 0, General.
        Assert.Equal(numFmtId, (string)CellXf(styles, 1).Attribute("numFmtId"));
    }

    [Fact]
    public void ANamedStyleOnTheCellPointsAtAnXfOfThatStyle()
    {
        // Heading is a common style from styles.xml, not an automatic one, and content.xml has no
        // automatic styles.
        var parts = Ods.Convert(Ods.Content("<table:table table:name='S'><table:table-row><table:table-cell table:style-name='Heading' office:value-type='string'>" +
            "<text:p>a</text:p></table:table-cell></table:table-row></table:table>", ""),
            "<office:document-styles " + Ods.Namespaces + "><office:styles><style:style style:name='Heading' style:family='table-cell'>" +
            "<style:text-properties fo:font-weight='bold'/></style:style></office:styles></office:document-styles>");
        XElement xf = CellXf(parts.Xml("xl/styles.xml"), int.Parse((string)parts.Xml("xl/worksheets/sheet1.xml").Descendants(M + "c").Single().Attribute("s")));
        // xfId 1 points at the cellStyleXfs entry for Heading, and fontId 1 at its bold font, the
        // one after the first.
        Assert.Equal(new[] { "1", "1" }, new[] { (string)xf.Attribute("xfId"), (string)xf.Attribute("fontId") });
    }

    [Fact]
    public void EmptyCellsWithAStyleOfTheirOwnKeepItButNotTheFillersToTheEndOfTheRowOrSheet()
    {
        // Two empty cells with the yellow fill, reused in each row.
        string styled = "<table:table-cell table:style-name='ce1' table:number-columns-repeated='2'/>";
        var sheet = Ods.Convert(Ods.Content("<table:table table:name='S'>" +
            "<table:table-row>" + styled + "<table:table-cell office:value-type='float' office:value='1'><text:p>1</text:p></table:table-cell>" + styled + "</table:table-row>" +
            "<table:table-row>" + styled + "<table:table-cell/></table:table-row>" +
            "<table:table-row table:number-rows-repeated='1048574'>" + styled + "<table:table-cell/></table:table-row></table:table>",
            "<style:style style:name='ce1' style:family='table-cell'><style:table-cell-properties fo:background-color='#ffff00'/></style:style>")).Xml("xl/worksheets/sheet1.xml");

        // A1 and B1 keep style 1, and C1 holds the unstyled value. The styled pair after C1 ends
        // the row and is dropped. In row 2 the pair is followed by an empty cell and is kept. The
        // repeated rows add no cells.
        Assert.Equal(new[] { "A1:1", "B1:1", "C1:", "A2:1", "B2:1" }, sheet.Descendants(M + "c").Select(c => (string)c.Attribute("r") + ":" + (string)c.Attribute("s")));
    }
}
