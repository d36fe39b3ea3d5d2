/*
 * Converts small ODF spreadsheets, built from inline XML, through Ods.Convert and checks the XLSX
 * package that comes back, which is read as a map from part path to text. Cells and Value turn one
 * worksheet part into a map from cell reference to displayed value, resolving shared-string
 * indexes through sharedStrings.xml, so each test can assert on plain strings. The tests cover
 * sheet naming and relationships, value conversion for each ODF value type, repeated rows and
 * columns, the per-cell text limit, and the exit code of Program.Main on bad input.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Relationships namespace, needed to read the r:id that links each sheet entry in workbook.xml
    /// to its worksheet part.
    /// </summary>
    static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

    /// <summary>
    /// Keys are the r attribute of every c element in sheetN.xml, so a cell that was not written is
    /// simply absent; a duplicate reference would make ToDictionary throw.
    /// </summary>
    static Dictionary<string, string> Cells(Dictionary<string, string> xlsx, int sheet) =>
        xlsx.Xml("xl/worksheets/sheet" + sheet + ".xml").Descendants(Ods.Main + "c").ToDictionary(c => (string)c.Attribute("r"), c => Value(xlsx, c));

    /// <summary>
    /// Returns the v text unchanged unless the cell has t='s'; then v is a zero-based index into
    /// the si list, and concatenating every t under that si joins rich-text runs, e.g. v='0' yields
    /// the whole text of the first si.
    /// </summary>
    static string Value(Dictionary<string, string> xlsx, XElement c)
    {
        string v = (string)c.Element(Ods.Main + "v");
        if ((string)c.Attribute("t") != "s")
            return v;
        return string.Concat(xlsx.Xml("xl/sharedStrings.xml").Root.Elements(Ods.Main + "si").ElementAt(int.Parse(v)).Descendants(Ods.Main + "t").Select(t => t.Value));
    }

    [Fact]
    public void ConvertsSheetsValuesAndText()
    {
        // The first sheet holds one cell of each ODF value type; the third row checks that a cell
        // spanning two columns pushes the next real cell to C3 while the covered cell's text is
        // dropped.
        var xlsx = Ods.Convert(Ods.Content(
            "<table:table table:name='Data'><table:table-row>" +
            "<table:table-cell office:value-type='string'><text:p>Name</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='float' office:value='42.5'><text:p>42.5</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='percentage' office:value='0.25'><text:p>25%</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='currency' office:currency='EUR' office:value='3.5'><text:p>3,50 €</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='date' office:date-value='2024-03-01'><text:p>03/01/24</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='time' office:time-value='PT18H00M00S'><text:p>18:00</text:p></table:table-cell>" +
            "</table:table-row><table:table-row>" +
            "<table:table-cell office:value-type='string'><text:p>one</text:p><text:p>two</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='boolean' office:boolean-value='true'><text:p>TRUE</text:p></table:table-cell>" +
            "<table:table-cell office:value-type='time' office:time-value='-PT01H30M00S'><text:p>-01:30</text:p></table:table-cell>" +
            "</table:table-row><table:table-row>" +
            "<table:table-cell table:number-columns-spanned='2' office:value-type='string'><text:p>top</text:p></table:table-cell>" +
            "<table:covered-table-cell office:value-type='string'><text:p>hidden</text:p></table:covered-table-cell>" +
            "<table:table-cell office:value-type='string'><text:p>next</text:p></table:table-cell>" +
            "</table:table-row></table:table>" +
            "<table:table table:name='Other'><table:table-row><table:table-cell office:value-type='string'><text:p>x</text:p></table:table-cell></table:table-row></table:table>"));

        var sheets = xlsx.Xml("xl/workbook.xml").Descendants(Ods.Main + "sheet").ToList();
        Assert.Equal(new[] { "Data", "Other" }, sheets.Select(s => (string)s.Attribute("name")));
        var rels = xlsx.Xml("xl/_rels/workbook.xml.rels").Root.Elements().ToDictionary(e => (string)e.Attribute("Id"), e => (string)e.Attribute("Target"));
        // The second sheet's r:id must resolve through workbook.xml.rels to the second worksheet
        // part, and that part must also be declared in the content types.
        Assert.Equal("worksheets/sheet2.xml", rels[(string)sheets[1].Attribute(R + "id")]);
        Assert.Contains("/xl/worksheets/sheet2.xml", xlsx["[Content_Types].xml"]);

        var cells = Cells(xlsx, 1);
        Assert.Equal("Name", cells["A1"]);
        Assert.Equal("42.5", cells["B1"]);
        Assert.Equal("0.25", cells["C1"]);
        Assert.Equal("3.5", cells["D1"]);
        // Dates become day serials, so 2024-03-01 is 45352; times become fractions of a day, so
        // 18:00 is 18/24 = 0.75 and -01:30 is -1.5/24 = -0.0625.
        Assert.Equal("45352", cells["E1"]);
        Assert.Equal("0.75", cells["F1"]);
        // The two text:p paragraphs become one string joined by a line break; both \n and \r are
        // stripped so either newline form passes.
        Assert.Equal("onetwo", cells["A2"].Replace("\n", "").Replace("\r", ""));
        Assert.Equal("TRUE", cells["B2"]);
        Assert.Equal("-0.0625", cells["C2"]);
        // B3 held only the covered cell, so it has no entry and TryGetValue yields null.
        Assert.Equal(new[] { "top", null, "next" }, new[] { "A3", "B3", "C3" }.Select(r => cells.TryGetValue(r, out var v) ? v : null));
        Assert.Equal("x", Cells(xlsx, 2)["A1"]);
    }

    [Fact]
    public void RepeatedRowsAndCellsAreWrittenOncePerRepetitionButNotTheTrailingEmptyRun()
    {
        // Each row is 3 + 1021 = 1024 columns. Rows 1-2 hold three 7s, rows 3-7 are empty, row 8
        // has 'end' in C after two empty cells, and the last run of 1048568 rows brings the total
        // to 1048576; no empty row or cell may be written.
        var xlsx = Ods.Convert(Ods.Content(
            "<table:table table:name='T'>" +
            "<table:table-row table:number-rows-repeated='2'><table:table-cell table:number-columns-repeated='3' office:value-type='float' office:value='7'><text:p>7</text:p></table:table-cell>" +
            "<table:table-cell table:number-columns-repeated='1021'/></table:table-row>" +
            "<table:table-row table:number-rows-repeated='5'><table:table-cell table:number-columns-repeated='1024'/></table:table-row>" +
            "<table:table-row><table:table-cell table:number-columns-repeated='2'/><table:table-cell office:value-type='string'><text:p>end</text:p></table:table-cell></table:table-row>" +
            "<table:table-row table:number-rows-repeated='1048568'><table:table-cell table:number-columns-repeated='1024'/></table:table-row>" +
            "</table:table>"));

        var cells = Cells(xlsx, 1);
        Assert.Equal(new[] { "A1", "B1", "C1", "A2", "B2", "C2", "C8" }, cells.Keys);
        Assert.Equal("end", cells["C8"]);
        // Only 'end' goes to the shared strings; the 7s are stored as numbers.
        Assert.Single(xlsx.Xml("xl/sharedStrings.xml").Root.Elements(Ods.Main + "si"));
    }

    [Fact]
    public void CellTextIsCutToTheCellLimitWithoutSplittingACharacter()
    {
        // 32766 'a' plus the emoji, a surrogate pair of two UTF-16 units, would cross the
        // 32767-unit cell limit in the middle of the pair, so the emoji and everything after it
        // are dropped.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='T'><table:table-row><table:table-cell office:value-type='string'><text:p>" +
            new string('a', 32766) + "\U0001F600b</text:p></table:table-cell></table:table-row></table:table>"));
        Assert.Equal(new string('a', 32766), Cells(xlsx, 1)["A1"]);
    }

    [Theory]
    [InlineData("Sales: 2024/Q1?", "Sales 2024Q1")]
    [InlineData("A name that is much longer than thirty-one characters", "A name that is much longer than")]
    public void SheetNamesLoseForbiddenCharactersAndAreCut(string table, string sheet)
    {
        // ':', '/' and '?' are removed from the first name; the second is cut to its first 31
        // characters.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='" + table + "'/>"));
        Assert.Equal(sheet, (string)xlsx.Xml("xl/workbook.xml").Descendants(Ods.Main + "sheet").Single().Attribute("name"));
    }

    [Fact]
    public void SheetNamesThatMeetAfterCleaningAreNumbered()
    {
        // 'a/b' and 'ab' both clean to 'ab', and both names, the first one too, get a numbered
        // suffix.
        var xlsx = Ods.Convert(Ods.Content("<table:table table:name='a/b'/><table:table table:name='ab'/>"));
        Assert.Equal(new[] { "ab_1", "ab_2" }, xlsx.Xml("xl/workbook.xml").Descendants(Ods.Main + "sheet").Select(s => (string)s.Attribute("name")));
    }

    [Fact]
    public void WrongArgumentsAndMissingInputExitWithOne()
    {
        // No arguments, and an input path that does not exist, each make Main return 1.
        Assert.Equal(1, Program.Main(new string[0]));
        Assert.Equal(1, Program.Main(new[] { Path.Combine(Path.GetTempPath(), "no-such-file.ods"), Path.Combine(Path.GetTempPath(), "out.xlsx") }));
    }
}
