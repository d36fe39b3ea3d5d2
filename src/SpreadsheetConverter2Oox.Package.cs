/*
 * Builds the output workbook package as one pzip:archive element, with one pzip:entry per part.
 * WriteArchive drives the run: it counts the spreadsheet's tables, checks for meta.xml and custom
 * properties, then writes the content types, the package and workbook relationships and each part
 * in turn. The same three facts (sheet count, meta present, custom properties present) decide what
 * goes into all three listings, so every declared part is also written. Part ids must agree across
 * methods: worksheet relationship ids written here are "rId" plus the sheet number, and
 * WriteWorkbookSheets writes r:id with that same pattern.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {
    private const string PackageStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl";
    private const string ZipNamespace = "urn:lanlebex:xmlns:post-processings:zip";
    private const string ContentTypesNamespace = "http://schemas.openxmlformats.org/package/2006/content-types";
    private const string RelationshipsNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";
    private const string DocumentRelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

    /// <summary>
    /// The root template for the driver document: the archive with one entry per part of the
    /// workbook package, the worksheets through WriteWorksheets.
    /// </summary>
    private static void WriteArchive(XmlQueryRuntime runtime, XPathNavigator current) {
        XmlQueryOutput output = runtime.Output;
        // A double, like the loop counters below, so that XsltConvert.ToString turns each sheet
        // number into plain digits (2 gives "2") for part names and ids.
        double sheets = TableCount(runtime);
        // When meta.xml is absent this is null, and core.xml is then left out of the content
        // types, the package relationships and the entries alike.
        XPathNavigator meta = runtime.ExternalContext.GetDataSource("meta.xml", PackageStylesheetUri);
        // Custom properties are written only when the flag's value is exactly the string "1"; any
        // other value counts as absent.
        bool custom = string.Equals(HasCustomProperties(runtime).Value, "1");
        output.WriteStartElement("pzip", "archive", ZipNamespace);
        output.WriteStartAttributeUnchecked("pzip", "target", ZipNamespace);
        // The archive's target is the output file name, converted with the XPath string rules.
        output.WriteStringUnchecked(XsltConvert.ToString(outputFile(runtime)));
        output.WriteEndAttributeUnchecked();

        // The content types are written first; every part written later needs either an Override
        // here or a matching Default extension.
        StartEntry(runtime, "[Content_Types].xml");
        output.WriteStartElement("", "Types", ContentTypesNamespace);
        WriteDefault(runtime, "rels", "application/vnd.openxmlformats-package.relationships+xml");
        WriteDefault(runtime, "xml", "application/xml");
        // The VML drawings written per sheet further down are covered by this extension Default,
        // so the sheet loop adds Overrides only for the comment parts.
        WriteDefault(runtime, "vml", "application/vnd.openxmlformats-officedocument.vmlDrawing");
        WriteOverride(runtime, "/xl/workbook.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
        WriteOverride(runtime, "/xl/sharedStrings.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml");
        WriteOverride(runtime, "/docProps/app.xml", "application/vnd.openxmlformats-officedocument.extended-properties+xml");
        if (meta != null) {
            WriteOverride(runtime, "/docProps/core.xml", "application/vnd.openxmlformats-package.core-properties+xml");
        }
        if (custom) {
            WriteOverride(runtime, "/docProps/custom.xml", "application/vnd.openxmlformats-officedocument.custom-properties+xml");
        }
        WriteOverride(runtime, "/xl/styles.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml");
        // Worksheets are numbered from 1 up to the table count, so sheet 2 becomes
        // "/xl/worksheets/sheet2.xml"; with zero tables the loop does not run.
        for (double sheet = 1; sheet <= sheets; sheet++) {
            WriteOverride(runtime, string.Concat("/xl/worksheets/sheet", XsltConvert.ToString(sheet), ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
            // SheetHasNotes is asked again for the same sheet in the entry loop below, so a
            // comments part is declared exactly when it is written.
            if (SheetHasNotes(runtime, sheet)) {
                WriteOverride(runtime, string.Concat("/xl/comments", XsltConvert.ToString(sheet), ".xml"), "application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml");
            }
        }
        WriteRevisionOverrides(runtime);
        WriteChartContentTypes(runtime);
        // Pivot and query table parts pass through three times, each with a different form
        // argument: content types here, workbook relationships and then the entries themselves.
        // The same parts therefore appear in all three listings.
        WritePivotParts(runtime, PivotContentTypeForm);
        WriteQueryTableParts(runtime, PivotContentTypeForm);
        // The first end closes Types and the second closes the entry StartEntry opened.
        output.WriteEndElement();
        output.WriteEndElement();

        StartEntry(runtime, "_rels/.rels");
        output.WriteStartElement("", "Relationships", RelationshipsNamespace);
        // The package relationship ids are fixed; rId3 and rId4 are written only under the same
        // conditions as their parts.
        WriteRelationship(runtime, "rId1", DocumentRelationshipsNamespace + "/officeDocument", "xl/workbook.xml");
        WriteRelationship(runtime, "rId2", DocumentRelationshipsNamespace + "/extended-properties", "docProps/app.xml");
        if (meta != null) {
            WriteRelationship(runtime, "rId3", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", "docProps/core.xml");
        }
        if (custom) {
            WriteRelationship(runtime, "rId4", DocumentRelationshipsNamespace + "/custom-properties", "docProps/custom.xml");
        }
        output.WriteEndElement();
        output.WriteEndElement();

        StartEntry(runtime, "docProps/app.xml");
        WriteExtendedProperties(runtime);
        // Only one end element follows, which closes the entry; the part's own root element comes
        // from WriteExtendedProperties.
        output.WriteEndElement();

        if (meta != null) {
            StartEntry(runtime, "docProps/core.xml");
            ApplyDocumentMetaTemplates(runtime, meta, false);
            output.WriteEndElement();
        }

        if (custom) {
            StartEntry(runtime, "docProps/custom.xml");
            // This is the same call as for core.xml, but with the flag set to true, and it writes
            // the custom-properties part from the same meta source.
            ApplyDocumentMetaTemplates(runtime, meta, true);
            output.WriteEndElement();
        }

        StartEntry(runtime, "xl/workbook.xml");
        WriteWorkbookPart(runtime);
        output.WriteEndElement();

        StartEntry(runtime, "xl/_rels/workbook.xml.rels");
        output.WriteStartElement("", "Relationships", RelationshipsNamespace);
        // Ids run rId1..rIdN in sheet order, which is the form WriteWorkbookSheets uses for each
        // sheet's r:id. The other workbook relationships use named ids so they cannot collide with
        // a sheet number.
        for (double sheet = 1; sheet <= sheets; sheet++) {
            WriteRelationship(runtime, string.Concat("rId", XsltConvert.ToString(sheet)), DocumentRelationshipsNamespace + "/worksheet", string.Concat("worksheets/sheet", XsltConvert.ToString(sheet), ".xml"));
        }
        WriteRelationship(runtime, "rIdSharedStrings", DocumentRelationshipsNamespace + "/sharedStrings", "sharedStrings.xml");
        WriteRevisionHeadersRelationship(runtime);
        WriteRelationship(runtime, "rIdStyles", DocumentRelationshipsNamespace + "/styles", "styles.xml");
        WritePivotParts(runtime, PivotWorkbookRelationshipForm);
        WriteQueryTableParts(runtime, PivotWorkbookRelationshipForm);
        output.WriteEndElement();
        output.WriteEndElement();

        StartEntry(runtime, "xl/sharedStrings.xml");
        WriteSharedStringTable(runtime);
        output.WriteEndElement();

        StartEntry(runtime, "xl/styles.xml");
        WriteStyleSheet(runtime);
        output.WriteEndElement();

        // Worksheet entries come from WriteWorksheets. The loop after it adds, for each sheet with
        // notes, both a comments entry and a VML drawing entry.
        WriteWorksheets(runtime);
        for (double sheet = 1; sheet <= sheets; sheet++) {
            if (SheetHasNotes(runtime, sheet)) {
                WriteSheetCommentsEntry(runtime, sheet);
                WriteVmlDrawingEntry(runtime, sheet);
            }
        }
        WriteRevisionParts(runtime);
        WriteChartEntries(runtime);
        WritePivotParts(runtime, PivotEntriesForm);
        WriteQueryTableParts(runtime, PivotEntriesForm);
        // This closes the pzip:archive element opened at the start.
        output.WriteEndElement();
    }

    /// <summary>Opens a pzip:entry for the part at target; the caller writes its root element and closes the entry.</summary>
    private static void StartEntry(XmlQueryRuntime runtime, string target) {
        // It writes only the start tag and target attribute. The element stays open, so each
        // caller must write exactly one matching end for it after the part's content.
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("pzip", "entry", ZipNamespace);
        output.WriteStartAttributeUnchecked("pzip", "target", ZipNamespace);
        output.WriteStringUnchecked(target);
        output.WriteEndAttributeUnchecked();
    }

    private static void WriteDefault(XmlQueryRuntime runtime, string extension, string contentType) {
        XmlQueryOutput output = runtime.Output;
        // Extension and ContentType are written without a namespace, as unprefixed attributes on
        // the Default element.
        output.WriteStartElement("", "Default", ContentTypesNamespace);
        output.WriteStartAttributeUnchecked("Extension");
        output.WriteStringUnchecked(extension);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("ContentType");
        output.WriteStringUnchecked(contentType);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    private static void WriteOverride(XmlQueryRuntime runtime, string partName, string contentType) {
        XmlQueryOutput output = runtime.Output;
        // PartName is passed through as given; the callers supply absolute names starting with
        // "/".
        output.WriteStartElement("", "Override", ContentTypesNamespace);
        output.WriteStartAttributeUnchecked("PartName");
        output.WriteStringUnchecked(partName);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("ContentType");
        output.WriteStringUnchecked(contentType);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    private static void WriteRelationship(XmlQueryRuntime runtime, string id, string type, string target) {
        XmlQueryOutput output = runtime.Output;
        // Target is relative; package-level callers pass paths such as "xl/workbook.xml" and
        // workbook-level callers pass paths such as "styles.xml".
        output.WriteStartElement("", "Relationship", RelationshipsNamespace);
        output.WriteStartAttributeUnchecked("Id");
        output.WriteStringUnchecked(id);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("Type");
        output.WriteStringUnchecked(type);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("Target");
        output.WriteStringUnchecked(target);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    /// <summary>The number of table:table elements of content.xml's spreadsheet.</summary>
    private static double TableCount(XmlQueryRuntime runtime) {
        // The count stays 0 when content.xml is unavailable, and then every per-sheet loop in
        // WriteArchive is skipped.
        double count = 0;
        XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", PackageStylesheetUri);
        if (content != null) {
            // Each nesting level walks the element children that match one atomized name. The
            // count therefore takes in every table under every matching container in every
            // matching body and spreadsheet, not just the first one.
            ElementContentIterator bodies = default(ElementContentIterator);
            bodies.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                ElementContentIterator spreadsheets = default(ElementContentIterator);
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    ElementContentIterator containers = default(ElementContentIterator);
                    containers.Create(spreadsheets.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (containers.MoveNext()) {
                        ElementContentIterator tables = default(ElementContentIterator);
                        tables.Create(containers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                        while (tables.MoveNext()) {
                            count++;
                        }
                    }
                }
            }
        }
        return count;
    }

    /// <summary>
    /// The workbook children before sheets: the book view, whose active tab is the table that
    /// settings.xml names as ActiveTable.
    /// </summary>
    private static void WriteBookViews(XmlQueryRuntime runtime, XPathNavigator body) {
        XmlQueryOutput output = runtime.Output;
        // One navigator is reused across tables; SyncToNavigator repositions it to each table
        // instead of cloning.
        XPathNavigator name = null;
        output.WriteStartElement("", "bookViews", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteStartElement("", "workbookView", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        XPathNavigator settings = runtime.ExternalContext.GetDataSource("settings.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
        if (settings != null) {
            // Only the first ActiveTable item is used, because of the break at the end of the loop
            // body.
            foreach (XPathNavigator item in ConfigItemKeyDefinition2(runtime, settings, "ActiveTable")) {
                // Position is zero-based and keeps counting across containers. If the named table
                // is the third one found, activeTab is "2".
                int position = 0;
                ElementContentIterator containers = default(ElementContentIterator);
                containers.Create(body, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (containers.MoveNext()) {
                    ElementContentIterator tables = default(ElementContentIterator);
                    tables.Create(containers.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                    while (tables.MoveNext()) {
                        name = SyncToNavigator(name, tables.Current);
                        // When no table's name equals the setting, or settings.xml is missing, no
                        // activeTab attribute is written. The workbookView is then left with no
                        // attributes at all.
                        if (name.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) && string.Equals(name.Value, item.Value)) {
                            output.WriteStartAttributeUnchecked("activeTab");
                            // The attribute is added while workbookView is still open and has no
                            // children, which is the only point where an attribute may be written.
                            output.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(position)));
                            output.WriteEndAttributeUnchecked();
                        }
                        position++;
                    }
                }
                break;
            }
        }
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>
    /// office:spreadsheet in the default mode: the sheets of the workbook, each named through WriteUniqueSheetName
    /// from its table name without the characters a sheet name may not hold, cut to 31.
    /// </summary>
    private static void WriteWorkbookSheets(XmlQueryRuntime runtime, XPathNavigator spreadsheet) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput nameOutput;
        XPathNavigator name = null;
        // Position is one-based here, because it is incremented before each sheet is written. That
        // keeps sheetId and the "rId" suffix equal to the worksheet numbers used in WriteArchive.
        int position = 0;
        output.WriteStartElement("", "sheets", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        ElementContentIterator tables = default(ElementContentIterator);
        tables.Create(spreadsheet, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
        while (tables.MoveNext()) {
            position++;
            output.WriteStartElement("", "sheet", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttributeUnchecked("name");
            name = SyncToNavigator(name, tables.Current);
            // A table with no name attribute starts from the empty string.
            string tableName = name.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(10)) ? name.Value : "";
            // The sheet name is built in a separate result tree, and its string value is then
            // written as the name attribute. Whatever WriteUniqueSheetName emits therefore ends up
            // as text only.
            runtime.StartRtfConstruction(PackageStylesheetUri, out nameOutput);
            // Translate drops every * \ / [ ] : ' ? character, and Substring keeps characters 1 to
            // 31. For example, "Q1/Q2 [draft]" becomes "Q1Q2 draft". The position goes along with
            // the table so that WriteUniqueSheetName can tell sheets apart.
            WriteUniqueSheetName(runtime, tables.Current, runtime.TextRtfConstruction(XsltFunctions.Substring(XsltFunctions.Translate(tableName, "*\\/[]:'?", ""), 1, 31), PackageStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position)), PackageStylesheetUri));
            output.WriteStringUnchecked(runtime.EndRtfConstruction(out nameOutput).Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("sheetId");
            output.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(position)));
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("r", "id", DocumentRelationshipsNamespace);
            output.WriteStringUnchecked(string.Concat("rId", XsltConvert.ToString(XsltConvert.ToDouble(position))));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        // The sheets element is closed before definedNames and pivotCaches are written, because
        // the workbook schema puts both of them after sheets.
        output.WriteEndElement();
        WriteDefinedNames(runtime, spreadsheet);
        WritePivotCaches(runtime);
    }
}
