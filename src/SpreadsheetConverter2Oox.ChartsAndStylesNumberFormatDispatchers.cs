/*
 * Three dispatchers pick a number-format writer from the name of the current XML node, in the
 * manner of XSLT apply-templates, using the System.Xml.Xsl.Runtime query runtime. Each one
 * compares an element's qualified name with six name pairs from the runtime's name table. It wraps
 * its arguments as one-item sequences, hands them to exactly one writer and returns without
 * writing anything itself. The two chart dispatchers send the same six names to the chart writers,
 * and they differ only in whether the second text argument comes from a node or a string.
 * ApplyNumFmtTemplates sends those names to the separate NumFmt writers and fills each of its text
 * arguments with an empty string. Any other node follows the built-in rule: roots and elements
 * pass each child to a parameterless dispatcher, so parameters never reach descendants, while
 * attribute, text and whitespace nodes copy their string value to the output.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {

    /// <summary>
    /// Dispatches contextNode with a first node, a second node and a number as template arguments.
    /// A matched element gets one writer call and the method returns, so nothing else is written
    /// for that element. The number is turned into an atomic value using type index 2 of the
    /// runtime's type table, and the nodes are only wrapped.
    /// </summary>
    private static void ApplyChartNumberFormatTemplatesWithStyleName(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Xml.XPath.XPathNavigator firstParam, System.Xml.XPath.XPathNavigator secondParam, double numberParam) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence firstNodes = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence secondNodes = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence numberItems = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Maps the element name to a case number, and the first matching test wins. Non-elements
        // and unmatched names give -1 and take the default branch. Example: an element whose name
        // matches pair 35/28 yields 8 and goes to WriteChartTextStyleFormat.
        switch (((contextNode.NodeType != System.Xml.XPath.XPathNodeType.Element)
                    ? -1
                    : (runtime.IsQNameEqual(contextNode, 27, 28) ? 11 : (runtime.IsQNameEqual(contextNode, 37, 28) ? 10 : (runtime.IsQNameEqual(contextNode, 36, 28) ? 9 : (runtime.IsQNameEqual(contextNode, 35, 28) ? 8 : (runtime.IsQNameEqual(contextNode, 39, 28) ? 7 : (runtime.IsQNameEqual(contextNode, 38, 28) ? 6 : -1)))))))) {
            // Cases 6 and 7 (names 38 and 39) share WriteChartDateTimeStyleFormat and ignore
            // secondParam; only the first node and the number are passed on.
            case 6:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartDateTimeStyleFormat(runtime, contextNode, firstNodes, numberItems);
                return;
            case 7:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartDateTimeStyleFormat(runtime, contextNode, firstNodes, numberItems);
                return;
            // Case 8 passes secondParam as a node sequence in the slot where the Text variant
            // below passes textParam as a string item.
            case 8:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                secondNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(secondNodes, secondParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartTextStyleFormat(runtime, contextNode, firstNodes, secondNodes, numberItems);
                return;
            // Cases 9 and 10 call the same writer with the same arguments. The literal empty
            // string fills its fourth parameter and secondParam becomes the fifth.
            case 9:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                secondNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(secondNodes, secondParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartPercentageCurrencyStyleFormat(runtime, contextNode, firstNodes, "", secondNodes, numberItems);
                return;
            case 10:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                secondNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(secondNodes, secondParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartPercentageCurrencyStyleFormat(runtime, contextNode, firstNodes, "", secondNodes, numberItems);
                return;
            // Case 11 uses only the number; firstParam and secondParam are not passed on.
            case 11:
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartNumberStyleFormat(runtime, contextNode, numberItems);
                return;
            // Built-in rule for unmatched nodes. Children are dispatched without parameters, so
            // firstParam, secondParam and numberParam are dropped for the whole subtree below an
            // unmatched element.
            default:
                if (contextNode.NodeType == System.Xml.XPath.XPathNodeType.Root || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Element) {
                    // ContentIterator walks the direct children in document order, and each child
                    // is dispatched on its own. An unmatched child recurses again, so a matched
                    // grandchild still reaches a writer, but with empty-string arguments.
                    children.Create(contextNode);
                    while (children.MoveNext()) {
                        ApplyChartNumberFormatTemplatesWithoutParameters(runtime, children.Current);
                    }
                }
                else if (contextNode.NodeType == System.Xml.XPath.XPathNodeType.Attribute
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Text
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.SignificantWhitespace
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Whitespace) {
                    // Attribute, text and whitespace nodes write their string value as text.
                    // Comments, processing instructions and namespace nodes write nothing.
                    output.WriteString(contextNode.Value);
                }
                return;
        }
    }

    /// <summary>
    /// Same dispatch as ApplyChartNumberFormatTemplatesWithStyleName, except that the second
    /// argument is a string. It is wrapped as a string item with type index 1 before it reaches
    /// WriteChartTextStyleFormat or WriteChartPercentageCurrencyStyleFormat.
    /// </summary>
    private static void ApplyChartNumberFormatTemplatesWithStyleNameText(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Xml.XPath.XPathNavigator firstParam, string textParam, double numberParam) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence firstNodes = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence textItems = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence numberItems = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Same name-to-case table as the node variant, so a given element reaches the same writer
        // in both chart dispatchers.
        switch (((contextNode.NodeType != System.Xml.XPath.XPathNodeType.Element)
                    ? -1
                    : (runtime.IsQNameEqual(contextNode, 27, 28) ? 11 : (runtime.IsQNameEqual(contextNode, 37, 28) ? 10 : (runtime.IsQNameEqual(contextNode, 36, 28) ? 9 : (runtime.IsQNameEqual(contextNode, 35, 28) ? 8 : (runtime.IsQNameEqual(contextNode, 39, 28) ? 7 : (runtime.IsQNameEqual(contextNode, 38, 28) ? 6 : -1)))))))) {
            case 6:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartDateTimeStyleFormat(runtime, contextNode, firstNodes, numberItems);
                return;
            case 7:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartDateTimeStyleFormat(runtime, contextNode, firstNodes, numberItems);
                return;
            case 8:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                // textParam is converted only in cases 8 to 10; the WriteChartDateTimeStyleFormat
                // and WriteChartNumberStyleFormat cases never read it.
                textItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(textItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(textParam, 1, runtime));
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartTextStyleFormat(runtime, contextNode, firstNodes, textItems, numberItems);
                return;
            case 9:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                textItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(textItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(textParam, 1, runtime));
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                // The fourth argument stays the literal empty string here as well; only the fifth
                // argument changes with textParam.
                WriteChartPercentageCurrencyStyleFormat(runtime, contextNode, firstNodes, "", textItems, numberItems);
                return;
            case 10:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                textItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(textItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(textParam, 1, runtime));
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartPercentageCurrencyStyleFormat(runtime, contextNode, firstNodes, "", textItems, numberItems);
                return;
            case 11:
                numberItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(numberItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(numberParam, 2, runtime));
                WriteChartNumberStyleFormat(runtime, contextNode, numberItems);
                return;
            // Same built-in rule as the node variant: textParam and numberParam do not reach
            // children, which go to ApplyChartNumberFormatTemplatesWithoutParameters.
            default:
                if (contextNode.NodeType == System.Xml.XPath.XPathNodeType.Root || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Element) {
                    children.Create(contextNode);
                    while (children.MoveNext()) {
                        ApplyChartNumberFormatTemplatesWithoutParameters(runtime, children.Current);
                    }
                }
                else if (contextNode.NodeType == System.Xml.XPath.XPathNodeType.Attribute
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Text
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.SignificantWhitespace
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Whitespace) {
                    output.WriteString(contextNode.Value);
                }
                return;
        }
    }

    /// <summary>
    /// Routes the same six element names to the NumFmt writers with a single node argument. Every
    /// string argument those writers take is an empty-string item created here rather than a caller
    /// value.
    /// </summary>
    private static void ApplyNumFmtTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Xml.XPath.XPathNavigator firstParam) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence firstNodes = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence firstTextItems = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence secondTextItems = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Case numbers here run 0 to 5 in a different order from the chart dispatchers: name 27
        // gives 0 and names 35 to 39 give 1 to 5. Example: the name that sends the chart
        // dispatchers to WriteChartNumberStyleFormat (case 11) sends this one to
        // WriteNumberStyleNumFmt (case 0).
        switch (((contextNode.NodeType != System.Xml.XPath.XPathNodeType.Element)
                    ? -1
                    : (runtime.IsQNameEqual(contextNode, 39, 28) ? 5 : (runtime.IsQNameEqual(contextNode, 38, 28) ? 4 : (runtime.IsQNameEqual(contextNode, 37, 28) ? 3 : (runtime.IsQNameEqual(contextNode, 36, 28) ? 2 : (runtime.IsQNameEqual(contextNode, 35, 28) ? 1 : (runtime.IsQNameEqual(contextNode, 27, 28) ? 0 : -1)))))))) {
            // Two separate empty-string sequences are built, so each of the writer's two string
            // parameters gets its own sequence object.
            case 0:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                firstTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(firstTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                secondTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(secondTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteNumberStyleNumFmt(runtime, contextNode, firstNodes, firstTextItems, secondTextItems);
                return;
            // Case 1 passes one empty-string argument, while cases 0, 2 and 3 pass two.
            case 1:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                firstTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(firstTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteTextStyleNumFmt(runtime, contextNode, firstNodes, firstTextItems);
                return;
            case 2:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                firstTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(firstTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                secondTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(secondTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WritePercentageStyleNumFmt(runtime, contextNode, firstNodes, firstTextItems, secondTextItems);
                return;
            case 3:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                firstTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(firstTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                secondTextItems = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(secondTextItems, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteCurrencyStyleNumFmt(runtime, contextNode, firstNodes, firstTextItems, secondTextItems);
                return;
            // Cases 4 and 5 (names 38 and 39) take only the node argument.
            case 4:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                WriteDateStyleNumFmt(runtime, contextNode, firstNodes);
                return;
            case 5:
                firstNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(firstNodes, firstParam);
                WriteTimeStyleNumFmt(runtime, contextNode, firstNodes);
                return;
            // Unmatched roots and elements pass each child to
            // ApplyNumFmtTemplatesWithoutParameters, so firstParam does not reach descendants.
            // Attribute, text and whitespace nodes copy their value.
            default:
                if (contextNode.NodeType == System.Xml.XPath.XPathNodeType.Root || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Element) {
                    children.Create(contextNode);
                    while (children.MoveNext()) {
                        ApplyNumFmtTemplatesWithoutParameters(runtime, children.Current);
                    }
                }
                else if (contextNode.NodeType == System.Xml.XPath.XPathNodeType.Attribute
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Text
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.SignificantWhitespace
                            || contextNode.NodeType == System.Xml.XPath.XPathNodeType.Whitespace) {
                    output.WriteString(contextNode.Value);
                }
                return;
        }
    }
}
