public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Dispatches on the context node: elements with one of five registered names go to a per-name
    /// handler with mostly empty string arguments, while other nodes either have each child passed
    /// to ApplySheetTemplatesWithoutParameters or have their string value written out.
    /// </summary>
    private static void ApplySheetColumnTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator firstNodes, System.Xml.XPath.XPathNavigator secondNodes, System.Xml.XPath.XPathNavigator thirdNodes, System.Xml.XPath.XPathNavigator fourthNodes) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Non-elements give -1; the nested ternaries number names in reverse, so the first name
        // tested (11) gives 4 and the last (159) gives 0, and an unmatched element also gives -1.
        switch (context.NodeType != System.Xml.XPath.XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(context, 11, 10) ? !runtime.IsQNameEqual(context, 33, 10) ? !runtime.IsQNameEqual(context, 189, 10) ? !runtime.IsQNameEqual(context, 15, 10) ? !runtime.IsQNameEqual(context, 159, 10) ? -1 : 0 : 1 : 2 : 3 : 4) {
        case 0:
            // This is the only branch that forwards all four caller-supplied node sets unchanged.
            WriteColumn(runtime, context,
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, firstNodes),
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, secondNodes),
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, thirdNodes),
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, fourthNodes));
            return;
        case 1:
            // WriteWorksheetRow takes eighteen parameters here, and every one is the empty string.
            WriteWorksheetRow(runtime, context,
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""));
            return;
        case 2:
        case 3:
            // Two names share this handler; it gets the first node set and thirteen empty strings.
            WriteWorksheetCell(runtime, context,
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, firstNodes),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""));
            return;
        case 4:
            WriteWorksheetEntries(runtime, context,
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, runtime.GenerateId(context)),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""),
                ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""), ToItemSequence(runtime, ""));
            return;
        default:
            // The mask is tested against the node type's enum value as a bit position; for example
            // Element is 1, so 1 << 1 = 2, and 2 & 508 = 0, so an unmatched element takes this
            // branch.
            if ((1 << (int)context.NodeType & 508) == 0) {
                children.Create(context);
                while (true) {
                    if (!children.MoveNext()) {
                        break;
                    }
                    // Children are handed over one at a time, in document order.
                    ApplySheetTemplatesWithoutParameters(runtime, children.Current);
                }
            } else if ((1 << (int)context.NodeType & 395) == 0) {
                // Only node kinds outside both masks reach here, and their value is copied as
                // text.
                output.WriteString(context.Value);
            }
            return;
        }
    }

    /// <summary>
    /// Wraps a string as a single atomic item, creating a new sequence on every call because no
    /// existing one is passed for reuse.
    /// </summary>
    private static System.Xml.Xsl.Runtime.XmlQueryItemSequence ToItemSequence(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string value) {
        return System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, (System.Xml.XPath.XPathItem)System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(value, 1, runtime));
    }
}
