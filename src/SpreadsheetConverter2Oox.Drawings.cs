/*
 * Builds the drawing side of the converted workbook from the sheets of content.xml, writing
 * straight into the runtime's output: per sheet with frames a drawing part and its relationships,
 * per chart frame a chart part and its relationships, and the matching content-type entries.
 * DrawingFrames and ChartFrames pick the frames; WriteDrawingAnchor turns each into an anchor and
 * branches to WriteDrawingShape for pictures and text boxes or WriteChartFrame for charts. Chart
 * numbers must agree in four places: ChartFramesBefore plus position in the drawing and
 * relationship parts, and a running counter in WriteChartEntries and WriteChartContentTypes. A
 * picture's id comes from GenerateId on its image node, so the blip and its relationship share it.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

/*
 * The drawing part of a sheet (xl/drawings/drawing{sheetNum}.xml, written by WriteWorksheetDrawingEntry; WriteDrawingRelationshipsEntry writes its
 * relationships): one anchor per draw:frame of the sheet that holds an embedded chart object, a
 * draw:image (a picture) or a draw:text-box. The anchor offsets come from AnchorFromColumnOffset/AnchorFromRowOffset (from: svg:x/svg:y)
 * and AnchorToColumnOffset/AnchorToRowOffset (to: table:end-x/end-y), which convert lengths with LengthInEnglishMetricUnits. Chart frames are numbered in
 * document order over the whole content.xml: frame N goes to xl/charts/chart{N}.xml, with the
 * relationship id rId{N} in its drawing part; a picture's relationship id is the generated id of
 * its draw:image, its copy xl/media/{id}{file name}.
 */
