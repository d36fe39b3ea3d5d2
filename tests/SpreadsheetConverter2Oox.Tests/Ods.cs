/*
 * Packs ODF spreadsheet parts into a temporary .ods zip, runs Program.Convert on it and returns
 * every .xlsx entry as text, keyed by its path inside the package. Content wraps table markup in a
 * content.xml document. The two Convert overloads build and convert the package. Xml parses one
 * returned part, and Main names the SpreadsheetML namespace that the assertions query. Each
 * Convert call works in its own folder, so calls share no files.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml.Linq;

/// <summary>Builds small .ods packages for the tests and reads the .xlsx that Program makes of them.</summary>
static class Ods
{
    /// <summary>
    /// Declares every prefix the test fragments use, so content.xml and any styles.xml a test
    /// writes can carry office, table, text, style, number, xlink and other prefixed markup without
    /// declaring them again.
    /// </summary>
    public const string Namespaces =
        "xmlns:office='urn:oasis:names:tc:opendocument:xmlns:office:1.0' xmlns:style='urn:oasis:names:tc:opendocument:xmlns:style:1.0' " +
        "xmlns:text='urn:oasis:names:tc:opendocument:xmlns:text:1.0' xmlns:table='urn:oasis:names:tc:opendocument:xmlns:table:1.0' " +
        "xmlns:fo='urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0' xmlns:number='urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0' " +
        "xmlns:meta='urn:oasis:names:tc:opendocument:xmlns:meta:1.0' xmlns:dc='http://purl.org/dc/elements/1.1/' " +
        "xmlns:xlink='http://www.w3.org/1999/xlink' xmlns:draw='urn:oasis:names:tc:opendocument:xmlns:drawing:1.0' " +
        "xmlns:svg='urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0' xmlns:chart='urn:oasis:names:tc:opendocument:xmlns:chart:1.0' " +
        "xmlns:config='urn:oasis:names:tc:opendocument:xmlns:config:1.0'";

    /// <summary>content.xml around the given office:spreadsheet children and automatic styles.</summary>
    public static string Content(string spreadsheet, string automaticStyles = "") =>
        "<office:document-content " + Namespaces + " office:version='1.2'><office:automatic-styles>" + automaticStyles +
        "</office:automatic-styles><office:body><office:spreadsheet>" + spreadsheet + "</office:spreadsheet></office:body></office:document-content>";

    /// <summary>Writes an .ods with the given parts (name → text) and converts it; returns the .xlsx parts.</summary>
    public static Dictionary<string, string> Convert(Dictionary<string, string> parts, Dictionary<string, byte[]> binaries = null)
    {
        // The Guid in N format gives 32 hex digits without dashes, so each call gets a fresh
        // folder and tests running side by side do not share paths.
        string dir = Path.Combine(Path.GetTempPath(), "sc2oox-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string ods = Path.Combine(dir, "in.ods"), xlsx = Path.Combine(dir, "out.xlsx");
        // The archive has to be complete before Program.Convert opens it. Closing the using block
        // disposes it, which writes the zip's central directory.
        using (ZipArchive zip = ZipFile.Open(ods, ZipArchiveMode.Create))
        {
            // mimetype is written as the first entry, followed by the manifest and then the parts.
            Write(zip, "mimetype", Encoding.ASCII.GetBytes("application/vnd.oasis.opendocument.spreadsheet"));
            StringBuilder manifest = new StringBuilder("<manifest:manifest xmlns:manifest='urn:oasis:names:tc:opendocument:xmlns:manifest:1.0'>" +
                "<manifest:file-entry manifest:full-path='/' manifest:media-type='application/vnd.oasis.opendocument.spreadsheet'/>");
            // The manifest lists the root and each text part as text/xml. The binary parts added
            // below get no manifest entry.
            foreach (var part in parts)
                manifest.Append("<manifest:file-entry manifest:full-path='" + part.Key + "' manifest:media-type='text/xml'/>");
            Write(zip, "META-INF/manifest.xml", Encoding.UTF8.GetBytes(manifest + "</manifest:manifest>"));
            foreach (var part in parts)
                Write(zip, part.Key, Encoding.UTF8.GetBytes(part.Value));
            if (binaries != null)
                foreach (var part in binaries)
                    Write(zip, part.Key, part.Value);
        }
        Program.Convert(ods, xlsx);
        var result = new Dictionary<string, string>();
        // Every .xlsx entry is read as text and stored under its full path, so tests look parts up
        // by names such as xl/workbook.xml.
        using (ZipArchive zip = ZipFile.OpenRead(xlsx))
            foreach (ZipArchiveEntry entry in zip.Entries)
                using (StreamReader reader = new StreamReader(entry.Open()))
                    result[entry.FullName] = reader.ReadToEnd();
        // Removes the input and the output together once the result is in memory.
        Directory.Delete(dir, true);
        return result;
    }

    public static Dictionary<string, string> Convert(string content, string styles = null, string meta = null)
    {
        // content.xml is always written. styles.xml and meta.xml are written only when the caller
        // passes them, and no binaries are added.
        var parts = new Dictionary<string, string> { ["content.xml"] = content };
        if (styles != null) parts["styles.xml"] = styles;
        if (meta != null) parts["meta.xml"] = meta;
        return Convert(parts);
    }

    /// <summary>
    /// Parses one returned part. A name the conversion did not write throws from the dictionary
    /// indexer.
    /// </summary>
    public static XDocument Xml(this Dictionary<string, string> parts, string name) => XDocument.Parse(parts[name]);

    public static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

    /// <summary>
    /// Writes the whole byte array as one new entry at the archive's default compression level.
    /// </summary>
    static void Write(ZipArchive zip, string name, byte[] data)
    {
        using (Stream s = zip.CreateEntry(name).Open())
            s.Write(data, 0, data.Length);
    }
}
