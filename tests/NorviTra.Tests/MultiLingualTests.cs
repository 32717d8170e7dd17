using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using MultiLingual;
using Xunit;

namespace NorviTra.Tests
{
    public class MultiLingualTests
    {
        private static string LanguageFile => Path.Combine(TestSupport.BaseDir, "Lang", "Languge.xml");

        [Fact]
        public void InterfaceTextsLoadForEachLanguageInTheFile()
        {
            XElement root = XElement.Load(LanguageFile);
            foreach (XElement language in root.Elements())
            {
                PublicLanguage.GetXMLValue(language.Name.LocalName);
                Assert.Equal(language.Element("Cancel").Value, PublicLanguage._Cancel);
                Assert.Equal(language.Element("StartupLoad").Value, PublicLanguage._StartupLoad);
                // Every text field of the class is filled by the file.
                Assert.All(typeof(PublicLanguage).GetFields(), f => Assert.False(string.IsNullOrEmpty((string)f.GetValue(null)), f.Name));
            }
        }

        [Fact]
        public void UnknownLanguageIsLoggedAndTheTextsStay()
        {
            // English is loaded first so there is a known text to compare against.
            PublicLanguage.GetXMLValue("en-US");
            string before = PublicLanguage._Cancel;
            // The log's size before the call is recorded; a larger size afterwards shows that
            // something was logged.
            long logLength = File.Exists(TestSupport.TodayLog) ? new FileInfo(TestSupport.TodayLog).Length : 0;

            PublicLanguage.GetXMLValue("xx-XX");

            Assert.Equal(before, PublicLanguage._Cancel);
            // The error goes to the log on a pool thread.
            for (int i = 0; i < 50 && (!File.Exists(TestSupport.TodayLog) || new FileInfo(TestSupport.TodayLog).Length == logLength); i++)
                Thread.Sleep(100);
            Assert.True(new FileInfo(TestSupport.TodayLog).Length > logLength);
        }

        [Fact]
        public void SettingsFileKeepsTheLanguageAndFlags()
        {
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "Lang", "Default.dll")))
            {
                Default.WriteDefaultLanguage("zh-CN");
                // The flag is written false and then true, so both directions of the write are
                // checked.
                Default.WriteNodeValue("AddElement", false);

                Assert.Equal("zh-CN", Default.ReadDefaultLanguage());
                // Writing the language also updates the cached _DefaultLanguage, not only the
                // file.
                Assert.Equal("zh-CN", Default._DefaultLanguage);
                Assert.False(Default.AddElement);
                Assert.StartsWith("http://127.0.0.1:", Default.ServerUrl);

                Default.WriteNodeValue("AddElement", true);
                Assert.True(Default.AddElement);
            }
        }

        [Fact]
        public void LanguageListNamesEachLanguageWithItsCode()
        {
            ArrayList list = (ArrayList)Default.GetLanguageList("en-US");
            string[] codes = XElement.Load(LanguageFile).Elements().Select(e => "[" + e.Name.LocalName + "]").ToArray();

            Assert.Equal(codes.Length, list.Count);
            // Each entry is a language name followed by its code in brackets, so an entry must be
            // longer than the code alone.
            Assert.All(codes, code => Assert.Contains(list.Cast<string>(), entry => entry.EndsWith(code) && entry.Length > code.Length));
        }

        [Fact]
        public void LoadSwitchesTheCultureOnlyToALanguageOfTheFile()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Assert.True(Localization.Load("zh-CN"));
                Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
                // An unknown code returns false and leaves the culture that was set before.
                Assert.False(Localization.Load("xx-XX"));
                Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                // CurrentUICulture belongs to the thread, and the test runner reuses threads, so
                // the culture is put back.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
