/*
 * Sends style nodes to the writers for number formats, fonts and cell formats (xf), working like
 * XSLT template dispatch on an XmlQueryRuntime. Each Apply method first gives the node a match
 * code. The code depends on the node's element name, and for some methods also on an attribute of
 * the node or of its parent. The method then either calls the matching Write method or falls back
 * to a built-in rule. Caller values are wrapped as one-item sequences before they reach a writer.
 * Empty-string atomic values fill the slots that a given dispatcher has no value for. In the
 * fallback, root and element nodes have their children processed again in the same mode or in a
 * parameterless variant. Attribute, text and whitespace values are copied out, and namespace,
 * processing-instruction and comment nodes produce nothing, except that the table-cell font mode
 * drops text and whitespace.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Handles a node in number-format mode with two extra navigators. In every matched case
    /// navigator001 becomes the writer's first sequence. navigator002 reaches only the number,
    /// text, percentage and currency writers, and the date and time writers receive navigator001
    /// alone.
    /// </summary>
    private static void ApplyNumFmtTemplatesWithStyleName(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator navigator001, XPathNavigator navigator002){
        XmlQueryOutput output = runtime.Output;
        // Tests six name index pairs in turn, starting with the one that maps to case 5, and turns
        // the first hit into a code from 0 to 5. A non-element, or an element matching none of the
        // pairs, gets -1 and takes the default branch.
        switch (node.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(node, 39, 28) ? !runtime.IsQNameEqual(node, 38, 28) ? !runtime.IsQNameEqual(node, 37, 28) ? !runtime.IsQNameEqual(node, 36, 28) ? !runtime.IsQNameEqual(node, 35, 28) ? !runtime.IsQNameEqual(node, 27, 28) ? -1 : 0 : 1 : 2 : 3 : 4 : 5) {
            case 0: {
                XmlQueryNodeSequence nodeset002 = null;
                XmlQueryItemSequence strings002 = null;
                XmlQueryNodeSequence navsParent002 = null;
                // The number writer gets navigator001, then an empty-string atomic value, then
                // navigator002. The percentage and currency cases below use the same three-slot
                // shape.
                nodeset002 = XmlQueryNodeSequence.CreateOrReuse(nodeset002, navigator001);
                strings002 = XmlQueryItemSequence.CreateOrReuse(strings002, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                navsParent002 = XmlQueryNodeSequence.CreateOrReuse(navsParent002, navigator002);
                WriteNumberStyleNumFmt(runtime, node, nodeset002, strings002, navsParent002);
                return;
            }
            case 1: {
                XmlQueryNodeSequence navsParent003 = null;
                XmlQueryNodeSequence navHooks = null;
                navsParent003 = XmlQueryNodeSequence.CreateOrReuse(navsParent003, navigator001);
                // The text writer takes only two sequences, so navigator002 goes into its second
                // slot, not the third as in the number, percentage and currency cases.
                navHooks = XmlQueryNodeSequence.CreateOrReuse(navHooks, navigator002);
                WriteTextStyleNumFmt(runtime, node, navsParent003, navHooks);
                return;
            }
            case 2: {
                XmlQueryNodeSequence nodeset003 = null;
                XmlQueryItemSequence strings004 = null;
                XmlQueryNodeSequence navsRoot002 = null;
                nodeset003 = XmlQueryNodeSequence.CreateOrReuse(nodeset003, navigator001);
                strings004 = XmlQueryItemSequence.CreateOrReuse(strings004, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                navsRoot002 = XmlQueryNodeSequence.CreateOrReuse(navsRoot002, navigator002);
                WritePercentageStyleNumFmt(runtime, node, nodeset003, strings004, navsRoot002);
                return;
            }
            case 3: {
                XmlQueryNodeSequence ancestors002 = null;
                XmlQueryItemSequence replacement002 = null;
                XmlQueryNodeSequence navsParent004 = null;
                ancestors002 = XmlQueryNodeSequence.CreateOrReuse(ancestors002, navigator001);
                replacement002 = XmlQueryItemSequence.CreateOrReuse(replacement002, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                navsParent004 = XmlQueryNodeSequence.CreateOrReuse(navsParent004, navigator002);
                WriteCurrencyStyleNumFmt(runtime, node, ancestors002, replacement002, navsParent004);
                return;
            }
            case 4: {
                XmlQueryNodeSequence nodeset004 = null;
                nodeset004 = XmlQueryNodeSequence.CreateOrReuse(nodeset004, navigator001);
                // Date and time formats get navigator001 only; navigator002 is not passed on.
                WriteDateStyleNumFmt(runtime, node, nodeset004);
                return;
            }
            case 5: {
                XmlQueryNodeSequence nodeset005 = null;
                nodeset005 = XmlQueryNodeSequence.CreateOrReuse(nodeset005, navigator001);
                WriteTimeStyleNumFmt(runtime, node, nodeset005);
                return;
            }
            default: {
                // With XPathNodeType values Root=0, Element=1, Attribute=2, Namespace=3, Text=4,
                // SignificantWhitespace=5, Whitespace=6, ProcessingInstruction=7 and Comment=8,
                // mask 508 sets bits 2 to 8. The test is therefore zero only for Root and Element,
                // whose children are handled in the parameterless number-format mode, so both
                // navigators stop at this node.
                if ((1 << (int) node.NodeType & 508) == 0) {
                    ContentIterator iterator = default(ContentIterator);
                    iterator.Create(node);
                    while (iterator.MoveNext()) {
                        ApplyNumFmtTemplatesWithoutParameters(runtime, iterator.Current);
                    }
                } else {
                    // Mask 395 sets bits 0, 1, 3, 7 and 8 (Root, Element, Namespace,
                    // ProcessingInstruction, Comment). Only attribute, text and whitespace nodes
                    // reach WriteString, and the other kinds emit nothing.
                    if ((1 << (int) node.NodeType & 395) == 0) {
                        output.WriteString(node.Value);
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Same six-way dispatch as ApplyNumFmtTemplatesWithStyleName, but the last slot of the number,
    /// text, percentage and currency writers gets the string value, wrapped as an atomic item,
    /// instead of a second navigator. Date and time writers again get only navigator001.
    /// </summary>
    private static void ApplyNumFmtTemplatesWithStyleNameText(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator navigator001, string value){
        XmlQueryOutput output = runtime.Output;
        switch (node.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(node, 39, 28) ? !runtime.IsQNameEqual(node, 38, 28) ? !runtime.IsQNameEqual(node, 37, 28) ? !runtime.IsQNameEqual(node, 36, 28) ? !runtime.IsQNameEqual(node, 35, 28) ? !runtime.IsQNameEqual(node, 27, 28) ? -1 : 0 : 1 : 2 : 3 : 4 : 5) {
            case 0: {
                XmlQueryNodeSequence nodeset005 = null;
                XmlQueryItemSequence strings005 = null;
                XmlQueryItemSequence replacement003 = null;
                nodeset005 = XmlQueryNodeSequence.CreateOrReuse(nodeset005, navigator001);
                strings005 = XmlQueryItemSequence.CreateOrReuse(strings005, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                // value takes the slot that navigator002 fills in the navigator variant, so the
                // writer sees a string there rather than a node.
                replacement003 = XmlQueryItemSequence.CreateOrReuse(replacement003, XmlILStorageConverter.StringToAtomicValue(value, 1, runtime));
                WriteNumberStyleNumFmt(runtime, node, nodeset005, strings005, replacement003);
                return;
            }
            case 1: {
                XmlQueryNodeSequence navsParent005 = null;
                XmlQueryItemSequence replacement004 = null;
                navsParent005 = XmlQueryNodeSequence.CreateOrReuse(navsParent005, navigator001);
                replacement004 = XmlQueryItemSequence.CreateOrReuse(replacement004, XmlILStorageConverter.StringToAtomicValue(value, 1, runtime));
                WriteTextStyleNumFmt(runtime, node, navsParent005, replacement004);
                return;
            }
            case 2: {
                XmlQueryNodeSequence nodeset006 = null;
                XmlQueryItemSequence strings007 = null;
                XmlQueryItemSequence replacement005 = null;
                nodeset006 = XmlQueryNodeSequence.CreateOrReuse(nodeset006, navigator001);
                strings007 = XmlQueryItemSequence.CreateOrReuse(strings007, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                replacement005 = XmlQueryItemSequence.CreateOrReuse(replacement005, XmlILStorageConverter.StringToAtomicValue(value, 1, runtime));
                WritePercentageStyleNumFmt(runtime, node, nodeset006, strings007, replacement005);
                return;
            }
            case 3: {
                XmlQueryNodeSequence ancestors004 = null;
                XmlQueryItemSequence string002 = null;
                XmlQueryItemSequence replacement006 = null;
                ancestors004 = XmlQueryNodeSequence.CreateOrReuse(ancestors004, navigator001);
                string002 = XmlQueryItemSequence.CreateOrReuse(string002, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                replacement006 = XmlQueryItemSequence.CreateOrReuse(replacement006, XmlILStorageConverter.StringToAtomicValue(value, 1, runtime));
                WriteCurrencyStyleNumFmt(runtime, node, ancestors004, string002, replacement006);
                return;
            }
            case 4: {
                XmlQueryNodeSequence nodeset008 = null;
                nodeset008 = XmlQueryNodeSequence.CreateOrReuse(nodeset008, navigator001);
                WriteDateStyleNumFmt(runtime, node, nodeset008);
                return;
            }
            case 5: {
                XmlQueryNodeSequence nodeset009 = null;
                nodeset009 = XmlQueryNodeSequence.CreateOrReuse(nodeset009, navigator001);
                WriteTimeStyleNumFmt(runtime, node, nodeset009);
                return;
            }
            default: {
                // Children fall back to the parameterless number-format mode, so value does not
                // reach anything below this node.
                if ((1 << (int) node.NodeType & 508) == 0) {
                    ContentIterator iterator = default(ContentIterator);
                    iterator.Create(node);
                    while (iterator.MoveNext()) {
                        ApplyNumFmtTemplatesWithoutParameters(runtime, iterator.Current);
                    }
                } else {
                    if ((1 << (int) node.NodeType & 395) == 0) {
                        output.WriteString(node.Value);
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Handles a node in table-cell font mode. Only an element of the first tested name whose
    /// parent has the tested attribute equal to "table-cell" is written, through
    /// WriteTextPropertiesFont with an empty-string argument. Elements of a second tested name, and
    /// all text and whitespace nodes, are dropped.
    /// </summary>
    private static void ApplyTableCellStyleFontTemplates(XmlQueryRuntime runtime, XPathNavigator node){
        XPathNavigator parent002 = null;
        XPathNavigator parentStyle002 = null;
        XmlQueryOutput output = runtime.Output;
        int fMatch002;
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 130, 6)) {
                // Starts as unmatched, so a node with no parent, or a parent without the attribute
                // or with another value, leaves -1; the element's children are then searched
                // instead.
                fMatch002 = -1;
                parent002 = SyncToNavigator(parent002, node);
                // parent002 is moved to the parent and parentStyle002 from there to the attribute;
                // node is used afterward for the write or the child walk.
                if (parent002.MoveToParent()) {
                    parentStyle002 = SyncToNavigator(parentStyle002, parent002);
                    if (parentStyle002.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(parentStyle002.Value, "table-cell")) {
                        fMatch002 = 2;
                    }
                }
            } else {
                // Code 1 returns at once, so an element of this name and its whole subtree produce
                // no output in this mode.
                fMatch002 = runtime.IsQNameEqual(node, 329, 28) ? 1 : -1;
            }
        } else {
            // Mask 112 sets bits 4, 5 and 6 (Text, SignificantWhitespace, Whitespace), so text and
            // whitespace get code 0 and are dropped, unlike in the plain fallback. Every other
            // non-element kind gets -1.
            fMatch002 = (1 << (int) node.NodeType & 112) == 0 ? -1 : 0;
        }

        switch (fMatch002) {
            case 0:
            case 1:
                return;
            case 2: {
                XmlQueryItemSequence prefixes002 = null;
                prefixes002 = XmlQueryItemSequence.CreateOrReuse(prefixes002, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                WriteTextPropertiesFont(runtime, node, prefixes002);
                return;
            }
            default: {
                if ((1 << (int) node.NodeType & 508) == 0) {
                    ContentIterator iterator003 = default(ContentIterator);
                    iterator003.Create(node);
                    while (iterator003.MoveNext()) {
                        // Recursion stays in this same mode, so a matching element at any depth
                        // below an unmatched node is still found.
                        ApplyTableCellStyleFontTemplates(runtime, iterator003.Current);
                    }
                } else {
                    // Text and whitespace were filtered out above, so of the node kinds that reach
                    // this branch, only attributes pass the 395 mask and are written.
                    if ((1 << (int) node.NodeType & 395) == 0) {
                        output.WriteString(node.Value);
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Text-style font mode. It works like the table-cell font mode, but the parent's attribute
    /// must equal "text" and the writer is WriteTextStyleFont with an empty string. Nothing is
    /// suppressed here, so unmatched text and whitespace are copied through by the fallback.
    /// </summary>
    private static void ApplyTextStyleFontTemplates(XmlQueryRuntime runtime, XPathNavigator node){
        XPathNavigator parent003 = null;
        XPathNavigator parentStyle003 = null;
        XmlQueryOutput output = runtime.Output;
        int fMatch003 = -1;
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 130, 6)) {
                parent003 = SyncToNavigator(parent003, node);
                if (parent003.MoveToParent()) {
                    parentStyle003 = SyncToNavigator(parentStyle003, parent003);
                    if (parentStyle003.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(parentStyle003.Value, "text")) {
                        fMatch003 = 0;
                    }
                }
            }
        }
        // Any other match state, including a matching name whose parent has no such attribute,
        // falls through to the built-in rule.
        if (fMatch003 == 0) {
            WriteTextStyleFont(runtime, node, string.Empty);
            return;
        }
        if ((1 << (int) node.NodeType & 508) == 0) {
            ContentIterator iterator004 = default(ContentIterator);
            iterator004.Create(node);
            while (iterator004.MoveNext()) {
                ApplyTextStyleFontTemplates(runtime, iterator004.Current);
            }
        } else {
            if ((1 << (int) node.NodeType & 395) == 0) {
                output.WriteString(node.Value);
            }
        }
    }

    /// <summary>
    /// Handles a node in cell-format mode with a position and fourteen navigators. An element of
    /// the first tested name whose own attribute equals "table-cell" is written through
    /// WriteTableCellStyleXf. An element of the second tested name is skipped with its subtree, and
    /// everything else, non-elements included, takes the fallback.
    /// </summary>
    private static void ApplyTableCellStyleXfTemplatesWithParameters1To14(XmlQueryRuntime runtime, XPathNavigator node, double value004, XPathNavigator navigator002, XPathNavigator webUpdate, XPathNavigator currentResult, XPathNavigator fromRef, XPathNavigator toRef, XPathNavigator columnMerge, XPathNavigator columnMergeWidth002, XPathNavigator lineMerge, XPathNavigator lineMergeWidth002, XPathNavigator tableWidth, XPathNavigator rowLimit, XPathNavigator colLimit, XPathNavigator initContent, XPathNavigator lastContent){
        XPathNavigator value005 = null;
        XmlQueryOutput output = runtime.Output;
        int fMatch004;
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 16, 6)) {
                value005 = SyncToNavigator(value005, node);
                if (value005.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(value005.Value, "table-cell")) {
                    fMatch004 = 1;
                } else {
                    fMatch004 = -1;
                }
            } else {
                fMatch004 = runtime.IsQNameEqual(node, 329, 28) ? 0 : -1;
            }
        } else {
            fMatch004 = -1;
        }
        switch (fMatch004) {
            // Code 0 neither writes nor descends, so the matched element's whole subtree is
            // skipped.
            case 0:
                return;
            case 1: {
                XmlQueryNodeSequence context002 = null;
                XmlQueryNodeSequence navPreviousCell002 = null;
                XmlQueryNodeSequence navUpVal002 = null;
                XmlQueryNodeSequence navDownVal002 = null;
                XmlQueryNodeSequence navLeftVal002 = null;
                XmlQueryNodeSequence navRightVal002 = null;
                XmlQueryNodeSequence postWebUpdate002 = null;
                XmlQueryNodeSequence navUp002 = null;
                XmlQueryNodeSequence navDown002 = null;
                XmlQueryNodeSequence navLeft002 = null;
                XmlQueryNodeSequence navRight002 = null;
                XmlQueryNodeSequence navCaretLeft002 = null;
                XmlQueryNodeSequence navCaretRight002 = null;
                XmlQueryNodeSequence navCaretUp002 = null;
                XmlQueryItemSequence rowRest002 = null;
                XmlQueryItemSequence colRest002 = null;
                // The fourteen navigators become one-item sequences that fill the writer's first
                // fourteen slots, in parameter order; the local names differ from the parameter
                // names, so the slot position alone defines the mapping.
                context002 = XmlQueryNodeSequence.CreateOrReuse(context002, navigator002);
                navPreviousCell002 = XmlQueryNodeSequence.CreateOrReuse(navPreviousCell002, webUpdate);
                navUpVal002 = XmlQueryNodeSequence.CreateOrReuse(navUpVal002, currentResult);
                navDownVal002 = XmlQueryNodeSequence.CreateOrReuse(navDownVal002, fromRef);
                navLeftVal002 = XmlQueryNodeSequence.CreateOrReuse(navLeftVal002, toRef);
                navRightVal002 = XmlQueryNodeSequence.CreateOrReuse(navRightVal002, columnMerge);
                postWebUpdate002 = XmlQueryNodeSequence.CreateOrReuse(postWebUpdate002, columnMergeWidth002);
                navUp002 = XmlQueryNodeSequence.CreateOrReuse(navUp002, lineMerge);
                navDown002 = XmlQueryNodeSequence.CreateOrReuse(navDown002, lineMergeWidth002);
                navLeft002 = XmlQueryNodeSequence.CreateOrReuse(navLeft002, tableWidth);
                navRight002 = XmlQueryNodeSequence.CreateOrReuse(navRight002, rowLimit);
                navCaretLeft002 = XmlQueryNodeSequence.CreateOrReuse(navCaretLeft002, colLimit);
                navCaretRight002 = XmlQueryNodeSequence.CreateOrReuse(navCaretRight002, initContent);
                navCaretUp002 = XmlQueryNodeSequence.CreateOrReuse(navCaretUp002, lastContent);

                XmlQueryNodeSequence nodeset011 = null;
                nodeset011 = XmlQueryNodeSequence.CreateOrReuse(nodeset011);
                // Clones the child elements of the collected name into a fresh sequence for slot
                // fifteen; with no such children the writer gets an empty sequence.
                ElementContentIterator iteratorCell002 = default(ElementContentIterator);
                iteratorCell002.Create(node, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172));
                while (iteratorCell002.MoveNext()) {
                    nodeset011.AddClone(iteratorCell002.Current);
                }

                // Slots sixteen and seventeen receive empty-string values.
                rowRest002 = XmlQueryItemSequence.CreateOrReuse(rowRest002, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));
                colRest002 = XmlQueryItemSequence.CreateOrReuse(colRest002, XmlILStorageConverter.StringToAtomicValue(string.Empty, 1, runtime));

                XmlQueryNodeSequence navsCellValueForFix002 = null;
                navsCellValueForFix002 = XmlQueryNodeSequence.CreateOrReuse(navsCellValueForFix002);
                // The same children are collected a second time into a separate sequence for slot
                // eighteen, so two sequences with identical content are passed.
                ElementContentIterator iteratorCellValueForFix002 = default(ElementContentIterator);
                iteratorCellValueForFix002.Create(node, runtime.GetAtomizedName(407), runtime.GetAtomizedName(172));
                while (iteratorCellValueForFix002.MoveNext()) {
                    navsCellValueForFix002.AddClone(iteratorCellValueForFix002.Current);
                }

                // value004 passes through unchanged as the position argument.
                WriteTableCellStyleXf(runtime, node, value004, context002, navPreviousCell002, navUpVal002, navDownVal002, navLeftVal002, navRightVal002, postWebUpdate002, navUp002, navDown002, navLeft002, navRight002, navCaretLeft002, navCaretRight002, navCaretUp002, nodeset011, rowRest002, colRest002, navsCellValueForFix002);
                return;
            }
            default: {
                if ((1 << (int) node.NodeType & 508) == 0) {
                    // Positions count every child node from 1, text and whitespace included, and
                    // are converted to double. For example, a style element after one whitespace
                    // node is child 2. Children are handled in the parameterless mode, so the
                    // fourteen navigators stop here.
                    int num003 = 0;
                    ContentIterator iterator005 = default(ContentIterator);
                    iterator005.Create(node);
                    while (iterator005.MoveNext()) {
                        num003++;
                        ApplyTableCellStyleXfTemplatesWithoutParameters(runtime, iterator005.Current, XsltConvert.ToDouble(num003));
                    }
                } else {
                    if ((1 << (int) node.NodeType & 395) == 0) {
                        // Only attribute, text and whitespace values get here; this variant writes
                        // them with WriteStringUnchecked, while the parameterless one uses
                        // WriteString.
                        output.WriteStringUnchecked(node.Value);
                    }
                }
                return;
            }
        }
    }
}
