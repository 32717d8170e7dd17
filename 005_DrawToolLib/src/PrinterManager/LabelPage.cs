using System;
using System.Drawing;
using System.Xml;

namespace PrinterManager.Model
{
    /// <summary>
    /// 标签页面设置
    /// The label stock: one label's size, how many across and down the sheet with what spacing
    /// and margins, in Unit ("mm" or "inch"); Note converts between units; the canvas image.
    /// </summary>
    public class LabelPage
    {
        private const string entryPageSetting = "PageSetting";

        public LabelPage() : this("mm") { }

        public LabelPage(string unit)
        {
            Unit = unit;
            Note = 1;
            Rows = 1;
            Columns = 1;
            bool inch = unit.Equals("inch", StringComparison.OrdinalIgnoreCase);
            LabelWidth = inch ? 2.09m : 53;
            LabelHeight = inch ? 1.18m : 30;
            Canvas = "";
        }

        public int Rows { get; set; }
        public int Columns { get; set; }
        public decimal RowSpacing { get; set; }
        public decimal ColumnSpacing { get; set; }
        public decimal LeftMargin { get; set; }
        public decimal RightMargin { get; set; }
        public decimal UpperMargin { get; set; }
        public decimal LowerMargin { get; set; }
        public decimal LabelWidth { get; set; }
        public decimal LabelHeight { get; set; }
        public decimal Note { get; set; }
        public string Unit { get; set; }

        /// <summary>The picture drawn as the page's background, if any.</summary>
        public Image CanvasImage { get; set; }

        /// <summary>Where the background picture came from (a file or cloud name).</summary>
        public string Canvas { get; set; }

        /// <summary>The number of the cloud background picture chosen.</summary>
        public int URLNumber { get; set; }

        public LabelPage Clone()
        {
            LabelPage page = (LabelPage)MemberwiseClone();
            page.CanvasImage = CanvasImage == null ? null : (Image)CanvasImage.Clone();
            return page;
        }

        public void SaveToXML(XmlNode parent)
        {
            XmlElement node = parent.OwnerDocument.CreateElement(entryPageSetting);
            XmlDocumentHelper.AddXmlElement(node, "Rows", Rows);
            XmlDocumentHelper.AddXmlElement(node, "Columns", Columns);
            XmlDocumentHelper.AddXmlElement(node, "RowSpacing", RowSpacing.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "ColumnSpacing", ColumnSpacing.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "LeftMargin", LeftMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "RightMargin", RightMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "UpperMargin", UpperMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "LowerMargin", LowerMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "LabelWidth", LabelWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "LabelHeight", LabelHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "Note", Note.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlDocumentHelper.AddXmlElement(node, "Unit", Unit);
            XmlDocumentHelper.AddXmlElement(node, "Canvas", Canvas);
            XmlDocumentHelper.AddXmlElement(node, "URLNumber", URLNumber);
            if (CanvasImage != null)
                XmlDocumentHelper.AddImage2Xml(node, "CanvasImage", CanvasImage);
            parent.AppendChild(node);
        }

        public void LoadFromXML(XmlNode parent)
        {
            XmlNode node = parent.SelectSingleNode(entryPageSetting);
            Rows = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "Rows"));
            Columns = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "Columns"));
            RowSpacing = ReadDecimal(node, "RowSpacing");
            ColumnSpacing = ReadDecimal(node, "ColumnSpacing");
            LeftMargin = ReadDecimal(node, "LeftMargin");
            RightMargin = ReadDecimal(node, "RightMargin");
            UpperMargin = ReadDecimal(node, "UpperMargin");
            LowerMargin = ReadDecimal(node, "LowerMargin");
            LabelWidth = ReadDecimal(node, "LabelWidth");
            LabelHeight = ReadDecimal(node, "LabelHeight");
            Note = ReadDecimal(node, "Note");
            Unit = XmlDocumentHelper.ReadXmlElement(node, "Unit");
            Canvas = XmlDocumentHelper.ReadXmlElement(node, "Canvas");
            URLNumber = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "URLNumber"));
            CanvasImage = node.SelectSingleNode("CanvasImage") == null ? null : XmlDocumentHelper.ReadImage2Xml(node, "CanvasImage");
        }

        private static decimal ReadDecimal(XmlNode node, string name)
        {
            return decimal.Parse(XmlDocumentHelper.ReadXmlElement(node, name), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The outline of the label stock.</summary>
    public enum LabelShape
    {
        Normal,
        Ellipse,
        RoundRect
    }
}
