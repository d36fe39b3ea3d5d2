/*
 * Checks two features carried from content.xml into the .xlsx. Scenarios land on the sheet that
 * comes before the scenario tables. Tracked changes become revision headers and one revision log
 * per change. Row writes numeric cells, with null as an empty cell, Scenario builds a table whose
 * scenario covers its own B1:B2, and Info builds the author and time of a change. The tests follow
 * the parts as a reader would: from the workbook's relationships to revisionHeaders.xml, then by
 * each header's r:id through its .rels to a log.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class RevisionsTests
{
    /// <summary>
    /// R qualifies the r:id on each header, and Rels is the namespace of the .rels parts.
    /// </summary>
    static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    static readonly XNamespace Rels = "http://schemas.openxmlformats.org/package/2006/relationships";

    /// <summary>
    /// A null cell becomes an empty table-cell, which lets a row leave column A empty and put its
    /// value in B.
    /// </summary>
    static string Row(params string[] cells) =>
        "<table:table-row>" + string.Concat(cells.Select(c => c == null ? "<table:table-cell/>" :
            "<table:table-cell office:value-type='float' office:value='" + c + "'><text:p>" + c + "</text:p></table:table-cell>")) + "</table:table-row>";

    /// <summary>
    /// The scenario range always names the table itself, B1 to B2, and the two value rows fill
    /// exactly those cells. active is written as given, true or false.
    /// </summary>
    static string Scenario(string name, string comment, string active, string b1, string b2) =>
        "<table:table table:name='" + name + "'><table:scenario table:scenario-ranges='" + name + ".B1:" + name + ".B2' table:is-active='" + active +
        "' table:comment='" + comment + "'/>" + Row(null, b1) + Row(null, b2) + "</table:table>";

    [Fact]
    public void TwoScenariosOverTheSameCellsGoToTheSheetTheyFollow()
    {
        // Sheet1 is followed by Low and High. Both cover B1:B2, and High is the active one.
        var parts = Ods.Convert(Ods.Content("<table:table table:name='Sheet1'>" + Row("1", "10") + Row("2", "3") + "</table:table>" +
            Scenario("Low", "cheap", "false", "10", "3") + Scenario("High", "dear", "true", "20", "7")));

        var scenarios = parts.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "scenarios");
        // current is the zero-based index of the active scenario, here High, the second.
        Assert.Equal("1", (string)scenarios.Attribute("current"));
        // Each input cell carries the value the scenario's table holds at that address.
        Assert.Equal(new[] { "Low|cheap|B1=10 B2=3", "High|dear|B1=20 B2=7" }, scenarios.Elements(Ods.Main + "scenario").Select(s =>
            s.Attribute("name").Value + "|" + s.Attribute("comment").Value + "|" +
            string.Join(" ", s.Elements(Ods.Main + "inputCells").Select(i => i.Attribute("r").Value + "=" + i.Attribute("val").Value))));
        // The scenario tables themselves carry no scenarios of their own.
        Assert.Null(parts.Xml("xl/worksheets/sheet2.xml").Root.Element(Ods.Main + "scenarios"));
    }

    /// <summary>
    /// The change-info block gives a recorded change its author and time, which the header's
    /// userName and dateTime carry over.
    /// </summary>
    static string Info(string author, string date) =>
        "<office:change-info><dc:creator>" + author + "</dc:creator><dc:date>" + date + "</dc:date></office:change-info>";

    [Fact]
    public void RecordedChangesGiveAHeaderAndALogEach()
    {
        // The content change points at column 1, row 0 of table 0, counted from zero, which is B1.
        // The insertion adds a row at position 1, which is row 2.
        var parts = Ods.Convert(Ods.Content("<table:tracked-changes>" +
            "<table:cell-content-change table:id='ct1'><table:cell-address table:column='1' table:row='0' table:table='0'/>" + Info("Alice Author", "2024-03-01T10:00:00") +
            "<table:previous><table:change-track-table-cell office:value-type='float' office:value='1'/></table:previous></table:cell-content-change>" +
            "<table:insertion table:id='ct2' table:type='row' table:position='1' table:table='0'>" + Info("Bob", "2024-03-02T11:00:00") + "</table:insertion>" +
            "</table:tracked-changes><table:table table:name='Sheet1'>" + Row("5", "10") + Row(null, null) + Row("6", "3") + "</table:table>"));

        var headers = parts.Xml("xl/revisions/revisionHeaders.xml").Root.Elements(Ods.Main + "header").ToList();
        // There is one header per change, in document order.
        Assert.Equal(new[] { "Alice Author 2024-03-01T10:00:00", "Bob 2024-03-02T11:00:00" }, headers.Select(h => h.Attribute("userName").Value + " " + h.Attribute("dateTime").Value));
        var targets = parts.Xml("xl/revisions/_rels/revisionHeaders.xml.rels").Root.Elements(Rels + "Relationship")
            .ToDictionary(r => r.Attribute("Id").Value, r => "xl/revisions/" + r.Attribute("Target").Value);
        // Each header's r:id resolves through revisionHeaders.xml.rels to a log path, and each log
        // holds exactly one element.
        var logs = headers.Select(h => parts.Xml(targets[h.Attribute(R + "id").Value]).Root.Elements().Single()).ToList();
        // The old value 1 comes from table:previous and the new value 10 from the sheet's B1. The
        // default namespace declaration is removed before the text is compared.
        Assert.Equal("<rcc rId=\"1\" sId=\"1\"><oc r=\"B1\"><v>1</v></oc><nc r=\"B1\"><v>10</v></nc></rcc>", logs[0].ToString(SaveOptions.DisableFormatting).Replace(" xmlns=\"" + Ods.Main + "\"", ""));
        // Row position 1 becomes the full-width row A2:XFD2, XFD being the last .xlsx column.
        Assert.Equal("A2:XFD2 insertRow", logs[1].Attribute("ref").Value + " " + logs[1].Attribute("action").Value);

        Assert.Contains("revisions/revisionHeaders.xml", parts["xl/_rels/workbook.xml.rels"]);
        // The first log's path must be listed in the content types.
        Assert.Contains(targets.Values.First(), parts["[Content_Types].xml"]);
    }

    [Theory]
    [InlineData("<table:insertion table:type='column' table:position='2' table:count='2' table:table='0'>", "rrc C1:D1048576 insertCol")]
    [InlineData("<table:deletion table:type='row' table:position='0' table:table='0'>", "rrc A1:XFD1 deleteRow")]
    public void RowsAndColumnsBecomeRowColumnRevisions(string change, string expected)
    {
        // The closing tag has to match the element the case opened.
        string end = change.StartsWith("<table:insertion") ? "</table:insertion>" : "</table:deletion>";
        var parts = Ods.Convert(Ods.Content("<table:tracked-changes>" + change + Info("A", "2024-01-01T00:00:00") + end +
            "</table:tracked-changes><table:table table:name='S'>" + Row("1") + "</table:table>"));

        // There is one change, so there is exactly one revision log part.
        var log = parts.Keys.Single(k => k.StartsWith("xl/revisions/revisionLog"));
        var rrc = parts.Xml(log).Root.Elements().Single();
        // Column position 2 with count 2 covers C and D over all rows. Row position 0 deletes row
        // 1 across all columns.
        Assert.Equal(expected, rrc.Name.LocalName + " " + rrc.Attribute("ref").Value + " " + rrc.Attribute("action").Value);
    }

    [Fact]
    public void ChangedTextIsWrittenAsInlineStrings()
    {
        // Column 1, row 1 is B2. The sheet's two repeated rows of two repeated cells put the text
        // new there.
        var parts = Ods.Convert(Ods.Content("<table:tracked-changes><table:cell-content-change><table:cell-address table:column='1' table:row='1' table:table='0'/>" +
            Info("A", "2024-01-01T00:00:00") + "<table:previous><table:change-track-table-cell office:value-type='string'><text:p>old &amp; gone</text:p></table:change-track-table-cell></table:previous>" +
            "</table:cell-content-change></table:tracked-changes><table:table table:name='S'>" +
            "<table:table-row table:number-rows-repeated='2'><table:table-cell table:number-columns-repeated='2' office:value-type='string'><text:p>new</text:p></table:table-cell></table:table-row></table:table>"));

        var rcc = parts.Xml(parts.Keys.Single(k => k.StartsWith("xl/revisions/revisionLog"))).Root.Elements().Single();
        // The old text, with &amp; read back as &, and the new text are both written as inlineStr
        // cells.
        Assert.Equal(new[] { "oc B2 inlineStr old & gone", "nc B2 inlineStr new" }, rcc.Elements().Select(c =>
            c.Name.LocalName + " " + c.Attribute("r").Value + " " + c.Attribute("t").Value + " " + c.Value));
    }

    [Fact]
    public void EmptyTrackedChangesGiveNoPartsAndACellPastTheTableGetsAnEmptyNewValue()
    {
        var table = "<table:table table:name='S'>" + Row("1") + "</table:table>";
        // An empty tracked-changes element must add no part under xl/revisions/.
        Assert.DoesNotContain(Ods.Convert(Ods.Content("<table:tracked-changes/>" + table)).Keys, k => k.StartsWith("xl/revisions/"));

        // Column 3, row 4 is D5, outside the one-cell table, so the new value has no cell to read
        // from.
        var parts = Ods.Convert(Ods.Content("<table:tracked-changes><table:cell-content-change><table:cell-address table:column='3' table:row='4' table:table='0'/>" +
            Info("A", "2024-01-01T00:00:00") + "<table:previous><table:change-track-table-cell office:value-type='float' office:value='2'/></table:previous>" +
            "</table:cell-content-change></table:tracked-changes>" + table));
        var rcc = parts.Xml(parts.Keys.Single(k => k.StartsWith("xl/revisions/revisionLog"))).Root.Elements().Single();
        // Both the old and the new value elements are still written, in that order.
        Assert.Equal("oc nc", string.Join(" ", rcc.Elements().Select(c => c.Name.LocalName)));
    }
}
