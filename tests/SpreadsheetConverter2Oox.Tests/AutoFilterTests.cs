/*
 * Builds small ODS content documents that hold one or two tables and a database range, converts
 * them with Ods.Convert, and checks what the range turns into in the workbook. The checks cover
 * the autoFilter element, the sortState element and the hidden _xlnm._FilterDatabase defined name.
 * Each test passes table markup, a range address, optional button attributes and inner filter or
 * sort markup to Convert. It then reads worksheet or workbook XML back and compares it, mostly
 * through the flattened string from Describe. The autoFilter and the defined name appear only when
 * table:display-filter-buttons is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class AutoFilterTests
{
    /// <summary>
    /// The single header cell gives the named table a first row, and each test's range address
    /// refers to the table by this name.
    /// </summary>
    static string Table(string name) =>
        "<table:table table:name='" + name + "'><table:table-row><table:table-cell office:value-type='string'><text:p>Region</text:p></table:table-cell></table:table-row></table:table>";

    /// <summary>
    /// Every range is named r, and its extra attributes and child markup are spliced in as raw
    /// text. Content can therefore close this range and open a second one, as the single-autoFilter
    /// test does.
    /// </summary>
    static Dictionary<string, string> Convert(string tables, string address, string buttons, string content) =>
        Ods.Convert(Ods.Content(tables + "<table:database-ranges><table:database-range table:name='r' table:target-range-address='" + address + "' " +
            buttons + ">" + content + "</table:database-range></table:database-ranges>"));

    /// <summary>
    /// Worksheet parts are numbered from 1 in table order, so the second table is sheet2.xml.
    /// </summary>
    static XElement Sheet(Dictionary<string, string> xlsx, int number) => xlsx.Xml("xl/worksheets/sheet" + number + ".xml").Root;

    /// <summary>Each element under e with its attributes: "filters filter val=North".</summary>
    static string Describe(XElement e) =>
        string.Join(" ", e.DescendantsAndSelf().Select(x => x.Name.LocalName + string.Concat(x.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => " " + a.Name.LocalName + "=" + a.Value))));

    [Fact]
    public void RangeWithButtonsBecomesAutoFilterWithItsConditionsAndAHiddenFilterDatabaseName()
    {
        var xlsx = Convert(Table("Orders"), "Orders.A1:Orders.B4", "table:display-filter-buttons='true'",
            "<table:filter><table:filter-and><table:filter-condition table:field-number='0' table:value='North' table:operator='='/>" +
            "<table:filter-condition table:field-number='1' table:value='100' table:operator='&gt;'/></table:filter-and></table:filter>");

        // The '=' condition on field 0 becomes a plain filters list, while '>' on field 1 needs a
        // customFilter. Field numbers map straight to colId, and the range address loses its table
        // prefixes.
        Assert.Equal("autoFilter ref=A1:B4 filterColumn colId=0 filters filter val=North filterColumn colId=1 customFilters customFilter operator=greaterThan val=100",
            Describe(Sheet(xlsx, 1).Element(Ods.Main + "autoFilter")));
        // Describe skips text content, so the reference itself is checked on its own below;
        // localSheetId 0 is the zero-based index of the first sheet.
        Assert.Equal("definedNames definedName name=_xlnm._FilterDatabase localSheetId=0 hidden=1",
            Describe(xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "definedNames")));
        // The sheet name is quoted and both corners are made absolute.
        Assert.Equal("'Orders'!$A$1:$B$4", xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "definedNames").Value);
    }

    /// <summary>
    /// Each row traces one operator. contains wraps the value as *x*, and !begins negates the match
    /// and appends *. !empty compares against a single space, empty turns into a blank filter, and
    /// bottom percent becomes top10 with top=0.
    /// </summary>
    [Theory]
    [InlineData("!=", "x", "customFilters customFilter operator=notEqual val=x")]
    [InlineData("&lt;=", "5", "customFilters customFilter operator=lessThanOrEqual val=5")]
    [InlineData("contains", "x", "customFilters customFilter operator=equal val=*x*")]
    [InlineData("!begins", "x", "customFilters customFilter operator=notEqual val=x*")]
    [InlineData("!empty", "", "customFilters customFilter operator=notEqual val= ")]
    [InlineData("empty", "", "filters blank=1")]
    [InlineData("bottom percent", "10", "top10 top=0 percent=1 val=10")]
    public void OperatorsOfAConditionInsideFilterOrBecomeTheFilterColumn(string op, string value, string expected)
    {
        // field-number 2 must come out as colId 2, with exactly one child under filterColumn.
        var xlsx = Convert(Table("S"), "S.A1:S.C9", "table:display-filter-buttons='true'",
            "<table:filter><table:filter-or><table:filter-condition table:field-number='2' table:value='" + value + "' table:operator='" + op + "'/></table:filter-or></table:filter>");

        var column = Sheet(xlsx, 1).Element(Ods.Main + "autoFilter").Element(Ods.Main + "filterColumn");
        Assert.Equal("2", (string)column.Attribute("colId"));
        Assert.Equal(expected, Describe(column.Elements().Single()));
    }

    [Fact]
    public void RangeOfAnotherSheetFiltersThatSheetOnly()
    {
        // The &apos; entities quote a table name that contains a space, and the range is matched
        // to the second table by that name.
        var xlsx = Convert(Table("S") + Table("My Data"), "&apos;My Data&apos;.A1:&apos;My Data&apos;.B3", "table:display-filter-buttons='true'", "");

        Assert.Null(Sheet(xlsx, 1).Element(Ods.Main + "autoFilter"));
        Assert.Equal("autoFilter ref=A1:B3", Describe(Sheet(xlsx, 2).Element(Ods.Main + "autoFilter")));
        var name = xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "definedNames").Element(Ods.Main + "definedName");
        // localSheetId is zero-based, so the second sheet gives 1.
        Assert.Equal("1 'My Data'!$A$1:$B$3", (string)name.Attribute("localSheetId") + " " + name.Value);
    }

    [Fact]
    public void OnlyTheFirstRangeWithButtonsOfASheetBecomesItsAutoFilter()
    {
        // The second range, on A1:B3 of the same sheet, comes later and has no name. It yields
        // neither a second autoFilter nor a second defined name.
        var xlsx = Convert(Table("S"), "S.D1:S.E3", "table:display-filter-buttons='true'",
            "</table:database-range><table:database-range table:target-range-address='S.A1:S.B3' table:display-filter-buttons='true'>");

        Assert.Equal("autoFilter ref=D1:E3", string.Concat(Sheet(xlsx, 1).Elements(Ods.Main + "autoFilter").Select(Describe)));
        Assert.Equal("'S'!$D$1:$E$3", xlsx.Xml("xl/workbook.xml").Root.Element(Ods.Main + "definedNames").Element(Ods.Main + "definedName").Value);
        Assert.Single(xlsx.Xml("xl/workbook.xml").Root.Descendants(Ods.Main + "definedName"));
    }

    /// <summary>
    /// Sort-by field 1 maps to column B, and the sort ref starts at row 2, leaving the header row
    /// out. With buttons, the filter condition and sortState sit inside autoFilter. Without them,
    /// no autoFilter is written, the filter condition is dropped, and sortState stands directly
    /// under the worksheet.
    /// </summary>
    [Theory]
    [InlineData("table:display-filter-buttons='true'", "autoFilter ref=A1:B4 filterColumn colId=0 filters filter val=x sortState ref=A2:B4 sortCondition ref=B2:B4", "")]
    [InlineData("", "", "sortState ref=A2:B4 sortCondition ref=B2:B4")]
    public void SortStateGoesInsideTheAutoFilterOfARangeWithButtonsAndOutsideOtherwise(string buttons, string autoFilter, string sortState)
    {
        var xlsx = Convert(Table("S"), "S.A1:S.B4", buttons, "<table:filter><table:filter-condition table:field-number='0' table:value='x' table:operator='='/></table:filter>" +
            "<table:sort><table:sort-by table:field-number='1'/></table:sort>");

        var sheet = Sheet(xlsx, 1);
        Assert.Equal(autoFilter, string.Concat(sheet.Elements(Ods.Main + "autoFilter").Select(Describe)));
        Assert.Equal(sortState, string.Concat(sheet.Elements(Ods.Main + "sortState").Select(Describe)));
        // The defined name is searched for in the raw workbook text, so its presence follows the
        // buttons attribute alone.
        Assert.Equal(buttons != "", xlsx["xl/workbook.xml"].Contains("_xlnm._FilterDatabase"));
    }
}
