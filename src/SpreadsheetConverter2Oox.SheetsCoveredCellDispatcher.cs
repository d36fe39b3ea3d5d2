public static partial class SpreadsheetConverter2Oox {
    private static void ApplySheetCoveredCellTemplates(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator os, System.Xml.XPath.XPathNavigator nullReq, System.Xml.XPath.XPathNavigator int32Req, System.Xml.XPath.XPathNavigator starReq, System.Xml.XPath.XPathNavigator decimalReq, System.Xml.XPath.XPathNavigator stringOrBoolReq, System.Xml.XPath.XPathNavigator resultCell, System.Xml.XPath.XPathNavigator result, System.Xml.XPath.XPathNavigator resultRange, System.Xml.XPath.XPathNavigator resultLine, System.Xml.XPath.XPathNavigator resultWorkbook, System.Xml.XPath.XPathNavigator resultSheet, System.Xml.XPath.XPathNavigator resultDoc, System.Xml.XPath.XPathNavigator navigator)
    {
        // The output writer is read once from the runtime. Only the text branch of the default
        // case writes to it directly. The matched cases leave all output to the method they call.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // None of these sequence locals is ever assigned, so each stays null. Each one is handed
        // to exactly one CreateOrReuse call below. As a result, every call builds a new one-item
        // sequence instead of refilling an existing one.
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items2 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq1 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items3 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq2 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq3 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq4 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items4 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items5 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items6 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items7 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq5 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq6 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq7 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq8 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq9 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq10 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq11 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq12 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq13 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq14 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq15 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq16 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq17 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq18 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq19 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq20 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq21 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq22 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq23 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq24 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq25 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq26 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq27 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq28 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq29 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq30 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq31 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq32 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq33 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq34 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq35 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq36 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq37 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq38 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq39 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq40 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq41 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq42 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items8 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items9 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq43 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq44 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq45 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq46 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq47 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq48 = null;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_nodeSeq49 = null;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence i_items10 = null;
        // ContentIterator is a struct left at its default value. It becomes usable only after
        // Create is called on it in the default case, and the five named cases never touch it.
        System.Xml.Xsl.Runtime.ContentIterator iter = default(System.Xml.Xsl.Runtime.ContentIterator);
        // The selector turns the node into a case number. Any non-element gives -1. An element is
        // tested against five name-table entries in a fixed order, and the first match wins; each
        // test passes the local-name index first and the namespace index second. All five tests
        // share namespace index 10, so an element with a matching local name in a different
        // namespace falls through to -1. For example, an element matching the pair (15, 10) fails
        // the first three tests and yields case 1.
        switch (((node.NodeType != System.Xml.XPath.XPathNodeType.Element) ? (-1) : (runtime.IsQNameEqual(node, 11, 10) ? 4 : (runtime.IsQNameEqual(node, 33, 10) ? 3 : (runtime.IsQNameEqual(node, 189, 10) ? 2 : (runtime.IsQNameEqual(node, 15, 10) ? 1 : (runtime.IsQNameEqual(node, 159, 10) ? 0 : (-1)))))))) {
            // Case 0 forwards the node, the context navigator and three atomic values built from
            // an empty string. It does not forward os, any requirement navigator, any result
            // navigator or navigator.
            case 0:
                {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime i_arg = runtime;
                    System.Xml.XPath.XPathNavigator i_arg1 = node;
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg2 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq, context);
                    // StringToAtomicValue wraps the string as a typed atomic value. It uses the
                    // same type index as every other such call in this method.
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg3 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg4 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items1, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg5 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items2, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    // The sequences are passed by position, so their order must match the
                    // parameter list of WriteColumn. They are local to this case and nothing here keeps
                    // them after the call.
                    SpreadsheetConverter2Oox.WriteColumn(i_arg, i_arg1, i_arg2, i_arg3, i_arg4, i_arg5);
                    break;
                }
            // Case 1 is the only case that forwards os without context. It is also the only one
            // that mixes empty atomic values in among the navigators. One empty value sits between
            // nullReq and starReq, and four more sit between stringOrBoolReq and resultCell.
            case 1:
                {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime i_arg6 = runtime;
                    System.Xml.XPath.XPathNavigator i_arg7 = node;
                    // Each navigator parameter is wrapped as a one-node sequence, because the
                    // called methods take sequences rather than bare navigators.
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg8 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq1, os);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg9 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq2, nullReq);
                    // This empty atomic value fills the third sequence slot of WriteWorksheetRow, between nullReq
                    // and starReq. It is a new item, not one taken from the parameters of ApplySheetCoveredCellTemplates.
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg10 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items3, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg11 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq3, starReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg12 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq4, decimalReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg13 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq5, stringOrBoolReq);
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg14 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items4, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg15 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items5, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg16 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items6, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg17 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items7, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    // The seven result navigators appear in the same order in cases 1, 2, 3 and 4:
                    // resultCell, result, resultRange, resultLine, resultWorkbook, resultSheet,
                    // resultDoc. Adding a result parameter means threading it through every one of
                    // these cases at a matching position.
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg18 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq6, resultCell);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg19 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq7, result);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg20 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq8, resultRange);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg21 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq9, resultLine);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg22 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq10, resultWorkbook);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg23 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq11, resultSheet);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg24 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq12, resultDoc);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg25 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq13, navigator);
                    // WriteWorksheetRow takes twenty arguments in the order built above. Most of them are node
                    // sequences of the same type, so swapping two would still compile. The written
                    // order is the only thing that keeps each value in its intended parameter.
                    SpreadsheetConverter2Oox.WriteWorksheetRow(i_arg6, i_arg7, i_arg8, i_arg9, i_arg10, i_arg11, i_arg12, i_arg13, i_arg14, i_arg15, i_arg16, i_arg17, i_arg18, i_arg19, i_arg20, i_arg21, i_arg22, i_arg23, i_arg24, i_arg25);
                    break;
                }
            // Cases 2 and 3 are two different element names that lead to the same method, WriteWorksheetCell, with
            // identical arguments. The two names are therefore treated alike at this point.
            case 2:
                {
                    // Unlike cases 0 and 1, this case forwards every navigator ApplySheetCoveredCellTemplates received,
                    // including context and os, in parameter order. No atomic values are added.
                    System.Xml.Xsl.Runtime.XmlQueryRuntime i_arg26 = runtime;
                    System.Xml.XPath.XPathNavigator i_arg27 = node;
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg28 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq14, context);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg29 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq15, os);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg30 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq16, nullReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg31 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq17, starReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg32 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq18, decimalReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg33 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq19, stringOrBoolReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg34 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq20, resultCell);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg35 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq21, result);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg36 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq22, resultRange);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg37 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq23, resultLine);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg38 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq24, resultWorkbook);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg39 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq25, resultSheet);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg40 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq26, resultDoc);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg41 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq27, navigator);
                    SpreadsheetConverter2Oox.WriteWorksheetCell(i_arg26, i_arg27, i_arg28, i_arg29, i_arg30, i_arg31, i_arg32, i_arg33, i_arg34, i_arg35, i_arg36, i_arg37, i_arg38, i_arg39, i_arg40, i_arg41);
                    break;
                }
            // Case 3 repeats case 2 with its own new sequences. The two could share one body only
            // if the selector mapped both names to the same case number.
            case 3:
                {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime i_arg42 = runtime;
                    System.Xml.XPath.XPathNavigator i_arg43 = node;
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg44 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq28, context);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg45 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq29, os);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg46 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq30, nullReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg47 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq31, starReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg48 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq32, decimalReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg49 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq33, stringOrBoolReq);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg50 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq34, resultCell);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg51 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq35, result);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg52 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq36, resultRange);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg53 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq37, resultLine);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg54 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq38, resultWorkbook);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg55 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq39, resultSheet);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg56 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq40, resultDoc);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg57 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq41, navigator);
                    // This is the second call to WriteWorksheetCell. Any change to the arguments of one WriteWorksheetCell call
                    // must be made to the other as well, or the two element names will receive
                    // different state.
                    SpreadsheetConverter2Oox.WriteWorksheetCell(i_arg42, i_arg43, i_arg44, i_arg45, i_arg46, i_arg47, i_arg48, i_arg49, i_arg50, i_arg51, i_arg52, i_arg53, i_arg54, i_arg55, i_arg56, i_arg57);
                    break;
                }
            // Case 4 forwards nullReq and the seven result navigators. It does not forward
            // context, os, navigator, starReq, decimalReq or stringOrBoolReq.
            case 4:
                {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime i_arg67 = runtime;
                    System.Xml.XPath.XPathNavigator i_arg68 = node;
                    // Of the requirement navigators, only nullReq is passed here, as the first
                    // sequence argument of WriteWorksheetEntries.
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg69 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq42, nullReq);
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg70 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items8, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    // GenerateId returns an identifier for this node that stays the same for that
                    // node within one transformation and differs from the identifier of any other
                    // node. Two distinct elements converted in one run therefore receive different
                    // values in this argument.
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg71 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items9, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(runtime.GenerateId(node), 1, runtime))));
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg72 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq43, resultCell);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg73 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq44, result);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg74 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq45, resultRange);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg75 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq46, resultLine);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg76 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq47, resultWorkbook);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg77 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq48, resultSheet);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence i_arg78 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(i_nodeSeq49, resultDoc);
                    // A final atomic value built from an empty string ends the argument list,
                    // after resultDoc.
                    System.Xml.Xsl.Runtime.XmlQueryItemSequence i_arg79 = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(i_items10, ((System.Xml.XPath.XPathItem)(System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime))));
                    // WriteWorksheetEntries receives thirteen arguments. The generated identifier is the fifth, after
                    // runtime, node, nullReq and an empty value, and just before resultCell.
                    SpreadsheetConverter2Oox.WriteWorksheetEntries(i_arg67, i_arg68, i_arg69, i_arg70, i_arg71, i_arg72, i_arg73, i_arg74, i_arg75, i_arg76, i_arg77, i_arg78, i_arg79);
                    break;
                }
            // Every node that no case claims lands here: either a non-element, or an element whose
            // name is not one of the five tested. The node type then decides whether to walk its
            // children, copy its value or do nothing.
            default:
                // This mask test checks the bit for the node's XPathNodeType. 0x1fc covers every
                // type from Attribute (2) to Comment (8), so the result is zero only for Root (0)
                // and Element (1). For example, an unmatched element gives 1 << 1 = 2, and 2 &
                // 0x1fc = 0, so its children are walked.
                if ((((int)(1 << ((int)(node.NodeType))) & 0x1fc) == 0)) {
                    // Create positions the iterator before the node's first child. MoveNext then
                    // steps through the children in document order and returns false once they run
                    // out, so a node with no children makes no calls.
                    iter.Create(node);
                    while (iter.MoveNext()) {
                        // Each child is passed with the runtime alone. None of the navigators ApplySheetCoveredCellTemplates
                        // received reaches ApplySheetTemplatesWithoutParameters, so for unmatched nodes that state is not carried
                        // any further down.
                        SpreadsheetConverter2Oox.ApplySheetTemplatesWithoutParameters(runtime, iter.Current);
                    }
                }
                else {
                    // The second mask, 0x18b, has the bits for Root, Element, Namespace,
                    // ProcessingInstruction and Comment. The value is therefore written only for
                    // Attribute, Text, SignificantWhitespace and Whitespace. Tracing a text node:
                    // 1 << 4 = 16, 16 & 0x1fc is nonzero so the first branch is skipped, and 16 &
                    // 0x18b is 0 so its text is written. Comments, processing instructions and
                    // namespace nodes produce no output.
                    if ((((int)(1 << ((int)(node.NodeType))) & 0x18b) == 0)) {
                        // WriteString emits the node's string value as text into the current
                        // output. An attribute node reaching this line therefore produces text,
                        // not an attribute.
                        output.WriteString(node.Value);
                    }
                }
                // ApplySheetCoveredCellTemplates has no return value. Its whole effect is whatever the one method it called
                // did, or whatever WriteString emitted above.
                break;
        }
    }
}
