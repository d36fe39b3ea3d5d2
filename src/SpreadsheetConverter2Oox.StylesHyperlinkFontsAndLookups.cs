/*
 * Converts ODF style information into SpreadsheetML font output and merge-cell values inside a
 * compiled XSLT query runtime. For hyperlink fonts, a style name is read from the context node and
 * looked up in a fixed order: first named styles in content.xml, then in styles.xml, then the
 * style's parent in styles.xml, and finally a fixed default font element is written.
 * SelectNamedStyles lazily walks the root, container and style elements of an external document
 * and yields the styles whose name matches. The test, write and parent-lookup helpers all
 * enumerate through it. WriteTableMergeCellRows turns an attribute of the first matching
 * descendant into text and hands it to the merge-cell templates.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI passed with every result-tree-fragment construction and data-source lookup in the
    /// style helpers of this class.
    /// </summary>
    private const string StylesXslUri = @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl";
    private const string MergeCellXslUri = @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/merge_cell.xsl";

    /// <summary>
    /// Writes font output for the style named on parameter0. The source is chosen by priority:
    /// content.xml first, then styles.xml, then the parent style, then the default font.
    /// </summary>
    static void WriteCellHyperlinkFonts(XmlQueryRuntime runtime, XPathNavigator parameter0) {
        XmlQueryOutput output = runtime.Output;
        // A missing attribute becomes "", so styleName is empty. The lookups then find nothing,
        // because SelectNamedStyles skips styles that have no name attribute.
        string styleName = runtime.TextRtfConstruction(GetAttributeValue(runtime, parameter0, 34, 10) ?? "", StylesXslUri).Value;
        DescendantIterator descendants = new DescendantIterator();
        descendants.Create(parameter0, runtime.GetNameFilter(26), false);
        // The loop body does not read descendants.Current, so the same output is repeated once for
        // each matching descendant. Two matches write the font twice, and none writes nothing.
        while (descendants.MoveNext()) {
            // A matching style in content.xml wins over a same-named style in styles.xml. A style
            // counts only if it has at least one properties child.
            if (AnyStyleHasTextProperties(runtime, @"content.xml", 47, 25, styleName)) {
                WriteStyleHyperlinkFonts(runtime, @"content.xml", 47, 25, styleName);
            }
            else if (AnyStyleHasTextProperties(runtime, @"styles.xml", 156, 158, styleName)) {
                WriteStyleHyperlinkFonts(runtime, @"styles.xml", 156, 158, styleName);
            }
            else {
                // Reached only when neither document has a matching style with a properties child.
                // The parent's own properties are not checked first, so a parent without them
                // writes nothing here.
                string parentStyleName = FindParentStyleName(runtime, styleName);
                if (parentStyleName != null) {
                    WriteStyleHyperlinkFonts(runtime, @"styles.xml", 156, 158, parentStyleName);
                }
                else {
                    // There is no usable style and no parent name, so the fixed font is written
                    // instead.
                    WriteDefaultHyperlinkFont(output);
                }
            }
        }
    }

    /// <summary>
    /// Uses only the first descendant that matches name filter 5. With no match, the method returns
    /// before any fragment is started, so nothing is written.
    /// </summary>
    static void WriteTableMergeCellRows(XmlQueryRuntime runtime, XPathNavigator parameter0) {
        XmlQueryOutput output = runtime.Output;
        DescendantIterator descendants = new DescendantIterator();
        descendants.Create(parameter0, runtime.GetNameFilter(5), false);
        if (!descendants.MoveNext()) {
            return;
        }
        XPathNavigator first = descendants.Current;
        // Until EndRtfConstruction, writes go into a result tree fragment rather than the main
        // output. The output variable is rebound to the fragment writer here.
        runtime.StartRtfConstruction(MergeCellXslUri, out output);
        string value = GetAttributeValue(runtime, first, 77, 10);
        if (value == null) {
            // When the attribute is absent, the value defaults to "1".
            output.WriteStringUnchecked(@"1");
        }
        else {
            double number = XsltConvert.ToDouble(value);
            // Values above 65536 become 65536 - (1048576 - n). For example, 1048576 gives 65536
            // and 1048000 gives 64960. A non-numeric value converts to NaN, which fails both
            // comparisons, so the fragment stays empty.
            if (number > 65536d) {
                output.WriteStringUnchecked(XsltConvert.ToString(65536d - (1048576d - number)));
            }
            else if (number <= 65536d) {
                output.WriteStringUnchecked(value);
            }
        }
        // Ending the fragment restores the main output. Its text is wrapped again as a fragment
        // under the merge-cell URI and passed to the templates as a parameter.
        ApplyMergeCellTemplates(runtime, first, runtime.TextRtfConstruction(runtime.EndRtfConstruction(out output).Value, MergeCellXslUri));
    }

    /// <summary>
    /// Works on a clone so the caller's navigator keeps its position. It returns null rather than
    /// "" for a missing attribute, which lets callers tell an absent attribute from an empty one.
    /// </summary>
    private static string GetAttributeValue(XmlQueryRuntime runtime, XPathNavigator element, int localName, int namespaceName) {
        XPathNavigator attribute = element.Clone();
        return attribute.MoveToAttribute(runtime.GetAtomizedName(localName), runtime.GetAtomizedName(namespaceName)) ? attribute.Value : null;
    }

    /// <summary>
    /// Yields matching style elements in document order, walking document root, container and style
    /// children. Because this is an iterator, the document is fetched only once enumeration starts,
    /// and each caller walks it again. A null data source yields nothing.
    /// </summary>
    private static IEnumerable<XPathNavigator> SelectNamedStyles(XmlQueryRuntime runtime, string document, int rootName, int containerName, string styleName) {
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
                    string name = GetAttributeValue(runtime, styles.Current, 12, 6);
                    // The comparison is exact and case-sensitive. A style without a name attribute
                    // never matches.
                    if (name != null && string.Equals(name, styleName)) {
                        yield return styles.Current;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true at the first matching style that has at least one child element with name index
    /// 130. Enumeration stops there, and the result is false when no style qualifies.
    /// </summary>
    private static bool AnyStyleHasTextProperties(XmlQueryRuntime runtime, string document, int rootName, int containerName, string styleName) {
        foreach (XPathNavigator style in SelectNamedStyles(runtime, document, rootName, containerName, styleName)) {
            ElementContentIterator properties = new ElementContentIterator();
            properties.Create(style, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
            if (properties.MoveNext()) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies the hyperlink-aware cell-font templates to every properties child of every matching
    /// style, passing "true" as a fragment parameter. Nothing is written when no such child exists.
    /// </summary>
    private static void WriteStyleHyperlinkFonts(XmlQueryRuntime runtime, string document, int rootName, int containerName, string styleName) {
        foreach (XPathNavigator style in SelectNamedStyles(runtime, document, rootName, containerName, styleName)) {
            ElementContentIterator properties = new ElementContentIterator();
            properties.Create(style, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
            while (properties.MoveNext()) {
                ApplyTableCellStyleFontTemplatesWithHyperlink(runtime, properties.Current, runtime.TextRtfConstruction("true", StylesXslUri));
            }
        }
    }

    /// <summary>
    /// Searches styles.xml only. It returns the first non-null parent attribute among the
    /// same-named styles, or null when there is none.
    /// </summary>
    private static string FindParentStyleName(XmlQueryRuntime runtime, string styleName) {
        foreach (XPathNavigator style in SelectNamedStyles(runtime, @"styles.xml", 156, 158, styleName)) {
            string parentStyleName = GetAttributeValue(runtime, style, 335, 6);
            if (parentStyleName != null) {
                return parentStyleName;
            }
        }
        return null;
    }

    /// <summary>
    /// Writes a fixed font element with single underline, size 11, theme color 10, name Calibri and
    /// family 2. The xlink, pzip and office prefixes are declared on it. Each
    /// StartElementContentUnchecked closes a child's start tag before that child's end tag is
    /// written.
    /// </summary>
    private static void WriteDefaultHyperlinkFont(XmlQueryOutput output) {
        output.WriteStartElement("", @"font", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", @"u", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartAttributeUnchecked(@"val");
        output.WriteStringUnchecked(@"single");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", @"u", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartElementUnchecked("", @"sz", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartAttributeUnchecked(@"val");
        output.WriteStringUnchecked(@"11");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", @"sz", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartElementUnchecked("", @"color", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartAttributeUnchecked(@"theme");
        output.WriteStringUnchecked(@"10");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", @"color", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartElementUnchecked("", @"name", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartAttributeUnchecked(@"val");
        output.WriteStringUnchecked(@"Calibri");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", @"name", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartElementUnchecked("", @"family", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartAttributeUnchecked(@"val");
        output.WriteStringUnchecked(@"2");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", @"family", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteEndElement();
    }
}
