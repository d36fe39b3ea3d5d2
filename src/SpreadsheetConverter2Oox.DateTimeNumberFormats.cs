/*
 * Turns date, time and number style nodes into spreadsheet and chart number-format codes, and
 * writes the numFmt, formatCode and comment elements that carry them, all through the shared
 * runtime.Output. The two numFmt writers open a numFmt element and start its formatCode attribute.
 * They pass every child of the style node to ApplyDateTimeFormatTemplates, close the code with
 * ";@", then forward the first matching following sibling with the id plus one. The small token
 * writers open nothing and only append text, so their fragments land in whatever attribute or
 * element is open when they run. Element, attribute and text calls on the output must stay
 * correctly nested.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Writes one chart number format for contextNode. It scans element children named by atomized
    /// names 318/28 for one whose attribute 319/28 converts to the number 5. If one is found, the
    /// fixed code "00000" is written; otherwise the code comes from WriteDataStyleFormatCode.
    /// Separately, flag decides the shape: when flag equals 1 under XPath equality, the code
    /// becomes the text of a c:formatCode element, otherwise the formatCode attribute of a c:numFmt
    /// element. That gives four possible outputs, each a single element in the chart namespace.
    /// </summary>
    private static void WriteChartNumberStyleFormat(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> flag)
    {
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator iterator = new ElementContentIterator();
        XPathNavigator input = null;
        XmlQueryItemSequence list = null;
        XmlQueryItemSequence list2 = null;
        XmlQueryItemSequence list3 = null;
        XmlQueryItemSequence list4 = null;
        // Iterates only those element children of contextNode that carry this one name; all other
        // children are skipped.
        iterator.Create(contextNode, runtime.GetAtomizedName(318), runtime.GetAtomizedName(28));
        while (true)
        {
            // Reached when every matching child has been checked without a hit, including when
            // contextNode has no such child at all; this path returns after writing the derived
            // code.
            if (!iterator.MoveNext())
            {
                // XPath general comparison of the flag sequence with the number 1: an empty flag
                // compares false, while a number 1.0 or a string "1" compares true and selects the
                // element form.
                if (runtime.XsltFunctions.EqualityOperator((double) 0.0, flag, (IList<XPathItem>) (list3 = XmlQueryItemSequence.CreateOrReuse(list3, (XPathItem) XmlILStorageConverter.DoubleToAtomicValue((double) 1.0, 2, runtime)))))
                {
                    output.WriteStartElement("c", "formatCode", "http://schemas.openxmlformats.org/drawingml/2006/chart");
                    output.WriteNamespaceDeclaration("pzip", "urn:lanlebex:xmlns:post-processings:zip");
                    output.WriteNamespaceDeclaration("number", "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
                    output.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
                    output.WriteNamespaceDeclaration("chart", "urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
                    output.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
                    output.WriteNamespaceDeclaration("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
                    output.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    output.WriteNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                    output.WriteNamespaceDeclaration("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
                    output.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
                    output.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
                    output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
                    output.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
                    output.WriteNamespaceDeclaration("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
                    // WriteDataStyleFormatCode receives a one-item empty-string sequence here;
                    // because element content is open, whatever it writes becomes the text of the
                    // formatCode element.
                    WriteDataStyleFormatCode(runtime, contextNode, list4 = XmlQueryItemSequence.CreateOrReuse(list4, (XPathItem) XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                    output.WriteEndElement();
                    return;
                }
                // Attribute form: formatCode is opened before WriteDataStyleFormatCode runs, so
                // its output becomes the attribute value and may only be text.
                output.WriteStartElement("c", "numFmt", "http://schemas.openxmlformats.org/drawingml/2006/chart");
                output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
                output.WriteNamespaceDeclarationUnchecked("number", "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
                output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
                output.WriteNamespaceDeclarationUnchecked("chart", "urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
                output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
                output.WriteNamespaceDeclarationUnchecked("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
                output.WriteNamespaceDeclarationUnchecked("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
                output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                output.WriteNamespaceDeclarationUnchecked("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
                output.WriteNamespaceDeclarationUnchecked("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
                output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
                output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
                output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
                output.WriteNamespaceDeclarationUnchecked("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
                output.WriteStartAttributeUnchecked("formatCode");
                WriteDataStyleFormatCode(runtime, contextNode, list = XmlQueryItemSequence.CreateOrReuse(list, (XPathItem) XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
                return;
            }
            input = SyncToNavigator(input, iterator.Current);
            if (input.MoveToAttribute(runtime.GetAtomizedName(319), runtime.GetAtomizedName(28)) && (XsltConvert.ToDouble(input.Value) == 5.0))
            {
                // The first matching child ends the scan; later children are not examined.
                break;
            }
        }
        // Same flag test as above, now choosing the shape for the fixed code.
        if (runtime.XsltFunctions.EqualityOperator((double) 0.0, flag, (IList<XPathItem>) (list2 = XmlQueryItemSequence.CreateOrReuse(list2, (XPathItem) XmlILStorageConverter.DoubleToAtomicValue((double) 1.0, 2, runtime)))))
        {
            output.WriteStartElement("c", "formatCode", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteNamespaceDeclarationUnchecked("number", "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
            output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("chart", "urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
            output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
            output.WriteNamespaceDeclarationUnchecked("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            output.WriteNamespaceDeclarationUnchecked("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            output.WriteNamespaceDeclarationUnchecked("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            output.WriteNamespaceDeclarationUnchecked("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            output.StartElementContentUnchecked();
            // The fixed five-zero code is written as element text and does not depend on the style
            // children.
            output.WriteStringUnchecked("00000");
            output.WriteEndElement();
        }
        else
        {
            output.WriteStartElement("c", "numFmt", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteNamespaceDeclarationUnchecked("number", "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
            output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("chart", "urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
            output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
            output.WriteNamespaceDeclarationUnchecked("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            output.WriteNamespaceDeclarationUnchecked("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            output.WriteNamespaceDeclarationUnchecked("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            output.WriteNamespaceDeclarationUnchecked("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            output.WriteStartAttributeUnchecked("formatCode");
            // Same fixed code, written instead as the formatCode attribute value of c:numFmt.
            output.WriteStringUnchecked("00000");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes one spreadsheet numFmt whose numFmtId is numId and whose formatCode is built from the
    /// children of contextNode. It then forwards the first following sibling that passes name
    /// filter 0x17 to ApplyNumFmtTemplates with numId + 1. Example: with numId "164" and two later
    /// matching siblings, this writes id 164 and hands only the first sibling on with "165"; the
    /// second sibling is not touched here.
    /// </summary>
    private static void WriteDateStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "numFmt", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.WriteStartAttributeUnchecked("numFmtId");
        // XsltConvert.ToString applies XPath string() rules, so the first item of numId is used
        // and an empty sequence gives an empty id.
        output.WriteStringUnchecked(XsltConvert.ToString(numId));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("formatCode");
        // Every child node, text included, goes through ApplyDateTimeFormatTemplates in document
        // order while the formatCode attribute is open, so the pieces join into one attribute
        // value.
        ContentIterator iterator = new ContentIterator();
        iterator.Create(contextNode);
        while (iterator.MoveNext())
        {
            ApplyDateTimeFormatTemplates(runtime, iterator.Current);
        }
        // Appends a second format section, "@", which in spreadsheet format codes shows a text
        // cell value as entered; it is added whatever the date pieces were.
        output.WriteStringUnchecked(";@");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // This iterator only tests whether any matching following sibling exists; a second
        // iterator below walks the same axis again to pick the first one.
        FollowingSiblingIterator iterator2 = new FollowingSiblingIterator();
        iterator2.Create(contextNode, runtime.GetNameFilter(0x17));
        if (iterator2.MoveNext())
        {
            int num = 0;
            FollowingSiblingIterator iterator3 = new FollowingSiblingIterator();
            iterator3.Create(contextNode, runtime.GetNameFilter(0x17));
            while (iterator3.MoveNext())
            {
                // num counts matching siblings: at 1 the sibling is forwarded, at 2 the method
                // returns, so exactly one sibling is processed and the rest of the axis is not
                // walked.
                num++;
                if (num <= 1)
                {
                    if (num == 1)
                    {
                        // The next id is numId read as a number plus one, turned back into a
                        // string and wrapped as a text result tree fragment. For example "164"
                        // becomes "165", while a non-numeric numId gives NaN, which converts to
                        // "NaN".
                        ApplyNumFmtTemplates(runtime, iterator3.Current, runtime.TextRtfConstruction(XsltConvert.ToString((double) (XsltConvert.ToDouble(numId) + 1.0)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/date.xsl"));
                    }
                    continue;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Follows the same steps as WriteDateStyleNumFmt: a numFmt with id numId, a formatCode built
    /// from the children plus ";@", then the first following sibling forwarded with numId + 1. It
    /// differs only in using name filter 0x18 to choose that sibling.
    /// </summary>
    private static void WriteTimeStyleNumFmt(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> numId)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "numFmt", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.WriteStartAttributeUnchecked("numFmtId");
        output.WriteStringUnchecked(XsltConvert.ToString(numId));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("formatCode");
        ContentIterator iterator = new ContentIterator();
        iterator.Create(contextNode);
        while (iterator.MoveNext())
        {
            ApplyDateTimeFormatTemplates(runtime, iterator.Current);
        }
        output.WriteStringUnchecked(";@");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        FollowingSiblingIterator iterator2 = new FollowingSiblingIterator();
        iterator2.Create(contextNode, runtime.GetNameFilter(0x18));
        if (iterator2.MoveNext())
        {
            int num = 0;
            FollowingSiblingIterator iterator3 = new FollowingSiblingIterator();
            iterator3.Create(contextNode, runtime.GetNameFilter(0x18));
            while (iterator3.MoveNext())
            {
                num++;
                if (num <= 1)
                {
                    if (num == 1)
                    {
                        ApplyNumFmtTemplates(runtime, iterator3.Current, runtime.TextRtfConstruction(XsltConvert.ToString((double) (XsltConvert.ToDouble(numId) + 1.0)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/date.xsl"));
                    }
                    continue;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Writes the year token: "yyyy" when attribute 16/28 is exactly "long", otherwise "yy", which
    /// includes a missing attribute.
    /// </summary>
    private static void WriteYear(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput output2 = output;
        XPathNavigator input = null;
        string str = null;
        input = SyncToNavigator(input, contextNode);
        if (input.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(input.Value, "long"))
        {
            str = "yyyy";
        }
        else
        {
            str = "yy";
        }
        output2.WriteString(str);
    }

    /// <summary>
    /// Writes the month token from attribute 16/28 (compared with "long") and attribute 311/28
    /// (compared with "true"). Traced outcomes: long and true gives "mmmm", long alone gives "mm",
    /// true alone gives "mmm", and neither gives "m". The comparisons are exact and case-sensitive,
    /// so "Long" or "TRUE" count as not set.
    /// </summary>
    private static void WriteMonth(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput output2 = output;
        XPathNavigator node = null;
        XPathNavigator navigator2 = null;
        XPathNavigator navigator3 = null;
        XPathNavigator navigator4 = null;
        string str = null;
        node = SyncToNavigator(node, contextNode);
        if (node.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(node.Value, "long"))
        {
            navigator2 = SyncToNavigator(navigator2, contextNode);
            if (navigator2.MoveToAttribute(runtime.GetAtomizedName(311), runtime.GetAtomizedName(28)) && string.Equals(navigator2.Value, "true"))
            {
                str = "mmmm";
            }
            else
            {
                navigator3 = SyncToNavigator(navigator3, contextNode);
                if (navigator3.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(navigator3.Value, "long"))
                {
                    str = "mm";
                }
                else
                {
                    str = "m";
                }
            }
        }
        else
        {
            navigator4 = SyncToNavigator(navigator4, contextNode);
            if (navigator4.MoveToAttribute(runtime.GetAtomizedName(311), runtime.GetAtomizedName(28)) && string.Equals(navigator4.Value, "true"))
            {
                str = "mmm";
            }
            else
            {
                XPathNavigator navigator5 = null;
                navigator5 = SyncToNavigator(navigator5, contextNode);
                if (navigator5.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(navigator5.Value, "long"))
                {
                    str = "mm";
                }
                else
                {
                    str = "m";
                }
            }
        }
        output2.WriteString(str);
    }

    /// <summary>
    /// Writes the weekday token: "dddd" when attribute 16/28 equals "long", "ddd" otherwise.
    /// </summary>
    private static void WriteDayOfWeek(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput output2 = output;
        XPathNavigator input = null;
        string str = null;
        input = SyncToNavigator(input, contextNode);
        if (input.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(input.Value, "long"))
        {
            str = "dddd";
        }
        else
        {
            str = "ddd";
        }
        output2.WriteString(str);
    }

    /// <summary>
    /// Writes the day-of-month token: "dd" for "long", "d" otherwise, including when the attribute
    /// is missing.
    /// </summary>
    private static void WriteDay(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput output2 = output;
        XPathNavigator input = null;
        string str = null;
        input = SyncToNavigator(input, contextNode);
        if (input.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(input.Value, "long"))
        {
            str = "dd";
        }
        else
        {
            str = "d";
        }
        output2.WriteString(str);
    }

    /// <summary>
    /// Writes the hour token, "hh" for a "long" node and "h" otherwise. It surrounds the token with
    /// square brackets when the parent carries attribute 312/28 equal to "false"; in spreadsheet
    /// codes "[h]" shows elapsed hours that can exceed 24.
    /// </summary>
    private static void WriteHours(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator input = null;
        XPathNavigator navigator2 = null;
        XPathNavigator node = null;
        XPathNavigator navigator4 = null;
        XPathNavigator navigator5 = null;
        input = SyncToNavigator(input, contextNode);
        // A node without a parent gets no brackets. Both bracket checks read the same parent
        // attribute, so "[" and "]" are either both written or neither is.
        if (input.MoveToParent())
        {
            navigator2 = SyncToNavigator(navigator2, input);
            if (navigator2.MoveToAttribute(runtime.GetAtomizedName(312), runtime.GetAtomizedName(28)) && string.Equals(navigator2.Value, "false"))
            {
                output.WriteString("[");
            }
        }
        XmlQueryOutput output2 = output;
        string str = null;
        node = SyncToNavigator(node, contextNode);
        if (node.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(node.Value, "long"))
        {
            str = "hh";
        }
        else
        {
            str = "h";
        }
        output2.WriteString(str);
        navigator4 = SyncToNavigator(navigator4, contextNode);
        if (navigator4.MoveToParent())
        {
            navigator5 = SyncToNavigator(navigator5, navigator4);
            if (navigator5.MoveToAttribute(runtime.GetAtomizedName(312), runtime.GetAtomizedName(28)) && string.Equals(navigator5.Value, "false"))
            {
                output.WriteString("]");
            }
        }
    }

    /// <summary>
    /// Writes the minute token: "mm" for "long", "m" otherwise. These are the same letters as the
    /// short month tokens of WriteMonth, so the fragment alone does not tell minutes from months.
    /// </summary>
    private static void WriteMinutes(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput output2 = output;
        XPathNavigator input = null;
        string str = null;
        input = SyncToNavigator(input, contextNode);
        if (input.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(input.Value, "long"))
        {
            str = "mm";
        }
        else
        {
            str = "m";
        }
        output2.WriteString(str);
    }

    /// <summary>
    /// Writes the fixed marker "AM/PM" with no attribute check, so the output is the same for every
    /// node.
    /// </summary>
    private static void WriteAmPm(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteString("AM/PM");
    }

    /// <summary>
    /// Writes the seconds token, "ss" for "long" and "s" otherwise, then optionally a fractional
    /// part.
    /// </summary>
    private static void WriteSeconds(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput output2 = output;
        XPathNavigator input = null;
        string str = null;
        input = SyncToNavigator(input, contextNode);
        if (input.MoveToAttribute(runtime.GetAtomizedName(16), runtime.GetAtomizedName(28)) && string.Equals(input.Value, "long"))
        {
            str = "ss";
        }
        else
        {
            str = "s";
        }
        output2.WriteString(str);
        XPathNavigator node = null;
        node = SyncToNavigator(node, contextNode);
        // The fraction is added only when attribute 313/28 exists and is non-empty. For a value
        // "2", AppendDecimalDigits receives ".", "2" and a digit character, each wrapped as a text
        // result tree fragment.
        if (node.MoveToAttribute(runtime.GetAtomizedName(313), runtime.GetAtomizedName(28)))
        {
            XPathNavigator navigator2 = null;
            navigator2 = SyncToNavigator(navigator2, contextNode);
            if (navigator2.MoveToAttribute(runtime.GetAtomizedName(313), runtime.GetAtomizedName(28)) && !string.Equals(navigator2.Value, ""))
            {
                XPathNavigator separator = runtime.TextRtfConstruction(".", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/date.xsl");
                XPathNavigator navigator3 = null;
                navigator3 = SyncToNavigator(navigator3, contextNode);
                XPathNavigator decimalPlaces = runtime.TextRtfConstruction((!navigator3.MoveToAttribute(runtime.GetAtomizedName(313), runtime.GetAtomizedName(28)) ? "" : navigator3.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/date.xsl");
                XPathNavigator navigator4 = null;
                navigator4 = SyncToNavigator(navigator4, contextNode);
                // The digit is "#" only when attribute 314/28 is present with an empty value; when
                // it is missing or holds any text, the digit is "0".
                string digit = (navigator4.MoveToAttribute(runtime.GetAtomizedName(314), runtime.GetAtomizedName(28)) && string.Equals(navigator4.Value, "")) ? "#" : "0";
                AppendDecimalDigits(runtime, separator, decimalPlaces, runtime.TextRtfConstruction(digit, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/date.xsl"));
            }
        }
    }

    /// <summary>
    /// Writes a literal piece of a date/time code from the node's string value. The listed
    /// separators (":", "-", "/", "\", a space, ",", ", ", "." and ". ") pass through unchanged,
    /// and an empty value writes nothing. Any other text is enclosed in double quotes so it is
    /// shown literally; for example the text h is written as "h" in quotes rather than acting as an
    /// hour token.
    /// </summary>
    private static void WriteDateText(XmlQueryRuntime runtime, XPathNavigator contextNode)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator node = runtime.TextRtfConstruction(contextNode.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/date.xsl");
        // Matches are exact, so " - " with surrounding spaces, or ";", is not in the list and gets
        // quoted.
        if (string.Equals(node.Value, ":") || string.Equals(node.Value, "-") || string.Equals(node.Value, "/") || string.Equals(node.Value, @"\") || string.Equals(node.Value, " ") || string.Equals(node.Value, ",") || string.Equals(node.Value, ", ") || string.Equals(node.Value, ".") || string.Equals(node.Value, ". "))
        {
            output.WriteString(node.Value);
        }
        else if (!string.Equals(node.Value, ""))
        {
            output.WriteString(("\"" + node.Value) + "\"");
        }
    }

    /// <summary>
    /// Writes one spreadsheet comment element for contextNode. Its authorId comes from
    /// CommentAuthorId, its ref from WriteCellReference, and its text child is filled by
    /// WriteCommentText.
    /// </summary>
    private static void WriteComment(XmlQueryRuntime runtime, XPathNavigator contextNode, IList<XPathItem> noteId)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "comment", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("x", "urn:schemas-microsoft-com:office:excel");
        output.WriteNamespaceDeclarationUnchecked("dc", "http://purl.org/dc/elements/1.1/");
        output.WriteStartAttributeUnchecked("authorId");
        // The CommentAuthorId result is converted with XPath string() rules before it is written
        // as the attribute value.
        output.WriteStringUnchecked(XsltConvert.ToString(CommentAuthorId(runtime, contextNode)));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("ref");
        // WriteCellReference runs while the ref attribute is open, so whatever text it writes
        // becomes the reference.
        WriteCellReference(runtime, contextNode);
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("", "text", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        // The text element is closed before the comment element; the two WriteEndElement calls
        // must stay in this order to keep the output nested.
        WriteCommentText(runtime, contextNode);
        output.WriteEndElement();
        output.WriteEndElement();
    }
}
