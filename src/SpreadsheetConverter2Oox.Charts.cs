/*
 * Writes the c:chartSpace part of one embedded chart object from inside the compiled stylesheet,
 * using XmlQueryRuntime output and atomized names for every lookup. WriteChartSpace loads the
 * object's content.xml and finds the chart through a key. It sorts the axes and counts the series
 * and local-table rows, then writes one plot group, or two when any series sits on the secondary y
 * axis, followed by the axes, legend and shape properties. WriteChartSeries writes one c:ser per
 * call. The style helpers resolve style names only within the automatic styles of the node's own
 * document.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

/*
 * The chart part (xl/charts/chart{N}.xml) of an embedded chart object: c:chartSpace with the plot
 * area that chart:chart/@chart:class gives (bar, line, pie, area, scatter, stock), its series (WriteChartPrimaryAxisSeries for
 * the primary axis, WriteChartSecondaryAxisSeries for the secondary one, WriteChartSeries per series), axes, legend and title, and the shape
 * properties of the chart styles (WriteChartShapeProperties). The object is read through the resolver as
 * "<object folder>/content.xml" and "<object folder>/styles.xml"; the series caches come from the
 * chart's local table (keys 'series', 'rows' and 'header').
 */
public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Base URI for the documents loaded here. The relative name "&lt;folder&gt;/content.xml" is
    /// resolved against it, and because its path has an "/odf2oox/" segment, PackageResolver reads
    /// the package entry "&lt;folder&gt;/content.xml".
    /// </summary>
    const string ChartStylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl";

    /// <summary>The c:chartSpace of the chart object in the folder chartDirectory.</summary>
    private static void WriteChartSpace(XmlQueryRuntime runtime, XPathNavigator chartDirectory) {
        XmlQueryOutput output = runtime.Output;
        // The a and r prefixes are declared once on the root, so the shape properties and blip
        // references below reuse them.
        output.WriteStartElement("c", "chartSpace", ChartNamespace);
        output.WriteNamespaceDeclaration("a", DrawingMainNamespace);
        output.WriteNamespaceDeclaration("r", OfficeRelationshipsNamespace);
        XPathNavigator chart = null;
        // When no document comes back, or the key finds no chart, an empty c:chartSpace is closed
        // and the method returns.
        XPathNavigator content = runtime.ExternalContext.GetDataSource(string.Concat(chartDirectory.Value, "/content.xml"), ChartStylesheetUri);
        if (content != null) {
            // Only the first chart that the key returns is used.
            IList<XPathNavigator> charts = ChartKeyDefinition2(runtime, content, "");
            chart = charts.Count != 0 ? charts[0] : null;
        }
        if (chart == null) {
            output.WriteEndElement();
            return;
        }
        // Takes the text after "chart:", e.g. "chart:line" gives "line". A value without that
        // prefix gives an empty string, which the switch below treats as a bar chart.
        string chartClass = XsltFunctions.SubstringAfter(ChartAttribute(runtime, chart, 253, 8), "chart:");
        XPathNavigator plotArea = ChartChild(runtime, chart, 239);
        XPathNavigator xAxis = null, yAxis = null, secondaryAxis = null;
        XPathNavigator axis = null;
        ElementContentIterator axes = default(ElementContentIterator);
        if (plotArea != null) {
            // Sorts the child axes. The first x axis becomes xAxis. A y axis whose attribute
            // equals "secondary-y" becomes secondaryAxis; this is checked first, so it is never
            // taken as yAxis, and the last such axis wins. The first remaining y axis becomes
            // yAxis. Any of them may stay null, and WriteChartAxis then writes an axis without
            // grid, title or number format.
            axes.Create(plotArea, runtime.GetAtomizedName(32), runtime.GetAtomizedName(8));
            while (axes.MoveNext()) {
                // SyncToNavigator reuses one navigator for the attribute read instead of cloning
                // every axis.
                axis = SyncToNavigator(axis, axes.Current);
                string dimension = axis.MoveToAttribute(runtime.GetAtomizedName(242), runtime.GetAtomizedName(8)) ? axis.Value : "";
                if (string.Equals(dimension, "x") && xAxis == null) {
                    xAxis = axes.Current.Clone();
                }
                else if (string.Equals(dimension, "y") && string.Equals(ChartAttribute(runtime, axes.Current, 12, 8), "secondary-y")) {
                    secondaryAxis = axes.Current.Clone();
                }
                else if (string.Equals(dimension, "y") && yAxis == null) {
                    yAxis = axes.Current.Clone();
                }
            }
        }
        // Series are the union of two key lookups, deduplicated in document order. numSeries is a
        // double, as XSLT numbers are. secondary turns true if any series carries "secondary-y",
        // which adds a second plot group below.
        double numSeries = 0d;
        bool secondary = false;
        XmlQueryNodeSequence seriesNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
        foreach (XPathNavigator node in SeriesKeyDefinition1(runtime, chart, "")) {
            seriesNodes.AddClone(node);
        }
        foreach (XPathNavigator node in SeriesKeyDefinition2(runtime, chart, "")) {
            seriesNodes.AddClone(node);
        }
        foreach (XPathNavigator node in runtime.DocOrderDistinct(seriesNodes)) {
            numSeries++;
            secondary |= string.Equals(ChartAttribute(runtime, node, 255, 8), "secondary-y");
        }
        double numPoints = 0d;
        // numPoints counts the row children of the local table's rows element, and stays 0 without
        // one.
        XPathNavigator rows = ChartTableRows(runtime, chart);
        if (rows != null) {
            ElementContentIterator tableRows = default(ElementContentIterator);
            tableRows.Create(rows, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
            while (tableRows.MoveNext()) {
                numPoints++;
            }
        }
        string plotElement;
        // "circle" maps to a pie chart. Any other class, including an empty one, becomes a bar
        // chart, and chartClass is rewritten to "bar" so that the bar-only branches below apply to
        // it.
        switch (chartClass) {
            case "line": plotElement = "lineChart"; break;
            case "circle": plotElement = "pieChart"; break;
            case "area": plotElement = "areaChart"; break;
            case "scatter": plotElement = "scatterChart"; break;
            case "stock": plotElement = "stockChart"; break;
            default: plotElement = "barChart"; chartClass = "bar"; break;
        }
        // Only a style property equal to "true" makes bars horizontal; a missing plot area or
        // style gives "" and so vertical columns.
        bool horizontal = string.Equals(ChartStyleProperty(runtime, plotArea, 249), "true");
        // The first style property equal to "true" gives percentStacked. Otherwise the second
        // gives stacked. Otherwise bar charts are clustered and the rest standard. Example: both
        // "true" gives percentStacked.
        string grouping = string.Equals(ChartStyleProperty(runtime, plotArea, 260), "true") ? "percentStacked" : string.Equals(ChartStyleProperty(runtime, plotArea, 261), "true") ? "stacked" : string.Equals(chartClass, "bar") ? "clustered" : "standard";
        // Only an x axis style saying "true" makes this "true"; with no x axis ChartStyleProperty
        // returns "" and the value is "false". The series writers get it as a text tree, and the
        // axes use its string value.
        XPathNavigator reverseCategories = runtime.TextRtfConstruction(string.Equals(ChartStyleProperty(runtime, xAxis, 251), "true") ? "true" : "false", ChartStylesheetUri);

        output.WriteStartElement("c", "chart", ChartNamespace);
        // A chart title writes c:title and autoTitleDeleted 0; without one, autoTitleDeleted is 1.
        XPathNavigator title = ChartChild(runtime, chart, 363);
        if (title != null) {
            WriteChartTitle(runtime, title);
            WriteChartValue(output, "autoTitleDeleted", "0");
        }
        else {
            WriteChartValue(output, "autoTitleDeleted", "1");
        }
        output.WriteStartElement("c", "plotArea", ChartNamespace);
        output.WriteStartElement("c", "layout", ChartNamespace);
        output.WriteEndElement();
        // One pass per group. Group 0 carries the primary-axis series with axis ids 1 and 2; group
        // 1, written only when secondary is true, carries the secondary-axis series with ids 3 and
        // 4. Inside each group, elements follow the chart schema's sequence: direction, grouping,
        // scatter style and colors before the series, then gaps, overlap and axis ids after them.
        for (int group = 0; group < (secondary ? 2 : 1); group++) {
            output.WriteStartElement("c", plotElement, ChartNamespace);
            if (string.Equals(chartClass, "bar")) {
                WriteChartValue(output, "barDir", horizontal ? "bar" : "col");
            }
            if (string.Equals(chartClass, "bar") || string.Equals(chartClass, "line") || string.Equals(chartClass, "area")) {
                WriteChartValue(output, "grouping", grouping);
            }
            if (string.Equals(chartClass, "scatter")) {
                WriteChartValue(output, "scatterStyle", "lineMarker");
            }
            if (!string.Equals(chartClass, "stock")) {
                // varyColors is 1 only for pie charts, giving each slice its own color; stock
                // groups get no varyColors at all.
                WriteChartValue(output, "varyColors", string.Equals(chartClass, "circle") ? "1" : "0");
            }
            // Constant text trees passed on as parameters: the chart type, series not reversed,
            // and series taken from columns.
            XPathNavigator chartType = runtime.TextRtfConstruction(chartClass, ChartStylesheetUri);
            XPathNavigator reverseSeries = runtime.TextRtfConstruction("false", ChartStylesheetUri);
            XPathNavigator seriesFrom = runtime.TextRtfConstruction("columns", ChartStylesheetUri);
            if (group == 0) {
                // The two series writers take their arguments in different orders and types. The
                // primary one gets numSeries as a text tree; the secondary one gets it as a
                // one-item number sequence, plus a "0" text tree.
                WriteChartPrimaryAxisSeries(runtime, chart, chartDirectory, runtime.TextRtfConstruction(XsltConvert.ToString(numSeries), ChartStylesheetUri), runtime.TextRtfConstruction(XsltConvert.ToString(numPoints), ChartStylesheetUri), 0d, reverseSeries, reverseCategories, seriesFrom, chartType, "");
            }
            else {
                XmlQueryItemSequence seriesCount = XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.DoubleToAtomicValue(numSeries, 2, runtime));
                WriteChartSecondaryAxisSeries(runtime, chart, chartDirectory, seriesCount, runtime.TextRtfConstruction(XsltConvert.ToString(numPoints), ChartStylesheetUri), runtime.TextRtfConstruction("0", ChartStylesheetUri), reverseCategories, reverseSeries, seriesFrom, chartType, 0d, "");
            }
            if (string.Equals(chartClass, "stock")) {
                output.WriteStartElement("c", "hiLowLines", ChartNamespace);
                output.WriteEndElement();
            }
            if (string.Equals(chartClass, "bar")) {
                // gapWidth 150 is written for every bar group. overlap 100 is written only for
                // stacked and percentStacked, so a category's bars are drawn over one another.
                WriteChartValue(output, "gapWidth", "150");
                if (!string.Equals(grouping, "clustered")) {
                    WriteChartValue(output, "overlap", "100");
                }
            }
            // Pie groups have no axes and take firstSliceAng 0. Every other group names its two
            // axis ids, which match the ids of the axes written after the loop.
            if (string.Equals(chartClass, "circle")) {
                WriteChartValue(output, "firstSliceAng", "0");
            }
            else {
                WriteChartValue(output, "axId", group == 0 ? "1" : "3");
                WriteChartValue(output, "axId", group == 0 ? "2" : "4");
            }
            output.WriteEndElement();
        }
        if (!string.Equals(chartClass, "circle")) {
            // The category axis goes at the bottom and the value axis at the left; a horizontal
            // bar chart swaps them to left and bottom.
            string categoryPosition = horizontal ? "l" : "b", valuePosition = horizontal ? "b" : "l";
            if (string.Equals(chartClass, "scatter")) {
                // Scatter charts use a value axis for x as well, still with id 1 and the category
                // position.
                WriteChartAxis(runtime, "valAx", xAxis, "1", "2", categoryPosition, false, reverseCategories.Value);
            }
            else {
                WriteChartAxis(runtime, "catAx", xAxis, "1", "2", categoryPosition, false, reverseCategories.Value);
            }
            WriteChartAxis(runtime, "valAx", yAxis, "2", "1", valuePosition, false, "false");
            // The secondary pair is a deleted x axis 3 crossing axis 4, and a visible value axis 4
            // at the right, or at the top when horizontal. Passing "max" as orientationOrCrosses
            // gives orientation minMax and crosses max, so axis 4 sits at the far end of axis 3.
            if (secondary) {
                WriteChartAxis(runtime, string.Equals(chartClass, "scatter") ? "valAx" : "catAx", xAxis, "3", "4", categoryPosition, true, reverseCategories.Value);
                WriteChartAxis(runtime, "valAx", secondaryAxis, "4", "3", horizontal ? "t" : "r", false, "max");
            }
        }
        // The wall's c:spPr goes inside c:plotArea. ChartStyleName(null) gives an empty fallback,
        // so only the wall's own style counts.
        XPathNavigator wall = plotArea != null ? ChartChild(runtime, plotArea, 257) : null;
        if (wall != null) {
            WriteChartShapeProperties(runtime, wall, ChartStyleName(runtime, wall), ChartStyleName(runtime, null), chartDirectory);
        }
        output.WriteEndElement();
        XPathNavigator legend = ChartChild(runtime, chart, 240);
        if (legend != null) {
            output.WriteStartElement("c", "legend", ChartNamespace);
            string legendPosition;
            // Legend position: start gives l, top gives t, bottom gives b, top-end gives tr; any
            // other or missing value gives r.
            switch (ChartAttribute(runtime, legend, 241, 8)) {
                case "start": legendPosition = "l"; break;
                case "top": legendPosition = "t"; break;
                case "bottom": legendPosition = "b"; break;
                case "top-end": legendPosition = "tr"; break;
                default: legendPosition = "r"; break;
            }
            WriteChartValue(output, "legendPos", legendPosition);
            WriteChartValue(output, "overlay", "0");
            output.WriteEndElement();
        }
        WriteChartValue(output, "plotVisOnly", "1");
        WriteChartDisplayBlanksAs(runtime);
        output.WriteEndElement();
        // The chart's own c:spPr follows c:chart as the last child of c:chartSpace.
        WriteChartShapeProperties(runtime, chart, ChartStyleName(runtime, chart), ChartStyleName(runtime, null), chartDirectory);
        output.WriteEndElement();
    }

    /// <summary>
    /// One series: c:idx, c:order, c:ApplyChartNumberFormatTemplatesWithStyleName (label cell and header of the local table), c:spPr, the data
    /// points (WriteChartDataPoints), then c:cat/c:val (c:xVal/c:yVal for scatter) with their references and the cached
    /// points of the local table (WriteChartCachePoints).
    /// </summary>
    private static void WriteChartSeries(XmlQueryRuntime runtime, XPathNavigator context, IList<XPathItem> numSeries, XPathNavigator numPoints, double count, XPathNavigator reverseSeries, XPathNavigator reverseCategories, XPathNavigator chartDirectory, XPathNavigator seriesFrom, double pointStart, XPathNavigator chartType, string seriesFrmCache) {
        XmlQueryOutput output = runtime.Output;
        // position is the 1-based index of the series taken: count + 1 normally, or numSeries −
        // count when reverseSeries is "true". With 3 series and count 0 this is 1, or 3 when
        // reversed.
        double position = !string.Equals(reverseSeries.Value, "true") ? count + 1d : XsltConvert.ToDouble(numSeries) - count;
        XmlQueryNodeSequence seriesNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
        foreach (XPathNavigator node in SeriesKeyDefinition1(runtime, context, "")) {
            seriesNodes.AddClone(node);
        }
        foreach (XPathNavigator node in SeriesKeyDefinition2(runtime, context, "")) {
            seriesNodes.AddClone(node);
        }
        IList<XPathNavigator> orderedSeries = runtime.DocOrderDistinct(seriesNodes);
        // A position outside 1..number of series writes no c:ser at all.
        if (position < 1d || position > orderedSeries.Count) {
            return;
        }
        XPathNavigator series = orderedSeries[(int)position - 1];
        XPathNavigator rows = ChartTableRows(runtime, context);
        string type = chartType.Value;
        bool scatter = string.Equals(type, "scatter");
        output.WriteStartElement("c", "ser", ChartNamespace);
        // idx and order both use count, which is 0-based, so they follow call order even when
        // series are reversed.
        WriteChartValue(output, "idx", XsltConvert.ToString(count));
        WriteChartValue(output, "order", XsltConvert.ToString(count));

        string seriesName = "";
        XmlQueryNodeSequence headerNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
        foreach (XPathNavigator node in HeaderKeyDefinition1(runtime, context, "")) {
            headerNodes.AddClone(node);
        }
        foreach (XPathNavigator node in HeaderKeyDefinition2(runtime, context, "")) {
            headerNodes.AddClone(node);
        }
        // Only the first header element is read, since the loop breaks after one. In its first
        // row, cell number position + 1 is taken, skipping the first cell; series 2, for example,
        // reads the third cell. The name is the value of that cell's first paragraph, or "" when
        // there is none.
        foreach (XPathNavigator header in runtime.DocOrderDistinct(headerNodes)) {
            ElementContentIterator headerRows = default(ElementContentIterator);
            headerRows.Create(header, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
            if (headerRows.MoveNext()) {
                int cellPosition = 0;
                ElementContentIterator cells = default(ElementContentIterator);
                cells.Create(headerRows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
                while (cells.MoveNext()) {
                    cellPosition++;
                    if (XsltConvert.ToDouble(cellPosition) == position + 1d) {
                        ElementContentIterator paragraphs = default(ElementContentIterator);
                        paragraphs.Create(cells.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
                        seriesName = paragraphs.MoveNext() ? paragraphs.Current.Value : "";
                        break;
                    }
                }
            }
            break;
        }
        string labelAddress = ChartAttribute(runtime, series, 245, 8);
        output.WriteStartElement("c", "tx", ChartNamespace);
        // With a label cell address, c:tx holds a strRef: the converted formula plus a one-point
        // cache holding the header name. Without an address, the name is written as a literal c:v,
        // which may be empty.
        if (labelAddress.Length != 0) {
            output.WriteStartElement("c", "strRef", ChartNamespace);
            output.WriteStartElement("c", "f", ChartNamespace);
            output.WriteString(ChartRangeFormula(labelAddress));
            output.WriteEndElement();
            output.WriteStartElement("c", "strCache", ChartNamespace);
            WriteChartValue(output, "ptCount", "1");
            output.WriteStartElement("c", "pt", ChartNamespace);
            output.WriteStartAttributeUnchecked("idx");
            output.WriteStringUnchecked("0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartElement("c", "v", ChartNamespace);
            output.WriteString(seriesName);
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        else {
            output.WriteStartElement("c", "v", ChartNamespace);
            output.WriteString(seriesName);
            output.WriteEndElement();
        }
        output.WriteEndElement();

        // The fallback style is "", so only the series' own style can supply fill and line; c:spPr
        // itself is still written.
        XmlQueryItemSequence parentStyle = XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
        WriteChartShapeProperties(runtime, series, ChartStyleName(runtime, series), parentStyle, chartDirectory);
        if (string.Equals(type, "bar")) {
            WriteChartValue(output, "invertIfNegative", "0");
        }
        // Data points are written only when the series has at least one such child. The first one
        // is passed along with the series' style name and the object folder.
        ElementContentIterator dataPoints = default(ElementContentIterator);
        dataPoints.Create(series, runtime.GetAtomizedName(267), runtime.GetAtomizedName(8));
        if (dataPoints.MoveNext()) {
            WriteChartDataPoints(runtime, dataPoints.Current, runtime.TextRtfConstruction(ChartAttribute(runtime, series, 34, 8), ChartStylesheetUri), "", pointStart, runtime.TextRtfConstruction(chartDirectory.Value, ChartStylesheetUri));
        }

        // The categories range comes from the series' own child element when it has one. Otherwise
        // it comes from the first x axis of the parent plot area whose categories child gives a
        // non-empty address.
        string categoriesAddress = "";
        XPathNavigator domain = ChartChild(runtime, series, 252);
        if (domain != null) {
            categoriesAddress = ChartAttribute(runtime, domain, 63, 10);
        }
        else {
            XPathNavigator plotArea = series.Clone();
            plotArea.MoveToParent();
            ElementContentIterator axes = default(ElementContentIterator);
            axes.Create(plotArea, runtime.GetAtomizedName(32), runtime.GetAtomizedName(8));
            while (axes.MoveNext() && categoriesAddress.Length == 0) {
                if (!string.Equals(ChartAttribute(runtime, axes.Current, 242, 8), "x")) {
                    continue;
                }
                XPathNavigator categoriesElement = ChartChild(runtime, axes.Current, 243);
                if (categoriesElement != null) {
                    categoriesAddress = ChartAttribute(runtime, categoriesElement, 63, 10);
                }
            }
        }
        // pointIndex holds numPoints as a number and is passed to both cache writers, next to the
        // text-tree numPoints.
        XmlQueryItemSequence pointIndex = XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(numPoints.Value), 2, runtime));
        // Categories are written only when there is both a local table and an address. Scatter
        // charts use c:xVal with a numeric reference and a General-format cache; the others use
        // c:cat with a string reference and cache. Both caches have ptCount = numPoints, and the
        // two WriteChartCachePoints calls differ only in their second argument.
        if (rows != null && categoriesAddress.Length != 0) {
            output.WriteStartElement("c", scatter ? "xVal" : "cat", ChartNamespace);
            output.WriteStartElement("c", scatter ? "numRef" : "strRef", ChartNamespace);
            output.WriteStartElement("c", "f", ChartNamespace);
            output.WriteString(ChartRangeFormula(categoriesAddress));
            output.WriteEndElement();
            output.WriteStartElement("c", scatter ? "numCache" : "strCache", ChartNamespace);
            if (scatter) {
                output.WriteStartElement("c", "formatCode", ChartNamespace);
                output.WriteString("General");
                output.WriteEndElement();
            }
            WriteChartValue(output, "ptCount", numPoints.Value);
            WriteChartCachePoints(runtime, rows, -1d, numPoints, 0d, pointIndex);
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        // Values need only the local table; their formula comes from the series' own address
        // attribute.
        if (rows != null) {
            output.WriteStartElement("c", scatter ? "yVal" : "val", ChartNamespace);
            output.WriteStartElement("c", "numRef", ChartNamespace);
            output.WriteStartElement("c", "f", ChartNamespace);
            output.WriteString(ChartRangeFormula(ChartAttribute(runtime, series, 244, 8)));
            output.WriteEndElement();
            output.WriteStartElement("c", "numCache", ChartNamespace);
            XPathNavigator dataStyle = ChartDataStyle(runtime, series);
            // The number format comes from the series' data style, written with flag 1; as
            // WriteChartTextStyleFormat shows, that form is a c:formatCode element. Without a data
            // style the format is General.
            if (dataStyle != null) {
                ApplyChartNumberFormatTemplates(runtime, dataStyle, 1d);
            }
            else {
                output.WriteStartElement("c", "formatCode", ChartNamespace);
                output.WriteString("General");
                output.WriteEndElement();
            }
            WriteChartValue(output, "ptCount", numPoints.Value);
            WriteChartCachePoints(runtime, rows, position - 1d, numPoints, 0d, pointIndex);
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        // smooth 0 is written only for line and scatter series, after their values.
        if (string.Equals(type, "line") || scatter) {
            WriteChartValue(output, "smooth", "0");
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// c:spPr from the style:graphic-properties of the chart style styleName (else parentStyleName):
    /// the fill (none, bitmap of the chart's styles.xml as of copies it, or draw:fill-color) and the line.
    /// </summary>
    private static void WriteChartShapeProperties(XmlQueryRuntime runtime, XPathNavigator context, IList<XPathItem> styleName, IList<XPathItem> parentStyleName, XPathNavigator chartDirectory) {
        XmlQueryOutput output = runtime.Output;
        // The element's own style is tried first, then parentStyleName. Either may be "", which
        // ChartStyle rejects without searching.
        XPathNavigator properties = ChartGraphicProperties(runtime, context, XsltConvert.ToString(styleName));
        if (properties == null) {
            properties = ChartGraphicProperties(runtime, context, XsltConvert.ToString(parentStyleName));
        }
        // c:spPr is written even when no style is found, and is then empty.
        output.WriteStartElement("c", "spPr", ChartNamespace);
        if (properties != null) {
            string fill = ChartAttribute(runtime, properties, 234, 54);
            string fillColor = ChartAttribute(runtime, properties, 235, 54);
            // "none" gives noFill. "bitmap" with a matching image in styles.xml gives blipFill.
            // Otherwise a non-empty fill color gives solidFill. A bitmap whose image is missing
            // falls back to the color, and with neither, no fill is written.
            if (string.Equals(fill, "none")) {
                output.WriteStartElement("a", "noFill", DrawingMainNamespace);
                output.WriteEndElement();
            }
            else if (string.Equals(fill, "bitmap") && ChartFillImageExists(runtime, chartDirectory, ChartAttribute(runtime, properties, 247, 54))) {
                output.WriteStartElement("a", "blipFill", DrawingMainNamespace);
                output.WriteStartElement("a", "blip", DrawingMainNamespace);
                output.WriteStartAttribute("r", "embed", OfficeRelationshipsNamespace);
                // The r:embed value is the generated id of the properties node, so within one
                // transform the same style node always gives the same id.
                output.WriteString(runtime.GenerateId(properties));
                output.WriteEndAttribute();
                output.WriteEndElement();
                output.WriteStartElement("a", "stretch", DrawingMainNamespace);
                output.WriteStartElement("a", "fillRect", DrawingMainNamespace);
                output.WriteEndElement();
                output.WriteEndElement();
                output.WriteEndElement();
            }
            else if (fillColor.Length != 0) {
                WriteChartColorFill(output, fillColor);
            }
            string stroke = ChartAttribute(runtime, properties, 236, 54);
            string strokeColor = ChartAttribute(runtime, properties, 237, 68);
            // a:ln is written only when the stroke is "none" or a stroke color exists. The width,
            // converted by LengthInEnglishMetricUnits, is added only for a visible line. A "none"
            // stroke gets noFill inside a:ln, and a colored one gets solidFill.
            if (string.Equals(stroke, "none") || strokeColor.Length != 0) {
                output.WriteStartElement("a", "ln", DrawingMainNamespace);
                XPathNavigator width = properties.Clone();
                if (width.MoveToAttribute(runtime.GetAtomizedName(238), runtime.GetAtomizedName(68)) && !string.Equals(stroke, "none")) {
                    XmlQueryNodeSequence widths = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence), width);
                    output.WriteStartAttributeUnchecked("w");
                    LengthInEnglishMetricUnits(runtime, widths);
                    output.WriteEndAttributeUnchecked();
                }
                if (string.Equals(stroke, "none")) {
                    output.WriteStartElement("a", "noFill", DrawingMainNamespace);
                    output.WriteEndElement();
                }
                else {
                    WriteChartColorFill(output, strokeColor);
                }
                output.WriteEndElement();
            }
        }
        output.WriteEndElement();
    }

    /// <summary>number:text-style in the chart number-format mode: "@" for number:text-content, literals for number:text.</summary>
    private static void WriteChartTextStyleFormat(XmlQueryRuntime runtime, XPathNavigator current, IList<XPathItem> numId, IList<XPathItem> styleName, IList<XPathItem> flag) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence oneSequence = XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.DoubleToAtomicValue(1d, 2, runtime));
        // A flag equal to 1, by XSLT comparison, selects the c:formatCode element form used in
        // series caches. Any other value selects a c:numFmt whose formatCode attribute collects
        // the text; that is the form requested with 0.
        bool element = runtime.XsltFunctions.EqualityOperator(0d, flag, oneSequence);
        if (element) {
            output.WriteStartElement("c", "formatCode", ChartNamespace);
        }
        else {
            output.WriteStartElement("c", "numFmt", ChartNamespace);
            output.WriteStartAttributeUnchecked("formatCode");
        }
        ContentIterator children = default(ContentIterator);
        children.Create(current);
        while (children.MoveNext()) {
            // A text-content child becomes "@"; every other child node, text included, goes
            // through the date-time templates.
            if (children.Current.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(children.Current, 259, 28)) {
                output.WriteString("@");
            }
            else {
                ApplyDateTimeFormatTemplates(runtime, children.Current);
            }
        }
        // In the numFmt form, the attribute is closed before the element.
        if (!element) {
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
    }

    /// <summary>c:catAx or c:valAx for an ODF chart:axis (null: an axis without its own chart:axis).</summary>
    private static void WriteChartAxis(XmlQueryRuntime runtime, string axisElement, XPathNavigator axis, string id, string crossId, string position, bool deleted, string orientationOrCrosses) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("c", axisElement, ChartNamespace);
        WriteChartValue(output, "axId", id);
        output.WriteStartElement("c", "scaling", ChartNamespace);
        // orientationOrCrosses serves as two switches: "true" reverses the axis (maxMin), and
        // "max" sets crosses to max. Any other value gives minMax and autoZero.
        WriteChartValue(output, "orientation", string.Equals(orientationOrCrosses, "true") ? "maxMin" : "minMax");
        output.WriteEndElement();
        WriteChartValue(output, "delete", deleted ? "1" : "0");
        WriteChartValue(output, "axPos", position);
        if (axis != null) {
            ElementContentIterator grids = default(ElementContentIterator);
            // At most one c:majorGridlines is written, even when several grid children say major;
            // no minor gridlines are written.
            grids.Create(axis, runtime.GetAtomizedName(258), runtime.GetAtomizedName(8));
            while (grids.MoveNext()) {
                if (string.Equals(ChartAttribute(runtime, grids.Current, 253, 8), "major")) {
                    output.WriteStartElement("c", "majorGridlines", ChartNamespace);
                    output.WriteEndElement();
                    break;
                }
            }
            XPathNavigator title = ChartChild(runtime, axis, 363);
            if (title != null) {
                WriteChartTitle(runtime, title);
            }
            // A number format is written only for value axes, with flag 0, which gives the
            // c:numFmt attribute form.
            XPathNavigator dataStyle = ChartDataStyle(runtime, axis);
            if (dataStyle != null && string.Equals(axisElement, "valAx")) {
                ApplyChartNumberFormatTemplates(runtime, dataStyle, 0d);
            }
        }
        // Fixed tick and label settings follow in schema order. Category axes end with auto, label
        // alignment and offset; value axes end with crossBetween between.
        WriteChartValue(output, "majorTickMark", "out");
        WriteChartValue(output, "minorTickMark", "none");
        WriteChartValue(output, "tickLblPos", "nextTo");
        WriteChartValue(output, "crossAx", crossId);
        WriteChartValue(output, "crosses", string.Equals(orientationOrCrosses, "max") ? "max" : "autoZero");
        if (string.Equals(axisElement, "catAx")) {
            WriteChartValue(output, "auto", "1");
            WriteChartValue(output, "lblAlgn", "ctr");
            WriteChartValue(output, "lblOffset", "100");
        }
        else {
            WriteChartValue(output, "crossBetween", "between");
        }
        output.WriteEndElement();
    }

    /// <summary>c:title with the paragraphs of a chart:title as rich text.</summary>
    private static void WriteChartTitle(XmlQueryRuntime runtime, XPathNavigator title) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("c", "title", ChartNamespace);
        output.WriteStartElement("c", "tx", ChartNamespace);
        output.WriteStartElement("c", "rich", ChartNamespace);
        output.WriteStartElement("a", "bodyPr", DrawingMainNamespace);
        output.WriteEndElement();
        ElementContentIterator paragraphs = default(ElementContentIterator);
        // One a:p per paragraph, each with a single run holding the paragraph's whole text, so any
        // inner formatting is lost. The empty a:bodyPr before the paragraphs is always present.
        paragraphs.Create(title, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        while (paragraphs.MoveNext()) {
            output.WriteStartElement("a", "p", DrawingMainNamespace);
            output.WriteStartElement("a", "r", DrawingMainNamespace);
            output.WriteStartElement("a", "t", DrawingMainNamespace);
            output.WriteString(paragraphs.Current.Value);
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        output.WriteEndElement();
        output.WriteEndElement();
        WriteChartValue(output, "overlay", "0");
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes an empty c:localName element with a single val attribute, the shape most chart
    /// settings here take.
    /// </summary>
    private static void WriteChartValue(XmlQueryOutput output, string localName, string value) {
        output.WriteStartElement("c", localName, ChartNamespace);
        output.WriteStartAttributeUnchecked("val");
        output.WriteStringUnchecked(value);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    private static void WriteChartColorFill(XmlQueryOutput output, string color) {
        output.WriteStartElement("a", "solidFill", DrawingMainNamespace);
        output.WriteStartElement("a", "srgbClr", DrawingMainNamespace);
        output.WriteStartAttributeUnchecked("val");
        // Keeps the text after the first "#", e.g. "#ff0000" gives "ff0000"; a value without "#"
        // passes unchanged.
        output.WriteStringUnchecked(XsltFunctions.Contains(color, "#") ? XsltFunctions.SubstringAfter(color, "#") : color);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>
    /// An ODF cell range address ("Sheet1.B2:Sheet1.B4", "$'My sheet'.$A$1") as a SpreadsheetML
    /// reference ("Sheet1!$B$2:$B$4", "'My sheet'!$A$1"); of several ranges only the first.
    /// </summary>
    private static string ChartRangeFormula(string address) {
        // Only the text before the first space is used. All "$" signs are dropped first, and
        // absolute markers are added again below.
        string range = XsltFunctions.Contains(address, " ") ? XsltFunctions.SubstringBefore(address, " ") : address;
        range = XsltFunctions.Translate(range, "$", "");
        string sheet = "";
        string result = "";
        // Each ":"-separated end is split at its last dot, and the sheet name comes from the first
        // end that has one. Removing digits gives the column letters, and the row is what follows
        // them. Trace: "Sheet1.B2:Sheet1.B4" gives "$B$2" and "$B$4", so result is "$B$2:$B$4"
        // with sheet "Sheet1".
        foreach (string part in range.Split(':')) {
            int dot = part.LastIndexOf('.');
            string cell = dot < 0 ? part : part.Substring(dot + 1);
            if (dot > 0 && sheet.Length == 0) {
                sheet = part.Substring(0, dot);
            }
            string letters = XsltFunctions.Translate(cell, "0123456789", "");
            result = string.Concat(result, result.Length != 0 ? ":" : "", "$", letters, "$", XsltFunctions.SubstringAfter(cell, letters));
        }
        if (sheet.Length == 0) {
            return result;
        }
        // A sheet name made only of letters, digits and underscores, or one already quoted, is
        // used as is; any other gets single quotes, e.g. "My-sheet" gives "'My-sheet'!$A$1".
        // Without a sheet, the bare reference is returned.
        bool plain = !XsltFunctions.StartsWith(sheet, "'") && XsltFunctions.Translate(sheet, "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_", "").Length == 0;
        return string.Concat(plain || XsltFunctions.StartsWith(sheet, "'") ? sheet : string.Concat("'", sheet, "'"), "!", result);
    }

    /// <summary>The table:table-rows of the chart's local table (key 'rows'), or null.</summary>
    private static XPathNavigator ChartTableRows(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryNodeSequence rowNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
        foreach (XPathNavigator node in RowsKeyDefinition1(runtime, context, "")) {
            rowNodes.AddClone(node);
        }
        foreach (XPathNavigator node in RowsKeyDefinition2(runtime, context, "")) {
            rowNodes.AddClone(node);
        }
        // The first rows element in document order of both key lookups, or null when there is
        // none.
        IList<XPathNavigator> rows = runtime.DocOrderDistinct(rowNodes);
        return rows.Count != 0 ? rows[0] : null;
    }

    /// <summary>The first chart-namespace child element localName of a node, or null.</summary>
    private static XPathNavigator ChartChild(XmlQueryRuntime runtime, XPathNavigator node, int localName) {
        // A null node gives null, so callers can pass optional nodes such as a missing plot area.
        if (node == null) {
            return null;
        }
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(node, runtime.GetAtomizedName(localName), runtime.GetAtomizedName(8));
        return children.MoveNext() ? children.Current.Clone() : null;
    }

    /// <summary>
    /// Works on a clone so the caller's navigator does not move; a missing attribute gives "". node
    /// must not be null.
    /// </summary>
    private static string ChartAttribute(XmlQueryRuntime runtime, XPathNavigator node, int localName, int namespaceUri) {
        XPathNavigator attribute = node.Clone();
        return attribute.MoveToAttribute(runtime.GetAtomizedName(localName), runtime.GetAtomizedName(namespaceUri)) ? attribute.Value : "";
    }

    /// <summary>The node's @chart:style-name as a one-item sequence ("" without one).</summary>
    private static IList<XPathItem> ChartStyleName(XmlQueryRuntime runtime, XPathNavigator node) {
        return XmlQueryItemSequence.CreateOrReuse(default(XmlQueryItemSequence), XmlILStorageConverter.StringToAtomicValue(node == null ? "" : ChartAttribute(runtime, node, 34, 8), 1, runtime));
    }

    /// <summary>The style:style named styleName in the automatic styles of the node's document, or null.</summary>
    private static XPathNavigator ChartStyle(XmlQueryRuntime runtime, XPathNavigator node, string styleName) {
        // A null node or an empty name gives null without any search.
        if (node == null || styleName.Length == 0) {
            return null;
        }
        // Searches from the node's document root, through the automatic-styles children of its
        // top-level element, and returns the first element whose name attribute equals styleName.
        // Styles held in styles.xml are not seen here.
        XPathNavigator root = node.Clone();
        root.MoveToRoot();
        ElementContentIterator documents = default(ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            ElementContentIterator automaticStyles = default(ElementContentIterator);
            automaticStyles.Create(documents.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
            while (automaticStyles.MoveNext()) {
                ContentIterator styles = default(ContentIterator);
                styles.Create(automaticStyles.Current);
                while (styles.MoveNext()) {
                    if (styles.Current.NodeType == XPathNodeType.Element && string.Equals(ChartAttribute(runtime, styles.Current, 12, 6), styleName)) {
                        return styles.Current.Clone();
                    }
                }
            }
        }
        return null;
    }

    private static XPathNavigator ChartGraphicProperties(XmlQueryRuntime runtime, XPathNavigator node, string styleName) {
        XPathNavigator style = ChartStyle(runtime, node, styleName);
        if (style == null) {
            return null;
        }
        ElementContentIterator properties = default(ElementContentIterator);
        // Only the first properties child of the style is used.
        properties.Create(style, runtime.GetAtomizedName(212), runtime.GetAtomizedName(6));
        return properties.MoveNext() ? properties.Current.Clone() : null;
    }

    /// <summary>An attribute (chart namespace) of the style:chart-properties of the node's chart style.</summary>
    private static string ChartStyleProperty(XmlQueryRuntime runtime, XPathNavigator node, int localName) {
        // A null node, or one without a matching style or properties, gives "", which callers
        // compare against "true".
        XPathNavigator style = node == null ? null : ChartStyle(runtime, node, ChartAttribute(runtime, node, 34, 8));
        if (style == null) {
            return "";
        }
        ElementContentIterator properties = default(ElementContentIterator);
        properties.Create(style, runtime.GetAtomizedName(250), runtime.GetAtomizedName(6));
        return properties.MoveNext() ? ChartAttribute(runtime, properties.Current, localName, 8) : "";
    }

    /// <summary>The number style (number:*-style) named by the style:data-style-name of the node's chart style, or null.</summary>
    private static XPathNavigator ChartDataStyle(XmlQueryRuntime runtime, XPathNavigator node) {
        // Makes two lookups in the same automatic styles: first the node's chart style, then the
        // style named by that style's data-style attribute. The number style must therefore be in
        // the same document.
        XPathNavigator style = ChartStyle(runtime, node, ChartAttribute(runtime, node, 34, 8));
        return style == null ? null : ChartStyle(runtime, node, ChartAttribute(runtime, style, 26, 6));
    }

    /// <summary>Whether the chart's styles.xml has the draw:fill-image that of copies for this name.</summary>
    private static bool ChartFillImageExists(XmlQueryRuntime runtime, XPathNavigator chartDirectory, string imageName) {
        // Loads styles.xml of the object folder through the same resolver, compares every
        // descendant fill image by its name attribute, and stops at the first match.
        XPathNavigator stylesDocument = runtime.ExternalContext.GetDataSource(string.Concat(chartDirectory.Value, "/styles.xml"), ChartStylesheetUri);
        if (stylesDocument == null) {
            return false;
        }
        DescendantIterator fillImages = default(DescendantIterator);
        fillImages.Create(stylesDocument, runtime.GetNameFilter(39), false);
        while (fillImages.MoveNext()) {
            if (string.Equals(ChartAttribute(runtime, fillImages.Current, 12, 54), imageName)) {
                return true;
            }
        }
        return false;
    }
}
