/*
 * Turns the sort and filter settings of range elements, read from the parent of a table node, into
 * SpreadsheetML sortState and autoFilter elements written to the query runtime's output.
 * WriteDatabaseRangeSortStates and WriteAutoFilter each pick the ranges whose address names one
 * table, and hand each sorted range to WriteRowSortState or WriteColumnSortState according to
 * attribute 106. Ranges with attribute 104 set to "true" are left to WriteAutoFilter, which writes
 * their sortState inside its autoFilter. Cell references are split from the range address with
 * XPath string functions, and row and column parts come from helper templates that write into
 * temporary result trees. Each StartRtfConstruction must be matched by an EndRtfConstruction,
 * innermost first, to read the value and get the previous output writer back.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// Walks two levels of children, names 95 then 96, under node's parent and writes one sortState
    /// for each range that has a child of name 105, lacks attribute 104 equal to "true", and whose
    /// address names the table in tableName. Ranges with attribute 104 "true" are the ones
    /// FilterRanges chooses from for WriteAutoFilter, which writes their sortState inside the
    /// autoFilter, so skipping them here keeps such a range from getting a second sortState.
    /// </summary>
    private static void WriteDatabaseRangeSortStates(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator tableName)
    {
        XPathNavigator parent = null;
        XPathNavigator sortNav = null;
        // Each iterator is created once and reset by Create for every new context node.
        ElementContentIterator rangeIterator = new ElementContentIterator();
        ElementContentIterator sortIterator = new ElementContentIterator();
        ElementContentIterator sortByIterator = new ElementContentIterator();
        parent = SyncToNavigator(parent, node);
        // Without an element parent to move to, nothing is written.
        if (parent.MoveToParent())
        {
            rangeIterator.Create(parent, runtime.GetAtomizedName(95), runtime.GetAtomizedName(10));
            while (rangeIterator.MoveNext())
            {
                sortIterator.Create(rangeIterator.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(10));
                while (sortIterator.MoveNext())
                {
                    sortByIterator.Create(sortIterator.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(10));
                    // No sortState is written for a range without a child of name 105.
                    if (!sortByIterator.MoveNext())
                    {
                        continue;
                    }
                    // MoveToAttribute leaves the navigator on the attribute, so sortNav is set
                    // back to the range element before each attribute lookup; the same pattern
                    // recurs at every SyncToNavigator below.
                    sortNav = SyncToNavigator(sortNav, sortIterator.Current);
                    if (sortNav.MoveToAttribute(runtime.GetAtomizedName(104), runtime.GetAtomizedName(10)) && string.Equals(sortNav.Value, "true"))
                    {
                        continue;
                    }
                    string name = tableName.Value;
                    sortNav = SyncToNavigator(sortNav, sortIterator.Current);
                    // A range without an address attribute gets "", whose sheet part is "" and so
                    // matches only an empty table name.
                    string address = sortNav.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? sortNav.Value : "";
                    // The quote is built as a one-text result tree, and only its string value, a
                    // single apostrophe, is used by Translate.
                    string quote = runtime.TextRtfConstruction("'", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl").Value;
                    // Apostrophes are deleted before taking the text up to the first dot, so "'Q1
                    // Data'.A1:'Q1 Data'.C9" becomes "Q1 Data.A1:Q1 Data.C9" and yields "Q1 Data".
                    if (string.Equals(name, XsltFunctions.SubstringBefore(XsltFunctions.Translate(address, quote, ""), ".")))
                    {
                        sortNav = SyncToNavigator(sortNav, sortIterator.Current);
                        // Attribute 106 equal to "column" selects the column sort; any other
                        // value, or none, gives the row sort, the same choice WriteAutoFilter
                        // makes.
                        if (sortNav.MoveToAttribute(runtime.GetAtomizedName(106), runtime.GetAtomizedName(10)) && string.Equals(sortNav.Value, "column"))
                        {
                            WriteColumnSortState(runtime, sortIterator.Current);
                        }
                        else
                        {
                            WriteRowSortState(runtime, sortIterator.Current);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes a row-sort sortState for the range node: its ref covers the data rows, leaving out
    /// the first row when there is a header, and each selected field becomes a sortCondition whose
    /// ref spans one column of that block. Row and column parts come from RowNumberFromReference,
    /// ColumnNumberFromLetters and ColumnLettersFromIndex, each writing into a temporary result
    /// tree whose string value is read back.
    /// </summary>
    private static void WriteRowSortState(XmlQueryRuntime runtime, XPathNavigator node)
    {
        ElementContentIterator sortByIterator = new ElementContentIterator();
        ElementContentIterator fieldIterator = new ElementContentIterator();
        PrecedingSiblingDocOrderIterator precedingIterator = new PrecedingSiblingDocOrderIterator();
        XPathNavigator attributeNav = null;
        XPathNavigator fieldNav = null;
        XPathNavigator siblingNav = null;
        XmlQueryNodeSequence startRowSequence = null;
        XmlQueryItemSequence endRowSequence = null;
        XmlQueryNodeSequence columnSequence = null;
        XmlQueryItemSequence zeroSequence = null;
        XmlQueryItemSequence indexSequence = null;
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "sortState", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");

        // A single child of name 105 with attribute 107 "true" is enough for caseSensitive="1" on
        // the whole sortState; the search stops at the first one.
        bool caseSensitive = false;
        sortByIterator.Create(node, runtime.GetAtomizedName(105), runtime.GetAtomizedName(10));
        while (sortByIterator.MoveNext())
        {
            attributeNav = SyncToNavigator(attributeNav, sortByIterator.Current);
            if (attributeNav.MoveToAttribute(runtime.GetAtomizedName(107), runtime.GetAtomizedName(10)) && string.Equals(attributeNav.Value, "true"))
            {
                caseSensitive = true;
                break;
            }
        }
        if (caseSensitive)
        {
            output.WriteStartAttributeUnchecked("caseSensitive");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
        }

        attributeNav = SyncToNavigator(attributeNav, node);
        string rangeAddress = attributeNav.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? attributeNav.Value : "";
        // Without a colon the address is one cell, so no end row or end column is derived and both
        // stay "".
        bool hasEndCell = XsltFunctions.Contains(rangeAddress, ":");

        // StartRtfConstruction swaps output for a writer into a temporary tree.
        // RowNumberFromReference writes the start row there, and EndRtfConstruction returns the
        // tree and hands back the previous writer through out output, which must happen before
        // anything else goes to the sortState.
        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
        // The start cell is the text after the dot in the part before the colon:
        // "Sheet1.B2:Sheet1.D9" gives "B2", and "Sheet1.B2" also gives "B2".
        string startCell = hasEndCell
            ? XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(rangeAddress, ":"), ".")
            : XsltFunctions.SubstringAfter(rangeAddress, ".");
        startRowSequence = XmlQueryNodeSequence.CreateOrReuse(startRowSequence, runtime.TextRtfConstruction(startCell,
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl"));
        RowNumberFromReference(runtime, startRowSequence);
        XPathNavigator startRow = runtime.EndRtfConstruction(out output);

        // The column letters are what precedes the row text in the start cell, so "B2" with row
        // "2" gives start column "B".
        string startColumnText = hasEndCell
            ? XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(rangeAddress, ":"), "."), startRow.Value)
            : XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(rangeAddress, "."), startRow.Value);
        XPathNavigator startColumn = runtime.TextRtfConstruction(startColumnText,
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl");

        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
        // For a single cell an empty string is written, so endRow.Value is "" and the refs below
        // fall back to one cell.
        if (hasEndCell)
        {
            // The end cell is the text after the dot that follows the colon, "D9" for
            // "Sheet1.B2:Sheet1.D9", passed as a string atomic value.
            endRowSequence = XmlQueryItemSequence.CreateOrReuse(endRowSequence, XmlILStorageConverter.StringToAtomicValue(
                XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress, ":"), "."), 1, runtime));
            RowNumberFromReference(runtime, endRowSequence);
        }
        else
        {
            output.WriteStringUnchecked("");
        }
        XPathNavigator endRow = runtime.EndRtfConstruction(out output);

        // With no colon both SubstringAfter calls give "", so endColumn is "" too; otherwise "D9"
        // with end row "9" gives "D".
        XPathNavigator endColumn = runtime.TextRtfConstruction(
            XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress, ":"), "."), endRow.Value),
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl");

        attributeNav = SyncToNavigator(attributeNav, node);
        // A header is assumed unless attribute 108 is exactly "false", so a missing attribute
        // counts as having one.
        bool hasHeader = !(attributeNav.MoveToAttribute(runtime.GetAtomizedName(108), runtime.GetAtomizedName(10)) && string.Equals(attributeNav.Value, "false"));
        // With a header the data start one row lower: start row "2" gives "3", computed as a
        // double and turned back to text by XPath number rules.
        string firstDataRowText = hasHeader
            ? XsltConvert.ToString(XsltConvert.ToDouble(startRow.Value) + 1d)
            : startRow.Value;
        XPathNavigator firstDataRow = runtime.TextRtfConstruction(firstDataRowText,
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl");

        // The ref attribute belongs on the open sortState start tag, so it has to be written
        // before the first sortCondition child below.
        output.WriteStartAttributeLocalName("ref");
        string rangeRef;
        // Both end parts must be present for a span: "B2:D9" with a header gives "B3:D9", and a
        // lone "B2" gives "B3".
        if (!string.Equals(endColumn.Value, "") && !string.Equals(endRow.Value, ""))
        {
            rangeRef = string.Concat(startColumn.Value, firstDataRow.Value, ":", endColumn.Value, endRow.Value);
        }
        else
        {
            rangeRef = string.Concat(startColumn.Value, firstDataRow.Value);
        }
        output.WriteStringUnchecked(rangeRef);
        output.WriteEndAttribute();

        // The children of name 105 are scanned again, now for their fields (name 109).
        sortByIterator.Create(node, runtime.GetAtomizedName(105), runtime.GetAtomizedName(10));
        while (sortByIterator.MoveNext())
        {
            // position counts fields within one sort child and restarts for the next.
            int position = 0;
            fieldIterator.Create(sortByIterator.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(10));
            while (fieldIterator.MoveNext())
            {
                position++;
                // The first field of each sort child is always written; a later one only when a
                // preceding sibling (name filter 41) differs from it by one of the two tests
                // below.
                if (position != 1)
                {
                    bool differs = false;
                    fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                    // First test: some preceding sibling has attribute 101 with another value.
                    // With values 1, 2, 1 the third field still counts as differing, because the 2
                    // differs even though the first 1 matches. A field without attribute 101 goes
                    // straight to the second test.
                    if (fieldNav.MoveToAttribute(runtime.GetAtomizedName(101), runtime.GetAtomizedName(10)))
                    {
                        precedingIterator.Create(fieldIterator.Current, runtime.GetNameFilter(41));
                        while (precedingIterator.MoveNext())
                        {
                            siblingNav = SyncToNavigator(siblingNav, precedingIterator.Current);
                            if (siblingNav.MoveToAttribute(runtime.GetAtomizedName(101), runtime.GetAtomizedName(10)) && !string.Equals(fieldNav.Value, siblingNav.Value))
                            {
                                differs = true;
                                break;
                            }
                        }
                    }
                    // Second test: the field must have attribute 110, and some preceding sibling
                    // must have an attribute 111 whose value is not the field's attribute 110
                    // value; otherwise the field is skipped.
                    if (!differs)
                    {
                        fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                        if (!fieldNav.MoveToAttribute(runtime.GetAtomizedName(110), runtime.GetAtomizedName(10)))
                        {
                            continue;
                        }
                        precedingIterator.Create(fieldIterator.Current, runtime.GetNameFilter(41));
                        while (precedingIterator.MoveNext())
                        {
                            siblingNav = SyncToNavigator(siblingNav, precedingIterator.Current);
                            if (siblingNav.MoveToAttribute(runtime.GetAtomizedName(111), runtime.GetAtomizedName(10)) && !string.Equals(fieldNav.Value, siblingNav.Value))
                            {
                                differs = true;
                                break;
                            }
                        }
                        if (!differs)
                        {
                            continue;
                        }
                    }
                }

                output.WriteStartElement("", "sortCondition", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                output.WriteStartAttributeUnchecked("ref");
                // conditionOutput keeps the writer holding the open ref attribute, because the two
                // nested StartRtfConstruction calls replace output.
                XmlQueryOutput conditionOutput = output;
                // The outer tree collects the condition's column letters; the inner one, ended
                // first, holds the start column's number.
                runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
                runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
                columnSequence = XmlQueryNodeSequence.CreateOrReuse(columnSequence, startColumn);
                zeroSequence = XmlQueryItemSequence.CreateOrReuse(zeroSequence, XmlILStorageConverter.DoubleToAtomicValue(0d, 2, runtime));
                ColumnNumberFromLetters(runtime, columnSequence, zeroSequence, 0d);
                // One is subtracted from the start column's number before the field's attribute
                // 101 is added. If that number is 2 and attribute 101 is 2, the index passed to
                // ColumnLettersFromIndex is 1 + 2 = 3.
                double columnIndex = XsltConvert.ToDouble(runtime.EndRtfConstruction(out output).Value) - 1d;
                fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                indexSequence = XmlQueryItemSequence.CreateOrReuse(indexSequence, XmlILStorageConverter.DoubleToAtomicValue(
                    columnIndex + XsltConvert.ToDouble(fieldNav.MoveToAttribute(runtime.GetAtomizedName(101), runtime.GetAtomizedName(10)) ? fieldNav.Value : ""), 2, runtime));
                ColumnLettersFromIndex(runtime, indexSequence);
                // Ending the outer tree yields the condition's column and returns output to the
                // sortState writer.
                XPathNavigator conditionColumn = runtime.EndRtfConstruction(out output);
                string conditionRef;
                // The condition spans one column over the data rows: column "D", first data row
                // "3" and end row "9" give "D3:D9", or just "D3" for a single-cell range.
                if (!string.Equals(endColumn.Value, "") && !string.Equals(endRow.Value, ""))
                {
                    conditionRef = string.Concat(conditionColumn.Value, firstDataRow.Value, ":", conditionColumn.Value, endRow.Value);
                }
                else
                {
                    conditionRef = string.Concat(conditionColumn.Value, firstDataRow.Value);
                }
                conditionOutput.WriteStringUnchecked(conditionRef);
                output.WriteEndAttributeUnchecked();
                fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                // Only the exact value "descending" in attribute 112 adds descending="1"; anything
                // else leaves the attribute out.
                if (fieldNav.MoveToAttribute(runtime.GetAtomizedName(112), runtime.GetAtomizedName(10)) && string.Equals(fieldNav.Value, "descending"))
                {
                    output.WriteStartAttributeUnchecked("descending");
                    output.WriteStringUnchecked("1");
                    output.WriteEndAttributeUnchecked();
                }
                output.WriteEndElement();
            }
        }
        // Closes the sortState only after all of its sortCondition children.
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes a column-sort sortState marked columnSort="1", with the same address parsing and
    /// field selection as WriteRowSortState. Here a header skips the first column rather than the
    /// first row, and each sortCondition covers one row, numbered as the start row plus the field's
    /// attribute 101.
    /// </summary>
    private static void WriteColumnSortState(XmlQueryRuntime runtime, XPathNavigator node)
    {
        ElementContentIterator sortByIterator = new ElementContentIterator();
        ElementContentIterator fieldIterator = new ElementContentIterator();
        PrecedingSiblingDocOrderIterator precedingIterator = new PrecedingSiblingDocOrderIterator();
        XPathNavigator attributeNav = null;
        XPathNavigator fieldNav = null;
        XPathNavigator siblingNav = null;
        XmlQueryNodeSequence startRowSequence = null;
        XmlQueryItemSequence endRowSequence = null;
        XmlQueryNodeSequence columnSequence = null;
        XmlQueryItemSequence zeroSequence = null;
        XmlQueryNodeSequence headerSequence = null;
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "sortState", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        output.WriteNamespaceDeclarationUnchecked("table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
        output.WriteStartAttributeUnchecked("columnSort");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();

        bool caseSensitive = false;
        sortByIterator.Create(node, runtime.GetAtomizedName(105), runtime.GetAtomizedName(10));
        while (sortByIterator.MoveNext())
        {
            attributeNav = SyncToNavigator(attributeNav, sortByIterator.Current);
            if (attributeNav.MoveToAttribute(runtime.GetAtomizedName(107), runtime.GetAtomizedName(10)) && string.Equals(attributeNav.Value, "true"))
            {
                caseSensitive = true;
                break;
            }
        }
        if (caseSensitive)
        {
            output.WriteStartAttributeUnchecked("caseSensitive");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
        }

        attributeNav = SyncToNavigator(attributeNav, node);
        string rangeAddress = attributeNav.MoveToAttribute(runtime.GetAtomizedName(61), runtime.GetAtomizedName(10)) ? attributeNav.Value : "";
        bool hasEndCell = XsltFunctions.Contains(rangeAddress, ":");

        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
        string startCell = hasEndCell
            ? XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(rangeAddress, ":"), ".")
            : XsltFunctions.SubstringAfter(rangeAddress, ".");
        startRowSequence = XmlQueryNodeSequence.CreateOrReuse(startRowSequence, runtime.TextRtfConstruction(startCell,
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl"));
        RowNumberFromReference(runtime, startRowSequence);
        XPathNavigator startRow = runtime.EndRtfConstruction(out output);

        string startColumnText = hasEndCell
            ? XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(rangeAddress, ":"), "."), startRow.Value)
            : XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(rangeAddress, "."), startRow.Value);
        XPathNavigator startColumn = runtime.TextRtfConstruction(startColumnText,
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl");

        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
        if (hasEndCell)
        {
            endRowSequence = XmlQueryItemSequence.CreateOrReuse(endRowSequence, XmlILStorageConverter.StringToAtomicValue(
                XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress, ":"), "."), 1, runtime));
            RowNumberFromReference(runtime, endRowSequence);
        }
        else
        {
            output.WriteStringUnchecked("");
        }
        XPathNavigator endRow = runtime.EndRtfConstruction(out output);

        XPathNavigator endColumn = runtime.TextRtfConstruction(
            XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(rangeAddress, ":"), "."), endRow.Value),
            "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl");

        // The outer tree collects the first data column; with a header it is filled through a
        // nested tree holding the start column's number.
        runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
        attributeNav = SyncToNavigator(attributeNav, node);
        bool hasHeader = !(attributeNav.MoveToAttribute(runtime.GetAtomizedName(108), runtime.GetAtomizedName(10)) && string.Equals(attributeNav.Value, "false"));
        if (hasHeader)
        {
            runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl", out output);
            columnSequence = XmlQueryNodeSequence.CreateOrReuse(columnSequence, startColumn);
            zeroSequence = XmlQueryItemSequence.CreateOrReuse(zeroSequence, XmlILStorageConverter.DoubleToAtomicValue(0d, 2, runtime));
            // Unlike the sortCondition path of WriteRowSortState, no one is subtracted from this
            // number, so ColumnLettersFromIndex gets the index that path would compute for a field
            // value of 1.
            ColumnNumberFromLetters(runtime, columnSequence, zeroSequence, 0d);
            headerSequence = XmlQueryNodeSequence.CreateOrReuse(headerSequence, runtime.EndRtfConstruction(out output));
            ColumnLettersFromIndex(runtime, headerSequence);
        }
        else
        {
            // Without a header the start column itself is the first data column.
            output.WriteStringUnchecked(startColumn.Value);
        }
        XPathNavigator firstDataColumn = runtime.EndRtfConstruction(out output);

        output.WriteStartAttributeLocalName("ref");
        string rangeRef;
        // The start row is kept, since only columns are skipped: "B2:D9" with first data column
        // "C" gives "C2:D9".
        if (!string.Equals(endColumn.Value, "") && !string.Equals(endRow.Value, ""))
        {
            rangeRef = string.Concat(firstDataColumn.Value, startRow.Value, ":", endColumn.Value, endRow.Value);
        }
        else
        {
            rangeRef = string.Concat(firstDataColumn.Value, startRow.Value);
        }
        output.WriteStringUnchecked(rangeRef);
        output.WriteEndAttribute();

        sortByIterator.Create(node, runtime.GetAtomizedName(105), runtime.GetAtomizedName(10));
        while (sortByIterator.MoveNext())
        {
            int position = 0;
            fieldIterator.Create(sortByIterator.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(10));
            while (fieldIterator.MoveNext())
            {
                position++;
                if (position != 1)
                {
                    bool differs = false;
                    fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                    if (fieldNav.MoveToAttribute(runtime.GetAtomizedName(101), runtime.GetAtomizedName(10)))
                    {
                        precedingIterator.Create(fieldIterator.Current, runtime.GetNameFilter(41));
                        while (precedingIterator.MoveNext())
                        {
                            siblingNav = SyncToNavigator(siblingNav, precedingIterator.Current);
                            if (siblingNav.MoveToAttribute(runtime.GetAtomizedName(101), runtime.GetAtomizedName(10)) && !string.Equals(fieldNav.Value, siblingNav.Value))
                            {
                                differs = true;
                                break;
                            }
                        }
                    }
                    if (!differs)
                    {
                        fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                        if (!fieldNav.MoveToAttribute(runtime.GetAtomizedName(110), runtime.GetAtomizedName(10)))
                        {
                            continue;
                        }
                        precedingIterator.Create(fieldIterator.Current, runtime.GetNameFilter(41));
                        while (precedingIterator.MoveNext())
                        {
                            siblingNav = SyncToNavigator(siblingNav, precedingIterator.Current);
                            if (siblingNav.MoveToAttribute(runtime.GetAtomizedName(111), runtime.GetAtomizedName(10)) && !string.Equals(fieldNav.Value, siblingNav.Value))
                            {
                                differs = true;
                                break;
                            }
                        }
                        if (!differs)
                        {
                            continue;
                        }
                    }
                }

                output.WriteStartElement("", "sortCondition", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                output.WriteStartAttributeUnchecked("ref");
                fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                // The row is the start row plus the field's attribute 101 as a number: start row
                // "2" and value 3 give "5".
                string conditionRow = XsltConvert.ToString(XsltConvert.ToDouble(startRow.Value)
                    + XsltConvert.ToDouble(fieldNav.MoveToAttribute(runtime.GetAtomizedName(101), runtime.GetAtomizedName(10)) ? fieldNav.Value : ""));
                string conditionRef;
                // Only endColumn is tested here, unlike the row path; the ref spans that row from
                // the first data column to the end column, as in "C5:D5".
                if (!string.Equals(endColumn.Value, ""))
                {
                    conditionRef = string.Concat(firstDataColumn.Value, conditionRow, ":", endColumn.Value, conditionRow);
                }
                else
                {
                    conditionRef = string.Concat(firstDataColumn.Value, conditionRow);
                }
                output.WriteStringUnchecked(conditionRef);
                output.WriteEndAttributeUnchecked();
                fieldNav = SyncToNavigator(fieldNav, fieldIterator.Current);
                if (fieldNav.MoveToAttribute(runtime.GetAtomizedName(112), runtime.GetAtomizedName(10)) && string.Equals(fieldNav.Value, "descending"))
                {
                    output.WriteStartAttributeUnchecked("descending");
                    output.WriteStringUnchecked("1");
                    output.WriteEndAttributeUnchecked();
                }
                output.WriteEndElement();
            }
        }
        output.WriteEndElement();
    }

    /// <summary>
    /// Base URI passed to StartRtfConstruction in RangeCells; the sort-state writers pass the same
    /// literal inline.
    /// </summary>
    private const string SortFilterXslUri = "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sortFilter.xsl";

    /// <summary>
    /// The filter half of the module, beside WriteDatabaseRangeSortStates: an autoFilter over the cells of the first database range
    /// of the table that shows filter buttons (a worksheet holds one autoFilter; the others are left out), holding the
    /// default mode's output for each of its filter conditions (WriteFilterColumn) and, when the range is sorted, its sortState.
    /// </summary>
    private static void WriteAutoFilter(XmlQueryRuntime runtime, XPathNavigator table)
    {
        XmlQueryOutput output = runtime.Output;
        DescendantIterator conditionIterator = new DescendantIterator();
        ElementContentIterator sortIterator = new ElementContentIterator();
        // The table navigator is cloned, so moving up to its parent leaves the caller's navigator
        // on the table.
        XPathNavigator spreadsheet = table.Clone();
        spreadsheet.MoveToParent();
        // The table's attribute 12 is passed with ?? "", so tableName is never null here and
        // FilterRanges returns at most one range. A table without that attribute matches only
        // addresses whose sheet part is empty.
        foreach (XPathNavigator range in FilterRanges(runtime, spreadsheet, GetAttributeValue(runtime, table, 12, 10) ?? ""))
        {
            // An empty prefix gives plain references such as "A1:B4".
            string rangeRef = RangeCells(runtime, range, "");
            output.WriteStartElement("", "autoFilter", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            output.WriteStartAttributeUnchecked("ref");
            output.WriteStringUnchecked(rangeRef);
            output.WriteEndAttributeUnchecked();
            // position numbers the descendants matched by name filter 11 from 1, in document
            // order, and is passed to ApplyDefaultModeTemplates as a double.
            int position = 0;
            conditionIterator.Create(range, runtime.GetNameFilter(11), false);
            while (conditionIterator.MoveNext())
            {
                position++;
                ApplyDefaultModeTemplates(runtime, conditionIterator.Current, XsltConvert.ToDouble(position));
            }
            // The sortState is written only when the range has a child of name 105, the same test
            // WriteDatabaseRangeSortStates applies. It lands inside the autoFilter because it
            // comes before WriteEndElement.
            sortIterator.Create(range, runtime.GetAtomizedName(105), runtime.GetAtomizedName(10));
            if (sortIterator.MoveNext())
            {
                if (string.Equals(GetAttributeValue(runtime, range, 106, 10), "column"))
                {
                    WriteColumnSortState(runtime, range);
                }
                else
                {
                    WriteRowSortState(runtime, range);
                }
            }
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// The database ranges of the spreadsheet with table:display-filter-buttons="true": the first, in the order of
    /// table:database-ranges, whose target-range-address lies in the table named tableName (WriteDatabaseRangeSortStates's test),
    /// or all of them when tableName is null.
    /// </summary>
    private static List<XPathNavigator> FilterRanges(XmlQueryRuntime runtime, XPathNavigator spreadsheet, string tableName)
    {
        List<XPathNavigator> ranges = new List<XPathNavigator>();
        ElementContentIterator rangesIterator = new ElementContentIterator();
        ElementContentIterator rangeIterator = new ElementContentIterator();
        rangesIterator.Create(spreadsheet, runtime.GetAtomizedName(95), runtime.GetAtomizedName(10));
        while (rangesIterator.MoveNext())
        {
            rangeIterator.Create(rangesIterator.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(10));
            while (rangeIterator.MoveNext())
            {
                // A missing address counts as "", whose sheet part is "".
                string address = GetAttributeValue(runtime, rangeIterator.Current, 61, 10) ?? "";
                // The sheet test removes apostrophes and keeps the text before the first dot, as
                // in WriteDatabaseRangeSortStates.
                if (string.Equals(GetAttributeValue(runtime, rangeIterator.Current, 104, 10), "true")
                    && (tableName == null || string.Equals(tableName, XsltFunctions.SubstringBefore(XsltFunctions.Translate(address, "'", ""), "."))))
                {
                    // Current is the iterator's own navigator and moves on with MoveNext, so the
                    // list keeps a clone.
                    ranges.Add(rangeIterator.Current.Clone());
                    // With a table name only the first match is wanted, so the search ends here.
                    if (tableName != null)
                    {
                        return ranges;
                    }
                }
            }
        }
        return ranges;
    }

    /// <summary>
    /// The cells of a database range's target-range-address without the sheet names, read as WriteRowSortState reads them
    /// ("Orders.A1:Orders.B4" gives A1:B4); prefix goes before each column and row ("$" gives $A$1:$B$4).
    /// </summary>
    private static string RangeCells(XmlQueryRuntime runtime, XPathNavigator range, string prefix)
    {
        XmlQueryOutput output;
        // A missing address counts as "", which leaves both cells empty and the result "".
        string address = GetAttributeValue(runtime, range, 61, 10) ?? "";
        // The first entry is the start cell, the second the end cell, which is "" when the address
        // has no colon.
        string[] cells = {
            XsltFunctions.Contains(address, ":") ? XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(address, ":"), ".") : XsltFunctions.SubstringAfter(address, "."),
            XsltFunctions.SubstringAfter(XsltFunctions.SubstringAfter(address, ":"), ".") };
        string result = "";
        // The loop stops at the first empty cell, so a single-cell address yields one reference
        // and no colon.
        for (int i = 0; i < cells.Length && !string.Equals(cells[i], ""); i++)
        {
            runtime.StartRtfConstruction(SortFilterXslUri, out output);
            // Each cell's row comes from RowNumberFromReference written into a temporary tree; the
            // column is the text before that row, so "B12" with row "12" gives "B".
            RowNumberFromReference(runtime, XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(cells[i], 1, runtime)));
            string row = runtime.EndRtfConstruction(out output).Value;
            // A colon goes only between the two cells, and prefix precedes both column and row, so
            // "$" turns B2 into "$B$2".
            result = string.Concat(result, i == 0 ? "" : ":", prefix, XsltFunctions.SubstringBefore(cells[i], row), prefix, row);
        }
        return result;
    }
}
