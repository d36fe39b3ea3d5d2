/*
 * Converts source border and page-layout data into SpreadsheetML border, oddHeader and oddFooter
 * elements, writing straight to the XSLT runtime's output stream. WriteBorder reads the line
 * attributes of one context node and chooses which sides and which diagonal to emit. It hands each
 * chosen line string to WriteBorderLine, which splits it at "#" into a style part for
 * WriteBorderStyle and a colour part for WriteBorderColor. WriteOddHeaderFooter finds the master
 * page whose name matches masterPage and delegates each displayed section's content to
 * WriteHeaderFooterSection.
 */
#pragma warning disable 1591

public static partial class SpreadsheetConverter2Oox {

    /// <summary>
    /// Base URI given to each TextRtfConstruction call below when a substring is wrapped as a text
    /// navigator.
    /// </summary>
    private const string BorderStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/border.xsl";

    private static void WriteBorder(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime__,    System.Xml.XPath.XPathNavigator it__) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output__ = runtime__.Output;
        System.Xml.XPath.XPathNavigator attribute = null;

        // Each lookup starts from a navigator re-synced to it__, because a successful
        // MoveToAttribute leaves the navigator on the attribute, and the next lookup must start
        // from the element. A missing attribute yields null, not an empty string.
        attribute = SyncToNavigator(attribute, it__);
        string diagonalBlTr = attribute.MoveToAttribute(runtime__.GetAtomizedName(113), runtime__.GetAtomizedName(6)) ? attribute.Value : null;
        attribute = SyncToNavigator(attribute, it__);
        string diagonalTlBr = attribute.MoveToAttribute(runtime__.GetAtomizedName(114), runtime__.GetAtomizedName(6)) ? attribute.Value : null;
        attribute = SyncToNavigator(attribute, it__);
        string left = attribute.MoveToAttribute(runtime__.GetAtomizedName(115), runtime__.GetAtomizedName(116)) ? attribute.Value : null;
        attribute = SyncToNavigator(attribute, it__);
        string border = attribute.MoveToAttribute(runtime__.GetAtomizedName(117), runtime__.GetAtomizedName(116)) ? attribute.Value : null;
        attribute = SyncToNavigator(attribute, it__);
        string right = attribute.MoveToAttribute(runtime__.GetAtomizedName(118), runtime__.GetAtomizedName(116)) ? attribute.Value : null;
        attribute = SyncToNavigator(attribute, it__);
        string top = attribute.MoveToAttribute(runtime__.GetAtomizedName(119), runtime__.GetAtomizedName(116)) ? attribute.Value : null;
        attribute = SyncToNavigator(attribute, it__);
        string bottom = attribute.MoveToAttribute(runtime__.GetAtomizedName(120), runtime__.GetAtomizedName(116)) ? attribute.Value : null;

        // Namespace declarations and the diagonalUp/diagonalDown attributes must be written before
        // any child element, because an attribute cannot follow child content in the output.
        output__.WriteStartElement("", "border", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output__.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output__.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        // Both flags can be set together, but only one diagonal child is written further down.
        if (IsLineSet(diagonalBlTr)) {
            output__.WriteStartAttributeUnchecked("diagonalUp");
            output__.WriteStringUnchecked("1");
            output__.WriteEndAttributeUnchecked();
        }
        if (IsLineSet(diagonalTlBr)) {
            output__.WriteStartAttributeUnchecked("diagonalDown");
            output__.WriteStringUnchecked("1");
            output__.WriteEndAttributeUnchecked();
        }
        // A side is written when either its own value or the shared border value is a real line.
        // The side's own value wins whenever it is non-null, so left="0.002cm solid #ff0000" with
        // border set still uses the left value.
        if (IsLineSet(left) || IsLineSet(border)) {
            WriteBorderLine(runtime__, "left", left ?? border ?? "");
        }
        if (IsLineSet(right) || IsLineSet(border)) {
            WriteBorderLine(runtime__, "right", right ?? border ?? "");
        }
        if (IsLineSet(top) || IsLineSet(border)) {
            WriteBorderLine(runtime__, "top", top ?? border ?? "");
        }
        if (IsLineSet(bottom) || IsLineSet(border)) {
            WriteBorderLine(runtime__, "bottom", bottom ?? border ?? "");
        }
        // The diagonalBlTr line takes precedence. The diagonalTlBr line supplies the diagonal
        // element only when no bottom-left-to-top-right line is set.
        if (IsLineSet(diagonalBlTr)) {
            WriteBorderLine(runtime__, "diagonal", diagonalBlTr);
        }
        else if (IsLineSet(diagonalTlBr)) {
            WriteBorderLine(runtime__, "diagonal", diagonalTlBr);
        }
        output__.WriteEndElement();
    }

