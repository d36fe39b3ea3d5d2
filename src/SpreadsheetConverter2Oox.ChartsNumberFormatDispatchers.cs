public static partial class SpreadsheetConverter2Oox {

    /// <summary>
    /// Chart dispatcher that takes only a number. The node and text arguments the chart writers
    /// expect are filled with empty-string items, and parameterValue, converted with type index 2,
    /// becomes the last argument of each writer call. Each case ends with break, and nothing
    /// follows the switch, so the method returns after one writer call.
    /// </summary>
    private static void ApplyChartNumberFormatTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, double parameterValue) {
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      // Each case has its own sequence locals, and all of them start as default (null).
      // CreateOrReuse therefore allocates a fresh one-item sequence the first time a case runs
      // within a call.
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq0 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq0 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq1 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq1 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq2a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq2b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq2 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq3a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq3b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq3 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq4a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq4b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq4 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq5 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq6 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq6 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq7 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq7 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq8a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq8b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq8 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq9a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq9b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq9 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq10a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq10b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq10 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence doubleSeq11 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.ContentIterator childIterator = default(System.Xml.Xsl.Runtime.ContentIterator);
      // Yields -1 or a value from 6 to 11, using the same six names and the same mapping as the
      // other chart dispatchers. Example: a text node gives -1 before any name is tested.
      switch (((contextNode.NodeType != System.Xml.XPath.XPathNodeType.Element) ? -1 : ((runtime.IsQNameEqual(contextNode, 27, 28)) ? 11 : ((runtime.IsQNameEqual(contextNode, 37, 28)) ? 10 : ((runtime.IsQNameEqual(contextNode, 36, 28)) ? 9 : ((runtime.IsQNameEqual(contextNode, 35, 28)) ? 8 : ((runtime.IsQNameEqual(contextNode, 39, 28)) ? 7 : ((runtime.IsQNameEqual(contextNode, 38, 28)) ? 6 : -1)))))))) {
        case 0:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq0 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq0, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq0;
          doubleSeq0 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq0, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, doubleSeq0);
        }
        break;
        case 1:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq1;
          doubleSeq1 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq1, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, doubleSeq1);
        }
        break;
        case 2:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq2a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq2a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq2a;
          stringSeq2b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq2b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence secondArg = stringSeq2b;
          doubleSeq2 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq2, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartTextStyleFormat(caseRuntime, caseNode, firstArg, secondArg, doubleSeq2);
        }
        break;
        case 3:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq3a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq3a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq3a;
          string emptyText = "";
          stringSeq3b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq3b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq3b;
          doubleSeq3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq3, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, doubleSeq3);
        }
        break;
        case 4:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq4a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq4a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq4a;
          string emptyText = "";
          stringSeq4b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq4b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq4b;
          doubleSeq4 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq4, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, doubleSeq4);
        }
        break;
        case 5:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          doubleSeq5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq5, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartNumberStyleFormat(caseRuntime, caseNode, doubleSeq5);
        }
        break;
        // Cases 6 and 7 give WriteChartDateTimeStyleFormat an empty-string item where the
        // two-parameter dispatchers pass the caller's node, followed by parameterValue as a number
        // item.
        case 6:
        {
          // caseRuntime and caseNode are aliases of the parameters that hold the first two writer
          // arguments while the sequences are built.
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq6, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq6;
          // parameterValue is converted in every case that runs, always with type index 2, so each
          // chart writer sees the number in the same form.
          doubleSeq6 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq6, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, doubleSeq6);
        }
        break;
        // Identical to case 6; only the element name differs (39 instead of 38).
        case 7:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq7 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq7, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq7;
          doubleSeq7 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq7, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, doubleSeq7);
        }
        break;
        // Case 8 gives WriteChartTextStyleFormat two separate empty-string items, and only its
        // third, numeric argument carries a caller value.
        case 8:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq8a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq8a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq8a;
          stringSeq8b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq8b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence secondArg = stringSeq8b;
          doubleSeq8 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq8, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartTextStyleFormat(caseRuntime, caseNode, firstArg, secondArg, doubleSeq8);
        }
        break;
        // Cases 9 and 10 build the same argument list for WriteChartPercentageCurrencyStyleFormat:
        // an empty-string item, a plain empty string, another empty-string item, and then
        // parameterValue.
        case 9:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq9a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq9a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq9a;
          // emptyText is a plain string rather than a sequence, because this writer's fourth
          // parameter takes text directly while its other arguments are item sequences.
          string emptyText = "";
          stringSeq9b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq9b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq9b;
          doubleSeq9 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq9, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, doubleSeq9);
        }
        break;
        // Same arguments as case 9; only the element name differs (37 instead of 36).
        case 10:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq10a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq10a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq10a;
          string emptyText = "";
          stringSeq10b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq10b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq10b;
          doubleSeq10 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq10, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, doubleSeq10);
        }
        break;
        // Case 11 passes parameterValue alone to WriteChartNumberStyleFormat, with no text or node
        // argument.
        case 11:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          doubleSeq11 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(doubleSeq11, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(parameterValue, 2, runtime));
          WriteChartNumberStyleFormat(caseRuntime, caseNode, doubleSeq11);
        }
        break;
        // Built-in rule written as bit tests on XPathNodeType. Shifting 1 left by the node kind
        // sets one bit per kind, and each mask selects a group of kinds.
        default:
        {
          // 508 has bits 2 to 8 set (Attribute through Comment), so the test is zero only for Root
          // (0) and Element (1). Example: Element gives 1 << 1 = 2 and 2 & 508 = 0, so its
          // children are visited.
          if (((1 << (int) contextNode.NodeType) & 508) == 0) {
            childIterator.Create(contextNode);
            while (childIterator.MoveNext()) {
              // Children are dispatched without parameterValue, so a matched descendant receives
              // empty-string items in place of the number.
              ApplyChartNumberFormatTemplatesWithoutParameters(runtime, childIterator.Current);
            }
          }
          else if (((1 << (int) contextNode.NodeType) & 395) == 0) {
            // The value is written as text, so an attribute reaching this point becomes character
            // content rather than an attribute of the output.
            output.WriteString(contextNode.Value);
          }
        }
        break;
      }
    }

    /// <summary>
    /// Parameterless chart dispatcher, called from the default branch of each chart dispatcher here
    /// and recursively from itself. Every writer argument is an empty-string item, including the
    /// one that carries a number in the other variants. Writers reached through it therefore see ""
    /// where they would otherwise see a node, text or number.
    /// </summary>
    private static void ApplyChartNumberFormatTemplatesWithoutParameters(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode) {
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      // One local per writer argument per case, all starting null. Nothing here is numeric, so
      // each local holds a single empty-string item once it is built.
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq0a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq0b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq1a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq1b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq2a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq2b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq2c = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq3a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq3b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq3c = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq4a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq4b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq4c = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq5 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq6a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq6b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq7a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq7b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq8a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq8b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq8c = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq9a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq9b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq9c = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq10a = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq10b = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq10c = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.XmlQueryItemSequence stringSeq11 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
      System.Xml.Xsl.Runtime.ContentIterator childIterator = default(System.Xml.Xsl.Runtime.ContentIterator);
      // Same name-to-case table as ApplyChartNumberFormatTemplates, so the writer chosen for an
      // element does not depend on whether a number was supplied.
      switch (((contextNode.NodeType != System.Xml.XPath.XPathNodeType.Element) ? -1 : ((runtime.IsQNameEqual(contextNode, 27, 28)) ? 11 : ((runtime.IsQNameEqual(contextNode, 37, 28)) ? 10 : ((runtime.IsQNameEqual(contextNode, 36, 28)) ? 9 : ((runtime.IsQNameEqual(contextNode, 35, 28)) ? 8 : ((runtime.IsQNameEqual(contextNode, 39, 28)) ? 7 : ((runtime.IsQNameEqual(contextNode, 38, 28)) ? 6 : -1)))))))) {
        case 0:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq0a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq0a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq0a;
          stringSeq0b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq0b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, stringSeq0b);
        }
        break;
        case 1:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq1a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq1a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq1a;
          stringSeq1b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq1b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, stringSeq1b);
        }
        break;
        case 2:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq2a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq2a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq2a;
          stringSeq2b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq2b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence secondArg = stringSeq2b;
          stringSeq2c = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq2c, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartTextStyleFormat(caseRuntime, caseNode, firstArg, secondArg, stringSeq2c);
        }
        break;
        case 3:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq3a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq3a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq3a;
          string emptyText = "";
          stringSeq3b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq3b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq3b;
          stringSeq3c = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq3c, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, stringSeq3c);
        }
        break;
        case 4:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq4a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq4a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq4a;
          string emptyText = "";
          stringSeq4b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq4b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq4b;
          stringSeq4c = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq4c, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, stringSeq4c);
        }
        break;
        case 5:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq5, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartNumberStyleFormat(caseRuntime, caseNode, stringSeq5);
        }
        break;
        // In cases 6 and 7, WriteChartDateTimeStyleFormat receives two empty-string items, and the
        // second sits where ApplyChartNumberFormatTemplates passes parameterValue.
        case 6:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq6a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq6a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq6a;
          stringSeq6b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq6b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, stringSeq6b);
        }
        break;
        // Identical to case 6 apart from the element name (39 instead of 38).
        case 7:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq7a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq7a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq7a;
          stringSeq7b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq7b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartDateTimeStyleFormat(caseRuntime, caseNode, firstArg, stringSeq7b);
        }
        break;
        // Case 8 gives WriteChartTextStyleFormat three empty-string items.
        case 8:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq8a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq8a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq8a;
          stringSeq8b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq8b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence secondArg = stringSeq8b;
          // This third item, an empty string, takes the place of the number argument.
          stringSeq8c = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq8c, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartTextStyleFormat(caseRuntime, caseNode, firstArg, secondArg, stringSeq8c);
        }
        break;
        // Cases 9 and 10 pass an empty-string item, the plain string "", another empty-string
        // item, and a final empty-string item in place of the number.
        case 9:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq9a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq9a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq9a;
          string emptyText = "";
          stringSeq9b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq9b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq9b;
          // The final item is built last, just before the call, in the same order as the other
          // cases.
          stringSeq9c = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq9c, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, stringSeq9c);
        }
        break;
        // Same argument list as case 9; only the element name differs (37 instead of 36).
        case 10:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq10a = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq10a, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence firstArg = stringSeq10a;
          string emptyText = "";
          stringSeq10b = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq10b, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          System.Xml.Xsl.Runtime.XmlQueryItemSequence thirdArg = stringSeq10b;
          stringSeq10c = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq10c, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartPercentageCurrencyStyleFormat(caseRuntime, caseNode, firstArg, emptyText, thirdArg, stringSeq10c);
        }
        break;
        // Case 11 gives WriteChartNumberStyleFormat an empty-string item instead of a number.
        case 11:
        {
          System.Xml.Xsl.Runtime.XmlQueryRuntime caseRuntime = runtime;
          System.Xml.XPath.XPathNavigator caseNode = contextNode;
          stringSeq11 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(stringSeq11, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
          WriteChartNumberStyleFormat(caseRuntime, caseNode, stringSeq11);
        }
        break;
        // Same bit-mask rule as in ApplyChartNumberFormatTemplates: roots and elements recurse,
        // attribute, text and whitespace nodes write their value, and other kinds write nothing.
        default:
        {
          if (((1 << (int) contextNode.NodeType) & 508) == 0) {
            childIterator.Create(contextNode);
            while (childIterator.MoveNext()) {
              // Recursion goes as deep as the chain of unmatched elements. This method does not
              // descend into a matched element itself, because that element goes to a writer
              // instead.
              ApplyChartNumberFormatTemplatesWithoutParameters(runtime, childIterator.Current);
            }
          }
          else if (((1 << (int) contextNode.NodeType) & 395) == 0) {
            // An attribute's value is written as text content, the same as a text node's value.
            output.WriteString(contextNode.Value);
          }
        }
        break;
      }
    }
}
