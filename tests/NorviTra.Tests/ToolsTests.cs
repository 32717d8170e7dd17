using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Tools;
using Xunit;

namespace NorviTra.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void LabelXmlKeepsFontRectangleAndDataSources()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement item = doc.CreateElement("Item");
            doc.AppendChild(item);
            Font font = new Font(FontFamily.GenericSansSerif, 12.5f, FontStyle.Bold | FontStyle.Italic);
            var sources = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { { "Type", "2" }, { "FirstValue", "A001" }, { "AddedValue", "1" }, { "Quantity", "3" } },
                new Dictionary<string, string> { { "Type", "3" }, { "FirstValue", "x" }, { "ID", "7" } },
            };

            XmlDocumentHelper.AddFont2Xml(item, "Font", font);
            XmlDocumentHelper.AddRectangle2Xml(item, "Rect", new Rectangle(10, 20, 300, 40));
            XmlDocumentHelper.AddDataSourceList2Xml(item, "DataSource", sources);
            // Reparse the serialized text so the reads below run on a fresh document, which proves
            // the values survive a round trip through XML text.
            XmlDocument read = new XmlDocument();
            read.LoadXml(doc.OuterXml);
            XmlNode node = read.DocumentElement;

            Font back = XmlDocumentHelper.ReadFont2Xml(node, "Font");
            Assert.Equal(font.FontFamily.Name, back.FontFamily.Name);
            Assert.Equal(12.5f, back.Size);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, back.Style);
            Assert.Equal(new Rectangle(10, 20, 300, 40), XmlDocumentHelper.ReadRectangle2Xml(node, "Rect"));
            Assert.Equal(sources, XmlDocumentHelper.ReadDataSourceList2Xml(node, "DataSource"));
        }

        [Fact]
        public void SimpleLogAppendsToTheDailyFile()
        {
            // A fresh GUID keeps the match unique among earlier lines appended to the same daily
            // file.
            string marker = Guid.NewGuid().ToString();
            SimpleLog.Log(marker, "ToolsTest");
            Assert.Contains("ToolsTest -->" + marker, File.ReadAllText(TestSupport.TodayLog));
        }

        [Fact]
        public void MeasuringHelperConvertsBetweenDotsAndUnits()
        {
            // 600 dots at 300 dpi is 2 inches, which is 50.8 mm.
            Assert.Equal(50.8f, MeasuringHelper.DotToUnit(600, MeasureUnit.Mm, 300), 3);
            Assert.Equal(1.5f, MeasuringHelper.DotToUnit(450, MeasureUnit.Inch, 300), 3);
            Assert.Equal(118.11, MeasuringHelper.UnitToDot(10, MeasureUnit.Mm, 300, 1), 2);
            // The last argument multiplies the result here: 1 inch at 300 dpi is 300 dots, times 2
            // gives 600.
            Assert.Equal(600.0, MeasuringHelper.UnitToDot(1, MeasureUnit.Inch, 300, 2), 3);
            // Dot input is only multiplied: 20 × 2 = 40.
            Assert.Equal(40.0, MeasuringHelper.UnitToDot(20, MeasureUnit.Dot, 300, 2), 3);
        }
    }
}
