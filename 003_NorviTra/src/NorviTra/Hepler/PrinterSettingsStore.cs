/*
 * Stores one settings string per printer name in an XML file under the application base directory.
 * Read looks up a PrinterSetting entry whose name attribute matches the printer name, using an
 * escaped XPath literal. If that gives nothing, it falls back to an older layout, where the value
 * sits in a child of the root named after a sanitized printer name. Write loads the file, or
 * starts a new document when the file is missing or can't be loaded, then makes sure the Version
 * and PrinterSettings elements exist, replaces the entry's content and saves. Read logs failures
 * and returns an empty string, while Write lets directory and save errors propagate to the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace NorviTra.Hepler
{
    internal static class PrinterSettingsStore
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetXmlPath()
        {
            // The file sits in a NorviTra subfolder of the base directory, so Write has to create
            // that folder before the first save.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NorviTra", "NorviTra.xml");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Read(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
                return string.Empty;

            string path = GetXmlPath();
            if (!File.Exists(path))
                return string.Empty;

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external resources that the file refers
                // to.
                doc.XmlResolver = null;
                doc.Load(path);

                // The current layout is tried first, and an empty result from it moves on to the
                // legacy lookup.
                string value = ReadItemValue(doc, BuildItemXPath(printerName));
                if (!string.IsNullOrEmpty(value))
                    return value;

                // For example, "Microsoft Print to PDF" loses "Microsoft" and becomes " Print to
                // PDF", and each non-alphanumeric character then turns into an underscore, giving
                // "_Print_to_PDF".
                string legacyKey = ToLegacyElementKey(printerName);
                if (!string.IsNullOrEmpty(legacyKey))
                {
                    XmlNode legacyNode = doc.SelectSingleNode("NorviTra/" + legacyKey);
                    if (legacyNode != null && !string.IsNullOrWhiteSpace(legacyNode.InnerText))
                        return legacyNode.InnerText.Trim();
                }
            }
            catch (Exception ex)
            {
                // A parse or XPath error is logged and then falls through to the empty result.
                SimpleLog.Log("读取打印机参数失败: " + ex.Message);
            }

            return string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Write(string printerName, string base64Settings)
        {
            if (string.IsNullOrWhiteSpace(printerName))
                return;

            string path = GetXmlPath();
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path) ?? string.Empty);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(path))
            {
                try
                {
                    doc.Load(path);
                }
                catch
                {
                    // A file that fails to load is replaced by a fresh document, so the save below
                    // overwrites any entries it held.
                    doc = CreateEmptyDocument();
                }
            }
            else
            {
                doc = CreateEmptyDocument();
            }

            // A loaded file may lack Version or PrinterSettings, and UpsertItem needs the
            // container to exist.
            EnsureContainer(doc);
            UpsertItem(doc, printerName, base64Settings ?? string.Empty);
            doc.Save(path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XmlDocument CreateEmptyDocument()
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(declaration);

            XmlElement root = doc.CreateElement("NorviTra");
            doc.AppendChild(root);

            XmlElement version = doc.CreateElement("Version");
            root.AppendChild(version);

            XmlElement printers = doc.CreateElement("PrinterSettings");
            root.AppendChild(printers);

            return doc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EnsureContainer(XmlDocument doc)
        {
            // If the root element has another name, the document element is used, so the missing
            // elements are added under it.
            XmlNode root = doc.SelectSingleNode("NorviTra") ?? doc.DocumentElement;
            if (root == null)
            {
                doc = CreateEmptyDocument();
                root = doc.DocumentElement;
            }

            if (doc.SelectSingleNode("NorviTra/Version") == null)
                root.AppendChild(doc.CreateElement("Version"));

            if (doc.SelectSingleNode("NorviTra/PrinterSettings") == null)
                root.AppendChild(doc.CreateElement("PrinterSettings"));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UpsertItem(XmlDocument doc, string printerName, string base64Settings)
        {
            XmlNode container = doc.SelectSingleNode("NorviTra/PrinterSettings");
            // When no NorviTra root exists there is no container, so the value is not added and the
            // file is saved without it.
            if (container == null)
                return;

            string itemXPath = BuildItemXPath(printerName);
            XmlNode itemNode = doc.SelectSingleNode(itemXPath);
            XmlElement itemElement;

            // SelectSingleNode returns the first match, so if names are duplicated, only the first
            // entry is rewritten.
            if (itemNode is XmlElement existingElement)
            {
                itemElement = existingElement;
            }
            else
            {
                itemElement = doc.CreateElement("PrinterSetting");
                itemElement.SetAttribute("name", printerName);
                container.AppendChild(itemElement);
            }

            // RemoveAll also clears attributes, including name, so the name is set again and the
            // entry is still found by BuildItemXPath.
            itemElement.RemoveAll();
            itemElement.SetAttribute("name", printerName);

            if (string.IsNullOrEmpty(base64Settings))
            {
                // An empty value leaves an element that has a name but no content, and Read treats
                // it as not found.
                itemElement.InnerText = string.Empty;
            }
            else
            {
                // The value is written as a single CDATA child, which ReadItemValue looks for
                // first.
                XmlCDataSection cdata = doc.CreateCDataSection(base64Settings);
                itemElement.AppendChild(cdata);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ReadItemValue(XmlDocument doc, string itemXPath)
        {
            XmlNode itemNode = doc.SelectSingleNode(itemXPath);
            if (itemNode == null)
                return string.Empty;

            // A CDATA first child is read directly, and anything else falls back to the element's
            // whole text. Both results are trimmed.
            XmlCDataSection cdata = itemNode.FirstChild as XmlCDataSection;
            if (cdata != null)
                return cdata.Value?.Trim() ?? string.Empty;

            return itemNode.InnerText?.Trim() ?? string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string BuildItemXPath(string printerName)
        {
            return "NorviTra/PrinterSettings/PrinterSetting[@name=" + EscapeXPathLiteral(printerName) + "]";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string EscapeXPathLiteral(string value)
        {
            // An empty name becomes the literal "", which matches only entries with an empty name
            // attribute.
            if (string.IsNullOrEmpty(value))
                return "\"\"";

            // Without an apostrophe the value can be single-quoted as is, even if it contains
            // double quotes.
            if (!value.Contains("'"))
                return "'" + value + "'";

            // XPath 1.0 literals have no escape syntax, so the value is split at apostrophes and
            // rebuilt with concat. For example, a'b becomes concat('a', "'", 'b'), and a trailing
            // apostrophe leaves an empty '' part.
            string[] parts = value.Split('\'');
            StringBuilder sb = new StringBuilder("concat(");
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                    sb.Append(", \"'\", ");

                sb.Append("'" + parts[i] + "'");
            }
            sb.Append(")");
            return sb.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ToLegacyElementKey(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
                return string.Empty;

            string result = printerName.Replace("Microsoft", string.Empty);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"[^a-zA-Z0-9]", "_");
            // The result is empty only when the name was exactly "Microsoft", and the caller then
            // skips the legacy lookup.
            return string.IsNullOrEmpty(result) ? string.Empty : result;
        }
    }
}
