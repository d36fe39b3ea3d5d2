public static partial class SpreadsheetConverter2Oox {
  /// <summary>
  /// Emits a single empty c:dispBlanksAs element whose val attribute is fixed to "gap". The only
  /// input it uses is the runtime's output writer.
  /// </summary>
  private static void WriteChartDisplayBlanksAs(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
    global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
    // The whole set of prefixes is declared on this element through the unchecked writer, so every
    // prefix the shared output uses is bound here as well, even though only the chart prefix
    // appears in the element itself.
    output.WriteStartElement("c", "dispBlanksAs", "http://schemas.openxmlformats.org/drawingml/2006/chart");
    output.WriteNamespaceDeclarationUnchecked("pzip", @"urn:lanlebex:xmlns:post-processings:zip");
    output.WriteNamespaceDeclarationUnchecked("number", @"urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
    output.WriteNamespaceDeclarationUnchecked("draw", @"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
    output.WriteNamespaceDeclarationUnchecked("chart", @"urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
    output.WriteNamespaceDeclarationUnchecked("table", @"urn:oasis:names:tc:opendocument:xmlns:table:1.0");
    output.WriteNamespaceDeclarationUnchecked("text", @"urn:oasis:names:tc:opendocument:xmlns:text:1.0");
    output.WriteNamespaceDeclarationUnchecked("a", @"http://schemas.openxmlformats.org/drawingml/2006/main");
    output.WriteNamespaceDeclarationUnchecked("r", @"http://schemas.openxmlformats.org/officeDocument/2006/relationships");
    output.WriteNamespaceDeclarationUnchecked("style", @"urn:oasis:names:tc:opendocument:xmlns:style:1.0");
    output.WriteNamespaceDeclarationUnchecked("svg", @"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
    output.WriteNamespaceDeclarationUnchecked("xlink", @"http://www.w3.org/1999/xlink");
    output.WriteNamespaceDeclarationUnchecked("v", @"urn:schemas-microsoft-com:vml");
    output.WriteNamespaceDeclarationUnchecked("office", @"urn:oasis:names:tc:opendocument:xmlns:office:1.0");
    output.WriteNamespaceDeclarationUnchecked("fo", @"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
    output.WriteStartAttributeUnchecked("val");
    output.WriteStringUnchecked("gap");
    output.WriteEndAttributeUnchecked();
    output.WriteEndElement();
  }
  /// <summary>
  /// Walks the series one index at a time through tail recursion. For each index it writes that
  /// series through WriteChartSeries only when the series has no axis attribute, or when that
  /// attribute reads "primary-y". Series with any other axis value are skipped but still use up an
  /// index. Recursion starts at the caller's count and stops once count reaches the series total.
  /// Every other argument is passed through unchanged to WriteChartSeries and to the next recursive
  /// call.
  /// </summary>
  private static void WriteChartPrimaryAxisSeries(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, global::System.Xml.XPath.XPathNavigator chartDirectory, global::System.Xml.XPath.XPathNavigator numSeries, global::System.Xml.XPath.XPathNavigator numPoints, double count, global::System.Xml.XPath.XPathNavigator reverseSeries, global::System.Xml.XPath.XPathNavigator reverseCategories, global::System.Xml.XPath.XPathNavigator seriesFrom, global::System.Xml.XPath.XPathNavigator chartType, string seriesFrmCache) {
    global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence axisNodes = null;
    global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> ends, stgs;
    global::System.Xml.XPath.XPathNavigator axisAttribute = null;
    global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence seriesSequence = null;
    global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence primaryAxisNodes = null;
    global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> enda, stga;
    global::System.Xml.XPath.XPathNavigator primaryAxisAttribute = null;
    global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence primarySeriesSequence = null;
    global::System.Xml.XPath.XPathNavigator seriesPosition;
    // XPath conversion turns a non-numeric series total into NaN, so the comparison below fails
    // and nothing is written.
    double numSeriesValue = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numSeries.Value);
    bool inRange = numSeriesValue > count;
    if (inRange) {
      // Maps the loop counter to a 1-based series position. With 3 series and count 0, the forward
      // order gives 0+1 = 1, while reverseSeries "true" gives 3-0 = 3. Count 2 then gives 3 or 1
      // respectively. Only the exact string "true" selects the reversed order.
      seriesPosition = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString((!string.Equals(reverseSeries.Value, "true")) ? (count + 1d) : (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numSeries.Value) - count)), @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");

      int position = 0;
      // Gathers the key-lookup results from both SeriesKeyDefinition1 and SeriesKeyDefinition2 for
      // the empty key. Clones are added so that each navigator in the sequence keeps its own
      // position.
      axisNodes = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(axisNodes);
      ends = SeriesKeyDefinition1(runtime, context, "");
      for (int ends_ctr = 0; ends_ctr < ends.Count; ends_ctr++) {
        axisNodes.AddClone(ends[ends_ctr]);
      }
      stgs = SeriesKeyDefinition2(runtime, context, "");
      for (int stgs_ctr = 0; stgs_ctr < stgs.Count; stgs_ctr++) {
        axisNodes.AddClone(stgs[stgs_ctr]);
      }
      // Merges the two lookup results into document order and removes duplicates. Positions
      // counted in the loop below are therefore positions in that merged list, and a node returned
      // by both lookups is counted only once.
      global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> orderedAxisNodes = runtime.DocOrderDistinct(axisNodes);
      bool hasAxis = false;
      // Only the node whose 1-based position equals seriesPosition is inspected. If the list is
      // shorter than that position, no node matches and the series counts as having no axis
      // attribute.
      for (int index = 0; index < orderedAxisNodes.Count; index++) {
        position++;
        if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(seriesPosition.Value) == global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position)) {
          axisAttribute = SyncToNavigator(axisAttribute, orderedAxisNodes[index]);
          // MoveToAttribute moves the synced copy onto the attribute. The loop breaks only when
          // the attribute exists; a matching node without it leaves hasAxis false, because no
          // later position can match.
          if (axisAttribute.MoveToAttribute(runtime.GetAtomizedName(255), runtime.GetAtomizedName(8))) {
            hasAxis = true;
            break;
          }
        }
      }

      // A series without the attribute is treated as belonging to the primary axis. numSeries is
      // wrapped as a one-node sequence for WriteChartSeries.
      if (!hasAxis) {
        seriesSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seriesSequence, numSeries);
        WriteChartSeries(runtime, context, seriesSequence, numPoints, count, reverseSeries, reverseCategories, chartDirectory, seriesFrom, 0d, chartType, seriesFrmCache);
      }
      else {
        // Rebuilds the same merged, document-ordered list so it can read the attribute's value
        // rather than just test that it exists.
        int primaryPosition = 0;
        primaryAxisNodes = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(primaryAxisNodes);
        enda = SeriesKeyDefinition1(runtime, context, "");
        for (int enda_ctr = 0; enda_ctr < enda.Count; enda_ctr++) {
          primaryAxisNodes.AddClone(enda[enda_ctr]);
        }
        stga = SeriesKeyDefinition2(runtime, context, "");
        for (int stga_ctr = 0; stga_ctr < stga.Count; stga_ctr++) {
          primaryAxisNodes.AddClone(stga[stga_ctr]);
        }
        global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> orderedPrimaryNodes = runtime.DocOrderDistinct(primaryAxisNodes);
        bool isPrimary = false;
        for (int index = 0; index < orderedPrimaryNodes.Count; index++) {
          primaryPosition++;
          if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(seriesPosition.Value) == global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(primaryPosition)) {
            primaryAxisAttribute = SyncToNavigator(primaryAxisAttribute, orderedPrimaryNodes[index]);
            // Both conditions must hold. A series whose attribute holds any other value leaves
            // isPrimary false and is not written in this pass.
            if (primaryAxisAttribute.MoveToAttribute(runtime.GetAtomizedName(255), runtime.GetAtomizedName(8)) && string.Equals(primaryAxisAttribute.Value, "primary-y")) {
              isPrimary = true;
              break;
            }
          }
        }
        if (isPrimary) {
          primarySeriesSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(primarySeriesSequence, numSeries);
          WriteChartSeries(runtime, context, primarySeriesSequence, numPoints, count, reverseSeries, reverseCategories, chartDirectory, seriesFrom, 0d, chartType, seriesFrmCache);
        }
      }

      // Advances to the next index whether or not anything was written. The recursion depth
      // therefore equals the series total minus the starting count.
      WriteChartPrimaryAxisSeries(runtime, context, chartDirectory, numSeries, numPoints, count + 1d, reverseSeries, reverseCategories, seriesFrom, chartType, seriesFrmCache);
    }
  }
  /// <summary>
  /// Writes the cached c:pt entries of one series, one category per recursive step, while count
  /// stays below the category total. The row is chosen from pointIndex, which drops by one each
  /// step. The cell is chosen from series, and the entry's idx is the current count.
  /// </summary>
  private static void WriteChartCachePoints(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, double series, global::System.Xml.XPath.XPathNavigator numCategories, double count, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> pointIndex) {
    global::System.Xml.Xsl.Runtime.ElementContentIterator rows = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.ElementContentIterator cells = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.ElementContentIterator values = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.ElementContentIterator valueCells = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.ElementContentIterator cellValues = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.XmlQueryItemSequence nextPointIndex = null;
    global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
    double numCategoriesValue = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numCategories.Value);
    // A non-numeric category total converts to NaN, so no points are written.
    bool inRange = numCategoriesValue > count;
    if (inRange) {
      int position = 0;
      rows.Create(context, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
      while (rows.MoveNext()) {
        position++;
        // Target row = total - pointIndex + 1, counting rows from 1. With 3 categories and
        // pointIndex 3, this picks row 1; on the next step pointIndex is 2 and row 2 is picked.
        // Rows move forward as pointIndex moves down.
        if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) == global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numCategories.Value) - global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(pointIndex) + 1d) {
          int cellPosition = 0;
          cells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
          while (cells.MoveNext()) {
            cellPosition++;
            // The series value sits in cell series+2 of the row, counting from 1. Series 0 reads
            // cell 2 and series 1 reads cell 3.
            if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(cellPosition) != series + 2d) {
              continue;
            }
            // The cell counts as holding a number if any of its matching child values differs from
            // the literal "1.#NAN". A cell with no such children is not treated as holding a
            // number.
            bool hasNumber = false;
            values.Create(cells.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
            while (values.MoveNext()) {
              if (!string.Equals(values.Current.Value, "1.#NAN")) {
                hasNumber = true;
                break;
              }
            }
            // No c:pt is written for such a cell, but count still advances in the next step. The
            // idx values of later points therefore keep their category positions and leave a gap.
            if (!hasNumber) {
              continue;
            }
            output.WriteStartElement("c", "pt", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            output.WriteNamespaceDeclarationUnchecked("pzip", @"urn:lanlebex:xmlns:post-processings:zip");
            output.WriteNamespaceDeclarationUnchecked("number", @"urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
            output.WriteNamespaceDeclarationUnchecked("draw", @"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            output.WriteNamespaceDeclarationUnchecked("chart", @"urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
            output.WriteNamespaceDeclarationUnchecked("table", @"urn:oasis:names:tc:opendocument:xmlns:table:1.0");
            output.WriteNamespaceDeclarationUnchecked("text", @"urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            output.WriteNamespaceDeclarationUnchecked("a", @"http://schemas.openxmlformats.org/drawingml/2006/main");
            output.WriteNamespaceDeclarationUnchecked("r", @"http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            output.WriteNamespaceDeclarationUnchecked("style", @"urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            output.WriteNamespaceDeclarationUnchecked("svg", @"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
            output.WriteNamespaceDeclarationUnchecked("xlink", @"http://www.w3.org/1999/xlink");
            output.WriteNamespaceDeclarationUnchecked("v", @"urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("office", @"urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            output.WriteNamespaceDeclarationUnchecked("fo", @"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            // idx is the recursion counter, not the row number, so it runs 0, 1, 2 … from the
            // caller's starting count.
            output.WriteStartAttributeUnchecked("idx");
            output.WriteStringUnchecked(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(count));
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("c", "v", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            output.StartElementContentUnchecked();
            int valuePosition = 0;
            string value = "";
            // Re-scans the same row to take the first matching child value of cell series+2. This
            // can be a different child from the one that passed the "1.#NAN" check above. It stays
            // empty only if no such child exists.
            valueCells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
            while (valueCells.MoveNext()) {
              valuePosition++;
              if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(valuePosition) == series + 2d) {
                cellValues.Create(valueCells.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
                if (cellValues.MoveNext()) {
                  value = cellValues.Current.Value;
                  break;
                }
              }
            }
            output.WriteStringUnchecked(value);
            output.WriteEndElementUnchecked("c", "v", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            output.WriteEndElement();
            // Stops after the one matching cell. The row loop continues, but no other row can
            // match the computed position.
            break;
          }
        }
      }
      // Passes pointIndex minus one to the next step as a fresh one-item sequence, so the next
      // step reads the following row.
      nextPointIndex = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(nextPointIndex, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(pointIndex) - 1d, 2, runtime));
      WriteChartCachePoints(runtime, context, series, numCategories, count + 1d, nextPointIndex);
    }
  }
  /// <summary>
  /// Writes category-label c:pt entries in reversed row order, one per recursive step, while count
  /// stays below the category total. Each entry takes its text from the first cell of its row, and
  /// its idx is the current count.
  /// </summary>
  private static void WriteChartReversedCategoryPoints(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, global::System.Xml.XPath.XPathNavigator numCategories, double count) {
    global::System.Xml.Xsl.Runtime.ElementContentIterator rows = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.ElementContentIterator cells = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.ElementContentIterator cellValues = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
    global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
    double numCategoriesValue = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numCategories.Value);
    bool inRange = numCategoriesValue > count;
    if (inRange) {
      int position = 0;
      rows.Create(context, runtime.GetAtomizedName(15), runtime.GetAtomizedName(10));
      while (rows.MoveNext()) {
        position++;
        // Row = total - count, counting from 1. With 3 categories, counts 0, 1 and 2 read rows 3,
        // 2 and 1. If the element has fewer rows than that, no c:pt is written for this count.
        if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) == global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(numCategories.Value) - count) {
          output.WriteStartElement("c", "pt", "http://schemas.openxmlformats.org/drawingml/2006/chart");
          output.WriteNamespaceDeclarationUnchecked("pzip", @"urn:lanlebex:xmlns:post-processings:zip");
          output.WriteNamespaceDeclarationUnchecked("number", @"urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
          output.WriteNamespaceDeclarationUnchecked("draw", @"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
          output.WriteNamespaceDeclarationUnchecked("chart", @"urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
          output.WriteNamespaceDeclarationUnchecked("table", @"urn:oasis:names:tc:opendocument:xmlns:table:1.0");
          output.WriteNamespaceDeclarationUnchecked("text", @"urn:oasis:names:tc:opendocument:xmlns:text:1.0");
          output.WriteNamespaceDeclarationUnchecked("a", @"http://schemas.openxmlformats.org/drawingml/2006/main");
          output.WriteNamespaceDeclarationUnchecked("r", @"http://schemas.openxmlformats.org/officeDocument/2006/relationships");
          output.WriteNamespaceDeclarationUnchecked("style", @"urn:oasis:names:tc:opendocument:xmlns:style:1.0");
          output.WriteNamespaceDeclarationUnchecked("svg", @"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
          output.WriteNamespaceDeclarationUnchecked("xlink", @"http://www.w3.org/1999/xlink");
          output.WriteNamespaceDeclarationUnchecked("v", @"urn:schemas-microsoft-com:vml");
          output.WriteNamespaceDeclarationUnchecked("office", @"urn:oasis:names:tc:opendocument:xmlns:office:1.0");
          output.WriteNamespaceDeclarationUnchecked("fo", @"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
          // Unlike the cache points, a c:pt is always written for a matched row, even when its
          // value ends up empty.
          output.WriteStartAttributeUnchecked("idx");
          output.WriteStringUnchecked(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(count));
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("c", "v", "http://schemas.openxmlformats.org/drawingml/2006/chart");
          output.StartElementContentUnchecked();
          // Only the first cell of the row is read; the loop stops at the second cell. If that
          // first cell has no matching child, the label is written as an empty string.
          int cellPosition = 0;
          string value = "";
          cells.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(10));
          while (cells.MoveNext()) {
            cellPosition++;
            if (cellPosition > 1) {
              break;
            }
            if (cellPosition == 1) {
              cellValues.Create(cells.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
              if (cellValues.MoveNext()) {
                value = cellValues.Current.Value;
                break;
              }
            }
          }
          output.WriteStringUnchecked(value);
          output.WriteEndElementUnchecked("c", "v", "http://schemas.openxmlformats.org/drawingml/2006/chart");
          output.WriteEndElement();
        }
      }
      // Recurses with count + 1 until count reaches the category total, so indexes run in sequence
      // with no gaps.
      WriteChartReversedCategoryPoints(runtime, context, numCategories, count + 1d);
    }
  }
  /// <summary>
  /// Emits c:dPt overrides for a run of data-point elements by walking sibling to sibling, forward
  /// or backward. Each visited point advances the index by its repeat count. A c:dPt is written
  /// only for points that carry the style attribute, and its shape properties come from
  /// WriteChartShapeProperties.
  /// </summary>
  private static void WriteChartDataPoints(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, global::System.Xml.XPath.XPathNavigator parentStyleName, string reverse, double count, global::System.Xml.XPath.XPathNavigator ChartDirectory) {
    global::System.Xml.XPath.XPathNavigator repeatedAttribute = null, repeatedValue = null;
    global::System.Xml.XPath.XPathNavigator repeatCount;
    global::System.Xml.XPath.XPathNavigator dataPointAttribute = null;
    global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence styleNodes = null;
    global::System.Xml.XPath.XPathNavigator styleAttribute = null;
    global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence parentStyles = null;
    global::System.Xml.Xsl.Runtime.PrecedingSiblingIterator precedingSiblings = default(global::System.Xml.Xsl.Runtime.PrecedingSiblingIterator);
    global::System.Xml.Xsl.Runtime.FollowingSiblingIterator followingSiblings = default(global::System.Xml.Xsl.Runtime.FollowingSiblingIterator);
    global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
    repeatedAttribute = SyncToNavigator(repeatedAttribute, context);
    string dotValue0;
    // A point without the repeat attribute stands for exactly one data point.
    if (!repeatedAttribute.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8))) {
      dotValue0 = @"1";
    }
    else {
      // This branch runs only when the attribute is present, so the value is read from a second
      // navigator synced to the same element.
      repeatedValue = SyncToNavigator(repeatedValue, context);
      dotValue0 = !repeatedValue.MoveToAttribute(runtime.GetAtomizedName(268), runtime.GetAtomizedName(8)) ? @"" : repeatedValue.Value;
    }
    // The repeat count is kept as a text node so that it can be converted back to a number when
    // the next index is computed.
    repeatCount = runtime.TextRtfConstruction(dotValue0, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl");
    dataPointAttribute = SyncToNavigator(dataPointAttribute, context);
    // Points without the style attribute write nothing here, but they still take part in the index
    // arithmetic below.
    if (dataPointAttribute.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(8))) {
      output.WriteStartElement("c", "dPt", "http://schemas.openxmlformats.org/drawingml/2006/chart");
      output.WriteNamespaceDeclaration("pzip", @"urn:lanlebex:xmlns:post-processings:zip");
      output.WriteNamespaceDeclaration("number", @"urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
      output.WriteNamespaceDeclaration("draw", @"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
      output.WriteNamespaceDeclaration("chart", @"urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
      output.WriteNamespaceDeclaration("table", @"urn:oasis:names:tc:opendocument:xmlns:table:1.0");
      output.WriteNamespaceDeclaration("text", @"urn:oasis:names:tc:opendocument:xmlns:text:1.0");
      output.WriteNamespaceDeclaration("a", @"http://schemas.openxmlformats.org/drawingml/2006/main");
      output.WriteNamespaceDeclaration("r", @"http://schemas.openxmlformats.org/officeDocument/2006/relationships");
      output.WriteNamespaceDeclaration("style", @"urn:oasis:names:tc:opendocument:xmlns:style:1.0");
      output.WriteNamespaceDeclaration("svg", @"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
      output.WriteNamespaceDeclaration("xlink", @"http://www.w3.org/1999/xlink");
      output.WriteNamespaceDeclaration("v", @"urn:schemas-microsoft-com:vml");
      output.WriteNamespaceDeclaration("office", @"urn:oasis:names:tc:opendocument:xmlns:office:1.0");
      output.WriteNamespaceDeclaration("fo", @"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
      output.StartElementContentUnchecked();
      // idx is the running point index. In the forward walk, points before this one with repeat
      // counts 2 and 1 would give 0 and 2, and this point would be written with idx 3.
      output.WriteStartElementUnchecked("c", "idx", "http://schemas.openxmlformats.org/drawingml/2006/chart");
      output.WriteStartAttributeUnchecked("val");
      output.WriteStringUnchecked(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(count));
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("c", "idx", "http://schemas.openxmlformats.org/drawingml/2006/chart");
      // The point's own style attribute goes in one sequence and the caller's parent style in
      // another, so that WriteChartShapeProperties receives both.
      styleNodes = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(styleNodes);
      styleAttribute = SyncToNavigator(styleAttribute, context);
      if (styleAttribute.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(8))) {
        styleNodes.AddClone(styleAttribute);
      }
      parentStyles = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(parentStyles, parentStyleName);
      WriteChartShapeProperties(runtime, context, styleNodes, parentStyles, runtime.TextRtfConstruction(ChartDirectory.Value, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
      output.WriteEndElement();
    }
    // Only the exact string "true" walks backward through the preceding siblings that pass the
    // name filter. Any other value walks forward.
    if (string.Equals(reverse, "true")) {
      precedingSiblings.Create(context, runtime.GetNameFilter(63));
      if (precedingSiblings.MoveNext()) {
        // The next point's index is this point's index plus its repeat count. For example, count 4
        // with a repeat of 3 hands 7 to the next point. The reverse flag is passed on, so the walk
        // keeps its direction.
        WriteChartDataPoints(runtime, precedingSiblings.Current, parentStyleName, reverse, count + global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(repeatCount.Value), runtime.TextRtfConstruction(ChartDirectory.Value, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
      }
    }
    else {
      // The forward walk moves to the first following sibling that passes the name filter. The
      // recursion ends when no such sibling is left.
      followingSiblings.Create(context, runtime.GetNameFilter(63));
      if (followingSiblings.MoveNext()) {
        // The forward call passes an empty reverse string. Since that is not "true", every later
        // step also walks forward.
        WriteChartDataPoints(runtime, followingSiblings.Current, parentStyleName, "", count + global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(repeatCount.Value), runtime.TextRtfConstruction(ChartDirectory.Value, @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/chart.xsl"));
      }
    }
  }
}
