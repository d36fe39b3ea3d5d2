/*
 * Converts an OpenDocument spreadsheet package into a SpreadsheetML zip in two stages. Main checks
 * the arguments and turns I/O and format errors into exit code 1. Convert runs the compiled
 * stylesheet over META-INF/manifest.xml on a thread with a large stack, and PackageResolver serves
 * any other package entry the stylesheet opens by URI. All stylesheet output lands in one
 * in-memory XmlDocument. WritePackage then scans it for elements in ZipNs: each names a target
 * entry and either holds the part's XML or names a source entry to copy byte for byte. WritePart
 * cleans each part before it is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;

/// <summary>
/// The start: runs the compiled stylesheet over an .ods package and turns its pzip output into the .xlsx zip.
/// </summary>
public static class Program
{
    /// <summary>
    /// Elements and attributes in this namespace are package instructions, not content;
    /// WritePackage acts on them and WritePart strips the copy elements out of parts.
    /// </summary>
    const string ZipNs = "urn:lanlebex:xmlns:post-processings:zip";
    /// <summary>
    /// Wrapper elements in this namespace mark text that WritePart cuts to CellTextLimit characters
    /// and then unwraps.
    /// </summary>
    const string CellTextNs = "urn:lanlebex:xmlns:post-processings:cellText";
    /// <summary>
    /// Upper bound per wrapped cell text, counted in UTF-16 chars by Truncate, so a supplementary
    /// character uses two of them.
    /// </summary>
    const int CellTextLimit = 32767;

    public static int Main(string[] args)
    {
        // Exactly two arguments are needed, the input .ods and the output .xlsx; any other count
        // prints usage and returns 1.
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SpreadsheetConverter2Oox input.ods output.xlsx");
            return 1;
        }
        try
        {
            Convert(args[0], args[1]);
            return 0;
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
        {
            // Only these three exception types become exit code 1 here. Any other exception,
            // including the TargetInvocationException that Convert raises for a failed transform,
            // propagates out of Main.
            Console.Error.WriteLine("cannot convert " + args[0] + ": " + e.Message);
            return 1;
        }
    }

    public static void Convert(string inputPath, string outputPath)
    {
        // The archive stays open across the transform and WritePackage, because the resolver and
        // the copy entries both read from it.
        using (ZipArchive ods = ZipFile.OpenRead(inputPath))
        {
            // A package without a manifest fails here, before the stylesheet is loaded or the
            // output file is created.
            ZipArchiveEntry manifest = ods.GetEntry("META-INF/manifest.xml");
            if (manifest == null)
                throw new InvalidDataException("no META-INF/manifest.xml: not an OpenDocument package");
            XslCompiledTransform xslt = new XslCompiledTransform();
            // The stylesheet is loaded from the compiled type, not from stylesheet source text.
            xslt.Load(typeof(SpreadsheetConverter2Oox));
            XsltArgumentList arguments = new XsltArgumentList();
            arguments.AddParam("outputFile", "", outputPath);
            arguments.AddParam("generator", "", "SpreadsheetConverter2Oox/" + typeof(Program).Assembly.GetName().Version);
            // xsl:message text from the stylesheet is written to standard error.
            arguments.XsltMessageEncountered += (sender, e) => Console.Error.WriteLine(e.Message);
            XmlDocument result = new XmlDocument();
            // Whitespace-only text nodes in the output are kept, so they reach the written parts.
            result.PreserveWhitespace = true;
            Exception failure = null;
            // The stylesheet walks cells and sheets by recursion, so it runs on a thread with a large stack.
            Thread transform = new Thread(() =>
            {
                try
                {
                    // The transform's input is the manifest alone; content.xml and the other
                    // entries are reached only through PackageResolver. The resolver reads from
                    // ods, so the archive must still be open while this runs.
                    using (Stream input = Read(manifest))
                    using (XmlReader reader = XmlReader.Create(input))
                    using (XmlWriter writer = result.CreateNavigator().AppendChild())
                        xslt.Transform(reader, arguments, writer, new PackageResolver(ods));
                }
                catch (Exception e) { failure = e; }
            }, 1 << 28);
            // The thread gets 1 << 28 = 268,435,456 bytes of stack. Join blocks until the
            // transform ends, so failure and result are read only after it has finished.
            transform.Start();
            transform.Join();
            // An exception on the worker thread would not reach this thread by itself. It is
            // stored in failure and rethrown here, wrapped, with the original as InnerException.
            if (failure != null)
                throw new TargetInvocationException(failure.Message, failure);
            // ods is still open at this point, which copy elements need.
            WritePackage(ods, result, outputPath);
        }
    }

    static MemoryStream Read(ZipArchiveEntry entry)
    {
        // The whole entry is copied into memory and rewound to position 0. The caller gets a
        // seekable stream that starts at the beginning and does not depend on the entry's own
        // stream.
        MemoryStream copy = new MemoryStream();
        using (Stream s = entry.Open())
            s.CopyTo(copy);
        copy.Position = 0;
        return copy;
    }

    /// <summary>Serves the package's entries for the names that the stylesheet resolves against its base URIs.</summary>
    class PackageResolver : XmlResolver
    {
        readonly ZipArchive ods;
        public PackageResolver(ZipArchive ods) { this.ods = ods; }
        /// <summary>
        /// Credentials are accepted and ignored; entities come only from the package.
        /// </summary>
        public override System.Net.ICredentials Credentials { set { } }
        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            // Without a base URI the name is kept as given, whether relative or absolute.
            return baseUri == null ? new Uri(relativeUri, UriKind.RelativeOrAbsolute) : new Uri(baseUri, relativeUri);
        }
        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            string path = absoluteUri.AbsolutePath;
            // A path containing "/odf2oox/" loses everything up to and including that 9-character
            // segment, then is unescaped. For example, "/any/odf2oox/Obj%201/content.xml" becomes
            // "Obj 1/content.xml". A path without the segment only loses its leading slashes.
            int folder = path.LastIndexOf("/odf2oox/", StringComparison.Ordinal);
            string name = Uri.UnescapeDataString(folder < 0 ? path.TrimStart('/') : path.Substring(folder + 9));
            ZipArchiveEntry entry = ods.GetEntry(name);
            // An unknown entry yields null instead of an exception.
            return entry == null ? null : Read(entry);
        }
    }

    static void WritePackage(ZipArchive ods, XmlDocument result, string outputPath)
    {
        // Records each target already written. The first zip element for a target wins, and later
        // ones with the same target are skipped, whether they are entry or copy elements.
        HashSet<string> written = new HashSet<string>();
        using (FileStream file = File.Create(outputPath))
        using (ZipArchive xlsx = new ZipArchive(file, ZipArchiveMode.Create))
        {
            // Snapshot of every element in document order, including zip elements nested inside
            // parts. WritePart edits only clones, so the result document does not change during
            // this loop.
            List<XmlElement> elements = new List<XmlElement>();
            foreach (XmlElement element in result.GetElementsByTagName("*"))
                elements.Add(element);
            foreach (XmlElement element in elements)
            {
                if (element.NamespaceURI != ZipNs)
                    continue;
                string target = element.GetAttribute("target", ZipNs);
                // Elements without a target attribute are ignored.
                if (target.Length == 0 || !written.Add(target))
                    continue;
                if (element.LocalName == "entry")
                {
                    // The part is the first element child; text or comments before it are skipped.
                    // An entry without an element child writes nothing but still claims its
                    // target.
                    XmlElement part = null;
                    foreach (XmlNode child in element.ChildNodes)
                        if (child is XmlElement) { part = (XmlElement)child; break; }
                    if (part == null)
                        continue;
                    using (Stream s = xlsx.CreateEntry(target).Open())
                        WritePart(part, s);
                }
                else if (element.LocalName == "copy")
                {
                    // A copy takes the raw bytes of the ods entry named by its source attribute;
                    // an unknown source creates no entry.
                    ZipArchiveEntry source = ods.GetEntry(element.GetAttribute("source", ZipNs));
                    if (source == null)
                        continue;
                    using (Stream from = source.Open())
                    using (Stream to = xlsx.CreateEntry(target).Open())
                        from.CopyTo(to);
                }
            }
        }
    }

    static void WritePart(XmlElement part, Stream stream)
    {
        // Works on a deep clone so that the edits below leave result untouched, since WritePackage
        // is still iterating over it.
        XmlElement root = (XmlElement)part.CloneNode(true);
        // The copies that a part's writer asks for are made by WritePackage; they are no content of the part.
        foreach (XmlElement copy in new List<XmlElement>(Elements(root, ZipNs, "copy")))
            copy.ParentNode.RemoveChild(copy);
        // Each maxlength wrapper has its text cut to the limit. Its children are then moved in
        // front of it in their order, and the empty wrapper is removed. The lists are snapshots
        // because nodes are removed during iteration.
        foreach (XmlElement limit in new List<XmlElement>(Elements(root, CellTextNs, "maxlength")))
        {
            Truncate(limit, CellTextLimit);
            while (limit.FirstChild != null)
                limit.ParentNode.InsertBefore(limit.FirstChild, limit);
            limit.ParentNode.RemoveChild(limit);
        }
        // Collects the namespace URI of every element and attribute in the part. The next loop
        // removes any namespace declaration whose URI is in none of them. For example,
        // xmlns:x="urn:a" on the root, with nothing in urn:a, is dropped.
        HashSet<string> used = new HashSet<string>();
        foreach (XmlNode node in root.SelectNodes("descendant-or-self::*|descendant-or-self::*/@*"))
            used.Add(node.NamespaceURI);
        foreach (XmlElement element in Elements(root, null, null))
            foreach (XmlAttribute attribute in new List<XmlAttribute>(Attributes(element)))
                if ((attribute.Prefix == "xmlns" || attribute.Name == "xmlns") && !used.Contains(attribute.Value))
                    element.RemoveAttributeNode(attribute);
        // UTF-8 is written without a byte-order mark.
        XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false) };
        using (XmlWriter writer = XmlWriter.Create(stream, settings))
        {
            // WriteStartDocument(true) writes the XML declaration with standalone="yes".
            writer.WriteStartDocument(true);
            root.WriteTo(writer);
        }
    }

    static IEnumerable<XmlElement> Elements(XmlElement root, string ns, string local)
    {
        // With ns null every element of the subtree, root included, is returned; otherwise only
        // elements with that namespace and local name.
        foreach (XmlNode node in root.SelectNodes("descendant-or-self::*"))
            if (ns == null || (node.NamespaceURI == ns && node.LocalName == local))
                yield return (XmlElement)node;
    }

    static IEnumerable<XmlAttribute> Attributes(XmlElement element)
    {
        foreach (XmlAttribute attribute in element.Attributes)
            yield return attribute;
    }

    /// <summary>Cuts the text below node to at most limit characters; returns what is left of the limit.</summary>
    static int Truncate(XmlNode node, int limit)
    {
        // Walks the subtree depth-first in document order with one shared budget. Each text-like
        // child's length is subtracted, and each recursion returns the budget left. Comments are
        // excluded because XmlComment derives from XmlCharacterData. Example: limit 5 with texts
        // "abc" then "defg" leaves "abc" and "de" and returns 0, so any later text becomes empty.
        foreach (XmlNode child in new List<XmlNode>(Children(node)))
        {
            if (child is XmlCharacterData && !(child is XmlComment))
            {
                // A cut between the two halves of a surrogate pair would leave text that cannot be written.
                if (child.Value.Length > limit)
                    child.Value = child.Value.Substring(0, limit > 0 && char.IsHighSurrogate(child.Value[limit - 1]) ? limit - 1 : limit);
                // The amount subtracted is the length after cutting. For example, at limit 4 a cut
                // that would end on a high surrogate keeps 3 characters and leaves a budget of 1.
                limit -= child.Value.Length;
            }
            else
                limit = Truncate(child, limit);
        }
        return limit;
    }

    static IEnumerable<XmlNode> Children(XmlNode node)
    {
        foreach (XmlNode child in node.ChildNodes)
            yield return child;
    }
}
