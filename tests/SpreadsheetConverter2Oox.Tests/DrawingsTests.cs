/*
 * Checks how ODF draw frames become an XLSX drawing part with its anchors, relationships and
 * media. Convert puts frames either in table:shapes, anchored to the page, or inside the second
 * cell of the first row, adds extra parts such as embedded chart objects, and supplies the bytes
 * 'png' as the only picture in the package. Anchors lists the anchor elements of drawing1.xml in
 * document order, which the tests index by position. The cases cover pictures, text boxes, linked
 * pictures, OLE objects, anchor positions and the numbering of charts next to pictures.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class DrawingsTests
{
    static readonly XNamespace Xdr = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
    static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
    static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    /// <summary>
    /// A 2 cm by 1 cm frame at x 1 cm, y 0.5 cm that embeds Png from the package.
    /// </summary>
    const string Png = "Pictures/logo.png";
    const string Picture = "<draw:frame draw:name='Logo' svg:width='2cm' svg:height='1cm' svg:x='1cm' svg:y='0.5cm'><draw:image xlink:href='" + Png + "'/></draw:frame>";

    static Dictionary<string, string> Convert(string shapes, string cell, Dictionary<string, string> objects = null)
    {
        // Copying keeps the caller's dictionary unchanged, and the content.xml set here replaces
        // any content.xml in objects.
        var parts = new Dictionary<string, string>(objects ?? new Dictionary<string, string>())
        {
            ["content.xml"] = Ods.Content("<table:table table:name='S'><table:shapes>" + shapes + "</table:shapes><table:table-row>" +
                "<table:table-cell/><table:table-cell>" + cell + "</table:table-cell></table:table-row></table:table>"),
        };
        return Ods.Convert(parts, new Dictionary<string, byte[]> { [Png] = System.Text.Encoding.ASCII.GetBytes("png") });
    }

    static List<XElement> Anchors(Dictionary<string, string> xlsx) => xlsx.Xml("xl/drawings/drawing1.xml").Root.Elements().ToList();

    [Fact]
    public void WritesAPictureAndATextBox()
    {
        // end-cell-address gives the text box a two-cell anchor; text:s with c='2' becomes two
        // spaces and the span's text stays inline.
        var xlsx = Convert(Picture, "<draw:frame draw:name='Note' table:end-cell-address='S.D4'><draw:text-box>" +
            "<text:p>Check<text:s text:c='2'/>the <text:span>totals</text:span></text:p><text:p/><text:p>second line</text:p></draw:text-box></draw:frame>");

        // The worksheet refers to its drawing through relationship id d_rId1.
        Assert.Equal("d_rId1", (string)xlsx.Xml("xl/worksheets/sheet1.xml").Root.Element(Ods.Main + "drawing").Attribute(R + "id"));
        Assert.Contains("Target=\"../drawings/drawing1.xml\"", xlsx["xl/worksheets/_rels/sheet1.xml.rels"]);
        var anchors = Anchors(xlsx);
        var pic = anchors[0].Element(Xdr + "pic");
        Assert.Equal("Logo", (string)pic.Descendants(Xdr + "cNvPr").Single().Attribute("name"));
        Assert.Equal("rect", (string)pic.Descendants(A + "prstGeom").Single().Attribute("prst"));
        string id = (string)pic.Descendants(A + "blip").Single().Attribute(R + "embed");
        var rel = xlsx.Xml("xl/drawings/_rels/drawing1.xml.rels").Root.Elements().Single(e => (string)e.Attribute("Id") == id);
        Assert.EndsWith("/relationships/image", (string)rel.Attribute("Type"));
        // The image is copied under xl/media with a name ending in logo.png; Substring(3) strips
        // the leading ../ so the part can be read back and its bytes compared.
        Assert.Matches("^\\.\\./media/.+logo\\.png$", (string)rel.Attribute("Target"));
        Assert.Equal("png", xlsx["xl/" + ((string)rel.Attribute("Target")).Substring(3)]);
        Assert.Contains("<Default Extension=\"png\" ContentType=\"image/png\" />", xlsx["[Content_Types].xml"]);
        var sp = anchors[1].Element(Xdr + "sp");
        Assert.Equal("twoCellAnchor", anchors[1].Name.LocalName);
        Assert.Equal("1", (string)sp.Descendants(Xdr + "cNvSpPr").Single().Attribute("txBox"));
        var paragraphs = sp.Element(Xdr + "txBody").Elements(A + "p").ToList();
        Assert.Equal(new[] { "Check  the totals", "", "second line" }, paragraphs.Select(p => p.Value));
        // The empty paragraph still gets an end-paragraph run-properties element.
        Assert.NotNull(paragraphs[1].Element(A + "endParaRPr"));
    }

    [Theory]
    [InlineData("<draw:frame><draw:image xlink:href='" + Png + "'/></draw:frame>", "pic")]
    [InlineData("<draw:frame><draw:text-box><text:p>x</text:p></draw:text-box></draw:frame>", "sp")]
    [InlineData("<draw:frame><draw:object-ole xlink:href='./Object 1'/><draw:image xlink:href='" + Png + "'/></draw:frame>", null)]
    [InlineData("", null)]
    public void GivesEachFrameItsElement(string frame, string element)
    {
        var xlsx = Convert(frame, "");

        // Child 2 of the one-cell anchor follows from and ext. A frame holding an OLE object
        // yields no drawing at all, even with its fallback image, and an empty shapes list yields
        // no drawing part, relationships or drawing reference.
        Assert.Equal(element, xlsx.ContainsKey("xl/drawings/drawing1.xml") ? Anchors(xlsx).Single().Elements().ElementAt(2).Name.LocalName : null);
        Assert.Equal(element != null, xlsx.ContainsKey("xl/drawings/_rels/drawing1.xml.rels"));
        Assert.Equal(element != null, xlsx["xl/worksheets/sheet1.xml"].Contains("<drawing "));
        // Only an embedded picture adds parts under xl/media.
        Assert.Equal(element == "pic", xlsx.Keys.Any(k => k.StartsWith("xl/media/")));
    }

    [Theory]
    [InlineData("../../outside/photo.jpg", "../outside/photo.jpg")]
    [InlineData("http://example.org/photo.jpg", "http://example.org/photo.jpg")]
    public void LinkedPictureGetsAnExternalRelationshipAndNoCopy(string href, string target)
    {
        // A relative href loses one leading ../ and an absolute URL is kept as it is; the blip
        // uses r:link instead of r:embed and nothing is copied into the package.
        var xlsx = Convert("<draw:frame><draw:image xlink:href='" + href + "'/></draw:frame>", "");

        string id = (string)Anchors(xlsx).Single().Descendants(A + "blip").Single().Attribute(R + "link");
        var rel = xlsx.Xml("xl/drawings/_rels/drawing1.xml.rels").Root.Elements().Single();
        Assert.Equal(id + " External " + target, (string)rel.Attribute("Id") + " " + (string)rel.Attribute("TargetMode") + " " + (string)rel.Attribute("Target"));
        Assert.DoesNotContain(xlsx.Keys, k => k.StartsWith("xl/media/"));
        Assert.DoesNotContain("image/", xlsx["[Content_Types].xml"]);
    }

    [Theory]
    [InlineData(Picture, "", "oneCellAnchor", "0 714375 0 104775")]
    [InlineData("", Picture, "oneCellAnchor", "1 360000 0 180000")]
    [InlineData("", "<draw:frame svg:width='2cm' svg:height='1cm' svg:x='10dpt' svg:y='0.5cm'><draw:image xlink:href='" + Png + "'/></draw:frame>", "oneCellAnchor", "1 127000 0 180000")]
    public void AnchorsAFrameInACellAtItAndOneOnThePageAtTheSheetStart(string shapes, string cell, string anchor, string from)
    {
        // from lists col, colOff, row and rowOff. The page-anchored frame starts in column 0, row
        // 0; the frame in B1 starts in column 1 with x 1 cm = 360000 EMU and y 0.5 cm = 180000
        // EMU, and 10dpt gives 127000 EMU, as 10 points at 12700 EMU each would.
        var found = Anchors(Convert(shapes, cell)).Single();

        Assert.Equal(anchor, found.Name.LocalName);
        Assert.Equal(from, string.Join(" ", found.Element(Xdr + "from").Elements().Select(e => e.Value)));
        // The 2 cm width is 720000 EMU in every case.
        Assert.Equal("720000", (string)found.Element(Xdr + "ext").Attribute("cx"));
    }

    [Fact]
    public void NumbersChartsWithoutThePictures()
    {
        // The picture in table:shapes comes first in the anchors, the chart frame, referring to
        // the chart object part, second.
        var xlsx = Convert(Picture, "<draw:frame><draw:object xlink:href='./Object 1'/></draw:frame>", new Dictionary<string, string>
        {
            ["Object 1/content.xml"] = "<office:document-content " + Ods.Namespaces + "><office:body><office:chart><chart:chart chart:class='chart:bar'/></office:chart></office:body></office:document-content>",
        });

        var ids = Anchors(xlsx).Select(a => (string)a.Descendants(Xdr + "cNvPr").Single().Attribute("id"));
        // Shape ids start at 2 in anchor order, but the chart's relationship is rId1 and its part
        // chart1.xml, numbered as if the picture were not there.
        Assert.Equal(new[] { "2", "3" }, ids);
        Assert.Equal("rId1", (string)Anchors(xlsx)[1].Descendants().Single(e => e.Name.LocalName == "chart").Attribute(R + "id"));
        Assert.Contains("Target=\"../charts/chart1.xml\"", xlsx["xl/drawings/_rels/drawing1.xml.rels"]);
        Assert.True(xlsx.ContainsKey("xl/charts/chart1.xml"));
    }
}