public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI passed to every result-tree-fragment construction and GetDataSource call below, so
    /// relative names such as a chart folder's content.xml are resolved against it.
    /// </summary>
    const string DrawingStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl";
    /// <summary>
    /// Namespace URIs of the DrawingML output; WriteWorksheetDrawing binds the xdr, a, c and r
    /// prefixes to these once on the root element.
    /// </summary>
    const string SpreadsheetDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
    const string DrawingMainNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";
    const string ChartNamespace = "http://schemas.openxmlformats.org/drawingml/2006/chart";
    const string OfficeRelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

    /// <summary>Writes a length (svg:x, svg:y, table:end-x, table:end-y, svg:width …) in EMU: 914400 per inch.</summary>
    private static void LengthInEnglishMetricUnits(XmlQueryRuntime runtime, IList<XPathNavigator> nodes) {
        XmlQueryOutput output = runtime.Output;
        string value = FirstNodeValue(runtime, nodes);
        string result;
        // The unit is found by substring test, and the number before it is scaled and rounded to a
        // whole EMU, e.g. "2.5cm" gives 2.5 × 360000 = 900000 and "0.5in" gives 457200.
        if (XsltFunctions.Contains(value, "cm")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "cm")) * 360000));
        }
        else if (XsltFunctions.Contains(value, "mm")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "mm")) * 36000));
        }
        else if (XsltFunctions.Contains(value, "in")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "in")) * 914400));
        }
        else if (XsltFunctions.Contains(value, "dpt")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "dpt")) * 12700));
        }
        else if (XsltFunctions.Contains(value, "pt")) {
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "pt")) * 12700));
        }
        else if (XsltFunctions.Contains(value, "pica")) {
            // One pica is 12 points, so 152400 = 12 × 12700; e.g. "2pica" gives 304800.
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "pica")) * 152400));
        }
        else if (XsltFunctions.Contains(value, "px")) {
            // A pixel counts as 9525 EMU, i.e. 96 per inch; "10px" gives 95250.
            result = XsltConvert.ToString(XsltFunctions.Round(XsltConvert.ToDouble(XsltFunctions.SubstringBefore(value, "px")) * 9525));
        }
        else if (string.Equals(value, "")) {
            result = "0";
        }
        else {
            // A value with none of the units above, e.g. a bare "100", is written unchanged.
            result = value;
        }
        // Written unchecked because the caller has already opened the element content or attribute
        // (colOff, cx …) the value belongs to.
        output.WriteStringUnchecked(result);
    }

    /// <summary>Body of xl/drawings/drawing{n}.xml: the drawing frames of table sheetNum of content.xml, in the ApplyDrawingFrameTemplates mode.</summary>
    private static void WriteWorksheetDrawing(XmlQueryRuntime runtime, XPathNavigator sheetNum) {
        XmlQueryOutput output = runtime.Output;
        // Namespace declarations go on the root so every anchor, picture and chart below reuses
        // the prefixes instead of redeclaring them.
        output.WriteStartElement("xdr", "wsDr", SpreadsheetDrawingNamespace);
        output.WriteNamespaceDeclaration("a", DrawingMainNamespace);
        output.WriteNamespaceDeclaration("r", OfficeRelationshipsNamespace);
        output.WriteNamespaceDeclaration("c", ChartNamespace);
        // sheetNum holds the 1-based sheet number as text; when no table has that number the part
        // is an empty wsDr.
        XPathNavigator table = SheetTable(runtime, XsltConvert.ToDouble(sheetNum.Value));
        if (table != null) {
            IList<XPathNavigator> frames = DrawingFrames(runtime, table);
            // Charts are numbered over the whole document, so this sheet starts from the chart
            // frames of the tables before it; with two charts earlier and frames chart, picture,
            // chart here, the charts become chart 3 and chart 4.
            double chartCount = ChartFramesBefore(runtime, table);
            for (int position = 0; position < frames.Count; position++) {
                // position is passed 1-based and the running chart count as a one-item sequence,
                // the form the template mode takes its parameter in.
                ApplyDrawingFrameTemplates(runtime, frames[position], XsltConvert.ToDouble(position + 1), XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.DoubleToAtomicValue(chartCount, 2, runtime)), sheetNum);
                // The count grows only after the frame is written, so each chart frame sees the
                // number of charts before it; frames without a picture or text box here are chart
                // frames.
                chartCount += DrawingShape(runtime, frames[position]) == null ? 1d : 0d;
            }
        }
        output.WriteEndElement();
    }

    /// <summary>No-parameter dispatcher of the ApplyDrawingFrameTemplates mode: draw:frame → WriteDrawingAnchor, otherwise the built-in rule.</summary>
    private static void ApplyDrawingFrameTemplatesWithoutParameters(XmlQueryRuntime runtime, XPathNavigator parameter0, double parameter1) {
        XmlQueryOutput output = runtime.Output;
        // A matching element goes straight to WriteDrawingAnchor; the chart count is given as an
        // empty string since this dispatcher has none.
        if (parameter0.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(parameter0, 58, 54)) {
            WriteDrawingAnchor(runtime, parameter0, parameter1, XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.StringToAtomicValue("", 1, runtime)));
            return;
        }
        ContentIterator contentIter = default(ContentIterator);
        // Node-type bit test: nodes of the types outside this mask have their children walked in
        // turn, each with its 1-based position, the same way the built-in template rule recurses.
        if ((1 << (int)parameter0.NodeType & 508) == 0) {
            int position = 0;
            contentIter.Create(parameter0);
            while (contentIter.MoveNext()) {
                position = position + 1;
                ApplyDrawingFrameTemplatesWithoutParameters(runtime, contentIter.Current, XsltConvert.ToDouble(position));
            }
        }
        else if ((1 << (int)parameter0.NodeType & 395) == 0) {
            output.WriteString(parameter0.Value);
        }
    }

    /// <summary>
    /// One drawing frame in the ApplyDrawingFrameTemplates mode: a two-cell anchor (cell-anchored frame with table:end-cell-address)
    /// or a one-cell anchor with the frame's size, holding the frame's picture or text box, else the
    /// graphic frame of chart {chartCount + 1} (chartCount: the chart frames before it).
    /// </summary>
    private static void WriteDrawingAnchor(XmlQueryRuntime runtime, XPathNavigator frame, double position, IList<XPathItem> chartCount) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator cell = frame.Clone();
        // The frame counts as placed in a cell only when its parent is one of the two cell element
        // names; CellColumnIndex and CellRowIndex then read that parent.
        bool inCell = cell.MoveToParent() && (runtime.IsQNameEqual(cell, 33, 10) || runtime.IsQNameEqual(cell, 189, 10));
        XPathNavigator endCell = frame.Clone();
        // A two-cell anchor also needs the end-cell attribute on the frame; endCell is left on
        // that attribute for the "to" part.
        bool twoCell = inCell && endCell.MoveToAttribute(runtime.GetAtomizedName(248), runtime.GetAtomizedName(10));
        output.WriteStartElement("xdr", twoCell ? "twoCellAnchor" : "oneCellAnchor", SpreadsheetDrawingNamespace);
        output.WriteStartElement("xdr", "from", SpreadsheetDrawingNamespace);
        output.WriteStartElement("xdr", "col", SpreadsheetDrawingNamespace);
        // A frame that is not in a cell is anchored at column 0 and row 0, its offsets still
        // coming from the frame's own coordinates.
        output.WriteString(XsltConvert.ToString(inCell ? CellColumnIndex(runtime, cell) : 0d));
        output.WriteEndElement();
        output.WriteStartElement("xdr", "colOff", SpreadsheetDrawingNamespace);
        // The offset helpers write raw text, so element content is started explicitly before they
        // run.
        output.StartElementContentUnchecked();
        AnchorFromColumnOffset(runtime, frame);
        output.WriteEndElement();
        output.WriteStartElement("xdr", "row", SpreadsheetDrawingNamespace);
        output.WriteString(XsltConvert.ToString(inCell ? CellRowIndex(runtime, cell) : 0d));
        output.WriteEndElement();
        output.WriteStartElement("xdr", "rowOff", SpreadsheetDrawingNamespace);
        output.StartElementContentUnchecked();
        AnchorFromRowOffset(runtime, frame);
        output.WriteEndElement();
        output.WriteEndElement();
        if (twoCell) {
            // The end address loses its "$" marks and then everything up to its last dot, e.g.
            // "Sheet1.$D$10" becomes "Sheet1.D10" and then "D10"; the loop also handles sheet
            // names that contain dots.
            string endAddress = XsltFunctions.Translate(endCell.Value, "$", "");
            while (XsltFunctions.Contains(endAddress, ".")) {
                endAddress = XsltFunctions.SubstringAfter(endAddress, ".");
            }
            XmlQueryItemSequence endItems = XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.StringToAtomicValue(endAddress, 1, runtime));
            // Each helper's result is captured in a result tree fragment; output is redirected by
            // the out parameter and must be restored by EndRtfConstruction before anything is
            // written to the anchor again.
            runtime.StartRtfConstruction(DrawingStylesheetUri, out output);
            ColumnNumberFromReference(runtime, endItems, "");
            XPathNavigator endColumn = runtime.EndRtfConstruction(out output);
            runtime.StartRtfConstruction(DrawingStylesheetUri, out output);
            RowNumberFromReference(runtime, endItems);
            XPathNavigator endRow = runtime.EndRtfConstruction(out output);
            output.WriteStartElement("xdr", "to", SpreadsheetDrawingNamespace);
            output.WriteStartElement("xdr", "col", SpreadsheetDrawingNamespace);
            // The column number from the fragment is read back as a number and reduced by one
            // before it is written as the "to" column.
            output.WriteString(XsltConvert.ToString(XsltConvert.ToDouble(endColumn.Value) - 1d));
            output.WriteEndElement();
            output.WriteStartElement("xdr", "colOff", SpreadsheetDrawingNamespace);
            output.StartElementContentUnchecked();
            AnchorToColumnOffset(runtime, frame);
            output.WriteEndElement();
            output.WriteStartElement("xdr", "row", SpreadsheetDrawingNamespace);
            output.WriteString(XsltConvert.ToString(XsltConvert.ToDouble(endRow.Value) - 1d));
            output.WriteEndElement();
            output.WriteStartElement("xdr", "rowOff", SpreadsheetDrawingNamespace);
            output.StartElementContentUnchecked();
            AnchorToRowOffset(runtime, frame);
            output.WriteEndElement();
            output.WriteEndElement();
        }
        else {
            // A one-cell anchor carries the frame's size instead of an end cell; a missing size
            // attribute gives an empty list, which the conversion writes as 0.
            output.WriteStartElement("xdr", "ext", SpreadsheetDrawingNamespace);
            output.WriteStartAttributeUnchecked("cx");
            LengthInEnglishMetricUnits(runtime, FrameAttribute(frame, runtime.GetAtomizedName(254), runtime.GetAtomizedName(68)));
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("cy");
            LengthInEnglishMetricUnits(runtime, FrameAttribute(frame, runtime.GetAtomizedName(71), runtime.GetAtomizedName(68)));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        // The first element of the frame decides the content: a picture or text box, otherwise the
        // frame is a chart frame, as DrawingFrames only keeps those kinds.
        XPathNavigator shape = DrawingShape(runtime, frame);
        if (shape != null) {
            WriteDrawingShape(runtime, frame, shape, position);
        }
        else {
            WriteChartFrame(runtime, frame, position, chartCount);
        }
        // The empty clientData closes each anchor, after the from/to or ext part and the drawn
        // object.
        output.WriteStartElement("xdr", "clientData", SpreadsheetDrawingNamespace);
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>The cNvPr of a frame: id position + 1, the frame's draw:name or else the given name.</summary>
    private static void WriteFrameName(XmlQueryRuntime runtime, XPathNavigator frame, double position, string otherName) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("xdr", "cNvPr", SpreadsheetDrawingNamespace);
        output.WriteStartAttributeUnchecked("id");
        // The id is position + 1, so the first frame of a sheet, position 1, gets id 2.
        output.WriteStringUnchecked(XsltConvert.ToString(position + 1d));
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("name");
        XPathNavigator name = frame.Clone();
        // The frame's name is used when present; otherwise pictures and text boxes get an empty
        // name and charts "Chart N".
        output.WriteString(name.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(54)) ? name.Value : otherName);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    /// <summary>
    /// A picture (xdr:pic, its blip the image relationship that WriteDrawingRelationships writes) or a text box (xdr:sp with
    /// one a:p per text:p: the text through WriteDrawingTextValue and WriteDrawingTextSpaces, an empty paragraph through WriteDrawingEndParagraphRunProperties), as a rectangle.
    /// </summary>
    private static void WriteDrawingShape(XmlQueryRuntime runtime, XPathNavigator frame, XPathNavigator shape, double position) {
        XmlQueryOutput output = runtime.Output;
        // DrawingShape only returns the two element names, so anything that is not a picture is
        // handled as a text box.
        bool picture = runtime.IsQNameEqual(shape, 208, 54);
        output.WriteStartElement("xdr", picture ? "pic" : "sp", SpreadsheetDrawingNamespace);
        output.WriteStartElement("xdr", picture ? "nvPicPr" : "nvSpPr", SpreadsheetDrawingNamespace);
        WriteFrameName(runtime, frame, position, "");
        output.WriteStartElement("xdr", picture ? "cNvPicPr" : "cNvSpPr", SpreadsheetDrawingNamespace);
        if (!picture) {
            output.WriteStartAttributeUnchecked("txBox");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
        output.WriteEndElement();
        if (picture) {
            output.WriteStartElement("xdr", "blipFill", SpreadsheetDrawingNamespace);
            output.WriteStartElement("a", "blip", DrawingMainNamespace);
            // A picture inside the package is embedded and one reached through ImageLink is
            // linked; in both cases the relationship id is the image node's generated id, the same
            // id WriteDrawingRelationships gives the relationship.
            output.WriteStartAttribute("r", ImageLink(ChartAttribute(runtime, shape, 43, 44)) == null ? "embed" : "link", OfficeRelationshipsNamespace);
            output.WriteString(runtime.GenerateId(shape));
            output.WriteEndAttribute();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        output.WriteStartElement("xdr", "spPr", SpreadsheetDrawingNamespace);
        output.WriteStartElement("a", "prstGeom", DrawingMainNamespace);
        output.WriteStartAttributeUnchecked("prst");
        output.WriteStringUnchecked("rect");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        output.WriteEndElement();
        if (!picture) {
            output.WriteStartElement("xdr", "txBody", SpreadsheetDrawingNamespace);
            output.WriteStartElement("a", "bodyPr", DrawingMainNamespace);
            output.WriteEndElement();
            ElementContentIterator paragraphs = default(ElementContentIterator);
            // Only the text box's direct paragraph children are visited, each becoming one a:p.
            paragraphs.Create(shape, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            while (paragraphs.MoveNext()) {
                output.WriteStartElement("a", "p", DrawingMainNamespace);
                // A paragraph with content becomes a single run whose one a:t holds all its text;
                // an empty paragraph still needs end-paragraph run properties.
                if (paragraphs.Current.HasChildren) {
                    output.WriteStartElement("a", "r", DrawingMainNamespace);
                    output.WriteStartElement("a", "t", DrawingMainNamespace);
                    WriteDrawingText(runtime, paragraphs.Current);
                    output.WriteEndElement();
                    output.WriteEndElement();
                }
                else {
                    WriteDrawingEndParagraphRunProperties(runtime);
                }
                output.WriteEndElement();
            }
            output.WriteEndElement();
        }
        output.WriteEndElement();
    }

    /// <summary>The text of a text box's paragraph: a text node through WriteDrawingTextValue, text:s through WriteDrawingTextSpaces, other elements by their content.</summary>
    private static void WriteDrawingText(XmlQueryRuntime runtime, XPathNavigator node) {
        // Space elements are expanded by WriteDrawingTextSpaces before the generic cases below.
        if (node.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(node, 20, 42)) {
            WriteDrawingTextSpaces(runtime, node);
            return;
        }
        // Node-type bit test: nodes of the masked types have their value written through
        // WriteDrawingTextValue.
        if ((1 << (int)node.NodeType & 112) != 0) {
            WriteDrawingTextValue(runtime, node);
            return;
        }
        // Any other node is walked recursively, so the text of nested elements is flattened, in
        // document order, into the paragraph's one run.
        ContentIterator children = default(ContentIterator);
        children.Create(node);
        while (children.MoveNext()) {
            WriteDrawingText(runtime, children.Current);
        }
    }

    /// <summary>The graphic frame of chart {chartCount + 1}.</summary>
    private static void WriteChartFrame(XmlQueryRuntime runtime, XPathNavigator frame, double position, IList<XPathItem> chartCount) {
        XmlQueryOutput output = runtime.Output;
        // The chart number is one past the charts before this frame, e.g. a count of 2 gives "3",
        // used in the default name and in rId3.
        string chartNumber = XsltConvert.ToString(XsltConvert.ToDouble(chartCount) + 1d);
        output.WriteStartElement("xdr", "graphicFrame", SpreadsheetDrawingNamespace);
        output.WriteStartAttributeUnchecked("macro");
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("xdr", "nvGraphicFramePr", SpreadsheetDrawingNamespace);
        WriteFrameName(runtime, frame, position, string.Concat("Chart ", chartNumber));
        output.WriteStartElement("xdr", "cNvGraphicFramePr", SpreadsheetDrawingNamespace);
        output.WriteEndElement();
        output.WriteEndElement();
        // Offset and size of the graphic frame are fixed zeros; the anchor's from/to or ext
        // elements written before this hold the placement.
        output.WriteStartElement("xdr", "xfrm", SpreadsheetDrawingNamespace);
        output.WriteStartElement("a", "off", DrawingMainNamespace);
        output.WriteStartAttributeUnchecked("x");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("y");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        output.WriteStartElement("a", "ext", DrawingMainNamespace);
        output.WriteStartAttributeUnchecked("cx");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("cy");
        output.WriteStringUnchecked("0");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteStartElement("a", "graphic", DrawingMainNamespace);
        output.WriteStartElement("a", "graphicData", DrawingMainNamespace);
        output.WriteStartAttributeUnchecked("uri");
        output.WriteStringUnchecked(ChartNamespace);
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("c", "chart", ChartNamespace);
        // The r:id must equal the Id that WriteDrawingRelationships writes for this chart, rId{N},
        // with N counted the same way.
        output.WriteStartAttribute("r", "id", OfficeRelationshipsNamespace);
        output.WriteString(string.Concat("rId", chartNumber));
        output.WriteEndAttribute();
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>
    /// Body of xl/drawings/_rels/drawing{ndx}.xml.rels: rId{N} → ../charts/chart{N}.xml per chart frame of
    /// table sheetNum, then per picture its image relationship and the copy of the image into xl/media.
    /// </summary>
    private static void WriteDrawingRelationships(XmlQueryRuntime runtime, XPathNavigator sheetNum, double ndx) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        XPathNavigator table = SheetTable(runtime, XsltConvert.ToDouble(sheetNum.Value));
        if (table != null) {
            // Relationship numbers continue the document-wide chart count: with three charts in
            // earlier tables and two here, this writes rId4 and rId5 pointing to chart4.xml and
            // chart5.xml.
            double chartCount = ChartFramesBefore(runtime, table);
            IList<XPathNavigator> frames = ChartFrames(runtime, table);
            for (int position = 1; position <= frames.Count; position++) {
                string chartNumber = XsltConvert.ToString(chartCount + position);
                output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                output.WriteStartAttributeUnchecked("Id");
                output.WriteStringUnchecked(string.Concat("rId", chartNumber));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("Type");
                output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("Target");
                output.WriteStringUnchecked(string.Concat("../charts/chart", chartNumber, ".xml"));
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
            }
            // Pictures follow the charts; text boxes and chart frames are skipped because they
            // need no image relationship.
            foreach (XPathNavigator frame in DrawingFrames(runtime, table)) {
                XPathNavigator image = DrawingShape(runtime, frame);
                if (image == null || !runtime.IsQNameEqual(image, 208, 54)) {
                    continue;
                }
                string source = ChartAttribute(runtime, image, 43, 44);
                // The media file name is the generated id followed by the href after its first
                // "/", so "Pictures/a.png" becomes that id plus "a.png", keeping names of equal
                // files from different pictures apart.
                string fileName = string.Concat(runtime.GenerateId(image), XsltFunctions.SubstringAfter(source, "/"));
                WriteImageRelationship(runtime, runtime.GenerateId(image), source, fileName);
            }
        }
        output.WriteEndElement();
    }


    /// <summary>
    /// The copy of a package picture into xl/media/{fileName} and its image relationship: id → ../media/{fileName}; a
    /// picture linked from outside the package gets no copy and an External relationship to its link (ImageLink).
    /// </summary>
    private static void WriteImageRelationship(XmlQueryRuntime runtime, string id, string source, string fileName) {
        XmlQueryOutput output = runtime.Output;
        string link = ImageLink(source);
        if (link == null) {
            // The copy instruction is written into the same output just before the relationship,
            // asking for the package picture to be placed under xl/media.
            output.WriteStartElement("pzip", "copy", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteStartAttributeUnchecked("pzip", "source", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteStringUnchecked(source);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
            output.WriteStringUnchecked(string.Concat("xl/media/", fileName));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
        output.WriteStartElement("", "Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
        output.WriteStartAttributeUnchecked("Id");
        output.WriteStringUnchecked(id);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("Type");
        output.WriteStringUnchecked("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image");
        output.WriteEndAttributeUnchecked();
        // A linked picture gets TargetMode External and its link as Target, with no copy; a
        // package picture points to its copy under ../media.
        if (link != null) {
            output.WriteStartAttributeUnchecked("TargetMode");
            output.WriteStringUnchecked("External");
            output.WriteEndAttributeUnchecked();
        }
        output.WriteStartAttributeUnchecked("Target");
        output.WriteString(link ?? string.Concat("../media/", fileName));
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    /// <summary>
    /// The link of a picture whose href is not a path inside the package (it starts with ../ or has a scheme such as
    /// file: or http:), relative links without their first ../ (the .ods counts them from inside the package); else null.
    /// </summary>
    private static string ImageLink(string href) {
        // Only the first "../" is removed, e.g. "../img/a.png" gives "img/a.png" and "../../a.png"
        // gives "../a.png".
        if (XsltFunctions.StartsWith(href, "../")) {
            return XsltFunctions.SubstringAfter(href, "../");
        }
        return XsltFunctions.Contains(href, ":") ? href : null;
    }
    /// <summary>
    /// The package entries of the drawings: per table with drawing frames its drawing part (WriteWorksheetDrawingEntry) and the
    /// drawing's relationships (WriteDrawingRelationshipsEntry), then per chart frame xl/charts/chart{N}.xml and its relationships (WriteChartRelationships).
    /// </summary>
    private static void WriteChartEntries(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator table = null;
        // Sheets are visited from number 1 until SheetTable finds none; drawing parts keep the
        // sheet's number, so drawings of sheets 1 and 3 are drawing1.xml and drawing3.xml with no
        // drawing2.xml.
        for (double sheetNum = 1d; (table = SheetTable(runtime, sheetNum)) != null; sheetNum++) {
            if (DrawingFrames(runtime, table).Count == 0) {
                continue;
            }
            // The sheet number is wrapped as a text node because the entry writers take it as a
            // navigator, as WriteWorksheetDrawing reads it.
            XPathNavigator sheetNumber = runtime.TextRtfConstruction(XsltConvert.ToString(sheetNum), DrawingStylesheetUri);
            WriteWorksheetDrawingEntry(runtime, sheetNumber, sheetNum);
            WriteDrawingRelationshipsEntry(runtime, sheetNumber, sheetNum);
        }
        // A second pass numbers chart frames over all sheets in order, the same order
        // ChartFramesBefore and ChartFrames give the drawing parts.
        int chartNumber = 0;
        for (double sheetNum = 1d; (table = SheetTable(runtime, sheetNum)) != null; sheetNum++) {
            foreach (XPathNavigator frame in ChartFrames(runtime, table)) {
                chartNumber++;
                // The chart's object folder is looked up again so the chart space and its
                // relationships are read from that folder's documents.
                string folder = ChartFolder(runtime, frame);
                XPathNavigator chartDirectory = runtime.TextRtfConstruction(folder, DrawingStylesheetUri);
                output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
                output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
                output.WriteStringUnchecked(string.Concat("xl/charts/chart", XsltConvert.ToString(XsltConvert.ToDouble(chartNumber)), ".xml"));
                output.WriteEndAttributeUnchecked();
                WriteChartSpace(runtime, chartDirectory);
                output.WriteEndElement();
                output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
                output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
                output.WriteStringUnchecked(string.Concat("xl/charts/_rels/chart", XsltConvert.ToString(XsltConvert.ToDouble(chartNumber)), ".xml.rels"));
                output.WriteEndAttributeUnchecked();
                WriteChartRelationships(runtime, runtime.ExternalContext.GetDataSource(string.Concat(folder, "/content.xml"), DrawingStylesheetUri), chartDirectory);
                output.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// [Content_Types].xml elements of the parts that WriteChartEntries writes: an Override per drawing
    /// and chart part, a Default per file extension of the pictures that WriteDrawingRelationships and the bitmap fills that of
    /// copy into xl/media.
    /// </summary>
    private static void WriteChartContentTypes(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator table = null;
        int chartNumber = 0;
        // One set of extensions is shared by the whole pass, so each image extension gets a single
        // Default entry however many pictures use it.
        HashSet<string> extensions = new HashSet<string>();
        for (double sheetNum = 1d; (table = SheetTable(runtime, sheetNum)) != null; sheetNum++) {
            IList<XPathNavigator> frames = DrawingFrames(runtime, table);
            if (frames.Count == 0) {
                continue;
            }
            // The drawing part's Override uses the sheet number, matching the names
            // WriteChartEntries gives the parts.
            WriteOverride(runtime, string.Concat("/xl/drawings/drawing", XsltConvert.ToString(sheetNum), ".xml"), "application/vnd.openxmlformats-officedocument.drawing+xml");
            foreach (XPathNavigator frame in frames) {
                XPathNavigator shape = DrawingShape(runtime, frame);
                if (shape != null) {
                    string source = ChartAttribute(runtime, shape, 43, 44);
                    // Only package pictures get a Default; linked pictures and text boxes add
                    // none, and every shape frame is then skipped before chart numbering.
                    if (runtime.IsQNameEqual(shape, 208, 54) && ImageLink(source) == null) {
                        WriteImageDefault(runtime, extensions, source);
                    }
                    continue;
                }
                // Frames without a picture or text box are counted as charts here, one Override
                // per chart part.
                chartNumber++;
                WriteOverride(runtime, string.Concat("/xl/charts/chart", XsltConvert.ToString(XsltConvert.ToDouble(chartNumber)), ".xml"), "application/vnd.openxmlformats-officedocument.drawingml.chart+xml");
                XPathNavigator chartDirectory = runtime.TextRtfConstruction(ChartFolder(runtime, frame), DrawingStylesheetUri);
                XPathNavigator chartContent = runtime.ExternalContext.GetDataSource(string.Concat(chartDirectory.Value, "/content.xml"), DrawingStylesheetUri);
                XPathNavigator stylesDocument = runtime.ExternalContext.GetDataSource(string.Concat(chartDirectory.Value, "/styles.xml"), DrawingStylesheetUri);
                // Without a styles.xml in the chart folder there are no fill images to look up, so
                // the chart adds only its Override.
                if (stylesDocument == null) {
                    continue;
                }
                DescendantIterator properties = default(DescendantIterator);
                properties.Create(chartContent, runtime.GetNameFilter(40), false);
                while (properties.MoveNext()) {
                    // Only properties whose fill attribute is "bitmap" lead to a fill image.
                    if (!string.Equals(ChartAttribute(runtime, properties.Current, 234, 54), "bitmap")) {
                        continue;
                    }
                    DescendantIterator fillImages = default(DescendantIterator);
                    fillImages.Create(stylesDocument, runtime.GetNameFilter(39), false);
                    while (fillImages.MoveNext()) {
                        string href = ChartAttribute(runtime, fillImages.Current, 43, 44);
                        // A fill image in the chart's styles is used when its name attribute
                        // equals the one the property refers to; its href then adds the
                        // extension's Default.
                        if (string.Equals(ChartAttribute(runtime, fillImages.Current, 12, 54), ChartAttribute(runtime, properties.Current, 247, 54))) {
                            WriteImageDefault(runtime, extensions, href);
                        }
                    }
                }
            }
        }
    }

    /// <summary>The Default content type of an image file's extension, once per extension.</summary>
    private static void WriteImageDefault(XmlQueryRuntime runtime, HashSet<string> extensions, string href) {
        // The extension is the text after the last dot, lowercased, e.g. "Pictures/A.JPG" gives
        // "jpg", written as image/jpeg; "svg" gives image/svg+xml and others image/{extension}.
        string extension = href.Substring(href.LastIndexOf('.') + 1).ToLowerInvariant();
        // An href without a dot is skipped, and HashSet.Add returns false for an extension already
        // written.
        if (href.LastIndexOf('.') >= 0 && extensions.Add(extension)) {
            WriteDefault(runtime, extension, string.Concat("image/", string.Equals(extension, "jpg") ? "jpeg" : string.Equals(extension, "svg") ? "svg+xml" : extension));
        }
    }

    /// <summary>The draw:frame descendants of a table that hold a chart object, a picture or a text box, in document order.</summary>
    private static IList<XPathNavigator> DrawingFrames(XmlQueryRuntime runtime, XPathNavigator table) {
        List<XPathNavigator> frames = new List<XPathNavigator>();
        DescendantIterator descendants = default(DescendantIterator);
        // Frames are found among all descendants of the table, so a frame at any depth under the
        // sheet counts.
        descendants.Create(table, runtime.GetNameFilter(32), false);
        while (descendants.MoveNext()) {
            if (DrawingShape(runtime, descendants.Current) != null || ChartFolder(runtime, descendants.Current).Length != 0) {
                // The iterator moves its own navigator on, so each kept frame is cloned.
                frames.Add(descendants.Current.Clone());
            }
        }
        return frames;
    }

    /// <summary>The draw:image (a picture) or draw:text-box that a frame holds as its first element, otherwise null.</summary>
    private static XPathNavigator DrawingShape(XmlQueryRuntime runtime, XPathNavigator frame) {
        XPathNavigator shape = frame.Clone();
        // Only the frame's first element child is checked; a picture after some other element
        // leaves the frame without a shape.
        return shape.MoveToChild(XPathNodeType.Element) && (runtime.IsQNameEqual(shape, 208, 54) || runtime.IsQNameEqual(shape, 209, 54)) ? shape : null;
    }

    /// <summary>The draw:frame descendants of a table that hold a chart object, in document order.</summary>
    private static IList<XPathNavigator> ChartFrames(XmlQueryRuntime runtime, XPathNavigator table) {
        List<XPathNavigator> frames = new List<XPathNavigator>();
        DescendantIterator descendants = default(DescendantIterator);
        descendants.Create(table, runtime.GetNameFilter(32), false);
        while (descendants.MoveNext()) {
            // Same walk as DrawingFrames but keeping only frames whose object folder holds a
            // chart, so this list can differ from the frames without a shape.
            if (ChartFolder(runtime, descendants.Current).Length != 0) {
                frames.Add(descendants.Current.Clone());
            }
        }
        return frames;
    }

    /// <summary>The number of chart frames in the tables before this one.</summary>
    private static double ChartFramesBefore(XmlQueryRuntime runtime, XPathNavigator table) {
        double count = 0d;
        PrecedingSiblingIterator tables = default(PrecedingSiblingIterator);
        // Only preceding siblings that pass the name filter are counted, and each is rescanned for
        // its chart frames.
        tables.Create(table, runtime.GetNameFilter(3));
        while (tables.MoveNext()) {
            count += ChartFrames(runtime, tables.Current).Count;
        }
        return count;
    }

    /// <summary>
    /// The object folder ("Object 1") of a draw:frame whose draw:object is a chart document
    /// (its content.xml holds office:chart), otherwise "".
    /// </summary>
    private static string ChartFolder(XmlQueryRuntime runtime, XPathNavigator frame) {
        ElementContentIterator objects = default(ElementContentIterator);
        objects.Create(frame, runtime.GetAtomizedName(256), runtime.GetAtomizedName(54));
        XPathNavigator href = null;
        while (objects.MoveNext()) {
            // One navigator is reused for every object; the attribute is looked up on it so the
            // iterator's position is not moved.
            href = SyncToNavigator(href, objects.Current);
            if (!href.MoveToAttribute(runtime.GetAtomizedName(43), runtime.GetAtomizedName(44))) {
                continue;
            }
            // A leading "./" is removed, so "./Object 1" gives the folder "Object 1".
            string folder = XsltFunctions.StartsWith(href.Value, "./") ? XsltFunctions.SubstringAfter(href.Value, "./") : href.Value;
            XPathNavigator chartContent = runtime.ExternalContext.GetDataSource(string.Concat(folder, "/content.xml"), DrawingStylesheetUri);
            // The folder counts only when its content.xml loads and the key lookup on it finds
            // something; the first object that passes wins.
            if (chartContent != null && ChartKeyDefinition1(runtime, chartContent, "").Count != 0) {
                return folder;
            }
        }
        return "";
    }

    /// <summary>0-based column of a table cell: the cells before it, with their table:number-columns-repeated.</summary>
    private static double CellColumnIndex(XmlQueryRuntime runtime, XPathNavigator cell) {
        double column = 0d;
        XPathNavigator repeated = null;
        PrecedingSiblingIterator cells = default(PrecedingSiblingIterator);
        cells.Create(cell, runtime.GetTypeFilter(XPathNodeType.Element));
        while (cells.MoveNext()) {
            // Only sibling elements with one of the two cell names count toward the column.
            if (!runtime.IsQNameEqual(cells.Current, 33, 10) && !runtime.IsQNameEqual(cells.Current, 189, 10)) {
                continue;
            }
            repeated = SyncToNavigator(repeated, cells.Current);
            // Each earlier cell adds its repeat count or 1, e.g. a cell repeated 3 times then a
            // plain cell put the frame's cell at column 4.
            column += repeated.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeated.Value) : 1d;
        }
        return column;
    }

    /// <summary>0-based row of a table cell: the table's rows before the cell's row, with their table:number-rows-repeated.</summary>
    private static double CellRowIndex(XmlQueryRuntime runtime, XPathNavigator cell) {
        XPathNavigator row = cell.Clone();
        row.MoveToParent();
        XPathNavigator table = row.Clone();
        // Walks up from the row until the table element is reached, or to the root if there is
        // none.
        while (table.MoveToParent() && !runtime.IsQNameEqual(table, 11, 10)) {
        }
        double rowIndex = 0d;
        XPathNavigator repeated = null;
        DescendantIterator rows = default(DescendantIterator);
        rows.Create(table, runtime.GetNameFilter(5), false);
        // Rows are counted in document order until the cell's own row, each adding its repeat
        // count or 1, e.g. a row repeated 2 times then one plain row give row index 3.
        while (rows.MoveNext() && !rows.Current.IsSamePosition(row)) {
            repeated = SyncToNavigator(repeated, rows.Current);
            rowIndex += repeated.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? XsltConvert.ToDouble(repeated.Value) : 1d;
        }
        return rowIndex;
    }

    /// <summary>
    /// Returns a node sequence holding a clone of the frame's attribute, or an empty sequence when
    /// the frame lacks it, in the list form LengthInEnglishMetricUnits reads.
    /// </summary>
    private static IList<XPathNavigator> FrameAttribute(XPathNavigator frame, string localName, string namespaceUri) {
        XmlQueryNodeSequence attributes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
        XPathNavigator attribute = frame.Clone();
        if (attribute.MoveToAttribute(localName, namespaceUri)) {
            attributes.AddClone(attribute);
        }
        return attributes;
    }
}
