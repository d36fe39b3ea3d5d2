/*
 * Routes query table nodes to their defined-name writers and holds lazily computed global values.
 * Four dispatch variants pick a writer by element name (cell, covered cell or row) and differ only
 * in how they place their incoming parameters into the writer's four arguments, filling gaps with
 * empty strings. Other nodes get fixed rules: roots and elements recurse through the parameterless
 * variant, and attribute, text and whitespace nodes write their value. Each global accessor checks
 * its own runtime slot, computes the value on the first call, stores it with SetGlobalValue and
 * returns the stored value afterwards, so each value is built once per runtime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.CodeDom.Compiler;

public static partial class SpreadsheetConverter2Oox {
    
    /// <summary>
    /// This is the variant every fallback recurses through. All four writer arguments are empty
    /// strings, so parameters given to an outer call do not reach descendants.
    /// </summary>
    private static void ApplyQueryTableTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator node) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence case0First = null;
        XmlQueryItemSequence case0Second = null;
        XmlQueryItemSequence case0Third = null;
        XmlQueryItemSequence case0Fourth = null;
        XmlQueryItemSequence case1First = null;
        XmlQueryItemSequence case1Second = null;
        XmlQueryItemSequence case1Third = null;
        XmlQueryItemSequence case1Fourth = null;
        XmlQueryItemSequence case2First = null;
        XmlQueryItemSequence case2Second = null;
        XmlQueryItemSequence case2Third = null;
        XmlQueryItemSequence case2Fourth = null;
        ContentIterator children = default(ContentIterator);

        // Elements named by index 33 give case 2, 189 give case 1 and 15 give case 0. Any other
        // node or name gives -1, which leaves the switch and reaches the node-type rules below.
        switch ((node.NodeType == XPathNodeType.Element) ? (runtime.IsQNameEqual(node, 33, 10) ? 2 : (runtime.IsQNameEqual(node, 189, 10) ? 1 : (runtime.IsQNameEqual(node, 15, 10) ? 0 : -1))) : -1) {
            case 0: {
                // Fresh single-item sequences holding the empty string stand in for every writer
                // argument in this variant.
                case0First = XmlQueryItemSequence.CreateOrReuse(case0First, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case0Second = XmlQueryItemSequence.CreateOrReuse(case0Second, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case0Third = XmlQueryItemSequence.CreateOrReuse(case0Third, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case0Fourth = XmlQueryItemSequence.CreateOrReuse(case0Fourth, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                // The writer produces the whole output for a matching row; returning skips the
                // fallback rules.
                SpreadsheetConverter2Oox.WriteRowQueryTableDefinedNames(runtime, node, case0First, case0Second, case0Third, case0Fourth);
                return;
            }
            case 1: {
                case1First = XmlQueryItemSequence.CreateOrReuse(case1First, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case1Second = XmlQueryItemSequence.CreateOrReuse(case1Second, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case1Third = XmlQueryItemSequence.CreateOrReuse(case1Third, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case1Fourth = XmlQueryItemSequence.CreateOrReuse(case1Fourth, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                SpreadsheetConverter2Oox.WriteCoveredCellQueryTableDefinedNames(runtime, node, case1First, case1Second, case1Third, case1Fourth);
                return;
            }
            case 2: {
                case2First = XmlQueryItemSequence.CreateOrReuse(case2First, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case2Second = XmlQueryItemSequence.CreateOrReuse(case2Second, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case2Third = XmlQueryItemSequence.CreateOrReuse(case2Third, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case2Fourth = XmlQueryItemSequence.CreateOrReuse(case2Fourth, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                SpreadsheetConverter2Oox.WriteCellQueryTableDefinedNames(runtime, node, case2First, case2Second, case2Third, case2Fourth);
                return;
            }
        }
        // Mask 508 has the XPathNodeType bits for Attribute through Comment set, so this test is
        // true only for Root and Element, which recurse into their children.
        if (((1 << ((int) node.NodeType)) & 508) == 0) {
            children.Create(node);
            while (children.MoveNext()) {
                SpreadsheetConverter2Oox.ApplyQueryTableTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << ((int) node.NodeType)) & 395) == 0) {
            // Mask 395 covers Root, Element, Namespace, ProcessingInstruction and Comment. The
            // nodes reaching this write are Attribute, Text, SignificantWhitespace and Whitespace;
            // namespaces, comments and processing instructions write nothing.
            output.WriteString(node.Value);
        }
    }
    /// <summary>
    /// For rows, itemsParam goes first and the second argument is empty. For cells and covered
    /// cells, firstParam goes first and itemsParam second. thirdParam and fourthParam pass through
    /// unchanged in every case.
    /// </summary>
    private static void ApplyQueryTableFirstCellTemplates(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator firstParam, IList<XPathItem> itemsParam, XPathNavigator thirdParam, XPathNavigator fourthParam) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence case0Items = null;
        XmlQueryNodeSequence case0Third = null;
        XmlQueryNodeSequence case0Fourth = null;
        XmlQueryNodeSequence case1First = null;
        XmlQueryNodeSequence case1Third = null;
        XmlQueryNodeSequence case1Fourth = null;
        XmlQueryNodeSequence case2First = null;
        XmlQueryNodeSequence case2Third = null;
        XmlQueryNodeSequence case2Fourth = null;
        ContentIterator children = default(ContentIterator);

        switch ((node.NodeType == XPathNodeType.Element) ? (runtime.IsQNameEqual(node, 33, 10) ? 2 : (runtime.IsQNameEqual(node, 189, 10) ? 1 : (runtime.IsQNameEqual(node, 15, 10) ? 0 : -1))) : -1) {
            case 0: {
                // Rows do not receive firstParam from this variant.
                case0Items = XmlQueryItemSequence.CreateOrReuse(case0Items, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case0Third = XmlQueryNodeSequence.CreateOrReuse(case0Third, thirdParam);
                case0Fourth = XmlQueryNodeSequence.CreateOrReuse(case0Fourth, fourthParam);
                SpreadsheetConverter2Oox.WriteRowQueryTableDefinedNames(runtime, node, itemsParam, case0Items, case0Third, case0Fourth);
                return;
            }
            case 1: {
                case1First = XmlQueryNodeSequence.CreateOrReuse(case1First, firstParam);
                case1Third = XmlQueryNodeSequence.CreateOrReuse(case1Third, thirdParam);
                case1Fourth = XmlQueryNodeSequence.CreateOrReuse(case1Fourth, fourthParam);
                // itemsParam is passed as received, without being rewrapped.
                SpreadsheetConverter2Oox.WriteCoveredCellQueryTableDefinedNames(runtime, node, case1First, itemsParam, case1Third, case1Fourth);
                return;
            }
            case 2: {
                case2First = XmlQueryNodeSequence.CreateOrReuse(case2First, firstParam);
                case2Third = XmlQueryNodeSequence.CreateOrReuse(case2Third, thirdParam);
                case2Fourth = XmlQueryNodeSequence.CreateOrReuse(case2Fourth, fourthParam);
                SpreadsheetConverter2Oox.WriteCellQueryTableDefinedNames(runtime, node, case2First, itemsParam, case2Third, case2Fourth);
                return;
            }
        }
        // The same fallback as the other variants; recursion drops every parameter given to this
        // call.
        if (((1 << ((int) node.NodeType)) & 508) == 0) {
            children.Create(node);
            while (children.MoveNext()) {
                SpreadsheetConverter2Oox.ApplyQueryTableTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << ((int) node.NodeType)) & 395) == 0) {
            output.WriteString(node.Value);
        }
    }
    /// <summary>
    /// Rows receive firstParam and secondParam in order. Cells and covered cells receive an empty
    /// first argument with firstParam moved to the second slot, and secondParam is not used for
    /// them.
    /// </summary>
    private static void ApplyQueryTableTemplates(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator firstParam, XPathNavigator secondParam, XPathNavigator thirdParam, XPathNavigator fourthParam) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence case0First = null;
        XmlQueryNodeSequence case0Second = null;
        XmlQueryNodeSequence case0Third = null;
        XmlQueryNodeSequence case0Fourth = null;
        XmlQueryItemSequence case1Items = null;
        XmlQueryNodeSequence case1First = null;
        XmlQueryNodeSequence case1Third = null;
        XmlQueryNodeSequence case1Fourth = null;
        XmlQueryItemSequence case2Items = null;
        XmlQueryNodeSequence case2First = null;
        XmlQueryNodeSequence case2Third = null;
        XmlQueryNodeSequence case2Fourth = null;
        ContentIterator children = default(ContentIterator);

        switch ((node.NodeType == XPathNodeType.Element) ? (runtime.IsQNameEqual(node, 33, 10) ? 2 : (runtime.IsQNameEqual(node, 189, 10) ? 1 : (runtime.IsQNameEqual(node, 15, 10) ? 0 : -1))) : -1) {
            case 0: {
                case0First = XmlQueryNodeSequence.CreateOrReuse(case0First, firstParam);
                case0Second = XmlQueryNodeSequence.CreateOrReuse(case0Second, secondParam);
                case0Third = XmlQueryNodeSequence.CreateOrReuse(case0Third, thirdParam);
                case0Fourth = XmlQueryNodeSequence.CreateOrReuse(case0Fourth, fourthParam);
                SpreadsheetConverter2Oox.WriteRowQueryTableDefinedNames(runtime, node, case0First, case0Second, case0Third, case0Fourth);
                return;
            }
            case 1: {
                // The empty-string item takes the first slot, so the writer sees firstParam as its
                // second argument.
                case1Items = XmlQueryItemSequence.CreateOrReuse(case1Items, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case1First = XmlQueryNodeSequence.CreateOrReuse(case1First, firstParam);
                case1Third = XmlQueryNodeSequence.CreateOrReuse(case1Third, thirdParam);
                case1Fourth = XmlQueryNodeSequence.CreateOrReuse(case1Fourth, fourthParam);
                SpreadsheetConverter2Oox.WriteCoveredCellQueryTableDefinedNames(runtime, node, case1Items, case1First, case1Third, case1Fourth);
                return;
            }
            case 2: {
                case2Items = XmlQueryItemSequence.CreateOrReuse(case2Items, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case2First = XmlQueryNodeSequence.CreateOrReuse(case2First, firstParam);
                case2Third = XmlQueryNodeSequence.CreateOrReuse(case2Third, thirdParam);
                case2Fourth = XmlQueryNodeSequence.CreateOrReuse(case2Fourth, fourthParam);
                SpreadsheetConverter2Oox.WriteCellQueryTableDefinedNames(runtime, node, case2Items, case2First, case2Third, case2Fourth);
                return;
            }
        }
        // Unmatched roots and elements pass their children to the parameterless variant rather
        // than to this one.
        if (((1 << ((int) node.NodeType)) & 508) == 0) {
            children.Create(node);
            while (children.MoveNext()) {
                SpreadsheetConverter2Oox.ApplyQueryTableTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << ((int) node.NodeType)) & 395) == 0) {
            output.WriteString(node.Value);
        }
    }
    /// <summary>
    /// Rows receive secondParam first and an empty second argument; cells and covered cells receive
    /// firstParam and secondParam in order.
    /// </summary>
    private static void ApplyQueryTableNextCellTemplates(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator firstParam, XPathNavigator secondParam, XPathNavigator thirdParam, XPathNavigator fourthParam) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence case0Second = null;
        XmlQueryItemSequence case0Items = null;
        XmlQueryNodeSequence case0Third = null;
        XmlQueryNodeSequence case0Fourth = null;
        XmlQueryNodeSequence case1First = null;
        XmlQueryNodeSequence case1Second = null;
        XmlQueryNodeSequence case1Third = null;
        XmlQueryNodeSequence case1Fourth = null;
        XmlQueryNodeSequence case2First = null;
        XmlQueryNodeSequence case2Second = null;
        XmlQueryNodeSequence case2Third = null;
        XmlQueryNodeSequence case2Fourth = null;
        ContentIterator children = default(ContentIterator);

        switch ((node.NodeType == XPathNodeType.Element) ? (runtime.IsQNameEqual(node, 33, 10) ? 2 : (runtime.IsQNameEqual(node, 189, 10) ? 1 : (runtime.IsQNameEqual(node, 15, 10) ? 0 : -1))) : -1) {
            case 0: {
                case0Second = XmlQueryNodeSequence.CreateOrReuse(case0Second, secondParam);
                case0Items = XmlQueryItemSequence.CreateOrReuse(case0Items, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                case0Third = XmlQueryNodeSequence.CreateOrReuse(case0Third, thirdParam);
                case0Fourth = XmlQueryNodeSequence.CreateOrReuse(case0Fourth, fourthParam);
                // For rows, firstParam is not used and secondParam moves up to the first slot.
                SpreadsheetConverter2Oox.WriteRowQueryTableDefinedNames(runtime, node, case0Second, case0Items, case0Third, case0Fourth);
                return;
            }
            case 1: {
                case1First = XmlQueryNodeSequence.CreateOrReuse(case1First, firstParam);
                case1Second = XmlQueryNodeSequence.CreateOrReuse(case1Second, secondParam);
                case1Third = XmlQueryNodeSequence.CreateOrReuse(case1Third, thirdParam);
                case1Fourth = XmlQueryNodeSequence.CreateOrReuse(case1Fourth, fourthParam);
                // For covered cells all four parameters pass through in their original order, the
                // same as for cells.
                SpreadsheetConverter2Oox.WriteCoveredCellQueryTableDefinedNames(runtime, node, case1First, case1Second, case1Third, case1Fourth);
                return;
            }
            case 2: {
                case2First = XmlQueryNodeSequence.CreateOrReuse(case2First, firstParam);
                case2Second = XmlQueryNodeSequence.CreateOrReuse(case2Second, secondParam);
                case2Third = XmlQueryNodeSequence.CreateOrReuse(case2Third, thirdParam);
                case2Fourth = XmlQueryNodeSequence.CreateOrReuse(case2Fourth, fourthParam);
                SpreadsheetConverter2Oox.WriteCellQueryTableDefinedNames(runtime, node, case2First, case2Second, case2Third, case2Fourth);
                return;
            }
        }
        // The fallback rules are identical across all four variants.
        if (((1 << ((int) node.NodeType)) & 508) == 0) {
            children.Create(node);
            while (children.MoveNext()) {
                SpreadsheetConverter2Oox.ApplyQueryTableTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << ((int) node.NodeType)) & 395) == 0) {
            output.WriteString(node.Value);
        }
    }
    /// <summary>
    /// Returns a fragment holding the text '1.00', built on the first call and kept in global slot
    /// 2.
    /// </summary>
    private static XPathNavigator StylesheetVersion(XmlQueryRuntime runtime) {
        // IsGlobalComputed guards each slot, so the fragment is created at most once per runtime.
        if (!runtime.IsGlobalComputed(2)) {
            runtime.SetGlobalValue(2, runtime.TextRtfConstruction("1.00", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(2)));
    }
    /// <summary>
    /// Yields '1' when meta.xml contains, three element levels down, a non-empty value element
    /// accepted by IsCustomField, and '0' otherwise; '0' also results when meta.xml cannot be
    /// loaded.
    /// </summary>
    private static XPathNavigator HasCustomProperties(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(3)) {
            ElementContentIterator topElements = default(ElementContentIterator);
            ElementContentIterator childElements = default(ElementContentIterator);
            ElementContentIterator valueElements = default(ElementContentIterator);
            // found is also checked by the outer loops, so the scan stops at the first accepted
            // value.
            bool found = false;
            XPathNavigator meta = runtime.ExternalContext.GetDataSource("meta.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl");
            if ((meta != null)) {
                topElements.Create(meta, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                // The !found tests end the outer loops once the inner break has left the innermost
                // scan.
                while (!found && topElements.MoveNext()) {
                    childElements.Create(topElements.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (!found && childElements.MoveNext()) {
                        valueElements.Create(childElements.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(4));
                        while (valueElements.MoveNext()) {
                            // Empty values are rejected before IsCustomField is called, so it only
                            // sees non-empty candidates.
                            if (!string.Equals(valueElements.Current.Value, "") && IsCustomField(runtime, valueElements.Current)) {
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }
            // The result is stored as text, so callers compare the strings '1' and '0' rather than
            // a boolean.
            runtime.SetGlobalValue(3, runtime.TextRtfConstruction(found ? "1" : "0", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(3)));
    }
    
    /// <summary>
    /// Reads an attribute from the root of the default data source and caches it in slot 4; the
    /// cached value is the empty string when the attribute is absent.
    /// </summary>
    private static XPathNavigator StyleApplyStyleName(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(4)) {
            XPathNavigator attribute = null;
            XPathNavigator root = null;
            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            // MoveToRoot runs before the copy, so the lookup happens on the root node wherever the
            // default source was positioned.
            root.MoveToRoot();
            attribute = SyncToNavigator(attribute, root);
            runtime.SetGlobalValue(4, runtime.TextRtfConstruction(attribute.MoveToAttribute(runtime.GetAtomizedName(5), runtime.GetAtomizedName(6)) ? attribute.Value : "", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/cell.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(4)));
    }
    
    /// <summary>
    /// Caches the fixed text '0.07' in slot 5; the accessors below follow the same pattern, each
    /// with its own slot and literal.
    /// </summary>
    private static XPathNavigator dot(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(5)) {
            runtime.SetGlobalValue(5, runtime.TextRtfConstruction("0.07", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(5)));
    }
    
    /// <summary>
    /// Caches the text '0.282' in slot 6.
    /// </summary>
    private static XPathNavigator dash(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(6)) {
            runtime.SetGlobalValue(6, runtime.TextRtfConstruction("0.282", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(6)));
    }
    
    /// <summary>
    /// Caches the text '0.564' in slot 7.
    /// </summary>
    private static XPathNavigator longDash(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(7)) {
            runtime.SetGlobalValue(7, runtime.TextRtfConstruction("0.564", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(7)));
    }
    
    /// <summary>
    /// Caches the text '0.211' in slot 8.
    /// </summary>
    private static XPathNavigator distance(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(8)) {
            runtime.SetGlobalValue(8, runtime.TextRtfConstruction("0.211", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(8)));
    }
    
    /// <summary>
    /// Caches the text '0.15' in slot 9; vx through we repeat this with slots 10 to 17 and their
    /// own literals.
    /// </summary>
    private static XPathNavigator vw(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(9)) {
            runtime.SetGlobalValue(9, runtime.TextRtfConstruction("0.15", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(9)));
    }
    
    /// <summary>
    /// Caches the text '0.18' in slot 10.
    /// </summary>
    private static XPathNavigator vx(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(10)) {
            runtime.SetGlobalValue(10, runtime.TextRtfConstruction("0.18", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(10)));
    }
    
    private static XPathNavigator vy(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(11)) {
            runtime.SetGlobalValue(11, runtime.TextRtfConstruction("0.2", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(11)));
    }
    
    /// <summary>
    /// Caches the text '0.21' in slot 12.
    /// </summary>
    private static XPathNavigator vz(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(12)) {
            runtime.SetGlobalValue(12, runtime.TextRtfConstruction("0.21", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(12)));
    }
    
    private static XPathNavigator wa(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(13)) {
            runtime.SetGlobalValue(13, runtime.TextRtfConstruction("0.25", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(13)));
    }
    
    private static XPathNavigator wb(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(14)) {
            runtime.SetGlobalValue(14, runtime.TextRtfConstruction("0.3", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(14)));
    }
    
    /// <summary>
    /// Caches the text '0.31' in slot 15.
    /// </summary>
    private static XPathNavigator wc(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(15)) {
            runtime.SetGlobalValue(15, runtime.TextRtfConstruction("0.31", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(15)));
    }
    
    private static XPathNavigator wd(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(16)) {
            runtime.SetGlobalValue(16, runtime.TextRtfConstruction("0.35", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(16)));
    }
    
    private static XPathNavigator we(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(17)) {
            runtime.SetGlobalValue(17, runtime.TextRtfConstruction("0.4", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
        }
        return ((XPathNavigator) (runtime.GetGlobalValue(17)));
    }
    
    /// <summary>
    /// Registers a decimal format with picture '#.##', the texts 'Infinity' and 'NaN' for those
    /// values, and the given symbol characters, then caches the numeric handle the runtime returns
    /// in slot 18.
    /// </summary>
    private static double DecimalFormatterTwoPlaces1(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(18)) {
            runtime.SetGlobalValue(18, runtime.XsltFunctions.RegisterDecimalFormatter("#.##", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(18)));
    }
    
    /// <summary>
    /// The same registration as slot 18 but kept in its own slot 19, so each formatter is
    /// registered separately the first time it is requested.
    /// </summary>
    private static double DecimalFormatterTwoPlaces2(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(19)) {
            runtime.SetGlobalValue(19, runtime.XsltFunctions.RegisterDecimalFormatter("#.##", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(19)));
    }
    
    /// <summary>
    /// The same '#.##' format, registered on demand and cached in slot 20.
    /// </summary>
    private static double DecimalFormatterTwoPlaces3(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(20)) {
            runtime.SetGlobalValue(20, runtime.XsltFunctions.RegisterDecimalFormatter("#.##", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(20)));
    }
    
    /// <summary>
    /// The same '#.##' format, registered on demand and cached in slot 21.
    /// </summary>
    private static double DecimalFormatterTwoPlaces4(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(21)) {
            runtime.SetGlobalValue(21, runtime.XsltFunctions.RegisterDecimalFormatter("#.##", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(21)));
    }
    
    /// <summary>
    /// Uses the picture '#' instead of '#.##', so numbers are formatted without a fractional part;
    /// cached in slot 22.
    /// </summary>
    private static double DecimalFormatterWhole1(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(22)) {
            runtime.SetGlobalValue(22, runtime.XsltFunctions.RegisterDecimalFormatter("#", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(22)));
    }
    
    /// <summary>
    /// The same whole-number format, kept separately in slot 23.
    /// </summary>
    private static double DecimalFormatterWhole2(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(23)) {
            runtime.SetGlobalValue(23, runtime.XsltFunctions.RegisterDecimalFormatter("#", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(23)));
    }
    
    /// <summary>
    /// A further '#.##' registration, cached in slot 24.
    /// </summary>
    private static double DecimalFormatterTwoPlaces5(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(24)) {
            runtime.SetGlobalValue(24, runtime.XsltFunctions.RegisterDecimalFormatter("#.##", "Infinity", "NaN", ".,%‰0#;-"));
        }
        return ((double) (runtime.GetGlobalValue(24)));
    }
}
