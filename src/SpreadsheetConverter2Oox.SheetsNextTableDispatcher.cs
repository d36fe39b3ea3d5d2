public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// One element name (58 in namespace 54) goes to WriteDrawingAnchor with the caller's position
    /// and parameter2. Any other node is walked, but its children go to
    /// ApplyDrawingFrameTemplatesWithoutParameters, so parameter2 only reaches a top-level match.
    /// </summary>
    private static void ApplyDrawingFrameTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator parameter0, double parameter1, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter2, System.Xml.XPath.XPathNavigator parameter3)
    {
      System.Xml.Xsl.Runtime.XmlQueryOutput output;
      output = runtime.Output;
      if (parameter0.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(parameter0, 58, 54))
      {
        // Returning here means the matched element's children are not walked by this method.
        WriteDrawingAnchor(runtime, parameter0, parameter1, parameter2);
        return;
      }
      int position = 0;
      System.Xml.Xsl.Runtime.ContentIterator contentIter = default(System.Xml.Xsl.Runtime.ContentIterator);
      if ((1 << (int)parameter0.NodeType & 508) == 0)
      {
        position = 0;
        contentIter.Create(parameter0);
        while (contentIter.MoveNext())
        {
          // Children are numbered from 1 across all node types in document order, so an element
          // that follows a comment gets position 2.
          position = position + 1;
          {
            ApplyDrawingFrameTemplatesWithoutParameters(runtime, contentIter.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position));
          }
        }
      }
      else
      {
        if ((1 << (int)parameter0.NodeType & 395) == 0)
        {
          output.WriteString(parameter0.Value);
        }
      }
    }

    /// <summary>
    /// Routes a node by the same five names, tested in the same order, as
    /// ApplySheetTemplatesWithoutParameters, but fills handler arguments from the caller.
    /// parameter1 goes as a one-node sequence to every handler except WriteColumn. parameter3
    /// through parameter9 pass unchanged to rows, cells and entries, and parameter2 and parameter10
    /// go only to WriteWorksheetEntries.
    /// </summary>
    private static void ApplySheetNextTableTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator parameter0, System.Xml.XPath.XPathNavigator parameter1, double parameter2, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter3, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter4, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter5, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter6, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter7, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter8, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> parameter9, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> parameter10)
    {
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      // Each temporary starts null and is assigned once inside its own branch, so every
      // CreateOrReuse call here builds a new sequence.
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp0 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp1 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp2 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp3 = null;
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqTmp4 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp5 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp6 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp7 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp8 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp9 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp10 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp11 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp12 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp13 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp14 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp15 = null;
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqTmp16 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp17 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp18 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp19 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp20 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp21 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp22 = null;
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqTmp23 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp24 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp25 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp26 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp27 = null;
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqTmp28 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp29 = null;
      System.Xml.Xsl.Runtime.XmlQueryItemSequence seqTmp30 = null;
      // The tests are nested negations: an inner test runs only when every outer name failed, and
      // the handler for each name sits in that test's else block, so the handlers appear below in
      // reverse order.
      if (parameter0.NodeType != System.Xml.XPath.XPathNodeType.Element || !runtime.IsQNameEqual(parameter0, 11, 10))
      {
        if (parameter0.NodeType != System.Xml.XPath.XPathNodeType.Element || !runtime.IsQNameEqual(parameter0, 33, 10))
        {
          if (parameter0.NodeType != System.Xml.XPath.XPathNodeType.Element || !runtime.IsQNameEqual(parameter0, 189, 10))
          {
            if (parameter0.NodeType != System.Xml.XPath.XPathNodeType.Element || !runtime.IsQNameEqual(parameter0, 15, 10))
            {
              if (parameter0.NodeType != System.Xml.XPath.XPathNodeType.Element || !runtime.IsQNameEqual(parameter0, 159, 10))
              {
                // No name matched, so children are dispatched through
                // ApplySheetTemplatesWithoutParameters, and matches deeper down get only default
                // empty values, not this call's parameters.
                if ((1 << (int)parameter0.NodeType & 508) == 0)
                {
                  System.Xml.Xsl.Runtime.ContentIterator contentIter0 = default(System.Xml.Xsl.Runtime.ContentIterator);
                  contentIter0.Create(parameter0);
                  while (contentIter0.MoveNext())
                  {
                    ApplySheetTemplatesWithoutParameters(runtime, contentIter0.Current);
                  }
                }
                else
                {
                  if ((1 << (int)parameter0.NodeType & 395) == 0)
                  {
                    output.WriteString(parameter0.Value);
                  }
                }
              }
              else
              {
                // Name 159 gets four empty strings, the same as from the parameterless dispatcher,
                // so no caller value reaches WriteColumn.
                seqTmp = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                seqTmp0 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                seqTmp1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                seqTmp2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp2, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
                WriteColumn(runtime, parameter0, seqTmp, seqTmp0, seqTmp1, seqTmp2);
              }
            }
            else
            {
              seqTmp3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp3, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              // For name 15, parameter1 fills WriteWorksheetRow's second value slot instead of an
              // empty string.
              seqTmp4 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqTmp4, parameter1);
              seqTmp5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp5, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp6, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp7 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp7, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp8 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp8, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp9 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp9, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp10 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp10, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp11 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp11, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp12 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp12, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              seqTmp13 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp13, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
              // Order matters: ten built sequences come first, parameter3 through parameter9 fill
              // value slots eleven to seventeen, and one more empty string ends the eighteen
              // values.
              WriteWorksheetRow(runtime, parameter0, seqTmp3, seqTmp4, seqTmp5, seqTmp6, seqTmp7, seqTmp8, seqTmp9, seqTmp10, seqTmp11, seqTmp12, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, seqTmp13);
            }
          }
          else
          {
            // Names 189 and 33 have separate branches with identical argument lists, so both
            // convert the same way; parameter1 fills the third value slot.
            seqTmp14 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp14, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            seqTmp15 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp15, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            seqTmp16 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqTmp16, parameter1);
            seqTmp17 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp17, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            seqTmp18 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp18, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            seqTmp19 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp19, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            seqTmp20 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp20, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
            // parameter3 through parameter9 fill value slots seven to thirteen, and an empty
            // string ends the fourteen values.
            WriteWorksheetCell(runtime, parameter0, seqTmp14, seqTmp15, seqTmp16, seqTmp17, seqTmp18, seqTmp19, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, seqTmp20);
          }
        }
        else
        {
          seqTmp21 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp21, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          seqTmp22 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp22, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          seqTmp23 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqTmp23, parameter1);
          seqTmp24 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp24, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          seqTmp25 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp25, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          seqTmp26 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp26, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          seqTmp27 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp27, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteWorksheetCell(runtime, parameter0, seqTmp21, seqTmp22, seqTmp23, seqTmp24, seqTmp25, seqTmp26, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, seqTmp27);
        }
      }
      else
      {
        // Name 11 is the only branch that uses parameter2 and parameter10; parameter1 fills the
        // first value slot, where the parameterless dispatcher sends an empty string.
        seqTmp28 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqTmp28, parameter1);
        // parameter2 is wrapped as a numeric atomic value, not converted to text.
        seqTmp29 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp29, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameter2, 2, runtime));
        // The id is generated from the node itself, so this slot gets the same value the
        // parameterless dispatcher passes.
        seqTmp30 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(seqTmp30, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(runtime.GenerateId(parameter0), 1, runtime));
        // parameter10 is converted from a navigator list to an item list to fit the last slot,
        // after the seven caller values.
        WriteWorksheetEntries(runtime, parameter0, seqTmp28, seqTmp29, seqTmp30, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(parameter10));
      }
    }
}
