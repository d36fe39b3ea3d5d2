/*
 * Sends style nodes, template-style, to the cell-format (xf), cell-style and run-property writers.
 * The three cell-format dispatchers share one matching rule. An element of the first tested name
 * whose own attribute equals "table-cell" is written through WriteTableCellStyleXf, and an element
 * of a second tested name is skipped with its subtree. Any other node walks its children or copies
 * attribute, text and whitespace values. The three differ only in which of the writer's eighteen
 * slots after the position get caller navigators and which get empty strings, and their child
 * walks all continue in the parameterless variant. The cell-style entry dispatcher and the two
 * run-property dispatchers use the same match-then-fallback pattern with their own writers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Parameterless cell-format mode, which every cell-format child walk in the shown code enters.
    /// A matching table-cell style gets empty strings in slots one to fourteen, sixteen and
    /// seventeen. Its child elements of the collected name go in slot fifteen and again in slot
    /// eighteen, the same shape as the fourteen-navigator variant without the navigators.
    /// </summary>
    private static void ApplyTableCellStyleXfTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator node, double position) {
        XPathNavigator attribute = default;
        XmlQueryItemSequence value1 = default;
        XmlQueryItemSequence value2 = default;
        XmlQueryItemSequence value3 = default;
        XmlQueryItemSequence value4 = default;
        XmlQueryItemSequence value5 = default;
        XmlQueryItemSequence value6 = default;
        XmlQueryItemSequence value7 = default;
        XmlQueryItemSequence value8 = default;
        XmlQueryItemSequence value9 = default;
        XmlQueryItemSequence value10 = default;
        XmlQueryItemSequence value11 = default;
        XmlQueryItemSequence value12 = default;
        XmlQueryItemSequence value13 = default;
        XmlQueryItemSequence value14 = default;
        XmlQueryNodeSequence cellNodes = default;
        ElementContentIterator cellIterator = default;
        XmlQueryItemSequence value15 = default;
        XmlQueryItemSequence value16 = default;
        XmlQueryNodeSequence cellNodesCopy = default;
        ElementContentIterator cellIteratorCopy = default;
        ContentIterator childIterator = default;
        XmlQueryOutput output = runtime.Output;
        int match;
        // Only an element of the first tested name with its own attribute equal to "table-cell"
        // gets 1, and an element of the second tested name gets 0. Everything else, every
        // non-element included, gets -1.
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 16, 6)) {
                attribute = SyncToNavigator(attribute, node);
                if (attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(attribute.Value, "table-cell")) {
                    match = 1;
                }
                else {
                    match = -1;
                }
            }
            else {
                match = runtime.IsQNameEqual(node, 329, 28) ? 0 : -1;
            }
        }
        else {
            match = -1;
        }
        switch (match) {
            // Code 0 neither writes nor descends, so that element's whole subtree produces no
            // output in this mode.
            case 0: {
                break;
            }
            case 1: {
                XmlQueryRuntime callRuntime = runtime;
                XPathNavigator callNode = node;
                double callPosition = position;
                // Fourteen empty-string sequences fill the leading slots that the other variants
                // fill from navigators.
                value1 = XmlQueryItemSequence.CreateOrReuse(value1, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg1 = value1;
                value2 = XmlQueryItemSequence.CreateOrReuse(value2, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg2 = value2;
                value3 = XmlQueryItemSequence.CreateOrReuse(value3, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg3 = value3;
                value4 = XmlQueryItemSequence.CreateOrReuse(value4, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg4 = value4;
                value5 = XmlQueryItemSequence.CreateOrReuse(value5, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg5 = value5;
                value6 = XmlQueryItemSequence.CreateOrReuse(value6, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg6 = value6;
                value7 = XmlQueryItemSequence.CreateOrReuse(value7, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg7 = value7;
                value8 = XmlQueryItemSequence.CreateOrReuse(value8, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg8 = value8;
                value9 = XmlQueryItemSequence.CreateOrReuse(value9, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg9 = value9;
                value10 = XmlQueryItemSequence.CreateOrReuse(value10, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg10 = value10;
                value11 = XmlQueryItemSequence.CreateOrReuse(value11, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg11 = value11;
                value12 = XmlQueryItemSequence.CreateOrReuse(value12, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg12 = value12;
                value13 = XmlQueryItemSequence.CreateOrReuse(value13, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg13 = value13;
                value14 = XmlQueryItemSequence.CreateOrReuse(value14, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg14 = value14;
                cellNodes = XmlQueryNodeSequence.CreateOrReuse(cellNodes);
                XmlQueryNodeSequence target = cellNodes;
                // Child elements of the collected name are cloned into cellNodes for slot fifteen;
                // with no such children the writer receives an empty sequence.
                cellIterator.Create(node, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172));
                while (cellIterator.MoveNext()) {
                    target.AddClone(cellIterator.Current);
                    target = cellNodes;
                }
                XmlQueryNodeSequence argNodes = cellNodes;
                value15 = XmlQueryItemSequence.CreateOrReuse(value15, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg15 = value15;
                value16 = XmlQueryItemSequence.CreateOrReuse(value16, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg16 = value16;
                cellNodesCopy = XmlQueryNodeSequence.CreateOrReuse(cellNodesCopy);
                XmlQueryNodeSequence targetCopy = cellNodesCopy;
                // The same children are collected again into cellNodesCopy, so slot eighteen gets
                // its own sequence with the same content.
                cellIteratorCopy.Create(node, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172));
                while (cellIteratorCopy.MoveNext()) {
                    targetCopy.AddClone(cellIteratorCopy.Current);
                    targetCopy = cellNodesCopy;
                }
                // position passes through unchanged; when this call comes from a child walk, it is
                // the child's 1-based index as a double.
                WriteTableCellStyleXf(callRuntime, callNode, callPosition, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, arg14, argNodes, arg15, arg16, cellNodesCopy);
                break;
            }
            default: {
                // Mask 508 is zero only for Root (0) and Element (1), the only node kinds whose
                // children are walked.
                if ((1 << (int)node.NodeType & 508) == 0) {
                    // Positions count every child node from 1, so when whitespace text precedes
                    // the first style element, that element gets 2, not 1. The counter is
                    // converted to double for the position parameter.
                    int childPosition = 0;
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        childPosition++;
                        ApplyTableCellStyleXfTemplatesWithoutParameters(runtime, childIterator.Current, XsltConvert.ToDouble(childPosition));
                    }
                }
                else if ((1 << (int)node.NodeType & 395) == 0) {
                    // Mask 395 is clear only for attribute, text and whitespace nodes, so only
                    // those values are written here, with WriteString.
                    output.WriteString(node.Value);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Cell-format mode with thirteen caller navigators. nav1 to nav9 fill slots one to nine, and
    /// nav10 to nav13 fill slots twelve to fifteen. Slots ten, eleven, sixteen and seventeen get
    /// empty strings, and the collected child elements go in slot eighteen. Unlike the
    /// parameterless variant, no second copy of the children is passed, and slot fifteen holds
    /// nav13 instead of them.
    /// </summary>
    private static void ApplyTableCellStyleXfTemplatesWithParameters1To9And12To15(XmlQueryRuntime runtime, XPathNavigator node, double position, XPathNavigator nav1, XPathNavigator nav2, XPathNavigator nav3, XPathNavigator nav4, XPathNavigator nav5, XPathNavigator nav6, XPathNavigator nav7, XPathNavigator nav8, XPathNavigator nav9, XPathNavigator nav10, XPathNavigator nav11, XPathNavigator nav12, XPathNavigator nav13) {
        XPathNavigator attribute = default;
        XmlQueryNodeSequence nodes1 = default;
        XmlQueryNodeSequence nodes2 = default;
        XmlQueryNodeSequence nodes3 = default;
        XmlQueryNodeSequence nodes4 = default;
        XmlQueryNodeSequence nodes5 = default;
        XmlQueryNodeSequence nodes6 = default;
        XmlQueryNodeSequence nodes7 = default;
        XmlQueryNodeSequence nodes8 = default;
        XmlQueryNodeSequence nodes9 = default;
        XmlQueryItemSequence value1 = default;
        XmlQueryItemSequence value2 = default;
        XmlQueryNodeSequence nodes10 = default;
        XmlQueryNodeSequence nodes11 = default;
        XmlQueryNodeSequence nodes12 = default;
        XmlQueryNodeSequence nodes13 = default;
        XmlQueryItemSequence value3 = default;
        XmlQueryItemSequence value4 = default;
        XmlQueryNodeSequence cellNodes = default;
        ElementContentIterator cellIterator = default;
        ContentIterator childIterator = default;
        XmlQueryOutput output = runtime.Output;
        int match;
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 16, 6)) {
                attribute = SyncToNavigator(attribute, node);
                if (attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(attribute.Value, "table-cell")) {
                    match = 1;
                }
                else {
                    match = -1;
                }
            }
            else {
                match = runtime.IsQNameEqual(node, 329, 28) ? 0 : -1;
            }
        }
        else {
            match = -1;
        }
        switch (match) {
            case 0: {
                break;
            }
            case 1: {
                XmlQueryRuntime callRuntime = runtime;
                XPathNavigator callNode = node;
                double callPosition = position;
                // Each navigator is wrapped as a one-item sequence so that it fills one writer
                // slot.
                nodes1 = XmlQueryNodeSequence.CreateOrReuse(nodes1, nav1);
                XmlQueryNodeSequence arg1 = nodes1;
                nodes2 = XmlQueryNodeSequence.CreateOrReuse(nodes2, nav2);
                XmlQueryNodeSequence arg2 = nodes2;
                nodes3 = XmlQueryNodeSequence.CreateOrReuse(nodes3, nav3);
                XmlQueryNodeSequence arg3 = nodes3;
                nodes4 = XmlQueryNodeSequence.CreateOrReuse(nodes4, nav4);
                XmlQueryNodeSequence arg4 = nodes4;
                nodes5 = XmlQueryNodeSequence.CreateOrReuse(nodes5, nav5);
                XmlQueryNodeSequence arg5 = nodes5;
                nodes6 = XmlQueryNodeSequence.CreateOrReuse(nodes6, nav6);
                XmlQueryNodeSequence arg6 = nodes6;
                nodes7 = XmlQueryNodeSequence.CreateOrReuse(nodes7, nav7);
                XmlQueryNodeSequence arg7 = nodes7;
                nodes8 = XmlQueryNodeSequence.CreateOrReuse(nodes8, nav8);
                XmlQueryNodeSequence arg8 = nodes8;
                nodes9 = XmlQueryNodeSequence.CreateOrReuse(nodes9, nav9);
                XmlQueryNodeSequence arg9 = nodes9;
                // Slots ten and eleven are the leading slots this variant leaves as empty strings.
                value1 = XmlQueryItemSequence.CreateOrReuse(value1, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg10 = value1;
                value2 = XmlQueryItemSequence.CreateOrReuse(value2, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg11 = value2;
                nodes10 = XmlQueryNodeSequence.CreateOrReuse(nodes10, nav10);
                XmlQueryNodeSequence arg12 = nodes10;
                nodes11 = XmlQueryNodeSequence.CreateOrReuse(nodes11, nav11);
                XmlQueryNodeSequence arg13 = nodes11;
                nodes12 = XmlQueryNodeSequence.CreateOrReuse(nodes12, nav12);
                XmlQueryNodeSequence arg14 = nodes12;
                nodes13 = XmlQueryNodeSequence.CreateOrReuse(nodes13, nav13);
                XmlQueryNodeSequence arg15 = nodes13;
                value3 = XmlQueryItemSequence.CreateOrReuse(value3, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg16 = value3;
                value4 = XmlQueryItemSequence.CreateOrReuse(value4, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg17 = value4;
                cellNodes = XmlQueryNodeSequence.CreateOrReuse(cellNodes);
                XmlQueryNodeSequence target = cellNodes;
                // With no children of the collected name, slot eighteen receives an empty
                // sequence.
                cellIterator.Create(node, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172));
                while (cellIterator.MoveNext()) {
                    target.AddClone(cellIterator.Current);
                    target = cellNodes;
                }
                WriteTableCellStyleXf(callRuntime, callNode, callPosition, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, arg14, arg15, arg16, arg17, cellNodes);
                break;
            }
            default: {
                // Children continue in the parameterless mode, so none of the thirteen navigators
                // reach nested nodes.
                if ((1 << (int)node.NodeType & 508) == 0) {
                    int childPosition = 0;
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        childPosition++;
                        ApplyTableCellStyleXfTemplatesWithoutParameters(runtime, childIterator.Current, XsltConvert.ToDouble(childPosition));
                    }
                }
                else if ((1 << (int)node.NodeType & 395) == 0) {
                    // Attribute, text and whitespace values are written with WriteStringUnchecked,
                    // as in the fourteen-navigator variant.
                    output.WriteStringUnchecked(node.Value);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Cell-format mode with fourteen caller navigators. nav1 to nav10 fill slots one to ten, slot
    /// eleven gets an empty string, and nav11 to nav14 fill slots twelve to fifteen. Slots sixteen
    /// and seventeen get empty strings, and the collected child elements go in slot eighteen.
    /// </summary>
    private static void ApplyTableCellStyleXfTemplates(XmlQueryRuntime runtime, XPathNavigator node, double position, XPathNavigator nav1, XPathNavigator nav2, XPathNavigator nav3, XPathNavigator nav4, XPathNavigator nav5, XPathNavigator nav6, XPathNavigator nav7, XPathNavigator nav8, XPathNavigator nav9, XPathNavigator nav10, XPathNavigator nav11, XPathNavigator nav12, XPathNavigator nav13, XPathNavigator nav14) {
        XPathNavigator attribute = default;
        XmlQueryNodeSequence nodes1 = default;
        XmlQueryNodeSequence nodes2 = default;
        XmlQueryNodeSequence nodes3 = default;
        XmlQueryNodeSequence nodes4 = default;
        XmlQueryNodeSequence nodes5 = default;
        XmlQueryNodeSequence nodes6 = default;
        XmlQueryNodeSequence nodes7 = default;
        XmlQueryNodeSequence nodes8 = default;
        XmlQueryNodeSequence nodes9 = default;
        XmlQueryNodeSequence nodes10 = default;
        XmlQueryItemSequence value1 = default;
        XmlQueryNodeSequence nodes11 = default;
        XmlQueryNodeSequence nodes12 = default;
        XmlQueryNodeSequence nodes13 = default;
        XmlQueryNodeSequence nodes14 = default;
        XmlQueryItemSequence value2 = default;
        XmlQueryItemSequence value3 = default;
        XmlQueryNodeSequence cellNodes = default;
        ElementContentIterator cellIterator = default;
        ContentIterator childIterator = default;
        XmlQueryOutput output = runtime.Output;
        int match;
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 16, 6)) {
                attribute = SyncToNavigator(attribute, node);
                if (attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(attribute.Value, "table-cell")) {
                    match = 1;
                }
                else {
                    match = -1;
                }
            }
            else {
                match = runtime.IsQNameEqual(node, 329, 28) ? 0 : -1;
            }
        }
        else {
            match = -1;
        }
        switch (match) {
            case 0: {
                break;
            }
            case 1: {
                XmlQueryRuntime callRuntime = runtime;
                XPathNavigator callNode = node;
                double callPosition = position;
                nodes1 = XmlQueryNodeSequence.CreateOrReuse(nodes1, nav1);
                XmlQueryNodeSequence arg1 = nodes1;
                nodes2 = XmlQueryNodeSequence.CreateOrReuse(nodes2, nav2);
                XmlQueryNodeSequence arg2 = nodes2;
                nodes3 = XmlQueryNodeSequence.CreateOrReuse(nodes3, nav3);
                XmlQueryNodeSequence arg3 = nodes3;
                nodes4 = XmlQueryNodeSequence.CreateOrReuse(nodes4, nav4);
                XmlQueryNodeSequence arg4 = nodes4;
                nodes5 = XmlQueryNodeSequence.CreateOrReuse(nodes5, nav5);
                XmlQueryNodeSequence arg5 = nodes5;
                nodes6 = XmlQueryNodeSequence.CreateOrReuse(nodes6, nav6);
                XmlQueryNodeSequence arg6 = nodes6;
                nodes7 = XmlQueryNodeSequence.CreateOrReuse(nodes7, nav7);
                XmlQueryNodeSequence arg7 = nodes7;
                nodes8 = XmlQueryNodeSequence.CreateOrReuse(nodes8, nav8);
                XmlQueryNodeSequence arg8 = nodes8;
                nodes9 = XmlQueryNodeSequence.CreateOrReuse(nodes9, nav9);
                XmlQueryNodeSequence arg9 = nodes9;
                nodes10 = XmlQueryNodeSequence.CreateOrReuse(nodes10, nav10);
                XmlQueryNodeSequence arg10 = nodes10;
                // Slot eleven is the only leading slot this variant leaves as an empty string.
                value1 = XmlQueryItemSequence.CreateOrReuse(value1, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg11 = value1;
                nodes11 = XmlQueryNodeSequence.CreateOrReuse(nodes11, nav11);
                XmlQueryNodeSequence arg12 = nodes11;
                nodes12 = XmlQueryNodeSequence.CreateOrReuse(nodes12, nav12);
                XmlQueryNodeSequence arg13 = nodes12;
                nodes13 = XmlQueryNodeSequence.CreateOrReuse(nodes13, nav13);
                XmlQueryNodeSequence arg14 = nodes13;
                nodes14 = XmlQueryNodeSequence.CreateOrReuse(nodes14, nav14);
                XmlQueryNodeSequence arg15 = nodes14;
                value2 = XmlQueryItemSequence.CreateOrReuse(value2, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg16 = value2;
                value3 = XmlQueryItemSequence.CreateOrReuse(value3, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                XmlQueryItemSequence arg17 = value3;
                cellNodes = XmlQueryNodeSequence.CreateOrReuse(cellNodes);
                XmlQueryNodeSequence target = cellNodes;
                // The child elements are collected once, for slot eighteen only; with none, an
                // empty sequence is passed.
                cellIterator.Create(node, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172));
                while (cellIterator.MoveNext()) {
                    target.AddClone(cellIterator.Current);
                    target = cellNodes;
                }
                WriteTableCellStyleXf(callRuntime, callNode, callPosition, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, arg14, arg15, arg16, arg17, cellNodes);
                break;
            }
            default: {
                // The default branch matches the other cell-format variants: children go to the
                // parameterless mode with 1-based positions, and the fourteen navigators are
                // dropped below this node.
                if ((1 << (int)node.NodeType & 508) == 0) {
                    int childPosition = 0;
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        childPosition++;
                        ApplyTableCellStyleXfTemplatesWithoutParameters(runtime, childIterator.Current, XsltConvert.ToDouble(childPosition));
                    }
                }
                else if ((1 << (int)node.NodeType & 395) == 0) {
                    output.WriteStringUnchecked(node.Value);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Cell-style entry mode. An element of the first tested name whose attribute equals
    /// "table-cell" goes to WriteCellStyle with its position. Unlike the cell-format modes, no
    /// element name is skipped, and children are walked in this same mode, so table-cell styles
    /// nested under unmatched nodes are still reached.
    /// </summary>
    private static void ApplyCellStylesEntryTemplates(XmlQueryRuntime runtime, XPathNavigator node, double position) {
        XPathNavigator attribute = default;
        ContentIterator childIterator = default;
        XmlQueryOutput output = runtime.Output;
        int match;
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 16, 6)) {
                attribute = SyncToNavigator(attribute, node);
                if (attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(attribute.Value, "table-cell")) {
                    match = 0;
                }
                else {
                    match = -1;
                }
            }
            else {
                // Any other element name gets -1 here, so its children are still walked instead of
                // being skipped.
                match = -1;
            }
        }
        else {
            match = -1;
        }
        if (match == 0) {
            // A matched element's children are not visited after WriteCellStyle.
            WriteCellStyle(runtime, node, position);
        }
        else if ((1 << (int)node.NodeType & 508) == 0) {
            int childPosition = 0;
            childIterator.Create(node);
            while (childIterator.MoveNext()) {
                childPosition++;
                // Each child's position is its 1-based index among all child nodes of its parent;
                // for example, the third child node, counting text, gets 3.0.
                ApplyCellStylesEntryTemplates(runtime, childIterator.Current, XsltConvert.ToDouble(childPosition));
            }
        }
        else if ((1 << (int)node.NodeType & 395) == 0) {
            // Attribute, text and whitespace values are copied out; namespace,
            // processing-instruction and comment nodes write nothing.
            output.WriteString(node.Value);
        }
    }
    /// <summary>
    /// Run-property mode with three caller sequences. The first tested name routes to
    /// WriteRunFontProperties with all three. The second tested name routes to
    /// WriteStyleRunProperties with first, second and a "false" flag, so third is not used in that
    /// case.
    /// </summary>
    private static void ApplyRunPropertyTemplates(XmlQueryRuntime runtime, XPathNavigator node, IList<XPathItem> first, IList<XPathItem> second, IList<XPathItem> third) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence flag = default;
        ContentIterator childIterator = default;
        // Non-elements and elements of neither name get -1 and take the fallback.
        switch (node.NodeType != XPathNodeType.Element ? -1 : runtime.IsQNameEqual(node, 130, 6) ? 1 : runtime.IsQNameEqual(node, 16, 6) ? 0 : -1) {
            case 0: {
                flag = XmlQueryItemSequence.CreateOrReuse(flag, XmlILStorageConverter.StringToAtomicValue("false", 1, runtime));
                WriteStyleRunProperties(runtime, node, first, second, flag);
                break;
            }
            case 1: {
                // first, second and third fill WriteRunFontProperties' parentCellStyleName,
                // defaultCellStyleName and hyperlink, in that order.
                WriteRunFontProperties(runtime, node, first, second, third);
                break;
            }
            default: {
                // Children are handled in the parameterless mode, so first, second and third do
                // not reach nested nodes; empty strings take their place there.
                if ((1 << (int)node.NodeType & 508) == 0) {
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        ApplyRunPropertyTemplatesWithoutParameters(runtime, childIterator.Current);
                    }
                }
                else if ((1 << (int)node.NodeType & 395) == 0) {
                    output.WriteString(node.Value);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Parameterless run-property mode. It takes the same two routes as ApplyRunPropertyTemplates,
    /// with every caller-supplied argument replaced by an empty-string sequence, and the flag for
    /// WriteStyleRunProperties is still "false".
    /// </summary>
    private static void ApplyRunPropertyTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator node) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence value1 = default;
        XmlQueryItemSequence value2 = default;
        XmlQueryItemSequence flag = default;
        XmlQueryItemSequence value3 = default;
        XmlQueryItemSequence value4 = default;
        XmlQueryItemSequence value5 = default;
        ContentIterator childIterator = default;
        switch (node.NodeType != XPathNodeType.Element ? -1 : runtime.IsQNameEqual(node, 130, 6) ? 1 : runtime.IsQNameEqual(node, 16, 6) ? 0 : -1) {
            case 0: {
                value1 = XmlQueryItemSequence.CreateOrReuse(value1, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                value2 = XmlQueryItemSequence.CreateOrReuse(value2, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                flag = XmlQueryItemSequence.CreateOrReuse(flag, XmlILStorageConverter.StringToAtomicValue("false", 1, runtime));
                WriteStyleRunProperties(runtime, node, value1, value2, flag);
                break;
            }
            case 1: {
                value3 = XmlQueryItemSequence.CreateOrReuse(value3, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                value4 = XmlQueryItemSequence.CreateOrReuse(value4, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                value5 = XmlQueryItemSequence.CreateOrReuse(value5, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                // hyperlink is an empty string here, so WriteRunFontProperties builds its
                // hyperlink text node from that empty string.
                WriteRunFontProperties(runtime, node, value3, value4, value5);
                break;
            }
            default: {
                if ((1 << (int)node.NodeType & 508) == 0) {
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        // Recursion stays in this mode at every depth, so each nested element is
                        // routed the same way.
                        ApplyRunPropertyTemplatesWithoutParameters(runtime, childIterator.Current);
                    }
                }
                else if ((1 << (int)node.NodeType & 395) == 0) {
                    output.WriteString(node.Value);
                }
                break;
            }
        }
    }
}
