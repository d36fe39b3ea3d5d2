/*
 * Produces the number written for a style reference and forwards run-font output.
 * WriteParentStyleXfId reads a style name from an attribute of the context node and looks for a
 * style of that name in the styles.xml data source. If it finds one, it writes one plus the count
 * of preceding table-cell siblings. Otherwise it follows the name through four keyed lookups in
 * the current document and repeats the resolution on each result, and it writes "0" when the
 * attribute is missing or empty or the lookups find nothing. WriteRunFontProperties only builds
 * two text-node arguments and delegates to WriteTextFontProperties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.CodeDom.Compiler;

public static partial class SpreadsheetConverter2Oox
{
    /// <summary>
    /// Writes the result as text and may call itself on nodes found through the keyed lookups.
    /// </summary>
    private static void WriteParentStyleXfId(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        XPathNavigator attributeNav = default;
        attributeNav = SyncToNavigator(attributeNav, context);
        // A missing attribute and an empty value are treated alike: both write "0" without
        // consulting any document.
        if (!attributeNav.MoveToAttribute(runtime.GetAtomizedName(335), runtime.GetAtomizedName(6)) || string.Equals(attributeNav.Value, ""))
        {
            output.WriteString("0");
            return;
        }

        XPathNavigator nameNav = default;
        nameNav = SyncToNavigator(nameNav, context);
        // The name is wrapped as a text node, and later steps compare and look up styleName.Value.
        XPathNavigator styleName = runtime.TextRtfConstruction(!nameNav.MoveToAttribute(runtime.GetAtomizedName(335), runtime.GetAtomizedName(6)) ? "" : nameNav.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");

        bool found = false;
        // When the data source is null the search is skipped, found stays false, and resolution
        // continues through the local lookups below.
        XPathNavigator stylesDocument = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
        if (stylesDocument != null)
        {
            ElementContentIterator rootIterator = default, groupIterator = default, styleIterator = default;
            XPathNavigator styleNav = default;
            rootIterator.Create(stylesDocument, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
            // Every loop level checks found, so the search stops at the first style whose tested
            // attribute equals the wanted name.
            while (!found && rootIterator.MoveNext())
            {
                groupIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext())
                {
                    styleIterator.Create(groupIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                    while (!found && styleIterator.MoveNext())
                    {
                        styleNav = SyncToNavigator(styleNav, styleIterator.Current);
                        if (styleNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) && string.Equals(styleNav.Value, styleName.Value))
                            found = true;
                    }
                }
            }
        }

        if (!found)
        {
            XmlQueryNodeSequence matches = default;
            matches = XmlQueryNodeSequence.CreateOrReuse(matches);
            string matchName = styleName.Value;
            // The four StyleKeyDefinition results are merged, and DocOrderDistinct removes
            // duplicates, so a node returned by several lookups counts once. If the merged set is
            // empty, "0" is written.
            foreach (XPathNavigator node in StyleKeyDefinition1(runtime, context, matchName))
                matches.AddClone(node);
            foreach (XPathNavigator node in StyleKeyDefinition2(runtime, context, matchName))
                matches.AddClone(node);
            foreach (XPathNavigator node in StyleKeyDefinition3(runtime, context, matchName))
                matches.AddClone(node);
            foreach (XPathNavigator node in StyleKeyDefinition4(runtime, context, matchName))
                matches.AddClone(node);

            if (runtime.DocOrderDistinct(matches).Count == 0)
            {
                output.WriteString("0");
            }
            else
            {
                // Gathers the same lookups again and calls this method on each result in document
                // order. The number then comes from that node's own attribute, which may write
                // "0", write a styles.xml position, or recurse again.
                XmlQueryNodeSequence parents = default;
                parents = XmlQueryNodeSequence.CreateOrReuse(parents);
                string parentName = styleName.Value;
                foreach (XPathNavigator node in StyleKeyDefinition1(runtime, context, parentName))
                    parents.AddClone(node);
                foreach (XPathNavigator node in StyleKeyDefinition2(runtime, context, parentName))
                    parents.AddClone(node);
                foreach (XPathNavigator node in StyleKeyDefinition3(runtime, context, parentName))
                    parents.AddClone(node);
                foreach (XPathNavigator node in StyleKeyDefinition4(runtime, context, parentName))
                    parents.AddClone(node);

                IList<XPathNavigator> orderedParents = runtime.DocOrderDistinct(parents);
                for (int i = 0; i < orderedParents.Count; i++)
                    WriteParentStyleXfId(runtime, orderedParents[i]);
            }
            return;
        }

        // Second pass over styles.xml. Unlike the search above, it does not stop early, so every
        // style with the wanted name writes its own number.
        XPathNavigator countDocument = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
        if (countDocument != null)
        {
            ElementContentIterator rootIterator = default, groupIterator = default, styleIterator = default;
            PrecedingSiblingDocOrderIterator siblingIterator = default;
            XPathNavigator styleNav = default;
            XPathNavigator siblingNav = default;
            rootIterator.Create(countDocument, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
            while (rootIterator.MoveNext())
            {
                groupIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
                while (groupIterator.MoveNext())
                {
                    styleIterator.Create(groupIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
                    while (styleIterator.MoveNext())
                    {
                        styleNav = SyncToNavigator(styleNav, styleIterator.Current);
                        if (!styleNav.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)))
                            continue;
                        if (!string.Equals(styleNav.Value, styleName.Value))
                            continue;

                        // Counts the preceding siblings selected by the runtime's name filter 6
                        // whose tested attribute equals "table-cell", then writes count + 1. For
                        // example, two earlier table-cell siblings plus one of another kind give 2
                        // + 1 = 3, written as "3".
                        int cellStyleCount = 0;
                        siblingIterator.Create(styleIterator.Current, runtime.GetNameFilter(6));
                        while (siblingIterator.MoveNext())
                        {
                            siblingNav = SyncToNavigator(siblingNav, siblingIterator.Current);
                            if (siblingNav.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(siblingNav.Value, "table-cell"))
                                cellStyleCount = cellStyleCount + 1;
                        }
                        output.WriteString(XsltConvert.ToString(XsltConvert.ToDouble(cellStyleCount) + 1.0));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a "textstyles" text node and a one-item sequence holding the hyperlink argument
    /// converted to a string. Both are passed, with the two style-name sequences unchanged, to
    /// WriteTextFontProperties.
    /// </summary>
    private static void WriteRunFontProperties(XmlQueryRuntime runtime, XPathNavigator context, IList<XPathItem> parentCellStyleName, IList<XPathItem> defaultCellStyleName, IList<XPathItem> hyperlink)
    {
        XPathNavigator textStyles = runtime.TextRtfConstruction("textstyles", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
        XmlQueryNodeSequence hyperlinkSequence = default;
        hyperlinkSequence = XmlQueryNodeSequence.CreateOrReuse(hyperlinkSequence, runtime.TextRtfConstruction(XsltConvert.ToString(hyperlink), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl"));
        WriteTextFontProperties(runtime, context, textStyles, parentCellStyleName, defaultCellStyleName, hyperlinkSequence);
    }
}
