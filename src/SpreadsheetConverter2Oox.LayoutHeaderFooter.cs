public static partial class SpreadsheetConverter2Oox {
    
    /// <summary>
    /// Writes one headerFooter element for the master page whose name attribute equals
    /// masterPage.Value, but only if that page has a visible header or footer region with any child
    /// node. Inside the element it may set differentOddEven. It may send one message when the first
    /// paragraph of a visible region has text. It then hands each styles root to
    /// WriteOddHeaderFooter and WriteEvenHeaderFooter, which write the children.
    /// </summary>
    private static void WriteHeaderFooter(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator masterPage) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // These iterators are reused by all three passes, and each Create call resets the
        // enumeration. A nested loop must therefore never recreate the iterator that an enclosing
        // loop is still walking.
        System.Xml.Xsl.Runtime.ElementContentIterator roots = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator masterStyles = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator masterPages = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator regions = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator paragraphs = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.NodeKindContentIterator texts = default(System.Xml.Xsl.Runtime.NodeKindContentIterator);
        System.Xml.Xsl.Runtime.ContentIterator content = default(System.Xml.Xsl.Runtime.ContentIterator);
        // SyncToNavigator reuses these navigators from node to node. MoveToAttribute then moves
        // them onto the attribute, so they are synced again before every test.
        System.Xml.XPath.XPathNavigator name = null;
        System.Xml.XPath.XPathNavigator display = null;

        // header first, then footer
        int[] contentRegions = { 123, 124 };
        bool hasContent = false;
        // Stops as soon as one region with content is found. The styles source is fetched again
        // for each kind, and a null source skips only that kind.
        for (int kind = 0; kind < contentRegions.Length && !hasContent; kind++) {
            System.Xml.XPath.XPathNavigator styles = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl");
            if (styles == null) {
                continue;
            }
            roots.Create(styles, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
            while (!hasContent && roots.MoveNext()) {
                masterStyles.Create(roots.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                while (!hasContent && masterStyles.MoveNext()) {
                    masterPages.Create(masterStyles.Current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(6));
                    while (!hasContent && masterPages.MoveNext()) {
                        name = SyncToNavigator(name, masterPages.Current);
                        // A master page without the name attribute, or with a different name, is
                        // skipped.
                        if (!name.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) || !string.Equals(name.Value, masterPage.Value)) {
                            continue;
                        }
                        regions.Create(masterPages.Current, runtime.GetAtomizedName(contentRegions[kind]), runtime.GetAtomizedName(6));
                        while (!hasContent && regions.MoveNext()) {
                            display = SyncToNavigator(display, regions.Current);
                            // Only the exact value "false" hides a region. A missing attribute or
                            // any other value leaves the region visible.
                            if (display.MoveToAttribute(runtime.GetAtomizedName(93), runtime.GetAtomizedName(6)) && string.Equals(display.Value, "false")) {
                                continue;
                            }
                            content.Create(regions.Current);
                            // Any child node counts as content, including a text node.
                            hasContent = content.MoveNext();
                        }
                    }
                }
            }
        }
        // With no visible content nothing is written at all, so the caller gets no headerFooter
        // element.
        if (!hasContent) {
            return;
        }

        output.WriteStartElement(@"", @"headerFooter", @"http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclaration(@"pzip", @"urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclaration(@"r", @"http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        output.WriteNamespaceDeclaration(@"config", @"urn:oasis:names:tc:opendocument:xmlns:config:1.0");
        output.WriteNamespaceDeclaration(@"draw", @"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
        output.WriteNamespaceDeclaration(@"xlink", @"http://www.w3.org/1999/xlink");
        output.WriteNamespaceDeclaration(@"v", @"urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclaration(@"text", @"urn:oasis:names:tc:opendocument:xmlns:text:1.0");
        output.WriteNamespaceDeclaration(@"style", @"urn:oasis:names:tc:opendocument:xmlns:style:1.0");
        output.WriteNamespaceDeclaration(@"fo", @"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
        output.WriteNamespaceDeclaration(@"meta", @"urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
        output.WriteNamespaceDeclaration(@"svg", @"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
        output.WriteNamespaceDeclaration(@"office", @"urn:oasis:names:tc:opendocument:xmlns:office:1.0");

        // left header, left footer, header, footer
        int[] pageRegions = { 125, 126, 123, 124 };
        // If this lookup returns null, the attribute and message checks are skipped, but the
        // element is still filled and closed below.
        System.Xml.XPath.XPathNavigator pageStyles = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl");
        if (pageStyles != null) {
            roots.Create(pageStyles, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
            while (roots.MoveNext()) {
                masterStyles.Create(roots.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                while (masterStyles.MoveNext()) {
                    masterPages.Create(masterStyles.Current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(6));
                    while (masterPages.MoveNext()) {
                        name = SyncToNavigator(name, masterPages.Current);
                        if (!name.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) || !string.Equals(name.Value, masterPage.Value)) {
                            continue;
                        }

                        // Checks the first two pageRegions entries. differentOddEven is set when
                        // either of them has a visible region. An entry with no matching element
                        // keeps hidden true, because the inner loop never runs. Example: entry 0
                        // absent gives hidden true; entry 1 present without the attribute gives
                        // hidden false, so leftRegionsHidden becomes false and the attribute is
                        // written.
                        bool leftRegionsHidden = true;
                        for (int i = 0; i < 2 && leftRegionsHidden; i++) {
                            bool hidden = true;
                            regions.Create(masterPages.Current, runtime.GetAtomizedName(pageRegions[i]), runtime.GetAtomizedName(6));
                            while (hidden && regions.MoveNext()) {
                                display = SyncToNavigator(display, regions.Current);
                                hidden = display.MoveToAttribute(runtime.GetAtomizedName(93), runtime.GetAtomizedName(6)) && string.Equals(display.Value, "false");
                            }
                            leftRegionsHidden = hidden;
                        }
                        if (!leftRegionsHidden) {
                            // The attribute has to come before any child content, so it is written
                            // here, ahead of the odd and even writers.
                            output.WriteStartAttributeUnchecked(@"differentOddEven");
                            output.WriteStringUnchecked(@"1");
                            output.WriteEndAttributeUnchecked();
                        }

                        bool sendMessage = false;
                        for (int i = 0; i < pageRegions.Length && !sendMessage; i++) {
                            // Unlike the check above, hidden starts false, and the first region
                            // with the attribute set to "false" ends the scan. One hidden element
                            // of that name skips the whole entry, while an absent entry is not
                            // skipped and simply yields no regions below. Example: regions of one
                            // name with display values "true" then "false" make hidden true, and
                            // that entry is skipped.
                            bool hidden = false;
                            regions.Create(masterPages.Current, runtime.GetAtomizedName(pageRegions[i]), runtime.GetAtomizedName(6));
                            while (!hidden && regions.MoveNext()) {
                                display = SyncToNavigator(display, regions.Current);
                                hidden = display.MoveToAttribute(runtime.GetAtomizedName(93), runtime.GetAtomizedName(6)) && string.Equals(display.Value, "false");
                            }
                            if (hidden) {
                                continue;
                            }
                            // Recreated because the visibility scan above has already advanced
                            // this iterator.
                            regions.Create(masterPages.Current, runtime.GetAtomizedName(pageRegions[i]), runtime.GetAtomizedName(6));
                            while (!sendMessage && regions.MoveNext()) {
                                // Counts the matching children of each region. Only the first
                                // child is examined, and the loop breaks on the second.
                                int position = 0;
                                paragraphs.Create(regions.Current, runtime.GetAtomizedName(171), runtime.GetAtomizedName(172));
                                while (paragraphs.MoveNext()) {
                                    position++;
                                    if (position > 1) {
                                        break;
                                    }
                                    // Only text nodes that are direct children of that first
                                    // paragraph are tested, not nested text.
                                    texts.Create(paragraphs.Current, System.Xml.XPath.XPathNodeType.Text);
                                    while (texts.MoveNext()) {
                                        // Any text other than the empty string triggers the
                                        // message, whitespace included.
                                        if (!string.Equals(texts.Current.Value, "")) {
                                            sendMessage = true;
                                            break;
                                        }
                                    }
                                    if (sendMessage) {
                                        break;
                                    }
                                }
                            }
                        }
                        if (sendMessage) {
                            // sendMessage ends the entry loop once it is set, so each matching
                            // master page sends this message at most once. The message text comes
                            // from the named resource string.
                            runtime.SendMessage(System.Xml.Xsl.Runtime.XsltFunctions.OuterXml(runtime.TextRtfConstruction(@"translation.odf2oox.HeaderFooterCharNumber", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl")));
                        }
                    }
                }
            }
        }

        System.Xml.XPath.XPathNavigator documentStyles = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/worksheets.xsl");
        if (documentStyles != null) {
            roots.Create(documentStyles, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
            while (roots.MoveNext()) {
                // Both writers receive the root node and the master page name. Odd output is
                // written before even output, and both go inside the open headerFooter element.
                WriteOddHeaderFooter(runtime, roots.Current, masterPage);
                WriteEvenHeaderFooter(runtime, roots.Current, masterPage);
            }
        }
        // Closes the headerFooter element opened after the content check.
        output.WriteEndElement();
    }
}
