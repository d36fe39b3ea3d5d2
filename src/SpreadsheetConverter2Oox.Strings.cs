/*
 * Builds shared-string content for a SpreadsheetML workbook from the source document's cell text,
 * as XSLT-style template code running on the System.Xml.Xsl runtime. Two recursive template modes
 * walk a cell's nodes. The plain-text mode writes characters only, and the rich-text mode wraps
 * text in <r>/<t> runs and adds <rPr> for styled spans. Run properties come from key lookups that
 * build a per-document index on first use and cache it in the runtime; a missing property falls
 * back from the text style to cell styles and then to defaults. Small recursive helpers convert
 * column letters and numbers, split cell references, expand space counts and test hex codes, each
 * writing its result to the runtime output instead of returning it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI passed to every TextRtfConstruction call here when a string is wrapped as a
    /// node-like parameter value.
    /// </summary>
    private const string SharedStringsXslUri = @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl";
    /// <summary>
    /// Namespace of every element this file writes (r, t, rPr, color and the val-style elements).
    /// </summary>
    private const string SpreadsheetMainNs = @"http://schemas.openxmlformats.org/spreadsheetml/2006/main";
    /// <summary>
    /// A letter's 0-based position in this string is its column value, so A is 0 and Z is 25; both
    /// column conversions depend on this order.
    /// </summary>
    private const string ColumnLetters = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    // Key 'ConfigItem', definition 1 (index id 10): the config items by config:name, as definition 2
    // (ConfigItemKeyDefinition2) does.
    private static IList<XPathNavigator> ConfigItemKeyDefinition1(XmlQueryRuntime ebRuntime, XPathNavigator i, string ebValue) {
        XmlILIndex ebNewIndex;
        DescendantIterator ebIter0 = default(DescendantIterator);
        XPathNavigator ebNav0 = null;
        XPathNavigator ebNav1 = null;
        // On a miss no index is cached yet for this document and id, so one is filled from the
        // whole document and registered before the lookup; later calls on the same document skip
        // straight to the lookup.
        if (!ebRuntime.FindIndex(i, 10, out ebNewIndex)) {
            XmlQueryRuntime ebThisRuntime = ebRuntime;
            XPathNavigator ebThisNode = i;
            int indexId = 10;
            XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            // Moving to the root makes the index cover the whole document, whatever node i is.
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(7), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                // Only descendants that carry the attribute are indexed, under its value; nodes
                // sharing a value are all added under the same key.
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(19))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            // Registering under the original context node and index id lets the next FindIndex
            // call hit the cache.
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        // The returned list holds every indexed node whose value equals ebValue.
        return ebNewIndex.Lookup(ebValue);
    }

    // Key 'style', definition 2 (index id 13): style:style by style:name, as definition 1 (StyleKeyDefinition1). Every
    // caller unions definitions 1 to 4 and keeps each node once, so a style is still seen once.
    private static IList<XPathNavigator> StyleKeyDefinition2(XmlQueryRuntime ebRuntime, XPathNavigator i, string ebValue) {
        return StyleByName(ebRuntime, i, ebValue, 13);
    }

    // Key 'style', definition 3 (index id 14): as StyleKeyDefinition2.
    private static IList<XPathNavigator> StyleKeyDefinition3(XmlQueryRuntime ebRuntime, XPathNavigator i, string ebValue) {
        return StyleByName(ebRuntime, i, ebValue, 14);
    }

    /// <summary>
    /// Shared body of key definitions 2 and 3: the same descendant scan and attribute key, cached
    /// under the caller's index id, so each definition keeps its own cache entry.
    /// </summary>
    private static IList<XPathNavigator> StyleByName(XmlQueryRuntime ebRuntime, XPathNavigator i, string ebValue, int indexId) {
        XmlILIndex ebNewIndex;
        DescendantIterator ebIter0 = default(DescendantIterator);
        XPathNavigator ebNav0 = null;
        XPathNavigator ebNav1 = null;
        if (!ebRuntime.FindIndex(i, indexId, out ebNewIndex)) {
            XmlQueryRuntime ebThisRuntime = ebRuntime;
            XPathNavigator ebThisNode = i;
            XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }

    // The shared-strings module's own root template; the main root template (WriteArchive) always wins.
    private static void WriteSharedStringsRoot(XmlQueryRuntime runtime) {
        // Only delegates; all shared-string output comes from WriteSharedStringTable.
        WriteSharedStringTable(runtime);
    }

    // Plain-text mode: the text of a cell's paragraphs inside one <t>.
    private static void ApplySharedStringTextTemplates(XmlQueryRuntime runtime, XPathNavigator node) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator attribute = null;
        XmlQueryItemSequence result = default;
        ContentIterator childIterator = default;
        int match = -1;
        // Matching order sets priority: the element tested as name 20 is chosen before the
        // paragraph rule, and an element matching neither falls to the built-in behaviour.
        if (node.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(node, 20, 42)) {
                match = 2;
            }
            else if (runtime.IsQNameEqual(node, 55, 42) && HasPrecedingParagraph(runtime, node)) {
                match = 0;
            }
        }
        else if (((1 << (int)node.NodeType) & 112) != 0) {
            match = 1;
        }
        switch (match) {
            case 0:
                WriteFollowingParagraphText(runtime, node);
                break;
            case 1:
                // The empty string passed along becomes the second argument of WriteEscapedText.
                result = XmlQueryItemSequence.CreateOrReuse(result, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteEscapedText(runtime, node, result);
                break;
            case 2:
                attribute = SyncToNavigator(attribute, node);
                // Counter starts at "1" and the count comes from the element's attribute. When the
                // attribute is missing the count is "", which converts to NaN, so the comparison
                // fails and exactly one space is written.
                WriteTextSpaces(runtime, runtime.TextRtfConstruction("1", SharedStringsXslUri), runtime.TextRtfConstruction(attribute.MoveToAttribute(runtime.GetAtomizedName(217), runtime.GetAtomizedName(42)) ? attribute.Value : "", SharedStringsXslUri));
                break;
            default:
                // 508 covers every node type except root and element, so only those recurse into
                // their children, as XSLT's built-in rule does.
                if (((1 << (int)node.NodeType) & 508) == 0) {
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        ApplySharedStringTextTemplates(runtime, childIterator.Current);
                    }
                }
                else if (((1 << (int)node.NodeType) & 395) == 0) {
                    output.WriteString(node.Value);
                }
                break;
        }
    }

    // Rich-text mode: a cell with spans or links becomes runs, <r>[<rPr>]<t>…</t></r>.
    private static void ApplySharedStringRunTemplates(XmlQueryRuntime runtime, XPathNavigator node) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator attribute = null;
        XmlQueryItemSequence result = default;
        ContentIterator childIterator = default;
        int match = -1;
        if (node.NodeType == XPathNodeType.Element) {
            // Checked first, so a span matched as name 193 becomes its own styled run instead of
            // falling into the text rules.
            if (runtime.IsQNameEqual(node, 193, 42)) {
                match = 3;
            }
            else if (runtime.IsQNameEqual(node, 20, 42)) {
                match = 2;
            }
            else if (runtime.IsQNameEqual(node, 55, 42) && HasPrecedingParagraph(runtime, node)) {
                match = 0;
            }
        }
        else if (((1 << (int)node.NodeType) & 112) != 0) {
            match = 1;
        }
        switch (match) {
            case 0:
                WriteFollowingParagraphRuns(runtime, node);
                break;
            case 1:
                // Text outside a span gets a run with no <rPr>.
                WriteRunStart(output);
                result = XmlQueryItemSequence.CreateOrReuse(result, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteEscapedText(runtime, node, result);
                // WriteRunStart opened <r> and then <t>, so the first end closes <t> and the
                // second closes <r>.
                output.WriteEndElement();
                output.WriteEndElement();
                break;
            case 2:
                WriteRunStart(output);
                attribute = SyncToNavigator(attribute, node);
                // Same space expansion as in the plain-text mode, but inside its own unstyled run.
                WriteTextSpaces(runtime, runtime.TextRtfConstruction("1", SharedStringsXslUri), runtime.TextRtfConstruction(attribute.MoveToAttribute(runtime.GetAtomizedName(217), runtime.GetAtomizedName(42)) ? attribute.Value : "", SharedStringsXslUri));
                output.WriteEndElement();
                output.WriteEndElement();
                break;
            case 3:
                WriteSpanRun(runtime, node);
                break;
            default:
                if (((1 << (int)node.NodeType) & 508) == 0) {
                    childIterator.Create(node);
                    while (childIterator.MoveNext()) {
                        ApplySharedStringRunTemplates(runtime, childIterator.Current);
                    }
                }
                else if (((1 << (int)node.NodeType) & 395) == 0) {
                    output.WriteString(node.Value);
                }
                break;
        }
    }

    /// <summary>
    /// True as soon as one preceding sibling matches name filter 43. Only the first match is
    /// needed, so the iterator is not walked further.
    /// </summary>
    private static bool HasPrecedingParagraph(XmlQueryRuntime runtime, XPathNavigator paragraph) {
        PrecedingSiblingIterator precedingSiblings = default(PrecedingSiblingIterator);
        precedingSiblings.Create(paragraph, runtime.GetNameFilter(43));
        return precedingSiblings.MoveNext();
    }

    // <r><t xml:space="preserve"> of a run without properties; the caller closes both.
    private static void WriteRunStart(XmlQueryOutput output) {
        output.WriteStartElement("", "r", SpreadsheetMainNs);
        output.WriteStartElement("", "t", SpreadsheetMainNs);
        // xml:space="preserve" keeps the leading, trailing and repeated spaces of the text in the
        // output.
        output.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
        output.WriteStringUnchecked("preserve");
        output.WriteEndAttributeUnchecked();
    }

    // text:span: one run whose <rPr> comes from the span's text style, found and written as WriteFollowingParagraphRuns does for the
    // first span of a paragraph; its text in the plain-text mode.
    private static void WriteSpanRun(XmlQueryRuntime runtime, XPathNavigator span) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "r", SpreadsheetMainNs);
        DescendantIterator links = default(DescendantIterator);
        // The run is treated as a hyperlink when the span contains a matching descendant or,
        // failing that, its parent matches.
        links.Create(span, runtime.GetNameFilter(26), false);
        bool hyperlink = links.MoveNext();
        if (!hyperlink) {
            ParentIterator parent = default(ParentIterator);
            parent.Create(span, runtime.GetNameFilter(26));
            hyperlink = parent.MoveNext();
        }
        string styleName = GetAttributeValue(runtime, span, 34, 42);
        // With no style attribute on the span, no properties are written and the run holds only
        // its text.
        if (styleName != null) {
            // The four key definitions can return the same node more than once; DocOrderDistinct
            // below removes the duplicates and orders them by document position.
            XmlQueryNodeSequence styles = XmlQueryNodeSequence.CreateOrReuse(null);
            foreach (XPathNavigator found in StyleKeyDefinition1(runtime, span, styleName)) {
                styles.AddClone(found);
            }
            foreach (XPathNavigator found in StyleKeyDefinition2(runtime, span, styleName)) {
                styles.AddClone(found);
            }
            foreach (XPathNavigator found in StyleKeyDefinition3(runtime, span, styleName)) {
                styles.AddClone(found);
            }
            foreach (XPathNavigator found in StyleKeyDefinition4(runtime, span, styleName)) {
                styles.AddClone(found);
            }
            string cellStyleName = "";
            AncestorDocOrderIterator cells = default(AncestorDocOrderIterator);
            // Ancestors arrive in document order, outermost first, so the outermost ancestor
            // carrying the attribute supplies the cell style name. When none has it, the name
            // stays "".
            cells.Create(span, runtime.GetNameFilter(19), false);
            while (cells.MoveNext()) {
                string name = GetAttributeValue(runtime, cells.Current, 34, 10);
                if (name != null) {
                    cellStyleName = name;
                    break;
                }
            }
            foreach (XPathNavigator style in runtime.DocOrderDistinct(styles)) {
                // A span has no table-column ancestor, so the default cell style name is empty, as in WriteFollowingParagraphRuns.
                if (hyperlink) {
                    // The hyperlink flag travels as the string "true", which
                    // WriteTextFontProperties compares against to force link colour and underline.
                    ApplyRunPropertyTemplatesWithCellStylesAndHyperlink(runtime, style, runtime.TextRtfConstruction(cellStyleName, SharedStringsXslUri), runtime.TextRtfConstruction("", SharedStringsXslUri), runtime.TextRtfConstruction("true", SharedStringsXslUri));
                }
                else {
                    ApplyRunPropertyTemplatesWithCellStyles(runtime, style, runtime.TextRtfConstruction(cellStyleName, SharedStringsXslUri), runtime.TextRtfConstruction("", SharedStringsXslUri));
                }
            }
        }
        // The text element is opened after the properties so that <rPr> precedes <t> inside the
        // run.
        output.WriteStartElement("", "t", SpreadsheetMainNs);
        output.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
        output.WriteStringUnchecked("preserve");
        output.WriteEndAttributeUnchecked();
        ContentIterator childIterator = default(ContentIterator);
        childIterator.Create(span);
        while (childIterator.MoveNext()) {
            // The span's children use the plain-text mode, so nested content adds characters but
            // no nested runs.
            ApplySharedStringTextTemplates(runtime, childIterator.Current);
        }
        output.WriteEndElement();
        output.WriteEndElement();
    }

    // style:style in the run-property mode: <rPr> from its children (style:text-properties → WriteRunFontProperties → WriteTextFontProperties).
    private static void WriteStyleRunProperties(XmlQueryRuntime runtime, XPathNavigator current, IList<XPathItem> parentCellStyleName, IList<XPathItem> defaultCellStyleName, IList<XPathItem> hyperlink) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator childIterator = default(ContentIterator);
        // Everything the child templates write lands inside this one <rPr>; the three style and
        // hyperlink values are passed through unchanged.
        output.WriteStartElement("", "rPr", SpreadsheetMainNs);
        childIterator.Create(current);
        while (childIterator.MoveNext()) {
            ApplyRunPropertyTemplates(runtime, childIterator.Current, parentCellStyleName, defaultCellStyleName, hyperlink);
        }
        output.WriteEndElement();
    }

    // Font properties of one style:text-properties: the children of <rPr> (type "textstyles") or of <font>.
    // A property the text style lacks is taken from the cell's style, then the default cell style, then "Default".
    private static void WriteTextFontProperties(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator type, IList<XPathItem> parentCellStyleName, IList<XPathItem> defaultCellStyleName, IList<XPathItem> hyperlink) {
        XmlQueryOutput output = runtime.Output;
        // The parameters arrive as node sequences and are flattened to strings once, for every
        // property lookup below.
        string parentName = XsltConvert.ToString(parentCellStyleName);
        string defaultName = XsltConvert.ToString(defaultCellStyleName);
        bool isHyperlink = string.Equals(XsltConvert.ToString(hyperlink), "true");

        // The order of the writes below fixes the order of the child elements in the output: font,
        // b, i, strike, color, sz, u, vertAlign.
        string fontName = TextPropertyValue(runtime, current, parentName, defaultName, 21, 6);
        if (fontName != null) {
            string family = fontName;
            foreach (XPathNavigator face in FontKey(runtime, current, fontName)) {
                // Only the first font match is used. When it lacks the attribute, the font name
                // stands in, so the family is never null here.
                family = GetAttributeValue(runtime, face, 60, 68) ?? fontName;
                break;
            }
            // Apostrophes are stripped, so a quoted family such as 'My Font' is written as My
            // Font.
            WriteValElement(output, string.Equals(type.Value, "textstyles") ? "rFont" : "name", XsltFunctions.Translate(family, "'", ""));
        }
        // Only the exact value "bold" sets <b/>; any other weight writes nothing.
        if (string.Equals(TextPropertyValue(runtime, current, parentName, defaultName, 22, 116), "bold")) {
            WriteValElement(output, "b", null);
        }
        string fontStyle = TextPropertyValue(runtime, current, parentName, defaultName, 23, 116);
        if (string.Equals(fontStyle, "italic") || string.Equals(fontStyle, "oblique")) {
            WriteValElement(output, "i", null);
        }
        string lineThrough = TextPropertyValue(runtime, current, parentName, defaultName, 57, 6);
        if (lineThrough != null && !string.Equals(lineThrough, "none")) {
            WriteValElement(output, "strike", null);
        }
        string color = TextPropertyValue(runtime, current, parentName, defaultName, 52, 116);
        // A hyperlink always gets theme colour 10, whatever colour the style names.
        if (isHyperlink) {
            output.WriteStartElement("", "color", SpreadsheetMainNs);
            output.WriteStartAttributeUnchecked("theme");
            output.WriteStringUnchecked("10");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        else if (color != null && XsltFunctions.StartsWith(color, "#")) {
            output.WriteStartElement("", "color", SpreadsheetMainNs);
            output.WriteStartAttributeUnchecked("rgb");
            // For example #1a2b3c becomes FF1A2B3C: Substring from position 2 drops the '#',
            // digits are upper-cased and FF is prefixed as the alpha byte. Colours not starting
            // with '#' write nothing.
            output.WriteStringUnchecked("FF" + XsltFunctions.Translate(XsltFunctions.Substring(color, 2d), "abcdef", "ABCDEF"));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        string fontSize = TextPropertyValue(runtime, current, parentName, defaultName, 24, 116);
        // Only point sizes are written: "12pt" gives val 12, while a value without "pt" is
        // skipped.
        if (fontSize != null && XsltFunctions.Contains(fontSize, "pt")) {
            WriteValElement(output, "sz", XsltFunctions.SubstringBefore(fontSize, "pt"));
        }
        string underline = TextPropertyValue(runtime, current, parentName, defaultName, 53, 6);
        // Hyperlinks are always underlined; otherwise any value other than "none" gives single
        // underline.
        if (isHyperlink || (underline != null && !string.Equals(underline, "none"))) {
            WriteValElement(output, "u", "single");
        }
        string position = TextPropertyValue(runtime, current, parentName, defaultName, 59, 6);
        if (position != null) {
            // The first word decides. "super 58%" gives shift "super", so superscript, and "-33%
            // 100%" gives shift "-33%", so percent -33 and subscript. "0% 100%" writes nothing,
            // and a word like "super" converts to NaN, which fails both number tests.
            string shift = XsltFunctions.SubstringBefore(position + " ", " ");
            double percent = XsltConvert.ToDouble(XsltFunctions.Translate(shift, "%", ""));
            if (string.Equals(shift, "super") || percent > 0d) {
                WriteValElement(output, "vertAlign", "superscript");
            }
            else if (string.Equals(shift, "sub") || percent < 0d) {
                WriteValElement(output, "vertAlign", "subscript");
            }
        }
    }

    private static void WriteValElement(XmlQueryOutput output, string localName, string value) {
        output.WriteStartElement("", localName, SpreadsheetMainNs);
        // A null value writes a bare flag element such as <b/>.
        if (value != null) {
            output.WriteStartAttributeUnchecked("val");
            output.WriteStringUnchecked(value);
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
    }

    // The attribute of a style:text-properties, else of the text-properties of the named cell styles (content.xml,
    // then styles.xml), else of the "Default" style, else of the table-cell default style; null when none has it.
    private static string TextPropertyValue(XmlQueryRuntime runtime, XPathNavigator textProperties, string parentCellStyleName, string defaultCellStyleName, int localName, int namespaceName) {
        string value = GetAttributeValue(runtime, textProperties, localName, namespaceName);
        // Each fallback name is tried only while the value is still null, and an empty name is
        // skipped. With parent "" and default "X", only X and then "Default" are searched.
        foreach (string styleName in new string[] { parentCellStyleName, defaultCellStyleName, "Default" }) {
            if (value != null || string.Equals(styleName, "")) {
                continue;
            }
            // SelectNamedStyles hands out its iterator's own navigator, so each style is read before the next is found.
            List<XPathNavigator> styles = new List<XPathNavigator>(StyleKeyDefinition1(runtime, textProperties, styleName));
            foreach (XPathNavigator named in SelectNamedStyles(runtime, @"styles.xml", 156, 158, styleName)) {
                styles.Add(named.Clone());
            }
            foreach (XPathNavigator style in styles) {
                ElementContentIterator properties = default(ElementContentIterator);
                properties.Create(style, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
                // Inside one style, the first child properties element carrying the attribute
                // wins.
                while (value == null && properties.MoveNext()) {
                    value = GetAttributeValue(runtime, properties.Current, localName, namespaceName);
                }
            }
        }
        // The last fallback reads the attribute from DefaultTextProperties when it finds a node;
        // the result can still be null.
        XPathNavigator defaults = value == null ? DefaultTextProperties(runtime) : null;
        return defaults == null ? value : GetAttributeValue(runtime, defaults, localName, namespaceName);
    }

    // Writes "true" when code holds only hexadecimal digits (from the 1-based position p on), else "false".
    private static void IsHexadecimalCode(XmlQueryRuntime runtime, XPathNavigator code, IList<XPathItem> p) {
        XmlQueryOutput output = runtime.Output;
        // An empty p means the first call, which starts at position 1.
        double position = string.Equals(XsltConvert.ToString(p), "") ? 1d : XsltConvert.ToDouble(p);
        // Past the end means every character matched. "1F" checks positions 1 and 2 and then
        // writes "true" at 3, and an empty code writes "true" at once.
        if (position > code.Value.Length) {
            output.WriteString("true");
        }
        else if (XsltFunctions.Contains("0123456789ABCDEFabcdef", XsltFunctions.Substring(code.Value, position, 1d))) {
            // Each step recurses with the next position, so recursion depth equals the code's
            // length.
            IsHexadecimalCode(runtime, code, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(position + 1d, 2, runtime)));
        }
        else {
            output.WriteString("false");
        }
    }

    // The spaces of a text:s: one, then one more while counter < count (text:c).
    private static void WriteTextSpaces(XmlQueryRuntime runtime, XPathNavigator counter, XPathNavigator count) {
        XmlQueryOutput output = runtime.Output;
        output.WriteString(" ");
        // Counter and count are compared as numbers. Count "3" writes spaces at counters 1, 2 and
        // 3, and stops because 3 < 3 fails.
        if (XsltConvert.ToDouble(counter.Value) < XsltConvert.ToDouble(count.Value)) {
            WriteTextSpaces(runtime, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(counter.Value) + 1d), SharedStringsXslUri), runtime.TextRtfConstruction(count.Value, SharedStringsXslUri));
        }
    }

    // Column letters of a 0-based column index: 0 → A, 25 → Z, 26 → AA.
    private static void ColumnLettersFromIndex(XmlQueryRuntime runtime, IList<XPathItem> num) {
        XmlQueryOutput output = runtime.Output;
        double number = XsltConvert.ToDouble(num);
        // Letters come out most significant first, because the recursive call writes the prefix
        // before this digit. For 27, floor(27/26) − 1 = 0 writes A, then 27 mod 26 = 1 writes B,
        // giving AB. For 701, 25 and 25 give ZZ.
        if (number >= 26d) {
            ColumnLettersFromIndex(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(Math.Floor(number / 26d) - 1d, 2, runtime)));
        }
        // Substring is 1-based, so remainder r picks the letter at position r + 1.
        output.WriteString(XsltFunctions.Substring(ColumnLetters, number % 26d + 1d, 1d));
    }

    // 1-based column number of column letters (A → 1, AA → 27), from the last letter on: number + index × 26^power.
    private static void ColumnNumberFromLetters(XmlQueryRuntime runtime, IList<XPathItem> letters, IList<XPathItem> number, double power) {
        XmlQueryOutput output = runtime.Output;
        string text = XsltConvert.ToString(letters);
        // An empty letters string ends the recursion by writing the number built so far.
        if (string.Equals(text, "")) {
            output.WriteString(XsltConvert.ToString(XsltConvert.ToDouble(number)));
            return;
        }
        double length = text.Length;
        // The letter's value is the length of the text before it in ColumnLetters, plus 1. For
        // "AB": B is 2 × 26^0 = 2, then A adds 1 × 26^1, giving 28.
        double index = XsltFunctions.SubstringBefore(ColumnLetters, XsltFunctions.Substring(text, length, 1d)).Length + 1;
        ColumnNumberFromLetters(runtime,
            XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(text, 1d, length - 1d), 1, runtime)),
            XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(number) + index * Math.Pow(26d, power), 2, runtime)),
            power + 1d);
    }

    // Row part of a cell reference: AB12 → 12.
    private static void RowNumberFromReference(XmlQueryRuntime runtime, IList<XPathItem> cell) {
        XmlQueryOutput output = runtime.Output;
        string text = XsltConvert.ToString(cell);
        // Leading characters are dropped one at a time until the rest converts to a number. "AB12"
        // goes to "B12" and then to "12". An empty reference writes "".
        if (!string.Equals(text, "") && double.IsNaN(XsltConvert.ToDouble(text))) {
            RowNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(text, 2d), 1, runtime)));
            return;
        }
        output.WriteString(text);
    }

    // 1-based column number of a cell reference: F20 → 6; letters collects the leading column letters.
    private static void ColumnNumberFromReference(XmlQueryRuntime runtime, IList<XPathItem> cell, string letters) {
        string text = XsltConvert.ToString(cell);
        string first = XsltFunctions.Substring(text, 1d, 1d);
        // Only upper-case letters are collected; the first character outside ColumnLetters ends
        // the prefix.
        if (!string.Equals(first, "") && XsltFunctions.Contains(ColumnLetters, first)) {
            ColumnNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(text, 2d), 1, runtime)), letters + first);
            return;
        }
        // The letter prefix is converted starting from number 0 and power 0. "F20" collects "F"
        // and writes 6.
        ColumnNumberFromLetters(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(letters, 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(0d, 2, runtime)), 0d);
    }
}
