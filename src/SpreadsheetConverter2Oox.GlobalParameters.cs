/*
 * Lazily computes two stylesheet globals: each is read once from the caller's parameter of that
 * name, converted, and cached in its own runtime global slot (0 or 1), so later calls return the
 * cached value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.CodeDom.Compiler;
using QueryRuntime = System.Xml.Xsl.Runtime;

public static partial class SpreadsheetConverter2Oox {

	// Global variable outputFile
	private static IList<XPathItem> outputFile (XmlQueryRuntime runtime) {
		XmlQueryItemSequence sequence = null;
		// The slot is filled only on the first call, so the parameter is looked up once per run.
		if (!runtime.IsGlobalComputed (0)) {
			object outputFile = runtime.ExternalContext.GetParameter ("outputFile", "");
			if (outputFile != null)
				runtime.SetGlobalValue (0, runtime.ChangeTypeXsltResult (0, outputFile));
			else {
				sequence = XmlQueryItemSequence.CreateOrReuse (sequence, XmlILStorageConverter.StringToAtomicValue ("", 1, runtime));
				runtime.SetGlobalValue (0, sequence);
			}
		}
		return (IList<XPathItem>) runtime.GetGlobalValue (0);
	}

	private static IList<XPathItem> generator (XmlQueryRuntime runtime) {
		XmlQueryItemSequence sequence = null;
		// Same lazy pattern as outputFile, but in slot 1, so the two values never overwrite each
		// other.
		if (!runtime.IsGlobalComputed (1)) {
			object generator = runtime.ExternalContext.GetParameter ("generator", "");
			if (generator != null)
				runtime.SetGlobalValue (1, runtime.ChangeTypeXsltResult (0, generator));
			else {
				sequence = XmlQueryItemSequence.CreateOrReuse (sequence, XmlILStorageConverter.StringToAtomicValue ("", 1, runtime));
				runtime.SetGlobalValue (1, sequence);
			}
		}
		return (IList<XPathItem>) runtime.GetGlobalValue (1);
	}

}
