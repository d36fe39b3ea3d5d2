/*
 * Decides, for one source node at a time, whether a specific element name (or a `table-cell`
 * element) goes to a dedicated handler or gets the default treatment. Each routine checks the
 * current node. A match is handed to a handler (CoveringColumnPosition, WriteTableCellStyleXf, WriteMultilineCellXf, WriteCellHyperlinkFonts, WriteTextPropertiesFont or WriteRowMergeCells), with each navigator
 * argument wrapped as a one-node sequence. One element name is dropped entirely in ApplyTableCellStyleXfTemplatesWithParameters1To9And12To18, ApplyTableCellStyleXfTemplatesWithParameters1To9And12To16 and ApplyTableCellStyleFontTemplatesWithHyperlink.
 * Everything else falls back to the same rule: root and element nodes have their children visited,
 * and attribute and text-like nodes have their string value written to runtime.Output, the writer
 * shared by every routine.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {

    /// <summary>
    /// Sends the one element it recognises to CoveringColumnPosition, passing param1 and an empty-string item. Any
    /// other node takes the default path, and its children go to ApplyColumnPositionTemplatesWithoutParameters with their 1-based position.
    /// </summary>
    private static void ApplyColumnPositionTemplates(XmlQueryRuntime runtime, XPathNavigator current, double position, XPathNavigator param1) {
        XmlQueryOutput output = runtime.Output;
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 159, 10)) {
            CoveringColumnPosition(runtime, current, position,
                XmlQueryNodeSequence.CreateOrReuse(null, param1),
                XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
            return;
        }
        // Bitmask over XPathNodeType values: 508 sets bits 2 to 8, so the result is zero only for
        // Root (0) and Element (1), and only those nodes have children visited.
        if (((1 << (int)current.NodeType) & 508) == 0) {
            int index = 0;
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                // Position is counted over all child nodes, text included: a cell after one text
                // node and one element arrives at ApplyColumnPositionTemplatesWithoutParameters with position 3.0.
                index++;
                ApplyColumnPositionTemplatesWithoutParameters(runtime, children.Current, XsltConvert.ToDouble(index));
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            // Mask 395 sets bits for Root, Element, Namespace, ProcessingInstruction and Comment.
            // So only Attribute, Text, SignificantWhitespace and Whitespace nodes reach this
            // write, and comments, processing instructions and namespace nodes produce no output.
            output.WriteStringUnchecked(current.Value);
        }
    }

    /// <summary>
    /// Hands an element of one name to WriteTableCellStyleXf only when its attribute holds exactly `table-cell`. An
    /// element of a second name is dropped with its whole subtree. The sixteen navigators are
    /// forwarded to WriteTableCellStyleXf only for the node this was called on; its children go to ApplyTableCellStyleXfTemplatesWithoutParameters, which receives
    /// none of them.
    /// </summary>
    private static void ApplyTableCellStyleXfTemplatesWithParameters1To9And12To18(XmlQueryRuntime runtime, XPathNavigator current, double position, XPathNavigator param1, XPathNavigator param2, XPathNavigator param3, XPathNavigator param4, XPathNavigator param5, XPathNavigator param6, XPathNavigator param7, XPathNavigator param8, XPathNavigator param9, XPathNavigator param10, XPathNavigator param11, XPathNavigator param12, XPathNavigator param13, XPathNavigator param14, XPathNavigator param15, XPathNavigator param16) {
        XPathNavigator attribute = null;
        XmlQueryOutput output = runtime.Output;
        bool isCell = false;
        bool isSkipped = false;
        if (current.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(current, 16, 6)) {
                // SyncToNavigator yields a separate navigator on the same node, so moving it onto
                // the attribute leaves current in place for the calls below.
                attribute = SyncToNavigator(attribute, current);
                // A missing attribute or any other value, including different letter case, leaves
                // isCell false and the element is treated like any other element.
                isCell = attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6))
                    && string.Equals(attribute.Value, "table-cell");
            }
            else {
                // Set only for elements that failed the first name test, so a node can never be
                // both a cell and skipped.
                isSkipped = runtime.IsQNameEqual(current, 329, 28);
            }
        }
        // Returning here writes nothing for the element and visits none of its descendants.
        if (isSkipped) {
            return;
        }
        if (isCell) {
            // Argument order matters: the nine leading navigators, then two empty-string items,
            // then param10 to param16 fill WriteTableCellStyleXf's parameters by position.
            WriteTableCellStyleXf(runtime, current, position,
                XmlQueryNodeSequence.CreateOrReuse(null, param1),
                XmlQueryNodeSequence.CreateOrReuse(null, param2),
                XmlQueryNodeSequence.CreateOrReuse(null, param3),
                XmlQueryNodeSequence.CreateOrReuse(null, param4),
                XmlQueryNodeSequence.CreateOrReuse(null, param5),
                XmlQueryNodeSequence.CreateOrReuse(null, param6),
                XmlQueryNodeSequence.CreateOrReuse(null, param7),
                XmlQueryNodeSequence.CreateOrReuse(null, param8),
                XmlQueryNodeSequence.CreateOrReuse(null, param9),
                XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)),
                XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)),
                XmlQueryNodeSequence.CreateOrReuse(null, param10),
                XmlQueryNodeSequence.CreateOrReuse(null, param11),
                XmlQueryNodeSequence.CreateOrReuse(null, param12),
                XmlQueryNodeSequence.CreateOrReuse(null, param13),
                XmlQueryNodeSequence.CreateOrReuse(null, param14),
                XmlQueryNodeSequence.CreateOrReuse(null, param15),
                XmlQueryNodeSequence.CreateOrReuse(null, param16));
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            int index = 0;
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                index++;
                // Children go to ApplyTableCellStyleXfTemplatesWithoutParameters, not back into us, so descendants of an unmatched node are
                // matched by ApplyTableCellStyleXfTemplatesWithoutParameters's rules.
                ApplyTableCellStyleXfTemplatesWithoutParameters(runtime, children.Current, XsltConvert.ToDouble(index));
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            output.WriteStringUnchecked(current.Value);
        }
    }

    /// <summary>
    /// Same matching as ApplyTableCellStyleXfTemplatesWithParameters1To9And12To18, with two differences. Two fewer navigators are received, and a cell
    /// also passes WriteTableCellStyleXf its own child elements of one specific name.
    /// </summary>
    private static void ApplyTableCellStyleXfTemplatesWithParameters1To9And12To16(XmlQueryRuntime runtime, XPathNavigator current, double position, XPathNavigator param1, XPathNavigator param2, XPathNavigator param3, XPathNavigator param4, XPathNavigator param5, XPathNavigator param6, XPathNavigator param7, XPathNavigator param8, XPathNavigator param9, XPathNavigator param10, XPathNavigator param11, XPathNavigator param12, XPathNavigator param13, XPathNavigator param14) {
        XPathNavigator attribute = null;
        XmlQueryOutput output = runtime.Output;
        bool isCell = false;
        bool isSkipped = false;
        if (current.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(current, 16, 6)) {
                attribute = SyncToNavigator(attribute, current);
                isCell = attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6))
                    && string.Equals(attribute.Value, "table-cell");
            }
            else {
                isSkipped = runtime.IsQNameEqual(current, 329, 28);
            }
        }
        if (isSkipped) {
            return;
        }
        if (isCell) {
            XmlQueryNodeSequence childElements = XmlQueryNodeSequence.CreateOrReuse(null);
            ElementContentIterator elements = default(ElementContentIterator);
            // ElementContentIterator yields only direct child elements whose local name and
            // namespace both match. For a cell with two matching children and one text node,
            // childElements ends up holding two clones in document order; with none it stays
            // empty.
            for (elements.Create(current, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172)); elements.MoveNext(); ) {
                childElements.AddClone(elements.Current);
            }
            // Compared with us, the second-to-last slot gets an empty-string item instead of a
            // navigator, and the last slot gets the collected children.
            WriteTableCellStyleXf(runtime, current, position,
                XmlQueryNodeSequence.CreateOrReuse(null, param1),
                XmlQueryNodeSequence.CreateOrReuse(null, param2),
                XmlQueryNodeSequence.CreateOrReuse(null, param3),
                XmlQueryNodeSequence.CreateOrReuse(null, param4),
                XmlQueryNodeSequence.CreateOrReuse(null, param5),
                XmlQueryNodeSequence.CreateOrReuse(null, param6),
                XmlQueryNodeSequence.CreateOrReuse(null, param7),
                XmlQueryNodeSequence.CreateOrReuse(null, param8),
                XmlQueryNodeSequence.CreateOrReuse(null, param9),
                XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)),
                XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)),
                XmlQueryNodeSequence.CreateOrReuse(null, param10),
                XmlQueryNodeSequence.CreateOrReuse(null, param11),
                XmlQueryNodeSequence.CreateOrReuse(null, param12),
                XmlQueryNodeSequence.CreateOrReuse(null, param13),
                XmlQueryNodeSequence.CreateOrReuse(null, param14),
                XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)),
                childElements);
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            int index = 0;
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                index++;
                ApplyTableCellStyleXfTemplatesWithoutParameters(runtime, children.Current, XsltConvert.ToDouble(index));
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            output.WriteString(current.Value);
        }
    }

    /// <summary>
    /// Matches one element name and calls WriteMultilineCellXf with fourteen forwarded navigators plus two empty
    /// strings. The navigators reach WriteMultilineCellXf only for the node passed in directly; descendants are
    /// handled by ApplyMultilineCellXfTemplatesWithoutParameters, which has no parameters.
    /// </summary>
    private static void ApplyMultilineCellXfTemplates(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator param1, XPathNavigator param2, XPathNavigator param3, XPathNavigator param4, XPathNavigator param5, XPathNavigator param6, XPathNavigator param7, XPathNavigator param8, XPathNavigator param9, XPathNavigator param10, XPathNavigator param11, XPathNavigator param12, XPathNavigator param13, XPathNavigator param14) {
        XmlQueryOutput output = runtime.Output;
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 33, 10)) {
            WriteMultilineCellXf(runtime, current,
                XmlQueryNodeSequence.CreateOrReuse(null, param1),
                XmlQueryNodeSequence.CreateOrReuse(null, param2),
                XmlQueryNodeSequence.CreateOrReuse(null, param3),
                XmlQueryNodeSequence.CreateOrReuse(null, param4),
                XmlQueryNodeSequence.CreateOrReuse(null, param5),
                XmlQueryNodeSequence.CreateOrReuse(null, param6),
                XmlQueryNodeSequence.CreateOrReuse(null, param7),
                XmlQueryNodeSequence.CreateOrReuse(null, param8),
                XmlQueryNodeSequence.CreateOrReuse(null, param9),
                "", "",
                XmlQueryNodeSequence.CreateOrReuse(null, param10),
                XmlQueryNodeSequence.CreateOrReuse(null, param11),
                XmlQueryNodeSequence.CreateOrReuse(null, param12),
                XmlQueryNodeSequence.CreateOrReuse(null, param13),
                XmlQueryNodeSequence.CreateOrReuse(null, param14));
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                // Unlike the routines above, no position is counted or passed down.
                ApplyMultilineCellXfTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            output.WriteString(current.Value);
        }
    }

    /// <summary>
    /// Handles the same element name as ApplyMultilineCellXfTemplates without outside parameters. Every parameter of WriteMultilineCellXf is an
    /// empty-string item except the collected children.
    /// </summary>
    private static void ApplyMultilineCellXfTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator current) {
        XmlQueryOutput output = runtime.Output;
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 33, 10)) {
            // Each slot gets its own sequence rather than one shared instance, so no sequence
            // object is passed in more than one position.
            XmlQueryItemSequence empty1 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty2 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty3 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty4 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty5 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty6 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty7 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty8 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty9 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty10 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty11 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryItemSequence empty12 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            XmlQueryNodeSequence childElements = XmlQueryNodeSequence.CreateOrReuse(null);
            ElementContentIterator elements = default(ElementContentIterator);
            // Collects the direct child elements of one specific name, as ApplyTableCellStyleXfTemplatesWithParameters1To9And12To16 does, and passes them
            // to WriteMultilineCellXf in the second-to-last sequence slot.
            for (elements.Create(current, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172)); elements.MoveNext(); ) {
                childElements.AddClone(elements.Current);
            }
            XmlQueryItemSequence empty13 = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            WriteMultilineCellXf(runtime, current, empty1, empty2, empty3, empty4, empty5, empty6, empty7, empty8, empty9, "", "", empty10, empty11, empty12, childElements, empty13);
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                // Recursion stays within ApplyMultilineCellXfTemplatesWithoutParameters, so a matching element nested anywhere under an
                // unmatched one still reaches WriteMultilineCellXf.
                ApplyMultilineCellXfTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            output.WriteString(current.Value);
        }
    }

    /// <summary>
    /// Sends every element of one name to WriteCellHyperlinkFonts with no arguments. Elsewhere it recurses through
    /// itself, so nested matches under unmatched elements are still found.
    /// </summary>
    private static void ApplyCellHyperlinkFontTemplates(XmlQueryRuntime runtime, XPathNavigator current) {
        XmlQueryOutput output = runtime.Output;
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 33, 10)) {
            WriteCellHyperlinkFonts(runtime, current);
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                ApplyCellHyperlinkFontTemplates(runtime, children.Current);
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            output.WriteString(current.Value);
        }
    }

    /// <summary>
    /// Passes an element of one name to WriteTextPropertiesFont only when its parent carries `table-cell`. Another
    /// element name is dropped. Text-like nodes are suppressed, and all other children are handed
    /// to ApplyTableCellStyleFontTemplates.
    /// </summary>
    private static void ApplyTableCellStyleFontTemplatesWithHyperlink(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator param1) {
        XPathNavigator parent = null;
        XPathNavigator attribute = null;
        XmlQueryOutput output = runtime.Output;
        if (current.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(current, 130, 6)) {
                parent = SyncToNavigator(parent, current);
                // The parent is reached on its own navigator. If there is no parent, or the parent
                // is not a cell, the element falls through to the default path and its children go
                // to ApplyTableCellStyleFontTemplates.
                if (parent.MoveToParent()) {
                    attribute = SyncToNavigator(attribute, parent);
                    if (attribute.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6))
                            && string.Equals(attribute.Value, "table-cell")) {
                        WriteTextPropertiesFont(runtime, current, XmlQueryNodeSequence.CreateOrReuse(null, param1));
                        return;
                    }
                }
            }
            else if (runtime.IsQNameEqual(current, 329, 28)) {
                // An element of this name produces no output, and its subtree is not visited.
                return;
            }
        }
        else if (((1 << (int)current.NodeType) & 112) != 0) {
            // Mask 112 covers Text, SignificantWhitespace and Whitespace, so these nodes write
            // nothing here, unlike in the other routines.
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                ApplyTableCellStyleFontTemplates(runtime, children.Current);
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            // Because text-like nodes already returned, only attribute values can be written by
            // this line.
            output.WriteString(current.Value);
        }
    }

    /// <summary>
    /// Hands an element of one name to WriteRowMergeCells with param1 as a one-node sequence. Other nodes' children
    /// go to ApplyMergeCellTemplatesWithoutParameters, which is not given param1.
    /// </summary>
    private static void ApplyMergeCellTemplates(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator param1) {
        XmlQueryOutput output = runtime.Output;
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 15, 10)) {
            WriteRowMergeCells(runtime, current, XmlQueryNodeSequence.CreateOrReuse(null, param1));
            return;
        }
        if (((1 << (int)current.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            for (children.Create(current); children.MoveNext(); ) {
                ApplyMergeCellTemplatesWithoutParameters(runtime, children.Current);
            }
        }
        else if (((1 << (int)current.NodeType) & 395) == 0) {
            output.WriteString(current.Value);
        }
    }
}
