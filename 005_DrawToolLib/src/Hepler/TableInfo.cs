/*
 * Holds the text settings of one table cell: its bounds, font, color, text, placement style, data
 * source entries, row and character spacing, mirror and inverse flags, and data type and format
 * strings. Clone builds a new instance from the current properties. The three placement methods
 * measure Text in Font on a caller's Graphics and position it inside a given rectangle according
 * to TxtLocStyle. SaveToXML and LoadFromXML write and read the same thirteen named values through
 * XmlDocumentHelper, so a property added to one must be added to the other for saved files to load
 * back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace DrawToolLib.Hepler
{
    /// <summary>
    /// 查询信息
    /// </summary>
    [Serializable]
    public class TableInfo
    {
        /// <summary>
        /// 范围
        /// </summary>
        private const string entryRec = "RectangleF";
        /// <summary>
        /// 字体
        /// </summary>
        private Font font = new Font("Arial", 12);
        /// <summary>
        /// 颜色
        /// </summary>
        private Color txtColor = Color.Black;
        /// <summary>
        /// 字体
        /// </summary>
        private const string entryFont = "Font";
        /// <summary>
        /// 颜色
        /// </summary>
        private const string entryTxtColor = "TxtColor";
        /// <summary>
        /// 文本内容
        /// </summary>
        private const string entryText = "Text";
        /// <summary>
        /// 文本位置
        /// </summary>
        private const string entryTxtLocStyle = "TextAlign";
        /// <summary>
        /// 数据源
        /// </summary>
        private const string entryDataSourceList = "DataSourceList";
        /// <summary>
        /// 行间距
        /// </summary>
        private const string entryRowSpacing = "RowSpacing";
        /// <summary>
        /// 字符间距
        /// </summary>
        private const string entryWordSpacing = "WordSpacing";
        /// <summary>
        /// 镜像
        /// </summary>
        private const string entryMirrorImage = "MirrorImage";
        /// <summary>
        /// 黑字反白
        /// </summary>
        private const string entryAntiBlack = "AntiBlack";
        /// <summary>
        /// 文本
        /// </summary>
        private string text = string.Empty;
        /// <summary>
        /// 样式
        /// </summary>
        private enumTableTxtLocation txtLocStyle = enumTableTxtLocation.LeftMiddle;
        /// <summary>
        /// 数据源列表
        /// </summary>
        private List<Dictionary<string, string>> dataSourceList = new List<Dictionary<string, string>>();
        /// <summary>
        /// 行间距
        /// </summary>
        private int rowSpacing = 0;
        /// <summary>
        /// 字符间距
        /// </summary>
        private int wordSpacing = 0;
        /// <summary>
        /// 镜像
        /// </summary>
        private bool mirrorImage = false;
        /// <summary>
        /// 黑字反白
        /// </summary>
        private bool antiBlack = false;

        /// <summary>
        /// 范围
        /// </summary>
        private RectangleF rec;

        /// <summary>
        /// 范围
        /// </summary>
        public RectangleF Rec
        {
            get { return rec; }
            set { rec = value; }
        }

        /// <summary>
        /// 文字字体
        /// </summary>
        public Font Font
        {
            get { return font; }
            // The setter keeps the Font object the caller passes, not a copy, and Clone passes
            // that same object on, so an original and its clone share one Font.
            set { font = value; }
        }

        /// <summary>
        /// 文字颜色
        /// </summary>
        public Color TxtColor
        {
            get { return txtColor; }
            set { txtColor = value; }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 文字放置方式
        /// </summary>
        public enumTableTxtLocation TxtLocStyle
        {
            get { return txtLocStyle; }
            set { txtLocStyle = value; }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public List<Dictionary<string, string>> DataSourceList
        {
            get { return dataSourceList; }
            // The setter keeps the caller's list itself and the getter hands it out, so entries
            // added or removed through either reference change this object's data sources.
            set { dataSourceList = value; }
        }

        /// <summary>
        /// 行间距
        /// </summary>
        public int RowSpacing
        {
            get { return rowSpacing; }
            set { rowSpacing = value; }
        }

        /// <summary>
        /// 字符间距
        /// </summary>
        public int WordSpacing
        {
            get { return wordSpacing; }
            set { wordSpacing = value; }
        }

        /// <summary>
        /// 镜像
        /// </summary>
        public bool MirrorImage
        {
            get { return mirrorImage; }
            set { mirrorImage = value; }
        }

        /// <summary>
        /// 黑字反白
        /// </summary>
        public bool AntiBlack
        {
            get { return antiBlack; }
            set { antiBlack = value; }
        }

        /// <summary>
        /// 字段类型
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// 数据格式(主要用于存储时间日期格式)
        /// </summary>
        public string DataFormat { get; set; }

        /// <summary>
        /// 数字格式(用于存储数字类型0.00)
        /// </summary>
        public string NumberFormat { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public TableInfo()
        {

        }

        /// <summary>
        /// 复制查询信息
        /// </summary>
        /// <returns>查询信息</returns>
        public TableInfo Clone()
        {
            var searchInfo = new TableInfo();
            // Font is a class and is shared with the clone, while TxtColor and Rec are structs and
            // are copied by value.
            searchInfo.Font = Font;
            searchInfo.TxtColor = TxtColor;
            searchInfo.Text = Text;
            searchInfo.TxtLocStyle = TxtLocStyle;
            searchInfo.Rec = Rec;
            // Because the list is new, adding or removing entries on the clone leaves this list
            // alone. The loop adds the same dictionary objects, though, so changing a key in an
            // entry of either list is seen by both.
            searchInfo.DataSourceList = new List<Dictionary<string, string>>();
            for (int i = 0; i < DataSourceList.Count; i++)
            {
                searchInfo.DataSourceList.Add(DataSourceList[i]);
            }
            searchInfo.RowSpacing = RowSpacing;
            searchInfo.WordSpacing = WordSpacing;
            searchInfo.MirrorImage = MirrorImage;
            searchInfo.AntiBlack = AntiBlack;
            // DataType, DataFormat and NumberFormat are strings, which are immutable, so sharing
            // them needs no copy.
            searchInfo.DataType = DataType;
            searchInfo.DataFormat = DataFormat;
            searchInfo.NumberFormat = NumberFormat;
            
            return searchInfo;
            
        }

        /// <summary>
        /// 根据给定的矩形范围和文字放置方式计算一个矩形范围中文字应该放置的左上角坐标
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rec">矩形范围</param>
        /// <returns>文字左上角坐标</returns>
        public Point GetTxtLocation(Graphics g, RectangleF rec)
        {
            // Rectangle.Round rounds X, Y, Width and Height each to the nearest integer, so all
            // placement below is in whole pixels.
            Rectangle recTmp = Rectangle.Round(rec);

            // The top-left corner is the starting position. The three top styles, the three bottom
            // styles and any value outside the enum leave it there, so only the three middle
            // styles move the text.
            Point location = recTmp.Location;

            // The text is measured without a width limit, so it counts as one line unless it holds
            // line breaks; ToSize truncates the fractional width and height.
            Size sizeTxt = g.MeasureString(Text, Font).ToSize();

            switch (txtLocStyle)
            {
                case enumTableTxtLocation.LeftTop:
                    break;
                case enumTableTxtLocation.Top:
                    break;
                case enumTableTxtLocation.RightTop:
                    break;
                case enumTableTxtLocation.LeftMiddle:
                    // The text sits one pixel in from the left edge and is centered vertically
                    // with integer division: with Y 20, Height 30 and text height 15, Y becomes 20
                    // + 15 / 2 = 27. Text taller than the cell gives a negative difference and
                    // starts above the cell.
                    location = new Point(recTmp.X + 1,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.Middle:
                    // The text is centered both ways: with X 0, Width 100 and text width 41, X
                    // becomes 59 / 2 = 29.
                    location = new Point(recTmp.X + (recTmp.Width - sizeTxt.Width) / 2,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.RightMiddle:
                    // The text's right end sits one pixel inside the right edge: with X 0, Width
                    // 100 and text width 40, X becomes 59. Text wider than the cell starts to the
                    // left of it.
                    location = new Point(recTmp.X + recTmp.Width - sizeTxt.Width - 1,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.LeftBottom:
                    break;
                case enumTableTxtLocation.Bottom:
                    break;
                case enumTableTxtLocation.RightBottom:
                    break;
                default: break;
            }

            return location;
        }

        /// <summary>
        /// 根据给定的矩形范围和文字放置方式计算一个矩形范围中文字应该放置的左上角坐标
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rec">矩形范围</param>
        /// <returns>文字左上角坐标</returns>
        public RectangleF GetTxtRectangleF(Graphics g, RectangleF rec)
        {
            // The text is placed the same way as in GetTxtLocation, but it is measured wrapped to
            // the rectangle's width and the method returns a rectangle rather than a point.
            Rectangle recTmp = Rectangle.Round(rec);

            Point location = recTmp.Location;

            // Passing (int)rec.Width wraps the text at that width, so the measured height counts
            // every wrapped line and multi-line text is centered as a block. The width is
            // truncated here, while recTmp's width is rounded.
            Size sizeTxt = g.MeasureString(Text, Font, (int)rec.Width).ToSize();

            switch (txtLocStyle)
            {
                case enumTableTxtLocation.LeftTop:
                    break;
                case enumTableTxtLocation.Top:
                    break;
                case enumTableTxtLocation.RightTop:
                    break;
                case enumTableTxtLocation.LeftMiddle:
                    location = new Point(recTmp.X + 1,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.Middle:
                    location = new Point(recTmp.X + (recTmp.Width - sizeTxt.Width) / 2,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.RightMiddle:
                    location = new Point(recTmp.X + recTmp.Width - sizeTxt.Width - 1,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.LeftBottom:
                    break;
                case enumTableTxtLocation.Bottom:
                    break;
                case enumTableTxtLocation.RightBottom:
                    break;
                default: break;
            }

            // The returned size is the rounded cell's size, not the text's, so only the corner
            // moves: with Middle, a cell 100 wide holding text 40 wide gives a rectangle at X + 30
            // that is still 100 wide.
            return new RectangleF(location.X, location.Y, recTmp.Width, recTmp.Height);
        }

        /// <summary>
        /// 根据给定的矩形范围和文字放置方式计算一个矩形范围中文字应该放置的左上角坐标
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rec">矩形范围</param>
        /// <returns>文字左上角坐标</returns>
        public RectangleF GetTxtRectangleF1(Graphics g, RectangleF rec)
        {
            // The body is the same as GetTxtRectangleF, so both methods return the same rectangle
            // for the same Graphics, rectangle and settings.
            Rectangle recTmp = Rectangle.Round(rec);

            Point location = recTmp.Location;

            Size sizeTxt = g.MeasureString(Text, Font, (int)rec.Width).ToSize();

            switch (txtLocStyle)
            {
                case enumTableTxtLocation.LeftTop:
                    break;
                case enumTableTxtLocation.Top:
                    break;
                case enumTableTxtLocation.RightTop:
                    break;
                case enumTableTxtLocation.LeftMiddle:
                    location = new Point(recTmp.X + 1,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.Middle:
                    location = new Point(recTmp.X + (recTmp.Width - sizeTxt.Width) / 2,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.RightMiddle:
                    location = new Point(recTmp.X + recTmp.Width - sizeTxt.Width - 1,
                        recTmp.Y + (recTmp.Height - sizeTxt.Height) / 2);
                    break;
                case enumTableTxtLocation.LeftBottom:
                    break;
                case enumTableTxtLocation.Bottom:
                    break;
                case enumTableTxtLocation.RightBottom:
                    break;
                default: break;
            }

            return new RectangleF(location.X, location.Y, recTmp.Width, recTmp.Height);
        }

        /// <summary>
        /// 将设置保存到xml
        /// </summary>
        /// <param name="node">节点元素</param>
        public void SaveToXML(XmlElement node)
        {
            // Rec and Font go through their own helpers. The other values are written one each,
            // under the names in the entry constants or the literal names below.
            XmlDocumentHelper.AddSize5Xml(node, entryRec, Rec);
            XmlDocumentHelper.AddFont2Xml(node, entryFont, Font);
            // The color is stored as one ARGB integer, which LoadFromXML turns back with
            // Color.FromArgb, so alpha is kept as well.
            XmlDocumentHelper.AddXmlElement(node, entryTxtColor, TxtColor.ToArgb());
            XmlDocumentHelper.AddXmlElement(node, entryText, Text);
            // The placement is stored as the enum's integer value, so renumbering or reordering
            // enumTableTxtLocation would change the meaning of saved files.
            XmlDocumentHelper.AddXmlElement(node, entryTxtLocStyle, (int)TxtLocStyle);
            XmlDocumentHelper.AddDataSourceList2Xml(node, entryDataSourceList, DataSourceList);
            XmlDocumentHelper.AddXmlElement(node, entryRowSpacing, RowSpacing);
            XmlDocumentHelper.AddXmlElement(node, entryWordSpacing, WordSpacing);
            XmlDocumentHelper.AddXmlElement(node, entryMirrorImage, MirrorImage);
            XmlDocumentHelper.AddXmlElement(node, entryAntiBlack, AntiBlack);
            // These three names are string literals rather than constants; LoadFromXML reads the
            // same literals, and the two sets must stay identical.
            XmlDocumentHelper.AddXmlElement(node, "DataType", this.DataType);
            XmlDocumentHelper.AddXmlElement(node, "DataFormat", DataFormat);

            XmlDocumentHelper.AddXmlElement(node, "NumberFormat", NumberFormat);
        }

        /// <summary>
        /// 从xml文档读取
        /// </summary>
        /// <param name="node">节点元素</param>
        public void LoadFromXML(XmlNode node)
        {
            // Values are read in the order they are written and assigned one at a time. If a parse
            // below throws, the properties before it already hold loaded values and the rest keep
            // their old ones.
            Rec = XmlDocumentHelper.ReadSize5Xml(node, entryRec);
            Font = XmlDocumentHelper.ReadFont2Xml(node, entryFont);
            // int.Parse throws FormatException when the stored text is not an integer.
            TxtColor = Color.FromArgb(int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryTxtColor)));
            Text = XmlDocumentHelper.ReadXmlElement(node, entryText);
            // The cast does not check the value. An integer outside the enum is kept, and the
            // placement methods then fall to their default case and use the cell's top-left
            // corner.
            TxtLocStyle = (enumTableTxtLocation)int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryTxtLocStyle));
            DataSourceList = XmlDocumentHelper.ReadDataSourceList2Xml(node, entryDataSourceList);
            RowSpacing = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryRowSpacing));
            WordSpacing = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryWordSpacing));
            // Convert.ToBoolean accepts "True" or "False" in any case, returns false for a null
            // string and throws FormatException for any other text.
            MirrorImage = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryMirrorImage));
            AntiBlack = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryAntiBlack));
            this.DataType = XmlDocumentHelper.ReadXmlElement(node, "DataType");
            DataFormat = XmlDocumentHelper.ReadXmlElement(node, "DataFormat");

            NumberFormat = XmlDocumentHelper.ReadXmlElement(node, "NumberFormat");
        }


    }
}
