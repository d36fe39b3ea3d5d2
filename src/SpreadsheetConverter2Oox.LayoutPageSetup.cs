/*
 * Writes page setup output from a layout node. WritePageMargins emits a pageMargins element with
 * six fixed default attributes, then adds values computed from the context node's margin
 * attributes and from non-empty height attributes found under its parent. PaperSizeCode turns a
 * width, height and unit into a paper size code. Every computed length takes one path: open a
 * result-tree fragment, let LengthInUnit (asked for "twips") write the value into it, close it,
 * parse its text and divide by 1440, the twips in an inch. StartRtfConstruction and
 * EndRtfConstruction reassign output, so the element's writer is kept in a separate variable
 * whenever a value is built inside an open attribute.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// The four attribute lookups on the context node (names 181 to 184 in namespace 116) decide
    /// whether anything is written, and they also supply the top, bottom, right and left values.
    /// Attributes go out in this order: the six defaults, left, right, top, top again from a header
    /// height, header, bottom, and bottom as 0.
    /// </summary>
    private static void WritePageMargins(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator pageStyle) {
        // Used as the base URI of every fragment started or built from text in this method.
        const string baseUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl";
        // Each StartRtfConstruction call points output at the new fragment, and each
        // EndRtfConstruction call points it back at the writer that was current when that fragment
        // was started.
        XmlQueryOutput output = runtime.Output;
        XPathNavigator marginTop = null;
        marginTop = SyncToNavigator(marginTop, context);
        XPathNavigator marginBottom = null;
        XPathNavigator marginRight = null;
        XPathNavigator marginLeft = null;
        // The || chain stops at the first attribute found. So marginBottom, marginRight and
        // marginLeft are synced to the context only when the attributes tested before them are
        // missing. When none of the four exists, the method writes nothing at all.
        if (marginTop.MoveToAttribute(runtime.GetAtomizedName(181), runtime.GetAtomizedName(116))
            || (marginBottom = SyncToNavigator(marginBottom, context)).MoveToAttribute(runtime.GetAtomizedName(182), runtime.GetAtomizedName(116))
            || (marginRight = SyncToNavigator(marginRight, context)).MoveToAttribute(runtime.GetAtomizedName(183), runtime.GetAtomizedName(116))
            || (marginLeft = SyncToNavigator(marginLeft, context)).MoveToAttribute(runtime.GetAtomizedName(184), runtime.GetAtomizedName(116))) {
            // The element is opened with an empty prefix; twelve namespace declarations are then
            // attached to it before any attribute.
            output.WriteStartElement("", "pageMargins", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("config", "urn:oasis:names:tc:opendocument:xmlns:config:1.0");
            output.WriteNamespaceDeclarationUnchecked("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            output.WriteNamespaceDeclarationUnchecked("style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            output.WriteNamespaceDeclarationUnchecked("fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            output.WriteNamespaceDeclarationUnchecked("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            // Fixed values for all six margins are written first. Left, right, top, header and
            // bottom may be written again below from computed values, while footer keeps only this
            // value.
            output.WriteStartAttributeUnchecked("left");
            output.WriteStringUnchecked("0.78740157480314965");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("right");
            output.WriteStringUnchecked("0.70866141732283472");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("top");
            output.WriteStringUnchecked("0.74803149606299213");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("bottom");
            output.WriteStringUnchecked("0.74803149606299213");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("header");
            output.WriteStringUnchecked("0.31496062992125984");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("footer");
            output.WriteStringUnchecked("0.31496062992125984");
            output.WriteEndAttributeUnchecked();

            // Left uses attribute 184. Worked through: if LengthInUnit writes 1134 into the
            // fragment, 1134 / 1440 gives 0.7875, and left is written again as "0.7875".
            XPathNavigator leftSource = null;
            if ((leftSource = SyncToNavigator(leftSource, context)).MoveToAttribute(runtime.GetAtomizedName(184), runtime.GetAtomizedName(116))) {
                runtime.StartRtfConstruction(baseUri, out output);
                XmlQueryNodeSequence leftValues = new XmlQueryNodeSequence();
                XPathNavigator leftValue = null;
                if ((leftValue = SyncToNavigator(leftValue, context)).MoveToAttribute(runtime.GetAtomizedName(184), runtime.GetAtomizedName(116))) {
                    leftValues.AddClone(leftValue);
                }
                LengthInUnit(runtime, leftValues, runtime.TextRtfConstruction("twips", baseUri));
                // The fragment's text is parsed as a double. Text that is not a number gives NaN,
                // which XsltConvert.ToString turns into "NaN", and the check below then writes no
                // second left attribute.
                XPathNavigator left = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d), baseUri);
                if (!string.Equals(left.Value, "NaN")) {
                    output.WriteStartAttributeUnchecked("left");
                    output.WriteStringUnchecked(left.Value);
                    output.WriteEndAttributeUnchecked();
                }
            }

            XPathNavigator rightSource = null;
            // Right follows the same steps as left, using attribute 183, including the NaN check.
            if ((rightSource = SyncToNavigator(rightSource, context)).MoveToAttribute(runtime.GetAtomizedName(183), runtime.GetAtomizedName(116))) {
                runtime.StartRtfConstruction(baseUri, out output);
                XmlQueryNodeSequence rightValues = new XmlQueryNodeSequence();
                XPathNavigator rightValue = null;
                if ((rightValue = SyncToNavigator(rightValue, context)).MoveToAttribute(runtime.GetAtomizedName(183), runtime.GetAtomizedName(116))) {
                    rightValues.AddClone(rightValue);
                }
                LengthInUnit(runtime, rightValues, runtime.TextRtfConstruction("twips", baseUri));
                XPathNavigator right = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d), baseUri);
                if (!string.Equals(right.Value, "NaN")) {
                    output.WriteStartAttributeUnchecked("right");
                    output.WriteStringUnchecked(right.Value);
                    output.WriteEndAttributeUnchecked();
                }
            }

            // Top (attribute 181) has no NaN check. The attribute is opened before the fragment is
            // built, and whatever the division yields, "NaN" included, is written through
            // topOutput, the writer saved before StartRtfConstruction replaced output.
            XPathNavigator topSource = null;
            if ((topSource = SyncToNavigator(topSource, context)).MoveToAttribute(runtime.GetAtomizedName(181), runtime.GetAtomizedName(116))) {
                output.WriteStartAttributeUnchecked("top");
                XmlQueryOutput topOutput = output;
                runtime.StartRtfConstruction(baseUri, out output);
                XmlQueryNodeSequence topValues = new XmlQueryNodeSequence();
                XPathNavigator topValue = null;
                if ((topValue = SyncToNavigator(topValue, context)).MoveToAttribute(runtime.GetAtomizedName(181), runtime.GetAtomizedName(116))) {
                    topValues.AddClone(topValue);
                }
                LengthInUnit(runtime, topValues, runtime.TextRtfConstruction("twips", baseUri));
                topOutput.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d));
                output.WriteEndAttributeUnchecked();
            }

            // When the top attribute exists, the parent of the context is searched for a child
            // element (185, 6) holding a child element (186, 6) whose attribute (71, 68) is not
            // empty. If one is found, top is written once more as that height in inches plus the
            // top margin in inches.
            XPathNavigator headerTopSource = null;
            if ((headerTopSource = SyncToNavigator(headerTopSource, context)).MoveToAttribute(runtime.GetAtomizedName(181), runtime.GetAtomizedName(116))) {
                XPathNavigator layout = null;
                if ((layout = SyncToNavigator(layout, context)).MoveToParent()) {
                    ElementContentIterator styles = new ElementContentIterator();
                    ElementContentIterator properties = new ElementContentIterator();
                    XPathNavigator heightAttribute = null;
                    bool hasHeight = false;
                    styles.Create(layout, runtime.GetAtomizedName(185), runtime.GetAtomizedName(6));
                    // The !hasHeight test ends the outer loop once the inner break has found a
                    // match, so the search stops at the first non-empty value in document order.
                    while (!hasHeight && styles.MoveNext()) {
                        properties.Create(styles.Current, runtime.GetAtomizedName(186), runtime.GetAtomizedName(6));
                        while (properties.MoveNext()) {
                            heightAttribute = SyncToNavigator(heightAttribute, properties.Current);
                            if (heightAttribute.MoveToAttribute(runtime.GetAtomizedName(71), runtime.GetAtomizedName(68)) && !string.Equals(heightAttribute.Value, "")) {
                                hasHeight = true;
                                break;
                            }
                        }
                    }
                    if (hasHeight) {
                        output.WriteStartAttributeUnchecked("top");
                        XmlQueryOutput topOutput = output;
                        // This outer fragment collects the height in inches. Inside the loop, a
                        // nested fragment holds the raw text from LengthInUnit, and heightOutput
                        // keeps the outer fragment's writer so the converted value lands there and
                        // not in the nested one.
                        runtime.StartRtfConstruction(baseUri, out output);
                        XPathNavigator heightLayout = null;
                        if ((heightLayout = SyncToNavigator(heightLayout, context)).MoveToParent()) {
                            ElementContentIterator heightStyles = new ElementContentIterator();
                            ElementContentIterator heightProperties = new ElementContentIterator();
                            XPathNavigator heightValue = null;
                            XPathNavigator heightCopy = null;
                            heightStyles.Create(heightLayout, runtime.GetAtomizedName(185), runtime.GetAtomizedName(6));
                            while (heightStyles.MoveNext()) {
                                heightProperties.Create(heightStyles.Current, runtime.GetAtomizedName(186), runtime.GetAtomizedName(6));
                                while (heightProperties.MoveNext()) {
                                    heightValue = SyncToNavigator(heightValue, heightProperties.Current);
                                    if (heightValue.MoveToAttribute(runtime.GetAtomizedName(71), runtime.GetAtomizedName(68)) && !string.Equals(heightValue.Value, "")) {
                                        XmlQueryOutput heightOutput = output;
                                        runtime.StartRtfConstruction(baseUri, out output);
                                        XmlQueryNodeSequence heights = new XmlQueryNodeSequence();
                                        if ((heightCopy = SyncToNavigator(heightCopy, heightProperties.Current)).MoveToAttribute(runtime.GetAtomizedName(71), runtime.GetAtomizedName(68))) {
                                            heights.AddClone(heightCopy);
                                        }
                                        LengthInUnit(runtime, heights, runtime.TextRtfConstruction("twips", baseUri));
                                        heightOutput.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d));
                                    }
                                }
                            }
                        }
                        // Worked example: a height that LengthInUnit gives as 720 leaves 0.5 in
                        // the outer fragment. A top margin of 1440 then adds 1, so top is written
                        // as "1.5".
                        double headerHeight = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value);
                        runtime.StartRtfConstruction(baseUri, out output);
                        XmlQueryNodeSequence topMargins = new XmlQueryNodeSequence();
                        XPathNavigator topMarginValue = null;
                        if ((topMarginValue = SyncToNavigator(topMarginValue, context)).MoveToAttribute(runtime.GetAtomizedName(181), runtime.GetAtomizedName(116))) {
                            topMargins.AddClone(topMarginValue);
                        }
                        LengthInUnit(runtime, topMargins, runtime.TextRtfConstruction("twips", baseUri));
                        // topOutput was saved before the outer fragment opened, so the sum goes
                        // into the top attribute started above even though output has been swapped
                        // several times since.
                        topOutput.WriteStringUnchecked(XsltConvert.ToString(headerHeight + XsltConvert.ToDouble(runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d), baseUri).Value)));
                        output.WriteEndAttributeUnchecked();
                    }
                }
            }

            // Header uses the same kind of non-empty height attribute under the parent's children
            // but does not depend on the top attribute. One header attribute is written for each
            // match found, each converted from twips to inches.
            XPathNavigator headerLayout = null;
            if ((headerLayout = SyncToNavigator(headerLayout, context)).MoveToParent()) {
                ElementContentIterator headerStyles = new ElementContentIterator();
                ElementContentIterator headerProperties = new ElementContentIterator();
                XPathNavigator headerAttribute = null;
                XPathNavigator headerCopy = null;
                headerStyles.Create(headerLayout, runtime.GetAtomizedName(185), runtime.GetAtomizedName(6));
                while (headerStyles.MoveNext()) {
                    headerProperties.Create(headerStyles.Current, runtime.GetAtomizedName(186), runtime.GetAtomizedName(6));
                    while (headerProperties.MoveNext()) {
                        headerAttribute = SyncToNavigator(headerAttribute, headerProperties.Current);
                        if (headerAttribute.MoveToAttribute(runtime.GetAtomizedName(71), runtime.GetAtomizedName(68)) && !string.Equals(headerAttribute.Value, "")) {
                            output.WriteStartAttributeUnchecked("header");
                            XmlQueryOutput headerOutput = output;
                            runtime.StartRtfConstruction(baseUri, out output);
                            XmlQueryNodeSequence headerValues = new XmlQueryNodeSequence();
                            if ((headerCopy = SyncToNavigator(headerCopy, headerProperties.Current)).MoveToAttribute(runtime.GetAtomizedName(71), runtime.GetAtomizedName(68))) {
                                headerValues.AddClone(headerCopy);
                            }
                            LengthInUnit(runtime, headerValues, runtime.TextRtfConstruction("twips", baseUri));
                            headerOutput.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d));
                            output.WriteEndAttributeUnchecked();
                        }
                    }
                }
            }

            // Bottom (attribute 182) is converted like top, again with no NaN check.
            XPathNavigator bottomSource = null;
            if ((bottomSource = SyncToNavigator(bottomSource, context)).MoveToAttribute(runtime.GetAtomizedName(182), runtime.GetAtomizedName(116))) {
                output.WriteStartAttributeUnchecked("bottom");
                XmlQueryOutput bottomOutput = output;
                runtime.StartRtfConstruction(baseUri, out output);
                XmlQueryNodeSequence bottomValues = new XmlQueryNodeSequence();
                XPathNavigator bottomValue = null;
                if ((bottomValue = SyncToNavigator(bottomValue, context)).MoveToAttribute(runtime.GetAtomizedName(182), runtime.GetAtomizedName(116))) {
                    bottomValues.AddClone(bottomValue);
                }
                LengthInUnit(runtime, bottomValues, runtime.TextRtfConstruction("twips", baseUri));
                bottomOutput.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) / 1440d));
                output.WriteEndAttributeUnchecked();
            }

            // When bottom exists and the same non-empty height search as for top succeeds, bottom
            // is written once more as "0", after the computed value.
            XPathNavigator zeroBottomSource = null;
            if ((zeroBottomSource = SyncToNavigator(zeroBottomSource, context)).MoveToAttribute(runtime.GetAtomizedName(182), runtime.GetAtomizedName(116))) {
                XPathNavigator bottomLayout = null;
                if ((bottomLayout = SyncToNavigator(bottomLayout, context)).MoveToParent()) {
                    ElementContentIterator bottomStyles = new ElementContentIterator();
                    ElementContentIterator bottomProperties = new ElementContentIterator();
                    XPathNavigator bottomAttribute = null;
                    bool hasBottomHeight = false;
                    bottomStyles.Create(bottomLayout, runtime.GetAtomizedName(185), runtime.GetAtomizedName(6));
                    while (!hasBottomHeight && bottomStyles.MoveNext()) {
                        bottomProperties.Create(bottomStyles.Current, runtime.GetAtomizedName(186), runtime.GetAtomizedName(6));
                        while (bottomProperties.MoveNext()) {
                            bottomAttribute = SyncToNavigator(bottomAttribute, bottomProperties.Current);
                            if (bottomAttribute.MoveToAttribute(runtime.GetAtomizedName(71), runtime.GetAtomizedName(68)) && !string.Equals(bottomAttribute.Value, "")) {
                                hasBottomHeight = true;
                                break;
                            }
                        }
                    }
                    if (hasBottomHeight) {
                        output.WriteStartAttributeUnchecked("bottom");
                        output.WriteStringUnchecked("0");
                        output.WriteEndAttributeUnchecked();
                    }
                }
            }
            // Closes pageMargins. This line runs only inside the branch that opened the element.
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// Parses width and height as doubles and compares them exactly with listed pairs. The tests
    /// are checked in order and the first match sets the code. Anything else, including text that
    /// parses to NaN such as an empty string, gives "9".
    /// </summary>
    private static void PaperSizeCode(XmlQueryRuntime runtime, XPathNavigator height, XPathNavigator width, XPathNavigator unit) {
        XmlQueryOutput output = runtime.Output;
        string unitValue = unit.Value;
        double widthValue = XsltConvert.ToDouble(width.Value);
        double heightValue = XsltConvert.ToDouble(height.Value);
        bool isCm = string.Equals(unitValue, "cm");
        bool isIn = string.Equals(unitValue, "in");
        string paperSize;
        // Within each test, only the first pair requires unit "cm" and only the third requires
        // "in". Since && binds tighter than ||, the swapped second and fourth pairs match whatever
        // the unit is. Example: width "21", height "29.7" with unit "mm" fails this test but
        // matches the next one through its swapped pair, giving "9". Equality is exact, so "29.70"
        // matches while "29.71" does not.
        if ((isCm && widthValue == 42d && heightValue == 29.7) || (widthValue == 29.7 && heightValue == 42d)
            || (isIn && widthValue == 16.54 && heightValue == 11.69) || (widthValue == 11.69 && heightValue == 16.54)) {
            paperSize = "8";
        }
        else if ((isCm && widthValue == 29.7 && heightValue == 21d) || (widthValue == 21d && heightValue == 29.7)
            || (isIn && widthValue == 11.69 && heightValue == 8.27) || (widthValue == 8.27 && heightValue == 11.69)) {
            paperSize = "9";
        }
        else if ((isCm && widthValue == 21d && heightValue == 14.8) || (widthValue == 14.8 && heightValue == 21d)
            || (isIn && widthValue == 8.27 && heightValue == 5.83) || (widthValue == 5.83 && heightValue == 8.27)) {
            paperSize = "11";
        }
        else if ((isCm && widthValue == 36.4 && heightValue == 25.7) || (widthValue == 25.7 && heightValue == 36.4)
            || (isIn && widthValue == 14.33 && heightValue == 10.12) || (widthValue == 10.12 && heightValue == 14.33)) {
            paperSize = "12";
        }
        else if ((isCm && widthValue == 25.7 && heightValue == 18.2) || (widthValue == 18.2 && heightValue == 25.7)
            || (isIn && widthValue == 10.12 && heightValue == 7.17) || (widthValue == 7.17 && heightValue == 10.12)) {
            paperSize = "13";
        }
        else if ((isCm && widthValue == 27.94 && heightValue == 21.59) || (widthValue == 21.59 && heightValue == 27.94)
            || (isIn && widthValue == 11d && heightValue == 8.5) || (widthValue == 8.5 && heightValue == 11d)) {
            paperSize = "1";
        }
        else if ((isCm && widthValue == 43.13 && heightValue == 27.96) || (widthValue == 27.96 && heightValue == 43.13)
            || (isIn && widthValue == 16.98 && heightValue == 11.01) || (widthValue == 11.01 && heightValue == 16.98)) {
            paperSize = "3";
        }
        else if ((isCm && widthValue == 35.57 && heightValue == 21.59) || (widthValue == 21.59 && heightValue == 35.57)
            || (isIn && widthValue == 14d && heightValue == 8.5) || (widthValue == 8.5 && heightValue == 14d)) {
            paperSize = "5";
        }
        else if ((isCm && widthValue == 14.8 && heightValue == 10d) || (widthValue == 10d && heightValue == 14.8)
            || (isIn && widthValue == 5.83 && heightValue == 3.94) || (widthValue == 3.94 && heightValue == 5.83)) {
            paperSize = "43";
        }
        else {
            // Sizes that match no test get the same code as the second test.
            paperSize = "9";
        }
        output.WriteStringUnchecked(paperSize);
    }
}
