public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Writes the sst root element. It first counts the cells that IsSharedStringCell accepts, then
    /// writes that number as the count attributes, and then writes the items through
    /// WriteSharedStringItems.
    /// </summary>
    private static void WriteSharedStringTable(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "sst", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclaration("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        // The content document is fetched by name, relative to the stylesheet's base URI. When
        // this yields null, the sst element is closed at once with no count attributes and no
        // items.
        System.Xml.XPath.XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");
        if (content != null) {
            int count = 0;
            System.Xml.Xsl.Runtime.ContentMergeIterator cells = default(System.Xml.Xsl.Runtime.ContentMergeIterator);
            // ContentMergeIterator is a struct and must be created in place before use. It is fed
            // container nodes one at a time and returns their children that pass name filter 19,
            // in document order.
            cells.Create(runtime.GetNameFilter(19));
            // CellContainers is lazy, so containers are read only when the merge asks for another
            // input.
            System.Collections.Generic.IEnumerator<System.Xml.XPath.XPathNavigator> inputs = CellContainers(runtime, content).GetEnumerator();
            // Primes the merge with the first container. When there is none, null is passed, which
            // tells the iterator that no input will come.
            System.Xml.XPath.XPathNavigator input = inputs.MoveNext() ? inputs.Current : null;
            while (true) {
                // The iterator asks for more input with NeedInputNode and signals the end with
                // NoMoreNodes. Any other result leaves a cell in Current.
                System.Xml.Xsl.Runtime.IteratorResult result = cells.MoveNext(input);
                if (result == System.Xml.Xsl.Runtime.IteratorResult.NoMoreNodes) {
                    break;
                }
                if (result == System.Xml.Xsl.Runtime.IteratorResult.NeedInputNode) {
                    // Passing null once the containers run out lets the iterator return what it
                    // still holds before answering NoMoreNodes.
                    input = inputs.MoveNext() ? inputs.Current : null;
                    continue;
                }
                if (IsSharedStringCell(runtime, cells.Current)) {
                    count = count + 1;
                }
                // After a node has been returned, the merge protocol expects null input, so the
                // next call goes on with the containers already given instead of adding one.
                input = null;
            }
            // The count is converted through double to the XPath string form, so 3 cells give "3".
            // The text is built once and used for both attributes.
            System.Xml.XPath.XPathNavigator countText = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(count)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");
            output.WriteStartAttributeLocalName("count");
            output.WriteStringUnchecked(countText.Value);
            output.WriteEndAttribute();
            // uniqueCount equals count because every accepted cell gets its own si, even when two
            // cells hold the same text.
            output.WriteStartAttributeLocalName("uniqueCount");
            output.WriteStringUnchecked(countText.Value);
            output.WriteEndAttribute();
            // Items are written after both attributes because no attribute may follow element
            // content.
            WriteSharedStringItems(runtime, content);
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// Lazily yields, for each table reached through the documents, bodies and spreadsheets
    /// iterators, its descendants that pass name filter 5. These are the inputs of the counting
    /// loop in WriteSharedStringTable, and nothing is walked until the caller asks for the next
    /// item.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<System.Xml.XPath.XPathNavigator> CellContainers(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator content) {
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator bodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator spreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator tables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
        documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    tables.Create(spreadsheets.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                    while (tables.MoveNext()) {
                        // false leaves the table itself out. Descendants come in document order,
                        // so a nested container follows its ancestor.
                        descendants.Create(tables.Current, runtime.GetNameFilter(5), false);
                        while (descendants.MoveNext()) {
                            yield return descendants.Current;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the same chain down to each spreadsheet and takes every descendant that passes name
    /// filter 19. It skips those that IsSharedStringCell rejects, so it writes one si per accepted
    /// cell in document order without merging repeated texts.
    /// </summary>
    private static void WriteSharedStringItems(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator content) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator bodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator spreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.DescendantIterator cells = default(System.Xml.Xsl.Runtime.DescendantIterator);
        documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    cells.Create(spreadsheets.Current, runtime.GetNameFilter(19), false);
                    while (cells.MoveNext()) {
                        if (!IsSharedStringCell(runtime, cells.Current)) {
                            continue;
                        }
                        WriteSharedStringItem(runtime, cells.Current);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps one cell's text in an si element holding a pxsi:maxlength element, whose content
    /// WriteCommentText writes. The two namespace declarations are repeated on every si through the
    /// unchecked writer.
    /// </summary>
    private static void WriteSharedStringItem(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator paragraphs = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        output.WriteStartElement("", "si", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.WriteStartElement("pxsi", "maxlength", "urn:lanlebex:xmlns:post-processings:cellText");
        WriteCommentText(runtime, current);
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>
    /// Decides whether a cell's text goes into the shared string table. Examples with no value
    /// type: "abc" gives true, "12" gives false, "0" gives false, and "1,5" gives false by the
    /// comma test.
    /// </summary>
    private static bool IsSharedStringCell(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator cell) {
        System.Xml.Xsl.Runtime.ElementContentIterator paragraphs = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        // A cell with no paragraph child never has a shared string, whatever its value type.
        if (!paragraphs.MoveNext()) {
            return false;
        }
        string firstText = paragraphs.Current.Value;
        string valueType = GetValueType(runtime, cell);
        if (string.Equals(valueType, "float")) {
            return false;
        }
        // string and boolean cells are accepted at once, before any look at the text. float was
        // rejected just above.
        if (string.Equals(valueType, "string") || string.Equals(valueType, "boolean")) {
            return true;
        }
        double number = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(firstText);
        // Only 0 and NaN get past this test, because NaN compares false both ways. Non-numeric
        // text goes on, while any other number ends here.
        if (number < 0d || number > 0d) {
            return false;
        }
        // Restarts the paragraph iterator, because the earlier MoveNext left it on the first
        // paragraph.
        paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (paragraphs.MoveNext()) {
            // Catches a first paragraph of 0 as well as any later paragraph that reads as 0. A
            // cell passes only when no paragraph reads as 0.
            if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(paragraphs.Current.Value) == 0d) {
                return false;
            }
        }
        // Text with a comma or a percent sign, such as "1,5" or "12%", is rejected here even
        // though it parsed to NaN above.
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(firstText, ",")) {
            return false;
        }
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(firstText, "%")) {
            return false;
        }
        // Any other value type, or none at all, accepts the cell.
        return !string.Equals(valueType, "currency") && !string.Equals(valueType, "date") && !string.Equals(valueType, "time");
    }

    private static string GetValueType(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator cell) {
        // Works on a clone so the caller's navigator stays on the cell. Returning null, not an
        // empty string, for a missing attribute is what HasCellContent relies on.
        System.Xml.XPath.XPathNavigator attribute = cell.Clone();
        if (attribute.MoveToAttribute(runtime.GetAtomizedName(154), runtime.GetAtomizedName(1))) {
            return attribute.Value;
        }
        return null;
    }

    /// <summary>
    /// Checks three places in turn and stops at the first hit. It looks first for a direct child of
    /// name index 193, then for such a child under any paragraph, then for any paragraph descendant
    /// that passes name filter 26.
    /// </summary>
    private static bool HasInlineMarkup(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator cell) {
        System.Xml.Xsl.Runtime.ElementContentIterator spans = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        spans.Create(cell, runtime.GetAtomizedName(193), runtime.GetAtomizedName(42));
        if (spans.MoveNext()) {
            return true;
        }
        System.Xml.Xsl.Runtime.ElementContentIterator paragraphs = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (paragraphs.MoveNext()) {
            spans.Create(paragraphs.Current, runtime.GetAtomizedName(193), runtime.GetAtomizedName(42));
            if (spans.MoveNext()) {
                return true;
            }
        }
        System.Xml.Xsl.Runtime.DescendantIterator descendants = default(System.Xml.Xsl.Runtime.DescendantIterator);
        // The paragraph iterator is recreated because the previous loop left it exhausted.
        paragraphs.Create(cell, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (paragraphs.MoveNext()) {
            descendants.Create(paragraphs.Current, runtime.GetNameFilter(26), false);
            if (descendants.MoveNext()) {
                return true;
            }
        }
        return false;
    }
}
