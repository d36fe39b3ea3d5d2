/*
 * Writes SpreadsheetML cell-format output computed from ODF style documents in compiled XSLT code.
 * WriteHyperlinkCellXf emits a single xf element only when content.xml holds a descendant matching
 * name filter 26 that has no ancestor matching filters 32 or 29. Its xfId and fontId come from
 * counting style entries in content.xml and styles.xml. WriteCellStyleNumFmtId finds the
 * number-format id for a style element. The style's own format attribute wins; otherwise it
 * recurses into same-named parent styles, and it writes "0" when the parent chain ends. Navigator
 * variables are repositioned through SyncToNavigator before each attribute test.
 */
using System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox
{
	/// <summary>
	/// Computes three counts and two flags before and while writing one xf element. The attributes
	/// are written in a fixed order: numFmtId, fillId, borderId, xfId, fontId.
	/// </summary>
	private static void WriteHyperlinkCellXf(XmlQueryRuntime runtime)
	{
		XmlQueryOutput output = runtime.Output;
		System.Xml.XPath.XPathNavigator parentNavigator = null;
		System.Xml.XPath.XPathNavigator familyNavigator = null;
		System.Xml.XPath.XPathNavigator familyNavigator2 = null;
		System.Xml.XPath.XPathNavigator nameNavigator = null;

		bool hasFreeNode = false;
		System.Xml.XPath.XPathNavigator dataSource = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
		if (dataSource != null)
		{
			DescendantIterator descendantIterator = default(DescendantIterator);
			AncestorDocOrderIterator ancestorDocOrderIterator = default(AncestorDocOrderIterator);
			AncestorDocOrderIterator ancestorDocOrderIterator2 = default(AncestorDocOrderIterator);
			descendantIterator.Create(dataSource, runtime.GetNameFilter(26), false);
			// Stops at the first descendant that has neither kind of ancestor. A missing
			// content.xml leaves hasFreeNode false.
			while (!hasFreeNode && descendantIterator.MoveNext())
			{
				ancestorDocOrderIterator.Create(descendantIterator.Current, runtime.GetNameFilter(32), false);
				if (ancestorDocOrderIterator.MoveNext())
				{
					continue;
				}
				ancestorDocOrderIterator2.Create(descendantIterator.Current, runtime.GetNameFilter(29), false);
				if (ancestorDocOrderIterator2.MoveNext())
				{
					continue;
				}
				hasFreeNode = true;
			}
		}
		// Without such a node the method writes nothing, not even an empty xf element.
		if (!hasFreeNode)
		{
			return;
		}

		// Counts properties children, each with name index 130, of content.xml styles whose
		// attribute 17 is "table-cell" or "text". A style with two such children counts twice.
		int contentStyleCount = 0;
		System.Xml.XPath.XPathNavigator dataSource2 = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
		if (dataSource2 != null)
		{
			ElementContentIterator rootIterator = default(ElementContentIterator);
			ElementContentIterator stylesIterator = default(ElementContentIterator);
			ElementContentIterator styleIterator = default(ElementContentIterator);
			ElementContentIterator propertiesIterator = default(ElementContentIterator);
			rootIterator.Create(dataSource2, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
			while (rootIterator.MoveNext())
			{
				stylesIterator.Create(rootIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
				while (stylesIterator.MoveNext())
				{
					styleIterator.Create(stylesIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
					while (styleIterator.MoveNext())
					{
						propertiesIterator.Create(styleIterator.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
						while (propertiesIterator.MoveNext())
						{
							parentNavigator = SyncToNavigator(parentNavigator, propertiesIterator.Current);
							// The properties child's parent is the style element itself, and its
							// attribute 17 is what gets tested.
							if (!parentNavigator.MoveToParent())
							{
								continue;
							}
							familyNavigator = SyncToNavigator(familyNavigator, parentNavigator);
							if (familyNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator.Value, "table-cell"))
							{
								// "table-cell" is tested first and "text" only in the else branch,
								// so each properties element adds at most 1.
								contentStyleCount++;
							}
							else
							{
								familyNavigator2 = SyncToNavigator(familyNavigator2, parentNavigator);
								if (familyNavigator2.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator2.Value, "text"))
								{
									contentStyleCount++;
								}
							}
						}
					}
				}
			}
		}
		// Example: two table-cell entries and one text entry give contentStyleCount 3, so
		// contentCount holds "4".
		System.Xml.XPath.XPathNavigator contentCount = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(contentStyleCount) + 1.0 /* font 0: the default font */), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");

		// This pass is the same count over styles.xml under its own root and container names.
		// Unlike the content.xml count, it adds nothing extra.
		int stylesStyleCount = 0;
		System.Xml.XPath.XPathNavigator dataSource3 = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
		if (dataSource3 != null)
		{
			ElementContentIterator rootIterator = default(ElementContentIterator);
			ElementContentIterator stylesIterator = default(ElementContentIterator);
			ElementContentIterator styleIterator = default(ElementContentIterator);
			ElementContentIterator propertiesIterator = default(ElementContentIterator);
			rootIterator.Create(dataSource3, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
			while (rootIterator.MoveNext())
			{
				stylesIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
				while (stylesIterator.MoveNext())
				{
					styleIterator.Create(stylesIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
					while (styleIterator.MoveNext())
					{
						propertiesIterator.Create(styleIterator.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(6));
						while (propertiesIterator.MoveNext())
						{
							parentNavigator = SyncToNavigator(parentNavigator, propertiesIterator.Current);
							if (!parentNavigator.MoveToParent())
							{
								continue;
							}
							familyNavigator = SyncToNavigator(familyNavigator, parentNavigator);
							if (familyNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator.Value, "table-cell"))
							{
								stylesStyleCount++;
							}
							else
							{
								familyNavigator2 = SyncToNavigator(familyNavigator2, parentNavigator);
								if (familyNavigator2.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator2.Value, "text"))
								{
									stylesStyleCount++;
								}
							}
						}
					}
				}
			}
		}
		System.Xml.XPath.XPathNavigator stylesCount = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(stylesStyleCount)), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");

		output.WriteStartElement("", "xf", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
		output.WriteNamespaceDeclarationUnchecked("xlink", "http://www.w3.org/1999/xlink");
		output.WriteNamespaceDeclarationUnchecked("pzip", "urn:lanlebex:xmlns:post-processings:zip");
		output.WriteNamespaceDeclarationUnchecked("office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
		output.WriteStartAttributeUnchecked("numFmtId");
		output.WriteStringUnchecked("0");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("fillId");
		output.WriteStringUnchecked("0");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("borderId");
		output.WriteStringUnchecked("0");
		output.WriteEndAttributeUnchecked();

		// xfId is one more than the number of table-cell style elements in styles.xml. Style
		// elements are counted here, not properties children. For example, 3 such styles write
		// "4".
		output.WriteStartAttributeUnchecked("xfId");
		int cellStyleCount = 0;
		System.Xml.XPath.XPathNavigator dataSource4 = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
		if (dataSource4 != null)
		{
			ElementContentIterator rootIterator = default(ElementContentIterator);
			ElementContentIterator stylesIterator = default(ElementContentIterator);
			ElementContentIterator styleIterator = default(ElementContentIterator);
			rootIterator.Create(dataSource4, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
			while (rootIterator.MoveNext())
			{
				stylesIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
				while (stylesIterator.MoveNext())
				{
					styleIterator.Create(stylesIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
					while (styleIterator.MoveNext())
					{
						familyNavigator = SyncToNavigator(familyNavigator, styleIterator.Current);
						if (familyNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator.Value, "table-cell"))
						{
							cellStyleCount++;
						}
					}
				}
			}
		}
		output.WriteStringUnchecked(runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(cellStyleCount) + 1.0), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl").Value);
		output.WriteEndAttributeUnchecked();

		output.WriteStartAttributeUnchecked("fontId");
		// Looks for a table-cell style in styles.xml named exactly "Hyperlink". Every loop level
		// stops once it is found.
		bool hasHyperlinkStyle = false;
		System.Xml.XPath.XPathNavigator dataSource5 = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
		if (dataSource5 != null)
		{
			ElementContentIterator rootIterator = default(ElementContentIterator);
			ElementContentIterator stylesIterator = default(ElementContentIterator);
			ElementContentIterator styleIterator = default(ElementContentIterator);
			rootIterator.Create(dataSource5, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
			while (!hasHyperlinkStyle && rootIterator.MoveNext())
			{
				stylesIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
				while (!hasHyperlinkStyle && stylesIterator.MoveNext())
				{
					styleIterator.Create(stylesIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
					while (!hasHyperlinkStyle && styleIterator.MoveNext())
					{
						nameNavigator = SyncToNavigator(nameNavigator, styleIterator.Current);
						if (nameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) && string.Equals(nameNavigator.Value, "Hyperlink"))
						{
							familyNavigator = SyncToNavigator(familyNavigator, styleIterator.Current);
							if (familyNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator.Value, "table-cell"))
							{
								hasHyperlinkStyle = true;
							}
						}
					}
				}
			}
		}

		// This search runs only without an exact match. It accepts any table-cell style whose name
		// contains "Hyperlink", case-sensitively, such as "MyHyperlink2". A missing name is tested
		// as "".
		bool hasHyperlinkLikeStyle = false;
		if (!hasHyperlinkStyle)
		{
			System.Xml.XPath.XPathNavigator dataSource6 = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
			if (dataSource6 != null)
			{
				ElementContentIterator rootIterator = default(ElementContentIterator);
				ElementContentIterator stylesIterator = default(ElementContentIterator);
				ElementContentIterator styleIterator = default(ElementContentIterator);
				rootIterator.Create(dataSource6, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
				while (!hasHyperlinkLikeStyle && rootIterator.MoveNext())
				{
					stylesIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
					while (!hasHyperlinkLikeStyle && stylesIterator.MoveNext())
					{
						styleIterator.Create(stylesIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
						while (!hasHyperlinkLikeStyle && styleIterator.MoveNext())
						{
							nameNavigator = SyncToNavigator(nameNavigator, styleIterator.Current);
							if (XsltFunctions.Contains(nameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) ? nameNavigator.Value : "", "Hyperlink"))
							{
								familyNavigator = SyncToNavigator(familyNavigator, styleIterator.Current);
								if (familyNavigator.MoveToAttribute(runtime.GetAtomizedName(17), runtime.GetAtomizedName(6)) && string.Equals(familyNavigator.Value, "table-cell"))
								{
									hasHyperlinkLikeStyle = true;
								}
							}
						}
					}
				}
			}
		}

		// Example with contentCount "4" and stylesCount "2": an exact "Hyperlink" style or no such
		// style gives "6", and a containing-only match gives "8".
		string fontId;
		if (hasHyperlinkStyle)
		{
			fontId = XsltConvert.ToString(XsltConvert.ToDouble(contentCount.Value) + XsltConvert.ToDouble(stylesCount.Value));
		}
		else if (hasHyperlinkLikeStyle)
		{
			fontId = XsltConvert.ToString(XsltConvert.ToDouble(contentCount.Value) + XsltConvert.ToDouble(stylesCount.Value) + 2.0);
		}
		else
		{
			fontId = XsltConvert.ToString(XsltConvert.ToDouble(contentCount.Value) + XsltConvert.ToDouble(stylesCount.Value));
		}
		output.WriteStringUnchecked(runtime.TextRtfConstruction(fontId, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl").Value);
		output.WriteEndAttributeUnchecked();
		output.WriteEndElement();
	}

	/// <summary>
	/// Writes a numFmtId value for the style at contextNode. FileName is used only as the argument
	/// forwarded to recursive calls, and the count lists are passed on unchanged to
	/// WriteDataStyleNumFmtId.
	/// </summary>
	private static void WriteCellStyleNumFmtId(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> FileName, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> numStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> styleNumStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> percentStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> stylePercentStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> currencyStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> styleCurrencyStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> dateStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> styleDateStyleCount, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> timeStyleCount)
	{
		System.Xml.XPath.XPathNavigator formatNavigator = null;
		System.Xml.XPath.XPathNavigator parentNavigator = null;
		System.Xml.XPath.XPathNavigator nameNavigator = null;
		XmlQueryOutput output = runtime.Output;

		formatNavigator = SyncToNavigator(formatNavigator, contextNode);
		// A format attribute (index 26) that is present and not "N0" is resolved by
		// WriteDataStyleNumFmtId, and resolution ends there. "N0" is treated like no format, so
		// the parent is used.
		if (formatNavigator.MoveToAttribute(runtime.GetAtomizedName(26), runtime.GetAtomizedName(6)) && !string.Equals(formatNavigator.Value, "N0"))
		{
			WriteDataStyleNumFmtId(runtime, contextNode, runtime.TextRtfConstruction(formatNavigator.Value, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl"), numStyleCount, styleNumStyleCount, percentStyleCount, stylePercentStyleCount, currencyStyleCount, styleCurrencyStyleCount, dateStyleCount, styleDateStyleCount, timeStyleCount);
			return;
		}

		parentNavigator = SyncToNavigator(parentNavigator, contextNode);
		// A missing, empty or "Default" parent ends the chain with "0".
		if (!parentNavigator.MoveToAttribute(runtime.GetAtomizedName(335), runtime.GetAtomizedName(6)) || string.Equals(parentNavigator.Value, "") || string.Equals(parentNavigator.Value, "Default"))
		{
			output.WriteString("0");
			return;
		}

		string parentValue = parentNavigator.Value;
		System.Xml.XPath.XPathNavigator parentName = runtime.TextRtfConstruction(parentValue, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");

		// Gathers parent style nodes from the four key lookups. DocOrderDistinct removes
		// duplicates and sorts them, and the result is used only to check whether any were found.
		XmlQueryNodeSequence parentStyles = XmlQueryNodeSequence.CreateOrReuse(null);
		foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition1(runtime, contextNode, parentValue))
		{
			parentStyles.AddClone(style);
		}
		foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition2(runtime, contextNode, parentValue))
		{
			parentStyles.AddClone(style);
		}
		foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition3(runtime, contextNode, parentValue))
		{
			parentStyles.AddClone(style);
		}
		foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition4(runtime, contextNode, parentValue))
		{
			parentStyles.AddClone(style);
		}

		if (runtime.DocOrderDistinct((System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator>)parentStyles).Count == 0)
		{
			// Fallback when no key finds the parent. It scans styles.xml directly for styles named
			// exactly like the parent.
			System.Xml.XPath.XPathNavigator dataSource = runtime.ExternalContext.GetDataSource("styles.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl");
			if (dataSource != null)
			{
				ElementContentIterator rootIterator = default(ElementContentIterator);
				ElementContentIterator stylesIterator = default(ElementContentIterator);
				ElementContentIterator styleIterator = default(ElementContentIterator);
				XmlQueryNodeSequence fileNameSequence = null;
				rootIterator.Create(dataSource, runtime.GetAtomizedName(156), runtime.GetAtomizedName(1));
				while (rootIterator.MoveNext())
				{
					stylesIterator.Create(rootIterator.Current, runtime.GetAtomizedName(158), runtime.GetAtomizedName(1));
					while (stylesIterator.MoveNext())
					{
						styleIterator.Create(stylesIterator.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(6));
						while (styleIterator.MoveNext())
						{
							nameNavigator = SyncToNavigator(nameNavigator, styleIterator.Current);
							if (nameNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(6)) && string.Equals(nameNavigator.Value, parentName.Value))
							{
								System.Xml.XPath.XPathNavigator current = styleIterator.Current;
								// Marks the recursive call with "styles" as FileName. Every
								// same-named style recurses, so duplicates can write more than one
								// value.
								fileNameSequence = XmlQueryNodeSequence.CreateOrReuse(fileNameSequence, runtime.TextRtfConstruction("styles", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/styles.xsl"));
								WriteCellStyleNumFmtId(runtime, current, fileNameSequence, numStyleCount, styleNumStyleCount, percentStyleCount, stylePercentStyleCount, currencyStyleCount, styleCurrencyStyleCount, dateStyleCount, styleDateStyleCount, timeStyleCount);
							}
						}
					}
				}
			}
		}
		else
		{
			// Runs the key lookups again and recurses once per distinct parent in document order.
			// The caller's FileName is passed through unchanged.
			string parentNameValue = parentName.Value;
			XmlQueryNodeSequence namedStyles = XmlQueryNodeSequence.CreateOrReuse(null);
			foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition1(runtime, contextNode, parentNameValue))
			{
				namedStyles.AddClone(style);
			}
			foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition2(runtime, contextNode, parentNameValue))
			{
				namedStyles.AddClone(style);
			}
			foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition3(runtime, contextNode, parentNameValue))
			{
				namedStyles.AddClone(style);
			}
			foreach (System.Xml.XPath.XPathNavigator style in StyleKeyDefinition4(runtime, contextNode, parentNameValue))
			{
				namedStyles.AddClone(style);
			}
			foreach (System.Xml.XPath.XPathNavigator item in runtime.DocOrderDistinct((System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator>)namedStyles))
			{
				WriteCellStyleNumFmtId(runtime, item, FileName, numStyleCount, styleNumStyleCount, percentStyleCount, stylePercentStyleCount, currencyStyleCount, styleCurrencyStyleCount, dateStyleCount, styleDateStyleCount, timeStyleCount);
			}
		}
	}
}
