using System;
using System.Drawing;
using System.Xml;
using PrinterManager.Model;

namespace DrawToolLib
{
    /// <summary>
    /// 画布
    /// The label page: its size in page units, where DrawArea draws it (StartX, StartY), its shape
    /// and its page settings. Saved as the PictureArea element of the label file.
    /// </summary>
    public class PictureArea
    {
        private const string entryPictureArea = "PictureArea";
        private const string entryAreaSize = "AreaSize";
        private const string entryPageShape = "PageShape";
        private const string entryRotion = "Rotion";

        public PictureArea(Size size)
        {
            AreaSize = size;
            PageSetting = new LabelPage();
        }

        public Size AreaSize { get; set; }

        public int Width
        {
            get { return AreaSize.Width; }
        }

        public int Height
        {
            get { return AreaSize.Height; }
        }

        /// <summary>Where the page's top-left corner is drawn on the canvas.</summary>
        public int StartX { get; set; }

        public int StartY { get; set; }

        /// <summary>The page in page units (DrawArea's transform places it).</summary>
        public Rectangle RelativeRectange
        {
            get { return new Rectangle(0, 0, Width, Height); }
        }

        public LabelShape PageShape { get; set; }

        public LabelPage PageSetting { get; set; }

        /// <summary>Print direction of the label for TSPL (DIRECTION).</summary>
        public int rotion { get; set; }

        public void SaveToXML(XmlElement root)
        {
            XmlElement node = root.OwnerDocument.CreateElement(entryPictureArea);
            XmlDocumentHelper.AddSize2Xml(node, entryAreaSize, AreaSize);
            XmlDocumentHelper.AddXmlElement(node, entryPageShape, PageShape);
            XmlDocumentHelper.AddXmlElement(node, entryRotion, rotion);
            PageSetting.SaveToXML(node);
            root.AppendChild(node);
        }

        public void LoadFromXml(XmlElement root)
        {
            XmlNode node = root.SelectSingleNode(entryPictureArea);
            if (node == null)
                return;
            AreaSize = XmlDocumentHelper.ReadSize4Xml(node, entryAreaSize);
            PageShape = (LabelShape)Enum.Parse(typeof(LabelShape), XmlDocumentHelper.ReadXmlElement(node, entryPageShape));
            rotion = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryRotion));
            PageSetting = new LabelPage();
            PageSetting.LoadFromXML(node);
        }
    }
}
