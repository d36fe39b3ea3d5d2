public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Default-mode template dispatcher: it classifies current by node type and name into a
    /// template index, then calls the matching writer. The tests run in a fixed order and the first
    /// name that matches decides, even if that rule's further conditions then fail. Index -1 means
    /// no rule matched and leads to the built-in behaviour in the default case: root and element
    /// nodes recurse into their children, while attribute, text and whitespace nodes copy their
    /// string value. The recursion passes each child's 1-based position, which only
    /// WriteCustomProperty uses.
    /// </summary>
    private static void ApplyDefaultModeTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, double position) {
        System.Xml.XPath.XPathNavigator nameNav = null;
        System.Xml.XPath.XPathNavigator companyNav = null;
        System.Xml.XPath.XPathNavigator managerNav = null;
        System.Xml.XPath.XPathNavigator hyperlinkBaseNav = null;
        System.Xml.XPath.XPathNavigator categoryNav = null;
        System.Xml.XPath.XPathNavigator statusNav = null;
        System.Xml.XPath.XPathNavigator parentNav = null;
        System.Xml.XPath.XPathNavigator grandparentNav = null;
        System.Xml.XPath.XPathNavigator documentNav = null;
        System.Xml.XPath.XPathNavigator rootNav = null;
        System.Xml.XPath.XPathNavigator fallbackRootNav = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence jlArgSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bxArgSeq = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        int templateIndex;
        // Element names are tested first in a fixed order; attributes have their own list below,
        // and every other node type gets -1.
        if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element)) {
            // Each IsQNameEqual compares current's name with the pair of atomized names given by
            // the two indices; here the pair (100, 10) selects index 13, which is handled by
            // WriteFilterColumn.
            if (runtime.IsQNameEqual(current, 100, 10)) {
                templateIndex = 13;
            }
            else {
                if (runtime.IsQNameEqual(current, 365, 364)) {
                    templateIndex = 12;
                }
                else {
                    if (runtime.IsQNameEqual(current, 56, 1)) {
                        templateIndex = 11;
                    }
                    else {
                        // Custom property rule: an element named (3, 4) reaches index 10 only if
                        // all of these hold. Attribute (12, 4) must be non-empty and differ from
                        // "Company", "Manager", "HyperlinkBase", "Category" and "Content Status".
                        // Its parent (2, 1), grandparent (0, 1) and the document root must sit
                        // directly above it. Any failed condition leaves -1 and no later element
                        // test is tried, so such a node gets the built-in recursion.
                        if (runtime.IsQNameEqual(current, 3, 4)) {
                            // Starting at -1 means each failed nested condition needs no else
                            // branch of its own.
                            templateIndex = -1;
                            nameNav = SyncToNavigator(nameNav, current);
                            // All comparisons in this chain are exact and case-sensitive, so a
                            // value of "company" is not excluded.
                            if (nameNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && !string.Equals(nameNav.Value, "")) {
                                companyNav = SyncToNavigator(companyNav, current);
                                if (companyNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && !string.Equals(companyNav.Value, "Company")) {
                                    managerNav = SyncToNavigator(managerNav, current);
                                    if (managerNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && !string.Equals(managerNav.Value, "Manager")) {
                                        hyperlinkBaseNav = SyncToNavigator(hyperlinkBaseNav, current);
                                        if (hyperlinkBaseNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && !string.Equals(hyperlinkBaseNav.Value, "HyperlinkBase")) {
                                            categoryNav = SyncToNavigator(categoryNav, current);
                                            if (categoryNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && !string.Equals(categoryNav.Value, "Category")) {
                                                statusNav = SyncToNavigator(statusNav, current);
                                                if (statusNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && !string.Equals(statusNav.Value, "Content Status")) {
                                                    parentNav = SyncToNavigator(parentNav, current);
                                                    // The ancestor walk checks node type as well as
                                                    // name, so a parent that is not an element ends the
                                                    // match.
                                                    if (parentNav.MoveToParent() && parentNav.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(parentNav, 2, 1)) {
                                                        grandparentNav = SyncToNavigator(grandparentNav, parentNav);
                                                        if (grandparentNav.MoveToParent() && grandparentNav.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(grandparentNav, 0, 1)) {
                                                            documentNav = SyncToNavigator(documentNav, grandparentNav);
                                                            // The great-grandparent must be the document root
                                                            // itself, which pins the element at exactly the
                                                            // third level below the root.
                                                            if (documentNav.MoveToParent() && documentNav.NodeType == System.Xml.XPath.XPathNodeType.Root) {
                                                                templateIndex = 10;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            if (runtime.IsQNameEqual(current, 65, 4)) {
                                templateIndex = 7;
                            }
                            else {
                                // Element (385, 386) maps to WriteArchive (index 14) only when its
                                // parent is the document root, that is, when it is the document
                                // element. Otherwise the index ends at -1 and its children are
                                // handled by the built-in rule.
                                if (runtime.IsQNameEqual(current, 385, 386)) {
                                    rootNav = SyncToNavigator(rootNav, current);
                                    if (rootNav.MoveToParent() && rootNav.NodeType == System.Xml.XPath.XPathNodeType.Root) {
                                        templateIndex = 14;
                                    }
                                    else {
                                        fallbackRootNav = SyncToNavigator(fallbackRootNav, current);
                                        if (fallbackRootNav.MoveToParent() && fallbackRootNav.NodeType == System.Xml.XPath.XPathNodeType.Root) {
                                            templateIndex = 3;
                                        }
                                        else {
                                            templateIndex = -1;
                                        }
                                    }
                                }
                                else {
                                    // The remaining element rules need only a name match: (33, 10)
                                    // gives 2, (49, 1) gives 1 and (48, 1) gives 0.
                                    if (runtime.IsQNameEqual(current, 33, 10)) {
                                        templateIndex = 2;
                                    }
                                    else {
                                        if (runtime.IsQNameEqual(current, 49, 1)) {
                                            templateIndex = 1;
                                        }
                                        else {
                                            if (runtime.IsQNameEqual(current, 48, 1)) {
                                                templateIndex = 0;
                                            }
                                            else {
                                                templateIndex = -1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else {
            // Attribute nodes are dispatched by name only, to indices 9, 8, 6, 5 and 4; an
            // unmatched attribute gets -1, and the built-in rule then writes its value.
            if ((current.NodeType == System.Xml.XPath.XPathNodeType.Attribute)) {
                if (runtime.IsQNameEqual(current, 387, 4)) {
                    templateIndex = 9;
                }
                else {
                    if (runtime.IsQNameEqual(current, 388, 4)) {
                        templateIndex = 8;
                    }
                    else {
                        if (runtime.IsQNameEqual(current, 389, 4)) {
                            templateIndex = 6;
                        }
                        else {
                            if (runtime.IsQNameEqual(current, 390, 4)) {
                                templateIndex = 5;
                            }
                            else {
                                if (runtime.IsQNameEqual(current, 391, 4)) {
                                    templateIndex = 4;
                                }
                                else {
                                    templateIndex = -1;
                                }
                            }
                        }
                    }
                }
            }
            else {
                // Text, whitespace, comment, processing-instruction, namespace and root nodes all
                // arrive here; the root is then handled by the built-in rule, which walks its
                // children.
                templateIndex = -1;
            }
        }
        // Each matched case calls one writer with current as its context and returns at once.
        switch (templateIndex) {
            case 0:
                WriteWorkbook(runtime, current);
                return;
            case 1:
                WriteWorkbookSheets(runtime, current);
                return;
            case 2:
                WriteSharedStringItem(runtime, current);
                return;
            case 3:
                WriteSharedStringsRoot(runtime);
                return;
            // Indices 4, 5, 6, 8 and 9 come from attribute names and index 7 from element (65, 4);
            // each goes to its own writer.
            case 4:
                WriteAppPages(runtime, current);
                return;
            case 5:
                WriteAppWords(runtime, current);
                return;
            case 6:
                WriteAppCharacters(runtime, current);
                return;
            case 7:
                WriteAppStatistics(runtime, current);
                return;
            case 8:
                WriteAppLines(runtime, current);
                return;
            case 9:
                WriteAppParagraphs(runtime, current);
                return;
            // WriteCustomProperty is the only writer given position, so it alone can use where the
            // element sits among its siblings.
            case 10:
                WriteCustomProperty(runtime, current, position);
                return;
            // Parameters not supplied here are filled with an empty string, wrapped as a one-item
            // sequence by CreateOrReuse; WriteComment and WriteFilterColumn both receive this
            // value.
            case 11:
                System.Xml.Xsl.Runtime.XmlQueryRuntime jlRuntime = runtime;
                System.Xml.XPath.XPathNavigator jlCurrent = current;
                jlArgSeq = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(jlArgSeq, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteComment(jlRuntime, jlCurrent, jlArgSeq);
                return;
            // Index 12 matches but writes nothing: breaking here produces no output and also skips
            // the built-in recursion, so the element's whole subtree is dropped.
            case 12:
                break;
            case 13:
                System.Xml.Xsl.Runtime.XmlQueryRuntime bxRuntime = runtime;
                System.Xml.XPath.XPathNavigator bxCurrent = current;
                bxArgSeq = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bxArgSeq, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteFilterColumn(bxRuntime, bxCurrent, bxArgSeq);
                return;
            case 14:
                WriteArchive(runtime, current);
                return;
            default:
                // 1 << NodeType turns the node type into a single bit. 508 has bits 2 to 8 set
                // (Attribute through Comment), so the test is zero only for Root (bit 0) and
                // Element (bit 1), which recurse into their children. Example: Element is 1, 1 <<
                // 1 = 2, and 2 & 508 = 0.
                if (((1 << ((int)(current.NodeType))) & 508) == 0) {
                    // Positions count every child node from 1, text and comments included; for
                    // children text, element, text, the element is dispatched with position 2.
                    int childPosition = 0;
                    children.Create(current);
                    // children is a struct iterator created on current; MoveNext walks current's
                    // child nodes once in document order.
                    while (children.MoveNext()) {
                        childPosition = (childPosition + 1);
                        // Recursion stays in default mode, so each child is classified afresh by
                        // the same ordered tests.
                        ApplyDefaultModeTemplates(runtime, children.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(childPosition));
                    }
                }
                else {
                    // 395 has bits 0, 1, 3, 7 and 8 set (Root, Element, Namespace,
                    // ProcessingInstruction, Comment). The types that reach this test and are not
                    // in the mask (Attribute, Text, SignificantWhitespace and Whitespace) have
                    // their string value written. Example: Text is 4, 1 << 4 = 16, and 16 & 395 =
                    // 0, so the text is copied; Comment is 8, and 256 & 395 = 256, so nothing is
                    // written.
                    if (((1 << ((int)(current.NodeType))) & 395) == 0) {
                        output.WriteString(current.Value);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Scenario-mode dispatch for callers that pass no parameters. Element (33, 10) goes to
    /// WriteScenarioInputCells and element (15, 10) to WriteScenarioRow, each with six empty-string
    /// arguments, while element (11, 10) goes to WriteScenario with the number 1. Any other node
    /// falls to the built-in rule: elements and the root recurse through this same method, and
    /// attribute, text and whitespace nodes copy their value. The three element tests are mutually
    /// exclusive because each needs a different name.
    /// </summary>
    private static void ApplyScenarioTemplatesWithoutParameters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bgSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq6 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq6 = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Input-cell branch: each of the six parameters receives an empty string.
        if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime bjRuntime = runtime;
            System.Xml.XPath.XPathNavigator bjCurrent = current;
            // Each sequence variable is null on entry, so CreateOrReuse builds a new one-item
            // sequence holding the empty string.
            bjSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg1 = bjSeq1;
            bjSeq2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq2, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg2 = bjSeq2;
            bjSeq3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq3, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg3 = bjSeq3;
            bjSeq4 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq4, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg4 = bjSeq4;
            bjSeq5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq5, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg5 = bjSeq5;
            bjSeq6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq6, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            WriteScenarioInputCells(bjRuntime, bjCurrent, bjArg1, bjArg2, bjArg3, bjArg4, bjArg5, bjSeq6);
        }
        else {
            if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 15, 10)) {
                System.Xml.Xsl.Runtime.XmlQueryRuntime bhRuntime = runtime;
                System.Xml.XPath.XPathNavigator bhCurrent = current;
                bhSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg1 = bhSeq1;
                bhSeq2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq2, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg2 = bhSeq2;
                bhSeq3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq3, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg3 = bhSeq3;
                bhSeq4 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq4, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg4 = bhSeq4;
                bhSeq5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq5, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg5 = bhSeq5;
                bhSeq6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq6, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg6 = bhSeq6;
                WriteScenarioRow(bhRuntime, bhCurrent, bhArg1, bhArg2, bhArg3, bhArg4, bhArg5, bhArg6);
            }
            else {
                if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 11, 10)) {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime bgRuntime = runtime;
                    System.Xml.XPath.XPathNavigator bgCurrent = current;
                    // WriteScenario receives the number 1 here; ApplyScenarioNextTableTemplates
                    // passes a node in this slot instead.
                    bgSeq = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bgSeq, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
                    WriteScenario(bgRuntime, bgCurrent, bgSeq);
                }
                else {
                    // Built-in rule as in ApplyDefaultModeTemplates: root and element nodes (mask
                    // 508) recurse, attribute, text and whitespace nodes (mask 395) write their
                    // value, and all others write nothing.
                    if (((1 << ((int)(current.NodeType))) & 508) == 0) {
                        children.Create(current);
                        while (children.MoveNext()) {
                            // Children are dispatched without positions or parameters, so nothing
                            // given to this node reaches its descendants.
                            ApplyScenarioTemplatesWithoutParameters(runtime, children.Current);
                        }
                    }
                    else {
                        if (((1 << ((int)(current.NodeType))) & 395) == 0) {
                            output.WriteString(current.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scenario-mode dispatch that forwards six navigators, each wrapped as a one-node sequence by
    /// XmlQueryNodeSequence.CreateOrReuse. WriteScenarioRow receives them in order, first to sixth.
    /// WriteScenarioInputCells receives secondNode first and firstNode second, with third to sixth
    /// unchanged; changing that order changes which value each parameter sees. WriteScenario still
    /// gets the number 1. Unmatched nodes use the built-in rule, whose recursion calls
    /// ApplyScenarioTemplatesWithoutParameters, so the navigators are not passed to descendants.
    /// </summary>
    private static void ApplyScenarioTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator firstNode, System.Xml.XPath.XPathNavigator secondNode, System.Xml.XPath.XPathNavigator thirdNode, System.Xml.XPath.XPathNavigator fourthNode, System.Xml.XPath.XPathNavigator fifthNode, System.Xml.XPath.XPathNavigator sixthNode) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bgSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq6 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq6 = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Note the swapped order in this branch: bjArg1 wraps secondNode and bjArg2 wraps
        // firstNode.
        if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime bjRuntime = runtime;
            System.Xml.XPath.XPathNavigator bjCurrent = current;
            // Each sequence variable starts as null, so a fresh one-node sequence is made for
            // every argument on every call.
            bjSeq1 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq1, secondNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg1 = bjSeq1;
            bjSeq2 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq2, firstNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg2 = bjSeq2;
            bjSeq3 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq3, thirdNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg3 = bjSeq3;
            bjSeq4 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq4, fourthNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg4 = bjSeq4;
            bjSeq5 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq5, fifthNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg5 = bjSeq5;
            bjSeq6 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq6, sixthNode);
            WriteScenarioInputCells(bjRuntime, bjCurrent, bjArg1, bjArg2, bjArg3, bjArg4, bjArg5, bjSeq6);
        }
        else {
            if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 15, 10)) {
                System.Xml.Xsl.Runtime.XmlQueryRuntime bhRuntime = runtime;
                System.Xml.XPath.XPathNavigator bhCurrent = current;
                // The row branch passes the navigators in declaration order, first to sixth.
                bhSeq1 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq1, firstNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg1 = bhSeq1;
                bhSeq2 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq2, secondNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg2 = bhSeq2;
                bhSeq3 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq3, thirdNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg3 = bhSeq3;
                bhSeq4 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq4, fourthNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg4 = bhSeq4;
                bhSeq5 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq5, fifthNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg5 = bhSeq5;
                bhSeq6 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq6, sixthNode);
                WriteScenarioRow(bhRuntime, bhCurrent, bhArg1, bhArg2, bhArg3, bhArg4, bhArg5, bhSeq6);
            }
            else {
                if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 11, 10)) {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime bgRuntime = runtime;
                    System.Xml.XPath.XPathNavigator bgCurrent = current;
                    // WriteScenario gets the same number 1 as in the parameterless dispatcher.
                    bgSeq = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bgSeq, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
                    WriteScenario(bgRuntime, bgCurrent, bgSeq);
                }
                else {
                    // Built-in recursion switches to the parameterless dispatcher, so a descendant
                    // that matches a scenario rule receives empty strings instead of these
                    // navigators.
                    if (((1 << ((int)(current.NodeType))) & 508) == 0) {
                        children.Create(current);
                        while (children.MoveNext()) {
                            ApplyScenarioTemplatesWithoutParameters(runtime, children.Current);
                        }
                    }
                    else {
                        if (((1 << ((int)(current.NodeType))) & 395) == 0) {
                            output.WriteString(current.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scenario-mode dispatch that differs from the parameterless dispatcher only in its
    /// WriteScenario call: element (11, 10) receives contextNode as a one-node sequence instead of
    /// the number 1. Input-cell and row elements still get six empty strings. Unmatched nodes use
    /// the built-in rule with parameterless recursion, so contextNode only reaches WriteScenario
    /// when current itself is that scenario element.
    /// </summary>
    private static void ApplyScenarioNextTableTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator contextNode) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bgSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq6 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq6 = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime bjRuntime = runtime;
            System.Xml.XPath.XPathNavigator bjCurrent = current;
            bjSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg1 = bjSeq1;
            bjSeq2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq2, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg2 = bjSeq2;
            bjSeq3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq3, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg3 = bjSeq3;
            bjSeq4 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq4, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg4 = bjSeq4;
            bjSeq5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq5, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg5 = bjSeq5;
            bjSeq6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq6, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            WriteScenarioInputCells(bjRuntime, bjCurrent, bjArg1, bjArg2, bjArg3, bjArg4, bjArg5, bjSeq6);
        }
        else {
            if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 15, 10)) {
                System.Xml.Xsl.Runtime.XmlQueryRuntime bhRuntime = runtime;
                System.Xml.XPath.XPathNavigator bhCurrent = current;
                bhSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg1 = bhSeq1;
                bhSeq2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq2, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg2 = bhSeq2;
                bhSeq3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq3, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg3 = bhSeq3;
                bhSeq4 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq4, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg4 = bhSeq4;
                bhSeq5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq5, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg5 = bhSeq5;
                bhSeq6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq6, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteScenarioRow(bhRuntime, bhCurrent, bhArg1, bhArg2, bhArg3, bhArg4, bhArg5, bhSeq6);
            }
            else {
                if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 11, 10)) {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime bgRuntime = runtime;
                    System.Xml.XPath.XPathNavigator bgCurrent = current;
                    // This is the only branch that uses contextNode; the other branches ignore it.
                    bgSeq = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bgSeq, contextNode);
                    WriteScenario(bgRuntime, bgCurrent, bgSeq);
                }
                else {
                    // Mask 508 lets only root and element nodes recurse, and they recurse through
                    // the parameterless dispatcher.
                    if (((1 << ((int)(current.NodeType))) & 508) == 0) {
                        children.Create(current);
                        while (children.MoveNext()) {
                            ApplyScenarioTemplatesWithoutParameters(runtime, children.Current);
                        }
                    }
                    else {
                        if (((1 << ((int)(current.NodeType))) & 395) == 0) {
                            output.WriteString(current.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scenario-mode dispatch that forwards the given navigators to the input-cell and row writers
    /// with one slot replaced by an empty string. WriteScenarioInputCells gets an empty string
    /// first, then firstNode, thirdNode, fourthNode, fifthNode and sixthNode. WriteScenarioRow gets
    /// firstNode, an empty string, then thirdNode to sixthNode. WriteScenario gets the number 1,
    /// and other nodes use the built-in rule with parameterless recursion.
    /// </summary>
    private static void ApplyScenarioNextRowTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator firstNode, System.Xml.XPath.XPathNavigator secondNode, System.Xml.XPath.XPathNavigator thirdNode, System.Xml.XPath.XPathNavigator fourthNode, System.Xml.XPath.XPathNavigator fifthNode, System.Xml.XPath.XPathNavigator sixthNode) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bgSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bhSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhSeq6 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bjSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjSeq6 = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime bjRuntime = runtime;
            System.Xml.XPath.XPathNavigator bjCurrent = current;
            // The first input-cell argument is an empty string, so firstNode moves to the second
            // slot here.
            bjSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bjSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            System.Xml.Xsl.Runtime.XmlQueryItemSequence bjArg1 = bjSeq1;
            bjSeq2 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq2, firstNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg2 = bjSeq2;
            bjSeq3 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq3, thirdNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg3 = bjSeq3;
            bjSeq4 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq4, fourthNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg4 = bjSeq4;
            bjSeq5 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq5, fifthNode);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence bjArg5 = bjSeq5;
            bjSeq6 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bjSeq6, sixthNode);
            WriteScenarioInputCells(bjRuntime, bjCurrent, bjArg1, bjArg2, bjArg3, bjArg4, bjArg5, bjSeq6);
        }
        else {
            if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 15, 10)) {
                System.Xml.Xsl.Runtime.XmlQueryRuntime bhRuntime = runtime;
                System.Xml.XPath.XPathNavigator bhCurrent = current;
                bhSeq1 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq1, firstNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg1 = bhSeq1;
                // The row's second argument is an empty string, while firstNode stays in the first
                // slot.
                bhSeq2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bhSeq2, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                System.Xml.Xsl.Runtime.XmlQueryItemSequence bhArg2 = bhSeq2;
                bhSeq3 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq3, thirdNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg3 = bhSeq3;
                bhSeq4 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq4, fourthNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg4 = bhSeq4;
                bhSeq5 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq5, fifthNode);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence bhArg5 = bhSeq5;
                bhSeq6 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(bhSeq6, sixthNode);
                WriteScenarioRow(bhRuntime, bhCurrent, bhArg1, bhArg2, bhArg3, bhArg4, bhArg5, bhSeq6);
            }
            else {
                if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 11, 10)) {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime bgRuntime = runtime;
                    System.Xml.XPath.XPathNavigator bgCurrent = current;
                    bgSeq = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bgSeq, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
                    WriteScenario(bgRuntime, bgCurrent, bgSeq);
                }
                else {
                    // As in the other scenario dispatchers, descendants are handled by
                    // ApplyScenarioTemplatesWithoutParameters and receive none of these
                    // navigators.
                    if (((1 << ((int)(current.NodeType))) & 508) == 0) {
                        children.Create(current);
                        while (children.MoveNext()) {
                            ApplyScenarioTemplatesWithoutParameters(runtime, children.Current);
                        }
                    }
                    else {
                        if (((1 << ((int)(current.NodeType))) & 395) == 0) {
                            output.WriteString(current.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// New-cell dispatch. Elements named (33, 10) or (189, 10) both go to WriteNewCellAtColumn,
    /// with contextNode as a one-node sequence and the four value lists unchanged. Element (15, 10)
    /// goes to WriteNewCellAtRow with firstValues, an empty string, then secondValues, thirdValues
    /// and fourthValues, so the row writer sees five values with the empty string in the second
    /// slot. Other nodes fall to the built-in rule, whose recursion uses
    /// ApplyNewCellTemplatesWithoutParameters and drops contextNode and the lists.
    /// </summary>
    private static void ApplyNewCellTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator contextNode, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> firstValues, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> secondValues, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> thirdValues, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> fourthValues) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence bnSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence boSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence boOtherSeq = null;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        // Two different element names share the column writer; each branch has its own sequence
        // variable, but both wrap the same contextNode.
        if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 33, 10)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime boOtherRuntime = runtime;
            System.Xml.XPath.XPathNavigator boOtherCurrent = current;
            boOtherSeq = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(boOtherSeq, contextNode);
            WriteNewCellAtColumn(boOtherRuntime, boOtherCurrent, boOtherSeq, firstValues, secondValues, thirdValues, fourthValues);
        }
        else {
            if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 189, 10)) {
                System.Xml.Xsl.Runtime.XmlQueryRuntime boRuntime = runtime;
                System.Xml.XPath.XPathNavigator boCurrent = current;
                boSeq = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(boSeq, contextNode);
                WriteNewCellAtColumn(boRuntime, boCurrent, boSeq, firstValues, secondValues, thirdValues, fourthValues);
            }
            else {
                // The row writer is not given contextNode; it gets only the value lists and the
                // empty-string default.
                if ((current.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(current, 15, 10)) {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime bnRuntime = runtime;
                    System.Xml.XPath.XPathNavigator bnCurrent = current;
                    System.Collections.Generic.IList<System.Xml.XPath.XPathItem> bnFirstValues = firstValues;
                    // The empty string goes in as an atomic value wrapped by CreateOrReuse, not as
                    // a node.
                    bnSeq = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(bnSeq, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                    WriteNewCellAtRow(bnRuntime, bnCurrent, bnFirstValues, bnSeq, secondValues, thirdValues, fourthValues);
                }
                else {
                    // Built-in rule: root and element nodes recurse through the parameterless
                    // new-cell dispatcher, attribute, text and whitespace nodes write their value,
                    // and all others write nothing.
                    if (((1 << ((int)(current.NodeType))) & 508) == 0) {
                        children.Create(current);
                        while (children.MoveNext()) {
                            ApplyNewCellTemplatesWithoutParameters(runtime, children.Current);
                        }
                    }
                    else {
                        if (((1 << ((int)(current.NodeType))) & 395) == 0) {
                            output.WriteString(current.Value);
                        }
                    }
                }
            }
        }
    }
}
