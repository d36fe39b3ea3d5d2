/*
 * Reads repeat counts and rewrites encoded text by recursion, writing one final value to the
 * runtime's current output. The row and column accumulators each take a count from the context
 * node's attribute and may remap it. They add it to a running total and call themselves on the
 * next following sibling that passes a name filter. Only the last call in that chain writes the
 * total. The column variant also reads a text value from the meta.xml data source to decide
 * whether to remap. DecodeSpaces replaces one "%20" per call and recurses until none remains, then
 * writes the result once.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
            
public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// Each call adds one node's count, so a chain of N matching siblings costs N nested calls;
    /// value carries the sum of the counts already visited.
    /// </summary>
    private static void AccumulateRowRepeatCount(XmlQueryRuntime _rt, XPathNavigator sc, double value)
    {
        XmlQueryOutput _output = _rt.Output;
        // The adjusted count is built into a temporary result tree so it can be read back as text;
        // while construction is active, _output points at that tree and not at the caller's
        // output.
        _rt.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl"
            , out _output);
        XPathNavigator n1 = null;
        n1 = SyncToNavigator(n1, sc);
        // A node without the attribute counts as a single row.
        if (!n1.MoveToAttribute(_rt.GetAtomizedName(77), _rt.GetAtomizedName(10)))
        {
            _output.WriteStringUnchecked("1");
        }
        else
        {
            XPathNavigator n2 = null;
            n2 = SyncToNavigator(n2, sc);
            // Counts above 65536 are remapped against 1048576: for 1048000 the written value is
            // 65536 - (1048576 - 1048000) = 64960.
            if (n2.MoveToAttribute(_rt.GetAtomizedName(77), _rt.GetAtomizedName(10)) && XsltConvert.ToDouble(n2.Value) > 65536)
            {
                XPathNavigator n5 = null;
                n5 = SyncToNavigator(n5, sc);
                _output.WriteStringUnchecked(XsltConvert.ToString((65536) - (1048576 - XsltConvert.ToDouble(!n5.MoveToAttribute(_rt.GetAtomizedName(77), _rt.GetAtomizedName(10)) ? "" : n5.Value))));
            }
            else
            {
                XPathNavigator n3 = null;
                n3 = SyncToNavigator(n3, sc);
                if (n3.MoveToAttribute(_rt.GetAtomizedName(77), _rt.GetAtomizedName(10)) && XsltConvert.ToDouble(n3.Value) <= 65536)
                {
                    XPathNavigator n4 = null;
                    n4 = SyncToNavigator(n4, sc);
                    _output.WriteStringUnchecked(!n4.MoveToAttribute(_rt.GetAtomizedName(77), _rt.GetAtomizedName(10)) ? "" : n4.Value);
                }
            }
        }
        // Ending construction points _output back at the caller's output, which the WriteString at
        // the end of the method relies on.
        XPathNavigator stl12 = _rt.EndRtfConstruction(out _output);
        FollowingSiblingIterator tmpItr8 = new FollowingSiblingIterator();
        // Only the first following sibling that passes the filter is visited, so the recursion
        // steps through the siblings one at a time in document order.
        tmpItr8.Create(sc, _rt.GetNameFilter(5));
        if (tmpItr8.MoveNext())
        {
            // This call writes nothing itself; the deepest call writes the total. For example,
            // siblings with counts 1, 3 and 2 produce calls with value 0, 1 and 4, and the last
            // call writes 6.
            AccumulateRowRepeatCount(_rt, tmpItr8.Current, (value) + XsltConvert.ToDouble(stl12.Value));
            return;
        }
        _output.WriteString(XsltConvert.ToString((value) + XsltConvert.ToDouble(stl12.Value)));
    }

    /// <summary>
    /// Uses the same sibling fold as the row version, but builds the count as a string wrapped by
    /// TextRtfConstruction instead of a constructed tree, and only remaps it when the meta.xml text
    /// starts with the second prefix checked.
    /// </summary>
    private static void AccumulateColumnRepeatCount(XmlQueryRuntime _rt, XPathNavigator sc, double value)
    {
        XmlQueryOutput _output = _rt.Output;
        XPathNavigator n1 = null;
        n1 = SyncToNavigator(n1, sc);
        string str1;
        if (!n1.MoveToAttribute(_rt.GetAtomizedName(79), _rt.GetAtomizedName(10)))
        {
            str1 = "1";
        }
        else
        {
            // The meta.xml lookup runs again for every node in the chain, and only the first value
            // found under the nested path is kept. A missing document leaves str2 empty, which
            // matches neither prefix.
            XPathNavigator nav9 = _rt.ExternalContext.GetDataSource("meta.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl"
                );
            string str2 = "";
            if (nav9 != null)
            {
                bool found = false;
                ElementContentIterator tmpItr1 = new ElementContentIterator();
                tmpItr1.Create(nav9, _rt.GetAtomizedName(0), _rt.GetAtomizedName(1));
                while (!found && tmpItr1.MoveNext())
                {
                    ElementContentIterator tmpItr2 = new ElementContentIterator();
                    tmpItr2.Create(tmpItr1.Current, _rt.GetAtomizedName(2), _rt.GetAtomizedName(1));
                    while (!found && tmpItr2.MoveNext())
                    {
                        ElementContentIterator tmpItr3 = new ElementContentIterator();
                        tmpItr3.Create(tmpItr2.Current, _rt.GetAtomizedName(78), _rt.GetAtomizedName(4));
                        if (tmpItr3.MoveNext())
                        {
                            str2 = tmpItr3.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            XPathNavigator nav7 = _rt.TextRtfConstruction(str2, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl"
                );
            // With the first prefix, the raw attribute value is used unchanged.
            if (XsltFunctions.StartsWith(nav7.Value, "OpenOffice.org"))
            {
                XPathNavigator n5 = null;
                n5 = SyncToNavigator(n5, sc);
                str1 = !n5.MoveToAttribute(_rt.GetAtomizedName(79), _rt.GetAtomizedName(10)) ? "" : n5.Value;
            }
            else
            {
                if (XsltFunctions.StartsWith(nav7.Value, "MicrosoftOffice"))
                {
                    XPathNavigator n1138 = null;
                    n1138 = SyncToNavigator(n1138, sc);
                    // With the second prefix, counts above 256 are remapped against 16384: 16000
                    // becomes 256 - (16384 - 16000) = -128.
                    if (n1138.MoveToAttribute(_rt.GetAtomizedName(79), _rt.GetAtomizedName(10)) && XsltConvert.ToDouble(n1138.Value) > 256)
                    {
                        XPathNavigator n1145 = null;
                        n1145 = SyncToNavigator(n1145, sc);
                        str1 = XsltConvert.ToString((256) - (16384 - XsltConvert.ToDouble(!n1145.MoveToAttribute(_rt.GetAtomizedName(79), _rt.GetAtomizedName(10)) ? "" : n1145.Value)));
                    }
                    else
                    {
                        XPathNavigator n1141 = null;
                        n1141 = SyncToNavigator(n1141, sc);
                        str1 = !n1141.MoveToAttribute(_rt.GetAtomizedName(79), _rt.GetAtomizedName(10)) ? "" : n1141.Value;
                    }
                }
                else
                {
                    // Any other text, including an empty one, also keeps the raw value.
                    XPathNavigator n6 = null;
                    n6 = SyncToNavigator(n6, sc);
                    str1 = !n6.MoveToAttribute(_rt.GetAtomizedName(79), _rt.GetAtomizedName(10)) ? "" : n6.Value;
                }
            }
        }
        XPathNavigator stl12 = _rt.TextRtfConstruction(str1, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl"
            );
        FollowingSiblingIterator tmpItr8 = new FollowingSiblingIterator();
        tmpItr8.Create(sc, _rt.GetNameFilter(46));
        if (tmpItr8.MoveNext())
        {
            AccumulateColumnRepeatCount(_rt, tmpItr8.Current, (value) + XsltConvert.ToDouble(stl12.Value));
            return;
        }
        _output.WriteString(XsltConvert.ToString((value) + XsltConvert.ToDouble(stl12.Value)));
    }

    /// <summary>
    /// Replaces "%20" with spaces one occurrence per call: each call rewrites the first occurrence
    /// and recurses on the new string, and only the call that finds none writes it. For example,
    /// "a%20b%20c" becomes "a b%20c" and then "a b c".
    /// </summary>
    private static void DecodeSpaces(XmlQueryRuntime _rt, System.Collections.Generic.IList<XPathItem> frag)
    {
        XmlQueryOutput _output = _rt.Output;
        XmlQueryItemSequence stl1 = null;
        XmlQueryItemSequence stl3 = null;
        if (XsltFunctions.Contains(XsltConvert.ToString(frag), "%20"))
        {
            // A leading "%20" gives an empty prefix. This branch and the next both build before +
            // " " + after, so exactly one occurrence is replaced per call either way.
            if (string.Equals(XsltFunctions.SubstringBefore(XsltConvert.ToString(frag), "%20"), ""))
            {
                XmlQueryRuntime stl2 = _rt;
                // The rewritten string is wrapped as a one-item sequence so the recursive call
                // receives the same parameter shape as the original fragment.
                stl1 = XmlQueryItemSequence.CreateOrReuse(stl1, (XPathItem)(XmlILStorageConverter.StringToAtomicValue((" ") + XsltFunctions.SubstringAfter(XsltConvert.ToString(frag), "%20"), 1, _rt)));
                DecodeSpaces(stl2, stl1);
                return;
            }
            if (!string.Equals(XsltFunctions.SubstringBefore(XsltConvert.ToString(frag), "%20"), ""))
            {
                XmlQueryRuntime stl4 = _rt;
                stl3 = XmlQueryItemSequence.CreateOrReuse(stl3, (XPathItem)(XmlILStorageConverter.StringToAtomicValue((XsltFunctions.SubstringBefore(XsltConvert.ToString(frag), "%20")) + ((" ") + XsltFunctions.SubstringAfter(XsltConvert.ToString(frag), "%20")), 1, _rt)));
                DecodeSpaces(stl4, stl3);
                return;
            }
        }
        else
        {
            _output.WriteString(XsltConvert.ToString(frag));
        }
    }
}
