/*
 * Checks the shared strings part and the cell references that point at it. Convert puts the given
 * cells in one row of table T, optionally with automatic styles, and Items returns the si entries
 * of xl/sharedStrings.xml in order. The tests cover how spaces, paragraphs and literal escape
 * sequences are written. They also cover how text spans become formatted runs whose properties are
 * filled in from cell and default styles, and how column numbers are spelled in letters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class SharedStringsTests
{
    /// <summary>
    /// The style attribute, when given, is placed before office:value-type, and paragraphs is raw
    /// text:p markup.
    /// </summary>
    static string Text(string paragraphs, string style = "") =>
        "<table:table-cell " + style + " office:value-type='string'>" + paragraphs + "</table:table-cell>";

    static Dictionary<string, string> Convert(string cells, string automaticStyles = "") =>
        Ods.Convert(Ods.Content("<table:table table:name='T'><table:table-row>" + cells + "</table:table-row></table:table>", automaticStyles));

    static List<XElement> Items(Dictionary<string, string> xlsx) =>
        xlsx.Xml("xl/sharedStrings.xml").Root.Elements(Ods.Main + "si").ToList();

    [Fact]
    public void EachTextCellIsOneItemWithItsSpacesAndParagraphs()
    {
        // text:s with c=3 stands for three spaces and without c for one. The float cell adds no
        // item.
        var xlsx = Convert(Text("<text:p>a<text:s text:c='3'/>b<text:s/>c</text:p>") + Text("<text:p>one</text:p><text:p>two</text:p>") +
            "<table:table-cell office:value-type='float' office:value='3'><text:p>3</text:p></table:table-cell>");

        // Paragraphs are joined with a line feed into one item.
        Assert.Equal(new[] { "a   b c", "one\ntwo" }, Items(xlsx).Select(si => (string)si.Element(Ods.Main + "t")));
        var sst = xlsx.Xml("xl/sharedStrings.xml").Root;
        // count is 2 because the number cell is not a shared string.
        Assert.Equal("2", (string)sst.Attribute("count"));
        // String cells carry t=s, and their value is the item's zero-based index in order of
        // appearance.
        Assert.Equal(new[] { "0", "1" }, xlsx.Xml("xl/worksheets/sheet1.xml").Descendants(Ods.Main + "c").Where(c => (string)c.Attribute("t") == "s").Select(c => (string)c.Element(Ods.Main + "v")));
    }

    [Theory]
    [InlineData("x_x0041_y", "x_x005F_x0041_y")]
    [InlineData("_x00e9_", "_x005F_x00e9_")]
    [InlineData("a_xZZZZ_", "a_xZZZZ_")]
    public void LiteralEscapeSequencesAreEscapedAndOtherTextKept(string text, string written)
    {
        // _xHHHH_ with four hex digits would be read back as an escaped character, so its leading
        // underscore is written as _x005F_. _xZZZZ_ is not hex and stays as it is.
        Assert.Equal(written, (string)Items(Convert(Text("<text:p>" + text + "</text:p>")))[0].Element(Ods.Main + "t"));
    }

    [Fact]
    public void SpansBecomeRunsWithTheirStyleCompletedFromTheCellStyle()
    {
        // ce1 gives the cell 14pt, and T1 gives bold, red and Arial. The second paragraph's span
        // sits inside a text:a link.
        var si = Items(Convert(
            Text("<text:p>n <text:span text:style-name='T1'>bold</text:span></text:p><text:p><text:a xlink:href='http://x'><text:span text:style-name='T1'>link</text:span></text:a></text:p>", "table:style-name='ce1'"),
            "<style:style style:name='ce1' style:family='table-cell'><style:text-properties fo:font-size='14pt'/></style:style>" +
            "<style:style style:name='T1' style:family='text'><style:text-properties fo:font-weight='bold' fo:color='#ff0000' style:font-name='Arial'/></style:style>"))[0];

        var runs = si.Elements(Ods.Main + "r").ToList();
        // The break between the paragraphs becomes a run of its own holding a line feed.
        Assert.Equal(new[] { "n ", "bold", "\n", "link" }, runs.Select(r => (string)r.Element(Ods.Main + "t")));
        // Plain text before the span gets no run properties.
        Assert.Null(runs[0].Element(Ods.Main + "rPr"));
        var bold = runs[1].Element(Ods.Main + "rPr");
        // rPr children come in the order rFont, b, color, sz. T1 supplies the font, bold and
        // #ff0000 as FFFF0000, and the size 14 is completed from ce1.
        Assert.Equal(new[] { "rFont=Arial", "b=", "color=FFFF0000", "sz=14" },
            bold.Elements().Select(e => e.Name.LocalName + "=" + ((string)e.Attribute("val") ?? (string)e.Attribute("rgb"))));
        var link = runs[3].Element(Ods.Main + "rPr");
        // A span inside text:a is given theme colour 10 and a single underline.
        Assert.Equal("10", (string)link.Element(Ods.Main + "color").Attribute("theme"));
        Assert.Equal("single", (string)link.Element(Ods.Main + "u").Attribute("val"));
    }

    [Fact]
    public void ASpanTakesWhatItsStyleLacksFromTheDefaultStyleAloneNotFromTheStylesAfterIt()
    {
        // style:default-style sets Arial 20pt, the style named Default sets 9pt, and Heading,
        // listed after it, sets bold and underline.
        string styles = "<office:document-styles " + Ods.Namespaces + "><office:styles>" +
            "<style:default-style style:family='table-cell'><style:text-properties style:font-name='Arial' fo:font-size='20pt'/></style:default-style>" +
            "<style:style style:name='Default' style:family='table-cell'><style:text-properties fo:font-size='9pt'/></style:style>" +
            "<style:style style:name='Heading' style:family='table-cell'><style:text-properties fo:font-weight='bold' style:text-underline-style='solid'/></style:style>" +
            "</office:styles></office:document-styles>";
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='T'><table:table-row>" + Text("<text:p><text:span text:style-name='T1'>it</text:span></text:p>") + "</table:table-row></table:table>",
            "<style:style style:name='T1' style:family='text'><style:text-properties fo:font-style='italic'/></style:style>"), styles);

        var rPr = Items(xlsx)[0].Element(Ods.Main + "r").Element(Ods.Main + "rPr");
        // Italic comes from T1. Arial comes from the default-style because Default sets no font. 9
        // comes from Default over the 20pt, and nothing comes from Heading.
        Assert.Equal(new[] { "rFont=Arial", "i=", "sz=9" }, rPr.Elements().Select(e => e.Name.LocalName + "=" + (string)e.Attribute("val")));
    }

    [Theory]
    [InlineData(25, "Z1")]
    [InlineData(26, "AA1")]
    [InlineData(52, "BA1")]
    [InlineData(702, "AAA1")]
    public void CellReferencesSpellTheColumnInLetters(int emptyCellsBefore, string reference)
    {
        // n empty cells push the text into column n+1. 25 gives the 26th column, Z. 26 gives AA.
        // 52 gives BA after AA to AZ. 702 gives AAA after Z and the 676 two-letter columns.
        var xlsx = Convert("<table:table-cell table:number-columns-repeated='" + emptyCellsBefore + "'/>" + Text("<text:p>x</text:p>"));
        // The repeated empty cells write no c element, so Single finds the text cell.
        Assert.Equal(reference, (string)xlsx.Xml("xl/worksheets/sheet1.xml").Descendants(Ods.Main + "c").Single().Attribute("r"));
    }
}
