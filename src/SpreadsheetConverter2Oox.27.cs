#pragma warning disable 1591

/// <summary>
///Class SpreadsheetConverter2Oox.
///</summary>
public static partial class SpreadsheetConverter2Oox {
    
    private static void key(global::System.Xml.Xsl.Runtime.XmlQueryRuntime _rt, string _arg, global::System.Xml.XmlQualifiedName _name, string _node, global::System.Xml.XPath.XPathNavigator _root) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput _output = _rt.Output;
        global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> _items;
        int _iterCurr;
        
        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("styleMap", "")) == true)) {
            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ap(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                _output.WriteItem(_item);
            }
        }
        else {
            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("pageStyle", "")) == true)) {
                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ao(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                    _output.WriteItem(_item);
                }
            }
            else {
                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("hyperlink", "")) == true)) {
                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(an(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                        _output.WriteItem(_item);
                    }
                }
                else {
                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("font", "")) == true)) {
                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(am(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                            _output.WriteItem(_item);
                        }
                    }
                    else {
                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("time", "")) == true)) {
                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(al(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                _output.WriteItem(_item);
                            }
                        }
                        else {
                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("date", "")) == true)) {
                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ak(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                    _output.WriteItem(_item);
                                }
                            }
                            else {
                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("currency", "")) == true)) {
                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(aj(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                        _output.WriteItem(_item);
                                    }
                                }
                                else {
                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("percentage", "")) == true)) {
                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ai(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                            _output.WriteItem(_item);
                                        }
                                    }
                                    else {
                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("text", "")) == true)) {
                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ah(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                _output.WriteItem(_item);
                                            }
                                        }
                                        else {
                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("table-cell", "")) == true)) {
                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ag(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                    _output.WriteItem(_item);
                                                }
                                            }
                                            else {
                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("SP2axis", "")) == true)) {
                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ae(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                        _output.WriteItem(_item);
                                                    }
                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(af(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                        _output.WriteItem(_item);
                                                    }
                                                }
                                                else {
                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("series", "")) == true)) {
                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_ThemeElements(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                            _output.WriteItem(_item);
                                                        }
                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ad(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                            _output.WriteItem(_item);
                                                        }
                                                    }
                                                    else {
                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("header", "")) == true)) {
                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WpsBodyPr(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                _output.WriteItem(_item);
                                                            }
                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_AlternateContent(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                _output.WriteItem(_item);
                                                            }
                                                        }
                                                        else {
                                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("rows", "")) == true)) {
                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsVmlShapeId(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                    _output.WriteItem(_item);
                                                                }
                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_StyleName(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                    _output.WriteItem(_item);
                                                                }
                                                            }
                                                            else {
                                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("number", "")) == true)) {
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsHyperlink(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsHlinkClick(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsHlinkHover(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsHlinkMouseOver(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                        _output.WriteItem(_item);
                                                                    }
                                                                }
                                                                else {
                                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("numtextStyle", "")) == true)) {
                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsBookmark(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                            _output.WriteItem(_item);
                                                                        }
                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsBookmarkStart(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                            _output.WriteItem(_item);
                                                                        }
                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsBookmarkEnd(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                            _output.WriteItem(_item);
                                                                        }
                                                                    }
                                                                    else {
                                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("style", "")) == true)) {
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_TableColumn(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(o(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(p(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_WordsBodyId(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                _output.WriteItem(_item);
                                                                            }
                                                                        }
                                                                        else {
                                                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("ConfigItem", "")) == true)) {
                                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(l(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                    _output.WriteItem(_item);
                                                                                }
                                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_Table(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                    _output.WriteItem(_item);
                                                                                }
                                                                            }
                                                                            else {
                                                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("tableMasterPage", "")) == true)) {
                                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_ActiveXData(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                        _output.WriteItem(_item);
                                                                                    }
                                                                                }
                                                                                else {
                                                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("StyleFamily", "")) == true)) {
                                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_ActiveXClsid(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                            _output.WriteItem(_item);
                                                                                        }
                                                                                    }
                                                                                    else {
                                                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("table-row", "")) == true)) {
                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_ActiveXControl(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                _output.WriteItem(_item);
                                                                                            }
                                                                                        }
                                                                                        else {
                                                                                            if ((_name.Equals(new global::System.Xml.XmlQualifiedName("OldValue", "")) == true)) {
                                                                                                for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_DrawingXfrm(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                    global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                    _output.WriteItem(_item);
                                                                                                }
                                                                                            }
                                                                                            else {
                                                                                                if ((_name.Equals(new global::System.Xml.XmlQualifiedName("table", "")) == true)) {
                                                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_Run(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                        _output.WriteItem(_item);
                                                                                                    }
                                                                                                    for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_Hyperlink(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                        global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                        _output.WriteItem(_item);
                                                                                                    }
                                                                                                }
                                                                                                else {
                                                                                                    if ((_name.Equals(new global::System.Xml.XmlQualifiedName("pivot", "")) == true)) {
                                                                                                        for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_Comment(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                            global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                            _output.WriteItem(_item);
                                                                                                        }
                                                                                                    }
                                                                                                    else {
                                                                                                        if ((_name.Equals(new global::System.Xml.XmlQualifiedName("chart", "")) == true)) {
                                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_Col(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                                _output.WriteItem(_item);
                                                                                                            }
                                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_Cell(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                                _output.WriteItem(_item);
                                                                                                            }
                                                                                                            for (_items = global::System.Xml.Xsl.Runtime.XmlILStorageConverter.NavigatorsToItems(ebKeyMatch_SharedString(_rt, _root, _node)), _iterCurr = 0; (_iterCurr < _items.Count); _iterCurr++) {
                                                                                                                global::System.Xml.XPath.XPathItem _item = _items[_iterCurr];
                                                                                                                _output.WriteItem(_item);
                                                                                                            }
                                                                                                        }
                                                                                                        else {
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
    
    private static void tw(global::System.Xml.Xsl.Runtime.XmlQueryRuntime _rt, global::System.Xml.XPath.XPathNavigator _node) {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput _output = _rt.Output;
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
                WriteAmPm(_rt);
                break;
            case 25:
                WriteSeconds(_rt, _node);
                break;
            case 26:
                WriteDateText(_rt, _node);
                break;
            default:
                if ((((1 << (int)_node.NodeType) & 508) == 0)) {
                    global::System.Xml.Xsl.Runtime.ContentIterator _iterInner = default(global::System.Xml.Xsl.Runtime.ContentIterator);
                    for (_iterInner.Create(_node); _iterInner.MoveNext(); ) {
                        tw(_rt, _iterInner.Current);
                    }
                }
                else if ((((1 << (int)_node.NodeType) & 395) == 0)) {
                    _output.WriteString(_node.Value);
                }
                break;
        }
    }
}
#pragma warning restore 1591
