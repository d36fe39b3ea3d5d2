/*
 * Dispatches spreadsheet source nodes to conversion handlers by element name, much as XSLT
 * apply-templates does. ApplySheetTemplatesWithoutParameters tests an element against five name pairs and calls the matching handler
 * with empty-string parameters. Any other node makes ApplySheetTemplatesWithoutParameters recurse into its children or copy its
 * text. ApplyColumnPositionTemplatesWithoutParameters does the same for a single name and passes each child's 1-based position. ApplyColumnPositionTemplatesWithExtraNode is the
 * entry variant that hands a caller-supplied node to that handler. All output goes through the
 * shared runtime writer, so the order in which nodes are visited is the order in which content is
 * written.
 */
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class SpreadsheetConverter2Oox {

    /// <summary>
    /// Wraps a string as a single atomic item in a new sequence. Every default parameter below is
    /// built this way, with one allocation per argument.
    /// </summary>
    private static XmlQueryItemSequence CreateStringSequence(XmlQueryRuntime runtime, string value) {
        return XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(value, 1, runtime));
    }

    private static void ApplySheetTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator current) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator children = default(ContentIterator);
        int match;
        // Non-elements skip the name tests and reach the default branch with match -1. Root and
        // text nodes are therefore never passed to a handler.
        if (current.NodeType != XPathNodeType.Element) {
            match = -1;
        }
        else if (runtime.IsQNameEqual(current, 11, 10)) {
            match = 4;
        }
        else if (runtime.IsQNameEqual(current, 33, 10)) {
            match = 3;
        }
        else if (runtime.IsQNameEqual(current, 189, 10)) {
            match = 2;
        }
        else if (runtime.IsQNameEqual(current, 15, 10)) {
            match = 1;
        }
        else if (runtime.IsQNameEqual(current, 159, 10)) {
            match = 0;
        }
        else {
            match = -1;
        }

        // The match numbers only choose a branch. Cases 2 and 3 call the same handler, so both
        // names are converted identically.
        switch (match) {
            case 0: {
                WriteColumn(runtime, current,
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""));
                return;
            }
            case 1: {
                WriteWorksheetRow(runtime, current,
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""));
                return;
            }
            case 2:
            case 3: {
                WriteWorksheetCell(runtime, current,
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""));
                return;
            }
            case 4: {
                WriteWorksheetEntries(runtime, current,
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, runtime.GenerateId(current)),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""),
                    CreateStringSequence(runtime, ""));
                return;
            }
            default: {
                // The mask 508 covers node-type bits 2 through 8, so only Root (0) and Element (1)
                // descend. For example, an element gives 1<<1 = 2, and 2 & 508 = 0.
                if ((1 << (int)current.NodeType & 508) == 0) {
                    children.Create(current);
                    while (children.MoveNext()) {
                        ApplySheetTemplatesWithoutParameters(runtime, children.Current);
                    }
                }
                else if ((1 << (int)current.NodeType & 395) == 0) {
                    // Only attribute, text and whitespace nodes reach this line. A comment (type
                    // 8) gives 256, and 256 & 395 is non-zero, so comments and processing
                    // instructions write nothing.
                    output.WriteString(current.Value);
                }
                return;
            }
        }
    }

    private static void ApplyColumnPositionTemplatesWithExtraNode(XmlQueryRuntime runtime, XPathNavigator current, double position, XPathNavigator nodeParam, XPathNavigator extraNode) {
        XmlQueryOutput output = runtime.Output;
        // The one named element goes to CoveringColumnPosition with the caller's node wrapped as a one-item node
        // sequence. Here ApplyColumnPositionTemplatesWithoutParameters passes an empty string instead.
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 159, 10)) {
            XmlQueryNodeSequence nodes = XmlQueryNodeSequence.CreateOrReuse(null, nodeParam);
            CoveringColumnPosition(runtime, current, position, nodes, CreateStringSequence(runtime, ""));
            return;
        }
        int childPosition;
        ContentIterator children = default(ContentIterator);
        if ((1 << (int)current.NodeType & 508) == 0) {
            // Positions count every child, including text and comments, starting at 1. An element
            // that follows one text node therefore gets position 2.0.
            childPosition = 0;
            children.Create(current);
            while (children.MoveNext()) {
                childPosition++;
                // Children are dispatched to ApplyColumnPositionTemplatesWithoutParameters rather than ApplyColumnPositionTemplatesWithExtraNode, so nodeParam only reaches a
                // top-level match.
                ApplyColumnPositionTemplatesWithoutParameters(runtime, children.Current, XsltConvert.ToDouble(childPosition));
            }
        }
        else if ((1 << (int)current.NodeType & 395) == 0) {
            output.WriteStringUnchecked(current.Value);
        }
    }

    private static void ApplyColumnPositionTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator current, double position) {
        XmlQueryOutput output = runtime.Output;
        // When this name matches, CoveringColumnPosition takes over and the node's children are not walked here.
        if (current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(current, 159, 10)) {
            XmlQueryItemSequence firstParam = CreateStringSequence(runtime, "");
            CoveringColumnPosition(runtime, current, position, firstParam, CreateStringSequence(runtime, ""));
            return;
        }
        int childPosition;
        ContentIterator children = default(ContentIterator);
        if ((1 << (int)current.NodeType & 508) == 0) {
            childPosition = 0;
            children.Create(current);
            while (children.MoveNext()) {
                childPosition++;
                // Each level restarts its numbering at 1, so a position is relative to the node's
                // own parent. Recursion depth follows the depth of the tree.
                ApplyColumnPositionTemplatesWithoutParameters(runtime, children.Current, XsltConvert.ToDouble(childPosition));
            }
        }
        else if ((1 << (int)current.NodeType & 395) == 0) {
            // This copies text, attribute and whitespace values, using the same mask test as ApplySheetTemplatesWithoutParameters.
            output.WriteString(current.Value);
        }
    }
}
