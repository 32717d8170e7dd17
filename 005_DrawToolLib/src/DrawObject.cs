using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;

namespace DrawToolLib
{
    /// <summary>
    /// 图元基类
    /// Base of every object on the label: selection, handles and tracker, hit testing, moving,
    /// pen and brush, data source and the stream and XML forms.
    /// </summary>
    public abstract class DrawObject : GraphicsMar
    {
        #region 常量
        public const string entryKey = "Key";
        public const string entryAngleRound = "AngleRound";
        public const string entryDataSourceList = "DataSourceList";
        public const string entryDataSourceType = "DataSourceType";
        public const string entryFirstValue = "FirstValue";
        public const string entryColumnName = "ColumnName";
        public const string entryQuerySql = "QuerySql";
        public const string entryConnectionStr = "ConnectionStr";
        public const string entryTableName = "TableName";
        public const string entryInitialValue = "InitialValue";
        public const string entryAddedValue = "AddedValue";
        public const string entryEndValue = "EndValue";
        public const string entryIntervalValue = "IntervalValue";
        public const string entryImage = "Image";
        public const string entryQRCodeType = "BarcodeType";
        public const string entryData = "Data";
        public const string entryForeColor = "ForeColor";
        public const string entryTextSpacing = "TextSpacing";
        public const string entryBarCodeHight = "BarCodeHight";

        private const string entryID = "ID";
        private const string entryColor = "Color";
        private const string entryPenWidth = "PenWidth";
        private const string entryDashStyle = "DashStyle";
        private const string entryFilled = "Filled";
        #endregion

        // IDs count up from 1; a loaded object keeps its own ID and later ones follow it.
        private static int lastID;

        private bool selected;
        private bool firstSelected;
        private Color color = Color.Black;
        private int penWidth = 1;
        private Pen drawPen;
        private Brush drawBrush = Brushes.Black;

        protected DrawObject()
        {
            ID = ++lastID;
        }

        #region 属性
        /// <summary>Unique within the label: the explorer's node tag and the target of a link entry ("ID").</summary>
        public int ID { get; set; }

        /// <summary>The name shown in the label explorer and given to downloaded printer images.</summary>
        public string Name
        {
            get { return KeyName + ID; }
        }

