using System;
using System.IO;
using System.Xml;

namespace SignInHelper
{
    /// <summary>
    /// The language of the sign-in windows, and the small settings files of the sign-in (Language.ini,
    /// Login_information.ini, Main\AccountPassword.ini, language\&lt;lang&gt;\&lt;lang&gt;.xml). Each such
    /// file is XML: a root element named after the file and one child element a key.
    /// </summary>
    public static class LanguageAdmin
    {
        private static string language = LanguageMappingTable(MultiLingual.Default._DefaultLanguage);

        /// <summary>
        /// The culture name of the sign-in windows. The language names that LogIn.Signin passes
        /// ("Simple Chinese", "English") are kept as their culture names.
        /// </summary>
        public static string _DefaultLanguage
        {
            get { return language; }
            set { language = LanguageMappingTable(value); }
        }

        /// <summary>The culture name for a language name or culture name; English when unknown.</summary>
        public static string LanguageMappingTable(string name)
        {
            switch ((name ?? "").Replace(" ", "").ToLower())
            {
                case "simplechinese":
                case "zh-cn":
                    return "zh-CN";
                case "traditionalchinese":
                case "zh-tw":
                    return "zh-TW";
                default:
                    return "en-US";
            }
        }

        /// <summary>
        /// The text of the key's element, or of its attribute when attribute is named; "" when the
        /// file or the key is missing.
        /// </summary>
        public static string Read(string file, string key, string attribute)
        {
            try
            {
                XmlElement element = Find(Load(file), key, false);
                if (element == null)
                {
                    return "";
                }
                return string.IsNullOrEmpty(attribute) ? element.InnerText : element.GetAttribute(attribute);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Sets the key's element text (or its attribute when attribute is named), creating the
        /// file, its folder and the element where they are missing.
        /// </summary>
        public static void updateinfo(string file, string key, string attribute, string value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            XmlElement element = Find(File.Exists(file) ? Load(file) : NewDocument(file), key, true);
            if (string.IsNullOrEmpty(attribute))
            {
                element.InnerText = value;
            }
            else
            {
                element.SetAttribute(attribute, value);
            }
            element.OwnerDocument.Save(file);
        }

        private static XmlDocument Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            return doc;
        }

        private static XmlDocument NewDocument(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement(XmlConvert.EncodeLocalName(Path.GetFileNameWithoutExtension(file))));
            return doc;
        }

        private static XmlElement Find(XmlDocument doc, string key, bool create)
        {
            XmlElement element = doc.DocumentElement[key];
            if (element == null && create)
            {
                element = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(key));
            }
            return element;
        }
    }
}
