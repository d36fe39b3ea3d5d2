/*
 * Sheet layout: the header/footer text (WriteEvenHeaderFooter, WriteHeaderFooterSection and its section templates WriteHeaderFooterRegion…WriteHeaderFooterFontCodes), the length
 * conversion used by pageMargins (LengthInUnit), the merge_cell.xsl row templates (WriteRowMergeCells writes the mergeCell
 * elements, MergeCellCount counts them), the column template of the position-aware mode (CoveringColumnPosition) and the
 * filter-condition template of the default mode (WriteFilterColumn).
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {

    /// <summary>
    /// The even-page twin of WriteOddHeaderFooter: style:header-left and style:footer-left of the
    /// master page named masterPage become evenHeader and evenFooter. When the other one is shown
    /// (differentOddEven), a left one that is absent or style:display="false" shares the content
    /// of the right pages, so style:header or style:footer is written in its place.
    /// </summary>
    private static void WriteEvenHeaderFooter(XmlQueryRuntime runtime, XPathNavigator it, XPathNavigator masterPage) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator masterStyles = new ElementContentIterator();
        ElementContentIterator masterPages = new ElementContentIterator();
        ElementContentIterator sections = new ElementContentIterator();
        XPathNavigator pageName = null;
        XPathNavigator display = null;

        int[] sectionNames = { 125, 126 };
        string[] elementNames = { "evenHeader", "evenFooter" };
        for (int i = 0; i < sectionNames.Length; i++) {
            masterStyles.Create(it, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
            while (masterStyles.MoveNext()) {
                masterPages.Create(masterStyles.Current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(6));
                while (masterPages.MoveNext()) {
                    pageName = SyncToNavigator(pageName, masterPages.Current);
                    if (!(pageName.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) && string.Equals(pageName.Value, masterPage.Value))) continue;
                    bool shared = !SectionShown(runtime, masterPages.Current, sectionNames[i]) && SectionShown(runtime, masterPages.Current, sectionNames[1 - i]);
                    sections.Create(masterPages.Current, runtime.GetAtomizedName(shared ? sectionNames[i] - 2 : sectionNames[i]), runtime.GetAtomizedName(6));
                    while (sections.MoveNext()) {
                        display = SyncToNavigator(display, sections.Current);
                        if (display.MoveToAttribute(runtime.GetAtomizedName(93), runtime.GetAtomizedName(6)) && string.Equals(display.Value, "false")) continue;
                        output.WriteStartElement("", elementNames[i], "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                        output.WriteNamespaceDeclaration("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
                        output.WriteNamespaceDeclaration("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
                        output.WriteNamespaceDeclaration("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
                        output.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
                        output.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
                        output.WriteStringUnchecked("preserve");
                        output.WriteEndAttributeUnchecked();
                        WriteHeaderFooterSection(runtime, sections.Current);
                        output.WriteEndElement();
                    }
                }
            }
        }
    }

    /// <summary>Whether the master page has the section (style:header-left, …) and does not hide it by style:display="false".</summary>
    private static bool SectionShown(XmlQueryRuntime runtime, XPathNavigator masterPage, int sectionName) {
        ElementContentIterator sections = new ElementContentIterator();
        sections.Create(masterPage, runtime.GetAtomizedName(sectionName), runtime.GetAtomizedName(6));
        return sections.MoveNext() && !string.Equals(GetAttributeValue(runtime, sections.Current, 93, 6), "false");
    }

    /// <summary>
    /// The header/footer code of one style:header / style:footer (or -left): each of
    /// style:region-left, -center and -right becomes &amp;L, &amp;C or &amp;R followed by its
    /// paragraphs; a section without regions is one centred section.
    /// </summary>
    private static void WriteHeaderFooterSection(XmlQueryRuntime runtime, XPathNavigator section) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator regions = new ElementContentIterator();
        int[] regionNames = { 127, 128, 129 };
        string[] regionCodes = { "&L", "&C", "&R" };
        bool hasRegions = false;
        for (int i = 0; i < regionNames.Length; i++) {
            regions.Create(section, runtime.GetAtomizedName(regionNames[i]), runtime.GetAtomizedName(6));
            while (regions.MoveNext()) {
                hasRegions = true;
                output.WriteString(regionCodes[i]);
                WriteHeaderFooterRegion(runtime, regions.Current);
            }
        }
        if (!hasRegions) {
            output.WriteString("&C");
            WriteHeaderFooterRegion(runtime, section);
        }
    }

    /// <summary>The text:p children of a header/footer region, one line each.</summary>
    private static void WriteHeaderFooterRegion(XmlQueryRuntime runtime, XPathNavigator region) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator paragraphs = new ElementContentIterator();
        int position = 0;
        paragraphs.Create(region, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (paragraphs.MoveNext()) {
            position++;
            if (position > 1) {
                output.WriteString("\n");
            }
            WriteHeaderFooterParagraphContent(runtime, paragraphs.Current);
        }
    }

    /// <summary>
    /// The content of a header/footer paragraph: text with every &amp; doubled, text:s as spaces,
    /// text:tab and text:line-break, the fields as codes (sheet name &amp;A, page &amp;P, pages
    /// &amp;N, date &amp;D, time &amp;T, file &amp;Z/&amp;F; a title as its text) and text:span
    /// with the font codes of its style.
    /// </summary>
    private static void WriteHeaderFooterParagraphContent(XmlQueryRuntime runtime, XPathNavigator parent) {
        XmlQueryOutput output = runtime.Output;
        ContentIterator children = new ContentIterator();
        children.Create(parent);
        while (children.MoveNext()) {
            XPathNavigator node = children.Current;
            if (((1 << (int)node.NodeType) & 112) != 0) {
                output.WriteString(node.Value.Replace("&", "&&"));
                continue;
            }
            if (node.NodeType != XPathNodeType.Element) {
                continue;
            }
            if (runtime.IsQNameEqual(node, 138, 42)) {
                string count = GetAttributeValue(runtime, node, 217, 42);
                double spaces = count == null ? 1d : XsltConvert.ToDouble(count);
                for (double i = 0; i < spaces; i++) {
                    output.WriteString(" ");
                }
            }
            else if (runtime.IsQNameEqual(node, 139, 42)) {
                output.WriteString("\t");
            }
            else if (runtime.IsQNameEqual(node, 140, 42)) {
                output.WriteString("\n");
            }
            else if (runtime.IsQNameEqual(node, 131, 42)) {
                output.WriteString("&A");
            }
            else if (runtime.IsQNameEqual(node, 132, 42)) {
                output.WriteString("&P");
            }
            else if (runtime.IsQNameEqual(node, 133, 42)) {
                output.WriteString("&N");
            }
            else if (runtime.IsQNameEqual(node, 134, 42)) {
                output.WriteString("&D");
            }
            else if (runtime.IsQNameEqual(node, 135, 42)) {
                output.WriteString("&T");
            }
            else if (runtime.IsQNameEqual(node, 136, 42)) {
                // text:display: full (the default) = path and name, path, name, name-and-extension.
                string display = GetAttributeValue(runtime, node, 93, 42) ?? "full";
                if (string.Equals(display, "full") || string.Equals(display, "path")) {
                    output.WriteString("&Z");
                }
                if (!string.Equals(display, "path")) {
                    output.WriteString("&F");
                }
            }
            else if (runtime.IsQNameEqual(node, 193, 42)) {
                int reset = WriteHeaderFooterFontCodes(runtime, node);
                WriteHeaderFooterParagraphContent(runtime, node);
                if ((reset & 1) != 0) {
                    output.WriteString("&\"-,Regular\"");
                }
                if ((reset & 2) != 0) {
                    output.WriteString("&U");
                }
            }
            else {
                // text:title and any other element (text:a, …): its text.
                WriteHeaderFooterParagraphContent(runtime, node);
            }
        }
    }

    /// <summary>
    /// Writes the font codes of the text-properties of a span's style (looked up by
    /// @text:style-name among the styles of the span's own document): &amp;"font,Bold Italic",
    /// &amp;size, &amp;U. Returns 1 when a font style was set and 2 when underlining was switched
    /// on, so that the caller can switch them off after the span.
    /// </summary>
    private static int WriteHeaderFooterFontCodes(XmlQueryRuntime runtime, XPathNavigator span) {
        XmlQueryOutput output = runtime.Output;
        string styleName = GetAttributeValue(runtime, span, 34, 42);
        if (styleName == null) {
            return 0;
        }
        ElementContentIterator roots = new ElementContentIterator();
        ElementContentIterator containers = new ElementContentIterator();
        ElementContentIterator styles = new ElementContentIterator();
        ElementContentIterator properties = new ElementContentIterator();
        XPathNavigator root = span.Clone();
        root.MoveToRoot();
        int[] rootNames = { 156, 47 };
        int[] containerNames = { 25, 158 };
        for (int r = 0; r < rootNames.Length; r++) {
            roots.Create(root, runtime.GetAtomizedName(rootNames[r]), runtime.GetAtomizedName(1));
            while (roots.MoveNext()) {
                for (int c = 0; c < containerNames.Length; c++) {
                    containers.Create(roots.Current, runtime.GetAtomizedName(containerNames[c]), runtime.GetAtomizedName(1));
                    while (containers.MoveNext()) {
                        styles.Create(containers.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                        while (styles.MoveNext()) {
                            if (!string.Equals(GetAttributeValue(runtime, styles.Current, 12, 6), styleName)) continue;
                            properties.Create(styles.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
                            if (!properties.MoveNext()) continue;
                            XPathNavigator textProperties = properties.Current;
                            int reset = 0;
                            string fontName = GetAttributeValue(runtime, textProperties, 141, 6);
                            string weight = GetAttributeValue(runtime, textProperties, 143, 116);
                            string fontStyle = GetAttributeValue(runtime, textProperties, 144, 116);
                            bool bold = string.Equals(weight, "bold") || (weight != null && XsltConvert.ToDouble(weight) >= 600d);
                            bool italic = string.Equals(fontStyle, "italic") || string.Equals(fontStyle, "oblique");
                            if (fontName != null || bold || italic) {
                                string shape = bold ? (italic ? "Bold Italic" : "Bold") : (italic ? "Italic" : "Regular");
                                output.WriteString(string.Concat("&\"", fontName ?? "-", ",", shape, "\""));
                                if (bold || italic) {
                                    reset |= 1;
                                }
                            }
                            string size = GetAttributeValue(runtime, textProperties, 142, 116);
                            if (size != null && XsltFunctions.Contains(size, "pt")) {
                                output.WriteString(string.Concat("&", XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(size, "pt"))))));
                            }
                            string underline = GetAttributeValue(runtime, textProperties, 145, 6);
                            if (underline != null && !string.Equals(underline, "none")) {
                                output.WriteString("&U");
                                reset |= 2;
                            }
                            return reset;
                        }
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Writes the first length of the list in the given unit (only "twips", 1440 to the inch, is
    /// asked for), rounded to a whole number; a length without a known unit is written unchanged
    /// and an empty one as "0".
    /// </summary>
    private static void LengthInUnit(XmlQueryRuntime runtime, IList<XPathNavigator> length, XPathNavigator unit) {
        XmlQueryOutput output = runtime.Output;
        string value = FirstNodeValue(runtime, length);
        double perInch = string.Equals(unit.Value, "twips") ? 1440d : double.NaN;
        string result;
        if (XsltFunctions.Contains(value, "cm")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "cm")) * perInch / 2.54));
        }
        else if (XsltFunctions.Contains(value, "mm")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "mm")) * perInch / 25.4));
        }
        else if (XsltFunctions.Contains(value, "in")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "in")) * perInch));
        }
        else if (XsltFunctions.Contains(value, "dpt")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "dpt")) * perInch / 72));
        }
        else if (XsltFunctions.Contains(value, "pt")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "pt")) * perInch / 72));
        }
        else if (XsltFunctions.Contains(value, "pica")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "pica")) * perInch / 6));
        }
        else if (XsltFunctions.Contains(value, "px")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "px")) * perInch / 96.19));
        }
        else if (string.Equals(value, "")) {
            result = "0";
        }
        else {
            result = value;
        }
        output.WriteStringUnchecked(result);
    }

    /// <summary>
    /// table:table-column in the sheet mode: when the column has a width or is hidden, one col for
    /// it and its repetitions (from colNumber, 1 for the first) with the width of the column style's
    /// style:column-width (eighths of a point through LengthInEighthPoints, then widths of the 7-pixel digit at
    /// 96 dpi, ECMA-376 18.3.1.13), customWidth, and hidden for table:visibility="collapse"; then
    /// the next column, from the column after the last one.
    /// </summary>
    private static void WriteColumn(XmlQueryRuntime runtime, XPathNavigator column, IList<XPathItem> colNumber, IList<XPathItem> p2, IList<XPathItem> p3, IList<XPathItem> p4) {
        const string baseUri = WorksheetsStylesheetUri;
        XmlQueryOutput output = runtime.Output;
        string startText = XsltConvert.ToString(colNumber);
        double first = string.Equals(startText, "") ? 1d : XsltConvert.ToDouble(startText);
        string repeated = GetAttributeValue(runtime, column, 79, 10);
        double repeat = repeated == null ? 1d : XsltConvert.ToDouble(repeated);
        XPathNavigator width = LayoutStyleProperty(runtime, column, 149, 148);
        bool hidden = string.Equals(GetAttributeValue(runtime, column, 150, 10), "collapse");
        if (first <= 16384d && (width != null || hidden)) {
            output.WriteStartElement("", "col", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttributeUnchecked("min");
            output.WriteStringUnchecked(XsltConvert.ToString(first));
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("max");
            output.WriteStringUnchecked(XsltConvert.ToString(first + repeat - 1d > 16384d ? 16384d : first + repeat - 1d));
            output.WriteEndAttributeUnchecked();
            if (width != null) {
                runtime.StartRtfConstruction(baseUri, out output);
                LengthInEighthPoints(runtime, XmlQueryNodeSequence.CreateOrReuse(null, width));
                double eighths = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
                output.WriteStartAttributeUnchecked("width");
                output.WriteStringUnchecked(XsltConvert.ToString(XsltFunctions.Round(eighths / 42d * 256d) / 256d));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("customWidth");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
            }
            if (hidden) {
                output.WriteStartAttributeUnchecked("hidden");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
            }
            output.WriteEndElement();
        }
        XPathNavigator nextColumn = NextInTable(runtime, column, 46);
        if (nextColumn != null) {
            ApplySheetColumnTemplates(runtime, nextColumn, runtime.TextRtfConstruction(XsltConvert.ToString(first + repeat), baseUri), ToTextRtf(runtime, p2), ToTextRtf(runtime, p3), ToTextRtf(runtime, p4));
        }
    }

    /// <summary>
    /// table:table-column in the position mode: writes the column's position when it covers column
    /// colNumber (its first column is one after the repetitions of the columns before it), so that
    /// the mode applied to a table's columns gives the TableColumnTagNum of a cell.
    /// </summary>
    private static void CoveringColumnPosition(XmlQueryRuntime runtime, XPathNavigator column, double position, IList<XPathItem> colNumber, IList<XPathItem> p2) {
        XmlQueryOutput output = runtime.Output;
        double wanted = XsltConvert.ToDouble(colNumber);
        double first = 1d;
        PrecedingSiblingIterator previousColumns = new PrecedingSiblingIterator();
        previousColumns.Create(column, runtime.GetNameFilter(46));
        while (previousColumns.MoveNext()) {
            string previousRepeated = GetAttributeValue(runtime, previousColumns.Current, 79, 10);
            first += previousRepeated == null ? 1d : XsltConvert.ToDouble(previousRepeated);
        }
        string repeated = GetAttributeValue(runtime, column, 79, 10);
        double repeat = repeated == null ? 1d : XsltConvert.ToDouble(repeated);
        if (wanted >= first && wanted < first + repeat) {
            output.WriteStringUnchecked(XsltConvert.ToString(position));
        }
    }

    /// <summary>
    /// An attribute (style ns) of the properties element (style ns) of the automatic style that the
    /// element names in table:style-name, or null.
    /// </summary>
    private static XPathNavigator LayoutStyleProperty(XmlQueryRuntime runtime, XPathNavigator element, int propertiesName, int attributeName) {
        string styleName = GetAttributeValue(runtime, element, 34, 10);
        if (styleName == null) {
            return null;
        }
        foreach (XPathNavigator style in SelectNamedStyles(runtime, @"content.xml", 47, 25, styleName)) {
            ElementContentIterator properties = new ElementContentIterator();
            properties.Create(style, runtime.GetAtomizedName(propertiesName), runtime.GetAtomizedName(6));
            while (properties.MoveNext()) {
                XPathNavigator attribute = properties.Current.Clone();
                if (attribute.MoveToAttribute(runtime.GetAtomizedName(attributeName), runtime.GetAtomizedName(6))) {
                    return attribute;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True when a row must be written for its own sake: its style sets a height that is not the
    /// optimal one, or it is hidden; but not the table's last row, the run that fills the sheet.
    /// </summary>
    private static bool HasRowLayout(XmlQueryRuntime runtime, XPathNavigator row) {
        XPathNavigator optimal = LayoutStyleProperty(runtime, row, 152, 153);
        return ((LayoutStyleProperty(runtime, row, 152, 151) != null && !(optimal != null && string.Equals(optimal.Value, "true")))
            || string.Equals(GetAttributeValue(runtime, row, 150, 10), "collapse")) && NextInTable(runtime, row, 5) != null;
    }

    /// <summary>
    /// The row attributes of a row's style and visibility: ht in points (style:row-height through
    /// LengthInEighthPoints, in eighths of a point), customHeight unless the height is the optimal one, hidden for
    /// table:visibility="collapse".
    /// </summary>
    private static void WriteRowLayout(XmlQueryRuntime runtime, XPathNavigator row) {
        const string baseUri = WorksheetsStylesheetUri;
        XmlQueryOutput output = runtime.Output;
        XPathNavigator height = LayoutStyleProperty(runtime, row, 152, 151);
        if (height != null) {
            runtime.StartRtfConstruction(baseUri, out output);
            LengthInEighthPoints(runtime, XmlQueryNodeSequence.CreateOrReuse(null, height));
            double eighths = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
            output.WriteStartAttributeUnchecked("ht");
            output.WriteStringUnchecked(XsltConvert.ToString(eighths / 8d));
            output.WriteEndAttributeUnchecked();
            XPathNavigator optimal = LayoutStyleProperty(runtime, row, 152, 153);
            if (!(optimal != null && string.Equals(optimal.Value, "true"))) {
                output.WriteStartAttributeUnchecked("customHeight");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
            }
        }
        if (string.Equals(GetAttributeValue(runtime, row, 150, 10), "collapse")) {
            output.WriteStartAttributeUnchecked("hidden");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
        }
    }

    /// <summary>
    /// cols of a worksheet, when a column has a width or is hidden: the sheet mode from the table's
    /// first table:table-column, in column 1.
    /// </summary>
    private static void WriteColumns(XmlQueryRuntime runtime, XPathNavigator table) {
        const string baseUri = WorksheetsStylesheetUri;
        XmlQueryOutput output = runtime.Output;
        DescendantIterator columns = new DescendantIterator();
        bool started = false;
        columns.Create(table, runtime.GetNameFilter(46), false);
        while (!started && columns.MoveNext()) {
            started = LayoutStyleProperty(runtime, columns.Current, 149, 148) != null || string.Equals(GetAttributeValue(runtime, columns.Current, 150, 10), "collapse");
        }
        if (!started) {
            return;
        }
        output.WriteStartElement("", "cols", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        columns.Create(table, runtime.GetNameFilter(46), false);
        columns.MoveNext();
        ApplySheetColumnTemplates(runtime, columns.Current, runtime.TextRtfConstruction("1", baseUri), runtime.TextRtfConstruction("", baseUri), runtime.TextRtfConstruction("", baseUri), runtime.TextRtfConstruction("", baseUri));
        output.WriteEndElement();
    }

    /// <summary>
    /// mergeCells of a worksheet: the merge count of its rows (MergeCellCount), and when there are merges the
    /// mergeCell elements of the merge mode (WriteTableMergeCellRows).
    /// </summary>
    private static void WriteMergeCells(XmlQueryRuntime runtime, XPathNavigator table) {
        const string baseUri = MergeCellXslUri;
        XmlQueryOutput output = runtime.Output;
        DescendantIterator rows = new DescendantIterator();
        rows.Create(table, runtime.GetNameFilter(5), false);
        if (!rows.MoveNext()) {
            return;
        }
        runtime.StartRtfConstruction(baseUri, out output);
        ApplyMergeCellCountTemplatesWithoutParameters(runtime, rows.Current);
        string count = runtime.EndRtfConstruction(out output).Value;
        if (XsltConvert.ToDouble(count) > 0d) {
            output.WriteStartElement("", "mergeCells", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttributeUnchecked("count");
            output.WriteStringUnchecked(count);
            output.WriteEndAttributeUnchecked();
            WriteTableMergeCellRows(runtime, table);
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// pageMargins (WritePageMargins), pageSetup (paperSize through PaperSizeCode from the page size, orientation) and
    /// headerFooter (WriteHeaderFooter) of the master page of the table's style (key tableMasterPage) and its
    /// page layout (key pageStyle in styles.xml).
    /// </summary>
    private static void WritePageSetup(XmlQueryRuntime runtime, XPathNavigator table) {
        const string baseUri = WorksheetsStylesheetUri;
        XmlQueryOutput output = runtime.Output;
        string styleName = GetAttributeValue(runtime, table, 34, 10);
        XPathNavigator styles = runtime.ExternalContext.GetDataSource("styles.xml", baseUri);
        if (styleName == null || styles == null) {
            return;
        }
        string masterPage = null;
        foreach (XPathNavigator tableStyle in TableMasterPageKey(runtime, table, styleName)) {
            masterPage = GetAttributeValue(runtime, tableStyle, 160, 6);
            break;
        }
        if (masterPage == null) {
            return;
        }
        string pageLayout = null;
        ElementContentIterator roots = new ElementContentIterator();
        ElementContentIterator masterStyles = new ElementContentIterator();
        ElementContentIterator masterPages = new ElementContentIterator();
        roots.Create(styles, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
        while (pageLayout == null && roots.MoveNext()) {
            masterStyles.Create(roots.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
            while (pageLayout == null && masterStyles.MoveNext()) {
                masterPages.Create(masterStyles.Current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(6));
                while (pageLayout == null && masterPages.MoveNext()) {
                    if (string.Equals(GetAttributeValue(runtime, masterPages.Current, 12, 6), masterPage)) {
                        pageLayout = GetAttributeValue(runtime, masterPages.Current, 161, 6);
                    }
                }
            }
        }
        if (pageLayout != null) {
            foreach (XPathNavigator layout in PageStyleKey(runtime, styles, pageLayout)) {
                ElementContentIterator properties = new ElementContentIterator();
                properties.Create(layout, runtime.GetAtomizedName(162), runtime.GetAtomizedName(6));
                while (properties.MoveNext()) {
                    WritePageMargins(runtime, properties.Current, runtime.TextRtfConstruction(pageLayout, baseUri));
                    string width = GetAttributeValue(runtime, properties.Current, 163, 116);
                    string height = GetAttributeValue(runtime, properties.Current, 164, 116);
                    string orientation = GetAttributeValue(runtime, properties.Current, 165, 6);
                    if (width == null && height == null && orientation == null) {
                        continue;
                    }
                    output.WriteStartElement("", "pageSetup", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                    if (width != null && height != null) {
                        string unit = XsltFunctions.Contains(width, "in") ? "in" : "cm";
                        output.WriteStartAttributeUnchecked("paperSize");
                        XmlQueryOutput paperOutput = output;
                        runtime.StartRtfConstruction(baseUri, out output);
                        PaperSizeCode(runtime, runtime.TextRtfConstruction(PageLength(height, unit), baseUri), runtime.TextRtfConstruction(PageLength(width, unit), baseUri), runtime.TextRtfConstruction(unit, baseUri));
                        paperOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
                        output.WriteEndAttributeUnchecked();
                    }
                    if (orientation != null) {
                        output.WriteStartAttributeUnchecked("orientation");
                        output.WriteStringUnchecked(orientation);
                        output.WriteEndAttributeUnchecked();
                    }
                    output.WriteEndElement();
                }
                break;
            }
        }
        WriteHeaderFooter(runtime, runtime.TextRtfConstruction(masterPage, baseUri));
    }

    /// <summary>A page length in cm or in as the number PaperSizeCode compares: without its unit, to two decimals.</summary>
    private static string PageLength(string length, string unit) {
        double value = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(length, unit));
        if (string.Equals(unit, "cm") && XsltFunctions.Contains(length, "mm")) {
            value = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(length, "mm")) / 10d;
        }
        return XsltConvert.ToString(XsltFunctions.Round(value * 100d) / 100d);
    }

    /// <summary>
    /// table:table-row in the query-table mode (workbook.xsl): the mode goes on with the row's first
    /// cell from column 0 (WriteCellQueryTableDefinedNames writes the definedName of each table:cell-range-source, WriteCoveredCellQueryTableDefinedNames and WriteCellQueryTableDefinedNames walk
    /// the cells) and with the next row, numbered on by this row's repeat count.
    /// </summary>
    private static void WriteRowQueryTableDefinedNames(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> rowNumber, IList<XPathItem> p2, IList<XPathItem> SheetId, IList<XPathItem> tableName) {
        const string baseUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl";
        ContentIterator cells = new ContentIterator();
        cells.Create(row);
        while (cells.MoveNext()) {
            if (cells.Current.NodeType == XPathNodeType.Element && (runtime.IsQNameEqual(cells.Current, 33, 10) || runtime.IsQNameEqual(cells.Current, 189, 10))) {
                ApplyQueryTableFirstCellTemplates(runtime, cells.Current, runtime.TextRtfConstruction("0", baseUri), rowNumber, runtime.TextRtfConstruction(XsltConvert.ToString(SheetId), baseUri), runtime.TextRtfConstruction(XsltConvert.ToString(tableName), baseUri));
                break;
            }
        }
        XPathNavigator nextRow = NextInTable(runtime, row, 5);
        if (nextRow != null) {
            ApplyQueryTableTemplates(runtime, nextRow, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(rowNumber) + RowRepeatCount(runtime, row)), baseUri),
                runtime.TextRtfConstruction(XsltConvert.ToString(p2), baseUri), runtime.TextRtfConstruction(XsltConvert.ToString(SheetId), baseUri), runtime.TextRtfConstruction(XsltConvert.ToString(tableName), baseUri));
        }
    }

    /// <summary>
    /// definedNames of the workbook, when a table holds a table:cell-range-source or a database range
    /// shows filter buttons: the query-table mode from the first row of each table, with its 0-based
    /// sheet index as SheetId and its sheet name (as WriteWorkbookSheets writes it, through WriteUniqueSheetName) quoted as tableName,
    /// then the hidden _xlnm._FilterDatabase of the table's first range with filter buttons (its autoFilter).
    /// </summary>
    private static void WriteDefinedNames(XmlQueryRuntime runtime, XPathNavigator spreadsheet) {
        const string baseUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl";
        XmlQueryOutput output = runtime.Output;
        DescendantIterator sources = new DescendantIterator();
        sources.Create(spreadsheet, runtime.GetNameFilter(30), false);
        if (!sources.MoveNext() && FilterRanges(runtime, spreadsheet, null).Count == 0) {
            return;
        }
        output.WriteStartElement("", "definedNames", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        ElementContentIterator tables = new ElementContentIterator();
        DescendantIterator rows = new DescendantIterator();
        int position = 0;
        tables.Create(spreadsheet, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
        while (tables.MoveNext()) {
            position++;
            string name = GetAttributeValue(runtime, tables.Current, 12, 10) ?? "";
            runtime.StartRtfConstruction(baseUri, out output);
            WriteUniqueSheetName(runtime, tables.Current, runtime.TextRtfConstruction(XsltFunctions.Substring(XsltFunctions.Translate(name, "*\\/[]:'?", ""), 1, 31), baseUri), runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position)), baseUri));
            string sheetName = runtime.EndRtfConstruction(out output).Value;
            rows.Create(tables.Current, runtime.GetNameFilter(5), false);
            if (rows.MoveNext()) {
                ApplyQueryTableTemplates(runtime, rows.Current, runtime.TextRtfConstruction("1", baseUri), runtime.TextRtfConstruction("", baseUri),
                    runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position - 1)), baseUri), runtime.TextRtfConstruction(string.Concat("'", sheetName, "'"), baseUri));
            }
            foreach (XPathNavigator range in FilterRanges(runtime, spreadsheet, name)) {
                output.WriteStartElement("", "definedName", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                output.WriteStartAttributeUnchecked("name");
                output.WriteStringUnchecked("_xlnm._FilterDatabase");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("localSheetId");
                output.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(position - 1)));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("hidden");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(string.Concat("'", sheetName, "'!", RangeCells(runtime, range, "$")));
                output.WriteEndElement();
            }
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// table:table-row in the merge mode: a mergeCell for every cell of the row that spans more
    /// than one column or row, then the next row of the table (NextInTable) with rowNumber
    /// advanced by its repeat count.
    /// rowNumber is the number of the row's last repetition (WriteTableMergeCellRows starts with the first row's count).
    /// </summary>
    private static void WriteRowMergeCells(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> rowNumber) {
        const string baseUri = MergeCellXslUri;
        XmlQueryOutput output = runtime.Output;
        double lastRow = XsltConvert.ToDouble(rowNumber);
        double firstRow = lastRow - RowRepeatCount(runtime, row) + 1d;
        double colNumber = 1d;
        ContentIterator children = new ContentIterator();
        children.Create(row);
        while (children.MoveNext()) {
            XPathNavigator cell = children.Current;
            if (cell.NodeType != XPathNodeType.Element || !(runtime.IsQNameEqual(cell, 33, 10) || runtime.IsQNameEqual(cell, 189, 10))) {
                continue;
            }
            if (runtime.IsQNameEqual(cell, 33, 10)) {
                string columnsSpanned = GetAttributeValue(runtime, cell, 146, 10);
                string rowsSpanned = GetAttributeValue(runtime, cell, 147, 10);
                double columns = columnsSpanned == null ? 1d : XsltConvert.ToDouble(columnsSpanned);
                double rows = rowsSpanned == null ? 1d : XsltConvert.ToDouble(rowsSpanned);
                if (columns > 1d || rows > 1d) {
                    output.WriteStartElement("", "mergeCell", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                    output.WriteStartAttributeUnchecked("ref");
                    XmlQueryOutput refOutput = output;
                    runtime.StartRtfConstruction(baseUri, out output);
                    ColumnLettersFromIndex(runtime, XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(XsltConvert.ToString(colNumber - 1d), baseUri)));
                    string startColumn = runtime.EndRtfConstruction(out output).Value;
                    runtime.StartRtfConstruction(baseUri, out output);
                    ColumnLettersFromIndex(runtime, XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(XsltConvert.ToString(colNumber + columns - 2d), baseUri)));
                    string endColumn = runtime.EndRtfConstruction(out output).Value;
                    refOutput.WriteStringUnchecked(string.Concat(startColumn, XsltConvert.ToString(firstRow), ":", endColumn, XsltConvert.ToString(firstRow + rows - 1d)));
                    output.WriteEndAttributeUnchecked();
                    output.WriteEndElement();
                }
            }
            string repeated = GetAttributeValue(runtime, cell, 79, 10);
            colNumber += repeated == null ? 1d : XsltConvert.ToDouble(repeated);
        }
        XPathNavigator nextRow = NextInTable(runtime, row, 5);
        if (nextRow != null) {
            ApplyMergeCellTemplates(runtime, nextRow, runtime.TextRtfConstruction(XsltConvert.ToString(lastRow + RowRepeatCount(runtime, nextRow)), baseUri));
        }
    }

    /// <summary>
    /// table:table-row in the merge-count mode: adds the row's cells that span more than one
    /// column or row to count (the mergeCells count so far, '' for none) and passes the sum to the
    /// next row; the last row writes the total.
    /// </summary>
    private static void MergeCellCount(XmlQueryRuntime runtime, XPathNavigator row, IList<XPathItem> count) {
        const string baseUri = MergeCellXslUri;
        XmlQueryOutput output = runtime.Output;
        string countText = XsltConvert.ToString(count);
        double total = string.Equals(countText, "") ? 0d : XsltConvert.ToDouble(countText);
        ElementContentIterator cells = new ElementContentIterator();
        cells.Create(row, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
        while (cells.MoveNext()) {
            string columnsSpanned = GetAttributeValue(runtime, cells.Current, 146, 10);
            string rowsSpanned = GetAttributeValue(runtime, cells.Current, 147, 10);
            if ((columnsSpanned != null && XsltConvert.ToDouble(columnsSpanned) > 1d) || (rowsSpanned != null && XsltConvert.ToDouble(rowsSpanned) > 1d)) {
                total++;
            }
        }
        XPathNavigator nextRow = NextInTable(runtime, row, 5);
        if (nextRow != null) {
            ApplyMergeCellCountTemplates(runtime, nextRow, runtime.TextRtfConstruction(XsltConvert.ToString(total), baseUri));
            return;
        }
        output.WriteStringUnchecked(XsltConvert.ToString(total));
    }

    /// <summary>

    /// <summary>
    /// The row (filter 5) or column (filter 46) after a row or column in its table, also across
    /// header rows/columns and row/column groups: the first following element of the filter that
    /// lies in the same table:table, or null.
    /// </summary>
    private static XPathNavigator NextInTable(XmlQueryRuntime runtime, XPathNavigator node, int filter) {
        XPathNavigator table = node.Clone();
        while (table.MoveToParent() && !(table.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(table, 11, 10))) {
        }
        XPathFollowingIterator following = new XPathFollowingIterator();
        following.Create(node, runtime.GetNameFilter(filter));
        return following.MoveNext() && table.IsDescendant(following.Current) ? following.Current : null;
    }

    /// <summary>
    /// table:filter-condition in the default mode: one filterColumn for the condition's field,
    /// "=" as a filters list, the top/bottom operators as top10, "empty" as a blank filter, and
    /// every other operator as a customFilter (contains/begins/ends as wildcard patterns).
    /// </summary>
    private static void WriteFilterColumn(XmlQueryRuntime runtime, XPathNavigator condition, IList<XPathItem> p) {
        XmlQueryOutput output = runtime.Output;
        const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        string field = GetAttributeValue(runtime, condition, 101, 10) ?? "";
        string op = GetAttributeValue(runtime, condition, 102, 10) ?? "=";
        string value = GetAttributeValue(runtime, condition, 103, 10) ?? "";
        output.WriteStartElement("", "filterColumn", main);
        output.WriteStartAttributeUnchecked("colId");
        output.WriteStringUnchecked(field);
        output.WriteEndAttributeUnchecked();
        if (string.Equals(op, "=") || string.Equals(op, "empty")) {
            output.WriteStartElement("", "filters", main);
            if (string.Equals(op, "empty")) {
                output.WriteStartAttributeUnchecked("blank");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
            }
            else {
                output.WriteStartElement("", "filter", main);
                output.WriteStartAttributeUnchecked("val");
                output.WriteStringUnchecked(value);
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
            }
            output.WriteEndElement();
        }
        else if (XsltFunctions.StartsWith(op, "top") || XsltFunctions.StartsWith(op, "bottom")) {
            output.WriteStartElement("", "top10", main);
            if (XsltFunctions.StartsWith(op, "bottom")) {
                output.WriteStartAttributeUnchecked("top");
                output.WriteStringUnchecked("0");
                output.WriteEndAttributeUnchecked();
            }
            if (XsltFunctions.Contains(op, "percent")) {
                output.WriteStartAttributeUnchecked("percent");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
            }
            output.WriteStartAttributeUnchecked("val");
            output.WriteStringUnchecked(value);
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        else {
            bool negated = XsltFunctions.StartsWith(op, "!");
            string name = negated ? XsltFunctions.Substring(op, 2d) : op;
            string filterOperator;
            string filterValue = value;
            if (string.Equals(name, "contains")) {
                filterOperator = negated ? "notEqual" : "equal";
                filterValue = string.Concat("*", value, "*");
            }
            else if (string.Equals(name, "begins")) {
                filterOperator = negated ? "notEqual" : "equal";
                filterValue = string.Concat(value, "*");
            }
            else if (string.Equals(name, "ends")) {
                filterOperator = negated ? "notEqual" : "equal";
                filterValue = string.Concat("*", value);
            }
            else if (string.Equals(name, "empty")) {
                filterOperator = "notEqual";
                filterValue = " ";
            }
            else if (string.Equals(op, "!=")) {
                filterOperator = "notEqual";
            }
            else if (string.Equals(op, "<")) {
                filterOperator = "lessThan";
            }
            else if (string.Equals(op, ">")) {
                filterOperator = "greaterThan";
            }
            else if (string.Equals(op, "<=")) {
                filterOperator = "lessThanOrEqual";
            }
            else if (string.Equals(op, ">=")) {
                filterOperator = "greaterThanOrEqual";
            }
            else {
                filterOperator = "equal";
            }
            output.WriteStartElement("", "customFilters", main);
            output.WriteStartElement("", "customFilter", main);
            output.WriteStartAttributeUnchecked("operator");
            output.WriteStringUnchecked(filterOperator);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("val");
            output.WriteStringUnchecked(filterValue);
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }
}
