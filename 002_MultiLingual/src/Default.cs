using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace MultiLingual
{
    /// <summary>
    /// The program's settings. They live in the XML file Lang\Default.dll that ships beside the
    /// program (root element Default, one child element a setting), except the date of the last
    /// daily event, which MainForm writes to Config.ini at Date/RecentDate. Every read goes to the
    /// file, so a value written by one part is seen by all the others.
    /// </summary>
    public static class Default
    {
        private static string SettingsFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", "Default.dll"); }
        }

        private static string Read(string name)
        {
            return XmlHelper<object>.Read(SettingsFile, "Default/" + name, "");
        }

        private static bool ReadBool(string name)
        {
            bool value;
            return bool.TryParse(Read(name), out value) && value;
        }

        public static string ReadDefaultLanguage()
        {
            return Read("DefaultLanguage");
        }

        public static void WriteDefaultLanguage(string language)
        {
            XmlHelper<object>.Update(SettingsFile, "Default", "DefaultLanguage", language);
        }

        public static void WriteNodeValue(string node, bool value)
        {
            XmlHelper<object>.Update(SettingsFile, "Default", node, value.ToString());
        }

        /// <summary>
        /// Lists the languages that Lang\Languge.xml holds as "Name[code]", in the file's order.
        /// </summary>
        public static object GetLanguageList(string current)
        {
            ArrayList list = new ArrayList();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", "Languge.xml"));
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node is XmlElement element)
                {
                    list.Add(element.GetAttribute("Name") + "[" + element.Name + "]");
                }
            }
            return list;
        }

        public static string _DefaultLanguage
        {
            get { return ReadDefaultLanguage(); }
        }

        public static string ServerUrl { get { return Read("ServerUrl"); } }

        /// <summary>
        /// The sign-in service. Once a request over https has failed, IShttp is set and the same
        /// address is used over plain http.
        /// </summary>
        public static string RegisterURL
        {
            get { return IShttp ? Read("RegisterURL").Replace("https://", "http://") : Read("RegisterURL"); }
        }

        public static string WebURL { get { return Read("WebURL"); } }
        public static string FirstTime { get { return Read("FirstTime"); } }
        public static string Synchronous { get { return Read("Synchronous"); } }
        public static string ToolWebsite { get { return Read("ToolWebsite"); } }
        public static string QQLoginCode { get { return Read("QQLoginCode"); } }
        public static string WeChatLoginCode { get { return Read("WeChatLoginCode"); } }
        public static string CustomerCode { get { return Read("CustomerCode"); } }
        public static string VersionNumber { get { return Read("VersionNumber"); } }
        public static string Suffix { get { return Read("Suffix"); } }
        public static string OldSuffix { get { return Read("OldSuffix"); } }
        public static string MeasurementId { get { return Read("MeasurementId"); } }
        public static string ApiSecret { get { return Read("ApiSecret"); } }
        public static string LoginCodeVerifyType { get { return Read("LoginCodeVerifyType"); } }

        /// <summary>
        /// The date ("yyyy/MM/dd") of the last daily event, from Config.ini.
        /// </summary>
        public static string RecentDate
        {
            get { return XmlHelper<object>.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.ini"), "Date/RecentDate", ""); }
        }

        public static bool AddElement { get { return ReadBool("AddElement"); } }
        public static bool Create { get { return ReadBool("Create"); } }
        public static bool Guide { get { return ReadBool("Guide"); } }
        public static bool showMenbro { get { return ReadBool("showMenbro"); } }

        public static int Logo
        {
            get { int logo; return int.TryParse(Read("Logo"), out logo) ? logo : 0; }
        }

        public static Versionenumeration Version
        {
            get { Versionenumeration version; return Enum.TryParse(Read("Version"), out version) ? version : Versionenumeration.OfficialVersionzh; }
        }

        /// <summary>The zoom of the canvas for this run; not kept in the file.</summary>
        public static float Scale = 1.0f;

        /// <summary>Set for this run once a request over https has failed.</summary>
        public static bool IShttp = false;
    }
}
