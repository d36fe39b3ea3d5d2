/*
 * Provides two static dispatchers for an XSLT runtime, split into two parts. The first resolves
 * the XSLT key() function: it compares the requested key name against a fixed set of names in the
 * empty namespace, calls every lookup method registered under that name, and streams the resulting
 * nodes to the runtime's output. The second walks a node tree. Each element whose qualified name
 * matches one of nine runtime name-table entries goes to a dedicated Write* method. Every other
 * node falls back to XSLT's built-in behaviour of recursing into root and element children and
 * copying character data. Both methods write only through the shared `_rt.Output` writer and
 * return nothing, so callers see their results only in the output stream.
 */
#pragma warning disable 1591

/// <summary>
///Class SpreadsheetConverter2Oox.
///</summary>
public static partial class SpreadsheetConverter2Oox {
    
    /// <summary>
    /// Implements key(name, value) for the transform. `_arg` is the key name as the caller wrote it
    /// and is used only in the error message. `_name` is the resolved qualified name that selects a
    /// branch. `_value` is the lookup value passed unchanged to each lookup method. `_context` is
    /// the node whose document the lookup runs against. The tests are a linear chain in which the
    /// first match wins. Because every tested name is distinct, reordering them changes only how
    /// many comparisons run, not the result.
    /// </summary>
    private static void key(global::System.Xml.Xsl.Runtime.XmlQueryRuntime _rt, string _arg, global::System.Xml.XmlQualifiedName _name, string _value, global::System.Xml.XPath.XPathNavigator _context) {
        // Results are pushed to the runtime's current output writer instead of being returned, so
        // whatever the caller set up as output (a sequence, a tree, a variable) receives the
        // matched nodes.
        global::System.Xml.Xsl.Runtime.XmlQueryOutput _output = _rt.Output;
        // `_items` and `_iterCurr` are shared by every branch and reassigned at the start of each
        // loop. No value carries over from one lookup method's result to the next.
        global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> _items;
        int _iterCurr;
        
        // XmlQualifiedName.Equals compares both local name and namespace URI. Only the bare,
        // un-prefixed name "styleMap" matches here; the same local name in any non-empty namespace
        // falls through to later tests and, failing all of them, to the undefined-key error.
        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("styleMap", "")) == true)) {
            // NavigatorsToItems wraps the list of navigators returned by the lookup as a list of
            // XPathItem so that it can be fed to WriteItem. If the lookup finds nothing, Count is
            // 0, the loop body never runs and nothing is written.
            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(StyleMapKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                // Each matched node is written as an item, in the order the lookup method returned
                // it.
                _output.WriteItem(_item);
            }
        }
        else {
            // Each single-definition branch below follows the same shape as "styleMap": one lookup
            // method, one loop, its items written in the returned order.
            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("pageStyle", "")) == true)) {
                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(PageStyleKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                    _output.WriteItem(_item);
                }
            }
            else {
                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("hyperlink", "")) == true)) {
                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(HyperlinkKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                        _output.WriteItem(_item);
                    }
                }
                else {
                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("font", "")) == true)) {
                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(FontKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                            _output.WriteItem(_item);
                        }
                    }
                    else {
                        // "time" and "date" are separate keys with separate lookup methods, so a
                        // value indexed under one is not found by asking for the other.
                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("time", "")) == true)) {
                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TimeKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                _output.WriteItem(_item);
                            }
                        }
                        else {
                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("date", "")) == true)) {
                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(DateKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                    _output.WriteItem(_item);
                                }
                            }
                            else {
                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("currency", "")) == true)) {
                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(CurrencyKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                        _output.WriteItem(_item);
                                    }
                                }
                                else {
                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("percentage", "")) == true)) {
                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(PercentageKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                            _output.WriteItem(_item);
                                        }
                                    }
                                    else {
                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("text", "")) == true)) {
                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TextKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                _output.WriteItem(_item);
                                            }
                                        }
                                        else {
                                            // The name test is exact and case-sensitive, so
                                            // "table-cell", "table-row" and "table" are three
                                            // distinct keys even though they share a prefix.
                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("table-cell", "")) == true)) {
                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TableCellKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                    _output.WriteItem(_item);
                                                }
                                            }
                                            else {
                                                // "SP2axis" is backed by two lookup methods. Their
                                                // results are concatenated: all items from
                                                // Sp2AxisKeyDefinition1 first, then all from
                                                // Sp2AxisKeyDefinition2.
                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("SP2axis", "")) == true)) {
                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(Sp2AxisKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                        _output.WriteItem(_item);
                                                    }
                                                    // The second definition's items are appended
                                                    // directly after the first's. This code neither
                                                    // removes a node found by both definitions nor
                                                    // re-sorts the combined sequence. For example, if
                                                    // definition 1 yields nodes A and B and definition 2
                                                    // yields B and C, the output is A, B, B, C.
                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(Sp2AxisKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                        _output.WriteItem(_item);
                                                    }
                                                }
                                                else {
                                                    // "series", "header" and "rows" each combine two
                                                    // definitions in the same order-preserving,
                                                    // non-deduplicating way as "SP2axis".
                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("series", "")) == true)) {
                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(SeriesKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                            _output.WriteItem(_item);
                                                        }
                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(SeriesKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                            _output.WriteItem(_item);
                                                        }
                                                    }
                                                    else {
                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("header", "")) == true)) {
                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(HeaderKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                _output.WriteItem(_item);
                                                            }
                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(HeaderKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                _output.WriteItem(_item);
                                                            }
                                                        }
                                                        else {
                                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("rows", "")) == true)) {
                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(RowsKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                    _output.WriteItem(_item);
                                                                }
                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(RowsKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                    _output.WriteItem(_item);
                                                                }
                                                            }
                                                            else {
                                                                // "number" combines four lookup methods, run
                                                                // strictly in order 1 to 4. If definitions 1 and 3
                                                                // each match one node and 2 and 4 match none,
                                                                // exactly two items are written, definition 1's
                                                                // first.
                                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("number", "")) == true)) {
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumberKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumberKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                    // The third and fourth "number" definitions run even
                                                                    // when earlier ones already produced items. Every
                                                                    // definition is always consulted, and none
                                                                    // short-circuits the others.
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumberKeyDefinition3(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumberKeyDefinition4(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                }
                                                                else {
                                                                    // "numtextStyle" combines three definitions, written
                                                                    // in order 1, 2, 3.
                                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("numtextStyle", "")) == true)) {
                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumtextStyleKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                            _output.WriteItem(_item);
                                                                        }
                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumtextStyleKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                            _output.WriteItem(_item);
                                                                        }
                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(NumtextStyleKeyDefinition3(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                            _output.WriteItem(_item);
                                                                        }
                                                                    }
                                                                    else {
                                                                        // "style" combines four definitions. As with
                                                                        // "number", the caller receives their concatenation
                                                                        // in definition order, with no deduplication.
                                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("style", "")) == true)) {
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(StyleKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(StyleKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(StyleKeyDefinition3(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(StyleKeyDefinition4(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                        }
                                                                        else {
                                                                            // "ConfigItem" combines two definitions. Note the
                                                                            // capitalised local name: "configitem" or
                                                                            // "configItem" would not match and would end in the
                                                                            // undefined-key error.
                                                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("ConfigItem", "")) == true)) {
                                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ConfigItemKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                    _output.WriteItem(_item);
                                                                                }
                                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ConfigItemKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                    _output.WriteItem(_item);
                                                                                }
                                                                            }
                                                                            else {
                                                                                // "tableMasterPage", "StyleFamily", "table-row" and
                                                                                // "OldValue" each have a single lookup method and
                                                                                // behave like "styleMap".
                                                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("tableMasterPage", "")) == true)) {
                                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TableMasterPageKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                        _output.WriteItem(_item);
                                                                                    }
                                                                                }
                                                                                else {
                                                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("StyleFamily", "")) == true)) {
                                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(StyleFamilyKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                            _output.WriteItem(_item);
                                                                                        }
                                                                                    }
                                                                                    else {
                                                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("table-row", "")) == true)) {
                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TableRowKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                _output.WriteItem(_item);
                                                                                            }
                                                                                        }
                                                                                        else {
                                                                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("OldValue", "")) == true)) {
                                                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(OldValueKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                    _output.WriteItem(_item);
                                                                                                }
                                                                                            }
                                                                                            else {
                                                                                                // "table" is checked after "table-cell" and
                                                                                                // "table-row", but since equality is exact the order
                                                                                                // is irrelevant to which branch runs. Its two
                                                                                                // definitions are concatenated in order.
                                                                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("table", "")) == true)) {
                                                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TableKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                        _output.WriteItem(_item);
                                                                                                    }
                                                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(TableKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                        _output.WriteItem(_item);
                                                                                                    }
                                                                                                }
                                                                                                else {
                                                                                                    // "pivot" has one definition, while "chart" below
                                                                                                    // combines three.
                                                                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("pivot", "")) == true)) {
                                                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(PivotKey(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                            _output.WriteItem(_item);
                                                                                                        }
                                                                                                    }
                                                                                                    else {
                                                                                                        // "chart" is the last recognised name. Its three
                                                                                                        // definitions are written in order, so a node
                                                                                                        // matched by more than one appears once per matching
                                                                                                        // definition.
                                                                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("chart", "")) == true)) {
                                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ChartKeyDefinition1(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                                _output.WriteItem(_item);
                                                                                                            }
                                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ChartKeyDefinition2(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                                _output.WriteItem(_item);
                                                                                                            }
                                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ChartKeyDefinition3(_rt, _context, _value)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                                _output.WriteItem(_item);
                                                                                                            }
                                                                                                        }
                                                                                                        else {
                                                                                                            // Reached only when `_name` equals none of the
                                                                                                            // recognised names. The runtime's formatted
                                                                                                            // "Xslt_UndefinedKey" message is raised with the
                                                                                                            // caller's original `_arg` text, so the error shows
                                                                                                            // the name as written rather than its resolved form.
                                                                                                            // Nothing has been written to output before this
                                                                                                            // point on this path.
                                                                                                            _rt.ThrowException(_rt.XsltFunctions.FormatMessage("Xslt_UndefinedKey", new global::System.Xml.Xsl.Runtime.XmlQuerySequence<string>(_arg)));
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Applies the matching rules to a single node and, through the default branch, recursively to
    /// its descendants. Matched elements are handed to their Write* method, which takes full
    /// responsibility for that element. This method does not descend into a matched element's
    /// children itself.
    /// </summary>
    private static void ApplyDateTimeFormatTemplates(global::System.Xml.Xsl.Runtime.XmlQueryRuntime _rt, global::System.Xml.XPath.XPathNavigator _node) {
        // Only the default branch uses the writer directly. The dispatched Write* methods obtain
        // their own output from `_rt`.
        global::System.Xml.Xsl.Runtime.XmlQueryOutput _output = _rt.Output;
        // Non-element nodes short-circuit to -1 (the default branch) without any name comparison.
        // For elements, IsQNameEqual checks the node's local name against runtime name-table index
        // 329, 399, 400 and so on up to 406, each with namespace index 28. The first index that
        // matches picks a case label from 26 down to 18; if none match, the result is -1.
        switch (((_node.NodeType != global::System.Xml.XPath.XPathNodeType.Element) 
                    ? -1
                    : (!_rt.IsQNameEqual(_node, 329, 28) 
                            ? (!_rt.IsQNameEqual(_node, 399, 28) 
                                ? (!_rt.IsQNameEqual(_node, 400, 28) 
                                    ? (!_rt.IsQNameEqual(_node, 401, 28) 
                                        ? (!_rt.IsQNameEqual(_node, 402, 28) 
                                            ? (!_rt.IsQNameEqual(_node, 403, 28) 
                                                ? (!_rt.IsQNameEqual(_node, 404, 28) 
                                                    ? (!_rt.IsQNameEqual(_node, 405, 28) 
                                                        ? (!_rt.IsQNameEqual(_node, 406, 28) 
                                                            ? -1
                                                            : 18)
                                                        : 19)
                                                    : 20)
                                                : 21)
                                            : 22)
                                        : 23)
                                    : 24)
                                : 25)
                            : 26))) {
            // Case 18 is chosen only when the element matches name index 406, the last test in the
            // chain, after the other eight have failed.
            case 18:
                WriteYear(_rt, _node);
                break;
            case 19:
                WriteMonth(_rt, _node);
                break;
            case 20:
                WriteDayOfWeek(_rt, _node);
                break;
            case 21:
                WriteDay(_rt, _node);
                break;
            case 22:
                WriteHours(_rt, _node);
                break;
            case 23:
                WriteMinutes(_rt, _node);
                break;
            case 24:
                // WriteAmPm is the only handler not given the node, so it cannot read that
                // element's attributes or content. Its output depends only on the runtime state.
                WriteAmPm(_rt);
                break;
            case 25:
                WriteSeconds(_rt, _node);
                break;
            // Case 26 corresponds to name index 329, the first test in the chain, so an element
            // matching it is dispatched after a single comparison.
            case 26:
                WriteDateText(_rt, _node);
                break;
            // Covers non-elements and elements that matched none of the nine names. The bit tests
            // shift 1 by the XPathNodeType value (Root=0, Element=1, Attribute=2, Namespace=3,
            // Text=4, SignificantWhitespace=5, Whitespace=6, ProcessingInstruction=7, Comment=8)
            // and test it against a mask.
            default:
                // 508 has bits 2 through 8 set, so the result is zero only for Root (1 & 508 = 0)
                // and Element (2 & 508 = 0). Those two node types recurse into their children. For
                // example, Text gives 1 << 4 = 16, and 16 & 508 = 16, so text skips this branch.
                if ((((1 << (int)_node.NodeType) & 508) == 0)) {
                    global::System.Xml.Xsl.Runtime.ContentIterator _iterInner = default(global::System.Xml.Xsl.Runtime.ContentIterator);
                    // ContentIterator visits the node's direct children in document order. Each
                    // child goes back through the full switch, so a matching element nested at any
                    // depth under unmatched elements is still found and dispatched. The recursion
                    // depth follows the tree depth.
                    for (_iterInner.Create(_node); _iterInner.MoveNext(); ) {
                        ApplyDateTimeFormatTemplates(_rt, _iterInner.Current);
                    }
                }
                else if ((((1 << (int)_node.NodeType) & 395) == 0)) {
                    // Reached when 395 (bits 0, 1, 3, 7, 8) leaves the node's bit clear, which
                    // happens only for Attribute, Text, SignificantWhitespace and Whitespace. Text
                    // gives 16 & 395 = 0, so its value is copied to output. Namespace,
                    // ProcessingInstruction and Comment nodes match neither mask and write
                    // nothing.
                    _output.WriteString(_node.Value);
                }
                // Every path, including the silent one for comments, processing instructions and
                // namespace nodes, ends here without returning a value.
                break;
        }
    }
}
#pragma warning restore 1591
