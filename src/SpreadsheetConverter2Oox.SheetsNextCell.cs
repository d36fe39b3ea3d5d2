/*
 * Picks the cell that follows the current one and the cell number it carries. WriteNextCell looks
 * only at the immediate next sibling. A table cell goes to ApplySheetCellTemplates, and a covered
 * cell goes to ApplySheetCoveredCellTemplates; any other sibling leaves the method without output.
 * In both branches the column number is raised by one and the row navigator is passed as given.
 * The cell number comes from FollowingCellNumber, which uses HasValueType and IncrementsCellNumber
 * on the current node. Every other value is read as text and copied into a new text fragment
 * before the call.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI given to every text fragment built in this file; it is only passed along, never
    /// read here.
    /// </summary>
    private const string CellStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/cell.xsl";

    /// <summary>
    /// Every parameter except context and rowNumber is read through its string Value, so a caller
    /// may pass any node whose text holds the wanted value.
    /// </summary>
    private static void WriteNextCell(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator colNumber, XPathNavigator rowNumber, XPathNavigator cellNumber, XPathNavigator TableColumnTagNum, XPathNavigator MergeCell, XPathNavigator MergeCellStyle, XPathNavigator multilines, XPathNavigator hyperlinkStyle, XPathNavigator contentFontsCount, XPathNavigator styleFontsCount, XPathNavigator cellFormats, XPathNavigator cellStyles, XPathNavigator CheckIfConditional, XPathNavigator pivotCells) {
        FollowingSiblingIterator follSibling_16 = default(FollowingSiblingIterator);
        FollowingSiblingIterator follSibling_17 = default(FollowingSiblingIterator);
        FollowingSiblingIterator follSibling_18 = default(FollowingSiblingIterator);
        FollowingSiblingIterator follSibling_19 = default(FollowingSiblingIterator);

        // Only the first following sibling of any node type is examined, because the counter ends
        // the loop at the second, so a text node sitting before the next cell makes this test
        // fail.
        bool nextIsTableCell = false;
        int faInfoAnchor_1 = 0;
        follSibling_16.Create(context, runtime.GetTypeFilter(XPathNodeType.All));
        while (follSibling_16.MoveNext()) {
            faInfoAnchor_1++;
            if (faInfoAnchor_1 > 1)
                break;
            string a1 = follSibling_16.Current.Prefix;
            string a2 = follSibling_16.Current.LocalName;
            // The name is rebuilt as prefix:local-name and compared as a string, so a cell written
            // under another prefix does not match.
            if (string.Equals((a1.Length != 0)?a1 + ":" + a2:a2, "table:table-cell")) {
                nextIsTableCell = true;
                break;
            }
        }

        // This branch returns after its call, so the covered-cell test runs only when the next
        // sibling is not a table cell.
        if (nextIsTableCell) {
            // The target is the first following sibling that passes name filter 19; if none
            // passes, nothing is written.
            follSibling_18.Create(context, runtime.GetNameFilter(19));
            if (follSibling_18.MoveNext()) {
                // The column text is read as a number and raised by one, so "3" becomes "4"; text
                // that is not a number becomes "NaN".
                XPathNavigator expr_19_6 = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(colNumber.Value) + 1), CellStylesheetUri);
                XPathNavigator expr_20_4 = rowNumber;
                // The cell number is worked out from the current cell, not from the sibling being
                // handed on.
                string text_check_1 = FollowingCellNumber(runtime, context, cellNumber);
                ApplySheetCellTemplates(runtime, follSibling_18.Current, expr_19_6, expr_20_4, runtime.TextRtfConstruction(text_check_1, CellStylesheetUri), runtime.TextRtfConstruction(TableColumnTagNum.Value, CellStylesheetUri), runtime.TextRtfConstruction(MergeCell.Value, CellStylesheetUri), runtime.TextRtfConstruction(MergeCellStyle.Value, CellStylesheetUri), runtime.TextRtfConstruction(multilines.Value, CellStylesheetUri), runtime.TextRtfConstruction(hyperlinkStyle.Value, CellStylesheetUri), runtime.TextRtfConstruction(contentFontsCount.Value, CellStylesheetUri), runtime.TextRtfConstruction(styleFontsCount.Value, CellStylesheetUri), runtime.TextRtfConstruction(cellFormats.Value, CellStylesheetUri), runtime.TextRtfConstruction(cellStyles.Value, CellStylesheetUri), runtime.TextRtfConstruction(CheckIfConditional.Value, CellStylesheetUri), runtime.TextRtfConstruction(pivotCells.Value, CellStylesheetUri));
            }
            return;
        }

        bool nextIsCoveredCell = false;
        int faInfoAnchor_2 = 0;
        follSibling_17.Create(context, runtime.GetTypeFilter(XPathNodeType.All));
        while (follSibling_17.MoveNext()) {
            faInfoAnchor_2++;
            if (faInfoAnchor_2 > 1)
                break;
            string b1 = follSibling_17.Current.Prefix;
            string b2 = follSibling_17.Current.LocalName;
            if (string.Equals((b1.Length != 0)?b1 + ":" + b2:b2, "table:covered-table-cell")) {
                nextIsCoveredCell = true;
                break;
            }
        }

        if (nextIsCoveredCell) {
            follSibling_19.Create(context, runtime.GetNameFilter(50));
            if (follSibling_19.MoveNext()) {
                XPathNavigator expr_46_6 = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(colNumber.Value) + 1), CellStylesheetUri);
                XPathNavigator expr_47_4 = rowNumber;
                string text_check_2 = FollowingCellNumber(runtime, context, cellNumber);
                // Same argument shape as the table-cell call, with a literal "1" added between the
                // cell number and TableColumnTagNum.
                ApplySheetCoveredCellTemplates(runtime, follSibling_19.Current, expr_46_6, expr_47_4, runtime.TextRtfConstruction(text_check_2, CellStylesheetUri), runtime.TextRtfConstruction("1", CellStylesheetUri), runtime.TextRtfConstruction(TableColumnTagNum.Value, CellStylesheetUri), runtime.TextRtfConstruction(MergeCell.Value, CellStylesheetUri), runtime.TextRtfConstruction(MergeCellStyle.Value, CellStylesheetUri), runtime.TextRtfConstruction(multilines.Value, CellStylesheetUri), runtime.TextRtfConstruction(hyperlinkStyle.Value, CellStylesheetUri), runtime.TextRtfConstruction(contentFontsCount.Value, CellStylesheetUri), runtime.TextRtfConstruction(styleFontsCount.Value, CellStylesheetUri), runtime.TextRtfConstruction(cellFormats.Value, CellStylesheetUri), runtime.TextRtfConstruction(cellStyles.Value, CellStylesheetUri), runtime.TextRtfConstruction(CheckIfConditional.Value, CellStylesheetUri), runtime.TextRtfConstruction(pivotCells.Value, CellStylesheetUri));
            }
        }
    }

    /// <summary>
    /// Returns cellNumber's text either unchanged or plus one. Only a table:table-cell with at
    /// least one child matching atomized names 55 and 42 can increment. For example, value type
    /// "string" with cellNumber "5" gives "6", and value type "float" gives "5".
    /// </summary>
    private static string FollowingCellNumber(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator cellNumber) {
        bool increment = false;
        string a1 = context.Prefix;
        string a2 = context.LocalName;
        if (string.Equals((a1.Length != 0)?a1 + ":" + a2:a2, "table:table-cell")) {
            ElementContentIterator child_38_12 = default(ElementContentIterator);
            child_38_12.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            if (child_38_12.MoveNext()) {
                // Float is tested first and wins, and only a cell with none of the three types
                // falls through to IncrementsCellNumber.
                if (HasValueType(runtime, context, "float"))
                    increment = false;
                else if (HasValueType(runtime, context, "string") || HasValueType(runtime, context, "boolean"))
                    increment = true;
                else
                    increment = IncrementsCellNumber(runtime, context);
            }
        }
        return increment ? XsltConvert.ToString(XsltConvert.ToDouble(cellNumber.Value) + 1) : cellNumber.Value;
    }

    /// <summary>
    /// Returns true only when the matching child's text is not a number, contains no comma or
    /// percent sign, and the value type is not currency, date or time. For example, "abc" gives
    /// true, "7" gives false at the first test and "1,5" gives false at the comma test.
    /// </summary>
    private static bool IncrementsCellNumber(XmlQueryRuntime runtime, XPathNavigator context) {
        ElementContentIterator child_39_12 = default(ElementContentIterator);
        ElementContentIterator child_40_13 = default(ElementContentIterator);
        ElementContentIterator child_41_14 = default(ElementContentIterator);
        ElementContentIterator child_42_14 = default(ElementContentIterator);

        child_39_12.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        double t_433_10 = XsltConvert.ToDouble((!(child_39_12.MoveNext()))?"":child_39_12.Current.Value);
        // A missing child or non-numeric text converts to NaN, which fails both comparisons, so
        // only a non-zero number returns here.
        if (t_433_10 < 0 || t_433_10 > 0)
            return false;

        // This loop checks every matching child, not just the first, so any child reading exactly
        // zero, such as "0", returns false.
        child_40_13.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (child_40_13.MoveNext()) {
            if (XsltConvert.ToDouble(child_40_13.Current.Value) == 0)
                return false;
        }

        child_41_14.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        if (XsltFunctions.Contains((!(child_41_14.MoveNext()))?"":child_41_14.Current.Value, ","))
            return false;

        child_42_14.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        if (XsltFunctions.Contains((!(child_42_14.MoveNext()))?"":child_42_14.Current.Value, "%"))
            return false;

        if (HasValueType(runtime, context, "currency"))
            return false;
        if (HasValueType(runtime, context, "date"))
            return false;
        if (HasValueType(runtime, context, "time"))
            return false;
        return true;
    }

    /// <summary>
    /// The result is false when the attribute with atomized names 154 and 1 is missing; otherwise
    /// its value must equal valueType exactly.
    /// </summary>
    private static bool HasValueType(XmlQueryRuntime runtime, XPathNavigator context, string valueType) {
        // The attribute move happens on a navigator synced from context, so the caller's context
        // stays on the element for the checks that follow.
        XPathNavigator node = SyncToNavigator(null, context);
        return node.MoveToAttribute(runtime.GetAtomizedName(154), runtime.GetAtomizedName(1)) && string.Equals(node.Value, valueType);
    }
}
