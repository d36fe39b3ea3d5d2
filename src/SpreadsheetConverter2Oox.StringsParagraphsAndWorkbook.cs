public static partial class SpreadsheetConverter2Oox {

	/// <summary>
	/// Writes a paragraph break inside a rich shared string. It writes one r whose run properties
	/// come from the context's first child element of one name, and whose text is only a carriage
	/// return. It then writes the context's own runs. The properties are found through four style
	/// keys, looked up by that child's style attribute. If the child has a descendant or a parent
	/// that matches the filter CellStyleIndex walks as links, the run-property templates are
	/// applied in their hyperlink variant, with "true" passed in.
	/// </summary>
	private static void WriteFollowingParagraphRuns(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
		System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

		// The namespace declarations are written on the r element so that they are in scope for
		// whatever the run-property templates write inside it.
		output.WriteStartElement("", "r", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
		output.WriteNamespaceDeclaration("pzip", "urn:lanlebex:xmlns:post-processings:zip");
		output.WriteNamespaceDeclaration("office","urn:oasis:names:tc:opendocument:xmlns:office:1.0");
		int position = 0;
		System.Xml.Xsl.Runtime.ElementContentIterator childIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
		childIterator.Create(context, runtime.GetAtomizedName(193), runtime.GetAtomizedName(42));
		// position counts the matching children, and only the first one supplies the run
		// properties. A context with several such children still yields one set of properties.
		while (childIterator.MoveNext()) {
			position = unchecked(position + 1);
			
			// Leaving the loop on the second match means the children after the first are never
			// examined.
			if (position > 1)
				break;
			if (position == 1) {
				System.Xml.XPath.XPathNavigator first = childIterator.Current;

				System.Xml.Xsl.Runtime.DescendantIterator descendantIterator = default(System.Xml.Xsl.Runtime.DescendantIterator);
				// hasMatch looks below the child first and falls back to its parent. The result
				// chooses between the two run-property template variants further down.
				descendantIterator.Create(first, runtime.GetNameFilter(26), false);
				bool hasMatch = descendantIterator.MoveNext();
				if (!hasMatch) {
					System.Xml.Xsl.Runtime.ParentIterator parentIterator = default(System.Xml.Xsl.Runtime.ParentIterator);
					parentIterator.Create(first, runtime.GetNameFilter(26));
					hasMatch = parentIterator.MoveNext();
				}

				System.Xml.Xsl.Runtime.XmlQueryNodeSequence nodes = new System.Xml.Xsl.Runtime.XmlQueryNodeSequence();
				// SyncToNavigator gives a navigator on the child that can be moved to its
				// attribute while first stays where it is. If the attribute is absent, nodes stays
				// empty, the loop below does not run, and no run properties are written.
				System.Xml.XPath.XPathNavigator attributeNavigator = SyncToNavigator(null, first);
				if (attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(42))) {
					string attributeValue = attributeNavigator.Value;
					// The four key lookups can return the same style more than once. Here the
					// results are only collected; they are merged below.
					foreach (System.Xml.XPath.XPathNavigator found in StyleKeyDefinition1(runtime, first, attributeValue)) {
						nodes.AddClone(found);
					}
					foreach (System.Xml.XPath.XPathNavigator found in StyleKeyDefinition2(runtime, first, attributeValue)) {
						nodes.AddClone(found);
					}
					foreach (System.Xml.XPath.XPathNavigator found in StyleKeyDefinition3(runtime, first, attributeValue)) {
						nodes.AddClone(found);
					}
					foreach (System.Xml.XPath.XPathNavigator found in StyleKeyDefinition4(runtime, first, attributeValue)) {
						nodes.AddClone(found);
					}
				}

				// DocOrderDistinct puts the collected styles into document order and drops
				// duplicates, so a style found by two keys is applied only once.
				System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> sortedNodes = runtime.DocOrderDistinct(nodes);
				for (int index = 0; index < sortedNodes.Count; index = unchecked(index + 1)) {
					System.Xml.XPath.XPathNavigator node = sortedNodes[index];

					// Both ancestor values depend only on first, not on node, so every collected
					// style gets the same pair. The iterator yields ancestors from the root
					// downward, so the first ancestor that carries the attribute is the outermost
					// one. When no ancestor carries it, the value stays "".
					string firstAncestorValue = "";
					System.Xml.Xsl.Runtime.AncestorDocOrderIterator firstAncestors = default(System.Xml.Xsl.Runtime.AncestorDocOrderIterator);
					firstAncestors.Create(first, runtime.GetNameFilter(19), false);
					System.Xml.XPath.XPathNavigator firstAncestorNavigator = null;
					while (firstAncestors.MoveNext()) {
						firstAncestorNavigator = SyncToNavigator(firstAncestorNavigator, firstAncestors.Current);
						if (firstAncestorNavigator.MoveToAttribute(runtime.GetAtomizedName(34), runtime.GetAtomizedName(10))) {
							firstAncestorValue = firstAncestorNavigator.Value;
							break;
						}
					}
					// Strings are handed to the templates as text result-tree fragments, which is
					// the form their parameters take.
					System.Xml.XPath.XPathNavigator firstParameter = runtime.TextRtfConstruction(firstAncestorValue, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");

					string secondAncestorValue = "";
					System.Xml.Xsl.Runtime.AncestorDocOrderIterator secondAncestors = default(System.Xml.Xsl.Runtime.AncestorDocOrderIterator);
					secondAncestors.Create(first, runtime.GetNameFilter(46), false);
					System.Xml.XPath.XPathNavigator secondAncestorNavigator = null;
					while (secondAncestors.MoveNext()) {
						secondAncestorNavigator = SyncToNavigator(secondAncestorNavigator, secondAncestors.Current);
						if (secondAncestorNavigator.MoveToAttribute(runtime.GetAtomizedName(188), runtime.GetAtomizedName(10))) {
							secondAncestorValue = secondAncestorNavigator.Value;
							break;
						}
					}
					System.Xml.XPath.XPathNavigator secondParameter = runtime.TextRtfConstruction(secondAncestorValue, "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");

					// The same hasMatch result applies to every collected style, so all of them
					// take the same template variant.
					if (hasMatch) {
						ApplyRunPropertyTemplatesWithCellStylesAndHyperlink(runtime, node, firstParameter, secondParameter, runtime.TextRtfConstruction("true", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl"));
					}
					else {
						ApplyRunPropertyTemplatesWithCellStyles(runtime, node, firstParameter, secondParameter);
					}
				}
			}
		}

		// xml:space="preserve" keeps the lone carriage return. Without it, a reader may treat the
		// whitespace-only text as insignificant and drop the break.
		output.WriteStartElement("", "t", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
		output.WriteStartAttributeUnchecked("xml", "space", "http://www.w3.org/XML/1998/namespace");
		output.WriteStringUnchecked("preserve");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStringUnchecked("\r");
		output.WriteEndElement();
		
		// Closes the r opened at the start. The runs written below are its siblings, not its
		// children.
		output.WriteEndElement();

		// hasText is true when the context has a direct text child. Failing that, it is true when
		// one of its named child elements has a direct text child, and failing that, when any
		// element child has text anywhere below it. Each later test runs only while nothing has
		// been found, so an empty paragraph gives just the break run.
		System.Xml.Xsl.Runtime.NodeKindContentIterator textIterator = default(System.Xml.Xsl.Runtime.NodeKindContentIterator);
		textIterator.Create(context, System.Xml.XPath.XPathNodeType.Text);
		bool hasText = textIterator.MoveNext();
		if (!hasText) {
			System.Xml.Xsl.Runtime.ElementContentIterator runIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			runIterator.Create(context, runtime.GetAtomizedName(193), runtime.GetAtomizedName(42));
			while (!hasText && runIterator.MoveNext()) {
				System.Xml.Xsl.Runtime.NodeKindContentIterator runTextIterator = default(System.Xml.Xsl.Runtime.NodeKindContentIterator);
				runTextIterator.Create(runIterator.Current, System.Xml.XPath.XPathNodeType.Text);
				hasText = runTextIterator.MoveNext();
			}
		}
		if (!hasText) {
			System.Xml.Xsl.Runtime.NodeKindContentIterator elementIterator = default(System.Xml.Xsl.Runtime.NodeKindContentIterator);
			elementIterator.Create(context, System.Xml.XPath.XPathNodeType.Element);
			while (!hasText && elementIterator.MoveNext()) {
				System.Xml.Xsl.Runtime.DescendantIterator descendantTextIterator = default(System.Xml.Xsl.Runtime.DescendantIterator);
				descendantTextIterator.Create(elementIterator.Current, runtime.GetTypeFilter(System.Xml.XPath.XPathNodeType.Text), false);
				hasText = descendantTextIterator.MoveNext();
			}
		}
		if (hasText) {
			// All children, text and elements alike, go through the shared-string run templates in
			// document order.
			System.Xml.Xsl.Runtime.ContentIterator contentIterator = default(System.Xml.Xsl.Runtime.ContentIterator);
			contentIterator.Create(context);
			while (contentIterator.MoveNext()) {
				ApplySharedStringRunTemplates(runtime, contentIterator.Current);
			}
		}
	}
	
	/// <summary>
	/// Plain-string counterpart of WriteFollowingParagraphRuns. The carriage return is written as
	/// bare text before the paragraph's children are processed with the text templates, with no r
	/// or t wrapper.
	/// </summary>
	private static void WriteFollowingParagraphText(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
		System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
		output.WriteString("\r");
		System.Xml.Xsl.Runtime.ContentIterator contentIterator = default(System.Xml.Xsl.Runtime.ContentIterator);
		contentIterator.Create(context);
		while (contentIterator.MoveNext()) {
			ApplySharedStringTextTemplates(runtime, contentIterator.Current);
		}
		return;
	}
	
	/// <summary>
	/// Copies value to the output, putting _x005F in front of every _xHHHH_-shaped sequence whose
	/// code IsHexadecimalCode accepts, so that the sequence stays literal text. result carries the
	/// text already processed, and nothing is written until no candidate is left. Trace for
	/// "a_x0041_b": the part after "_x" is "0041_b", its fifth character is "_", and the code is
	/// "0041". If the code is accepted, the call recurses with rest "b" and result
	/// "a_x005F_x0041_". Since "b" has no "_x", "a_x005F_x0041_b" is written.
	/// </summary>
	private static void WriteEscapedText(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator value, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> result) {
		System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
		// XPath substring is 1-based, so position 5 is the character right after four code
		// characters. A value like "_x12", or a value without "_x", gives "" and falls through to
		// the final write.
		if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.Substring(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value.Value, "_x"), 5d, 1d), "_")) {
			// IsHexadecimalCode writes its verdict as text. Capturing it in a fragment turns that
			// text into a string, and EndRtfConstruction hands the real output back.
			runtime.StartRtfConstruction("file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl", out output);
			System.Xml.XPath.XPathNavigator code = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value.Value, "_x"), "_"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");
			System.Xml.Xsl.Runtime.XmlQueryItemSequence emptyParameter = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
			IsHexadecimalCode(runtime, code, emptyParameter);
			// Only the exact text "true" counts as accepted; any other verdict takes the branch
			// that copies the candidate unchanged.
			if (string.Equals(runtime.EndRtfConstruction(out output).Value, "true")) {
				System.Xml.XPath.XPathNavigator rest = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value.Value, "_x"), "_"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");
				System.Xml.Xsl.Runtime.XmlQueryNodeSequence escapedResult = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(result) + System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(value.Value, "_x") + "_x005F_x" + System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value.Value, "_x"), "_") + "_", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl"));
				WriteEscapedText(runtime, rest, escapedResult);
			}
			else {
				// A non-hexadecimal candidate is copied into result as it is, and scanning resumes
				// after its closing underscore, so a sequence such as "_xZZZZ_" is never escaped.
				System.Xml.XPath.XPathNavigator rest = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value.Value, "_x"), "_"), "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl");
				System.Xml.Xsl.Runtime.XmlQueryNodeSequence plainResult = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(result) + System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(value.Value, "_x") + "_x" + System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(value.Value, "_x"), "_") + "_", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/sharedStrings.xsl"));
				WriteEscapedText(runtime, rest, plainResult);
			}
		} else {
			// Only the last call of a chain writes anything: the accumulated prefix followed by
			// the untouched remainder.
			output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(result) + value.Value);
		}
		return;
	}
	
	/// <summary>
	/// Reads content.xml through the external context and applies the default-mode templates to
	/// each root child element of one name. Each gets its 1-based position as a double. If the
	/// document cannot be loaded, nothing is written.
	/// </summary>
	private static void WriteWorkbookPart(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
		System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
		
		int position = 0;
		System.Xml.XPath.XPathNavigator content = runtime.ExternalContext.GetDataSource("content.xml", "file:///d:/pptTranslator/Excel/sustenance/sf1/source/Spreadsheet/Converter/resources/odf2oox/workbook.xsl");
		if (content != null) {
			System.Xml.Xsl.Runtime.ElementContentIterator childIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			childIterator.Create(content, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
			while (childIterator.MoveNext()) {
				position = unchecked(position + 1);
				ApplyDefaultModeTemplates(runtime, childIterator.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position));
			}
		}
		return;
	}
	
	/// <summary>
	/// Writes the workbook root. The book views come first, then the default-mode templates run on
	/// the context's child elements of one name, each with its 1-based position, keeping bookViews
	/// ahead of what follows as SpreadsheetML orders them. The declarations make the r, draw and
	/// meta prefixes available to whatever those templates write.
	/// </summary>
	private static void WriteWorkbook(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
		System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
		
		output.WriteStartElement("", "workbook", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
		output.WriteNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		output.WriteNamespaceDeclaration("draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
		output.WriteNamespaceDeclaration("meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
		
		WriteBookViews(runtime, context);
		int position = 0;
		System.Xml.Xsl.Runtime.ElementContentIterator childIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
		childIterator.Create(context, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
		while (childIterator.MoveNext()) {
			position = unchecked(position + 1);
			ApplyDefaultModeTemplates(runtime, childIterator.Current, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position));
		}
		
		output.WriteEndElement();
		return;
	}
}
