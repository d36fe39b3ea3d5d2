/*
 * Checks how the meta part of an ODF file becomes the docProps core, app and custom parts of the
 * XLSX package. Convert wraps the given meta elements in an office:document-meta root and converts
 * them together with a content part holding one empty sheet; passing null leaves the meta part
 * out. The tests trace where each field lands, how user-defined fields are typed by their value
 * type, and that parts, relationships and content types appear only when there is something to
 * write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class DocPropsTests
{
    /// <summary>
    /// Namespaces of the core, Dublin Core, extended (app), custom and variant-type vocabularies,
    /// used to find the written elements.
    /// </summary>
    static readonly XNamespace Cp = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
    static readonly XNamespace Dc = "http://purl.org/dc/elements/1.1/";
    static readonly XNamespace Dcterms = "http://purl.org/dc/terms/";
    static readonly XNamespace App = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
    static readonly XNamespace Custom = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
    static readonly XNamespace Vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";

    static Dictionary<string, string> Convert(string meta) =>
        Ods.Convert(Ods.Content("<table:table table:name='S'/>"),
            meta: meta == null ? null : "<office:document-meta " + Ods.Namespaces + " office:version='1.2'><office:meta>" + meta + "</office:meta></office:document-meta>");

    [Fact]
    public void WritesCoreAppAndCustomPropertiesFromMeta()
    {
        // Company goes to app.xml and Category to core.xml, so only Checked and Project are left
        // as custom properties.
        var xlsx = Convert(
            "<meta:creation-date>2024-03-05T10:20:30.5</meta:creation-date><dc:date>2024-04-06T11:22:33</dc:date>" +
            "<meta:editing-duration>PT1H5M20S</meta:editing-duration><meta:editing-cycles>7</meta:editing-cycles><meta:generator>Calc</meta:generator>" +
            "<dc:title>T</dc:title><dc:subject>S</dc:subject><meta:keyword>a</meta:keyword><meta:keyword>b</meta:keyword><dc:description>D</dc:description>" +
            "<meta:initial-creator>Ann</meta:initial-creator><dc:creator>Bob</dc:creator>" +
            "<meta:document-statistic meta:table-count='1' meta:page-count='2' meta:word-count='30'/>" +
            "<meta:user-defined meta:name='Company'>Acme</meta:user-defined><meta:user-defined meta:name='Category'>Reports</meta:user-defined>" +
            "<meta:user-defined meta:name='Checked' meta:value-type='boolean'>true</meta:user-defined><meta:user-defined meta:name='Project'>Apollo</meta:user-defined>");

        XElement core = xlsx.Xml("docProps/core.xml").Root;
        Assert.Equal(Cp + "coreProperties", core.Name);
        // The root must hold only elements, with no whitespace text between them.
        Assert.Equal("", string.Concat(core.Nodes().OfType<XText>()));
        // The creation date loses its .5 fraction and gets Z; editing-cycles gives the revision,
        // keywords are joined with ', ', initial-creator becomes creator and dc:creator becomes
        // lastModifiedBy.
        Assert.Equal(new[] { "2024-03-05T10:20:30Z", "2024-04-06T11:22:33Z", "7", "T", "S", "a, b", "D", "Ann", "Bob", "Reports" },
            new[] { Dcterms + "created", Dcterms + "modified", Cp + "revision", Dc + "title", Dc + "subject", Cp + "keywords", Dc + "description",
                    Dc + "creator", Cp + "lastModifiedBy", Cp + "category" }.Select(n => (string)core.Element(n)));

        XElement app = xlsx.Xml("docProps/app.xml").Root;
        Assert.Equal("", string.Concat(app.Nodes().OfType<XText>()));
        // PT1H5M20S gives TotalTime 65, counted in whole minutes with the 20 seconds dropped.
        Assert.Equal(new[] { "65", "Acme", "2", "30" }, new[] { "TotalTime", "Company", "Pages", "Words" }.Select(n => (string)app.Element(App + n)));

        var custom = xlsx.Xml("docProps/custom.xml").Root.Elements(Custom + "property").ToList();
        // pids start at 2 and follow the order of the remaining fields.
        Assert.Equal(new[] { "2:Checked:true", "3:Project:Apollo" },
            custom.Select(p => (string)p.Attribute("pid") + ":" + (string)p.Attribute("name") + ":" + p.Value));
        Assert.Contains("/docProps/custom.xml", xlsx["[Content_Types].xml"]);
        Assert.Contains("docProps/core.xml", xlsx["_rels/.rels"]);

        // Without a meta part neither core.xml nor custom.xml is written, and no relationship or
        // content type refers to core properties.
        var bare = Convert(null);
        Assert.False(bare.ContainsKey("docProps/core.xml") || bare.ContainsKey("docProps/custom.xml"));
        Assert.DoesNotContain("core-properties", bare["_rels/.rels"] + bare["[Content_Types].xml"]);
    }

    [Fact]
    public void WritesNoCustomPartWhenEveryFieldGoesToAppOrCore()
    {
        // Company goes to app.xml and 'Other' has no text, so nothing is left for custom.xml.
        var xlsx = Convert("<meta:user-defined meta:name='Company'>Acme</meta:user-defined><meta:user-defined meta:name='Other'></meta:user-defined>");
        Assert.False(xlsx.ContainsKey("docProps/custom.xml"));
        Assert.DoesNotContain("custom", xlsx["[Content_Types].xml"] + xlsx["_rels/.rels"]);
    }

    [Theory]
    [InlineData("float", "3.5", "r8", "3.5")]
    [InlineData("boolean", "false", "bool", "false")]
    [InlineData("date", "2024-05-01", "filetime", "2024-05-01T00:00:00Z")]
    [InlineData("date", "2024-05-01T08:09:10.25", "filetime", "2024-05-01T08:09:10Z")]
    [InlineData("time", "PT1H", "lpwstr", "PT1H")]
    [InlineData("string", "x", "lpwstr", "x")]
    public void TypesCustomPropertiesByValueType(string valueType, string text, string vt, string expected)
    {
        // Floats and booleans keep their text under r8 and bool; dates become filetime with a time
        // part and Z, any fraction dropped; a time stays its raw duration text as lpwstr.
        var xlsx = Convert("<meta:user-defined meta:name='P' meta:value-type='" + valueType + "'>" + text + "</meta:user-defined>");
        XElement value = xlsx.Xml("docProps/custom.xml").Root.Element(Custom + "property").Elements().Single();
        Assert.Equal(Vt + vt, value.Name);
        Assert.Equal(expected, value.Value);
    }

    [Theory]
    [InlineData("2024-03-05T10:20:30", "2024-03-05T10:20:30Z")]
    [InlineData("2024-03-05T10:20:30.123456789", "2024-03-05T10:20:30Z")]
    [InlineData("2024-03-05", "2024-03-05T00:00:00Z")]
    public void WritesCoreDatesAsW3cdtf(string odf, string expected)
    {
        // Fractions of any length are dropped and a bare date becomes midnight; xsi:type must name
        // dcterms:W3CDTF.
        XElement modified = Convert("<dc:date>" + odf + "</dc:date>").Xml("docProps/core.xml").Root.Element(Dcterms + "modified");
        Assert.Equal("dcterms:W3CDTF", (string)modified.Attribute(XName.Get("type", "http://www.w3.org/2001/XMLSchema-instance")));
        Assert.Equal(expected, modified.Value);
    }
}
