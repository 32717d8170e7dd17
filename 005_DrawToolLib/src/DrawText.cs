/*
 * Represents a text item on a drawing surface, built on DrawRectangle. It keeps the content, font,
 * orientation, spacing, alignment, time and number format settings and a ComDataSource, and it
 * chooses the text to show from the data source type. Its settings travel through two persistence
 * paths: SaveToStream/LoadFromStream use keys suffixed by an order number, and
 * SaveToXML/LoadFromXML write one child element per setting. Each of those methods handles its own
 * fields before calling the base class, and LoadFromXML substitutes a default for most elements
 * that are missing or fail to convert. Clone builds a default instance and copies into it through
 * FillDrawObjectFields, and the GetNewString helpers break text into CRLF-separated lines by
 * measuring it with GDI+.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Globalization;
using System.Xml;
using DrawToolLib.Hepler;
using System.Text.RegularExpressions;

namespace DrawToolLib
{
    /// <summary>
    /// 文本对象类
    /// </summary>
    public class DrawText : DrawRectangle
    {
        /// <summary>
        /// Entry names used as keys by both persistence paths. The stream methods append the order
        /// number, so orderNumber 3 gives "Data3" and "Font3", which keeps the entries of several
        /// objects apart in one SerializationInfo. The XML methods use the bare names as element
        /// names under the object's node.
        /// </summary>
        protected const string entryText = "Data";
        protected const string entryOriginalData = "OriginalData";
        protected const string entryFont = "Font";
        protected const string entryVertical = "Vert";
        protected const string entryDataType = "DataType";
        protected const string entryTimeDate = "TimeDate";
        protected const string entryDataFormat = "DataFormat";
        protected const string entryNumberFormat = "NumberFormat";
        protected const string entryIsDeviation = "IsDeviation";
        /// <summary>
        /// The stream writes this name with the "{0}_{1}" pattern, so with orderNumber 2 the key is
        /// "RowSpacing1_2". That stays distinct from the separate "RowSpacing_2" key written for
        /// the same field.
        /// </summary>
        protected const string entryRowSpacing = "RowSpacing1";
        protected const string entryWordSpacing = "WordSpacing";
        protected const string entryTextAlign = "TextAlign";
        protected const string entryMirrorImage = "MirrorImage";
        protected const string entryAntiBlack = "AntiBlack";
        protected const string entryMigrationTime = "MigrationTime";
        protected const string entryKey = "Key";
        protected const string entryAutoWrap = "AutoWrap";//自动换行
        protected const string entryAutoFontSize = "AutoFontSize";//自动调整文本字体大小
        protected const string entryBoxWidth = "BoxWidth";//换行框宽度
        protected const string entryDayOffset = "DayOffset";//时间零点偏移天数
        protected const string entryMinuteOffset = "MinuteOffset";//时间零点偏移分钟
        protected const string entryTimeStamp = "TimeStamp";//时间戳
        protected const string entryRegion = "Region";//区域框
        /// <summary>
        /// 最小宽度
        /// </summary>
        protected const int MinWidth = 20;
        /// <summary>
        /// 最小高度
        /// </summary>
        protected const int MinHeight = 20;

        /// <summary>
        /// 文本内容
        /// </summary>
        protected string text;

        /// <summary>
        /// 字体格式
        /// </summary>
        public Font font;
        /// <summary>
        /// 垂直或水平文本
        /// </summary>
        protected bool vertical;

        /// <summary>
        /// 动态文本的缓存位图
        /// </summary>
        protected Bitmap image;
        /// <summary>
        /// 打印机宽度
        /// </summary>
        protected int pic_width;
        /// <summary>
        /// 字体RenderingOrigin位置
        /// </summary>
        protected SizeF sz;

        /// <summary>
        /// 绑定表格
        /// </summary>
        protected System.Data.DataTable dstable;
        /// <summary>
        /// 填充方式
        /// </summary>
        protected bool Drawmodel;

        /// <summary>
        /// 数据方式
        /// </summary>
        protected int dataType;
        /// <summary>
        /// 时间文本 0代日期 1时间 2 年-月-日 时:分:秒
        /// </summary>
        protected int timeType;
        /// <summary>
        /// 时间格式
        /// </summary>
        protected string timeFormat;
        /// <summary>
        /// 量度格式
        /// </summary>
        protected string numberFormat;
        /// <summary>
        /// 时间偏移 保存格式为毫秒
        /// </summary>
        protected string timeData;
        /// <summary>
        /// 镜像
        /// </summary>
        protected bool mirrorImage;
        /// <summary>
        /// 行间距
        /// </summary>
        protected int rowSpacing = 0;
        /// <summary>
        /// 字间距
        /// </summary>
        protected int wordSpacing = 0;
        /// <summary>
        /// 排列
        /// 0左对齐 1居中 2右对齐 3整列后对齐 4平均对齐
        /// </summary>
        protected int textAlign = 0;

        //消除三色
        protected bool antiBlack;

        //显示内容
        protected string displayData;

        //墨色
        protected Color foreColor;

        //水平缩放
        protected Decimal scaleHorizontal = 0;
        //垂直缩放
        protected Decimal scaleVertical = 0;

        /// <summary>
        /// 时间偏移 保存格式为毫秒
        /// </summary>
        protected string migrationTime = "0";

        //自动换行
        protected bool autoWrap = false;
        //打印时间戳
        protected string timeStamp = GettimeStamp(DateTime.Now);
        //自动调整文本字体大小
        protected bool autoFontSize = true;
        /// <summary>
        /// 区域，0：通用，1：中文，2：罗马
        /// </summary>
        protected int region = 0;
        /// <summary>
        /// Parameterless form used by Clone: it starts from a 1x1 rectangle at the origin and lets
        /// FillDrawObjectFields overwrite the rest.
        /// </summary>
        public DrawText()
            : this(0, 0, 1, 1)
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public DrawText(int x, int y, int width, int height)
        {
            KeyName = "Text";
            this.Rectangle = new Rectangle(x, y, width, height);
            // Starts with the system default font, so a new object can be measured by Pack and
            // written to XML before any font is chosen.
            font = SystemFonts.DefaultFont;
            // GetText, GetTextLabel, cloning and both persistence paths dereference DataSource, so
            // each instance gets its own ComDataSource here. FillDrawObjectFields later copies
            // values into this instance rather than replacing it.
            this.DataSource = new ComDataSource();
            Initialize();
        }

        #region 公共方法
        /// <summary>
        /// A fresh default instance receives every copied field through FillDrawObjectFields, which
        /// fills this class's fields and then the base class's fields.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawText drawObject = new DrawText();
            FillDrawObjectFields(drawObject);
            return drawObject;
        }

        /// <summary>
        /// Puts every character with a code of 32 or more on its own line and drops control
        /// characters such as CR, LF and tab, so "AB\r\nC" becomes "A\r\nB\r\nC". The CRLF appended
        /// after the last kept character is trimmed off at the end.
        /// </summary>
        protected static string splitIntoMultiLines(string s)
        {
            char[] chars = s.ToCharArray();
            StringBuilder strbulider = new StringBuilder();
            foreach (char ch in chars)
            {
                if (ch >= 32)
                {
                    strbulider.Append(ch).Append("\r\n");
                }
            }
            // An empty input returns "" at once, without trimming the builder.
            return chars.Length > 0 ? strbulider.Remove(strbulider.Length - 2, 2).ToString() : "";
        }


        /// <summary>
        /// 更新动态文本的缓存位图。
        /// </summary>
        public virtual void RefreshImage()
        {
        }
        /// <summary>
        /// 打包
        /// </summary>
        public void Pack()
        {
            // Resizes the rectangle to fit the text as a single TextRenderer measurement, keeping
            // the top-left corner in place. Nothing happens if the text or the font is null.
            if (text != null && font != null)
            {
                Size sz = TextRenderer.MeasureText(text, font);
                // At 0 or 180 degrees the measured size is used as is. At 90 or 270 the width and
                // height are swapped, so text measuring 120x18 gives an 18x120 rectangle. Any
                // other angle leaves the rectangle unchanged.
                if (AngleRound == 0 || AngleRound == 180)
                    SetRectangle(Rectangle.X, Rectangle.Y, sz.Width, sz.Height);
                if (AngleRound == 90 || AngleRound == 270)
                    SetRectangle(Rectangle.X, Rectangle.Y, sz.Height, sz.Width);

            }
        }
        #endregion
        #region 属性程序
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }
        /// <summary>
        /// Delegates to RefreshImage, which is empty in this class, so applying properties only
        /// rebuilds a cached bitmap in subclasses that override it.
        /// </summary>
        public override void ApplyProperties()
        {
            this.RefreshImage();
        }
        public bool Drawmodel1
        {
            get { return Drawmodel; }
            set { Drawmodel = value; }
        }

        public int Pic_width
        {
            get { return pic_width; }
            set { pic_width = value; }
        }

        public int RowSpacing
        {
            get { return rowSpacing; }
            set { rowSpacing = value; }
        }
        public int WordSpacing
        {
            get { return wordSpacing; }
            set { wordSpacing = value; }
        }
        public bool MirrorImage
        {
            get { return mirrorImage; }
            set { mirrorImage = value; }
        }

        /// <summary>
        /// 获取或设置文本对齐方式
        /// </summary>
        public int TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; }
        }

        /// <summary>
        /// 获取或设置文本自动调整字体大小
        /// </summary>
        public bool AutoFontSize
        {
            get { return autoFontSize; }
            set { autoFontSize = value; }
        }

        public int Region
        {
            get { return region; }
            set { region = value; }
        }

        public bool AntiBlack
        {
            get { return antiBlack; }
            set { antiBlack = value; }
        }

        public decimal ScaleHorizontal
        {
            get { return this.scaleHorizontal; }
            set { this.scaleHorizontal = value; }
        }

        public decimal ScaleVertical
        {
            get { return this.scaleVertical; }
            set { this.scaleVertical = value; }
        }

        /// <summary>
        /// 获取或设置文本内容。
        /// </summary>
        public string Data
        {
            // Unlike the Font setter, setting Data does not call Pack, so the rectangle keeps its
            // size until Pack runs or a font is assigned.
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 获取或设置文本字体格式。
        /// </summary>
        public Font Font
        {
            get { return font; }
            // Every font assignment resizes the rectangle through Pack, including the one
            // FillDrawObjectFields makes on a clone.
            set { font = value; Pack(); }
        }

        /// <summary>
        /// 获取或设置垂直或水平文本。
        /// </summary>

        public bool Vertical
        {
            get { return vertical; }
            set { vertical = value; }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        public System.Data.DataTable Dstable
        {
            get { return dstable; }
            set { dstable = value; }
        }


        /// <summary>
        /// 打印数据方式
        /// </summary>
        public int _DataType
        {
            // This value is stored and persisted separately from DataSource.DataSourceType;
            // GetText and GetTextLabel switch on the data source's type, not on this field.
            get { return dataType; }
            set { dataType = value; }
        }
        /// <summary>
        /// 时间类型
        /// </summary>
        public int _TimeType
        {
            get { return timeType; }
            set { timeType = value; }
        }
        /// <summary>
        /// 时间格式
        /// </summary>
        public string TimeFormat
        {
            get { return timeFormat; }
            set { timeFormat = value; }
        }
        /// <summary>
        /// 量度格式
        /// </summary>
        public string NumberFormat
        {
            get { return numberFormat; }
            set { numberFormat = value; }
        }
        /// <summary>
        /// 时间偏移
        /// </summary>
        public string MigrationTime
        {
            get { return migrationTime; }
            set { migrationTime = value; }
        }
        /// <summary>
        /// 时间偏移
        /// </summary>
        public string TimeData
        {
            get { return timeData; }
            set { timeData = value; }
        }

        public bool AutoWrap
        {
            get { return autoWrap; }
            set { autoWrap = value; }
        }
        /// <summary>
        /// Starts at 0 on a new object. LoadFromXML sets 200 when the element is missing. The
        /// stream path reads it back with GetInt16, so there it has to fit in the Int16 range.
        /// </summary>
        public int BoxWidth
        {
            get;
            set;
        }
        /// <summary>
        /// 零点偏移天数
        /// </summary>
        public int DayOffset
        {
            get;
            set;
        }

        /// <summary>
        /// 零点偏移分钟
        /// </summary>
        public int MinuteOffset { get; set; }

        /// <summary>
        /// 打印时间戳
        /// </summary>
        public string TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// Resolves the text to draw from DataSource.DataSourceType cast to DataType; a type
        /// outside the four cases returns "". The local variable hides the field, hence the
        /// this.text reads below.
        /// </summary>
        public string GetText()
        {
            string text = "";
            switch ((DataType)this.DataSource.DataSourceType)
            {
                case DataType.Normal:
                    // Plain text falls back to "PRT" when no content has been set.
                    text = this.text ?? "PRT";
                    break;
                case DataType.DataSource:
                    // Before any value has been fetched, a placeholder naming the bound column is
                    // shown; column "Name" gives "*[Name]".
                    text = this.DataSource.FirstValue == null ? "*[" + this.DataSource.ColumnName + "]" : this.DataSource.FirstValue;
                    break;
                case DataType.SystemTime:
                    // The system-time type shows the data source's first value, or "PRT" when
                    // there is none.
                    text = this.DataSource.FirstValue == null ? "PRT" : this.DataSource.FirstValue;
                    break;
                case DataType.NormalTime:
                    text = this.text ?? "PRT";
                    break;
            }
            return text;
        }

        /// <summary>
        /// 获取标签文本
        /// </summary>
        /// <returns></returns>
        public string GetTextLabel()
        {
            // Unlike GetText, only the plain-text and data-source types are handled; the time
            // types and any other type give "". A bound column is shown as DataSource.ColFormat()
            // instead of its first value.
            string text = "";
            switch ((DataType)this.DataSource.DataSourceType)
            {
                case DataType.Normal:
                    text = this.text ?? "PRT";
                    break;
                case DataType.DataSource:
                    text = this.DataSource.ColFormat();
                    break;
            }
            return text;
        }

        /// <summary>
        /// Data-source queries on the object are answered by the ComDataSource held in DataSource.
        /// </summary>
        public override bool HasDataSource()
        {
            return DataSource.HasDataSource();
        }

        public override List<string> GetDataList()
        {
            return DataSource.GetDataList();
        }

        public override string GetDataTag()
        {
            return DataSource.ColFormat();
        }

        #endregion
        #region 序列化 反序列化

        public override void FillDrawObjectFields(DrawObject drawObject)
        {
            // The cast throws InvalidCastException when drawObject is not a DrawText, so callers
            // must pass an instance of this class, as Clone does.
            DrawText drawtext = (DrawText)drawObject;


            drawtext.pic_width = pic_width;
            // Data is set before Font, so the Pack triggered by the Font setter measures the
            // copied text. AngleRound is copied only afterwards, so that Pack still uses the
            // target's earlier angle.
            drawtext.Data = Data;
            drawtext.Font = Font;
            drawtext.Vertical = Vertical;
            drawtext.Drawmodel = this.Drawmodel1;

            drawtext.AngleRound = AngleRound;
            drawtext.dataType = this.dataType;
            drawtext.timeType = this.timeType;
            drawtext.timeFormat = this.timeFormat;
            drawtext.numberFormat = this.numberFormat;
            drawtext.timeData = this.timeData;
            // The list goes through UtilsHelper.CloneDataSourceList instead of sharing this
            // object's list reference.
            drawtext.DataSourceList = UtilsHelper.CloneDataSourceList(this.DataSourceList);
            // Values are copied into the target's own DataSource, created by its constructor,
            // rather than handing over this instance.
            this.DataSource.FillDrawObjectFields(drawtext.DataSource);
            // The base fields are copied last, after all of this class's fields.
            base.FillDrawObjectFields(drawObject);
        }

        /// <summary>
        /// 序列化存储时执行。
        /// </summary>
        /// <param name="info"></param>
        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            // SerializationInfo.AddValue throws when a name is already present, so each key
            // carries orderNumber to stay unique per object. InvariantCulture keeps the number
            // formatted the same way on every locale.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryText, orderNumber), text);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryFont, orderNumber), font);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryVertical, orderNumber), this.vertical);
            // AngleRound is stored as a string. LoadFromStream reads it with GetInt16, which
            // converts the stored value through the formatter converter, so "90" comes back as 90.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber), AngleRound.ToString());
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataType, orderNumber), this.dataType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTimeDate, orderNumber), this.timeType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataFormat, orderNumber), this.timeFormat);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryNumberFormat, orderNumber), this.numberFormat);
            // Both spacing keys hold the same rowSpacing value; the second uses the
            // entryRowSpacing name "RowSpacing1".
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "RowSpacing", orderNumber), this.rowSpacing);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", entryRowSpacing, orderNumber), this.RowSpacing);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryKey, orderNumber), this.Key);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMigrationTime, orderNumber), this.migrationTime);
            // The sequence values InitialValue, AddedValue, EndValue and IntervalValue belong to
            // the base class but are written here under this object's order number.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryInitialValue, orderNumber), this.InitialValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAddedValue, orderNumber), this.AddedValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryEndValue, orderNumber), this.EndValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryIntervalValue, orderNumber), this.IntervalValue);
            // The data-source fields are written individually here and again inside the serialized
            // DataSourceList at the end.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceType, orderNumber), this.DataSource.DataSourceType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryFirstValue, orderNumber), this.DataSource.FirstValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColumnName, orderNumber), this.DataSource.ColumnName);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryQuerySql, orderNumber), this.DataSource.QuerySql);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryConnectionStr, orderNumber), this.DataSource.ConnectionStr);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTableName, orderNumber), this.DataSource.TableName);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAutoWrap, orderNumber), this.AutoWrap);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAutoFontSize, orderNumber), this.AutoFontSize);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryBoxWidth, orderNumber), this.BoxWidth);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryWordSpacing, orderNumber), this.WordSpacing);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTextAlign, orderNumber), this.TextAlign);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMirrorImage, orderNumber), this.MirrorImage);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAntiBlack, orderNumber), this.AntiBlack);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDayOffset, orderNumber), this.DayOffset);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMinuteOffset, orderNumber), this.MinuteOffset);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTimeStamp, orderNumber), this.TimeStamp);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRegion, orderNumber), this.Region);
            // The list of dictionaries is flattened to one string by XmlDocumentHelper and parsed
            // back with StringToListForDictionary in LoadFromStream.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceList, orderNumber), XmlDocumentHelper.DictionaryListToString(this.DataSourceList));
            // The base class writes its entries after this class's entries, with the same order
            // number.
            base.SaveToStream(info, orderNumber);
        }
        /// <summary>
        /// 添加序列化数据键值对
        /// </summary>
        /// <param name="info">序列化对象</param>
        /// <param name="key">键名</param>
        /// <param name="value">键值</param>
        /// <param name="propertyName">属性名称（调试用）</param>
        private void SafeAddValue(SerializationInfo info, string key, object value, string propertyName)
        {
            var items = info.GetEnumerator();
            while (items.MoveNext())
            {
                if (items.Current.Name == key)
                {
                    string backupKey = key + "_Backup_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                    info.AddValue(backupKey, value);
                    return;
                }
            }
            info.AddValue(key, value);
        }

        /// <summary>
        /// 反序列化读取时执行。
        /// </summary>
        /// <param name="info"></param>
        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            // The typed getters throw SerializationException when a key is absent, so the stream
            // must contain every key SaveToStream writes for this order number. Unlike
            // LoadFromXML, this path has no per-field defaults.
            text = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryText, orderNumber));
            font = (Font)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryFont, orderNumber), typeof(Font));
            this.vertical = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryVertical, orderNumber));
            AngleRound = info.GetInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber));
            // Values saved as int are read back through GetInt16 or GetUInt16. These convert via
            // the formatter converter and throw OverflowException for values outside the 16-bit
            // range.
            this.dataType = info.GetInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataType, orderNumber));
            this.timeType = info.GetInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTimeDate, orderNumber));
            this.timeFormat = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataFormat, orderNumber));
            this.numberFormat = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryNumberFormat, orderNumber));
            // Both row-spacing keys are read into the same field, because the RowSpacing setter on
            // the next line writes that field too. The value under "RowSpacing1_n" is the one
            // kept.
            this.rowSpacing = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "RowSpacing", orderNumber));
            this.RowSpacing = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", entryRowSpacing, orderNumber));
            this.wordSpacing = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryWordSpacing, orderNumber));
            this.Key = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryKey, orderNumber));
            this.migrationTime = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMigrationTime, orderNumber));
            this.InitialValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryInitialValue, orderNumber));
            this.AddedValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAddedValue, orderNumber));
            this.EndValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryEndValue, orderNumber));
            this.IntervalValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryIntervalValue, orderNumber));
            this.DataSource.DataSourceType = info.GetUInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceType, orderNumber));
            this.DataSource.FirstValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryFirstValue, orderNumber));
            this.DataSource.ColumnName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColumnName, orderNumber));
            this.DataSource.QuerySql = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryQuerySql, orderNumber));
            this.DataSource.ConnectionStr = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryConnectionStr, orderNumber));
            this.DataSource.TableName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTableName, orderNumber));
            this.AutoWrap = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAutoWrap, orderNumber));
            this.AutoFontSize = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAutoFontSize, orderNumber));
            // BoxWidth is saved as an int and read as Int16, so widths above 32767 fail to load.
            this.BoxWidth = info.GetInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryBoxWidth, orderNumber));
            this.MirrorImage = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMirrorImage, orderNumber));
            this.TextAlign = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTextAlign, orderNumber));
            this.AntiBlack = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAntiBlack, orderNumber));
            this.MinuteOffset = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMinuteOffset, orderNumber));
            this.TimeStamp = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryTimeStamp, orderNumber));
            this.Region = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRegion, orderNumber));
            this.DayOffset = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDayOffset, orderNumber));
            this.DataSourceList = XmlDocumentHelper.StringToListForDictionary(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceList, orderNumber)));
            // RefreshImage runs before base.LoadFromStream, so it sees this class's freshly loaded
            // fields but only the base state that existed before this call.
            this.RefreshImage();
            base.LoadFromStream(info, orderNumber);
        }

        /// <summary>
        /// 序列化到XML文档时执行
        /// </summary>
        /// <param name="node"></param>
        public override void SaveToXML(XmlElement node)
        {
            // Two text elements are written: the raw Data under "OriginalData" and displayData
            // under "Data". LoadFromXML reads "OriginalData" first and falls back to "Data".
            XmlDocumentHelper.AddXmlElement(node, entryOriginalData, this.Data);//原始数据
            XmlDocumentHelper.AddXmlElement(node, entryText, this.displayData);//显示内容
            XmlDocumentHelper.AddFont2Xml(node, entryFont, this.font);
            XmlDocumentHelper.AddXmlElement(node, entryVertical, this.vertical);
            XmlDocumentHelper.AddXmlElement(node, entryDataType, this.dataType);
            XmlDocumentHelper.AddXmlElement(node, entryTimeDate, this.timeType);
            XmlDocumentHelper.AddXmlElement(node, entryDataFormat, this.timeFormat);
            XmlDocumentHelper.AddXmlElement(node, entryKey, this.Key);
            XmlDocumentHelper.AddXmlElement(node, entryNumberFormat, this.numberFormat);
            XmlDocumentHelper.AddXmlElement(node, entryRowSpacing, this.rowSpacing);
            XmlDocumentHelper.AddXmlElement(node, entryWordSpacing, this.wordSpacing);
            XmlDocumentHelper.AddXmlElement(node, entryTextAlign, this.TextAlign);
            XmlDocumentHelper.AddXmlElement(node, entryMigrationTime, this.migrationTime);
            XmlDocumentHelper.AddXmlElement(node, entryAutoWrap, this.AutoWrap);
            XmlDocumentHelper.AddXmlElement(node, entryAutoFontSize, this.AutoFontSize);
            XmlDocumentHelper.AddXmlElement(node, entryBoxWidth, this.BoxWidth);
            XmlDocumentHelper.AddXmlElement(node, entryMirrorImage, this.MirrorImage);
            XmlDocumentHelper.AddXmlElement(node, entryAntiBlack, this.AntiBlack);
            XmlDocumentHelper.AddXmlElement(node, entryDayOffset, this.DayOffset);
            XmlDocumentHelper.AddXmlElement(node, entryMinuteOffset, this.MinuteOffset);
            XmlDocumentHelper.AddXmlElement(node, entryTimeStamp, this.TimeStamp);
            XmlDocumentHelper.AddXmlElement(node, entryRegion, this.Region);
            base.SaveToXML(node);

        }
        /// <summary>
        /// 从XML文档读取时执行
        /// </summary>
        /// <param name="node"></param>
        public override void LoadFromXML(XmlNode node, DrawArea drawarea)
        {
            // If reading "OriginalData" throws, the content is taken from the "Data" element
            // instead.
            try
            {
                text = XmlDocumentHelper.ReadXmlElement(node, entryOriginalData);
            }
            catch
            {
                text = XmlDocumentHelper.ReadXmlElement(node, entryText);
            }
            // The font and vertical reads have no catch, so a failure in either ends the whole
            // load with an exception.
            font = XmlDocumentHelper.ReadFont2Xml(node, entryFont);
            vertical = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryVertical));
            try
            {
                // A missing or non-numeric data type or time type becomes 0.
                dataType = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryDataType));
            }
            catch
            {
                dataType = 0;
            }
            try
            {

                timeType = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryTimeDate));
            }
            catch
            {
                timeType = 0;
            }
            try
            {
                // A failed read of the time format or the key leaves that field as it was before
                // the load.
                timeFormat = XmlDocumentHelper.ReadXmlElement(node, entryDataFormat);
            }
            catch { }
            try
            {
                Key = XmlDocumentHelper.ReadXmlElement(node, entryKey);
            }
            catch { }

            // Like the font, the number format read is unguarded.
            numberFormat = XmlDocumentHelper.ReadXmlElement(node, entryNumberFormat);
            try
            {
                // Spacing is first read into the fields as Int32. The same elements are read again
                // further down through the properties.
                rowSpacing = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryRowSpacing));
            }
            catch { rowSpacing = 0; }
            try
            {
                wordSpacing = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryWordSpacing));
            }
            catch { wordSpacing = 0; }
            try
            {
                // A missing offset falls back to "0", the same value as the field initializer.
                migrationTime = XmlDocumentHelper.ReadXmlElement(node, entryMigrationTime);
            }
            catch { migrationTime = "0"; }
            try
            {
                AutoWrap = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryAutoWrap));
            }
            catch
            {
                AutoWrap = false;
            }
            try
            {
                AutoFontSize = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryAutoFontSize));
            }
            catch
            {
                // AutoWrap is read just before this, so when the AutoFontSize element is missing,
                // font resizing is switched on only for text that does not wrap.
                AutoFontSize = !AutoWrap;
            }
            try
            {
                BoxWidth = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryBoxWidth));
            }
            catch
            {
                // A node without a box width gets 200.
                BoxWidth = 200;
            }
            try
            {
                // This second read of the row-spacing element uses Convert.ToInt16. A value
                // outside the Int16 range throws here, and the catch then sets RowSpacing to 0,
                // replacing the Int32 value read above. The word-spacing read below behaves the
                // same way.
                RowSpacing = Convert.ToInt16(XmlDocumentHelper.ReadXmlElement(node, entryRowSpacing));
            }
            catch { RowSpacing = 0; }
            try
            {
                WordSpacing = Convert.ToInt16(XmlDocumentHelper.ReadXmlElement(node, entryWordSpacing));
            }
            catch { WordSpacing = 0; }

            try
            {
                MirrorImage = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryMirrorImage));
            }
            catch { MirrorImage = false; }
            try
            {
                AntiBlack = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryAntiBlack));
            }
            catch { AntiBlack = false; }

            try
            {
                DayOffset = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryDayOffset));
            }
            catch { DayOffset = 0; }
            try
            {
                MinuteOffset = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryMinuteOffset));
            }
            catch { MinuteOffset = 0; }
            try
            {
                TimeStamp = XmlDocumentHelper.ReadXmlElement(node, entryTimeStamp);
            }
            catch
            {
                // A missing timestamp is replaced by the current time's millisecond count from
                // GettimeStamp.
                TimeStamp = GettimeStamp(DateTime.Now);
            }
            try
            {
                Region = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryRegion));
            }
            catch { Region = 0; }

            try
            {
                // Reads the whole data-source list. If that throws, the catch rebuilds a single
                // entry from the separate data-source fields on the node.
                DataSourceList = XmlDocumentHelper.ReadDataSourceList2Xml(node, entryDataSourceList);
            }
            catch
            {
                // Fills DataSource from the node, then builds one dictionary whose "Type" value
                // ("0", "1" or "2") follows DataSourceType. A type matching none of the cases adds
                // an empty dictionary.
                DataSource.LoadFromXML(node);
                Dictionary<string, string> newDataSource = new Dictionary<string, string>();
                switch (this.DataSource.DataSourceType)
                {

                    case (ushort)ArithmeticType.Normal:
                        newDataSource.Add("Type", "0");
                        // For plain text, the first value is the object's own content.
                        newDataSource.Add(entryFirstValue, this.Data);
                        break;
                    case (ushort)ArithmeticType.DataSource:
                        newDataSource.Add("Type", "1");
                        newDataSource.Add(entryFirstValue, this.DataSource.FirstValue);
                        newDataSource.Add(entryColumnName, this.DataSource.ColumnName);
                        newDataSource.Add(entryQuerySql, this.DataSource.QuerySql);
                        newDataSource.Add(entryConnectionStr, this.DataSource.ConnectionStr);
                        newDataSource.Add(entryTableName, this.DataSource.TableName);
                        break;
                    case (ushort)ArithmeticType.Array:
                        // The sequence bounds are read straight from the node, because the
                        // Quantity below is derived from them.
                        this.EndValue = XmlDocumentHelper.ReadXmlElement(node, entryEndValue);
                        this.InitialValue = XmlDocumentHelper.ReadXmlElement(node, entryInitialValue);
                        this.AddedValue = XmlDocumentHelper.ReadXmlElement(node, entryAddedValue);
                        newDataSource.Add("Type", "2");
                        newDataSource.Add(entryFirstValue, this.InitialValue);
                        newDataSource.Add(entryAddedValue, this.AddedValue);
                        // Quantity is (EndValue - InitialValue) / AddedValue in integer division;
                        // values 1, 100 and 3 give 99 / 3 = 33. A non-numeric value or an
                        // AddedValue of "0" throws, and because this runs inside the catch, the
                        // exception leaves LoadFromXML.
                        newDataSource.Add("Quantity", ((int.Parse(this.EndValue) - int.Parse(this.InitialValue)) / int.Parse(this.AddedValue)).ToString());
                        break;
                }
                // The new dictionary is appended to whatever DataSourceList already holds.
                DataSourceList.Add(newDataSource);
            }
            // The base fields load before TextAlign, so the fallback below works on the rectangle
            // and AngleRound as they stand after the base call.
            base.LoadFromXML(node, drawarea);
            try
            {
                // When the alignment element is missing or invalid, alignment becomes 0 and the
                // rectangle grows by 10 along the text direction. At AngleRound 0 or 180 a 100x20
                // box becomes 110x20; at any other angle, such as 90, it becomes 100x30.
                TextAlign = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryTextAlign));
            }
            catch { TextAlign = 0; Rectangle = new Rectangle(Rectangle.X, Rectangle.Y, ((AngleRound % 180) == 0 ? Rectangle.Width + 10 : Rectangle.Width), ((AngleRound % 180) == 0 ? Rectangle.Height : Rectangle.Height + 10)); }
        }

        /// <summary>
        /// 将输入DateTime转成自1970-1-1（本地时间）起的毫秒数字符串
        /// </summary>
        /// <param name="dateTime">要转换的时间</param>
        /// <returns></returns>
        public static string GettimeStamp(DateTime dateTime)
        {
            // TimeZone.ToLocalTime treats the unspecified 1970-01-01 as UTC and shifts it to local
            // time, so at UTC+8 the start is 1970-01-01 08:00. Subtracting that start from a local
            // time gives milliseconds since the Unix epoch, with the current offset applied to
            // both values.
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The cast to long drops fractional milliseconds.
            long ms = (long)(dateTime - dtStart).TotalMilliseconds;
            return ms.ToString();
        }

        public bool HasChinese(string str)
        {
            // Matches when any character lies between U+4E00 and U+9FA5, the common CJK ideograph
            // range; full-width punctuation and ideographs outside that range do not count.
            // Regex.IsMatch throws ArgumentNullException for a null string.
            return Regex.IsMatch(str, @"[\u4e00-\u9fa5]");
        }

        /// <summary>
        /// Wraps text to a width in pixels and returns it with CRLF breaks; empty text returns "".
        /// Each step measures from start through the character at end with GenericTypographic, adds
        /// wordSpacing for every gap, and breaks before end when the total exceeds width. For
        /// "ABCD" where "ABC" is too wide, i=2 measures "ABC", emits "AB\r\n" and restarts at C,
        /// giving "AB\r\nCD".
        /// </summary>
        protected string GetNewString(Graphics graphic, Font font, string text, int width, int wordSpacing)
        {
            // The new pixel-unit font reuses the size number unchanged, so a 12-point font is
            // measured as 12 pixels, in the same unit as width.
            font = new Font(font.Name, font.Size, font.Style, GraphicsUnit.Pixel);
            int start = 0;
            int end = 0;
            int countText = text.Length;
            string newstring = "";
            for (int i = 1; i <= countText; i++)
            {
                end = i;
                if (i == countText)
                {
                    newstring = newstring + text.Substring(start, countText - start);
                }
                else
                {
                    // An existing CRLF at end closes the current line, and i jumps past the pair,
                    // so the next segment starts after the LF.
                    if ((end + 1 < text.Length) && text.Substring(end, 2) == "\r\n")
                    {
                        newstring = newstring + text.Substring(start, end - start) + "\r\n";
                        end = i = i + 2;
                        start = end;
                    }
                    else if (graphic.MeasureString(text.Substring(start, end + 1 - start), font, int.MaxValue, StringFormat.GenericTypographic).Width + wordSpacing * (end - start) > width)
                    {
                        // The segment up to, but not including, the character at end becomes a
                        // line, and end starts the next line.
                        newstring = newstring + text.Substring(start, end - start) + "\r\n";
                        start = end;
                    }
                }
            }
            // Collapses CR LF LF into one LF, as when a width break lands right before a lone LF
            // in the source.
            return newstring.Replace("\r\n\n", "\n");
        }
        //换行-按照空格占位
        protected string GetNewString1(Graphics graphic, Font font, string text, int width)
        {
            // Word-aware wrapping. The measured segment runs from start up to end, excluding the
            // character at end, using the default StringFormat, no word spacing, and the font as
            // passed in.
            string newstring = "";
            int start = 0;
            int end = 0;
            int countText = text.Length;
            for (int i = 1; i <= countText; i++)
            {
                end = i;
                if (i == countText)
                {
                    newstring = newstring + text.Substring(start);
                }
                else
                {
                    if ((end + 1 < text.Length) && text.Substring(end, 2) == "\r\n")
                    {
                        newstring = newstring + text.Substring(start, end - start) + "\r\n";
                        end = i = i + 2;
                        start = end;
                    }
                    else if (graphic.MeasureString(text.Substring(start, end - start), font).Width > width)
                    {
                        // On overflow the segment is split on spaces. With more than one part, end
                        // and i move back to the start of the last word, so the line ends after
                        // the space before it. If "hello world f" overflows, the last part "f" has
                        // length 1, the line becomes "hello world " and the next line starts at
                        // "f".
                        string[] strs = text.Substring(start, end - start).Split(new char[] { ' ' });
                        if (strs.Length > 1)
                        {
                            end = i = end - strs[strs.Length - 1].Length;
                            newstring = newstring + text.Substring(start, end - start) + "\r\n";
                        }
                        else
                        {
                            // Without a space, the whole measured segment becomes one line. A
                            // segment ending in a space also keeps its full length, because its
                            // last part is empty and moving back by zero changes nothing.
                            newstring = newstring + strs[0] + "\r\n";
                        }
                        start = end;
                    }
                }
            }
            // Unlike the other two wrapping helpers, this one returns the result without
            // collapsing CR LF LF.
            return newstring;
        }
        //按区域宽度换行，不拆开代理对字符
        protected string GetNewString(Graphics graphic, Font font, string text, RectangleF rec, int wordSpacing)
        {
            // Follows the same scheme as the width overload, but measures with the font as passed,
            // compares against rec.Width, and never breaks between the two halves of a surrogate
            // pair.
            int start = 0;
            int end = 0;
            int countText = text.Length;
            string newstring = "";
            for (int i = 1; i <= countText; i++)
            {
                end = i;
                if (i == countText)
                {
                    newstring += text.Substring(start);
                }
                else if ((end + 1 < text.Length) && text.Substring(end, 2) == "\r\n")
                {
                    newstring = newstring + text.Substring(start, end - start) + "\r\n";
                    end = i = i + 2;
                    start = end;
                }
                else
                {
                    // When end points to a high surrogate, measuring waits one step so the pair is
                    // measured as a whole.
                    if (end < countText && char.IsHighSurrogate(text[end]))
                        continue;
                    if (graphic.MeasureString(text.Substring(start, end + 1 - start), font, int.MaxValue, StringFormat.GenericTypographic).Width + wordSpacing * (end - start) > rec.Width)
                    {
                        // If the overflow stops on a low surrogate, the break moves back one place
                        // so both halves go to the next line. For "A" followed by an emoji, i=1 is
                        // skipped and i=2 measures all three chars; if that is too wide, the
                        // result is "A\r\n" followed by the emoji.
                        var filterIndex = end;
                        if (filterIndex < countText && char.IsLowSurrogate(text[filterIndex]))
                            filterIndex--;
                        newstring = newstring + text.Substring(start, filterIndex - start) + "\r\n";
                        start = filterIndex;
                    }
                }
            }
            // The same CR LF LF collapse as the pixel-width overload.
            return newstring.Replace("\r\n\n", "\n");
        }
        #endregion
    }
}
