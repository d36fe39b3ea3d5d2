[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
public static partial class SpreadsheetConverter2Oox
{
    static System.Type[] ebTypes;
    private static System.Xml.XPath.XPathNavigator SyncToNavigator(System.Xml.XPath.XPathNavigator ebBase, System.Xml.XPath.XPathNavigator ebTo)
    {
        if (((ebBase != null) 
                    && ebBase.MoveTo(ebTo)))
        {
            return ebBase;
        }
        return ebTo.Clone();
    }
    private static void Execute(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime)
    {
        Root(ebRuntime);
    }
    private static void Root(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput ebOutput = ebRuntime.Output;
        ebOutput.WriteStartRoot();
        ApplyDefaultModeTemplates(ebRuntime, ebRuntime.ExternalContext.DefaultDataSource, 1d);
        ebOutput.WriteEndRoot();
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> ChartKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 0, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 0;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(0), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> ChartKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 1, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 1;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(1), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> ChartKeyDefinition3(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 2, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 2;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(1), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> PivotKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 3, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 3;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(2), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TableKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 4, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 4;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(3), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TableKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 5, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 5;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(3), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(10))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> OldValueKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 6, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 6;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(4), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(14), ebRuntime.GetAtomizedName(10))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TableRowKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 7, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 7;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(5), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> StyleFamilyKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 8, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 8;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(17), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TableMasterPageKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        System.Xml.XPath.XPathNavigator ebNav2 = null;
        
        if (!ebRuntime.FindIndex(i, 9, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 9;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(17), ebRuntime.GetAtomizedName(6))) {
                    if (string.Equals(ebNav1.Value, "table")) {
                        ebNav2 = SyncToNavigator(ebNav2, ebIter0.Current);
                        if (ebNav2.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                            ebThisIndexBuilder.Add(ebNav2.Value, ebIter0.Current);
                            ebThisIndexBuilder = ebNewIndex;
                        }
                    }
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> ConfigItemKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 11, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 11;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(7), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(19))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> StyleKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 12, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 12;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> StyleKeyDefinition4(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 15, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 15;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumtextStyleKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 16, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 16;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(26), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumtextStyleKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 17, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 17;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(26), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumtextStyleKeyDefinition3(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 18, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 18;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(6), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(26), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumberKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 19, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 19;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(14), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumberKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 20, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 20;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(14), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumberKeyDefinition3(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 21, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 21;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(14), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> NumberKeyDefinition4(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        
        System.Xml.XPath.XPathNavigator ebNav1 = null;
        
        if (!ebRuntime.FindIndex(i, 22, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 22;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(14), false);
            for (; ebIter0.MoveNext(); ) {
                ebNav1 = SyncToNavigator(ebNav1, ebIter0.Current);
                if (ebNav1.MoveToAttribute(ebRuntime.GetAtomizedName(12), ebRuntime.GetAtomizedName(6))) {
                    ebThisIndexBuilder.Add(ebNav1.Value, ebIter0.Current);
                    ebThisIndexBuilder = ebNewIndex;
                }
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> RowsKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 23, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 23;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(15), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> RowsKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 24, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 24;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(15), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> HeaderKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 25, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 25;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(16), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> HeaderKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 26, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 26;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(16), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
    
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> SeriesKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ebRuntime, System.Xml.XPath.XPathNavigator i, string ebValue)
    {
        System.Xml.Xsl.Runtime.XmlILIndex ebNewIndex;
        System.Xml.Xsl.Runtime.DescendantIterator ebIter0 = default(System.Xml.Xsl.Runtime.DescendantIterator);
        
        System.Xml.XPath.XPathNavigator ebNav0 = null;
        if (!ebRuntime.FindIndex(i, 27, out ebNewIndex)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime ebThisRuntime = ebRuntime;
            System.Xml.XPath.XPathNavigator ebThisNode = i;
            int indexId = 27;
            System.Xml.Xsl.Runtime.XmlILIndex ebThisIndexBuilder = ebNewIndex;
            ebNav0 = SyncToNavigator(ebNav0, i);
            ebNav0.MoveToRoot();
            ebIter0.Create(ebNav0, ebRuntime.GetNameFilter(17), false);
            for (; ebIter0.MoveNext(); ) {
                ebThisIndexBuilder.Add("", ebIter0.Current);
                ebThisIndexBuilder = ebNewIndex;
            }
            ebThisRuntime.AddNewIndex(ebThisNode, indexId, ebThisIndexBuilder);
        }
        return ebNewIndex.Lookup(ebValue);
    }
}
