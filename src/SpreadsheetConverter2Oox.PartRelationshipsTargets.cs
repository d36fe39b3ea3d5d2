/*
 * Writes a package relationship that points at a tracked change's revision-log part, then passes the
 * next tracked change to ApplyRevisionLogRelationshipTemplates for further output. Separately, it encodes hyperlink
 * targets. WriteRevisionLogRelationship writes one Relationship element whose Id and Target come from the same
 * generated node id, then checks only the immediate following sibling of the change. WriteEncodedHyperlinkTarget is
 * recursive: each call removes one space or encodes one angle bracket and calls itself again,
 * writing text only once none remain.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// The relationship is written every time, even when nothing is passed on to ApplyRevisionLogRelationshipTemplates afterwards;
    /// both iterators start at the node after the change.
    /// </summary>
    private static void WriteRevisionLogRelationship(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator change) {
        System.Xml.Xsl.Runtime.FollowingSiblingIterator fsi_8 = new System.Xml.Xsl.Runtime.FollowingSiblingIterator();
        System.Xml.Xsl.Runtime.FollowingSiblingIterator fsi_9 = new System.Xml.Xsl.Runtime.FollowingSiblingIterator();
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", @"Relationship", @"http://schemas.openxmlformats.org/package/2006/relationships");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        output.WriteStartAttributeUnchecked("Id");
        // GenerateId gives the same value for the same node within one run, so Id and Target stay
        // paired; for a generated id such as N1 the Target becomes revisionLogN1.xml.
        output.WriteStringUnchecked(runtime.GenerateId(change));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("Type");
        output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionLog");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("Target");
        output.WriteStringUnchecked((@"revisionLog" + runtime.GenerateId(change)) + @".xml");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        int positionCheck_1 = 0;
        bool firstIsChange = false;
        // The filter accepts every node type. A whitespace text node or comment directly after the
        // revisions element therefore counts as the first sibling, and because its name does not
        // match, the method returns without calling ApplyRevisionLogRelationshipTemplates.
        fsi_8.Create(change, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All));
        while (fsi_8.MoveNext()) {
            positionCheck_1++;
            // Only position one is ever examined; the loop exits on reaching the second sibling,
            // so later siblings are never looked at here.
            if (positionCheck_1 > 1) {
                break;
            }
            if (positionCheck_1 == 1) {
                string prefixLocalName_1 = fsi_8.Current.Prefix;
                string prefixLocalName_2 = fsi_8.Current.LocalName;
                // The qualified name is rebuilt from the node's own prefix, so matching depends on
                // the source document using the table prefix literally.
                if (string.Equals((prefixLocalName_1.Length != 0) ? (prefixLocalName_1 + @":" + prefixLocalName_2) : prefixLocalName_2, @"table:cell-content-change")) {
                    firstIsChange = true;
                    break;
                }
                string prefixLocalName_3 = fsi_8.Current.Prefix;
                string prefixLocalName_4 = fsi_8.Current.LocalName;
                if (string.Equals((prefixLocalName_3.Length != 0) ? (prefixLocalName_3 + @":" + prefixLocalName_4) : prefixLocalName_4, @"table:deletion") || string.Equals((prefixLocalName_3.Length != 0) ? (prefixLocalName_3 + @":" + prefixLocalName_4) : prefixLocalName_4, @"table:insertion") || string.Equals((prefixLocalName_3.Length != 0) ? (prefixLocalName_3 + @":" + prefixLocalName_4) : prefixLocalName_4, @"table:movement")) {
                    firstIsChange = true;
                    break;
                }
            }
        }
        // Nothing more is written unless the first sibling is a cell content change, deletion,
        // insertion or movement.
        if (!firstIsChange) {
            return;
        }
        int positionCheck_2 = 0;
        // A new iterator walks the siblings again from the start, because fsi_8 has already been
        // advanced past the first one.
        fsi_9.Create(change, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.All));
        while (fsi_9.MoveNext()) {
            positionCheck_2++;
            if (positionCheck_2 > 1) {
                break;
            }
            if (positionCheck_2 == 1) {
                string prefixLocalName_5 = fsi_9.Current.Prefix;
                string prefixLocalName_6 = fsi_9.Current.LocalName;
                if (!string.Equals((prefixLocalName_5.Length != 0) ? (prefixLocalName_5 + @":" + prefixLocalName_6) : prefixLocalName_6, @"table:cell-content-change")) {
                    string prefixLocalName_7 = fsi_9.Current.Prefix;
                    string prefixLocalName_8 = fsi_9.Current.LocalName;
                    if (!string.Equals((prefixLocalName_7.Length != 0) ? (prefixLocalName_7 + @":" + prefixLocalName_8) : prefixLocalName_8, @"table:deletion")) {
                        string prefixLocalName_9 = fsi_9.Current.Prefix;
                        string prefixLocalName_10 = fsi_9.Current.LocalName;
                        if (!string.Equals((prefixLocalName_9.Length != 0) ? (prefixLocalName_9 + @":" + prefixLocalName_10) : prefixLocalName_10, @"table:movement") && !string.Equals((prefixLocalName_9.Length != 0) ? (prefixLocalName_9 + @":" + prefixLocalName_10) : prefixLocalName_10, @"table:insertion")) {
                            continue;
                        }
                    }
                }
                // Reached only when the first sibling is named as a cell content change, deletion,
                // movement or insertion; any other name continues, and the loop then ends at the
                // next sibling.
                ApplyRevisionLogRelationshipTemplates(runtime, fsi_9.Current);
            }
        }
    }
    /// <summary>
    /// Works on the string value of parameter_1. Each call handles the first occurrence of one
    /// character and recurses, so a value with k spaces and brackets takes k+1 calls.
    /// </summary>
    private static void WriteEncodedHyperlinkTarget(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter_1) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output_16 = runtime.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence query_79_0 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence query_80_0 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence query_81_0 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence query_82_0 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence query_83_0 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence query_84_0 = null;
        // Spaces are removed, not encoded. For "a b<c", the first call yields "ab<c", the next
        // yields "ab%3Cc", and the third writes it. Because this is an if/else-if chain, every
        // space is gone before any bracket is handled.
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @" ")) {
            // A leading space has nothing before it, so only the text after it is kept. Between
            // this branch and the next, a value containing a space always recurses and returns.
            if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @" "), @"")) {
                WriteEncodedHyperlinkTarget(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(query_79_0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @" "), 1, runtime)));
                return;
            }
            if (!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @" "), @"")) {
                WriteEncodedHyperlinkTarget(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(query_80_0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @" ") + System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @" "), 1, runtime)));
                return;
            }
        }
        else if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @"<")) {
            // The replacement %3C contains no space or bracket, so each step lowers the count of
            // remaining special characters and the recursion always ends.
            if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @"<"), @"")) {
                WriteEncodedHyperlinkTarget(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(query_81_0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(@"%3C" + System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @"<"), 1, runtime)));
                return;
            }
            if (!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @"<"), @"")) {
                WriteEncodedHyperlinkTarget(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(query_82_0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @"<") + @"%3C" + System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @"<"), 1, runtime)));
                return;
            }
        }
        else if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @">")) {
            // Greater-than signs are encoded as %3E only once no space or less-than sign remains
            // in the value.
            if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @">"), @"")) {
                WriteEncodedHyperlinkTarget(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(query_83_0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(@"%3E" + System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @">"), 1, runtime)));
                return;
            }
            if (!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @">"), @"")) {
                WriteEncodedHyperlinkTarget(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(query_84_0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @">") + @"%3E" + System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1), @">"), 1, runtime)));
                return;
            }
        }
        else {
            // Only the final call, with no space, less-than or greater-than sign left, writes
            // anything; an empty value writes an empty string.
            output_16.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(parameter_1));
        }
    }
}
