/*
 * Converts chart parts of an OpenDocument spreadsheet into drawingml chart markup. It picks which
 * series belong on the secondary axis, emits one c:dPt element per data point, resolves each
 * point's style name across repeated runs, and writes date/time number formats. Every method
 * writes straight to runtime.Output and re-syncs reusable navigators onto each node it inspects.
 * Loops are expressed as recursion that carries a running counter (count) forward.
 * WriteChartDataPointsByPosition buffers the output of ChartDataPointStyleName in a temporary
 * result tree before opening its own element, so those writes must happen between the start and
 * end of that tree's construction.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections;
using System.Collections.Generic;

public static partial class SpreadsheetConverter2Oox {
  /// <summary>
  /// Recursive walk over series positions, one call per value of count, starting from whatever
  /// count the caller supplies. Each call either writes a series and recurses, or only recurses,
  /// until count is no longer less than numSeries. The stock-chart branch is the only path that
  /// writes and then stops without recursing.
  /// </summary>
  private static void WriteChartSecondaryAxisSeries(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator chartDirectory, IList<XPathItem> numSeries, XPathNavigator numPoints, XPathNavigator primarySeries, XPathNavigator reverseCategories, XPathNavigator reverseSeries, XPathNavigator seriesFrom, XPathNavigator chartType, double count, string seriesFrmCache) {
    XsltLibrary fn = runtime.XsltFunctions;
    // Opcode handed to RelationalOperator; together with the operand order below it makes the test
    // "count < numSeries".
    double lessThan = 2d;
    XmlQueryItemSequence countSequence = default(XmlQueryItemSequence);
    countSequence = XmlQueryItemSequence.CreateOrReuse(countSequence, XmlILStorageConverter.DoubleToAtomicValue(count, 2, runtime));
    // Recursion ends here once count reaches or passes numSeries.
    if (!fn.RelationalOperator(lessThan, countSequence, numSeries)) {
      return;
    }
    // 1-based position of the series to inspect. With numSeries 5 and count 0, it is 1 normally
    // and 5 when reverseSeries is "true", so reversed charts walk the series from the end.
    XPathNavigator position = runtime.TextRtfConstruction(!string.Equals(reverseSeries.Value, "true") ? XsltConvert.ToString(count + 1d) : XsltConvert.ToString(XsltConvert.ToDouble(numSeries) - count), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");

    XmlQueryNodeSequence chartNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
    // Gathers nodes from the three chart key lookups into one sequence; DocOrderDistinct below
    // removes duplicates and sorts them before they are tested.
    foreach (XPathNavigator node in ChartKeyDefinition1(runtime, current, "")) {
      chartNodes.AddClone(node);
    }
    foreach (XPathNavigator node in ChartKeyDefinition2(runtime, current, "")) {
      chartNodes.AddClone(node);
    }
    foreach (XPathNavigator node in ChartKeyDefinition3(runtime, current, "")) {
      chartNodes.AddClone(node);
    }

    bool isStockChart = false;
    XPathNavigator classAttribute = default(XPathNavigator);
    // Stops at the first node whose attribute (atomized name 253) equals "chart:stock". Any such
    // node marks the whole chart as a stock chart.
    foreach (XPathNavigator node in runtime.DocOrderDistinct(chartNodes)) {
      classAttribute = SyncToNavigator(classAttribute, node);
      if (classAttribute.MoveToAttribute(runtime.GetAtomizedName(253), runtime.GetAtomizedName(8)) && string.Equals(classAttribute.Value, "chart:stock")) {
        isStockChart = true;
        break;
      }
    }

    if (isStockChart) {
      XmlQueryNodeSequence stockSeries = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
      foreach (XPathNavigator node in SeriesKeyDefinition1(runtime, current, "")) {
        stockSeries.AddClone(node);
      }
      foreach (XPathNavigator node in SeriesKeyDefinition2(runtime, current, "")) {
        stockSeries.AddClone(node);
      }
      // The stock special case applies only when the two series lookups yield exactly 4 distinct
      // nodes and this is the fourth step (count 3).
      if (runtime.DocOrderDistinct(stockSeries).Count == 4 && count == 3d) {
        XmlQueryNodeSequence seriesNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
        foreach (XPathNavigator node in SeriesKeyDefinition1(runtime, current, "")) {
          seriesNodes.AddClone(node);
        }
        foreach (XPathNavigator node in SeriesKeyDefinition2(runtime, current, "")) {
          seriesNodes.AddClone(node);
        }
        int stockIndex = 0;
        XPathNavigator stockAxisAttribute = default(XPathNavigator);
        foreach (XPathNavigator node in runtime.DocOrderDistinct(seriesNodes)) {
          stockIndex = stockIndex + 1;
          // seriesIndex counts matching series in document order, so this picks the series at the
          // 1-based position computed above.
          if (XsltConvert.ToDouble(position.Value) == XsltConvert.ToDouble(stockIndex)) {
            stockAxisAttribute = SyncToNavigator(stockAxisAttribute, node);
            // Here only the presence of the attribute (atomized name 255) is checked, not its
            // value. Returning right after writing means no later positions are visited on this
            // path.
            if (stockAxisAttribute.MoveToAttribute(runtime.GetAtomizedName(255), runtime.GetAtomizedName(8))) {
              WriteChartSeries(runtime, current, numSeries, numPoints, count, reverseSeries, reverseCategories, chartDirectory, seriesFrom, 0d, chartType, seriesFrmCache);
              return;
            }
          }
        }
      }
    }

    // General path: the series at the current position is written only when the attribute
    // (atomized name 255) is "secondary-y".
    XmlQueryNodeSequence axisNodes = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence));
    foreach (XPathNavigator node in SeriesKeyDefinition1(runtime, current, "")) {
      axisNodes.AddClone(node);
    }
    foreach (XPathNavigator node in SeriesKeyDefinition2(runtime, current, "")) {
      axisNodes.AddClone(node);
    }
    int seriesIndex = 0;
    XPathNavigator axisAttribute = default(XPathNavigator);
    foreach (XPathNavigator node in runtime.DocOrderDistinct(axisNodes)) {
      seriesIndex = seriesIndex + 1;
      if (XsltConvert.ToDouble(position.Value) == XsltConvert.ToDouble(seriesIndex)) {
        axisAttribute = SyncToNavigator(axisAttribute, node);
        if (axisAttribute.MoveToAttribute(runtime.GetAtomizedName(255), runtime.GetAtomizedName(8)) && string.Equals(axisAttribute.Value, "secondary-y")) {
          WriteChartSeries(runtime, current, numSeries, numPoints, count, reverseSeries, reverseCategories, chartDirectory, seriesFrom, 0d, chartType, seriesFrmCache);
          // After writing, move on to the next position with the same upper bound.
          WriteChartSecondaryAxisSeries(runtime, current, chartDirectory, numSeries, numPoints, primarySeries, reverseCategories, reverseSeries, seriesFrom, chartType, count + 1d, seriesFrmCache);
          return;
        }
      }
    }

    // The series was not written. While primarySeries is still above count + 1, the upper bound
    // grows by one as well. Example: numSeries 3, primarySeries 2, count 0 gives the next call
    // numSeries 4 and count 1.
    if (XsltConvert.ToDouble(primarySeries.Value) > (count + 1d)) {
      XmlQueryItemSequence nextSeries = default(XmlQueryItemSequence);
      nextSeries = XmlQueryItemSequence.CreateOrReuse(nextSeries, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(numSeries) + 1d, 2, runtime));
      WriteChartSecondaryAxisSeries(runtime, current, chartDirectory, nextSeries, numPoints, primarySeries, reverseCategories, reverseSeries, seriesFrom, chartType, count + 1d, seriesFrmCache);
      return;
    }
    // Past that point, only count advances, so the walk ends after numSeries - count more calls at
    // most.
    WriteChartSecondaryAxisSeries(runtime, current, chartDirectory, numSeries, numPoints, primarySeries, reverseCategories, reverseSeries, seriesFrom, chartType, count + 1d, seriesFrmCache);
  }
  /// <summary>
  /// Writes one c:dPt for the child at 1-based position pos of the series node current, with count
  /// as its idx. It then recurses: to the next child if that child is a chart:data-point, or to
  /// position 1 of the next chart:series sibling when a repeated data point ends this series. Every
  /// recursive call increments count.
  /// </summary>
  private static void WriteChartDataPointsByPosition(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator totalPoints, XPathNavigator pointNumber, double count, XPathNavigator ChartDirectory, double pos) {
    XPathNavigator repeatedAttribute = default(XPathNavigator), notRepeatedAttribute = default(XPathNavigator), pointStyleAttribute = default(XPathNavigator);
    XPathNavigator seriesStyleAttribute = default(XPathNavigator);
    XPathNavigator dataPointAttribute = default(XPathNavigator);
    XmlQueryOutput output = runtime.Output;
    // Opens a temporary result tree. runtime.Output points at it until EndRtfConstruction, so
    // ChartDataPointStyleName below writes its style name into this buffer and not into the chart
    // output.
    runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl", out output);
    int childIndex = 0;
    ContentIterator children = default(ContentIterator);
    children.Create(current);
    // ContentIterator yields every child node, so childIndex and pos count all children, not only
    // data points.
    while (children.MoveNext()) {
      childIndex = childIndex + 1;
      if (XsltConvert.ToDouble(childIndex) == pos) {
        repeatedAttribute = SyncToNavigator(repeatedAttribute, children.Current);
        if (repeatedAttribute.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8))) {
          // A repeated point resolves its style through the run walk, using pointNumber against a
          // running total that starts at 0.
          ChartDataPointStyleName(runtime, children.Current, pointNumber, 0d);
        }
        notRepeatedAttribute = SyncToNavigator(notRepeatedAttribute, children.Current);
        if (!notRepeatedAttribute.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8))) {
          XmlQueryOutput rtfOutput = output;
          pointStyleAttribute = SyncToNavigator(pointStyleAttribute, children.Current);
          // A non-repeated child contributes its own style attribute (atomized name 34), or
          // nothing if it has none.
          rtfOutput.WriteStringUnchecked(!pointStyleAttribute.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(8)) ? "" : pointStyleAttribute.Value);
        }
      }
    }
    // Restores output to the writer that was active before the buffer, and keeps the buffered text
    // as pointStyle.
    XPathNavigator pointStyle = runtime.EndRtfConstruction(out output);
    output.WriteStartElement("c", "dPt", "http://schemas.openxmlformats.org/drawingml/2006/chart");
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
    output.StartElementContentUnchecked();
    output.WriteStartElementUnchecked("c", "idx", "http://schemas.openxmlformats.org/drawingml/2006/chart");
    output.WriteStartAttributeUnchecked("val");
    // idx takes the running count, so consecutive calls number points 0, 1, 2… when started at 0.
    output.WriteStringUnchecked(XsltConvert.ToString(count));
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("c", "idx", "http://schemas.openxmlformats.org/drawingml/2006/chart");
    string styleName;
    // An empty point style falls back to the series' own style attribute, then to "".
    if (!string.Equals(pointStyle.Value, "")) styleName = pointStyle.Value;
    else {
      seriesStyleAttribute = SyncToNavigator(seriesStyleAttribute, current);
      styleName = !seriesStyleAttribute.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(8)) ? "" : seriesStyleAttribute.Value;
    }
    XmlQueryNodeSequence styleSequence = XmlQueryNodeSequence.CreateOrReuse(default(XmlQueryNodeSequence), runtime.TextRtfConstruction(styleName, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
    XmlQueryItemSequence emptySequence = default(XmlQueryItemSequence);
    emptySequence = XmlQueryItemSequence.CreateOrReuse(emptySequence, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
    // Shape properties for this point come from the chosen style name. The chart directory is
    // passed on as a fresh text tree built from its value.
    WriteChartShapeProperties(runtime, current, styleSequence, emptySequence, runtime.TextRtfConstruction(ChartDirectory.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
    output.WriteEndElement();

    // Checks whether the child right after pos is another chart:data-point, which decides the
    // recursion below.
    bool nextIsDataPoint = false;
    int nextIndex = 0;
    ContentIterator nextChildren = default(ContentIterator);
    nextChildren.Create(current);
    while (nextChildren.MoveNext()) {
      nextIndex = nextIndex + 1;
      if (XsltConvert.ToDouble(nextIndex) == (pos + 1d)) {
        string prefix = nextChildren.Current.Prefix;
        string localName = nextChildren.Current.LocalName;
        if (string.Equals(prefix.Length != 0 ? string.Concat(prefix, ":", localName) : localName, "chart:data-point")) {
          nextIsDataPoint = true;
          break;
        }
      }
    }

    // No further data point follows in this series. If the current child is a repeated data point,
    // numbering continues in the next chart:series sibling.
    if (!nextIsDataPoint) {
      bool isRepeatedDataPoint = false;
      int pointIndex = 0;
      ContentIterator points = default(ContentIterator);
      points.Create(current);
      while (points.MoveNext()) {
        pointIndex = pointIndex + 1;
        if (XsltConvert.ToDouble(pointIndex) == pos) {
          string prefix = points.Current.Prefix;
          string localName = points.Current.LocalName;
          if (string.Equals(prefix.Length != 0 ? string.Concat(prefix, ":", localName) : localName, "chart:data-point")) {
            dataPointAttribute = SyncToNavigator(dataPointAttribute, points.Current);
            if (dataPointAttribute.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8))) {
              isRepeatedDataPoint = true;
              break;
            }
          }
        }
      }

      if (isRepeatedDataPoint) {
        int seriesCount = 0;
        FollowingSiblingIterator siblings = default(FollowingSiblingIterator);
        siblings.Create(current, runtime.GetTypeFilter(XPathNodeType.All));
        while (siblings.MoveNext()) {
          string prefix = siblings.Current.Prefix;
          string localName = siblings.Current.LocalName;
          if (string.Equals(prefix.Length != 0 ? string.Concat(prefix, ":", localName) : localName, "chart:series")) {
            seriesCount = seriesCount + 1;
            // Only the first following chart:series is processed. The loop stops once a second one
            // is seen.
            if (seriesCount > 1) {
              break;
            }
            if (seriesCount == 1) {
              // The next series restarts at child position 1 while count keeps increasing, so idx
              // values do not restart.
              WriteChartDataPointsByPosition(runtime, siblings.Current, totalPoints, pointNumber, count + 1d, runtime.TextRtfConstruction(ChartDirectory.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"), 1d);
            }
          }
        }
      }
    }

    // Same test as above, recomputed: whether position pos + 1 is a chart:data-point.
    bool hasNextDataPoint = false;
    int followingIndex = 0;
    ContentIterator followingChildren = default(ContentIterator);
    followingChildren.Create(current);
    while (followingChildren.MoveNext()) {
      followingIndex = followingIndex + 1;
      if (XsltConvert.ToDouble(followingIndex) == (pos + 1d)) {
        string prefix = followingChildren.Current.Prefix;
        string localName = followingChildren.Current.LocalName;
        if (string.Equals(prefix.Length != 0 ? string.Concat(prefix, ":", localName) : localName, "chart:data-point")) {
          hasNextDataPoint = true;
          break;
        }
      }
    }
    // Advance to the next child of the same series with count + 1.
    if (hasNextDataPoint) {
      WriteChartDataPointsByPosition(runtime, current, totalPoints, pointNumber, count + 1d, runtime.TextRtfConstruction(ChartDirectory.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"), pos + 1d);
    }
  }
  /// <summary>
  /// Writes the style name of the data point whose number is point. It walks a run of data-point
  /// siblings, each covering as many points as its repeat attribute (atomized name 268) says, or 1
  /// if that attribute is absent. count is the number of points covered by earlier siblings.
  /// Example: point 5, first sibling repeats 3 (5 &lt;= 3 fails), next has no repeat (5 &lt;= 4
  /// fails), next repeats 2 (5 &lt;= 6 holds), so the third sibling's style is written. A
  /// non-numeric repeat value becomes NaN, so the comparison fails and the walk moves on.
  /// </summary>
  private static void ChartDataPointStyleName(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator point, double count) {
    XPathNavigator repeatedCheck = default(XPathNavigator), repeatedAttribute = default(XPathNavigator), styleAttribute = default(XPathNavigator);
    FollowingSiblingIterator nextPoints = default(FollowingSiblingIterator);
    FollowingSiblingIterator firstNextPoint = default(FollowingSiblingIterator);
    XmlQueryOutput output = runtime.Output;
    repeatedCheck = SyncToNavigator(repeatedCheck, current);
    string repeatedValue;
    // An absent repeat attribute counts as one point.
    if (!repeatedCheck.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8))) {
      repeatedValue = "1";
    }
    else {
      repeatedAttribute = SyncToNavigator(repeatedAttribute, current);
      repeatedValue = !repeatedAttribute.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8)) ? "" : repeatedAttribute.Value;
    }
    XPathNavigator repeated = runtime.TextRtfConstruction(repeatedValue, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
    // The point falls inside this sibling's run when it is at most count plus this sibling's
    // repeat.
    if (XsltConvert.ToDouble(point.Value) <= (count + XsltConvert.ToDouble(repeated.Value))) {
      XmlQueryOutput pointOutput = output;
      styleAttribute = SyncToNavigator(styleAttribute, current);
      pointOutput.WriteString(!styleAttribute.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(8)) ? "" : styleAttribute.Value);
    }
    else {
      // Moves to the first following sibling that passes name filter 63. If there is none, nothing
      // is written.
      nextPoints.Create(current, runtime.GetNameFilter(63));
      if (nextPoints.MoveNext()) {
        firstNextPoint.Create(current, runtime.GetNameFilter(63));
        if (firstNextPoint.MoveNext()) {
          ChartDataPointStyleName(runtime, firstNextPoint.Current, point, count + XsltConvert.ToDouble(repeated.Value));
        }
      }
    }
  }
  /// <summary>
  /// Writes a date/time number format built from the children of current, always followed by ";@".
  /// When flag equals 1 the format is the text content of a c:formatCode element; otherwise it is
  /// the formatCode attribute of a c:numFmt element.
  /// </summary>
  private static void WriteChartDateTimeStyleFormat(XmlQueryRuntime runtime, XPathNavigator current, IList<XPathItem> numId, IList<XPathItem> flag) {
    XmlQueryOutput output = runtime.Output;
    XsltLibrary fn = runtime.XsltFunctions;
    double equalOperator = 0d;
    IList<XPathItem> flagValue = flag;
    XmlQueryItemSequence oneSequence = default(XmlQueryItemSequence);
    oneSequence = XmlQueryItemSequence.CreateOrReuse(oneSequence, XmlILStorageConverter.DoubleToAtomicValue(1d, 2, runtime));
    // Opcode 0 with EqualityOperator compares flag to the number 1.
    if (fn.EqualityOperator(equalOperator, flagValue, oneSequence)) {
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
      ContentIterator children = default(ContentIterator);
      children.Create(current);
      while (true) {
        if (!children.MoveNext()) break;
        XPathNavigator child;
        child = children.Current;
        // Each child is rendered by the date/time format templates, and their text output is
        // concatenated into the element content.
        ApplyDateTimeFormatTemplates(runtime, child);
      }
      // The suffix follows whatever the templates produced, even when current has no children.
      output.WriteString(";@");
      output.WriteEndElement();
    }
    else {
      // Same content as the branch above, but placed in an attribute instead of element text.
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
      // Once the attribute is opened, the templates' text output becomes part of the attribute
      // value. Anything they write must therefore be text until WriteEndAttributeUnchecked closes
      // it.
      output.WriteStartAttributeUnchecked("formatCode");
      ContentIterator children = default(ContentIterator);
      children.Create(current);
      while (true) {
        if (!children.MoveNext()) break;
        XPathNavigator child;
        child = children.Current;
        ApplyDateTimeFormatTemplates(runtime, child);
      }
      output.WriteStringUnchecked(";@");
      output.WriteEndAttributeUnchecked();
      output.WriteEndElement();
    }
  }
}