        /// <summary>Which kind of object this is; the property window picks its page by it.</summary>
        public string KeyName { get; set; }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                if (!value)
                    firstSelected = false;
            }
        }

        /// <summary>The object the align and size commands take as their reference.</summary>
        public bool FirstSelected
        {
            get { return firstSelected; }
        }

        public void SetFirstSelected(bool value)
        {
            Selected = value;
            firstSelected = value;
        }

        /// <summary>Align to the outermost edge of the selection instead of the first object's edge.</summary>
        public bool FirstSelectedType { get; set; }

        /// <summary>A locked object is not moved or resized with the mouse.</summary>
        public bool Lock { get; set; }

        public string TipText { get; set; }

        public Point Center { get; set; }

        public string Key { get; set; }

        public bool ISParticipating { get; set; }

        public Color Color
        {
            get { return color; }
            set { color = value; DrawPen.Color = value; }
        }

        public int PenWidth
        {
            get { return penWidth; }
            set { penWidth = value; DrawPen.Width = value; }
        }

        /// <summary>One pen kept for the object's life: callers set its width and dash, then draw with it.</summary>
        public Pen DrawPen
        {
            get
            {
                if (drawPen == null)
                    drawPen = new Pen(color, penWidth);
                return drawPen;
            }
        }

        public Brush DrawBrush
        {
            get { return drawBrush; }
            set { drawBrush = value; }
        }

        /// <summary>0 solid, 1 dash, 2 dash-dot.</summary>
        public int DashStyle { get; set; }

        public bool Filled { get; set; }

        public ComDataSource DataSource { get; set; } = new ComDataSource();

        /// <summary>The object's data: fixed ("0"), column ("1"), serial ("2") and link ("3") entries.</summary>
        public List<Dictionary<string, string>> DataSourceList { get; set; } = new List<Dictionary<string, string>>();

        /// <summary>DataSourceList with links replaced by the linked entries, built before a preview.</summary>
        public List<Dictionary<string, string>> DataSourceList1 { get; set; } = new List<Dictionary<string, string>>();

        public string InitialValue { get; set; }
        public string AddedValue { get; set; }
        public string EndValue { get; set; }
        public string IntervalValue { get; set; }

        public virtual bool HasDataSource()
        {
            return false;
        }

        public virtual List<string> GetDataList()
        {
            return new List<string>();
        }

        public virtual string GetDataTag()
        {
            return "";
        }
        #endregion

        #region 虚方法
        public abstract DrawObject Clone();

        /// <summary>Draws the object; point 0 draws it at its own position.</summary>
        public virtual void Draw(Graphics g, int point)
        {
        }

        /// <summary>Draws the object moved by point (the label image drawn for the watermark).</summary>
        public virtual void NorviTraDraw(Graphics g, Point point)
        {
            Matrix m = g.Transform;
            g.TranslateTransform(point.X, point.Y);
            Draw(g, 0);
            g.Transform = m;
        }

        /// <summary>Draws the object for printing.</summary>
        public virtual void DrawPrint(Graphics g, int point)
        {
            Draw(g, point);
        }

        /// <summary>The object as ZPL commands at the given printer resolution.</summary>
        public virtual string Translate2ZPL(int dpi)
        {
            return "";
        }

        /// <summary>The object drawn into a bitmap of its bounding box, as one ZPL image.</summary>
        protected string ImageToZPL(int dpi)
        {
            Rectangle r = GetBoundingBox();
            r.Inflate(PenWidth, PenWidth);
            using (Bitmap bitmap = new Bitmap(Math.Max(1, r.Width), Math.Max(1, r.Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(-r.X, -r.Y);
                    Draw(g, 0);
                }
                return PrinterManager.ZPL.ZPLPrinterHelper.ZPL_DrawImage(r.X, r.Y, 1, 1, bitmap, Name, bitmap.Width, bitmap.Height, dpi);
            }
        }

        /// <summary>Re-creates what the object draws after one of its properties changed.</summary>
        public virtual void ApplyProperties()
        {
        }

        /// <summary>Re-creates the object's picture from its data; a changed link calls it.</summary>
        public void RefreshImage()
        {
            ApplyProperties();
        }

        public virtual int HandleCount
        {
            get { return 0; }
        }

        public virtual Point GetHandle(int handleNumber)
        {
            return new Point(0, 0);
        }

        /// <summary>The small square around a handle that hit tests use and trackers fill.</summary>
        public virtual Rectangle GetHandleRectangle(int handleNumber)
        {
            Point point = GetHandle(handleNumber);
            return new Rectangle(point.X - 3, point.Y - 3, 7, 7);
        }

        /// <summary>Draws the handles of a selected object: grey when locked, blue on the first selected.</summary>
        public virtual void DrawTracker(Graphics g)
        {
            if (!Selected)
                return;
            using (SolidBrush brush = new SolidBrush(Lock ? Color.FromArgb(125, Color.Gray) : FirstSelected ? Color.FromArgb(125, Color.Blue) : Color.Black))
            {
                for (int i = 1; i <= HandleCount; i++)
                    g.FillEllipse(brush, GetHandleRectangle(i));
            }
        }

        /// <summary>-1: not hit, 0: hit on the body, n: hit on handle n.</summary>
        public virtual int HitTest(Point point)
        {
            if (Selected && !Lock)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            if (PointInObject(point))
                return 0;
            return -1;
        }

        protected virtual bool PointInObject(Point point)
        {
            return false;
        }

        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        /// <summary>True when the object lies in the rubber band rectangle.</summary>
        public virtual bool IntersectsWith(Rectangle rectangle)
        {
            return false;
        }

        public virtual void Move(int deltaX, int deltaY)
        {
        }

        public virtual void MoveHandleTo(Point point, int handleNumber)
        {
        }

        public virtual void SizeRectangle(int width, int height)
        {
        }

        public virtual Rectangle GetBoundingBox()
        {
            return Rectangle.Empty;
        }

        public virtual void Normalize()
        {
        }

        public virtual void Dump()
        {
            System.Diagnostics.Trace.WriteLine(GetType().Name + " ID " + ID + " Selected " + Selected);
        }

        public virtual void OnDoubleClick(DrawArea drawArea, MouseEventArgs e)
        {
        }

        /// <summary>Called at the end of every constructor.</summary>
        protected void Initialize()
        {
        }

        /// <summary>Copies the fields of this base into a clone; the clone keeps the ID so undo can match it.</summary>
        public virtual void FillDrawObjectFields(DrawObject drawObject)
        {
            drawObject.ID = ID;
            drawObject.selected = selected;
            drawObject.firstSelected = firstSelected;
            drawObject.FirstSelectedType = FirstSelectedType;
            drawObject.Lock = Lock;
            drawObject.TipText = TipText;
            drawObject.Color = Color;
            drawObject.PenWidth = PenWidth;
            drawObject.DrawPen.DashStyle = DrawPen.DashStyle;
            drawObject.DrawBrush = DrawBrush;
            drawObject.DashStyle = DashStyle;
            drawObject.Filled = Filled;
            drawObject.KeyName = KeyName;
        }
        #endregion

        #region 序列化
        /// <summary>Writes the object into a SerializationInfo; each key ends with orderNumber.</summary>
        public virtual void SaveToStream(SerializationInfo info, int orderNumber)
        {
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColor, orderNumber), Color.ToArgb());
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPenWidth, orderNumber), PenWidth);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDashStyle, orderNumber), DashStyle);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryFilled, orderNumber), Filled);
        }

        public virtual void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            Color = Color.FromArgb(info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColor, orderNumber)));
            PenWidth = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPenWidth, orderNumber));
            DashStyle = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDashStyle, orderNumber));
            Filled = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryFilled, orderNumber));
        }

        /// <summary>Writes the ID, the pen, and the data source list and Key unless the object wrote them.</summary>
        public virtual void SaveToXML(XmlElement node)
        {
            XmlDocumentHelper.AddXmlElement(node, entryID, ID);
            XmlDocumentHelper.AddXmlElement(node, entryColor, Color.ToArgb());
            XmlDocumentHelper.AddXmlElement(node, entryPenWidth, PenWidth);
            XmlDocumentHelper.AddXmlElement(node, entryDashStyle, DashStyle);
            XmlDocumentHelper.AddXmlElement(node, entryFilled, Filled);
            if (node.SelectSingleNode(entryDataSourceList) == null)
                XmlDocumentHelper.AddDataSourceList2Xml(node, entryDataSourceList, DataSourceList);
            if (node.SelectSingleNode(entryKey) == null)
                XmlDocumentHelper.AddXmlElement(node, entryKey, Key);
        }

        public virtual void LoadFromXML(XmlNode node, DrawArea drawArea)
        {
            ID = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryID));
            lastID = Math.Max(lastID, ID);
            Color = Color.FromArgb(int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryColor)));
            PenWidth = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryPenWidth));
            DashStyle = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryDashStyle));
            Filled = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryFilled));
            DataSourceList = XmlDocumentHelper.ReadDataSourceList2Xml(node, entryDataSourceList);
            if (node.SelectSingleNode(entryKey) != null)
                Key = XmlDocumentHelper.ReadXmlElement(node, entryKey);
        }
        #endregion
    }
}
