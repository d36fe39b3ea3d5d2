/*
 * Builds number format codes for chart output by growing strings one step at a time through
 * recursive calls. Each counting helper keeps its partial result as a text node made by
 * runtime.TextRtfConstruction. It recurses with the count lowered and the text extended, and
 * writes the finished text to runtime.Output once the count is no longer positive. A count that
 * does not parse as a number becomes NaN and ends the recursion at once. WriteThousandsScaling
 * instead divides its factor and stops on the factor's string length. WriteFractionFormat and
 * WriteChartPercentageCurrencyStyleFormat redirect output into a temporary tree with
 * StartRtfConstruction and keep the outer writer in a local. They read the collected text back
 * after EndRtfConstruction to combine it before writing.
 */
#pragma warning disable 1591

using scg = global::System.Collections.Generic;

public static partial class SpreadsheetConverter2Oox {
    
    /// <summary>
    /// Writes a chart number format for a currency style. First it captures, in a temporary tree,
    /// what WriteCurrencyToken produces from the context's matching child elements;
    /// WriteDataStyleFormatCode then turns that tree into the format text. Depending on how flag
    /// compares with the number 1, the text becomes either the content of a c:formatCode element or
    /// the formatCode attribute of a c:numFmt element.
    /// </summary>
    private static void WriteChartPercentageCurrencyStyleFormat(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, scg::IList<global::System.Xml.XPath.XPathItem> numId, string format, scg::IList<global::System.Xml.XPath.XPathItem> styleName, scg::IList<global::System.Xml.XPath.XPathItem> flag) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // From here until EndRtfConstruction, output refers to a temporary tree writer, so
        // everything WriteCurrencyToken writes lands in resultTree rather than in the chart
        // output.
        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl", out output);
        global::System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        valueIterator.Create(context, runtime.GetAtomizedName(315), runtime.GetAtomizedName(28));
        // The symbol is the string value of the first child element with name (315, 28), or an
        // empty string when there is none, wrapped as a text node.
        global::System.Xml.XPath.XPathNavigator currencySymbol = runtime.TextRtfConstruction((valueIterator.MoveNext() ? valueIterator.Current.Value : ""), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence countries = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        // Starts as an empty node sequence and gains nodes only for children that carry the
        // attribute.
        countries = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(countries);
        global::System.Xml.Xsl.Runtime.ElementContentIterator countryIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        countryIterator.Create(context, runtime.GetAtomizedName(315), runtime.GetAtomizedName(28));
        global::System.Xml.XPath.XPathNavigator countryNavigator = null;
        // countries collects the (316, 28) attribute of every such child that has one; children
        // without it are skipped, so the sequence may stay empty.
        while (countryIterator.MoveNext()) {
            countryNavigator = SyncToNavigator(countryNavigator, countryIterator.Current);
            // MoveToAttribute moves the navigator itself, so a clone is stored rather than the
            // navigator that the next iteration repositions.
            if (countryNavigator.MoveToAttribute(runtime.GetAtomizedName(316), runtime.GetAtomizedName(28))) {
                countries.AddClone(countryNavigator);
            }
        }
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence languages = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        languages = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(languages);
        global::System.Xml.Xsl.Runtime.ElementContentIterator languageIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        languageIterator.Create(context, runtime.GetAtomizedName(315), runtime.GetAtomizedName(28));
        global::System.Xml.XPath.XPathNavigator languageNavigator = null;
        // languages is gathered the same way, from the (317, 28) attribute.
        while (languageIterator.MoveNext()) {
            languageNavigator = SyncToNavigator(languageNavigator, languageIterator.Current);
            if (languageNavigator.MoveToAttribute(runtime.GetAtomizedName(317), runtime.GetAtomizedName(28))) {
                languages.AddClone(languageNavigator);
            }
        }
        WriteCurrencyToken(runtime, context, currencySymbol, countries, languages);
        // EndRtfConstruction returns the collected tree and points output back to the outer
        // writer; the element writes below depend on that.
        global::System.Xml.XPath.XPathNavigator resultTree = runtime.EndRtfConstruction(out output);
        global::System.Xml.Xsl.Runtime.XmlQueryItemSequence one = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        // The constant 1 is built as a one-item sequence so it can be compared with flag under
        // XPath comparison rules.
        one = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(one, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
        // The two branches compute the same text; they differ only in whether it becomes element
        // content or an attribute value.
        if (runtime.XsltFunctions.EqualityOperator(0, flag, one)) {
            // Each of these prefixes is declared on the emitted element, whether or not its
            // content uses it.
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
            // The element writer is saved before output is switched to a second temporary tree.
            // The format text goes through elementOutput, because output points to that tree until
            // EndRtfConstruction.
            global::System.Xml.Xsl.Runtime.XmlQueryOutput elementOutput = output;
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl", out output);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence resultSequence = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            resultSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(resultSequence, resultTree);
            // WriteDataStyleFormatCode reads the currency tree built above and writes into the
            // second temporary tree, whose text becomes formatText.
            WriteDataStyleFormatCode(runtime, context, resultSequence);
            global::System.Xml.XPath.XPathNavigator formatText = runtime.EndRtfConstruction(out output);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence styleAttribute = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            styleAttribute = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(styleAttribute);
            // The context's (12, 6) attribute is collected into a sequence of zero or one node. If
            // the context lacks it, the XPath comparison with styleName is false for an empty
            // node-set, so formatText is written without the format prefix.
            global::System.Xml.XPath.XPathNavigator attributeNavigator = SyncToNavigator(null, context);
            if (attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6))) {
                styleAttribute.AddClone(attributeNavigator);
            }
            if (runtime.XsltFunctions.EqualityOperator(0, styleAttribute, styleName)) {
                // Example: format "A" and formatText "0.00" give "A0.00".
                elementOutput.WriteStringUnchecked((format + formatText.Value));
            }
            else {
                elementOutput.WriteStringUnchecked(formatText.Value);
            }
            // After EndRtfConstruction, output is the element writer again, so this closes
            // c:formatCode.
            output.WriteEndElement();
        }
        else {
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
            // The attribute is opened before the temporary tree starts, and attributeOutput keeps
            // that writer so the value is written into the attribute rather than into the tree.
            output.WriteStartAttributeUnchecked("formatCode");
            global::System.Xml.Xsl.Runtime.XmlQueryOutput attributeOutput = output;
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl", out output);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence resultSequence = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            resultSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(resultSequence, resultTree);
            WriteDataStyleFormatCode(runtime, context, resultSequence);
            global::System.Xml.XPath.XPathNavigator formatText = runtime.EndRtfConstruction(out output);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence styleAttribute = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            styleAttribute = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(styleAttribute);
            // Same attribute lookup and prefix rule as in the element branch.
            global::System.Xml.XPath.XPathNavigator attributeNavigator = SyncToNavigator(null, context);
            if (attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6))) {
                styleAttribute.AddClone(attributeNavigator);
            }
            if (runtime.XsltFunctions.EqualityOperator(0, styleAttribute, styleName)) {
                attributeOutput.WriteStringUnchecked((format + formatText.Value));
            }
            else {
                attributeOutput.WriteStringUnchecked(formatText.Value);
            }
            // The attribute is closed first and then the c:numFmt element, both on the restored
            // writer.
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
    }
    
    /// <summary>
    /// Prepends one "0" to val for each unit of num and writes the result. Example: num "2" and val
    /// "0" become "00" and then "000"; num then reaches 0, so "000" is written. A fractional count
    /// rounds up: "1.5" adds two zeros, because 0.5 is still positive. A non-numeric num becomes
    /// NaN, which is not greater than zero, so val is written unchanged.
    /// </summary>
    private static void AddLeadingZeros(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator num, scg::IList<global::System.Xml.XPath.XPathItem> val) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(num.Value) > 0)) {
            // The lowered count is carried as text, so each level parses it again from a string.
            global::System.Xml.XPath.XPathNavigator remaining = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(num.Value) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence padded = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            // val is a sequence and is converted to its string value before "0" is put in front.
            padded = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(padded, runtime.TextRtfConstruction(("0" + global::System.Xml.Xsl.Runtime.XsltConvert.ToString(val)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
            AddLeadingZeros(runtime, remaining, padded);
        }
        else {
            output.WriteString(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(val));
        }
    }
    
    /// <summary>
    /// Appends one "0" to the end of scientificFormat for each unit of number. Example: number "2"
    /// and "0.00E+" give "0.00E+0" and then "0.00E+00", which is written when the count hits 0.
    /// </summary>
    private static void AppendScientificZeros(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator number, scg::IList<global::System.Xml.XPath.XPathItem> scientificFormat) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(number.Value) > 0)) {
            global::System.Xml.XPath.XPathNavigator remaining = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(number.Value) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence extended = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            extended = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(extended, runtime.TextRtfConstruction((global::System.Xml.Xsl.Runtime.XsltConvert.ToString(scientificFormat) + "0"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
            AppendScientificZeros(runtime, remaining, extended);
        }
        else {
            output.WriteString(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(scientificFormat));
        }
    }
    
    /// <summary>
    /// Puts one "#" in front of value for each unit of numDigits, then writes the text with "#,"
    /// added in front. Example: numDigits "2" and value "0" build "#0" and "##0", and "#,##0" is
    /// written. With numDigits "0" the result is "#," followed by value.
    /// </summary>
    private static void AddDigitPlaceholders(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator numDigits, global::System.Xml.XPath.XPathNavigator value) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numDigits.Value) > 0)) {
            global::System.Xml.XPath.XPathNavigator remaining = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numDigits.Value) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            AddDigitPlaceholders(runtime, remaining, runtime.TextRtfConstruction(("#" + value.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
        }
        else {
            output.WriteString(("#," + value.Value));
        }
    }
    
    /// <summary>
    /// Appends decimalReplacement to value once for each unit of num; the text comes first in the
    /// parameter list and the count second. Example: value "0.", num "2" and decimalReplacement "0"
    /// give "0.0" and then "0.00", which is written.
    /// </summary>
    private static void AppendDecimalDigits(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator value, global::System.Xml.XPath.XPathNavigator num, global::System.Xml.XPath.XPathNavigator decimalReplacement) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(num.Value) > 0)) {
            global::System.Xml.XPath.XPathNavigator extended = runtime.TextRtfConstruction((value.Value + decimalReplacement.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            global::System.Xml.XPath.XPathNavigator remaining = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(num.Value) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            AppendDecimalDigits(runtime, extended, remaining, decimalReplacement);
        }
        else {
            output.WriteString(value.Value);
        }
    }
    
    /// <summary>
    /// Writes a fraction format: value with every "." removed, then a quoted space, then the
    /// numerator and denominator placeholders. The denominator string picks the builder by its
    /// prefix. "digits|" sends the remainder to WriteDenominatorDigits as a count, and "value|"
    /// sends it to WriteFixedDenominator as a fixed denominator. Any other string adds nothing,
    /// leaving only the integer part and the separator.
    /// </summary>
    private static void WriteFractionFormat(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator value, global::System.Xml.XPath.XPathNavigator numerator, global::System.Xml.XPath.XPathNavigator denominator) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The outer writer is kept before output is redirected, because the combined text must go
        // there once the temporary tree is closed.
        global::System.Xml.Xsl.Runtime.XmlQueryOutput fractionOutput = output;
        // Translate with an empty replacement deletes the matched characters: "#." becomes "#".
        string integerPart = global::System.Xml.Xsl.Runtime.XsltFunctions.Translate(value.Value, ".", "");
        // The separator is three characters: a double quote, a space and a double quote.
        string separator = "\" \"";
        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl", out output);
        if (global::System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(denominator.Value, "digits|")) {
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence digits = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            digits = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(digits, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(global::System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(denominator.Value, "digits|"), 1, runtime));
            // The "/" text node is the starting value that each builder extends.
            WriteDenominatorDigits(runtime, numerator, digits, runtime.TextRtfConstruction("/", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
        }
        else {
            if (global::System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(denominator.Value, "value|")) {
                WriteFixedDenominator(runtime, numerator, global::System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(denominator.Value, "value|"), runtime.TextRtfConstruction("/", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
            }
        }
        // EndRtfConstruction must run before this write so that output is restored; the text the
        // builder wrote into the tree is read back through Value. Example: value "#", numerator
        // "1" and denominator "value|4" give "#", then the quoted space, then "?/4".
        fractionOutput.WriteStringUnchecked((integerPart + (separator + runtime.EndRtfConstruction(out output).Value)));
    }
    
    /// <summary>
    /// Prefixes one "?" to value for each unit of numerator, then appends denominator if it parses
    /// as a positive number. Example: numerator "2", denominator "8" and value "/" give "??/8".
    /// With denominator "" or "0" the result is "??/".
    /// </summary>
    private static void WriteFixedDenominator(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator numerator, string denominator, global::System.Xml.XPath.XPathNavigator value) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numerator.Value) > 0)) {
            global::System.Xml.XPath.XPathNavigator remaining = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numerator.Value) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            WriteFixedDenominator(runtime, remaining, denominator, runtime.TextRtfConstruction(("?" + value.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
        }
        else {
            if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(denominator) > 0)) {
                output.WriteString((value.Value + denominator));
            }
            else {
                output.WriteString(value.Value);
            }
        }
    }
    
    /// <summary>
    /// Works in two stages. First, one "?" is put in front of value for each unit of numerator
    /// while denominator stays unchanged; for example, numerator "2" turns "/" into "?/" and then
    /// "??/". Once the numerator count is no longer positive, a comparison of denominator with zero
    /// decides between two steps. Either one "?" is added at the end and the call recurses with
    /// denominator lowered by one, or the text is written.
    /// </summary>
    private static void WriteDenominatorDigits(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator numerator, scg::IList<global::System.Xml.XPath.XPathItem> denominator, global::System.Xml.XPath.XPathNavigator value) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numerator.Value) > 0)) {
            global::System.Xml.XPath.XPathNavigator remaining = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numerator.Value) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            WriteDenominatorDigits(runtime, remaining, denominator, runtime.TextRtfConstruction(("?" + value.Value), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
        }
        else {
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence zero = default(global::System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            zero = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(zero, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
            // In this stage numerator is passed on unchanged, so each call comes straight back to
            // this comparison until it fails.
            if (runtime.XsltFunctions.RelationalOperator(4, denominator, zero)) {
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence remainingDigits = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
                // denominator arrives as an item sequence; it is converted to a double, lowered by
                // one and wrapped again as a text node for the next call.
                remainingDigits = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(remainingDigits, runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(denominator) - 1)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
                WriteDenominatorDigits(runtime, numerator, remainingDigits, runtime.TextRtfConstruction((value.Value + "?"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
            }
            else {
                output.WriteString(value.Value);
            }
        }
    }
    
    /// <summary>
    /// Appends one "," to value for each factor of 1000 taken off displayFactor, stopping when the
    /// factor's text is a single character. The test is on string length, not on numeric size.
    /// Example: "1000000" becomes "1000" and then "1", so value "0" becomes "0," and then "0,,",
    /// which is written.
    /// </summary>
    private static void WriteThousandsScaling(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator displayFactor, global::System.Xml.XPath.XPathNavigator value) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((displayFactor.Value.Length > 1)) {
            global::System.Xml.XPath.XPathNavigator reducedFactor = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(displayFactor.Value) / 1000)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
            WriteThousandsScaling(runtime, reducedFactor, runtime.TextRtfConstruction((value.Value + ","), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
        }
        else {
            output.WriteString(value.Value);
        }
    }
}

#pragma warning restore 1591
