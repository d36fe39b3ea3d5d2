public static partial class SpreadsheetConverter2Oox {
    /// <summary>
    /// The body of xl/comments{sheetNum}.xml: the authors of the sheet's notes, then one comment per
    /// office:annotation of the sheetNum-th table, each through the default mode (ApplyDefaultModeTemplates → WriteComment).
    /// </summary>
    private static void WriteSheetComments(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, double sheetNum) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.DescendantIterator annotations = default(System.Xml.Xsl.Runtime.DescendantIterator);
        // The root comments element opens before the table lookup, so a sheet number that finds no
        // table still yields a well-formed part with empty authors and commentList elements.
        output.WriteStartElement("", "comments", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        // These prefixes are declared once on the root, so elements written beneath it with the
        // same prefixes inherit them.
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
        output.WriteNamespaceDeclarationUnchecked("dc", "http://purl.org/dc/elements/1.1/");
        // SheetTable walks content.xml from its root on each call. The one result here serves both
        // the authors list and the comment loop.
        System.Xml.XPath.XPathNavigator table = SheetTable(runtime, sheetNum);
        output.WriteStartElement("", "authors", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        // Without a table the authors element stays empty, and so does commentList below.
        if (table != null) {
            // The order of this list is the order of first appearance in CommentAuthors.
            // CommentAuthorId later recomputes each comment's index in that same list, so both
            // must see the same annotations in the same order for authorId to point at the right
            // author.
            foreach (string author in CommentAuthors(runtime, table)) {
                output.WriteStartElement("", "author", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                // A note with no creator contributes the empty string, so one author element may
                // be written with no text.
                output.WriteString(author);
                output.WriteEndElement();
            }
        }
        output.WriteEndElement();
        output.WriteStartElement("", "commentList", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        if (table != null) {
            // The position counts annotations from 1 in document order, the same way
            // WriteVmlDrawing counts its shapes, so the two parts number a sheet's notes alike.
            int position = 0;
            // False here excludes the table node itself. Annotations are found at any depth below
            // the table, not only in its direct rows.
            annotations.Create(table, runtime.GetNameFilter(29), false);
            while (annotations.MoveNext()) {
                position = (position + 1);
                // The position is handed on as a double, the XPath number type, together with the
                // annotation, for the default-mode templates to use.
                ApplyDefaultModeTemplates(runtime, annotations.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position));
            }
        }
        output.WriteEndElement();
        // This closes the comments root; commentList was closed just before it.
        output.WriteEndElement();
    }

    /// <summary>
    /// The text of a comment: the annotation's text:p paragraphs, as one plain t when they carry no
    /// spans or links, else as runs, through the shared-string modes (ApplySharedStringTextTemplates, ApplySharedStringRunTemplates). WriteSharedStringItem writes a cell's
    /// shared-string item with it too.
    /// </summary>
    private static void WriteCommentText(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator annotation) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator paragraphs = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Only the annotation's child elements of the paragraph name are iterated. Other children,
        // such as the creator element CommentAuthor reads, are not part of the text.
        paragraphs.Create(annotation, runtime.GetAtomizedName(55), runtime.GetAtomizedName(42));
        // HasInlineMarkup picks the output shape: a single t holding all paragraphs, or a sequence
        // of runs.
        if (!HasInlineMarkup(runtime, annotation)) {
            output.WriteStartElement("", "t", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            // xml:space="preserve" keeps leading, trailing and repeated spaces of the written
            // text, which a reader would otherwise be free to collapse.
            output.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
            output.WriteStringUnchecked("preserve");
            output.WriteEndAttributeUnchecked();
            // Every paragraph is written into the same t, one after another. Any separator between
            // them comes from ApplySharedStringTextTemplates, not from this loop.
            while (paragraphs.MoveNext()) {
                ApplySharedStringTextTemplates(runtime, paragraphs.Current);
            }
            output.WriteEndElement();
        } else {
            // No wrapper is written in this branch. Each paragraph's runs go straight into the
            // element the caller has open.
            while (paragraphs.MoveNext()) {
                ApplySharedStringRunTemplates(runtime, paragraphs.Current);
            }
        }
    }

    /// <summary>
    /// The sheetNum-th table:table of office:spreadsheet in content.xml, or null.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator SheetTable(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, double sheetNum) {
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator bodies = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator spreadsheets = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator tables = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // A null data source ends the search at once with no table.
        System.Xml.XPath.XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl");
        if (content == null) {
            return null;
        }
        // Each level below keeps to direct children with the expected name: the document root
        // element, its body, the spreadsheet, and then the tables.
        documents.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            bodies.Create(documents.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
            while (bodies.MoveNext()) {
                spreadsheets.Create(bodies.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                while (spreadsheets.MoveNext()) {
                    // The count restarts for each spreadsheet element, so sheetNum counts tables
                    // inside one spreadsheet element, not across all of them.
                    int position = 0;
                    tables.Create(spreadsheets.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(10));
                    while (tables.MoveNext()) {
                        position = (position + 1);
                        // The comparison is numeric. For example, sheetNum 2 returns the second
                        // table, while 0, a negative number or a fraction matches nothing, and the
                        // method returns null.
                        if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) == sheetNum) {
                            return tables.Current;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Whether the sheetNum-th table has an office:annotation (and so a comments part and a VML drawing).
    /// </summary>
    private static bool SheetHasNotes(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, double sheetNum) {
        System.Xml.Xsl.Runtime.DescendantIterator annotations = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator table = SheetTable(runtime, sheetNum);
        if (table == null) {
            return false;
        }
        // Only one MoveNext is needed; the search stops at the first annotation instead of
        // visiting them all.
        annotations.Create(table, runtime.GetNameFilter(29), false);
        return annotations.MoveNext();
    }

    /// <summary>
    /// The dc:creator of each office:annotation in the table, once each, in document order; a note
    /// without one has the empty author. Its index in this list is the comment's authorId.
    /// </summary>
    private static System.Collections.Generic.List<string> CommentAuthors(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator table) {
        System.Collections.Generic.List<string> authors = new System.Collections.Generic.List<string>();
        System.Xml.Xsl.Runtime.DescendantIterator annotations = default(System.Xml.Xsl.Runtime.DescendantIterator);
        annotations.Create(table, runtime.GetNameFilter(29), false);
        while (annotations.MoveNext()) {
            // Authors are compared with List.Contains, which is ordinal and case-sensitive, so
            // "Ann" and "ann" count as two authors.
            string author = CommentAuthor(runtime, annotations.Current);
            // Duplicates collapse to their first appearance. For creators A, B, A the list is [A,
            // B], and the third note gets authorId 0.
            if (!authors.Contains(author)) {
                authors.Add(author);
            }
        }
        return authors;
    }

    /// <summary>
    /// Returns the string value of the annotation's first child creator element, which is the text
    /// of all its descendants, or "" when there is none, so every note without a creator shares one
    /// empty author.
    /// </summary>
    private static string CommentAuthor(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator annotation) {
        System.Xml.Xsl.Runtime.ElementContentIterator creators = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        creators.Create(annotation, runtime.GetAtomizedName(371), runtime.GetAtomizedName(364));
        return creators.MoveNext() ? creators.Current.Value : "";
    }

    /// <summary>
    /// The authorId of a comment: the index of the annotation's author among the authors of its table.
    /// </summary>
    private static double CommentAuthorId(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator annotation) {
        System.Xml.Xsl.Runtime.AncestorIterator tables = default(System.Xml.Xsl.Runtime.AncestorIterator);
        // The ancestor iterator yields the nearest matching ancestor first, so a note in a nested
        // table is indexed against that inner table.
        tables.Create(annotation, runtime.GetNameFilter(3), false);
        if (!tables.MoveNext()) {
            // A note outside any table gets authorId 0.
            return 0;
        }
        // The author list is rebuilt for the table on every call, so the work grows with the
        // number of notes per table. The index matches the authors element of WriteSheetComments
        // when this ancestor is the table SheetTable returned for that sheet.
        return System.Xml.Xsl.Runtime.XsltConvert.ToDouble(CommentAuthors(runtime, tables.Current).IndexOf(CommentAuthor(runtime, annotation)));
    }

    /// <summary>
    /// Writes the reference ("B3") of the cell that holds node (an annotation, a link): the column
    /// letters through ColumnLettersFromIndex, then the row number.
    /// </summary>
    private static void WriteCellReference(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Holds the column number minus one as a one-item atomic sequence, the form in which
        // ColumnLettersFromIndex takes its argument here.
        System.Xml.Xsl.Runtime.XmlQueryItemSequence previousColumn = null;
        System.Xml.XPath.XPathNavigator cell = OwnerCell(runtime, node);
        // With no owning cell nothing is written, so whatever attribute the caller has open stays
        // empty.
        if (cell == null) {
            return;
        }
        // The real output is saved here because StartRtfConstruction replaces output with a
        // temporary tree.
        System.Xml.Xsl.Runtime.XmlQueryOutput referenceOutput = output;
        // Everything ColumnLettersFromIndex writes from here on lands in that temporary tree, not
        // in the real output.
        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/odf2oox.xsl", out output);
        // CellColumnNumber is 1-based and one is taken off before the call; a cell in the second
        // column passes 1.
        previousColumn = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(previousColumn, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(CellColumnNumber(runtime, cell) - 1, 2, runtime));
        ColumnLettersFromIndex(runtime, previousColumn);
        // EndRtfConstruction gives back the original output and the fragment whose string value is
        // the letters. The row number is appended to them and the two are written as one string,
        // for example "B" and 3 give "B3".
        referenceOutput.WriteString(string.Concat(runtime.EndRtfConstruction(out output).Value, System.Xml.Xsl.Runtime.XsltConvert.ToString(CellRowNumber(runtime, cell))));
    }

    /// <summary>
    /// The nearest table:table-cell or table:covered-table-cell that holds node, or null.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator OwnerCell(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node) {
        System.Xml.Xsl.Runtime.AncestorIterator ancestors = default(System.Xml.Xsl.Runtime.AncestorIterator);
        // True includes the node itself, so a cell passed in is its own owner. WriteHyperlinks
        // relies on this when it passes the cell to WriteCellReference.
        ancestors.Create(node, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.Element), true);
        // Ancestors come nearest first, so a cell of a nested table wins over the outer cell that
        // contains the nested table.
        while (ancestors.MoveNext()) {
            // Covered cells count as owners too, so a note or link in a merged-over cell keeps
            // that cell's own position.
            if (runtime.IsQNameEqual(ancestors.Current, 33, 10) || runtime.IsQNameEqual(ancestors.Current, 189, 10)) {
                return ancestors.Current;
            }
        }
        return null;
    }

    /// <summary>
    /// The 1-based column of a cell: one more than the columns its preceding cells and covered cells
    /// span (table:number-columns-repeated, or 1).
    /// </summary>
    private static double CellColumnNumber(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator cell) {
        System.Xml.Xsl.Runtime.PrecedingSiblingIterator siblings = default(System.Xml.Xsl.Runtime.PrecedingSiblingIterator);
        System.Xml.XPath.XPathNavigator repeatNavigator = null;
        double column = 1;
        // Only the preceding siblings in the same row are visited; the cell's own repetition does
        // not add to its column.
        siblings.Create(cell, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.Element));
        while (siblings.MoveNext()) {
            // Sibling elements of any other name add nothing to the column.
            if (!runtime.IsQNameEqual(siblings.Current, 33, 10) && !runtime.IsQNameEqual(siblings.Current, 189, 10)) {
                continue;
            }
            // One reusable navigator reads the attribute, so the sibling iterator's position is
            // left untouched.
            repeatNavigator = SyncToNavigator(repeatNavigator, siblings.Current);
            // Each cell adds its repeat count, or 1. For example, a cell repeated 3 times followed
            // by a plain cell puts the next cell in column 1 + 3 + 1 = 5. A repeat value that is
            // not a number makes the result NaN.
            column = column + (repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(10)) ? System.Xml.Xsl.Runtime.XsltConvert.ToDouble(repeatNavigator.Value) : 1);
        }
        return column;
    }

    /// <summary>
    /// The 1-based row of a cell: one more than the rows (table:number-rows-repeated, or 1) of the
    /// table-rows of its table that come before the cell's row.
    /// </summary>
    private static double CellRowNumber(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator cell) {
        System.Xml.Xsl.Runtime.AncestorIterator tables = default(System.Xml.Xsl.Runtime.AncestorIterator);
        System.Xml.Xsl.Runtime.DescendantIterator rows = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator repeatNavigator = null;
        // This is a separate navigator over the cell, moved to its parent, the cell's row. The
        // original cell navigator stays where it is for the ancestor search below.
        System.Xml.XPath.XPathNavigator cellRow = SyncToNavigator(null, cell);
        double row = 1;
        // A cell with no parent is put in row 1.
        if (!cellRow.MoveToParent()) {
            return row;
        }
        // Rows are counted within the nearest table ancestor only. Without one the cell is placed
        // in row 1.
        tables.Create(cell, runtime.GetNameFilter(3), false);
        if (!tables.MoveNext()) {
            return row;
        }
        // Rows are taken as descendants in document order, so rows inside groups or header
        // sections count too, as do rows of a nested table that comes before the cell's row.
        rows.Create(tables.Current, runtime.GetNameFilter(5), false);
        // Counting stops at the cell's own row. If that row is never met, every row of the table
        // is counted.
        while (rows.MoveNext() && !rows.Current.IsSamePosition(cellRow)) {
            repeatNavigator = SyncToNavigator(repeatNavigator, rows.Current);
            // For example, a row repeated 2 times, then a plain row, then the cell's row gives row
            // 1 + 2 + 1 = 4.
            row = row + (repeatNavigator.MoveToAttribute(runtime.GetAtomizedName(77), runtime.GetAtomizedName(10)) ? System.Xml.Xsl.Runtime.XsltConvert.ToDouble(repeatNavigator.Value) : 1);
        }
        return row;
    }

    /// <summary>
    /// Writes the zip entry xl/drawings/vmlDrawing{sheetNum}.vml, the VML drawing that shows the
    /// notes of xl/comments{sheetNum}.xml (WriteSheetRelationships relates it to the sheet as v_rId1).
    /// </summary>
    private static void WriteVmlDrawingEntry(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, double sheetNum) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("pzip", "entry", "urn:lanlebex:xmlns:post-processings:zip");
        output.WriteStartAttributeUnchecked("pzip", "target", "urn:lanlebex:xmlns:post-processings:zip");
        // sheetNum is formatted as an XPath number, so 2 gives "vmlDrawing2" with no decimal part.
        output.WriteStringUnchecked(("xl/drawings/vmlDrawing" + System.Xml.Xsl.Runtime.XsltConvert.ToString(sheetNum)));
        output.WriteStringUnchecked(".vml");
        output.WriteEndAttributeUnchecked();
        // The drawing is written inside the entry element, before the entry closes.
        WriteVmlDrawing(runtime, sheetNum);
        output.WriteEndElement();
    }

    /// <summary>
    /// The VML drawing of a sheet's notes: one text-box shape per office:annotation of the
    /// sheetNum-th table, anchored at its cell, hidden unless office:display is "true".
    /// </summary>
    private static void WriteVmlDrawing(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, double sheetNum) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.DescendantIterator annotations = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.XPath.XPathNavigator displayNavigator = null;
        // The root element "xml" has no namespace; the VML and related prefixes are declared on it
        // for all shapes below.
        output.WriteStartElement("", "xml", "");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("x", "urn:schemas-microsoft-com:office:excel");
        output.WriteStartElement("o", "shapelayout", "urn:schemas-microsoft-com:office:office");
        output.WriteStartAttributeUnchecked("v", "ext", "urn:schemas-microsoft-com:vml");
        output.WriteStringUnchecked("edit");
        output.WriteEndAttributeUnchecked();
        output.WriteStartElement("o", "idmap", "urn:schemas-microsoft-com:office:office");
        output.WriteStartAttributeUnchecked("v", "ext", "urn:schemas-microsoft-com:vml");
        output.WriteStringUnchecked("edit");
        output.WriteEndAttributeUnchecked();
        // The idmap data is sheetNum, the same block number used in each shape id below (1024
        // times sheetNum plus position).
        output.WriteStartAttributeUnchecked("data");
        output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(sheetNum));
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        output.WriteEndElement();
        // The shape type is defined once. Every shape below points to it with type "#_x0000_t202".
        output.WriteStartElement("v", "shapetype", "urn:schemas-microsoft-com:vml");
        output.WriteStartAttributeUnchecked("id");
        output.WriteStringUnchecked("_x0000_t202");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("coordsize");
        output.WriteStringUnchecked("21600,21600");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("o", "spt", "urn:schemas-microsoft-com:office:office");
        output.WriteStringUnchecked("202");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("path");
        output.WriteStringUnchecked("m,l,21600r21600,l21600,xe");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // The table is looked up only after the header, so a missing table still yields a drawing
        // holding just the layout and the shape type.
        System.Xml.XPath.XPathNavigator table = SheetTable(runtime, sheetNum);
        if (table != null) {
            int position = 0;
            annotations.Create(table, runtime.GetNameFilter(29), false);
            while (annotations.MoveNext()) {
                // The position is incremented before the cell check, so a note with no cell still
                // uses up its number. Later shapes then keep the same numbering as the comments
                // part.
                position = (position + 1);
                System.Xml.XPath.XPathNavigator cell = OwnerCell(runtime, annotations.Current);
                if (cell == null) {
                    continue;
                }
                // Column and row are made zero-based here and are used in that form in Anchor, Row
                // and Column.
                double column = CellColumnNumber(runtime, cell) - 1;
                double row = CellRowNumber(runtime, cell) - 1;
                displayNavigator = SyncToNavigator(displayNavigator, annotations.Current);
                // A note is shown only when the display attribute exists and equals "true"
                // exactly. A missing attribute or any other spelling hides it.
                bool shown = displayNavigator.MoveToAttribute(runtime.GetAtomizedName(93), runtime.GetAtomizedName(1)) && string.Equals(displayNavigator.Value, "true");
                output.WriteStartElement("v", "shape", "urn:schemas-microsoft-com:vml");
                output.WriteStartAttributeUnchecked("id");
                // For example, sheet 1 and position 2 give 1024 + 2 = 1026, and the id
                // "_x0000_s1026".
                output.WriteStringUnchecked(string.Concat("_x0000_s", System.Xml.Xsl.Runtime.XsltConvert.ToString(1024 * sheetNum + position)));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("type");
                output.WriteStringUnchecked("#_x0000_t202");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("style");
                // The z-index is the note's position, so later notes are stacked above earlier
                // ones. The visibility here agrees with the Visible element written further down.
                output.WriteStringUnchecked(string.Concat("position:absolute;width:108pt;height:59.25pt;z-index:", System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position)), shown ? ";visibility:visible" : ";visibility:hidden"));
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("fillcolor");
                output.WriteStringUnchecked("#ffffe1");
                output.WriteEndAttributeUnchecked();
                // The textbox is left empty, so the shape itself carries none of the note's text.
                output.WriteStartElement("v", "textbox", "urn:schemas-microsoft-com:vml");
                output.WriteEndElement();
                output.WriteStartElement("x", "ClientData", "urn:schemas-microsoft-com:office:excel");
                output.WriteStartAttributeUnchecked("ObjectType");
                output.WriteStringUnchecked("Note");
                output.WriteEndAttributeUnchecked();
                output.WriteStartElement("x", "MoveWithCells", "urn:schemas-microsoft-com:office:excel");
                output.WriteEndElement();
                output.WriteStartElement("x", "SizeWithCells", "urn:schemas-microsoft-com:office:excel");
                output.WriteEndElement();
                // The box: from the next column (offset 15) and the row above, to three columns on
                // and four rows down, as a note box is drawn beside its cell.
                output.WriteStartElement("x", "Anchor", "urn:schemas-microsoft-com:office:excel");
                // Worked example: a note in C5 has column 2 and row 4, which gives "3, 15, 3, 10,
                // 5, 15, 7, 4". A note in row 0 keeps its top at row 0 and its bottom at row 4, so
                // the box is still four rows tall.
                output.WriteString(string.Concat(
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(column + 1), ", 15, ",
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(row > 0 ? row - 1 : row), ", 10, ",
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(column + 3), ", 15, ",
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(row > 0 ? row + 3 : row + 4), ", 4"));
                output.WriteEndElement();
                output.WriteStartElement("x", "AutoFill", "urn:schemas-microsoft-com:office:excel");
                output.WriteString("False");
                output.WriteEndElement();
                output.WriteStartElement("x", "Row", "urn:schemas-microsoft-com:office:excel");
                // Row and Column repeat the zero-based cell position taken from CellRowNumber and
                // CellColumnNumber.
                output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(row));
                output.WriteEndElement();
                output.WriteStartElement("x", "Column", "urn:schemas-microsoft-com:office:excel");
                output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(column));
                output.WriteEndElement();
                // Visible is written only for notes shown by display="true".
                if (shown) {
                    output.WriteStartElement("x", "Visible", "urn:schemas-microsoft-com:office:excel");
                    output.WriteEndElement();
                }
                output.WriteEndElement();
                // This closes the shape; ClientData was closed just before it.
                output.WriteEndElement();
            }
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// The worksheet's hyperlinks: one hyperlink per cell of the table that holds a text:a (not in a
    /// draw:frame or a note, as WriteSheetRelationships), with r:id = the relationship WriteSheetRelationships writes for it, or, for a link
    /// into the document (#Sheet2.A1), location = Sheet2!A1. Nothing when the table has no link.
    /// </summary>
    private static void WriteHyperlinks(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator table) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.DescendantIterator links = default(System.Xml.Xsl.Runtime.DescendantIterator);
        System.Xml.Xsl.Runtime.AncestorDocOrderIterator excludedAncestors = default(System.Xml.Xsl.Runtime.AncestorDocOrderIterator);
        // One navigator is reused to read each link's href. linkedCell remembers the cell of the
        // last hyperlink written.
        System.Xml.XPath.XPathNavigator href = null;
        System.Xml.XPath.XPathNavigator linkedCell = null;
        // The hyperlinks element is opened only for the first link that is kept, so a table
        // without links writes nothing.
        bool started = false;
        links.Create(table, runtime.GetNameFilter(26), false);
        while (links.MoveNext()) {
            // A link with an ancestor of the first excluded kind, a frame, is skipped.
            excludedAncestors.Create(links.Current, runtime.GetNameFilter(32), false);
            if (excludedAncestors.MoveNext()) {
                continue;
            }
            // A link inside a note is skipped as well. Its cell gets no hyperlink from it.
            excludedAncestors.Create(links.Current, runtime.GetNameFilter(29), false);
            if (excludedAncestors.MoveNext()) {
                continue;
            }
            System.Xml.XPath.XPathNavigator cell = OwnerCell(runtime, links.Current);
            // The cell is compared only with the cell of the previous hyperlink. The first kept
            // link of a cell therefore wins, and the links that follow it in the same cell are
            // dropped.
            if (cell == null || (linkedCell != null && cell.IsSamePosition(linkedCell))) {
                continue;
            }
            linkedCell = cell;
            if (!started) {
                output.WriteStartElement("", "hyperlinks", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                started = true;
            }
            href = SyncToNavigator(href, links.Current);
            // A link with no href attribute gets the empty target. It is then written as an
            // external link with an r:id.
            string target = href.MoveToAttribute(runtime.GetAtomizedName(43), runtime.GetAtomizedName(44)) ? href.Value : "";
            output.WriteStartElement("", "hyperlink", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttributeUnchecked("ref");
            WriteCellReference(runtime, cell);
            output.WriteEndAttributeUnchecked();
            // A target starting with "#" points into the document and gets a location instead of a
            // relationship.
            if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(target, "#")) {
                string location = System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(target, "#");
                output.WriteStartAttributeUnchecked("location");
                // The first "." splits sheet from cell: "#Sheet2.A1" becomes "Sheet2!A1", while
                // "#Sheet2" stays "Sheet2". A sheet name that itself holds a dot is split at that
                // first dot.
                output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Contains(location, ".") ? string.Concat(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(location, "."), "!", System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(location, ".")) : location);
                output.WriteEndAttributeUnchecked();
            } else {
                output.WriteStartAttributeUnchecked("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                // The id is the link node's generate-id, which stays the same for a node within
                // one transformation. The id WriteSheetRelationships derives from the same node
                // therefore matches it.
                output.WriteStringUnchecked(runtime.GenerateId(links.Current));
                output.WriteEndAttributeUnchecked();
            }
            output.WriteEndElement();
        }
        // The hyperlinks element is closed only if a link opened it.
        if (started) {
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// The worksheet's legacyDrawing, pointing at the VML drawing of its notes (v_rId1, as WriteSheetRelationships writes
    /// it), when the table has an office:annotation.
    /// </summary>
    private static void WriteLegacyDrawing(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator table) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.DescendantIterator annotations = default(System.Xml.Xsl.Runtime.DescendantIterator);
        // The test matches SheetHasNotes, but on a table the caller already holds.
        annotations.Create(table, runtime.GetNameFilter(29), false);
        if (!annotations.MoveNext()) {
            return;
        }
        output.WriteStartElement("", "legacyDrawing", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        output.WriteStartAttributeUnchecked("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        // The id is fixed, so each sheet has at most one legacy drawing, and its relationship must
        // carry this same id.
        output.WriteStringUnchecked("v_rId1");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }

    /// <summary>
    /// The relationships of the VML drawing of a sheet: each picture of the header and footer of the
    /// sheet's page layout (the style:background-image of its header and footer properties) is an image
    /// relationship, its file copied into xl/media. Ids are picturePosition followed by the picture's number.
    /// </summary>
    private static void WriteVmlDrawingRelationships(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator picturePosition, System.Xml.XPath.XPathNavigator sheetNum) {
        const string StylesheetUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/part_relationships.xsl";
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.XPath.XPathNavigator attribute = null;
        output.WriteStartElement("", "Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
        // sheetNum comes in as a node, and its string value is converted to a number. A value that
        // is not a number finds no table.
        System.Xml.XPath.XPathNavigator table = SheetTable(runtime, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(sheetNum.Value));
        System.Xml.XPath.XPathNavigator styles = runtime.ExternalContext.GetDataSource("styles.xml", StylesheetUri);
        // A separate navigator is placed on the table to read its style attribute without moving
        // the table navigator.
        attribute = table == null ? null : SyncToNavigator(attribute, table);
        // Unless styles.xml loads, the table exists and it has the attribute, only an empty
        // Relationships element is written.
        if (styles != null && attribute != null && attribute.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(10))) {
            // The picture count is never reset, so numbers run on over every table style, master
            // page and layout: 1, 2, 3, and so on.
            int pictures = 0;
            foreach (System.Xml.XPath.XPathNavigator tableStyle in TableMasterPageKey(runtime, table, attribute.Value)) {
                // A missing attribute gives the master page name "". A master page without its own
                // name attribute still never matches, because string.Equals of null and "" is
                // false.
                string masterPageName = GetAttributeValue(runtime, tableStyle, 81, 6) ?? "";
                System.Xml.Xsl.Runtime.DescendantIterator masterPages = default(System.Xml.Xsl.Runtime.DescendantIterator);
                // All master pages of styles.xml are scanned again for each table style that the
                // key returns.
                masterPages.Create(styles, runtime.GetNameFilter(56), false);
                while (masterPages.MoveNext()) {
                    if (!string.Equals(GetAttributeValue(runtime, masterPages.Current, 12, 6), masterPageName)) {
                        continue;
                    }
                    // Page layouts are looked up by the master page's layout attribute, using ""
                    // when it has none.
                    foreach (System.Xml.XPath.XPathNavigator layout in PageStyleKey(runtime, styles, GetAttributeValue(runtime, masterPages.Current, 82, 6) ?? "")) {
                        System.Xml.Xsl.Runtime.DescendantIterator images = default(System.Xml.Xsl.Runtime.DescendantIterator);
                        images.Create(layout, runtime.GetNameFilter(57), false);
                        while (images.MoveNext()) {
                            string href = GetAttributeValue(runtime, images.Current, 43, 44);
                            // An image without an href is skipped and does not advance the picture
                            // count.
                            if (href == null) {
                                continue;
                            }
                            pictures++;
                            // The target is the image node's generated id followed by the part of
                            // href after its first "/". For example, "Pictures/a.png" gives that
                            // id followed by "a.png". Two images that share a file name therefore
                            // get different targets.
                            string target = string.Concat(runtime.GenerateId(images.Current), System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(href, "/"));
                            // The relationship id is picturePosition's value followed by the
                            // count. For example, "img" and the second picture give "img2".
                            WriteImageRelationship(runtime, string.Concat(picturePosition.Value, System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(pictures))), href, target);
                        }
                    }
                }
            }
        }
        // This closes the Relationships root, which is written even when no picture was found.
        output.WriteEndElement();
    }
}
