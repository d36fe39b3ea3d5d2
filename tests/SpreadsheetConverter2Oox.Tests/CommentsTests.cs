/*
 * Converts sheets holding cell annotations and text links, then checks the comments, VML drawing,
 * hyperlink and relationship parts they produce. NotesSheet is shared by the note tests. Linked
 * builds a sheet whose B1 links to a given href, plus a second sheet that internal links can point
 * at. The assertions follow relationship ids from the sheet to the comments and VML parts and to
 * external link targets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class CommentsTests
{
    static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    static readonly XNamespace Rels = "http://schemas.openxmlformats.org/package/2006/relationships";
    /// <summary>
    /// The namespace of the ClientData elements inside VML shapes.
    /// </summary>
    static readonly XNamespace X = "urn:schemas-microsoft-com:office:excel";

    // A1: note by a named author, with a span (rich text); C4 (after two repeated rows and two repeated cells): a note of two paragraphs.
    const string NotesSheet =
        "<table:table table:name='Sheet1'>" +
        "<table:table-row><table:table-cell office:value-type='string'><office:annotation><dc:creator>Alice Author</dc:creator>" +
        "<dc:date>2024-01-02T00:00:00</dc:date><text:p>Note by <text:span text:style-name='T1'>Alice</text:span></text:p></office:annotation><text:p>first</text:p></table:table-cell></table:table-row>" +
        "<table:table-row table:number-rows-repeated='2'><table:table-cell/></table:table-row>" +
        "<table:table-row><table:table-cell table:number-columns-repeated='2'/><table:table-cell office:value-type='string'>" +
        "<office:annotation office:display='true'><text:p>Line one</text:p><text:p>Line two</text:p></office:annotation><text:p>second</text:p></table:table-cell></table:table-row>" +
        "</table:table>";

    /// <summary>
    /// A1 stays empty so the linked cell is B1; the internal-link test replaces that empty cell.
    /// </summary>
    static string Linked(string href) =>
        "<table:table table:name='Sheet1'><table:table-row><table:table-cell/><table:table-cell office:value-type='string'><text:p>" +
        "<text:a xlink:href='" + href + "' xlink:type='simple'>link</text:a></text:p></table:table-cell></table:table-row></table:table>" +
        "<table:table table:name='Sheet2'><table:table-row><table:table-cell/></table:table-row></table:table>";

    [Fact]
    public void NotesBecomeCommentsWithTheirCellAuthorAndText()
    {
        // Automatic text style T1 is passed so that the span in the first note has formatting to
        // carry into a run.
        var xlsx = Ods.Convert(Ods.Content(NotesSheet, "<style:style style:name='T1' style:family='text'><style:text-properties fo:font-weight='bold'/></style:style>"));
        var comments = xlsx.Xml("xl/comments1.xml").Root;
        // A note without dc:creator gets an empty author, listed after the named one.
        Assert.Equal(new[] { "Alice Author", "" }, comments.Element(Ods.Main + "authors").Elements().Select(a => a.Value));
        var list = comments.Descendants(Ods.Main + "comment").ToList();
        // C4 results from two repeated rows and two repeated cells before the second note.
        Assert.Equal(new[] { "A1", "C4" }, list.Select(c => (string)c.Attribute("ref")));
        Assert.Equal(new[] { "0", "1" }, list.Select(c => (string)c.Attribute("authorId")));
        Assert.Null(list[0].Attribute("noteId"));
        Assert.Equal("Note by Alice", list[0].Element(Ods.Main + "text").Value);
        // The span splits the first note into r runs, while its text still reads as one string.
        Assert.NotEmpty(list[0].Element(Ods.Main + "text").Elements(Ods.Main + "r"));
        // The two paragraphs of the second note end up in a single t element rather than in runs.
        Assert.Single(list[1].Element(Ods.Main + "text").Elements(Ods.Main + "t"));
        Assert.Contains("Line one", list[1].Value);
        Assert.Contains("Line two", list[1].Value);
        var rels = xlsx.Xml("xl/worksheets/_rels/sheet1.xml.rels").Root.Elements(Rels + "Relationship");
        Assert.Contains(rels, r => (string)r.Attribute("Target") == "../comments1.xml");
        var vml = rels.Single(r => ((string)r.Attribute("Target")).EndsWith("vmlDrawing1.vml"));
        var legacy = xlsx.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "legacyDrawing");
        // The sheet's legacyDrawing must carry the same relationship id as the rels entry for the
        // VML drawing.
        Assert.Equal((string)vml.Attribute("Id"), (string)legacy.Attribute(R + "id"));
    }

    [Fact]
    public void EachNoteHasAVmlShapeAtItsCellHiddenUnlessShown()
    {
        var vml = XDocument.Parse(Ods.Convert(Ods.Content(NotesSheet))["xl/drawings/vmlDrawing1.vml"]);
        var notes = vml.Descendants(X + "ClientData").ToList();
        // VML rows and columns are zero-based: A1 is 0:0, and C4 is row 3, column 2.
        Assert.Equal(new[] { "0:0", "3:2" }, notes.Select(n => n.Element(X + "Row").Value + ":" + n.Element(X + "Column").Value));
        // Only the second note, which has office:display='true', carries a Visible element.
        Assert.Equal(new[] { false, true }, notes.Select(n => n.Element(X + "Visible") != null));
        Assert.All(notes, n => Assert.Equal("Note", (string)n.Attribute("ObjectType")));
    }

    [Fact]
    public void LinkedCellsGetHyperlinksToTheirRelationshipOrLocation()
    {
        // Replace turns the empty A1 into a link to '#Sheet2.A1', so the sheet has one internal
        // and one external link.
        var xlsx = Ods.Convert(Ods.Content(Linked("https://example.org/report").Replace("<table:table-cell/><table:table-cell", "<table:table-cell office:value-type='string'><text:p><text:a xlink:href='#Sheet2.A1'>in</text:a></text:p></table:table-cell><table:table-cell")));
        var links = xlsx.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "hyperlinks").Elements().ToList();
        Assert.Equal(new[] { "A1", "B1" }, links.Select(l => (string)l.Attribute("ref")));
        // In the internal link, the dot separator becomes '!', and the link uses location instead
        // of a relationship.
        Assert.Equal("Sheet2!A1", (string)links[0].Attribute("location"));
        // The external link instead points through r:id to a relationship in the sheet's rels
        // part.
        var id = (string)links[1].Attribute(R + "id");
        var rel = xlsx.Xml("xl/worksheets/_rels/sheet1.xml.rels").Root.Elements(Rels + "Relationship").Single(r => (string)r.Attribute("Id") == id);
        Assert.Equal("https://example.org/report", (string)rel.Attribute("Target"));
        Assert.Equal("External", (string)rel.Attribute("TargetMode"));
    }

    /// <summary>
    /// In a web address, the space is dropped and the angle brackets are percent-encoded. A leading
    /// ../ is removed and %20 is decoded. An absolute path becomes a file URI with backslash
    /// separators, and a plain relative path only gets backslashes.
    /// </summary>
    [Theory]
    [InlineData("https://example.org/a b&lt;c&gt;", "https://example.org/ab%3Cc%3E")]
    [InlineData("../my%20file.ods", "my file.ods")]
    [InlineData("/home/u/my%20file.ods", "file:///home\\u\\my file.ods")]
    [InlineData("docs/a.ods", "docs\\a.ods")]
    public void LinkTargetsAreCleanedAsTheCodeDoes(string href, string target)
    {
        var xlsx = Ods.Convert(Ods.Content(Linked(href)));
        var id = (string)xlsx.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "hyperlinks").Element(Ods.Main + "hyperlink").Attribute(R + "id");
        var rel = xlsx.Xml("xl/worksheets/_rels/sheet1.xml.rels").Root.Elements(Rels + "Relationship").Single(r => (string)r.Attribute("Id") == id);
        Assert.Equal(target, (string)rel.Attribute("Target"));
    }
}
