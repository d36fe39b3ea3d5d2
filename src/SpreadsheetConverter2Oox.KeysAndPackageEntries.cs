/*
 * Builds cached keyed indexes over the source document and writes parts of the output package.
 * Each key method from SeriesKeyDefinition2 to StyleMapKey does the same steps. It scans every descendant of the document
 * root that passes one name filter, files each match under a key, and stores the index in the
 * query runtime under a fixed id. It then answers from that index, so only the first call per
 * document pays for the scan. The writer methods from WriteExtendedProperties to WriteRevisionHeadersRelationshipsEntry all emit into the shared ctx.Output
 * stream. WriteExtendedProperties writes a whole properties element, while each of the others opens one pzip entry
 * element, builds its target path from its numeric argument, hands the body to another routine and
 * closes the entry, always in that fixed order.
 */
#pragma warning disable 1591

public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// Returns the elements that pass name filter 17, building and caching index 28 on first use.
    /// Every element is filed under one constant key, so only that key finds anything and any other
    /// key gets an empty list.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> SeriesKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        // FindIndex returns true when index 28 already exists for the document containing
        // contextNode, and hands it back in iA. When it returns false, it supplies a fresh empty
        // index in iA, which this block fills and registers so later calls skip the scan.
        if ((ctx.FindIndex(contextNode, 28, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 28;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            // Moving to the root makes the scan cover the whole tree that contextNode belongs to,
            // not just its subtree. As a result, any node of the same document passed in gets the
            // same index.
            iC.MoveToRoot();
            // The false argument leaves the root itself out of the scan. Descendants come back in
            // document order, so the nodes stored under one key keep that order.
            iB.Create(iC, ctx.GetNameFilter(17), false);
            for (; (iB.MoveNext() != false); ) {
                // Each element is added with the same constant key whatever its content, so the
                // index is in effect one list of all matches.
                iE.Add("", iB.Current);
                iE = iA;
            }
            // Registering under the same id that FindIndex was asked for is what lets the next
            // call for this document hit the cache. If the two ids differed, every call would scan
            // the whole document again.
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        // Lookup returns the list stored for key. A key that was never added gives an empty list,
        // so callers get no nodes rather than an error.
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same scheme as SeriesKeyDefinition2, but over name filter 18 and cached as index 29. All matches sit under the
    /// one constant key.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> Sp2AxisKeyDefinition1(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 29, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 29;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(18), false);
            for (; (iB.MoveNext() != false); ) {
                iE.Add("", iB.Current);
                iE = iA;
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Uses the same name filter 18 as Sp2AxisKeyDefinition1 but caches under id 30, so it builds and keeps its own
    /// index of the same elements.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> Sp2AxisKeyDefinition2(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        // Each lookup owns one cache id. If another method reused id 30 for the same document, it
        // would get this index back instead of building its own.
        if ((ctx.FindIndex(contextNode, 30, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 30;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(18), false);
            for (; (iB.MoveNext() != false); ) {
                iE.Add("", iB.Current);
                iE = iA;
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Indexes the elements that pass name filter 19 by the value of one attribute, given by
    /// atomized names 34 and 10, and caches the result as index 31. It returns the elements whose
    /// attribute value equals key.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TableCellKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 31, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 31;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(19), false);
            for (; (iB.MoveNext() != false); ) {
                // A second navigator is used for the attribute test because MoveToAttribute moves
                // the navigator it is called on. Moving iB.Current directly could disturb the
                // iterator's position in the scan.
                iC_k = SyncToNavigator(iC_k, iB.Current);
                // Elements without the attribute are skipped and can never be found by any key.
                // For example, if three elements match the filter and one lacks the attribute, the
                // index holds two entries.
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(34), ctx.GetAtomizedName(10)) != false) {
                    // The attribute's string value is used exactly as written, so matching is
                    // exact and case-sensitive: a stored "A1" is not found by "a1" or " A1".
                    // Elements that share a value are kept together under it in document order.
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Keys elements that pass name filter 20 by the attribute given by atomized names 12 and 6,
    /// cached as index 32. The methods from PercentageKey to FontKey, and PageStyleKey, use this same key attribute with
    /// other filters and ids.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TextKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 32, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 32;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(20), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                // Only elements that carry this attribute enter the index; all others are left out
                // of every lookup.
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same as TextKey, but over name filter 21 with cache id 33.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> PercentageKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 33, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 33;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(21), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same as TextKey, but over name filter 22 with cache id 34.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> CurrencyKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 34, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 34;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(22), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same as TextKey, but over name filter 23 with cache id 35.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> DateKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 35, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 35;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(23), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same as TextKey, but over name filter 24 with cache id 36.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> TimeKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 36, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 36;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(24), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same as TextKey, but over name filter 25 with cache id 37.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> FontKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 37, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 37;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(25), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Keys elements that pass name filter 26 by the attribute given by atomized names 43 and 44,
    /// cached as index 38. It is the only lookup here that reads this attribute pair.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> HyperlinkKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 38, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 38;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(26), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                // A key passed to an is compared only with this attribute, not with the one the
                // other keyed lookups use.
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(43), ctx.GetAtomizedName(44)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same as TextKey, with the same key attribute, but over name filter 27 with cache id 39.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> PageStyleKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator iC_k = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 39, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 39;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(27), false);
            for (; (iB.MoveNext() != false); ) {
                iC_k = SyncToNavigator(iC_k, iB.Current);
                if (iC_k.MoveToAttribute(ctx.GetAtomizedName(12), ctx.GetAtomizedName(6)) != false) {
                    iE.Add(iC_k.Value, iB.Current);
                    iE = iA;
                }
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Same constant-key scheme as SeriesKeyDefinition2, over name filter 28 with cache id 40. It returns every match
    /// for the one key and nothing for any other.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> StyleMapKey(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator contextNode, string key) {
        System.Xml.Xsl.Runtime.XmlILIndex iA;
        System.Xml.Xsl.Runtime.DescendantIterator iB = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator iC = default(System.Xml.XPath.XPathNavigator);
        if ((ctx.FindIndex(contextNode, 40, out iA) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime iD_cpy = ctx;
            System.Xml.XPath.XPathNavigator iD = contextNode;
            int iD_cpy_0 = 40;
            System.Xml.Xsl.Runtime.XmlILIndex iE = iA;
            iC = SyncToNavigator(iC, contextNode);
            iC.MoveToRoot();
            iB.Create(iC, ctx.GetNameFilter(28), false);
            for (; (iB.MoveNext() != false); ) {
                iE.Add("", iB.Current);
                iE = iA;
            }
            iD_cpy.AddNewIndex(iD, iD_cpy_0, iE);
        }
        return iA.Lookup(key);
    }
    
    /// <summary>
    /// Writes the extended properties element. It declares the prefixes, calls WriteAppMetaProperties and then WriteApplication with
    /// the value of generator, and then numbers selected elements from meta.xml, passing each one
    /// with its position to ApplyDefaultModeTemplates.
    /// </summary>
    private static void WriteExtendedProperties(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx) {
        System.Xml.Xsl.Runtime.ElementContentIterator iA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iB = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iC = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput v = ctx.Output;
        // The empty prefix makes this namespace the default for unprefixed elements written inside
        // this one.
        v.WriteStartElement(string.Empty, "Properties", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
        // All prefixes are declared right after the start tag, before any content is written. The
        // output accepts namespace declarations only until the element's content begins, and
        // declaring them here puts them in scope for everything nested below.
        v.WriteNamespaceDeclaration("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
        v.WriteNamespaceDeclaration("dc", "http://purl.org/dc/elements/1.1/");
        v.WriteNamespaceDeclaration("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteNamespaceDeclaration("math", "http://www.w3.org/1998/Math/MathML");
        v.WriteNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        v.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        v.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        v.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
        v.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        v.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        v.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
        v.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        v.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        v.WriteNamespaceDeclaration("pxsi", "urn:lanlebex:xmlns:post-processings:pivotTable");
        v.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        v.WriteNamespaceDeclaration("x", "urn:schemas-microsoft-com:office:excel");
        // WriteAppMetaProperties runs before WriteApplication, and both run before the meta.xml loop, so whatever they write comes
        // first inside the element.
        WriteAppMetaProperties(ctx);
        WriteApplication(ctx, generator(ctx));
        // Loads meta.xml relative to a fixed base URI. A null result means no document was
        // obtained, and the element then holds only what WriteAppMetaProperties and WriteApplication wrote.
        System.Xml.XPath.XPathNavigator iD = ctx.ExternalContext.GetDataSource("meta.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl");
        if ((iD != null)) {
            // Walks three levels of child elements, each step matching one element name by
            // atomized local name and namespace. Only elements at exactly that path and depth are
            // reached.
            iA.Create(iD, ctx.GetAtomizedName(0), ctx.GetAtomizedName(1));
            for (; (iA.MoveNext() != false); ) {
                iB.Create(iA.Current, ctx.GetAtomizedName(2), ctx.GetAtomizedName(1));
                for (; (iB.MoveNext() != false); ) {
                    // The counter restarts for each second-level element, so numbering is per
                    // parent. For example, two parents with two and three matching children yield
                    // positions 1, 2 and then 1, 2, 3.
                    int j = 0;
                    iC.Create(iB.Current, ctx.GetAtomizedName(65), ctx.GetAtomizedName(4));
                    for (; (iC.MoveNext() != false); ) {
                        j = (j + 1);
                        // ApplyDefaultModeTemplates receives the position converted to a double, so position 1 arrives as
                        // 1.0.
                        ApplyDefaultModeTemplates(ctx, iC.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(j));
                    }
                }
            }
        }
        // Closes the element opened at the top. Every path reaches this line, including the one
        // where meta.xml is absent, so the output stays balanced.
        v.WriteEndElement();
    }
    
    /// <summary>
    /// Writes one zip entry whose target is the comments part for sheetId. Its content is produced
    /// by WriteSheetComments for the same sheetId.
    /// </summary>
    private static void WriteSheetCommentsEntry(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, double sheetId) {
        System.Xml.Xsl.Runtime.XmlQueryOutput v = ctx.Output;
        // The pzip prefix is bound on this start element itself, and the other prefixes are
        // declared before any attribute or content.
        v.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteNamespaceDeclaration("math", "http://www.w3.org/1998/Math/MathML");
        v.WriteNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        v.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        v.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        v.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
        v.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        v.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        v.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
        v.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        v.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        v.WriteNamespaceDeclaration("pxsi", "urn:lanlebex:xmlns:post-processings:pivotTable");
        v.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        v.WriteNamespaceDeclaration("x", "urn:schemas-microsoft-com:office:excel");
        // The unchecked form does not declare the prefix itself, so pzip must already be in scope,
        // which the start element above ensures.
        v.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // The number is formatted by XPath rules, so sheetId 3 gives xl/comments3.xml, while a
        // fractional value such as 2.5 would appear as 2.5 in the path, and NaN as NaN.
        v.WriteStringUnchecked(("xl/comments" + System.Xml.Xsl.Runtime.XsltConvert.ToString(sheetId)));
        // Both string writes append to the same attribute value before it is closed.
        v.WriteStringUnchecked(".xml");
        v.WriteEndAttributeUnchecked();
        // WriteSheetComments writes the entry body only after the target attribute is closed, because attributes
        // must come before content.
        WriteSheetComments(ctx, sheetId);
        v.WriteEndElement();
    }
    
    /// <summary>
    /// Writes the relationships entry for drawing ndx. WriteDrawingRelationships receives both sheetNum and ndx to produce
    /// the body.
    /// </summary>
    private static void WriteDrawingRelationshipsEntry(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator sheetNum, double ndx) {
        System.Xml.Xsl.Runtime.XmlQueryOutput v = ctx.Output;
        v.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteNamespaceDeclaration("math", "http://www.w3.org/1998/Math/MathML");
        v.WriteNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        v.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        v.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        v.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
        v.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        v.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        v.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
        v.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        v.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        v.WriteNamespaceDeclaration("pxsi", "urn:lanlebex:xmlns:post-processings:pivotTable");
        v.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        v.WriteNamespaceDeclaration("x", "urn:schemas-microsoft-com:office:excel");
        v.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // With ndx 2, the target is xl/drawings/_rels/drawing2.xml.rels. This sits beside the
        // drawing2.xml entry that WriteWorksheetDrawingEntry writes for the same ndx.
        v.WriteStringUnchecked(("xl/drawings/_rels/drawing" + System.Xml.Xsl.Runtime.XsltConvert.ToString(ndx)));
        v.WriteStringUnchecked(".xml.rels");
        v.WriteEndAttributeUnchecked();
        WriteDrawingRelationships(ctx, sheetNum, ndx);
        v.WriteEndElement();
    }
    
    /// <summary>
    /// Writes the relationships entry for VML drawing ndx. ndx only shapes the path; it is not
    /// passed to WriteVmlDrawingRelationships, which works from picturePosition and sheetNum.
    /// </summary>
    private static void WriteVmlDrawingRelationshipsEntry(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator picturePosition, double ndx, System.Xml.XPath.XPathNavigator sheetNum) {
        System.Xml.Xsl.Runtime.XmlQueryOutput v = ctx.Output;
        v.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteNamespaceDeclaration("math", "http://www.w3.org/1998/Math/MathML");
        v.WriteNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        v.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        v.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        v.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
        v.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        v.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        v.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
        v.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        v.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        v.WriteNamespaceDeclaration("pxsi", "urn:lanlebex:xmlns:post-processings:pivotTable");
        v.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        v.WriteNamespaceDeclaration("x", "urn:schemas-microsoft-com:office:excel");
        v.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // With ndx 1, the target is xl/drawings/_rels/vmlDrawing1.vml.rels.
        v.WriteStringUnchecked(("xl/drawings/_rels/vmlDrawing" + System.Xml.Xsl.Runtime.XsltConvert.ToString(ndx)));
        v.WriteStringUnchecked(".vml.rels");
        v.WriteEndAttributeUnchecked();
        WriteVmlDrawingRelationships(ctx, picturePosition, sheetNum);
        v.WriteEndElement();
    }
    
    /// <summary>
    /// Writes drawing part ndx, with its body coming from WriteWorksheetDrawing for sheetNum. ndx appears only in the
    /// target path.
    /// </summary>
    private static void WriteWorksheetDrawingEntry(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx, System.Xml.XPath.XPathNavigator sheetNum, double ndx) {
        System.Xml.Xsl.Runtime.XmlQueryOutput v = ctx.Output;
        v.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteNamespaceDeclaration("math", "http://www.w3.org/1998/Math/MathML");
        v.WriteNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        v.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        v.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        v.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
        v.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        v.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        v.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
        v.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        v.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        v.WriteNamespaceDeclaration("pxsi", "urn:lanlebex:xmlns:post-processings:pivotTable");
        v.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        v.WriteNamespaceDeclaration("x", "urn:schemas-microsoft-com:office:excel");
        v.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // With ndx 4, the target is xl/drawings/drawing4.xml. Its relationships part is found at
        // drawings/_rels/drawing4.xml.rels by package naming, so WriteDrawingRelationshipsEntry has to be called with the same
        // ndx for the two to pair up.
        v.WriteStringUnchecked(("xl/drawings/drawing" + System.Xml.Xsl.Runtime.XsltConvert.ToString(ndx)));
        v.WriteStringUnchecked(".xml");
        v.WriteEndAttributeUnchecked();
        WriteWorksheetDrawing(ctx, sheetNum);
        v.WriteEndElement();
    }
    
    /// <summary>
    /// Writes the one relationships entry for the revision headers part, with WriteRevisionLogRelationships supplying the
    /// body. The target is fixed, so calling this twice would produce two entries with the same
    /// path.
    /// </summary>
    private static void WriteRevisionHeadersRelationshipsEntry(System.Xml.Xsl.Runtime.XmlQueryRuntime ctx) {
        System.Xml.Xsl.Runtime.XmlQueryOutput v = ctx.Output;
        v.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteNamespaceDeclaration("math", "http://www.w3.org/1998/Math/MathML");
        v.WriteNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
        v.WriteNamespaceDeclaration("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        v.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        v.WriteNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
        v.WriteNamespaceDeclaration("svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        v.WriteNamespaceDeclaration("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        v.WriteNamespaceDeclaration("xlink", "http://www.w3.org/1999/xlink");
        v.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        v.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        v.WriteNamespaceDeclaration("pxsi", "urn:lanlebex:xmlns:post-processings:pivotTable");
        v.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        v.WriteNamespaceDeclaration("x", "urn:schemas-microsoft-com:office:excel");
        v.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        v.WriteStringUnchecked("xl/revisions/_rels/revisionHeaders.xml.rels");
        v.WriteEndAttributeUnchecked();
        WriteRevisionLogRelationships(ctx);
        v.WriteEndElement();
    }
}
