/*
 * Builds the body of xl/styles.xml from the ODF styles.xml and content.xml sources, and works out
 * the indices that cells and styles use to point into it. WriteStyleSheet writes each list by
 * walking DataStyles, FamilyStyles, SelectFamilyStyles and SpreadsheetCells. CellStyleIndex,
 * StyleItemIndex and WriteDataStyleNumFmtId walk the same sources in the same order to find an
 * entry's place, so a change to the order or filtering on one side has to be made on the other as
 * well. Values computed once, such as the nine data-style counts, are passed around as text
 * result-tree fragments. ConditionalMaps fixes the order of the dxfs, and
 * WriteConditionalFormatting points each cfRule into that order. The number-format half turns ODF
 * data styles into format codes and numFmt ids.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Every element written into the style sheet is in this namespace; attributes are written
    /// unqualified.
    /// </summary>
    private const string StyleSheetNs = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
    private const string NumFmtXslUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/numFmt.xsl";

    // ---------------------------------------------------------------- xl/styles.xml

    /// <summary>
    /// Body of xl/styles.xml: numFmts, fonts, fills, borders, cellStyleXfs, cellXfs, cellStyles in schema order.
    /// cellStyleXfs: 0 = plain, then one per table-cell style of office:styles (the index WriteParentStyleXfId computes), then WriteHyperlinkCellXf's.
    /// cellXfs: 0 = plain, then one per table-cell style of content.xml's automatic styles (a cell's s is that style's
    /// 1-based position among them), then one per table-cell style of office:styles (xfId its own), then one per cell with more than one text:p (WriteMultilineCellXf, from cellFormats on), then WriteHyperlinkCellXf's.
    /// fonts: 0 = style:default-style's, then the table-cell styles' text properties (styles.xml, then content.xml), the
    /// text-family styles' (idem), then the hyperlink fonts of WriteCellHyperlinkFonts, the first of which WriteHyperlinkCellXf points at.
    /// </summary>
    private static void WriteStyleSheet(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        // counts[i] holds the number of data styles in group i, as text, for the number-format
        // writers. The tenth group's count is not stored because no group follows it and no offset
        // needs it.
        XPathNavigator[] counts = new XPathNavigator[9];
        // The five data-style kinds in the order number, percentage, currency, date, time. Group i
        // takes kind i / 2, from content.xml when i is even and from styles.xml when i is odd.
        // These are the same ten groups, in the same order, that WriteDataStyleNumFmtId walks.
        int[] typeNames = { 27, 36, 37, 38, 39 };
        // offsets[i] is the number of data styles held by the earlier groups. Example: two number
        // styles in content.xml and one in styles.xml give offsets 0, 2 and 3 for the first three
        // groups.
        int[] offsets = new int[10];
        int total = 0;
        for (int i = 0; i < 10; i++) {
            offsets[i] = total;
            int count = 0;
            foreach (XPathNavigator dataStyle in DataStyles(runtime, i % 2 == 0 ? "content.xml" : "styles.xml", typeNames[i / 2])) {
                count++;
            }
            if (i < 9) {
                counts[i] = runtime.TextRtfConstruction(XsltConvert.ToString((double) count), StylesXslUri);
            }
            total += count;
        }

        output.WriteStartElement("", "styleSheet", StyleSheetNs);
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");

        // When there is no data style at all, numFmts is left out rather than written empty.
        if (total > 0) {
            output.WriteStartElement("", "numFmts", StyleSheetNs);
            for (int i = 0; i < 10; i++) {
                // Only the first style of each group is handed to the numFmt templates, with id
                // 164 + offset. WriteDataStyleNumFmt then moves on to each following sibling of
                // the same kind with the id plus one, so a group's ids run on consecutively. Ids
                // below 164 belong to SpreadsheetML's built-in formats. Example: with offsets[1] =
                // 2, the first styles.xml number style gets 166.
                foreach (XPathNavigator dataStyle in DataStyles(runtime, i % 2 == 0 ? "content.xml" : "styles.xml", typeNames[i / 2])) {
                    ApplyNumFmtTemplates(runtime, dataStyle, runtime.TextRtfConstruction(XsltConvert.ToString((double) (164 + offsets[i])), StylesXslUri));
                    break;
                }
            }
            output.WriteEndElement();
        }

        output.WriteStartElement("", "fonts", StyleSheetNs);
        XPathNavigator defaultProperties = DefaultTextProperties(runtime);
        // Font 0 exists in either branch, which is why StyleItemIndex can start counting style
        // fonts at 1.
        if (defaultProperties != null) {
            // The empty hyperlink parameter is not "true", so the default font gets neither the
            // hyperlink underline nor the hyperlink colour.
            WriteTextPropertiesFont(runtime, defaultProperties, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
        }
        else {
            output.WriteStartElement("", "font", StyleSheetNs);
            output.WriteEndElement();
        }
        // This order (table-cell styles, then text styles, then cell hyperlink fonts) is the one
        // StyleItemIndex assumes for fontId. The hyperlink fonts come last so that they do not
        // shift the style fonts.
        foreach (XPathNavigator style in FamilyStyles(runtime, "table-cell")) {
            ApplyTableCellStyleFontTemplates(runtime, style);
        }
        foreach (XPathNavigator style in FamilyStyles(runtime, "text")) {
            ApplyTextStyleFontTemplates(runtime, style);
        }
        foreach (XPathNavigator cell in SpreadsheetCells(runtime)) {
            ApplyCellHyperlinkFontTemplates(runtime, cell);
        }
        output.WriteEndElement();

        output.WriteStartElement("", "fills", StyleSheetNs);
        // Fills 0 and 1 are reserved in SpreadsheetML for none and gray125, which is why
        // StyleItemIndex starts fillIds at 2.
        WritePatternFill(runtime, "none", null);
        WritePatternFill(runtime, "gray125", null);
        // Only styles that StyleItem accepts for kind 1 get a fill, which is the same test
        // StyleItemIndex counts with. Example: of three table-cell styles, the first and third
        // have a background. They get fills 2 and 3, and the second style's fillId falls back to
        // its parent's or to 0.
        foreach (XPathNavigator style in FamilyStyles(runtime, "table-cell")) {
            XPathNavigator properties = StyleItem(runtime, style, 1);
            if (properties != null) {
                WritePatternFill(runtime, "solid", GetAttributeValue(runtime, properties, 200, 116));
            }
        }
        output.WriteEndElement();

        output.WriteStartElement("", "borders", StyleSheetNs);
        // Border 0 has all five sides empty. Style borders follow from index 1, again only for the
        // styles StyleItem accepts for kind 2.
        output.WriteStartElement("", "border", StyleSheetNs);
        foreach (string side in new string[] { "left", "right", "top", "bottom", "diagonal" }) {
            output.WriteStartElement("", side, StyleSheetNs);
            output.WriteEndElement();
        }
        output.WriteEndElement();
        foreach (XPathNavigator style in FamilyStyles(runtime, "table-cell")) {
            XPathNavigator properties = StyleItem(runtime, style, 2);
            if (properties != null) {
                WriteBorder(runtime, properties);
            }
        }
        output.WriteEndElement();

        // These fragments are built once. They are passed as the file-name parameter ("styles" or
        // "content") and as the empty trailing parameters of the xf templates.
        XPathNavigator fromStyles = runtime.TextRtfConstruction("styles", StylesXslUri);
        XPathNavigator fromContent = runtime.TextRtfConstruction("content", StylesXslUri);
        XPathNavigator empty = runtime.TextRtfConstruction("", StylesXslUri);

        output.WriteStartElement("", "cellStyleXfs", StyleSheetNs);
        // cellStyleXfs entries are the masters that cellXfs entries refer to, so entry 0 carries
        // no xfId.
        WritePlainXf(runtime, false);
        int position = 0;
        // position is the 1-based place of the style among the styles.xml table-cell styles.
        // Because entry 0 is the plain xf, that place is also its cellStyleXfs index.
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "styles.xml", 156, 158, "table-cell")) {
            position++;
            ApplyTableCellStyleXfTemplates(runtime, style, (double) position, counts[0], counts[1], counts[2], counts[3], counts[4], counts[5], counts[6], counts[7], counts[8], fromStyles, empty, empty, empty, empty);
        }
        WriteHyperlinkCellXf(runtime);
        output.WriteEndElement();

        output.WriteStartElement("", "cellXfs", StyleSheetNs);
        // cellXfs entry 0 is the plain xf, which cells with no style at all end up pointing to.
        WritePlainXf(runtime, true);
        position = 0;
        // These entries become cellXfs 1 to n, in the order in which CellStyleIndex counts the
        // automatic styles.
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "content.xml", 47, 25, "table-cell")) {
            position++;
            ApplyTableCellStyleXfTemplates(runtime, style, (double) position, counts[0], counts[1], counts[2], counts[3], counts[4], counts[5], counts[6], counts[7], counts[8], fromContent, empty, empty, empty, empty);
        }
        position = 0;
        // named[0] to named[8] wrap the nine counts and named[9] wraps the "styles" file name,
        // which are the forms WriteStyleXf takes directly.
        IList<XPathItem>[] named = new IList<XPathItem>[10];
        for (int i = 0; i < 10; i++) {
            named[i] = XmlQueryNodeSequence.CreateOrReuse(null, i < 9 ? counts[i] : fromStyles);
        }
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "styles.xml", 156, 158, "table-cell")) {
            position++;
            // ownXfId ties each styles.xml style's cellXfs entry to its own cellStyleXfs entry.
            // For example, the second such style gets xfId "2", because entry 0 is the plain xf.
            WriteStyleXf(runtime, style, named[9], named[0], named[1], named[2], named[3], named[4], named[5], named[6], named[7], named[8], false, XsltConvert.ToString((double) position));
        }
        // Cells with fewer than two paragraphs write nothing here. The entries that follow
        // therefore number exactly the multiline cells, as CellStyleIndex assumes when it counts
        // them.
        foreach (XPathNavigator cell in SpreadsheetCells(runtime)) {
            ApplyMultilineCellXfTemplates(runtime, cell, counts[0], counts[1], counts[2], counts[3], counts[4], counts[5], counts[6], counts[7], counts[8], empty, empty, empty, empty, empty);
        }
        // The hyperlink xf comes last in both lists, so it shifts no other index.
        WriteHyperlinkCellXf(runtime);
        output.WriteEndElement();

        position = 0;
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "styles.xml", 156, 158, "table-cell")) {
            // cellStyles is opened only when the first named style arrives, so a document without
            // such styles gets no empty element.
            if (position == 0) {
                output.WriteStartElement("", "cellStyles", StyleSheetNs);
            }
            position++;
            ApplyCellStylesEntryTemplates(runtime, style, (double) position);
        }
        if (position > 0) {
            output.WriteEndElement();
        }
        // dxfs, when ConditionalMaps finds any, follows cellStyles inside styleSheet, matching the
        // element order of the schema.
        WriteDifferentialFormats(runtime);
        output.WriteEndElement();
    }

    /// <summary>
    /// The s of a cell: its cellXfs entry in WriteStyleSheet's order. A cell of more than one text:p: cellFormats +
    /// the number of such cells before it (WriteMultilineCellXf's entries); a cell with a hyperlink: cellFormats + multilines (WriteHyperlinkCellXf's);
    /// else the place of its table:style-name (or its row's or column's table:default-cell-style-name) among content.xml's
    /// automatic table-cell styles, then styles.xml's table-cell styles; null for none.
    /// </summary>
    private static string CellStyleIndex(XmlQueryRuntime runtime, XPathNavigator cell, double column, IList<XPathItem> multilines, IList<XPathItem> cellFormats) {
        // The multiline test comes first, so such a cell uses its own wrapped xf even when it also
        // has a style or a link. Example: cellFormats = 5 and two multiline cells before this one
        // give "7".
        if (ParagraphCount(runtime, cell) > 1) {
            double index = XsltConvert.ToDouble(cellFormats);
            // The walk stops at the cell itself, so only the multiline cells before it in document
            // order are counted.
            foreach (XPathNavigator other in SpreadsheetCells(runtime)) {
                if (other.IsSamePosition(cell)) {
                    return XsltConvert.ToString(index);
                }
                if (ParagraphCount(runtime, other) > 1) {
                    index++;
                }
            }
        }
        // A descendant that matches the link filter counts as a hyperlink only when it has neither
        // an ancestor matching the frames filter nor one matching the annotations filter.
        DescendantIterator links = new DescendantIterator();
        links.Create(cell, runtime.GetNameFilter(26), false);
        while (links.MoveNext()) {
            AncestorIterator frames = new AncestorIterator();
            frames.Create(links.Current, runtime.GetNameFilter(32), false);
            AncestorIterator annotations = new AncestorIterator();
            annotations.Create(links.Current, runtime.GetNameFilter(29), false);
            if (!frames.MoveNext() && !annotations.MoveNext()) {
                // Every hyperlinked cell gets this same index, the entry written right after the
                // multiline entries.
                return XsltConvert.ToString(XsltConvert.ToDouble(cellFormats) + XsltConvert.ToDouble(multilines));
            }
        }
        // position runs on from the automatic styles into the styles.xml ones, matching the
        // cellXfs order. Example: with three automatic table-cell styles, a name that matches the
        // second styles.xml style gives "5". A name that matches nothing, or no name at all, gives
        // null.
        string styleName = CellStyleName(runtime, cell, column);
        int position = 0;
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "content.xml", 47, 25, "table-cell")) {
            position++;
            if (string.Equals(GetAttributeValue(runtime, style, 12, 6), styleName)) {
                return XsltConvert.ToString((double) position);
            }
        }
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "styles.xml", 156, 158, "table-cell")) {
            position++;
            if (string.Equals(GetAttributeValue(runtime, style, 12, 6), styleName)) {
                return XsltConvert.ToString((double) position);
            }
        }
        return null;
    }

    /// <summary>A cell's table:style-name, else its row's, else its column's table:default-cell-style-name; null for none.</summary>
    private static string CellStyleName(XmlQueryRuntime runtime, XPathNavigator cell, double column) {
        // The cell's own attribute wins. The parent row's default-cell-style attribute is tried
        // only when the cell has none.
        string styleName = GetAttributeValue(runtime, cell, 34, 10);
        XPathNavigator row = cell.Clone();
        if (styleName == null && row.MoveToParent()) {
            styleName = GetAttributeValue(runtime, row, 188, 10);
        }
        XPathNavigator table = cell.Clone();
        // Climbs the ancestors to the first table element and stops there, whether or not a column
        // supplies a name.
        while (styleName == null && table.MoveToParent()) {
            if (runtime.IsQNameEqual(table, 11, 10)) {
                double last = 0;
                // The columns (alone or in column groups) come before the rows; the walk stops at the first row.
                ContentIterator children = new ContentIterator();
                children.Create(table);
                // last adds up the columns covered so far, each column counting by its repeat
                // value (1 when absent). Example: a column repeated 3 times, then a plain column.
                // For column 4, the first gives last = 3 and the second gives last = 4, so the
                // second column's default style is taken.
                while (last < column && children.MoveNext()) {
                    XPathNavigator child = children.Current;
                    if (child.NodeType != XPathNodeType.Element) {
                        continue;
                    }
                    // Any element whose local name contains "row" ends the walk, since all columns
                    // come before the rows.
                    if (XsltFunctions.Contains(child.LocalName, "row")) {
                        break;
                    }
                    bool isColumn = runtime.IsQNameEqual(child, 159, 10);
                    ElementContentIterator grouped = new ElementContentIterator();
                    grouped.Create(child, runtime.GetAtomizedName(159), runtime.GetAtomizedName(10));
                    // A child that is not itself a column is treated as a group, and its column
                    // children are walked in turn. A child without any column children adds
                    // nothing.
                    XPathNavigator current = isColumn ? child : (grouped.MoveNext() ? grouped.Current : null);
                    while (current != null && last < column) {
                        string repeated = GetAttributeValue(runtime, current, 79, 10);
                        last += repeated == null ? 1 : XsltConvert.ToDouble(repeated);
                        if (last >= column) {
                            // If the matching column has no default style, styleName stays null
                            // and the method returns null.
                            styleName = GetAttributeValue(runtime, current, 188, 10);
                        }
                        current = isColumn ? null : (grouped.MoveNext() ? grouped.Current : null);
                    }
                }
                break;
            }
        }
        return styleName;
    }

    /// <summary>The 1-based column of a cell: one more than the columns its preceding cells span.</summary>
    private static double CellColumn(XmlQueryRuntime runtime, XPathNavigator cell) {
        // Only preceding siblings of the two cell element names count, each adding its repeat
        // value or 1. Example: two earlier siblings, one repeated 2 times and one plain, give 1 +
        // 2 + 1 = 4.
        double column = 1;
        XPathNavigator sibling = cell.Clone();
        while (sibling.MoveToPrevious()) {
            if (runtime.IsQNameEqual(sibling, 33, 10) || runtime.IsQNameEqual(sibling, 189, 10)) {
                string repeated = GetAttributeValue(runtime, sibling, 79, 10);
                column += repeated == null ? 1 : XsltConvert.ToDouble(repeated);
            }
        }
        return column;
    }

    /// <summary>
    /// Counts only the cell's direct child elements of one name; nested ones are not counted.
    /// Callers treat a count above one as a multiline cell, and CellStyleIndex and
    /// WriteMultilineCellXf have to agree on that count.
    /// </summary>
    private static int ParagraphCount(XmlQueryRuntime runtime, XPathNavigator cell) {
        int paragraphs = 0;
        ElementContentIterator children = new ElementContentIterator();
        children.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (children.MoveNext()) {
            paragraphs++;
        }
        return paragraphs;
    }

    /// <summary>
    /// Writes an xf with every id at 0. withXfId is true only for cellXfs, whose entries point at a
    /// cellStyleXfs master.
    /// </summary>
    private static void WritePlainXf(XmlQueryRuntime runtime, bool withXfId) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "xf", StyleSheetNs);
        output.WriteStartAttributeUnchecked("numFmtId");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("fontId");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("fillId");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("borderId");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        if (withXfId) {
            output.WriteStartAttributeUnchecked("xfId");
            output.WriteStringUnchecked("0");
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// color is an ODF colour such as "#ffcc00" and is written as "FFFFCC00": an FF alpha byte in
    /// front of the upper-cased hex digits. A colour without "#" leaves just "FF". With a null
    /// colour only patternType is written, as for fills 0 and 1.
    /// </summary>
    private static void WritePatternFill(XmlQueryRuntime runtime, string patternType, string color) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "fill", StyleSheetNs);
        output.WriteStartElement("", "patternFill", StyleSheetNs);
        output.WriteStartAttributeUnchecked("patternType");
        output.WriteStringUnchecked(patternType);
        output.WriteEndAttributeUnchecked();
        if (color != null) {
            output.WriteStartElement("", "fgColor", StyleSheetNs);
            output.WriteStartAttributeUnchecked("rgb");
            output.WriteStringUnchecked("FF" + XsltFunctions.Translate(XsltFunctions.SubstringAfter(color, "#"), "abcdef", "ABCDEF"));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            output.WriteStartElement("", "bgColor", StyleSheetNs);
            output.WriteStartAttributeUnchecked("indexed");
            output.WriteStringUnchecked("64");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>The number:* data styles of one type in content.xml's automatic styles or styles.xml's office:styles.</summary>
    private static IEnumerable<XPathNavigator> DataStyles(XmlQueryRuntime runtime, string document, int typeName) {
        // If the document cannot be loaded, the sequence is empty.
        XPathNavigator source = runtime.ExternalContext.GetDataSource(document, StylesXslUri);
        if (source == null) {
            yield break;
        }
        bool content = string.Equals(document, "content.xml");
        ElementContentIterator roots = new ElementContentIterator();
        // content.xml and styles.xml keep their data styles under different root and container
        // elements, so the names are chosen by document. Styles come out in document order, which
        // is the order WriteStyleSheet's offsets and WriteDataStyleNumFmtId's indices assume.
        roots.Create(source, runtime.GetAtomizedName(content ? 47 : 156), runtime.GetAtomizedName(1));
        while (roots.MoveNext()) {
            ElementContentIterator containers = new ElementContentIterator();
            containers.Create(roots.Current, runtime.GetAtomizedName(content ? 25 : 158), runtime.GetAtomizedName(1));
            while (containers.MoveNext()) {
                ElementContentIterator styles = new ElementContentIterator();
                styles.Create(containers.Current, runtime.GetAtomizedName(typeName), runtime.GetAtomizedName(28));
                while (styles.MoveNext()) {
                    yield return styles.Current;
                }
            }
        }
    }

    /// <summary>style:style elements of one family in a document's style container.</summary>
    private static IEnumerable<XPathNavigator> SelectFamilyStyles(XmlQueryRuntime runtime, string document, int rootName, int containerName, string family) {
        XPathNavigator source = runtime.ExternalContext.GetDataSource(document, StylesXslUri);
        if (source == null) {
            yield break;
        }
        ElementContentIterator roots = new ElementContentIterator();
        roots.Create(source, runtime.GetAtomizedName(rootName), runtime.GetAtomizedName(1));
        while (roots.MoveNext()) {
            ElementContentIterator containers = new ElementContentIterator();
            containers.Create(roots.Current, runtime.GetAtomizedName(containerName), runtime.GetAtomizedName(1));
            while (containers.MoveNext()) {
                ElementContentIterator styles = new ElementContentIterator();
                styles.Create(containers.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                while (styles.MoveNext()) {
                    // The family attribute is compared as an exact string. Styles without a family
                    // attribute never match.
                    if (string.Equals(GetAttributeValue(runtime, styles.Current, 17, 6), family)) {
                        yield return styles.Current;
                    }
                }
            }
        }
    }

    /// <summary>The styles of one family of office:styles (styles.xml), then of the automatic styles (content.xml).</summary>
    private static IEnumerable<XPathNavigator> FamilyStyles(XmlQueryRuntime runtime, string family) {
        // styles.xml comes before content.xml. This is the order of the fonts, fills and borders
        // lists, and the order in which StyleItemIndex counts.
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "styles.xml", 156, 158, family)) {
            yield return style;
        }
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "content.xml", 47, 25, family)) {
            yield return style;
        }
    }

    /// <summary>Every table:table-cell of the spreadsheet body, in document order.</summary>
    private static IEnumerable<XPathNavigator> SpreadsheetCells(XmlQueryRuntime runtime) {
        XPathNavigator source = runtime.ExternalContext.GetDataSource("content.xml", StylesXslUri);
        if (source == null) {
            yield break;
        }
        ElementContentIterator roots = new ElementContentIterator();
        roots.Create(source, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (roots.MoveNext()) {
            ElementContentIterator bodies = new ElementContentIterator();
            bodies.Create(roots.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                ElementContentIterator spreadsheets = new ElementContentIterator();
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    DescendantIterator cells = new DescendantIterator();
                    cells.Create(spreadsheets.Current, runtime.GetNameFilter(19), false);
                    while (cells.MoveNext()) {
                        // The descendant iterator moves its Current as it goes, so each cell is
                        // cloned. Callers keep the cells and compare them with IsSamePosition
                        // after the walk has moved on.
                        yield return cells.Current.Clone();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The properties element that gives a table-cell style its own font (kind 0: style:text-properties), fill
    /// (1: style:table-cell-properties with a background colour) or border (2: … with a border line); null if none.
    /// </summary>
    private static XPathNavigator StyleItem(XmlQueryRuntime runtime, XPathNavigator style, int kind) {
        // kind picks the element searched for: the text-properties element for 0, the
        // table-cell-properties element for 1 and 2. Kind 0 returns the first such element as it
        // stands, even if it has no attributes.
        ElementContentIterator properties = new ElementContentIterator();
        properties.Create(style, runtime.GetAtomizedName(kind == 0 ? 130 : 199), runtime.GetAtomizedName(6));
        while (properties.MoveNext()) {
            XPathNavigator current = properties.Current;
            if (kind == 0) {
                return current;
            }
            if (kind == 1) {
                string color = GetAttributeValue(runtime, current, 200, 116);
                // A missing, empty or "transparent" background gives no fill, and the next
                // properties element is tried.
                if (color != null && !string.Equals(color, "") && !string.Equals(color, "transparent")) {
                    return current;
                }
            }
            else if (IsLineSet(GetAttributeValue(runtime, current, 113, 6)) || IsLineSet(GetAttributeValue(runtime, current, 114, 6))
                    || IsLineSet(GetAttributeValue(runtime, current, 115, 116)) || IsLineSet(GetAttributeValue(runtime, current, 117, 116))
                    || IsLineSet(GetAttributeValue(runtime, current, 118, 116)) || IsLineSet(GetAttributeValue(runtime, current, 119, 116))
                    || IsLineSet(GetAttributeValue(runtime, current, 120, 116))) {
                // A border counts when IsLineSet accepts any of the seven border attributes tested
                // above. Otherwise a later properties element is tried, and null is returned when
                // none qualifies.
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// fontId (kind 0), fillId (1) or borderId (2) of a table-cell style: the place of its own item in the list that
    /// WriteStyleSheet writes (after the default font, the two fills, the empty border), else its parent style's, else 0.
    /// </summary>
    private static string StyleItemIndex(XmlQueryRuntime runtime, XPathNavigator style, int kind) {
        // When the style has no item of its own, the parent named by its parent-style attribute in
        // styles.xml is asked instead, skipping a match on the style itself. No parent, or no
        // matching style, gives "0".
        if (StyleItem(runtime, style, kind) == null) {
            string parentName = GetAttributeValue(runtime, style, 335, 6);
            if (parentName != null) {
                foreach (XPathNavigator parent in SelectNamedStyles(runtime, "styles.xml", 156, 158, parentName)) {
                    if (!parent.IsSamePosition(style)) {
                        return StyleItemIndex(runtime, parent, kind);
                    }
                }
            }
            return "0";
        }
        // Fonts and borders start at 1, after font 0 and border 0. Fills start at 2, after none
        // and gray125. Each earlier style in FamilyStyles that has its own item adds one. Example:
        // for fills, with styles A (fill), B (none) and C (fill), C gets fillId "3".
        int index = kind == 1 ? 2 : 1;
        foreach (XPathNavigator other in FamilyStyles(runtime, "table-cell")) {
            if (other.IsSamePosition(style)) {
                break;
            }
            if (StyleItem(runtime, other, kind) != null) {
                index++;
            }
        }
        return XsltConvert.ToString((double) index);
    }

    /// <summary>The text that a writer leaves in a result tree fragment, "0" when it writes none.</summary>
    private static string StyleNumber(XPathNavigator fragment) {
        // A writer that writes nothing leaves an empty fragment, which would otherwise produce an
        // empty attribute.
        return string.Equals(fragment.Value, "") ? "0" : fragment.Value;
    }

    /// <summary>
    /// One xf of cellStyleXfs/cellXfs for a table-cell style: numFmtId through WriteCellStyleNumFmtId (p1…p9 are WriteCellStyleNumFmtId's nine data-style
    /// counts, p10 its FileName), fontId/fillId/borderId of the style, xfId through WriteParentStyleXfId, the apply flags and the alignment.
    /// </summary>
    private static void WriteTableCellStyleXf(XmlQueryRuntime runtime, XPathNavigator style, double position, IList<XPathItem> p1, IList<XPathItem> p2, IList<XPathItem> p3, IList<XPathItem> p4, IList<XPathItem> p5, IList<XPathItem> p6, IList<XPathItem> p7, IList<XPathItem> p8, IList<XPathItem> p9, IList<XPathItem> p10, IList<XPathItem> p11, IList<XPathItem> p12, IList<XPathItem> p13, IList<XPathItem> p14, IList<XPathItem> p15, IList<XPathItem> p16, IList<XPathItem> p17, IList<XPathItem> p18) {
        // p10 becomes the file name and p1 to p9 the nine counts. The trailing parameters are not
        // passed on, and no own xfId is given, so the parent's xfId is used.
        WriteStyleXf(runtime, style, p10, p1, p2, p3, p4, p5, p6, p7, p8, p9, false);
    }

    /// <summary>
    /// Works out every id first and only then writes the xf, because the attribute values must all
    /// be known before the element is opened. A null style gives an xf of zeros, with wrapText only
    /// when wrapText is set.
    /// </summary>
    private static void WriteStyleXf(XmlQueryRuntime runtime, XPathNavigator style, IList<XPathItem> fileName, IList<XPathItem> p1, IList<XPathItem> p2, IList<XPathItem> p3, IList<XPathItem> p4, IList<XPathItem> p5, IList<XPathItem> p6, IList<XPathItem> p7, IList<XPathItem> p8, IList<XPathItem> p9, bool wrapText, string ownXfId = null) {
        XmlQueryOutput output = runtime.Output;
        // These zeros are what a null style keeps: the plain entry, apart from wrapping.
        string numFmtId = "0", fontId = "0", fillId = "0", borderId = "0", xfId = "0";
        string horizontal = null, vertical = null, wrap = wrapText ? "1" : null;
        if (style != null) {
            // WriteCellStyleNumFmtId and WriteParentStyleXfId write their answers as text. Each
            // answer is captured in a fragment and read back, and EndRtfConstruction gives back
            // the output that the xf below is written to.
            runtime.StartRtfConstruction(StylesXslUri, out output);
            WriteCellStyleNumFmtId(runtime, style, fileName, p1, p2, p3, p4, p5, p6, p7, p8, p9);
            numFmtId = StyleNumber(runtime.EndRtfConstruction(out output));
            runtime.StartRtfConstruction(StylesXslUri, out output);
            WriteParentStyleXfId(runtime, style);
            xfId = StyleNumber(runtime.EndRtfConstruction(out output));
            // An ownXfId given by the caller replaces the parent-derived xfId, which is still
            // computed.
            xfId = ownXfId ?? xfId;
            fontId = StyleItemIndex(runtime, style, 0);
            fillId = StyleItemIndex(runtime, style, 1);
            borderId = StyleItemIndex(runtime, style, 2);
            ElementContentIterator paragraphs = new ElementContentIterator();
            paragraphs.Create(style, runtime.GetAtomizedName(201), runtime.GetAtomizedName(6));
            // Every paragraph-properties child is read, and a later recognised value overrides an
            // earlier one; unrecognised values leave horizontal unchanged. "start" and "left" both
            // give left, "end" and "right" give right.
            while (paragraphs.MoveNext()) {
                string align = GetAttributeValue(runtime, paragraphs.Current, 202, 116);
                if (string.Equals(align, "start") || string.Equals(align, "left")) {
                    horizontal = "left";
                }
                else if (string.Equals(align, "end") || string.Equals(align, "right")) {
                    horizontal = "right";
                }
                else if (string.Equals(align, "center") || string.Equals(align, "justify")) {
                    horizontal = align;
                }
            }
            ElementContentIterator cells = new ElementContentIterator();
            cells.Create(style, runtime.GetAtomizedName(199), runtime.GetAtomizedName(6));
            while (cells.MoveNext()) {
                string align = GetAttributeValue(runtime, cells.Current, 203, 6);
                // "middle" becomes "center". Any other value leaves vertical unset.
                if (string.Equals(align, "top") || string.Equals(align, "bottom")) {
                    vertical = align;
                }
                else if (string.Equals(align, "middle")) {
                    vertical = "center";
                }
                // The style can only switch wrapping on here, never off. A multiline cell's
                // wrapText stays on whatever the style says.
                if (string.Equals(GetAttributeValue(runtime, cells.Current, 204, 116), "wrap")) {
                    wrap = "1";
                }
            }
        }
        output.WriteStartElement("", "xf", StyleSheetNs);
        output.WriteStartAttributeUnchecked("numFmtId");
        output.WriteStringUnchecked(numFmtId);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("fontId");
        output.WriteStringUnchecked(fontId);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("fillId");
        output.WriteStringUnchecked(fillId);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("borderId");
        output.WriteStringUnchecked(borderId);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("xfId");
        output.WriteStringUnchecked(xfId);
        output.WriteEndAttributeUnchecked();
        // An apply flag is written only for a nonzero id. Example: fontId "0" and fillId "3" give
        // applyFill="1" and no applyFont.
        string[] flags = { "applyNumberFormat", numFmtId, "applyFont", fontId, "applyFill", fillId, "applyBorder", borderId };
        for (int i = 0; i < flags.Length; i += 2) {
            if (!string.Equals(flags[i + 1], "0")) {
                output.WriteStartAttributeUnchecked(flags[i]);
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
            }
        }
        // The alignment element is written only when at least one of the three values is set, and
        // each attribute only when its own value is set.
        if (horizontal != null || vertical != null || wrap != null) {
            output.WriteStartAttributeUnchecked("applyAlignment");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartElement("", "alignment", StyleSheetNs);
            string[] alignment = { "horizontal", horizontal, "vertical", vertical, "wrapText", wrap };
            for (int i = 0; i < alignment.Length; i += 2) {
                if (alignment[i + 1] != null) {
                    output.WriteStartAttributeUnchecked(alignment[i]);
                    output.WriteStringUnchecked(alignment[i + 1]);
                    output.WriteEndAttributeUnchecked();
                }
            }
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// table:table-cell in the ApplyMultilineCellXfTemplates/ApplyMultilineCellXfTemplatesWithoutParameters mode: a cell of more than one text:p gets its own cellXfs entry, its style's xf
    /// with wrapped text (WriteWorksheets counts these cells as multilines). p1…p9: WriteCellStyleNumFmtId's nine data-style counts.
    /// </summary>
    private static void WriteMultilineCellXf(XmlQueryRuntime runtime, XPathNavigator current, IList<XPathItem> p1, IList<XPathItem> p2, IList<XPathItem> p3, IList<XPathItem> p4, IList<XPathItem> p5, IList<XPathItem> p6, IList<XPathItem> p7, IList<XPathItem> p8, IList<XPathItem> p9, string p10, string p11, IList<XPathItem> p12, IList<XPathItem> p13, IList<XPathItem> p14, IList<XPathItem> p15, IList<XPathItem> p16) {
        // Cells with fewer than two paragraphs write nothing, so the number of entries equals the
        // number of multiline cells that CellStyleIndex counts.
        if (ParagraphCount(runtime, current) < 2) {
            return;
        }
        XPathNavigator cellStyle = null;
        string styleName = CellStyleName(runtime, current, CellColumn(runtime, current));
        string document = "content";
        // The automatic style of content.xml is looked for first, and styles.xml only when none
        // was found. document records which one matched and is passed to WriteCellStyleNumFmtId as
        // the file-name parameter.
        if (styleName != null) {
            foreach (XPathNavigator style in SelectNamedStyles(runtime, "content.xml", 47, 25, styleName)) {
                cellStyle = style;
                break;
            }
            foreach (XPathNavigator style in SelectNamedStyles(runtime, "styles.xml", 156, 158, styleName)) {
                if (cellStyle == null) {
                    cellStyle = style;
                    document = "styles";
                }
                break;
            }
        }
        XmlQueryNodeSequence fileName = XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(document, StylesXslUri));
        // A cell whose style name matches no style, or that has no name, gets a plain xf with
        // wrapText="1".
        WriteStyleXf(runtime, cellStyle, fileName, p1, p2, p3, p4, p5, p6, p7, p8, p9, true);
    }

    /// <summary>A named table-cell style in the ApplyCellStylesEntryTemplates mode: its cellStyles entry; position is its cellStyleXfs index.</summary>
    private static void WriteCellStyle(XmlQueryRuntime runtime, XPathNavigator style, double position) {
        XmlQueryOutput output = runtime.Output;
        // A style without a name gets "", so it can never be taken for "Default".
        string name = GetAttributeValue(runtime, style, 12, 6) ?? "";
        output.WriteStartElement("", "cellStyle", StyleSheetNs);
        output.WriteStartAttributeUnchecked("name");
        // The name shown is taken from another style attribute when present, else from the style
        // name itself.
        output.WriteStringUnchecked(GetAttributeValue(runtime, style, 205, 6) ?? name);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("xfId");
        output.WriteStringUnchecked(XsltConvert.ToString(position));
        output.WriteEndAttributeUnchecked();
        // Only the style named "Default" is marked as built-in style 0.
        if (string.Equals(name, "Default")) {
            output.WriteStartAttributeUnchecked("builtinId");
            output.WriteStringUnchecked("0");
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// &lt;font&gt; of one style:text-properties (fonts mode): bold, italic, strike, underline, size, colour, name. A
    /// hyperlink font ($hyperlink = 'true', from WriteCellHyperlinkFonts) is underlined and takes the hyperlink theme colour unless it has one.
    /// </summary>
    private static void WriteTextPropertiesFont(XmlQueryRuntime runtime, XPathNavigator textProperties, IList<XPathItem> hyperlink) {
        XmlQueryOutput output = runtime.Output;
        // style is the parent of the properties element, so InheritedTextProperty can climb from
        // it through the parent styles to the default style.
        XPathNavigator style = textProperties.Clone();
        style.MoveToParent();
        bool isHyperlink = string.Equals(XsltConvert.ToString(hyperlink), "true");
        output.WriteStartElement("", "font", StyleSheetNs);
        output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        if (string.Equals(InheritedTextProperty(runtime, style, 191, 116, 0), "bold")) {
            WriteFontValue(output, "b", null, null);
        }
        string fontStyle = InheritedTextProperty(runtime, style, 192, 116, 0);
        if (string.Equals(fontStyle, "italic") || string.Equals(fontStyle, "oblique")) {
            WriteFontValue(output, "i", null, null);
        }
        string lineThrough = InheritedTextProperty(runtime, style, 196, 6, 0);
        if (lineThrough != null && !string.Equals(lineThrough, "none")) {
            WriteFontValue(output, "strike", null, null);
        }
        string underline = InheritedTextProperty(runtime, style, 195, 6, 0);
        if (underline != null && !string.Equals(underline, "none")) {
            // An underline type of "double" gives double; any other type gives single. A hyperlink
            // font with no underline of its own still gets a single underline.
            WriteFontValue(output, "u", "val", string.Equals(InheritedTextProperty(runtime, style, 206, 6, 0), "double") ? "double" : "single");
        }
        else if (isHyperlink) {
            WriteFontValue(output, "u", "val", "single");
        }
        string size = InheritedTextProperty(runtime, style, 194, 116, 0);
        // A size such as "12pt" is written as "12". A value without "pt" writes no sz.
        if (size != null && XsltFunctions.Contains(size, "pt")) {
            WriteFontValue(output, "sz", "val", XsltFunctions.SubstringBefore(size, "pt"));
        }
        string color = InheritedTextProperty(runtime, style, 190, 116, 0);
        // "#1a2b3c" is written as "FF1A2B3C". A colour without "#" writes no colour, unless the
        // font is a hyperlink, which then takes theme colour 10.
        if (color != null && XsltFunctions.StartsWith(color, "#")) {
            WriteFontValue(output, "color", "rgb", "FF" + XsltFunctions.Translate(XsltFunctions.SubstringAfter(color, "#"), "abcdef", "ABCDEF"));
        }
        else if (isHyperlink) {
            WriteFontValue(output, "color", "theme", "10");
        }
        string fontName = InheritedTextProperty(runtime, style, 197, 6, 0);
        if (fontName != null) {
            string family = null;
            // The font name is looked up through FontKey, and the family attribute of the first
            // declaration found is used with single quotes removed, so "'My Font'" becomes "My
            // Font". With no declaration, the name itself is written.
            foreach (XPathNavigator face in FontKey(runtime, textProperties, fontName)) {
                family = GetAttributeValue(runtime, face, 198, 68);
                break;
            }
            WriteFontValue(output, "name", "val", family != null ? XsltFunctions.Translate(family, "'", "") : fontName);
        }
        output.WriteEndElement();
    }

    /// <summary>The style:default-style (family table-cell) text properties of styles.xml, or null.</summary>
    private static XPathNavigator DefaultTextProperties(XmlQueryRuntime runtime) {
        XPathNavigator source = runtime.ExternalContext.GetDataSource("styles.xml", StylesXslUri);
        if (source == null) {
            return null;
        }
        ElementContentIterator roots = new ElementContentIterator();
        roots.Create(source, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
        while (roots.MoveNext()) {
            ElementContentIterator containers = new ElementContentIterator();
            containers.Create(roots.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
            while (containers.MoveNext()) {
                ElementContentIterator defaults = new ElementContentIterator();
                defaults.Create(containers.Current, runtime.GetAtomizedName(207), runtime.GetAtomizedName(6));
                while (defaults.MoveNext()) {
                    if (string.Equals(GetAttributeValue(runtime, defaults.Current, 17, 6), "table-cell")) {
                        ElementContentIterator properties = new ElementContentIterator();
                        properties.Create(defaults.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
                        if (properties.MoveNext()) {
                            // Only the first default style of the table-cell family that has text
                            // properties counts. It is cloned so that callers can move the
                            // navigator freely.
                            return properties.Current.Clone();
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>A text property of a style, else of its parent styles (styles.xml), else of the default style.</summary>
    private static string InheritedTextProperty(XmlQueryRuntime runtime, XPathNavigator style, int localName, int namespaceName, int depth) {
        // depth caps the climb at 16 levels, ending a parent chain that loops. Only the first
        // text-properties element of each style is read.
        if (style != null && depth < 16) {
            ElementContentIterator properties = new ElementContentIterator();
            properties.Create(style, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
            if (properties.MoveNext()) {
                string value = GetAttributeValue(runtime, properties.Current, localName, namespaceName);
                if (value != null) {
                    return value;
                }
            }
            // When a parent is found, its answer is returned as it is, even if that answer came
            // from the defaults.
            string parentName = GetAttributeValue(runtime, style, 335, 6);
            if (parentName != null) {
                foreach (XPathNavigator parent in SelectNamedStyles(runtime, "styles.xml", 156, 158, parentName)) {
                    return InheritedTextProperty(runtime, parent.Clone(), localName, namespaceName, depth + 1);
                }
            }
        }
        // Reached when the chain ends, when the parent name matches no styles.xml style, or at the
        // depth cap. The default style's value may itself be null.
        XPathNavigator defaults = DefaultTextProperties(runtime);
        return defaults == null ? null : GetAttributeValue(runtime, defaults, localName, namespaceName);
    }

    /// <summary>
    /// Writes an empty element with at most one attribute. It is also used for the dxf fill's
    /// bgColor.
    /// </summary>
    private static void WriteFontValue(XmlQueryOutput output, string name, string attribute, string value) {
        output.WriteStartElement("", name, StyleSheetNs);
        if (attribute != null) {
            output.WriteStartAttributeUnchecked(attribute);
            output.WriteStringUnchecked(value);
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
    }

    /// <summary>&lt;font&gt; of a text-family style's text properties: the same as WriteTextPropertiesFont.</summary>
    private static void WriteTextStyleFont(XmlQueryRuntime runtime, XPathNavigator textProperties, string hyperlink) {
        // The hyperlink string is wrapped as a one-item atomic sequence, the form
        // WriteTextPropertiesFont compares with "true".
        WriteTextPropertiesFont(runtime, textProperties, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(hyperlink, 1, runtime)));
    }

    // ---------------------------------------------------------------- conditional formats

    /// <summary>
    /// key('styleMap', '') of content.xml: every style:map in document order (dxfs follows it, a cfRule's dxfId is a
    /// place in it); empty unless WriteWorksheets's CheckIfConditional holds, an automatic style having a style:map with a condition.
    /// </summary>
    private static IList<XPathNavigator> ConditionalMaps(XmlQueryRuntime runtime) {
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", StylesXslUri);
        // With no content.xml, there are no maps and therefore no dxfs.
        IList<XPathNavigator> maps = content == null ? new XPathNavigator[0] : StyleMapKey(runtime, content, "");
        foreach (XPathNavigator map in maps) {
            XPathNavigator style = map.Clone();
            // One map with a non-empty condition, whose parent style sits directly in
            // content.xml's automatic-styles container, is enough to return every keyed map,
            // including maps that fail the test.
            if (!string.Equals(GetAttributeValue(runtime, map, 87, 6) ?? "", "") && style.MoveToParent() && runtime.IsQNameEqual(style, 16, 6) && style.MoveToParent() && runtime.IsQNameEqual(style, 25, 1)) {
                return maps;
            }
        }
        // Otherwise the list is empty, so WriteDifferentialFormats writes no dxfs at all.
        return new XPathNavigator[0];
    }

    /// <summary>
    /// dxfs: one dxf per style:map of ConditionalMaps, with the bold, italic, underline and colour of the font, the
    /// background colour and the border (WriteBorder) of the office:styles style that its style:apply-style-name names.
    /// </summary>
    private static void WriteDifferentialFormats(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        IList<XPathNavigator> maps = ConditionalMaps(runtime);
        if (maps.Count == 0) {
            return;
        }
        output.WriteStartElement("", "dxfs", StyleSheetNs);
        // Every map gets a dxf, even when its apply-style name matches no style and the dxf stays
        // empty. This keeps the nth dxf aligned with the nth map, which is what cfRule dxfIds rely
        // on.
        foreach (XPathNavigator map in maps) {
            output.WriteStartElement("", "dxf", StyleSheetNs);
            // Only the first style with that name is used.
            foreach (XPathNavigator style in SelectNamedStyles(runtime, "styles.xml", 156, 158, GetAttributeValue(runtime, map, 5, 6))) {
                XPathNavigator properties = StyleItem(runtime, style, 0);
                if (properties != null) {
                    // Only bold, italic, underline and colour are carried over, read from the
                    // style's own properties without inheritance.
                    output.WriteStartElement("", "font", StyleSheetNs);
                    if (string.Equals(GetAttributeValue(runtime, properties, 191, 116), "bold")) {
                        WriteFontValue(output, "b", null, null);
                    }
                    string fontStyle = GetAttributeValue(runtime, properties, 192, 116);
                    if (string.Equals(fontStyle, "italic") || string.Equals(fontStyle, "oblique")) {
                        WriteFontValue(output, "i", null, null);
                    }
                    string underline = GetAttributeValue(runtime, properties, 195, 6);
                    if (underline != null && !string.Equals(underline, "none")) {
                        WriteFontValue(output, "u", "val", string.Equals(GetAttributeValue(runtime, properties, 206, 6), "double") ? "double" : "single");
                    }
                    string color = GetAttributeValue(runtime, properties, 190, 116);
                    if (color != null && XsltFunctions.StartsWith(color, "#")) {
                        WriteFontValue(output, "color", "rgb", "FF" + XsltFunctions.Translate(XsltFunctions.SubstringAfter(color, "#"), "abcdef", "ABCDEF"));
                    }
                    output.WriteEndElement();
                }
                // A dxf's solid fill takes its colour from bgColor (WritePatternFill's fgColor would show black).
                properties = StyleItem(runtime, style, 1);
                if (properties != null) {
                    output.WriteStartElement("", "fill", StyleSheetNs);
                    output.WriteStartElement("", "patternFill", StyleSheetNs);
                    output.WriteStartAttributeUnchecked("patternType");
                    output.WriteStringUnchecked("solid");
                    output.WriteEndAttributeUnchecked();
                    WriteFontValue(output, "bgColor", "rgb", "FF" + XsltFunctions.Translate(XsltFunctions.SubstringAfter(GetAttributeValue(runtime, properties, 200, 116), "#"), "abcdef", "ABCDEF"));
                    output.WriteEndElement();
                    output.WriteEndElement();
                }
                properties = StyleItem(runtime, style, 2);
                if (properties != null) {
                    WriteBorder(runtime, properties);
                }
                break;
            }
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// conditionalFormatting of a worksheet when CheckIfConditional is "true": per automatic table-cell style with
    /// style:map children that cells of the table use (CellStyleName), sqref = those cells, and a cellIs cfRule per map
    /// that compares cell-content() (dxfId its place in key('styleMap', ''), priority one more); other conditions are
    /// left out.
    /// </summary>
    private static void WriteConditionalFormatting(XmlQueryRuntime runtime, XPathNavigator table, IList<XPathItem> CheckIfConditional) {
        XmlQueryOutput output = runtime.Output;
        if (!string.Equals(XsltConvert.ToString(CheckIfConditional), "true")) {
            return;
        }
        // Key lookups cover the whole document of table, so keyed lists the same maps, in the same
        // order, as ConditionalMaps does for the dxfs.
        IList<XPathNavigator> keyed = StyleMapKey(runtime, table, "");
        // signs and operators are parallel arrays. The two-character signs come before "<" and
        // ">", so that "<=" is not read as "<".
        string[] signs = { "<=", ">=", "!=", "<", ">", "=", "-is-between(", "-is-not-between(" };
        string[] operators = { "lessThanOrEqual", "greaterThanOrEqual", "notEqual", "lessThan", "greaterThan", "equal", "between", "notBetween" };
        foreach (XPathNavigator style in SelectFamilyStyles(runtime, "content.xml", 47, 25, "table-cell")) {
            ElementContentIterator maps = default(ElementContentIterator);
            maps.Create(style, runtime.GetAtomizedName(46), runtime.GetAtomizedName(6));
            // Styles without maps are skipped. MoveNext leaves maps on the first map, which the
            // do-while below reads before it advances.
            if (!maps.MoveNext()) {
                continue;
            }
            string name = GetAttributeValue(runtime, style, 12, 6);
            DescendantIterator cells = default(DescendantIterator);
            cells.Create(table, runtime.GetNameFilter(19), false);
            List<double[]> ranges = new List<double[]>();
            while (cells.MoveNext()) {
                // Each range is stored as [first column, last column, first row, last row].
                // Repeated columns widen it and a repeated row lengthens it. Example: a cell in
                // column 2 repeated 3 times, in a row at 5 repeated twice, gives [2, 4, 5, 6].
                XPathNavigator row = cells.Current.Clone();
                double column = CellColumnNumber(runtime, cells.Current);
                // Cells that resolve to another style name are skipped, and so are cells with no
                // parent.
                if (!string.Equals(CellStyleName(runtime, cells.Current, column), name) || !row.MoveToParent()) {
                    continue;
                }
                double lastColumn = column + XsltConvert.ToDouble(GetAttributeValue(runtime, cells.Current, 79, 10) ?? "1") - 1;
                double firstRow = CellRowNumber(runtime, cells.Current);
                double lastRow = firstRow + RowRepeatCount(runtime, row) - 1;
                // The cells right below a range of the same columns join it: B2, B3 and B4 give B2:B4.
                double[] above = ranges.Find(range => range[0] == column && range[1] == lastColumn && range[3] + 1 == firstRow);
                // Cells side by side do not join: B2 and C2 stay "B2 C2", because only a range
                // directly above with the same columns is extended.
                if (above != null) {
                    above[3] = lastRow;
                } else {
                    ranges.Add(new double[] { column, lastColumn, firstRow, lastRow });
                }
            }
            // sqref is built as text in a fragment: ranges separated by single spaces, a one-cell
            // range as "B2", others as "B2:B4". ColumnLettersFromIndex takes a 0-based column,
            // hence the minus one.
            runtime.StartRtfConstruction(WorksheetsStylesheetUri, out output);
            foreach (double[] range in ranges) {
                output.WriteString(range == ranges[0] ? "" : " ");
                ColumnLettersFromIndex(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(range[0] - 1, 2, runtime)));
                output.WriteString(XsltConvert.ToString(range[2]));
                if (range[1] != range[0] || range[3] != range[2]) {
                    output.WriteString(":");
                    ColumnLettersFromIndex(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.DoubleToAtomicValue(range[1] - 1, 2, runtime)));
                    output.WriteString(XsltConvert.ToString(range[3]));
                }
            }
            string sqref = runtime.EndRtfConstruction(out output).Value;
            // A style used by no cell of this table writes nothing.
            if (sqref.Length == 0) {
                continue;
            }
            // conditionalFormatting is opened on the first recognised condition only, so a style
            // whose conditions are all unrecognised writes no element.
            bool started = false;
            do {
                string condition = GetAttributeValue(runtime, maps.Current, 87, 6) ?? "";
                // "cell-content()" is tested before its prefix "cell-content". XPath substring is
                // 1-based, so 15 starts right after the 14 characters of "cell-content()".
                // Example: "cell-content()<=5" gives rest "<=5", and
                // "cell-content-is-between(1,10)" gives "-is-between(1,10)". Other conditions give
                // "" and match no sign.
                string rest = XsltFunctions.StartsWith(condition, "cell-content()") ? XsltFunctions.Substring(condition, 15) : XsltFunctions.StartsWith(condition, "cell-content") ? XsltFunctions.Substring(condition, 13) : "";
                int form = 0;
                while (form < signs.Length && !XsltFunctions.StartsWith(rest, signs[form])) {
                    form++;
                }
                if (form == signs.Length) {
                    // Inside a do-while, continue jumps to the MoveNext test, so only this map is
                    // skipped.
                    continue;
                }
                // value is the text after the sign: "<=5" gives "5", and "-is-between(1,10)" gives
                // "1,10)".
                string value = XsltFunctions.Substring(rest, signs[form].Length + 1);
                int dxfId = 0;
                // dxfId is the map's place in keyed, which is also the order of the dxfs
                // WriteDifferentialFormats writes.
                while (!keyed[dxfId].IsSamePosition(maps.Current)) {
                    dxfId++;
                }
                if (!started) {
                    output.WriteStartElement("", "conditionalFormatting", StyleSheetNs);
                    output.WriteStartAttributeUnchecked("sqref");
                    output.WriteStringUnchecked(sqref);
                    output.WriteEndAttributeUnchecked();
                    started = true;
                }
                output.WriteStartElement("", "cfRule", StyleSheetNs);
                output.WriteStartAttributeUnchecked("type");
                output.WriteStringUnchecked("cellIs");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("dxfId");
                output.WriteStringUnchecked(XsltConvert.ToString((double) dxfId));
                output.WriteEndAttributeUnchecked();
                // priority is dxfId + 1, so priorities are 1-based and each map's rule gets its
                // own priority.
                output.WriteStartAttributeUnchecked("priority");
                output.WriteStringUnchecked(XsltConvert.ToString((double) dxfId + 1));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("operator");
                output.WriteStringUnchecked(operators[form]);
                output.WriteEndAttributeUnchecked();
                // The first six forms take one formula. The between forms take two: "1,10)" gives
                // "1" and "10".
                foreach (string formula in form < 6 ? new string[] { value } : new string[] { XsltFunctions.SubstringBefore(value, ","), XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(value, ","), ")") }) {
                    output.WriteStartElement("", "formula", StyleSheetNs);
                    output.WriteString(formula);
                    output.WriteEndElement();
                }
                output.WriteEndElement();
            } while (maps.MoveNext());
            // The conditionalFormatting element is closed only if it was opened, so the element
            // nesting stays balanced.
            if (started) {
                output.WriteEndElement();
            }
        }
    }

    // ---------------------------------------------------------------- number formats

    /// <summary>
    /// Writes the numFmtId of the data style named $dataStyleName: 164 + the styles of the types before it
    /// (number, percentage, currency, date, time; content.xml's, then styles.xml's: the nine counts) + its place
    /// among its type's styles in its document. Codes that Excel has built in keep their ids; a text style is "@" (49);
    /// a name that names no data style gives General (0).
    /// </summary>
    private static void WriteDataStyleNumFmtId(XmlQueryRuntime runtime, XPathNavigator style, XPathNavigator dataStyleName, IList<XPathItem> numStyleCount, IList<XPathItem> styleNumStyleCount, IList<XPathItem> percentStyleCount, IList<XPathItem> stylePercentStyleCount, IList<XPathItem> currencyStyleCount, IList<XPathItem> styleCurrencyStyleCount, IList<XPathItem> dateStyleCount, IList<XPathItem> styleDateStyleCount, IList<XPathItem> timeStyleCount) {
        XmlQueryOutput output = runtime.Output;
        string name = dataStyleName.Value;
        IList<XPathItem>[] counts = { numStyleCount, styleNumStyleCount, percentStyleCount, stylePercentStyleCount, currencyStyleCount, styleCurrencyStyleCount, dateStyleCount, styleDateStyleCount, timeStyleCount };
        int[] typeNames = { 27, 36, 37, 38, 39 };
        // Walks the same ten groups as WriteStyleSheet, adding the count passed in for each group
        // passed. Example: with two content.xml number styles and one in styles.xml, the second
        // content.xml percentage style (i = 2, offset 3, index 1) gets "168".
        double offset = 0;
        for (int i = 0; i < 10; i++) {
            int index = 0;
            foreach (XPathNavigator dataStyle in DataStyles(runtime, i % 2 == 0 ? "content.xml" : "styles.xml", typeNames[i / 2])) {
                if (string.Equals(GetAttributeValue(runtime, dataStyle, 12, 6), name)) {
                    string builtIn = null;
                    // For the first six groups (number, percentage and currency), the format code
                    // is built and matched against the built-in codes, so "0%" gives "9" instead.
                    // Date and time styles always get their 164-based id.
                    if (i < 6) {
                        runtime.StartRtfConstruction(NumFmtXslUri, out output);
                        WriteDataStyleFormatCode(runtime, dataStyle, XmlQueryNodeSequence.CreateOrReuse(null, CurrencyToken(runtime, dataStyle)));
                        builtIn = BuiltInNumFmtId(runtime.EndRtfConstruction(out output).Value);
                    }
                    // The id is written as text, which the caller captures.
                    output.WriteString(builtIn ?? XsltConvert.ToString(164 + offset + index));
                    return;
                }
                index++;
            }
            if (i < 9) {
                offset += XsltConvert.ToDouble(counts[i]);
            }
        }
        // A text style, in either document, is written as 49, the "@" format.
        foreach (string document in new string[] { "content.xml", "styles.xml" }) {
            foreach (XPathNavigator dataStyle in DataStyles(runtime, document, 35)) {
                if (string.Equals(GetAttributeValue(runtime, dataStyle, 12, 6), name)) {
                    output.WriteString("49");
                    return;
                }
            }
        }
        // A name that matches no data style gives General.
        output.WriteString("0");
    }

    private static string BuiltInNumFmtId(string formatCode) {
        // Pairs of format code and built-in id. Only an exact match counts; otherwise null, and
        // the caller uses its own 164-based id.
        string[] builtIn = { "0", "1", "0.00", "2", "#,##0", "3", "#,##0.00", "4", "0%", "9", "0.00%", "10", "0.00E+00", "11", "@", "49" };
        for (int i = 0; i < builtIn.Length; i += 2) {
            if (string.Equals(formatCode, builtIn[i])) {
                return builtIn[i + 1];
            }
        }
        return null;
    }

    /// <summary>The currency token of a data style (WriteCurrencyToken over its first number:currency-symbol), as WriteChartPercentageCurrencyStyleFormat builds it.</summary>
    private static XPathNavigator CurrencyToken(XmlQueryRuntime runtime, XPathNavigator style) {
        XmlQueryOutput output = runtime.Output;
        // All the writes of WriteCurrencyToken land in this fragment, which is returned as the
        // token.
        runtime.StartRtfConstruction(NumFmtXslUri, out output);
        ElementContentIterator symbols = new ElementContentIterator();
        symbols.Create(style, runtime.GetAtomizedName(315), runtime.GetAtomizedName(28));
        XPathNavigator symbol = runtime.TextRtfConstruction(symbols.MoveNext() ? symbols.Current.Value : "", NumFmtXslUri);
        // The country and language attributes of every symbol are gathered. WriteCurrencyToken
        // reads each list as a string, which is the first attribute's value.
        XmlQueryNodeSequence country = XmlQueryNodeSequence.CreateOrReuse(null);
        XmlQueryNodeSequence language = XmlQueryNodeSequence.CreateOrReuse(null);
        symbols.Create(style, runtime.GetAtomizedName(315), runtime.GetAtomizedName(28));
        while (symbols.MoveNext()) {
            XPathNavigator attribute = symbols.Current.Clone();
            if (attribute.MoveToAttribute(runtime.GetAtomizedName(316), runtime.GetAtomizedName(28))) {
                country.AddClone(attribute);
            }
            attribute = symbols.Current.Clone();
            if (attribute.MoveToAttribute(runtime.GetAtomizedName(317), runtime.GetAtomizedName(28))) {
                language.AddClone(attribute);
            }
        }
        WriteCurrencyToken(runtime, style, symbol, country, language);
        return runtime.EndRtfConstruction(out output);
    }

    /// <summary>
    /// Currency token for a format code: [$symbol-LCID] with the locale id of the symbol's language and country,
    /// [$symbol] when the locale is not given or not known.
    /// </summary>
    private static void WriteCurrencyToken(XmlQueryRuntime runtime, XPathNavigator style, XPathNavigator symbol, IList<XPathItem> country, IList<XPathItem> language) {
        XmlQueryOutput output = runtime.Output;
        // A style without a currency symbol produces no token.
        if (string.Equals(symbol.Value, "")) {
            return;
        }
        // Example: language "de" and country "DE" give "de-DE", which the table maps to "[$€-407]"
        // for symbol "€". Missing attributes give something like "de-", which matches no entry and
        // falls back to "[$€]".
        string locale = XsltConvert.ToString(language) + "-" + XsltConvert.ToString(country);
        string[] localeIds = {
            "en-US", "409", "en-GB", "809", "en-AU", "C09", "en-CA", "1009", "en-IN", "4009", "de-DE", "407", "de-AT", "C07",
            "de-CH", "807", "fr-FR", "40C", "fr-CH", "100C", "fr-CA", "C0C", "fr-BE", "80C", "it-IT", "410", "es-ES", "C0A",
            "es-MX", "80A", "pt-PT", "816", "pt-BR", "416", "nl-NL", "413", "nl-BE", "813", "da-DK", "406", "sv-SE", "41D",
            "nb-NO", "414", "fi-FI", "40B", "pl-PL", "415", "cs-CZ", "405", "hu-HU", "40E", "ru-RU", "419", "tr-TR", "41F",
            "ja-JP", "411", "zh-CN", "804", "zh-TW", "404", "ko-KR", "412" };
        for (int i = 0; i < localeIds.Length; i += 2) {
            if (string.Equals(locale, localeIds[i])) {
                output.WriteString("[$" + symbol.Value + "-" + localeIds[i + 1] + "]");
                return;
            }
        }
        output.WriteString("[$" + symbol.Value + "]");
    }

    /// <summary>
    /// Format-code text of a number, percentage, currency (or text) style, $currencyToken standing for
    /// number:currency-symbol: the style:map sections first ([condition]code;), then the style's own section:
    /// [colour], number (leading zeros, grouping, decimals, display factor), scientific, fraction, literal text.
    /// Date and time parts go to ApplyDateTimeFormatTemplates.
    /// </summary>
    private static void WriteDataStyleFormatCode(XmlQueryRuntime runtime, XPathNavigator style, IList<XPathItem> currencyToken) {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator maps = new ElementContentIterator();
        maps.Create(style, runtime.GetAtomizedName(46), runtime.GetAtomizedName(6));
        // Each map whose apply-style resolves adds a section before the style's own. Maps that do
        // not resolve are skipped.
        while (maps.MoveNext()) {
            string applyName = GetAttributeValue(runtime, maps.Current, 5, 6) ?? "";
            XPathNavigator mapped = FindDataStyle(runtime, style, applyName);
            if (mapped == null) {
                continue;
            }
            // The condition is the text after "value()", with spaces removed. ">=0" and "" get no
            // bracket, and "!=" becomes "<>". Example: "value() < 0" gives "[<0]".
            string condition = XsltFunctions.Translate(XsltFunctions.SubstringAfter(GetAttributeValue(runtime, maps.Current, 87, 6) ?? "", "value()"), " ", "");
            if (!string.Equals(condition, ">=0") && !string.Equals(condition, "")) {
                output.WriteString("[" + (XsltFunctions.StartsWith(condition, "!=") ? "<>" + XsltFunctions.SubstringAfter(condition, "!=") : condition) + "]");
            }
            // The mapped style's code is built with its own currency token, then ";" closes its
            // section.
            WriteDataStyleFormatCode(runtime, mapped, XmlQueryNodeSequence.CreateOrReuse(null, CurrencyToken(runtime, mapped)));
            output.WriteString(";");
        }
        ElementContentIterator properties = new ElementContentIterator();
        properties.Create(style, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
        while (properties.MoveNext()) {
            // The colour is lower-cased and matched against the eight listed names. Any other
            // colour adds no tag.
            string color = XsltFunctions.Translate(GetAttributeValue(runtime, properties.Current, 190, 116) ?? "", "ABCDEF", "abcdef");
            string[] colors = { "#000000", "[Black]", "#0000ff", "[Blue]", "#00ffff", "[Cyan]", "#00ff00", "[Green]", "#ff00ff", "[Magenta]", "#ff0000", "[Red]", "#ffffff", "[White]", "#ffff00", "[Yellow]" };
            for (int i = 0; i < colors.Length; i += 2) {
                if (string.Equals(color, colors[i])) {
                    output.WriteString(colors[i + 1]);
                }
            }
        }
        ContentIterator parts = new ContentIterator();
        parts.Create(style);
        // The parts are read in document order, so the format code follows the order of the
        // style's children.
        while (parts.MoveNext()) {
            XPathNavigator part = parts.Current;
            if (part.NodeType != XPathNodeType.Element) {
                continue;
            }
            if (runtime.IsQNameEqual(part, 318, 28)) {
                // Grouping is used when the grouping attribute is exactly "true". A display factor
                // goes through WriteThousandsScaling.
                WriteIntegerDigits(runtime, part, GetAttributeValue(runtime, part, 173, 28) == "true");
                WriteDecimalDigits(runtime, part);
                string factor = GetAttributeValue(runtime, part, 174, 28);
                if (factor != null) {
                    WriteThousandsScaling(runtime, runtime.TextRtfConstruction(factor, NumFmtXslUri), runtime.TextRtfConstruction("", NumFmtXslUri));
                }
            }
            else if (runtime.IsQNameEqual(part, 176, 28)) {
                WriteIntegerDigits(runtime, part, false);
                WriteDecimalDigits(runtime, part);
                // The exponent takes one digit when no count is given, and "E+" comes before it.
                AppendScientificZeros(runtime, runtime.TextRtfConstruction(GetAttributeValue(runtime, part, 177, 28) ?? "1", NumFmtXslUri), XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction("E+", NumFmtXslUri)));
            }
            else if (runtime.IsQNameEqual(part, 175, 28)) {
                XPathNavigator numerator = runtime.TextRtfConstruction(GetAttributeValue(runtime, part, 178, 28) ?? "1", NumFmtXslUri);
                string denominatorValue = GetAttributeValue(runtime, part, 180, 28);
                // The denominator is tagged "value|" when the denominator value is fixed.
                // Otherwise it is tagged "digits|" with a digit count that defaults to 1.
                string denominator = denominatorValue != null ? "value|" + denominatorValue : "digits|" + (GetAttributeValue(runtime, part, 179, 28) ?? "1");
                // With the integer-digits attribute present, a mixed fraction is written, with its
                // integer part captured first.
                if (GetAttributeValue(runtime, part, 319, 28) != null) {
                    runtime.StartRtfConstruction(NumFmtXslUri, out output);
                    WriteIntegerDigits(runtime, part, false);
                    XPathNavigator integerPart = runtime.EndRtfConstruction(out output);
                    WriteFractionFormat(runtime, integerPart, numerator, runtime.TextRtfConstruction(denominator, NumFmtXslUri));
                }
                else if (denominatorValue != null) {
                    WriteFixedDenominator(runtime, numerator, denominatorValue, runtime.TextRtfConstruction("/", NumFmtXslUri));
                }
                else {
                    WriteDenominatorDigits(runtime, numerator, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(denominator, "digits|"), 1, runtime)), runtime.TextRtfConstruction("/", NumFmtXslUri));
                }
            }
            else if (runtime.IsQNameEqual(part, 315, 28)) {
                output.WriteString(XsltConvert.ToString(currencyToken));
            }
            else if (runtime.IsQNameEqual(part, 187, 28)) {
                // A text-content part stands for the cell's text, written as "@".
                output.WriteString("@");
            }
            else if (runtime.IsQNameEqual(part, 329, 28)) {
                string text = part.Value;
                // Only the first "%" splits the literal: the text on either side goes through
                // WriteDateText, and the "%" itself is written as it is.
                if (XsltFunctions.Contains(text, "%")) {
                    WriteDateText(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringBefore(text, "%"), NumFmtXslUri));
                    output.WriteString("%");
                    WriteDateText(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(text, "%"), NumFmtXslUri));
                }
                else {
                    WriteDateText(runtime, part);
                }
            }
            else if (!runtime.IsQNameEqual(part, 130, 6) && !runtime.IsQNameEqual(part, 46, 6)) {
                ApplyDateTimeFormatTemplates(runtime, part);
            }
        }
    }

    /// <summary>Integer digits of number:number / scientific-number / fraction: min-integer-digits zeros, #,##0 grouping, "#" for none.</summary>
    private static void WriteIntegerDigits(XmlQueryRuntime runtime, XPathNavigator number, bool grouping) {
        XmlQueryOutput output = runtime.Output;
        // The minimum defaults to "0" when absent.
        string minimum = GetAttributeValue(runtime, number, 319, 28) ?? "0";
        runtime.StartRtfConstruction(NumFmtXslUri, out output);
        AddLeadingZeros(runtime, runtime.TextRtfConstruction(minimum, NumFmtXslUri), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
        XPathNavigator zeros = runtime.EndRtfConstruction(out output);
        if (grouping) {
            // With grouping, AddDigitPlaceholders gets 3 - minimum placeholders in front of the
            // zeros, so a minimum of 1 gives 2. Without grouping, "#" stands in when
            // AddLeadingZeros writes nothing, so at least one digit placeholder remains.
            AddDigitPlaceholders(runtime, runtime.TextRtfConstruction(XsltConvert.ToString(3 - XsltConvert.ToDouble(minimum)), NumFmtXslUri), zeros);
        }
        else {
            output.WriteString(string.Equals(zeros.Value, "") ? "#" : zeros.Value);
        }
    }

    /// <summary>"." and decimal-places digits ("#" when number:decimal-replacement is empty, else "0").</summary>
    private static void WriteDecimalDigits(XmlQueryRuntime runtime, XPathNavigator number) {
        string places = GetAttributeValue(runtime, number, 313, 28);
        // An absent, zero, negative or non-numeric count writes no decimals; a non-numeric count
        // is NaN, which fails the "> 0" test.
        if (places == null || !(XsltConvert.ToDouble(places) > 0)) {
            return;
        }
        // A decimal-replacement that is present but empty gives "#". An absent or non-empty one
        // gives "0". Example: 2 places and no replacement give ".00".
        string digit = string.Equals(GetAttributeValue(runtime, number, 314, 28), "") ? "#" : "0";
        AppendDecimalDigits(runtime, runtime.TextRtfConstruction(".", NumFmtXslUri), runtime.TextRtfConstruction(places, NumFmtXslUri), runtime.TextRtfConstruction(digit, NumFmtXslUri));
    }

    /// <summary>The data style named name in the document of context (keys number, text, percentage, currency, date, time).</summary>
    private static XPathNavigator FindDataStyle(XmlQueryRuntime runtime, XPathNavigator context, string name) {
        // The keys are tried in the order number, text, percentage, currency, date, time, and the
        // first hit wins.
        foreach (XPathNavigator found in NumberKeyDefinition1(runtime, context, name)) {
            return found;
        }
        foreach (XPathNavigator found in TextKey(runtime, context, name)) {
            return found;
        }
        foreach (XPathNavigator found in PercentageKey(runtime, context, name)) {
            return found;
        }
        foreach (XPathNavigator found in CurrencyKey(runtime, context, name)) {
            return found;
        }
        foreach (XPathNavigator found in DateKey(runtime, context, name)) {
            return found;
        }
        foreach (XPathNavigator found in TimeKey(runtime, context, name)) {
            return found;
        }
        return null;
    }

    /// <summary>
    /// &lt;numFmt numFmtId="{$numId}" formatCode="…"/&gt; of a number, percentage, currency or text style ($format
    /// before the code of the style named $styleName), then the next style of the same element with numId + 1.
    /// </summary>
    private static void WriteDataStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId, IList<XPathItem> format, IList<XPathItem> styleName, int filter) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "numFmt", StyleSheetNs);
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.WriteStartAttributeUnchecked("numFmtId");
        output.WriteStringUnchecked(XsltConvert.ToString(numId));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("formatCode");
        XmlQueryNodeSequence styleAttribute = XmlQueryNodeSequence.CreateOrReuse(null);
        XPathNavigator attributeNavigator = SyncToNavigator(null, contextNode);
        if (attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6))) {
            styleAttribute.AddClone(attributeNavigator);
        }
        // The format prefix is written only when this style's own name equals styleName. The
        // comparison is false when either side is empty, so the no-parameter dispatcher never adds
        // it.
        if (runtime.XsltFunctions.EqualityOperator(0, styleAttribute, styleName)) {
            output.WriteStringUnchecked(XsltConvert.ToString(format));
        }
        WriteDataStyleFormatCode(runtime, contextNode, XmlQueryNodeSequence.CreateOrReuse(null, CurrencyToken(runtime, contextNode)));
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // Only the next sibling of the same kind is handed on, and each handoff adds one to the
        // id. The chain therefore numbers the remaining siblings one after another.
        FollowingSiblingIterator following = new FollowingSiblingIterator();
        following.Create(contextNode, runtime.GetNameFilter(filter));
        if (following.MoveNext()) {
            ApplyNumFmtTemplates(runtime, following.Current, runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(numId) + 1.0), NumFmtXslUri));
        }
    }

    /// <summary>numFmt mode, number:number-style.</summary>
    private static void WriteNumberStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId, IList<XPathItem> format, IList<XPathItem> styleName) {
        WriteDataStyleNumFmt(runtime, contextNode, numId, format, styleName, 14);
    }

    /// <summary>numFmt mode, number:text-style.</summary>
    private static void WriteTextStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId, IList<XPathItem> styleName) {
        WriteDataStyleNumFmt(runtime, contextNode, numId, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), styleName, 20);
    }

    /// <summary>numFmt mode, number:percentage-style.</summary>
    private static void WritePercentageStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId, IList<XPathItem> format, IList<XPathItem> styleName) {
        WriteDataStyleNumFmt(runtime, contextNode, numId, format, styleName, 21);
    }

    /// <summary>numFmt mode, number:currency-style.</summary>
    private static void WriteCurrencyStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId, IList<XPathItem> format, IList<XPathItem> styleName) {
        WriteDataStyleNumFmt(runtime, contextNode, numId, format, styleName, 22);
    }

    /// <summary>No-parameter dispatcher of the numFmt mode.</summary>
    private static void ApplyNumFmtTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator node) {
        XmlQueryOutput output = runtime.Output;
        // Each recognised element goes to the writer of its kind with empty parameters, so no
        // format prefix is added and numId is empty.
        switch (node.NodeType != XPathNodeType.Element ? -1 : !runtime.IsQNameEqual(node, 39, 28) ? !runtime.IsQNameEqual(node, 38, 28) ? !runtime.IsQNameEqual(node, 37, 28) ? !runtime.IsQNameEqual(node, 36, 28) ? !runtime.IsQNameEqual(node, 35, 28) ? !runtime.IsQNameEqual(node, 27, 28) ? -1 : 0 : 1 : 2 : 3 : 4 : 5) {
            case 0:
                WriteNumberStyleNumFmt(runtime, node, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                return;
            case 1:
                WriteTextStyleNumFmt(runtime, node, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                return;
            case 2:
                WritePercentageStyleNumFmt(runtime, node, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                return;
            case 3:
                WriteCurrencyStyleNumFmt(runtime, node, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)), XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                return;
            case 4:
                WriteDateStyleNumFmt(runtime, node, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                return;
            case 5:
                WriteTimeStyleNumFmt(runtime, node, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                return;
            default:
                // Other node kinds: one bit test selects nodes whose children are processed again
                // in this mode, the other selects nodes whose value is copied, and the rest write
                // nothing.
                if ((1 << (int) node.NodeType & 508) == 0) {
                    ContentIterator iterator = default(ContentIterator);
                    iterator.Create(node);
                    while (iterator.MoveNext()) {
                        ApplyNumFmtTemplatesWithoutParameters(runtime, iterator.Current);
                    }
                }
                else if ((1 << (int) node.NodeType & 395) == 0) {
                    output.WriteString(node.Value);
                }
                return;
        }
    }
}
