/*
 * The test for each unit and its conversion read the same first value from FirstNodeValue, and the
 * chosen branch builds one string that is written to the runtime output at the end. Every scale
 * factor turns the unit into eighths of a point, with 576 eighths per inch (72 points times 8).
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    private static void LengthInEighthPoints(XmlQueryRuntime runtime, IList<XPathNavigator> nodes) {
        XmlQueryOutput output = runtime.Output;
        string result;
        if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "cm")) {
            // The number is the text before the first "cm" and is then rounded, so "2.54cm" gives
            // 2.54 * 576 / 2.54 = 576, written as "576".
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "cm")) * 576 / 2.54));
        }
        else if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "mm")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "mm")) * 576 / 25.4));
        }
        else if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "in")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "in")) * 576));
        }
        else if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "dpt")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "dpt")) * 8));
        }
        else if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "pt")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "pt")) * 8));
        }
        else if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "pica")) {
            // One pica is 12 points, so it is 12 * 8 = 96 eighths, and "1pica" gives "96".
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "pica")) * 96));
        }
        else if (XsltFunctions.Contains(FirstNodeValue(runtime, nodes), "px")) {
            // Pixels are scaled at 96.19 per inch, so "96.19px" gives 576.
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(FirstNodeValue(runtime, nodes), "px")) * 576 / 96.19));
        }
        else {
            // The value counts as empty when there are no nodes or when any one node has an empty
            // value, even if the first node does not.
            bool isEmpty = nodes.Count == 0;
            for (int i = 0; i < nodes.Count; i++) {
                if (string.Equals(nodes[i].Value, "")) {
                    isEmpty = true;
                    break;
                }
            }
            if (isEmpty) {
                result = "0";
            }
            else {
                // Text with no matching unit, such as "12", is written unscaled.
                result = FirstNodeValue(runtime, nodes);
            }
        }
        output.WriteStringUnchecked(result);
    }

    private static string FirstNodeValue(XmlQueryRuntime runtime, IList<XPathNavigator> nodes) {
        // With more than one node, the list is put into document order without duplicates so that
        // index 0 is the first node in the document; a single node needs no sorting, and an empty
        // list gives "".
        IList<XPathNavigator> ordered = nodes.Count > 1 ? runtime.DocOrderDistinct(nodes) : nodes;
        return ordered.Count > 0 ? ordered[0].Value : "";
    }
}
