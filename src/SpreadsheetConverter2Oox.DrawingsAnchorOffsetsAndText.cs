/*
 * Writes the anchor offsets and text pieces of a spreadsheet drawing into the output of a running
 * XML query. Each offset method checks where the drawing node sits. If it lies in a table cell
 * (or, for the from-offsets, in a draw:g group inside a cell), it passes one attribute of the node
 * to LengthInEnglishMetricUnits. Otherwise it writes a fixed default, but only if the node has an
 * ancestor passing name filter 55. The text methods write a node's string value, forward a spaces
 * attribute to WriteTextSpaces, and emit a fixed end-of-paragraph run properties element, all
 * through runtime.Output.
 */
#pragma warning disable 436
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

#line 25 "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"
public static partial class SpreadsheetConverter2Oox
{
    
    /// <summary>
    /// Writes the column offset of the anchor start for the drawing node in context, taken from
    /// attribute 67 in namespace 68 when the node is in a cell, else the fixed 714375 or nothing.
    /// </summary>
    private static void AnchorFromColumnOffset(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator parent = default(XPathNavigator), grandParent = default(XPathNavigator), attribute = default(XPathNavigator);
        AncestorDocOrderIterator ancestors = default(AncestorDocOrderIterator);
        XmlQueryNodeSequence attributes = default(XmlQueryNodeSequence);
        bool inCell = false;
        // A fresh navigator is moved to the parent so that context itself stays on the drawing
        // node for the attribute lookup below.
        parent = SyncToNavigator(parent, context);
        bool hasParent = parent.MoveToParent();
        // The name is matched on its prefix text, not its namespace URI, so a cell is only
        // recognised when the source uses the literal prefix "table"; a root node gives null and
        // fails every match.
        string parentName = hasParent ? (parent.Prefix.Length != 0 ? parent.Prefix + ":" + parent.LocalName : parent.LocalName) : null;
        if (hasParent && (string.Equals(parentName, "table:table-cell") || string.Equals(parentName, "table:covered-table-cell")))
        {
            inCell = true;
        }
        else
        {
            // A drawing inside a draw:g group counts as in a cell when the group's own parent is a
            // cell, so grouped shapes still take their offset from the attribute.
            if (hasParent && string.Equals(parentName, "draw:g"))
            {
                // A separate navigator climbs one more level so parent is left unchanged.
                grandParent = SyncToNavigator(grandParent, parent);
                if (grandParent.MoveToParent())
                {
                    string grandParentName = grandParent.Prefix.Length != 0 ? grandParent.Prefix + ":" + grandParent.LocalName : grandParent.LocalName;
                    inCell = string.Equals(grandParentName, "table:table-cell") || string.Equals(grandParentName, "table:covered-table-cell");
                }
            }
            if (!inCell)
            {
                // The iterator does not include context itself, and only the first match is
                // needed, so one MoveNext decides whether the default is written.
                ancestors.Create(context, runtime.GetNameFilter(55), false);
                if (ancestors.MoveNext())
                {
                    output.WriteStringUnchecked("714375");
                }
                // Returning here keeps the fallback from also running the attribute path; with no
                // matching ancestor the method writes nothing at all.
                return;
            }
        }
        // The sequence ends up holding zero or one clone of the attribute, so
        // LengthInEnglishMetricUnits gets an empty sequence when the attribute is absent.
        attributes = XmlQueryNodeSequence.CreateOrReuse(attributes);
        attribute = SyncToNavigator(attribute, context);
        if (attribute.MoveToAttribute(runtime.GetAtomizedName(67), runtime.GetAtomizedName(68)))
        {
            // A clone is stored because the attribute navigator is a local that would otherwise be
            // shared with the sequence.
            attributes.AddClone(attribute);
        }
        LengthInEnglishMetricUnits(runtime, attributes);
    }
    
    
    /// <summary>
    /// Same cell and group test as AnchorFromColumnOffset, but it reads attribute 69 in namespace
    /// 68 and falls back to 104775.
    /// </summary>
    private static void AnchorFromRowOffset(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator parent = default(XPathNavigator), grandParent = default(XPathNavigator), attribute = default(XPathNavigator);
        AncestorDocOrderIterator ancestors = default(AncestorDocOrderIterator);
        XmlQueryNodeSequence attributes = default(XmlQueryNodeSequence);
        bool inCell = false;
        parent = SyncToNavigator(parent, context);
        bool hasParent = parent.MoveToParent();
        string parentName = hasParent ? (parent.Prefix.Length != 0 ? parent.Prefix + ":" + parent.LocalName : parent.LocalName) : null;
        if (hasParent && (string.Equals(parentName, "table:table-cell") || string.Equals(parentName, "table:covered-table-cell")))
        {
            inCell = true;
        }
        else
        {
            if (hasParent && string.Equals(parentName, "draw:g"))
            {
                grandParent = SyncToNavigator(grandParent, parent);
                if (grandParent.MoveToParent())
                {
                    string grandParentName = grandParent.Prefix.Length != 0 ? grandParent.Prefix + ":" + grandParent.LocalName : grandParent.LocalName;
                    inCell = string.Equals(grandParentName, "table:table-cell") || string.Equals(grandParentName, "table:covered-table-cell");
                }
            }
            if (!inCell)
            {
                ancestors.Create(context, runtime.GetNameFilter(55), false);
                if (ancestors.MoveNext())
                {
                    output.WriteStringUnchecked("104775");
                }
                return;
            }
        }
        attributes = XmlQueryNodeSequence.CreateOrReuse(attributes);
        attribute = SyncToNavigator(attribute, context);
        if (attribute.MoveToAttribute(runtime.GetAtomizedName(69), runtime.GetAtomizedName(68)))
        {
            attributes.AddClone(attribute);
        }
        LengthInEnglishMetricUnits(runtime, attributes);
    }
    
    
    /// <summary>
    /// Writes the column offset of the anchor end. Unlike the from-offsets, it only tests the
    /// direct parent, so a shape in a draw:g group always takes the fallback branch.
    /// </summary>
    private static void AnchorToColumnOffset(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator parent = default(XPathNavigator);
        AncestorDocOrderIterator ancestors = default(AncestorDocOrderIterator);
        XmlQueryNodeSequence attributes = default(XmlQueryNodeSequence);
        XPathNavigator attribute = default(XPathNavigator);
        parent = SyncToNavigator(parent, context);
        // The qualified name is built twice, once for each cell element name; both use the literal
        // "table" prefix.
        if (parent.MoveToParent() && (string.Equals(parent.Prefix.Length != 0 ? parent.Prefix + ":" + parent.LocalName : parent.LocalName, "table:table-cell") || string.Equals(parent.Prefix.Length != 0 ? parent.Prefix + ":" + parent.LocalName : parent.LocalName, "table:covered-table-cell")))
        {
            attributes = XmlQueryNodeSequence.CreateOrReuse(attributes);
            attribute = SyncToNavigator(attribute, context);
            // The end offsets read from namespace 10, not the namespace 68 used by the start
            // offsets.
            if (attribute.MoveToAttribute(runtime.GetAtomizedName(72), runtime.GetAtomizedName(10)))
            {
                attributes.AddClone(attribute);
            }
            LengthInEnglishMetricUnits(runtime, attributes);
        }
        else
        {
            // Fallback runs when the parent is not a cell or there is no parent; 447675 is written
            // only if an ancestor passes name filter 55.
            ancestors.Create(context, runtime.GetNameFilter(55), false);
            if (ancestors.MoveNext())
            {
                output.WriteStringUnchecked("447675");
            }
        }
    }
    
    
    /// <summary>
    /// Mirrors AnchorToColumnOffset, reading attribute 73 in namespace 10 and falling back to
    /// 104775, the same default as AnchorFromRowOffset.
    /// </summary>
    private static void AnchorToRowOffset(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator parent = default(XPathNavigator);
        AncestorDocOrderIterator ancestors = default(AncestorDocOrderIterator);
        XmlQueryNodeSequence attributes = default(XmlQueryNodeSequence);
        XPathNavigator attribute = default(XPathNavigator);
        parent = SyncToNavigator(parent, context);
        if (parent.MoveToParent() && (string.Equals(parent.Prefix.Length != 0 ? parent.Prefix + ":" + parent.LocalName : parent.LocalName, "table:table-cell") || string.Equals(parent.Prefix.Length != 0 ? parent.Prefix + ":" + parent.LocalName : parent.LocalName, "table:covered-table-cell")))
        {
            attributes = XmlQueryNodeSequence.CreateOrReuse(attributes);
            attribute = SyncToNavigator(attribute, context);
            if (attribute.MoveToAttribute(runtime.GetAtomizedName(73), runtime.GetAtomizedName(10)))
            {
                attributes.AddClone(attribute);
            }
            LengthInEnglishMetricUnits(runtime, attributes);
        }
        else
        {
            ancestors.Create(context, runtime.GetNameFilter(55), false);
            if (ancestors.MoveNext())
            {
                output.WriteStringUnchecked("104775");
            }
        }
    }
    
    
    private static void WriteDrawingTextValue(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        // For an element, the value is the joined text of all its descendants. WriteString escapes
        // it, unlike the unchecked writes used for the fixed offsets.
        output.WriteString(context.Value);
    }
    
    
    private static void WriteDrawingTextSpaces(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator attribute = default(XPathNavigator);
        // Both arguments go to WriteTextSpaces as text fragments: the constant "1", and the value
        // of attribute 217 in namespace 42, or an empty string when the node lacks that attribute.
        attribute = SyncToNavigator(attribute, context);WriteTextSpaces(runtime, runtime.TextRtfConstruction("1", @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"), runtime.TextRtfConstruction(attribute.MoveToAttribute(runtime.GetAtomizedName(217), runtime.GetAtomizedName(42)) ? attribute.Value : "", @"file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/drawing.xsl"));
    }
    
    
    /// <summary>
    /// Emits one empty a:endParaRPr element with fixed attributes, whatever the source text, so
    /// every paragraph gets the same end run properties.
    /// </summary>
    private static void WriteDrawingEndParagraphRunProperties(XmlQueryRuntime runtime)
    {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartElement("a", "endParaRPr", @"http://schemas.openxmlformats.org/drawingml/2006/main");
    // These declarations are written on the element unchecked, so each prefix appears in scope on
    // the element even if the surrounding output already declares it.
    output.WriteNamespaceDeclarationUnchecked("xdr", @"http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
    output.WriteNamespaceDeclarationUnchecked("draw", @"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
    output.WriteNamespaceDeclarationUnchecked("svg", @"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
    output.WriteNamespaceDeclarationUnchecked("xlink", @"http://www.w3.org/1999/xlink");
    output.WriteNamespaceDeclarationUnchecked("style", @"urn:oasis:names:tc:opendocument:xmlns:style:1.0");
    output.WriteNamespaceDeclarationUnchecked("table", @"urn:oasis:names:tc:opendocument:xmlns:table:1.0");
    output.WriteNamespaceDeclarationUnchecked("office", @"urn:oasis:names:tc:opendocument:xmlns:office:1.0");
    output.WriteNamespaceDeclarationUnchecked("fo", @"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
    output.WriteNamespaceDeclarationUnchecked("chart", @"urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
    output.WriteNamespaceDeclarationUnchecked("text", @"urn:oasis:names:tc:opendocument:xmlns:text:1.0");
    // The attributes are written after all namespace declarations and before WriteEndElement, the
    // order the output writer needs for content of a start tag.
    output.WriteStartAttributeUnchecked("lang");
    output.WriteStringUnchecked("en-EN");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("sz");
    output.WriteStringUnchecked("1400");
    output.WriteEndAttributeUnchecked();
    output.WriteEndElement();}
}
#pragma warning restore 436
