public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Applies the core mode (ApplyCorePropertyTemplates), or the custom mode (ApplyCustomPropertyTemplates) when custom is set, to
    /// office:document-meta/office:meta of meta.xml: the body of docProps/core.xml or custom.xml.
    /// </summary>
    private static void ApplyDocumentMetaTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator meta, bool custom) {
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator metas = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(meta, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            metas.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (metas.MoveNext()) {
                if (custom) {
                    ApplyCustomPropertyTemplates(runtime, metas.Current);
                }
                else {
                    ApplyCorePropertyTemplates(runtime, metas.Current);
                }
            }
        }
    }

    /// <summary>
    /// /office:document-meta/office:meta in the core mode (ApplyCorePropertyTemplates): the cp:coreProperties element of
    /// docProps/core.xml, holding what the core templates make of office:meta's child elements.
    /// The user-defined fields other than Category and Content Status (they go to app.xml and
    /// custom.xml) and the printing data, which core.xml has no ground for here, are passed over, so
    /// that the mode's built-in rule does not write their text.
    /// </summary>
    private static void WriteCoreProperties(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.NodeKindContentIterator children = default(System.Xml.Xsl.Runtime.NodeKindContentIterator);
        System.Xml.XPath.XPathNavigator nameNav = null;
        output.WriteStartElement("cp", "coreProperties", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
        output.WriteNamespaceDeclaration("dc", "http://purl.org/dc/elements/1.1/");
        output.WriteNamespaceDeclaration("dcterms", "http://purl.org/dc/terms/");
        output.WriteNamespaceDeclaration("dcmitype", "http://purl.org/dc/dcmitype/");
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        children.Create(current, System.Xml.XPath.XPathNodeType.Element);
        while (children.MoveNext()) {
            if (runtime.IsQNameEqual(children.Current, 3, 4)) {
                nameNav = SyncToNavigator(nameNav, children.Current);
                if (!(nameNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && (string.Equals(nameNav.Value, "Category") || string.Equals(nameNav.Value, "Content Status")))) {
                    continue;
                }
            }
            else if (runtime.IsQNameEqual(children.Current, 375, 4) || runtime.IsQNameEqual(children.Current, 376, 4)) {
                continue;
            }
            ApplyCorePropertyTemplates(runtime, children.Current);
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// /office:document-meta/office:meta in the custom mode (ApplyCustomPropertyTemplates): the Properties element of
    /// docProps/custom.xml, one property (ApplyDefaultModeTemplates template 10, WriteCustomProperty) per user-defined field that the core
    /// and app parts do not take, numbered among those fields.
    /// </summary>
    private static void WriteCustomProperties(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator fields = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        output.WriteStartElement(string.Empty, "Properties", "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");
        output.WriteNamespaceDeclaration("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
        int position = 0;
        fields.Create(current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(4));
        while (fields.MoveNext()) {
            if (IsCustomField(runtime, fields.Current)) {
                position = (position + 1);
                ApplyDefaultModeTemplates(runtime, fields.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position));
            }
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// The predicate of ApplyDefaultModeTemplates's template 10: a meta:user-defined field with a name that is none of
    /// those that app.xml (Company, Manager, HyperlinkBase) and core.xml (Category, Content Status)
    /// take.
    /// </summary>
    private static bool IsCustomField(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator field) {
        System.Xml.XPath.XPathNavigator nameNav = null;
        nameNav = SyncToNavigator(nameNav, field);
        if (!nameNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4))) {
            return false;
        }
        string name = nameNav.Value;
        return !string.Equals(name, "") && !string.Equals(name, "Company") && !string.Equals(name, "Manager")
            && !string.Equals(name, "HyperlinkBase") && !string.Equals(name, "Category") && !string.Equals(name, "Content Status");
    }

    /// <summary>
    /// An ODF date or date-time as a W3CDTF date-time in UTC: the date and time to the second, with
    /// the fraction of seconds and any zone dropped, then 'Z'; a date alone gets midnight.
    /// </summary>
    private static string W3cdtf(string value) {
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(value, "T")) {
            return string.Concat(System.Xml.Xsl.Runtime.XsltFunctions.Substring(value, 1d, 19d), "Z");
        }
        return string.Concat(value, "T00:00:00Z");
    }

    /// <summary>Writes one core property element holding the string value of the matched element.</summary>
    private static void WriteCoreProperty(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string prefix, string localName, string ns, string value) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement(prefix, localName, ns);
        output.WriteString(value);
        output.WriteEndElement();
    }

    /// <summary>A W3CDTF date property (dcterms:created, dcterms:modified) from an ODF date-time.</summary>
    private static void WriteCoreDate(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string localName, string value) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("dcterms", localName, "http://purl.org/dc/terms/");
        output.WriteStartAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteString("dcterms:W3CDTF");
        output.WriteEndAttribute();
        output.WriteString(W3cdtf(value));
        output.WriteEndElement();
    }

    /// <summary>meta:initial-creator in the core mode: dc:creator.</summary>
    private static void WriteCoreCreator(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "dc", "creator", "http://purl.org/dc/elements/1.1/", current.Value);
    }

    /// <summary>
    /// meta:keyword in the core mode: the first one writes cp:keywords with every keyword of
    /// office:meta, separated by ", " (ODF holds one keyword per element, core.xml one list).
    /// </summary>
    private static void WriteCoreKeywords(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.XPath.XPathNavigator sibling = null;
        sibling = SyncToNavigator(sibling, current);
        while (sibling.MoveToPrevious()) {
            if (sibling.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(sibling, 369, 4)) {
                return;
            }
        }
        System.Text.StringBuilder keywords = new System.Text.StringBuilder(current.Value);
        sibling = SyncToNavigator(sibling, current);
        while (sibling.MoveToNext()) {
            if (sibling.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(sibling, 369, 4)) {
                keywords.Append(", ").Append(sibling.Value);
            }
        }
        WriteCoreProperty(runtime, "cp", "keywords", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties", keywords.ToString());
    }

    /// <summary>dc:subject in the core mode.</summary>
    private static void WriteCoreSubject(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "dc", "subject", "http://purl.org/dc/elements/1.1/", current.Value);
    }

    /// <summary>dc:creator (who saved the document last) in the core mode: cp:lastModifiedBy.</summary>
    private static void WriteCoreLastModifiedBy(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "cp", "lastModifiedBy", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties", current.Value);
    }

    /// <summary>dc:language in the core mode.</summary>
    private static void WriteCoreLanguage(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "dc", "language", "http://purl.org/dc/elements/1.1/", current.Value);
    }

    /// <summary>dc:title in the core mode.</summary>
    private static void WriteCoreTitle(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "dc", "title", "http://purl.org/dc/elements/1.1/", current.Value);
    }

    /// <summary>meta:creation-date in the core mode: dcterms:created.</summary>
    private static void WriteCoreCreated(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreDate(runtime, "created", current.Value);
    }

    /// <summary>dc:description in the core mode.</summary>
    private static void WriteCoreDescription(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "dc", "description", "http://purl.org/dc/elements/1.1/", current.Value);
    }

    /// <summary>meta:editing-cycles in the core mode: cp:revision.</summary>
    private static void WriteCoreRevision(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "cp", "revision", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties", current.Value);
    }

    /// <summary>dc:identifier in the core mode.</summary>
    private static void WriteCoreIdentifier(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "dc", "identifier", "http://purl.org/dc/elements/1.1/", current.Value);
    }

    /// <summary>dc:date (when the document was saved last) in the core mode: dcterms:modified.</summary>
    private static void WriteCoreModified(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreDate(runtime, "modified", current.Value);
    }

    /// <summary>The user-defined field Category in the core mode: cp:category.</summary>
    private static void WriteCoreCategory(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "cp", "category", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties", current.Value);
    }

    /// <summary>The user-defined field Content Status in the core mode: cp:contentStatus.</summary>
    private static void WriteCoreContentStatus(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteCoreProperty(runtime, "cp", "contentStatus", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties", current.Value);
    }

    /// <summary>
    /// meta:editing-duration in the core mode: nothing (core.xml has no counterpart; app.xml's
    /// TotalTime takes it), so that its text is not copied.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> CoreEditingDurationNodes(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        return System.Xml.Xsl.Runtime.XmlQueryNodeSequence.Empty;
    }

    /// <summary>
    /// meta:generator in the core mode: nothing (app.xml's Application comes from the generator
    /// parameter), so that its text is not copied.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> CoreGeneratorNodes(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        return System.Xml.Xsl.Runtime.XmlQueryNodeSequence.Empty;
    }

    /// <summary>
    /// One user-defined field as a custom property: fmtid, pid (position + 1, so from 2 upwards),
    /// name, and one vt: value chosen by meta:value-type: float → r8, date → filetime (W3CDTF),
    /// boolean → bool, anything else → lpwstr.
    /// </summary>
    private static void WriteCustomProperty(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, double position) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.XPath.XPathNavigator nameNav = null;
        System.Xml.XPath.XPathNavigator typeNav = null;
        output.WriteStartElement(string.Empty, "property", "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");
        output.WriteStartAttributeUnchecked("fmtid");
        output.WriteStringUnchecked("{D5CDD505-2E9C-101B-9397-08002B2CF9AE}");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("pid");
        output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString((position + 1d)));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("name");
        nameNav = SyncToNavigator(nameNav, current);
        output.WriteStringUnchecked(nameNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) ? nameNav.Value : "");
        output.WriteEndAttributeUnchecked();
        typeNav = SyncToNavigator(typeNav, current);
        string valueType = typeNav.MoveToAttribute("value-type", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0") ? typeNav.Value : "";
        string value = current.Value;
        if (string.Equals(valueType, "float")) {
            output.WriteStartElement("vt", "r8", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
        }
        else if (string.Equals(valueType, "date")) {
            output.WriteStartElement("vt", "filetime", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
            value = W3cdtf(value);
        }
        else if (string.Equals(valueType, "boolean")) {
            output.WriteStartElement("vt", "bool", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
        }
        else {
            output.WriteStartElement("vt", "lpwstr", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
        }
        output.WriteString(value);
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>Writes one app.xml statistic element holding the attribute's value.</summary>
    private static void WriteStatistic(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string localName, System.Xml.XPath.XPathNavigator attribute) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement(string.Empty, localName, "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
        output.WriteString(attribute.Value);
        output.WriteEndElement();
    }

    /// <summary>@meta:page-count: Pages.</summary>
    private static void WriteAppPages(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteStatistic(runtime, "Pages", current);
    }

    /// <summary>@meta:word-count: Words.</summary>
    private static void WriteAppWords(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteStatistic(runtime, "Words", current);
    }

    /// <summary>@meta:character-count: Characters.</summary>
    private static void WriteAppCharacters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteStatistic(runtime, "Characters", current);
    }

    /// <summary>@meta:row-count: Lines.</summary>
    private static void WriteAppLines(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteStatistic(runtime, "Lines", current);
    }

    /// <summary>@meta:paragraph-count: Paragraphs.</summary>
    private static void WriteAppParagraphs(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        WriteStatistic(runtime, "Paragraphs", current);
    }

    /// <summary>
    /// meta:document-statistic: applies the templates to those of its attributes that app.xml has
    /// an element for (page, word, character, row and paragraph counts), numbered.
    /// </summary>
    private static void WriteAppStatistics(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.AttributeIterator attributes = default(System.Xml.Xsl.Runtime.AttributeIterator);
        int position = 0;
        attributes.Create(current);
        while (attributes.MoveNext()) {
            System.Xml.XPath.XPathNavigator attribute = attributes.Current;
            if (runtime.IsQNameEqual(attribute, 391, 4) || runtime.IsQNameEqual(attribute, 390, 4) || runtime.IsQNameEqual(attribute, 389, 4)
                        || runtime.IsQNameEqual(attribute, 388, 4) || runtime.IsQNameEqual(attribute, 387, 4)) {
                position = (position + 1);
                ApplyDefaultModeTemplates(runtime, attribute, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position));
            }
        }
    }

    /// <summary>app.xml's Application: the value of the generator parameter.</summary>
    private static void WriteApplication(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> generator) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement(string.Empty, "Application", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
        output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(generator));
        output.WriteEndElement();
    }

    /// <summary>
    /// app.xml from meta.xml's office:meta: TotalTime (whole minutes of meta:editing-duration), and
    /// Company, Manager and HyperlinkBase from the non-empty user-defined fields of those names.
    /// </summary>
    private static void WriteAppMetaProperties(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator metas = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator durations = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator fields = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nameNav = null;
        System.Xml.XPath.XPathNavigator meta = runtime.ExternalContext.GetDataSource("meta.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl");
        if (meta == null) {
            return;
        }
        documents.Create(meta, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            metas.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (metas.MoveNext()) {
                durations.Create(metas.Current, runtime.GetAtomizedName(366), runtime.GetAtomizedName(4));
                if (durations.MoveNext()) {
                    output.WriteStartElement(string.Empty, "TotalTime", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
                    output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(DurationMinutes(durations.Current.Value)));
                    output.WriteEndElement();
                }
                foreach (string name in new string[] { "Company", "Manager", "HyperlinkBase" }) {
                    fields.Create(metas.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(4));
                    while (fields.MoveNext()) {
                        nameNav = SyncToNavigator(nameNav, fields.Current);
                        if (nameNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(4)) && string.Equals(nameNav.Value, name)
                                    && !string.Equals(fields.Current.Value, "")) {
                            output.WriteStartElement(string.Empty, name, "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
                            output.WriteString(fields.Current.Value);
                            output.WriteEndElement();
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Whole minutes of an ISO 8601 duration such as PT1H23M45S or P2DT3H: days, hours and minutes
    /// (seconds are dropped; the M after the T is minutes).
    /// </summary>
    private static double DurationMinutes(string duration) {
        double minutes = 0;
        double number = 0;
        bool inTime = false;
        foreach (char c in duration) {
            if (c >= '0' && c <= '9') {
                number = number * 10 + (c - '0');
                continue;
            }
            if (c == 'T') {
                inTime = true;
            }
            else if (c == 'D') {
                minutes += number * 1440;
            }
            else if (c == 'H' && inTime) {
                minutes += number * 60;
            }
            else if (c == 'M' && inTime) {
                minutes += number;
            }
            number = 0;
        }
        return minutes;
    }
}
