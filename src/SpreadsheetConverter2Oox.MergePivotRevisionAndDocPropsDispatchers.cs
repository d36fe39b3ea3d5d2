public static partial class SpreadsheetConverter2Oox {
    
    /// <summary>
    /// An element whose name matches name-table entries 15 and 10 goes to WriteRowMergeCells. Any
    /// other node gets the built-in handling below, which recurses into this same method for
    /// children. The result is one call for each matching element that has no matching ancestor;
    /// the handler, not this method, decides what happens below a match.
    /// </summary>
    private static void ApplyMergeCellTemplatesWithoutParameters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 15, 10)) {
            // runtime_s1 and source_s1 are only aliases of runtime and _arg0, passed straight to
            // the call.
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s1 = runtime;
            System.Xml.XPath.XPathNavigator source_s1 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor218 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            // WriteRowMergeCells gets, as its third argument, a one-item sequence whose only item
            // is the empty string; no caller value reaches it through this dispatcher.
            stor218 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor218, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRowMergeCells(runtime_s1, source_s1, stor218);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s1 = default(System.Xml.Xsl.Runtime.ContentIterator);
            // The mask sets one bit per listed node type, so a zero AND means the node is a Root
            // or an Element, the only types left out. With XPathNodeType Root = 0, Element = 1 up
            // to Comment = 8, the mask is 508, and an element gives 2 & 508 = 0, so its children
            // are visited.
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // The iterator steps through the node's children in document order. Each child
                // goes back through this method, so recursion depth follows tree depth.
                it_s1.Create(_arg0);
                for (; it_s1.MoveNext(); ) {
                    ApplyMergeCellTemplatesWithoutParameters(runtime, it_s1.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // The second mask leaves out Attribute, Text, SignificantWhitespace and
                // Whitespace, so only those write their string value. Its value is 395 (bits 0, 1,
                // 3, 7, 8), and a text node gives 16 & 395 = 0, so it is written.
                output.WriteString(_arg0.Value);
            }
            // Namespace, processing-instruction and comment nodes pass neither test and return
            // with no output.
            return;
        }
    }
    
    /// <summary>
    /// Same shape as the merge-cell dispatcher, but a matching element (15, 10) goes to
    /// MergeCellCount with _arg1 wrapped as a one-node sequence. For any other root or element, the
    /// children go to ApplyMergeCellCountTemplatesWithoutParameters. So _arg1 reaches
    /// MergeCellCount only when the node passed in directly is the match; deeper matches get the
    /// empty-string item.
    /// </summary>
    private static void ApplyMergeCellCountTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0, System.Xml.XPath.XPathNavigator _arg1) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 15, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s2 = runtime;
            System.Xml.XPath.XPathNavigator source_s2 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor220 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            // CreateOrReuse wraps the single navigator _arg1 into the node sequence that
            // MergeCellCount takes as its third argument.
            stor220 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(stor220, _arg1);
            MergeCellCount(runtime_s2, source_s2, stor220);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s2 = default(System.Xml.Xsl.Runtime.ContentIterator);
            // Same mask as in the merge-cell dispatcher: zero only for Root and Element, whose
            // children are then dispatched.
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s2.Create(_arg0);
                for (; it_s2.MoveNext(); ) {
                    // Descent switches to the parameterless variant, which passes a one-item
                    // empty-string sequence where this method passes _arg1.
                    ApplyMergeCellCountTemplatesWithoutParameters(runtime, it_s2.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // Attribute, text and whitespace nodes are copied as their string value, so any
                // whitespace node that reaches here is written too.
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Parameterless form of the MergeCellCount dispatch. A matching element (15, 10) gets a
    /// sequence holding one empty string, and other roots and elements recurse into this method
    /// itself, so the rest of the subtree is walked without any caller value.
    /// </summary>
    private static void ApplyMergeCellCountTemplatesWithoutParameters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 15, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s3 = runtime;
            System.Xml.XPath.XPathNavigator source_s3 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor845 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            stor845 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor845, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            // MergeCellCount receives the empty-string item in the slot where
            // ApplyMergeCellCountTemplates passes _arg1.
            MergeCellCount(runtime_s3, source_s3, stor845);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s3 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s3.Create(_arg0);
                for (; it_s3.MoveNext(); ) {
                    // Recursion stays in this method, so every matching element below the starting
                    // node that has no matching ancestor is reached.
                    ApplyMergeCellCountTemplatesWithoutParameters(runtime, it_s3.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Takes a node, three item lists and two navigators. An element (33, 10) goes to
    /// PivotSourceHeaderCellCheck, an element (15, 10) goes to PivotSourceRowCheck, and text or
    /// whitespace nodes are dropped. Roots and other elements pass their children to
    /// ApplyPivotSourceCheckTemplatesWithoutParameters, so none of the five arguments travel
    /// further down the tree.
    /// </summary>
    private static void ApplyPivotSourceCheckCellTemplates(
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
            System.Xml.XPath.XPathNavigator _arg0, 
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param0, 
            System.Xml.XPath.XPathNavigator _arg1, 
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param1, 
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param2, 
            System.Xml.XPath.XPathNavigator _arg2) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s4 = runtime;
            System.Xml.XPath.XPathNavigator source_s4 = _arg0;
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param_s3 = param0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor705 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            // The header-cell check receives param0 first, then _arg1 as a one-node sequence, then
            // param1 and param2, and finally _arg2 as a one-node sequence.
            stor705 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor705, _arg1);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s2 = stor705;
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param_s4 = param1;
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param_s5 = param2;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor706 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor706 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor706, _arg2);
            PivotSourceHeaderCellCheck(runtime_s4, source_s4, param_s3, arg_s2, param_s4, param_s5, 
                stor706);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 15, 10)) {
            // The row check gets param0, param1 and param2 in that order; _arg1 and _arg2 are not
            // passed on for this element.
            PivotSourceRowCheck(runtime, _arg0, param0, param1, param2);
            return;
        }
        else if ((_arg0.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                    && (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))))) != 0)) {
            // Text, significant whitespace and whitespace nodes end here without output. That
            // leaves attribute nodes as the only kind the value-writing rule at the bottom of this
            // method can still reach.
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s4 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s4.Create(_arg0);
                for (; it_s4.MoveNext(); ) {
                    // Children are dispatched without any of the five arguments, since
                    // ApplyPivotSourceCheckTemplatesWithoutParameters takes only the runtime and
                    // the node.
                    ApplyPivotSourceCheckTemplatesWithoutParameters(runtime, it_s4.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // An attribute node passes the first mask (4 & 508 = 4) and fails the second (4 &
                // 395 = 0), so its value is written here.
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// An element (15, 10) goes to PivotSourceRowCheck and an element (33, 10) to
    /// PivotSourceHeaderCellCheck. Both get _arg1 wrapped as a one-node sequence in their first
    /// argument slot. Text and whitespace are dropped, and other roots and elements hand their
    /// children to ApplyPivotSourceCheckTemplatesWithoutParameters, as in
    /// ApplyPivotSourceCheckCellTemplates.
    /// </summary>
    private static void ApplyPivotSourceCheckNextRowTemplates(
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
            System.Xml.XPath.XPathNavigator _arg0, 
            System.Xml.XPath.XPathNavigator _arg1, 
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param0, 
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param1) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 15, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s5 = runtime;
            System.Xml.XPath.XPathNavigator source_s5 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor608 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor608 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor608, _arg1);
            // Compared with the call in ApplyPivotSourceCheckCellTemplates, the row check's three
            // arguments shift here: _arg1 comes first, then param0 and param1. A change to
            // PivotSourceRowCheck's parameters therefore has to match both call sites.
            PivotSourceRowCheck(runtime_s5, source_s5, stor608, param0, param1);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(_arg0, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s6 = runtime;
            System.Xml.XPath.XPathNavigator source_s6 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor690 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor690 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor690, _arg1);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s5 = stor690;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor692 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            stor692 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor692, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence arg_s6 = stor692;
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param_s6 = param0;
            System.Collections.Generic.IList<System.Xml.XPath.XPathItem> param_s7 = param1;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor693 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            stor693 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor693, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            // Here the header-cell check receives _arg1, an empty-string item, param0, param1 and
            // another empty-string item. The cell variant instead passes param0, _arg1, param1,
            // param2 and _arg2.
            PivotSourceHeaderCellCheck(runtime_s6, source_s6, arg_s5, arg_s6, param_s6, param_s7, 
                stor693);
            return;
        }
        else if ((_arg0.NodeType != System.Xml.XPath.XPathNodeType.Element) 
                    && (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))))) != 0)) {
            // Text, significant whitespace and whitespace nodes stop here with nothing written.
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s5 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s5.Create(_arg0);
                for (; it_s5.MoveNext(); ) {
                    // As in the cell variant, descent into children drops _arg1, param0 and
                    // param1.
                    ApplyPivotSourceCheckTemplatesWithoutParameters(runtime, it_s5.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Sends an element matching any of four names (13, 396, 397 or 398, each with namespace entry
    /// 10) to WriteRevisionLogRelationship. All other roots and elements recurse into this same
    /// method, so each matching element without a matching ancestor gets exactly one call.
    /// </summary>
    private static void ApplyRevisionLogRelationshipTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 13, 10)) {
            WriteRevisionLogRelationship(runtime, _arg0);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && (runtime.IsQNameEqual(_arg0, 397, 10) || runtime.IsQNameEqual(_arg0, 398, 10))) {
            // Names 397 and 398 share one branch. All three branches make the same call, so their
            // order does not change the output.
            WriteRevisionLogRelationship(runtime, _arg0);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 396, 10)) {
            WriteRevisionLogRelationship(runtime, _arg0);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s6 = default(System.Xml.Xsl.Runtime.ContentIterator);
            // A root or element not matched above has each child dispatched through this method
            // again; this is how matches nested deep in the tree are reached.
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s6.Create(_arg0);
                for (; it_s6.MoveNext(); ) {
                    ApplyRevisionLogRelationshipTemplates(runtime, it_s6.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // Attribute, text and whitespace nodes that reach this point are copied to the
                // output as their string value.
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Routes the four revision element names (396, 13, 398 and 397 with namespace entry 10) to
    /// WriteRevisionHeader, each with _arg1 wrapped as a one-node sequence; the branches differ
    /// only in the name they test. Children of other elements go through
    /// ApplyRevisionHeaderTemplatesWithoutParameters, so a match below the starting node receives
    /// the empty-string item instead of _arg1.
    /// </summary>
    private static void ApplyRevisionHeaderTemplates(
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
            System.Xml.XPath.XPathNavigator _arg0, 
            System.Xml.XPath.XPathNavigator _arg1) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 396, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s7 = runtime;
            System.Xml.XPath.XPathNavigator source_s7 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor771 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            // _arg1 is wrapped as a one-node sequence; each of the four branches builds its own
            // sequence the same way.
            stor771 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor771, _arg1);
            WriteRevisionHeader(runtime_s7, source_s7, stor771);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 13, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s8 = runtime;
            System.Xml.XPath.XPathNavigator source_s8 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor784 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor784 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor784, _arg1);
            WriteRevisionHeader(runtime_s8, source_s8, stor784);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 398, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s9 = runtime;
            System.Xml.XPath.XPathNavigator source_s9 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor797 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor797 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor797, _arg1);
            WriteRevisionHeader(runtime_s9, source_s9, stor797);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 397, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s10 = runtime;
            System.Xml.XPath.XPathNavigator source_s10 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor810 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor810 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor810, _arg1);
            WriteRevisionHeader(runtime_s10, source_s10, stor810);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s7 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s7.Create(_arg0);
                for (; it_s7.MoveNext(); ) {
                    // Below the starting node the parameterless dispatcher takes over, so matching
                    // descendants get an empty-string item rather than _arg1.
                    ApplyRevisionHeaderTemplatesWithoutParameters(runtime, it_s7.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Uses the same four names and the same target as ApplyRevisionHeaderTemplates, but
    /// WriteRevisionHeader always gets a one-item sequence holding the empty string, and the walk
    /// over children stays in this method.
    /// </summary>
    private static void ApplyRevisionHeaderTemplatesWithoutParameters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 396, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s11 = runtime;
            System.Xml.XPath.XPathNavigator source_s11 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor698 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            // Each branch builds a one-item sequence with the empty string for
            // WriteRevisionHeader's last argument.
            stor698 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor698, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRevisionHeader(runtime_s11, source_s11, stor698);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 13, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s12 = runtime;
            System.Xml.XPath.XPathNavigator source_s12 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor699 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            stor699 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor699, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRevisionHeader(runtime_s12, source_s12, stor699);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 398, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s13 = runtime;
            System.Xml.XPath.XPathNavigator source_s13 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor700 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            stor700 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor700, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRevisionHeader(runtime_s13, source_s13, stor700);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 397, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s14 = runtime;
            System.Xml.XPath.XPathNavigator source_s14 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor701 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            stor701 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor701, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRevisionHeader(runtime_s14, source_s14, stor701);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s8 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s8.Create(_arg0);
                for (; it_s8.MoveNext(); ) {
                    // The walk stays in this parameterless method for the whole subtree below the
                    // starting node.
                    ApplyRevisionHeaderTemplatesWithoutParameters(runtime, it_s8.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// For elements, the name is tested against a chain of entries, most of which call one writer
    /// and return. Element (3, 4) is further split on its attribute (12, 4), and element (2, 1)
    /// matches only in one place in the tree. Any node that reaches the end of the chain without
    /// returning, including an element whose extra test fails, gets the built-in handling at the
    /// bottom, which recurses back into this method.
    /// </summary>
    private static void ApplyCorePropertyTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if (_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) {
            if (runtime.IsQNameEqual(_arg0, 3, 4)) {
                System.Xml.XPath.XPathNavigator vm_181_1_stor0 = default(System.Xml.XPath.XPathNavigator);
                vm_181_1_stor0 = SyncToNavigator(
                                vm_181_1_stor0, _arg0);
                System.Xml.XPath.XPathNavigator vm_181_1 = vm_181_1_stor0;
                // The attribute value is compared exactly and case-sensitively: "Content Status"
                // goes to WriteCoreContentStatus, and "Category" is tested next.
                if (vm_181_1.MoveToAttribute(
                                runtime.GetAtomizedName(12), 
                                runtime.GetAtomizedName(4)) 
                            && string.Equals(vm_181_1.Value, "Content Status")) {
                    WriteCoreContentStatus(runtime, _arg0);
                    return;
                }
                // A second navigator is synced to _arg0 for the Category test, because a
                // successful MoveToAttribute above left vm_181_1 on the attribute. When the value
                // is neither string, the outer chain has no further branch that can run, and the
                // element falls through to the generic handling below.
                System.Xml.XPath.XPathNavigator vm_181_2_stor0 = default(System.Xml.XPath.XPathNavigator);
                vm_181_2_stor0 = SyncToNavigator(
                                vm_181_2_stor0, _arg0);
                System.Xml.XPath.XPathNavigator vm_181_2 = vm_181_2_stor0;
                if (vm_181_2.MoveToAttribute(
                                runtime.GetAtomizedName(12), 
                                runtime.GetAtomizedName(4)) 
                            && string.Equals(vm_181_2.Value, "Category")) {
                    WriteCoreCategory(runtime, _arg0);
                    return;
                }
            }
            else if (runtime.IsQNameEqual(_arg0, 2, 1)) {
                System.Xml.XPath.XPathNavigator vm_181_3_stor0 = default(System.Xml.XPath.XPathNavigator);
                vm_181_3_stor0 = SyncToNavigator(
                                vm_181_3_stor0, _arg0);
                System.Xml.XPath.XPathNavigator vm_181_3 = vm_181_3_stor0;
                // Element (2, 1) is handled only when its parent is an element (0, 1) and that
                // parent's parent is the root node. The same name nested anywhere deeper is walked
                // like any other element.
                if ((vm_181_3.MoveToParent() && (vm_181_3.NodeType == System.Xml.XPath.XPathNodeType.Element)) 
                            && runtime.IsQNameEqual(vm_181_3, 0, 1)) {
                    System.Xml.XPath.XPathNavigator vm_181_4_stor0 = default(System.Xml.XPath.XPathNavigator);
                    vm_181_4_stor0 = SyncToNavigator(
                                    vm_181_4_stor0, vm_181_3);
                    System.Xml.XPath.XPathNavigator vm_181_4 = vm_181_4_stor0;
                    if ((vm_181_4.MoveToParent() && (vm_181_4.NodeType == System.Xml.XPath.XPathNodeType.Root))) {
                        WriteCoreProperties(runtime, _arg0);
                        return;
                    }
                }
            }
            else if (runtime.IsQNameEqual(_arg0, 367, 4)) {
                // For (367, 4) the element's own content is not read: the nodes returned by
                // CoreGeneratorNodes(runtime) are turned into items and written one by one, so the
                // output is the same wherever such an element appears.
                System.Collections.Generic.IList<System.Xml.XPath.XPathItem> vm_198_0 = 
                    System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(
                        CoreGeneratorNodes(runtime));
                // vm_198_1 and vm_198_2 always hold the same index, running from 0 to Count - 1;
                // an empty list writes nothing.
                for (int vm_198_1 = default(int), vm_198_2 = vm_198_1, vm_198_3 = vm_198_0.Count; vm_198_2 < vm_198_3; vm_198_2 = (vm_198_1 = (vm_198_2 + 1))) {
                    System.Xml.XPath.XPathItem vm_199_1 = vm_198_0[vm_198_1];
                    output.WriteItem(vm_199_1);
                }
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 366, 4)) {
                // (366, 4) works the same way with the nodes from CoreEditingDurationNodes.
                System.Collections.Generic.IList<System.Xml.XPath.XPathItem> vm_195_0 = 
                    System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(
                        CoreEditingDurationNodes(runtime));
                for (int vm_195_1 = default(int), vm_195_2 = vm_195_1, vm_195_3 = vm_195_0.Count; vm_195_2 < vm_195_3; vm_195_2 = (vm_195_1 = (vm_195_2 + 1))) {
                    System.Xml.XPath.XPathItem vm_196_1 = vm_195_0[vm_195_1];
                    output.WriteItem(vm_196_1);
                }
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 94, 364)) {
                // Each remaining name maps to one writer that gets only the runtime and the
                // element. Some names use namespace entry 364 and others 4, and IsQNameEqual tests
                // both entries, so an element with a listed local name but a different namespace
                // does not match and falls through.
                WriteCoreModified(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 374, 364)) {
                WriteCoreIdentifier(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 373, 4)) {
                WriteCoreRevision(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 365, 364)) {
                WriteCoreDescription(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 372, 4)) {
                WriteCoreCreated(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 363, 364)) {
                WriteCoreTitle(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 317, 364)) {
                WriteCoreLanguage(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 371, 364)) {
                WriteCoreLastModifiedBy(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 370, 364)) {
                WriteCoreSubject(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 369, 4)) {
                WriteCoreKeywords(runtime, _arg0);
                return;
            }
            else if (runtime.IsQNameEqual(_arg0, 368, 4)) {
                WriteCoreCreator(runtime, _arg0);
                return;
            }
        }
        
        // copy everything else
        {
            // Reached by non-elements and by elements for which no test above returned; roots and
            // elements have their children dispatched through this method again.
            System.Xml.Xsl.Runtime.ContentIterator it_s13 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s13.Create(_arg0);
                for (; it_s13.MoveNext(); ) {
                    // Children come back through this method, so the name tests above apply at
                    // every depth except below an element that a writer has already taken.
                    ApplyCorePropertyTemplates(runtime, it_s13.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Sends element (2, 1) to WriteCustomProperties only when its parent is an element (0, 1)
    /// whose own parent is the root node, the same placement test as in ApplyCorePropertyTemplates.
    /// Everything else, including that name in any other position, is walked by the generic rules
    /// with recursion into this method.
    /// </summary>
    private static void ApplyCustomPropertyTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 2, 1)) {
            System.Xml.XPath.XPathNavigator parent_stor0 = default(System.Xml.XPath.XPathNavigator);
            parent_stor0 = SyncToNavigator(
                            parent_stor0, _arg0);
            System.Xml.XPath.XPathNavigator parent = parent_stor0;
            if ((parent.MoveToParent() && (parent.NodeType == System.Xml.XPath.XPathNodeType.Element)) 
                        && runtime.IsQNameEqual(parent, 0, 1)) {
                System.Xml.XPath.XPathNavigator grandparent_stor0 = default(System.Xml.XPath.XPathNavigator);
                grandparent_stor0 = SyncToNavigator(
                                grandparent_stor0, parent);
                System.Xml.XPath.XPathNavigator grandparent = grandparent_stor0;
                // The grandparent must be the root node itself; an element at that level, as in
                // any deeper nesting, fails the test.
                if ((grandparent.MoveToParent() && (grandparent.NodeType == System.Xml.XPath.XPathNodeType.Root))) {
                    WriteCustomProperties(runtime, _arg0);
                    return;
                }
            }
        }
        {
            System.Xml.Xsl.Runtime.ContentIterator it_s14 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s14.Create(_arg0);
                for (; it_s14.MoveNext(); ) {
                    // Recursion continues into this method until the placement test succeeds or
                    // the subtree ends.
                    ApplyCustomPropertyTemplates(runtime, it_s14.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Routes the same four names as the revision-header dispatchers to WriteRevisionLog, passing
    /// only the node. Other roots and elements recurse into this method, so every matching element
    /// with no matching ancestor is written once.
    /// </summary>
    private static void ApplyRevisionLogTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator _arg0) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 396, 10)) {
            WriteRevisionLog(runtime, _arg0);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 13, 10)) {
            WriteRevisionLog(runtime, _arg0);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 398, 10)) {
            WriteRevisionLog(runtime, _arg0);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 397, 10)) {
            WriteRevisionLog(runtime, _arg0);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s15 = default(System.Xml.Xsl.Runtime.ContentIterator);
            // Non-matching roots and elements have their children tested against the same four
            // names.
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s15.Create(_arg0);
                for (; it_s15.MoveNext(); ) {
                    ApplyRevisionLogTemplates(runtime, it_s15.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Takes a node and two navigators. An element (16, 6) goes to WriteStyleRunProperties and an
    /// element (130, 6) to WriteRunFontProperties, both with _arg1 and _arg2 wrapped as one-node
    /// sequences. Children of other roots and elements go to
    /// ApplyRunPropertyTemplatesWithoutParameters, which takes only the node.
    /// </summary>
    private static void ApplyRunPropertyTemplatesWithCellStyles(
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
            System.Xml.XPath.XPathNavigator _arg0, 
            System.Xml.XPath.XPathNavigator _arg1, 
            System.Xml.XPath.XPathNavigator _arg2) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 16, 6)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s18 = runtime;
            System.Xml.XPath.XPathNavigator source_s18 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor879 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor879 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor879, _arg1);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s17 = stor879;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor880 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor880 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor880, _arg2);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s18 = stor880;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor883 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            // WriteStyleRunProperties gets the string "false" as its fifth argument from this
            // dispatcher, while ApplyRunPropertyTemplatesWithCellStylesAndHyperlink passes its
            // _arg3 node in that slot.
            stor883 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor883, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("false", 1, runtime))));
            WriteStyleRunProperties(runtime_s18, source_s18, arg_s17, arg_s18, stor883);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 130, 6)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s19 = runtime;
            System.Xml.XPath.XPathNavigator source_s19 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor904 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor904 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor904, _arg1);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s20 = stor904;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor905 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor905 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor905, _arg2);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s21 = stor905;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor906 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            // WriteRunFontProperties gets an empty-string item as its last argument from both
            // dispatchers that take navigators.
            stor906 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor906, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRunFontProperties(runtime_s19, source_s19, arg_s20, arg_s21, stor906);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s17 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s17.Create(_arg0);
                for (; it_s17.MoveNext(); ) {
                    // Below other elements, _arg1 and _arg2 are not passed on; the parameterless
                    // dispatcher receives only the child node.
                    ApplyRunPropertyTemplatesWithoutParameters(runtime, it_s17.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // Attribute, text and whitespace nodes write their string value here, while
                // namespace, processing-instruction and comment nodes write nothing.
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
    
    /// <summary>
    /// Same routing as ApplyRunPropertyTemplatesWithCellStyles with one added navigator, _arg3,
    /// which reaches only WriteStyleRunProperties as its fifth argument. The (130, 6) branch still
    /// passes an empty-string item there, so _arg3 is dropped for that element and for everything
    /// below other elements.
    /// </summary>
    private static void ApplyRunPropertyTemplatesWithCellStylesAndHyperlink(
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
            System.Xml.XPath.XPathNavigator _arg0, 
            System.Xml.XPath.XPathNavigator _arg1, 
            System.Xml.XPath.XPathNavigator _arg2, 
            System.Xml.XPath.XPathNavigator _arg3) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 16, 6)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s18 = runtime;
            System.Xml.XPath.XPathNavigator source_s18 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor885 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor885 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor885, _arg1);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s17 = stor885;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor886 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor886 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor886, _arg2);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s18 = stor886;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor887 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            // _arg3 is wrapped as a one-node sequence and becomes WriteStyleRunProperties' fifth
            // argument, the slot that holds "false" in ApplyRunPropertyTemplatesWithCellStyles.
            stor887 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor887, _arg3);
            WriteStyleRunProperties(runtime_s18, source_s18, arg_s17, arg_s18, stor887);
            return;
        }
        else if ((_arg0.NodeType == System.Xml.XPath.XPathNodeType.Element) 
                    && runtime.IsQNameEqual(_arg0, 130, 6)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime_s19 = runtime;
            System.Xml.XPath.XPathNavigator source_s19 = _arg0;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor907 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor907 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor907, _arg1);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s20 = stor907;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence stor908 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            stor908 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(
                            stor908, _arg2);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence arg_s21 = stor908;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence stor916 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            // The font branch ignores _arg3 and passes an empty-string item, exactly as the
            // dispatcher without _arg3 does.
            stor916 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(
                            stor916, 
                            ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
            WriteRunFontProperties(runtime_s19, source_s19, arg_s20, arg_s21, stor916);
            return;
        }
        else {
            System.Xml.Xsl.Runtime.ContentIterator it_s18 = default(System.Xml.Xsl.Runtime.ContentIterator);
            if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Attribute))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Text))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.SignificantWhitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Whitespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                it_s18.Create(_arg0);
                for (; it_s18.MoveNext(); ) {
                    // Children lose all three navigators, since the parameterless dispatcher takes
                    // only the node.
                    ApplyRunPropertyTemplatesWithoutParameters(runtime, it_s18.Current);
                }
            }
            else if (((1 << ((int)(_arg0.NodeType))) & ((1 << ((int)(System.Xml.XPath.XPathNodeType.Root))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Element))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Namespace))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.ProcessingInstruction))) 
                        | (1 << ((int)(System.Xml.XPath.XPathNodeType.Comment))))) == 0) {
                // Only attribute, text and whitespace nodes get here and have their value written;
                // other non-element nodes return without output.
                output.WriteString(_arg0.Value);
            }
            return;
        }
    }
}
