/*
 * Sends an XML node to the routine that writes its part of the spreadsheet output. The choice
 * depends on the node kind and, for elements, on the qualified name, which the runtime compares
 * through pairs of name indices. A matched element goes to exactly one writer, together with the
 * caller's values wrapped as one-item sequences; any string parameter the caller does not supply
 * is passed as an empty string. Every other node gets XSLT-style built-in handling. Root and
 * element nodes have their children sent to a parameterless counterpart dispatcher. Attribute,
 * text and whitespace nodes write their string value. Namespace, processing-instruction and
 * comment nodes write nothing.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// Dispatches run properties when a default-style node is supplied: variable1 is the node being
    /// matched and variable2 is forwarded as a node parameter to whichever writer is chosen. The
    /// two recognized element names lead to WriteStyleRunProperties or WriteRunFontProperties.
    /// Children reached through the fallback lose variable2, because the recursion goes to
    /// ApplyRunPropertyTemplatesWithoutParameters.
    /// </summary>
    private static void ApplyRunPropertyTemplatesWithDefaultStyle(XmlQueryRuntime runtime, XPathNavigator variable1, XPathNavigator variable2)
    {
        // The writer is read once up front so the fallback text branch can write to it directly.
        XmlQueryOutput output = runtime.Output;
        // Every sequence slot starts null, so each CreateOrReuse below builds a fresh one-item
        // sequence for this call; each case uses its own slots, so no argument object is shared
        // between branches.
        XmlQueryItemSequence seq0 = null;
        XmlQueryNodeSequence seq1 = null;
        XmlQueryItemSequence seq2 = null, seq3 = null;
        XmlQueryNodeSequence seq4 = null;
        XmlQueryItemSequence seq5 = null;
        // The key is -1 for any non-element. An element matching the index pair (130, 6) gives 1,
        // one matching (16, 6) gives 0, and any other element gives -1, which routes it to the
        // fallback.
        switch (variable1.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(variable1, 130, 6) ? !runtime.IsQNameEqual(variable1, 16, 6) ? -1 : 0 : 1)
        {
            case 0:
                // Case 0 passes an empty string, the default-style node and the string "false" as
                // the writer's three parameters, in that order.
                seq0 = XmlQueryItemSequence.CreateOrReuse(seq0, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                // variable2 is wrapped as a one-node sequence so it can fill a node-set parameter
                // of the writer.
                seq1 = XmlQueryNodeSequence.CreateOrReuse(seq1, variable2);
                seq2 = XmlQueryItemSequence.CreateOrReuse(seq2, XmlILStorageConverter.StringToAtomicValue(@"false", 1, runtime));
                WriteStyleRunProperties(runtime, variable1, seq0, seq1, seq2);
                break;
            case 1:
                seq3 = XmlQueryItemSequence.CreateOrReuse(seq3, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq4 = XmlQueryNodeSequence.CreateOrReuse(seq4, variable2);
                seq5 = XmlQueryItemSequence.CreateOrReuse(seq5, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                // Case 1 passes the node between two empty strings; its third parameter is empty
                // rather than "false" as in case 0.
                WriteRunFontProperties(runtime, variable1, seq3, seq4, seq5);
                break;
            default:
                // This mask leaves out only the Root and Element bits. An element (type 1) sets
                // bit 2, which is absent from the mask, so the AND is 0 and its children are
                // visited.
                if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Attribute) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.Text) | (1 << (int)XPathNodeType.SignificantWhitespace) | (1 << (int)XPathNodeType.Whitespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    // Children are walked in order, and each is dispatched afresh with no
                    // parameters.
                    ContentIterator iterChild = new ContentIterator();
                    iterChild.Create(variable1);
                    while (iterChild.MoveNext())
                    {
                        ApplyRunPropertyTemplatesWithoutParameters(runtime, iterChild.Current);
                    }
                }
                else if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Root) | (1 << (int)XPathNodeType.Element) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    // Reached only for attribute, text, significant-whitespace and whitespace
                    // nodes. Text (type 4) sets bit 16, which the first mask contains and the
                    // second does not. Namespace, processing-instruction and comment nodes match
                    // both masks and so write nothing.
                    output.WriteString(variable1.Value);
                }
                break;
        }
    }
    /// <summary>
    /// Same dispatch as ApplyRunPropertyTemplatesWithDefaultStyle, except that for the element
    /// answered by WriteStyleRunProperties the third parameter is the node variable3 instead of the
    /// string "false". Neither the other branch nor the fallback uses variable3.
    /// </summary>
    private static void ApplyRunPropertyTemplatesWithDefaultStyleAndHyperlink(XmlQueryRuntime runtime, XPathNavigator variable1, XPathNavigator variable2, XPathNavigator variable3)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence seq0 = null;
        XmlQueryNodeSequence seq1 = null, seq2 = null;
        XmlQueryItemSequence seq3 = null;
        XmlQueryNodeSequence seq4 = null;
        XmlQueryItemSequence seq5 = null;
        switch (variable1.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(variable1, 130, 6) ? !runtime.IsQNameEqual(variable1, 16, 6) ? -1 : 0 : 1)
        {
            case 0:
                seq0 = XmlQueryItemSequence.CreateOrReuse(seq0, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq1 = XmlQueryNodeSequence.CreateOrReuse(seq1, variable2);
                // variable3 fills the slot that the default-style variant fills with "false".
                seq2 = XmlQueryNodeSequence.CreateOrReuse(seq2, variable3);
                WriteStyleRunProperties(runtime, variable1, seq0, seq1, seq2);
                break;
            case 1:
                seq3 = XmlQueryItemSequence.CreateOrReuse(seq3, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq4 = XmlQueryNodeSequence.CreateOrReuse(seq4, variable2);
                seq5 = XmlQueryItemSequence.CreateOrReuse(seq5, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                // WriteRunFontProperties receives the same empty-string, node, empty-string
                // arguments as in the default-style variant, so variable3 has no effect on this
                // element.
                WriteRunFontProperties(runtime, variable1, seq3, seq4, seq5);
                break;
            default:
                if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Attribute) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.Text) | (1 << (int)XPathNodeType.SignificantWhitespace) | (1 << (int)XPathNodeType.Whitespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    // As in the default-style variant, the recursion drops both node parameters.
                    ContentIterator iterChild = new ContentIterator();
                    iterChild.Create(variable1);
                    while (iterChild.MoveNext())
                    {
                        ApplyRunPropertyTemplatesWithoutParameters(runtime, iterChild.Current);
                    }
                }
                else if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Root) | (1 << (int)XPathNodeType.Element) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    output.WriteString(variable1.Value);
                }
                break;
        }
    }
    /// <summary>
    /// Dispatches a node inside a sheet to the column, row, cell or entries writer. variable2 is a
    /// number forwarded to the row, cell and entries writers. variable3 and variable11 reach only
    /// WriteWorksheetEntries. variable4 through variable10 are forwarded as seven node parameters,
    /// in the same order, to every writer except WriteColumn.
    /// </summary>
    private static void ApplySheetFirstTableTemplates(XmlQueryRuntime runtime, XPathNavigator variable1, double variable2, double variable3, XPathNavigator variable4, XPathNavigator variable5, XPathNavigator variable6, XPathNavigator variable7, XPathNavigator variable8, XPathNavigator variable9, XPathNavigator variable10, IList<XPathNavigator> variable11)
    {
        XmlQueryOutput output = runtime.Output;
        // Sixty sequence slots, grouped per case; each case fills only its own slots.
        XmlQueryItemSequence seq0 = null, seq1 = null, seq2 = null, seq3 = null, seq4 = null, seq5 = null, seq6 = null, seq7 = null, seq8 = null, seq9 = null, seq10 = null, seq11 = null, seq12 = null, seq13 = null;
        XmlQueryNodeSequence seq14 = null, seq15 = null, seq16 = null, seq17 = null, seq18 = null, seq19 = null, seq20 = null;
        XmlQueryItemSequence seq21 = null, seq22 = null, seq23 = null, seq24 = null, seq25 = null, seq26 = null, seq27 = null;
        XmlQueryNodeSequence seq28 = null, seq29 = null, seq30 = null, seq31 = null, seq32 = null, seq33 = null, seq34 = null;
        XmlQueryItemSequence seq35 = null, seq36 = null, seq37 = null, seq38 = null, seq39 = null, seq40 = null, seq41 = null;
        XmlQueryNodeSequence seq42 = null, seq43 = null, seq44 = null, seq45 = null, seq46 = null, seq47 = null, seq48 = null;
        XmlQueryItemSequence seq49 = null, seq50 = null, seq51 = null, seq52 = null;
        XmlQueryNodeSequence seq53 = null, seq54 = null, seq55 = null, seq56 = null, seq57 = null, seq58 = null, seq59 = null;
        // Element keys: (159, 10) gives 0, (15, 10) gives 1, (189, 10) gives 2, (33, 10) gives 3
        // and (11, 10) gives 4. The tests run from (11, 10) inward, but a node can match only one
        // name, so the order does not change the outcome.
        switch (variable1.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(variable1, 11, 10) ? !runtime.IsQNameEqual(variable1, 33, 10) ? !runtime.IsQNameEqual(variable1, 189, 10) ? !runtime.IsQNameEqual(variable1, 15, 10) ? !runtime.IsQNameEqual(variable1, 159, 10) ? -1 : 0 : 1 : 2 : 3 : 4)
        {
            case 0:
                seq0 = XmlQueryItemSequence.CreateOrReuse(seq0, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq1 = XmlQueryItemSequence.CreateOrReuse(seq1, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq2 = XmlQueryItemSequence.CreateOrReuse(seq2, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq3 = XmlQueryItemSequence.CreateOrReuse(seq3, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                // WriteColumn gets four empty strings and none of the caller's values.
                WriteColumn(runtime, variable1, seq0, seq1, seq2, seq3);
                break;
            case 1:
                seq4 = XmlQueryItemSequence.CreateOrReuse(seq4, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                // variable2 is stored as a double atomic value in the second slot; every other
                // string slot of the row writer stays empty.
                seq5 = XmlQueryItemSequence.CreateOrReuse(seq5, XmlILStorageConverter.DoubleToAtomicValue(variable2, 2, runtime));
                seq6 = XmlQueryItemSequence.CreateOrReuse(seq6, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq7 = XmlQueryItemSequence.CreateOrReuse(seq7, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq8 = XmlQueryItemSequence.CreateOrReuse(seq8, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq9 = XmlQueryItemSequence.CreateOrReuse(seq9, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq10 = XmlQueryItemSequence.CreateOrReuse(seq10, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq11 = XmlQueryItemSequence.CreateOrReuse(seq11, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq12 = XmlQueryItemSequence.CreateOrReuse(seq12, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq13 = XmlQueryItemSequence.CreateOrReuse(seq13, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq14 = XmlQueryNodeSequence.CreateOrReuse(seq14, variable4);
                seq15 = XmlQueryNodeSequence.CreateOrReuse(seq15, variable5);
                seq16 = XmlQueryNodeSequence.CreateOrReuse(seq16, variable6);
                seq17 = XmlQueryNodeSequence.CreateOrReuse(seq17, variable7);
                seq18 = XmlQueryNodeSequence.CreateOrReuse(seq18, variable8);
                seq19 = XmlQueryNodeSequence.CreateOrReuse(seq19, variable9);
                seq20 = XmlQueryNodeSequence.CreateOrReuse(seq20, variable10);
                seq21 = XmlQueryItemSequence.CreateOrReuse(seq21, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                // The row writer takes ten string-or-number slots, then the seven nodes, then one
                // trailing empty string; this order must match the writer's parameter list
                // exactly.
                WriteWorksheetRow(runtime, variable1, seq4, seq5, seq6, seq7, seq8, seq9, seq10, seq11, seq12, seq13, seq14, seq15, seq16, seq17, seq18, seq19, seq20, seq21);
                break;
            case 2:
                // Cases 2 and 3 are two element names sent to WriteWorksheetCell with identical
                // argument lists. Each passes two empty strings, variable2 as a double third,
                // three more empty strings, the seven nodes and a trailing empty string.
                seq22 = XmlQueryItemSequence.CreateOrReuse(seq22, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq23 = XmlQueryItemSequence.CreateOrReuse(seq23, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq24 = XmlQueryItemSequence.CreateOrReuse(seq24, XmlILStorageConverter.DoubleToAtomicValue(variable2, 2, runtime));
                seq25 = XmlQueryItemSequence.CreateOrReuse(seq25, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq26 = XmlQueryItemSequence.CreateOrReuse(seq26, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq27 = XmlQueryItemSequence.CreateOrReuse(seq27, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq28 = XmlQueryNodeSequence.CreateOrReuse(seq28, variable4);
                seq29 = XmlQueryNodeSequence.CreateOrReuse(seq29, variable5);
                seq30 = XmlQueryNodeSequence.CreateOrReuse(seq30, variable6);
                seq31 = XmlQueryNodeSequence.CreateOrReuse(seq31, variable7);
                seq32 = XmlQueryNodeSequence.CreateOrReuse(seq32, variable8);
                seq33 = XmlQueryNodeSequence.CreateOrReuse(seq33, variable9);
                seq34 = XmlQueryNodeSequence.CreateOrReuse(seq34, variable10);
                seq35 = XmlQueryItemSequence.CreateOrReuse(seq35, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                WriteWorksheetCell(runtime, variable1, seq22, seq23, seq24, seq25, seq26, seq27, seq28, seq29, seq30, seq31, seq32, seq33, seq34, seq35);
                break;
            case 3:
                seq36 = XmlQueryItemSequence.CreateOrReuse(seq36, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq37 = XmlQueryItemSequence.CreateOrReuse(seq37, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq38 = XmlQueryItemSequence.CreateOrReuse(seq38, XmlILStorageConverter.DoubleToAtomicValue(variable2, 2, runtime));
                seq39 = XmlQueryItemSequence.CreateOrReuse(seq39, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq40 = XmlQueryItemSequence.CreateOrReuse(seq40, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq41 = XmlQueryItemSequence.CreateOrReuse(seq41, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq42 = XmlQueryNodeSequence.CreateOrReuse(seq42, variable4);
                seq43 = XmlQueryNodeSequence.CreateOrReuse(seq43, variable5);
                seq44 = XmlQueryNodeSequence.CreateOrReuse(seq44, variable6);
                seq45 = XmlQueryNodeSequence.CreateOrReuse(seq45, variable7);
                seq46 = XmlQueryNodeSequence.CreateOrReuse(seq46, variable8);
                seq47 = XmlQueryNodeSequence.CreateOrReuse(seq47, variable9);
                seq48 = XmlQueryNodeSequence.CreateOrReuse(seq48, variable10);
                seq49 = XmlQueryItemSequence.CreateOrReuse(seq49, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                WriteWorksheetCell(runtime, variable1, seq36, seq37, seq38, seq39, seq40, seq41, seq42, seq43, seq44, seq45, seq46, seq47, seq48, seq49);
                break;
            case 4:
                // The entries writer is the only one given variable3 as well as variable2, both as
                // doubles.
                seq50 = XmlQueryItemSequence.CreateOrReuse(seq50, XmlILStorageConverter.DoubleToAtomicValue(variable2, 2, runtime));
                seq51 = XmlQueryItemSequence.CreateOrReuse(seq51, XmlILStorageConverter.DoubleToAtomicValue(variable3, 2, runtime));
                // The matched node's generated id is passed as a string, giving the writer a key
                // that identifies this node within the transformation.
                seq52 = XmlQueryItemSequence.CreateOrReuse(seq52, XmlILStorageConverter.StringToAtomicValue(runtime.GenerateId(variable1), 1, runtime));
                seq53 = XmlQueryNodeSequence.CreateOrReuse(seq53, variable4);
                seq54 = XmlQueryNodeSequence.CreateOrReuse(seq54, variable5);
                seq55 = XmlQueryNodeSequence.CreateOrReuse(seq55, variable6);
                seq56 = XmlQueryNodeSequence.CreateOrReuse(seq56, variable7);
                seq57 = XmlQueryNodeSequence.CreateOrReuse(seq57, variable8);
                seq58 = XmlQueryNodeSequence.CreateOrReuse(seq58, variable9);
                seq59 = XmlQueryNodeSequence.CreateOrReuse(seq59, variable10);
                // variable11 is passed after being converted from navigators to an item list.
                WriteWorksheetEntries(runtime, variable1, seq50, seq51, seq52, seq53, seq54, seq55, seq56, seq57, seq58, seq59, XmlILStorageConverter.NavigatorsToItems(variable11));
                break;
            default:
                if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Attribute) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.Text) | (1 << (int)XPathNodeType.SignificantWhitespace) | (1 << (int)XPathNodeType.Whitespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    ContentIterator iterChild = new ContentIterator();
                    iterChild.Create(variable1);
                    while (iterChild.MoveNext())
                    {
                        // Children go to ApplySheetTemplatesWithoutParameters, a different
                        // dispatcher from this one. The descendants of an unmatched node are
                        // therefore handled there and receive none of the parameters.
                        ApplySheetTemplatesWithoutParameters(runtime, iterChild.Current);
                    }
                }
                else if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Root) | (1 << (int)XPathNodeType.Element) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    // This fallback writes text with WriteStringUnchecked, while the other
                    // dispatchers in this class use WriteString.
                    output.WriteStringUnchecked(variable1.Value);
                }
                break;
        }
    }
    /// <summary>
    /// Routes elements to writers of table defined names for query tables. (15, 10) goes to the row
    /// writer, and (189, 10) and (33, 10) go to the covered-cell and cell writers; these are the
    /// same pairs that ApplySheetFirstTableTemplates sends to its row and cell writers. variable2
    /// and variable4 reach all three writers, variable3 only the row writer, and variable5 is
    /// converted to an item list for each.
    /// </summary>
    private static void ApplyQueryTableTemplatesWithTableNames(XmlQueryRuntime runtime, XPathNavigator variable1, XPathNavigator variable2, XPathNavigator variable3, XPathNavigator variable4, IList<XPathNavigator> variable5)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence seq0 = null, seq1 = null, seq2 = null;
        XmlQueryItemSequence seq3 = null;
        XmlQueryNodeSequence seq4 = null, seq5 = null;
        XmlQueryItemSequence seq6 = null;
        XmlQueryNodeSequence seq7 = null, seq8 = null;
        // Keys: (15, 10) gives 0, (189, 10) gives 1, (33, 10) gives 2; other elements and all
        // non-elements give -1.
        switch (variable1.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(variable1, 33, 10) ? !runtime.IsQNameEqual(variable1, 189, 10) ? !runtime.IsQNameEqual(variable1, 15, 10) ? -1 : 0 : 1 : 2)
        {
            case 0:
                seq0 = XmlQueryNodeSequence.CreateOrReuse(seq0, variable2);
                seq1 = XmlQueryNodeSequence.CreateOrReuse(seq1, variable3);
                seq2 = XmlQueryNodeSequence.CreateOrReuse(seq2, variable4);
                WriteRowQueryTableDefinedNames(runtime, variable1, seq0, seq1, seq2, XmlILStorageConverter.NavigatorsToItems(variable5));
                break;
            case 1:
                // The covered-cell and cell writers take an empty string first, then variable2 and
                // variable4; unlike the row writer they get no variable3.
                seq3 = XmlQueryItemSequence.CreateOrReuse(seq3, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq4 = XmlQueryNodeSequence.CreateOrReuse(seq4, variable2);
                seq5 = XmlQueryNodeSequence.CreateOrReuse(seq5, variable4);
                WriteCoveredCellQueryTableDefinedNames(runtime, variable1, seq3, seq4, seq5, XmlILStorageConverter.NavigatorsToItems(variable5));
                break;
            case 2:
                seq6 = XmlQueryItemSequence.CreateOrReuse(seq6, XmlILStorageConverter.StringToAtomicValue(@"", 1, runtime));
                seq7 = XmlQueryNodeSequence.CreateOrReuse(seq7, variable2);
                seq8 = XmlQueryNodeSequence.CreateOrReuse(seq8, variable4);
                WriteCellQueryTableDefinedNames(runtime, variable1, seq6, seq7, seq8, XmlILStorageConverter.NavigatorsToItems(variable5));
                break;
            default:
                if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Attribute) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.Text) | (1 << (int)XPathNodeType.SignificantWhitespace) | (1 << (int)XPathNodeType.Whitespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    ContentIterator iterChild = new ContentIterator();
                    iterChild.Create(variable1);
                    while (iterChild.MoveNext())
                    {
                        // The recursion uses the parameterless query-table dispatcher, so the list
                        // in variable5 is not passed to children.
                        ApplyQueryTableTemplatesWithoutParameters(runtime, iterChild.Current);
                    }
                }
                else if (((1 << (int)variable1.NodeType) & ((1 << (int)XPathNodeType.Root) | (1 << (int)XPathNodeType.Element) | (1 << (int)XPathNodeType.Namespace) | (1 << (int)XPathNodeType.ProcessingInstruction) | (1 << (int)XPathNodeType.Comment))) == 0)
                {
                    output.WriteString(variable1.Value);
                }
                break;
        }
    }
}
