/*
 * Feeds cell styles with style:map conditions, plus a styles document holding named cell styles
 * Big and Small, through the converter. It then checks the dxf entries in styles.xml and the
 * conditionalFormatting rules in the sheets. Style builds conditional automatic styles whose maps
 * apply Big first and Small after, and Convert wraps rows in a single table S. The tests cover how
 * maps become dxfs and rule ranges, how each condition becomes an operator and formulas, and that
 * number-style maps produce neither.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class ConditionalFormattingTests
{
    static readonly XNamespace M = Ods.Main;

    /// <summary>
    /// These are the named styles that the maps apply: Big sets a background and a bold colored
    /// font, and Small only italics. Their properties are what the dxfs hold.
    /// </summary>
    const string Named = "<office:document-styles " + Ods.Namespaces + "><office:styles>" +
        "<style:style style:name='Big' style:family='table-cell'><style:table-cell-properties fo:background-color='#ffcc00'/>" +
        "<style:text-properties fo:font-weight='bold' fo:color='#c00000'/></style:style>" +
        "<style:style style:name='Small' style:family='table-cell'><style:text-properties fo:font-style='italic'/></style:style>" +
        "</office:styles></office:document-styles>";

    /// <summary>
    /// The first condition applies Big and any later one applies Small, so rule order follows map
    /// order.
    /// </summary>
    static string Style(string name, params string[] conditions) =>
        "<style:style style:name='" + name + "' style:family='table-cell'>" +
        string.Concat(conditions.Select((c, i) => "<style:map style:condition='" + c + "' style:apply-style-name='" + (i == 0 ? "Big" : "Small") + "'/>")) +
        "</style:style>";

    /// <summary>
    /// Named is passed as the styles document, separate from the automatic styles inside content.
    /// </summary>
    static Dictionary<string, string> Convert(string rows, string automaticStyles) =>
        Ods.Convert(Ods.Content("<table:table table:name='S'>" + rows + "</table:table>", automaticStyles), Named);

    [Fact]
    public void MapsBecomeDxfsAndRulesOverTheCellsOfTheStyle()
    {
        // ce1 is used by no cell. ce2 is column B's default style and is also set on both cells of
        // rows 2 to 4, while A1 has no style at all.
        var parts = Ods.Convert(Ods.Content(
            "<table:table table:name='S'><table:table-column/><table:table-column table:default-cell-style-name='ce2'/>" +
            "<table:table-row><table:table-cell/><table:table-cell office:value-type='float' office:value='9'/></table:table-row>" +
            "<table:table-row table:number-rows-repeated='2'><table:table-cell table:number-columns-repeated='2' table:style-name='ce2'/></table:table-row>" +
            "<table:table-row><table:table-cell table:number-columns-repeated='2' table:style-name='ce2'/></table:table-row>" +
            "</table:table><table:table table:name='T'><table:table-row><table:table-cell/></table:table-row></table:table>",
            Style("ce1", "cell-content()&gt;5", "cell-content-is-between(1,2)") + Style("ce2", "cell-content()&gt;5", "cell-content-is-between(1,2)")), Named);

        var dxfs = parts.Xml("xl/styles.xml").Descendants(M + "dxf").ToList();
        // Each conditional style gets two dxfs, ce1 included even though no cell uses it, so ce2's
        // maps are dxfs 2 and 3.
        Assert.Equal(4, dxfs.Count);
        Assert.Equal(new[] { "b", "color" }, dxfs[2].Element(M + "font").Elements().Select(e => e.Name.LocalName));
        // Colors gain an FF alpha prefix: #c00000 becomes FFC00000, and the background #ffcc00
        // becomes FFFFCC00.
        Assert.Equal("FFC00000", (string)dxfs[2].Descendants(M + "color").Single().Attribute("rgb"));
        Assert.Equal("FFFFCC00", (string)dxfs[2].Descendants(M + "bgColor").Single().Attribute("rgb"));
        // Small's dxf holds only a font with italic.
        Assert.Equal("i", dxfs[3].Elements().Single().Elements().Single().Name.LocalName);

        var formatting = parts.Xml("xl/worksheets/sheet1.xml").Descendants(M + "conditionalFormatting").Single();
        // B1 takes ce2 from its column default. Rows 2 to 4 are joined into the single range
        // A2:B4.
        Assert.Equal("B1 A2:B4", (string)formatting.Attribute("sqref"));
        // The rules use ce2's dxfs 2 and 3 with priorities 3 and 4, and between writes its two
        // bounds as two formulas.
        Assert.Equal(new[] { "2 3 greaterThan 5", "3 4 between 1 2" }, formatting.Elements(M + "cfRule").Select(r =>
            string.Join(" ", new[] { (string)r.Attribute("dxfId"), (string)r.Attribute("priority"), (string)r.Attribute("operator") }.Concat(r.Elements(M + "formula").Select(f => f.Value)))));
        // The second sheet has no styled cells, so it gets no rules.
        Assert.Empty(parts.Xml("xl/worksheets/sheet2.xml").Descendants(M + "conditionalFormatting"));
    }

    /// <summary>
    /// Quoted strings keep their quotes and negative decimals pass through unchanged.
    /// is-true-formula still yields one dxf but no rule and no conditionalFormatting element.
    /// </summary>
    [Theory]
    [InlineData("cell-content()&lt;5", "lessThan 5")]
    [InlineData("cell-content()=&quot;a&quot;", "equal \"a\"")]
    [InlineData("cell-content()!=5", "notEqual 5")]
    [InlineData("cell-content()&lt;=5", "lessThanOrEqual 5")]
    [InlineData("cell-content()&gt;=-1.5", "greaterThanOrEqual -1.5")]
    [InlineData("cell-content-is-between(1,2)", "between 1 2")]
    [InlineData("cell-content-is-not-between(0,10)", "notBetween 0 10")]
    [InlineData("is-true-formula([.A1]&gt;1)", null)]
    public void ConditionsBecomeOperatorsAndFormulas(string condition, string rule)
    {
        var parts = Convert("<table:table-row><table:table-cell table:style-name='ce1'/></table:table-row>", Style("ce1", condition));
        Assert.Single(parts.Xml("xl/styles.xml").Descendants(M + "dxf"));
        var formatting = parts.Xml("xl/worksheets/sheet1.xml").Descendants(M + "conditionalFormatting").ToList();
        var rules = formatting.Elements(M + "cfRule").Select(r =>
            string.Join(" ", new[] { (string)r.Attribute("operator") }.Concat(r.Elements(M + "formula").Select(f => f.Value))));
        Assert.Equal(rule == null ? new string[0] : new[] { rule }, rules);
        // Zero rules must also mean zero conditionalFormatting elements, not an empty one.
        Assert.Equal(rule == null ? 0 : 1, formatting.Count);
    }

    [Fact]
    public void WithoutAConditionalCellStyleThereAreNoDxfsNorRules()
    {
        // The only map here sits on number style N0, which ce1 uses as its data style, not on a
        // cell style.
        var parts = Convert("<table:table-row><table:table-cell table:style-name='ce1' office:value-type='float' office:value='1'/></table:table-row>",
            "<number:number-style style:name='N0P0'><number:number/></number:number-style><number:number-style style:name='N0'><number:number/>" +
            "<style:map style:condition='value()&gt;=0' style:apply-style-name='N0P0'/></number:number-style>" +
            "<style:style style:name='ce1' style:family='table-cell' style:data-style-name='N0'/>");
        // Not even an empty dxfs element is written.
        Assert.Empty(parts.Xml("xl/styles.xml").Descendants(M + "dxfs"));
        Assert.Empty(parts.Xml("xl/worksheets/sheet1.xml").Descendants(M + "conditionalFormatting"));
    }
}