    /// <summary>
    /// Null, empty and "none" all count as no line, so a side whose values are all in these states
    /// produces no element.
    /// </summary>
    private static bool IsLineSet(string value) {
        return value != null && !string.Equals(value, "") && !string.Equals(value, "none");
    }

    /// <summary>
    /// Writes one side element whose style attribute and color child both come from the same value.
    /// For "0.002cm solid #ff0000", the style part is "0.002cm solid " and the colour part is
    /// "ff0000".
    /// </summary>
    private static void WriteBorderLine(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime__,    string name,    string value) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output__ = runtime__.Output;
        output__.WriteStartElement("", name, "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        // The style attribute is opened here and closed after WriteBorderStyle, so that method
        // must write only text. The color child is written after the attribute closes.
        output__.WriteStartAttributeUnchecked("style");
        WriteBorderStyle(runtime__, runtime__.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(value, "#"), BorderStylesheetUri));
        output__.WriteEndAttributeUnchecked();
        // If value has no "#", SubstringAfter returns an empty string, so the colour falls back to
        // indexed 64 in WriteBorderColor.
        WriteBorderColor(runtime__, runtime__.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value, "#"), BorderStylesheetUri));
        output__.WriteEndElement();
    }

    /// <summary>
    /// Maps a style string to "double", "thin", "medium" or "thick", trying the tests in order and
    /// stopping at the first match. A "double" anywhere in the text wins before any width is
    /// considered.
    /// </summary>
    private static void WriteBorderStyle(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime__,    System.Xml.XPath.XPathNavigator style) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output__ = runtime__.Output;
        string value = style.Value;
        // The width is the text before "cm". For "0.088cm solid " it is "0.088", which gives
        // "medium". Without "cm" the width text is empty, so none of the numeric width tests below
        // match.
        System.Xml.XPath.XPathNavigator width = runtime__.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(value, "cm"), BorderStylesheetUri);
        string lineStyle;
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(value, "double")) {
            lineStyle = "double";
        }
        else if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(width.Value) == 0.002) {
            lineStyle = "thin";
        }
        else if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(width.Value) == 0.088) {
            lineStyle = "medium";
        }
        else if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(width.Value) > 0.088) {
            lineStyle = "thick";
        }
        else if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(value, "pt ")) {
            double points = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(value, "pt"));
            lineStyle = points < 1.0 ? "thin" : (points <= 2.0 ? "medium" : "thick");
        }
        else if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(value, "thin solid")) {
            lineStyle = "thin";
        }
        else if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(value, "thick solid")) {
            lineStyle = "thick";
        }
        else if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(value, "2pt solid")) {
            lineStyle = "medium";
        }
        else {
            lineStyle = "thin";
        }
        output__.WriteStringUnchecked(lineStyle);
    }

    private static void WriteBorderColor(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime__,    System.Xml.XPath.XPathNavigator color) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output__ = runtime__.Output;
        // Writes one color element with exactly one attribute.
        output__.WriteStartElement("", "color", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output__.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output__.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        // A non-empty colour other than "000000" is written as an rgb attribute prefixed with an
        // "FF" alpha byte, so "ff0000" becomes "FFff0000". An empty value or "000000" is written
        // as indexed="64" instead.
        if (!string.Equals(color.Value, "") && !string.Equals(color.Value, "000000")) {
            output__.WriteStartAttributeUnchecked("rgb");
            output__.WriteStringUnchecked(string.Concat("FF", color.Value));
        }
        else {
            output__.WriteStartAttributeUnchecked("indexed");
            output__.WriteStringUnchecked("64");
        }
        // Closes whichever attribute the branch above opened.
        output__.WriteEndAttributeUnchecked();
        output__.WriteEndElement();
    }

    /// <summary>
    /// Makes two separate passes over the same master-page tree: the first writes oddHeader
    /// elements and the second writes oddFooter elements. As a result, every header precedes every
    /// footer in the output.
    /// </summary>
    private static void WriteOddHeaderFooter(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime__,    System.Xml.XPath.XPathNavigator it__,    System.Xml.XPath.XPathNavigator masterPage) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output__ = runtime__.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator masterStyles = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator masterPages = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator sections = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.XPath.XPathNavigator pageName = null;
        System.Xml.XPath.XPathNavigator display = null;

        // Only master pages whose name attribute equals masterPage.Value are used. A page without
        // that attribute is skipped.
        masterStyles.Create(it__, runtime__.GetAtomizedName(121), runtime__.GetAtomizedName(1));
        while (masterStyles.MoveNext()) {
            masterPages.Create(masterStyles.Current, runtime__.GetAtomizedName(122), runtime__.GetAtomizedName(6));
            while (masterPages.MoveNext()) {
                pageName = SyncToNavigator(pageName, masterPages.Current);
                if (!(pageName.MoveToAttribute(runtime__.GetAtomizedName(12), runtime__.GetAtomizedName(6)) && string.Equals(pageName.Value, masterPage.Value))) continue;
                sections.Create(masterPages.Current, runtime__.GetAtomizedName(123), runtime__.GetAtomizedName(6));
                while (sections.MoveNext()) {
                    display = SyncToNavigator(display, sections.Current);
                    // A section is skipped only when its display attribute is exactly "false". A
                    // section with no display attribute is written. Each remaining section, on any
                    // matching page, produces its own oddHeader element.
                    if (display.MoveToAttribute(runtime__.GetAtomizedName(93), runtime__.GetAtomizedName(6)) && string.Equals(display.Value, "false")) continue;
                    {
                        output__.WriteStartElement("", "oddHeader", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                        output__.WriteNamespaceDeclaration("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
                        output__.WriteNamespaceDeclaration("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
                        output__.WriteNamespaceDeclaration("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
                        output__.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
                        // xml:space="preserve" keeps leading and trailing spaces in the header
                        // text that WriteHeaderFooterSection writes.
                        output__.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
                        output__.WriteStringUnchecked("preserve");
                        output__.WriteEndAttributeUnchecked();
                        WriteHeaderFooterSection(runtime__, sections.Current);
                        output__.WriteEndElement();
                    }
                }
            }
        }
        // The masterStyles iterator is re-created from it__ so that the footer pass restarts the
        // same walk from the beginning.
        masterStyles.Create(it__, runtime__.GetAtomizedName(121), runtime__.GetAtomizedName(1));
        while (masterStyles.MoveNext()) {
            masterPages.Create(masterStyles.Current, runtime__.GetAtomizedName(122), runtime__.GetAtomizedName(6));
            while (masterPages.MoveNext()) {
                pageName = SyncToNavigator(pageName, masterPages.Current);
                if (!(pageName.MoveToAttribute(runtime__.GetAtomizedName(12), runtime__.GetAtomizedName(6)) && string.Equals(pageName.Value, masterPage.Value))) continue;
                // Identical to the header pass except for the child section selected here and the
                // oddFooter element name.
                sections.Create(masterPages.Current, runtime__.GetAtomizedName(124), runtime__.GetAtomizedName(6));
                while (sections.MoveNext()) {
                    display = SyncToNavigator(display, sections.Current);
                    if (display.MoveToAttribute(runtime__.GetAtomizedName(93), runtime__.GetAtomizedName(6)) && string.Equals(display.Value, "false")) continue;
                    {
                        output__.WriteStartElement("", "oddFooter", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                        output__.WriteNamespaceDeclaration("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
                        output__.WriteNamespaceDeclaration("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
                        output__.WriteNamespaceDeclaration("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
                        output__.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
                        output__.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
                        output__.WriteStringUnchecked("preserve");
                        output__.WriteEndAttributeUnchecked();
                        WriteHeaderFooterSection(runtime__, sections.Current);
                        output__.WriteEndElement();
                    }
                }
            }
        }
    }
}
