/*
 * Text shape that shows a date or time. Draw takes the first data-source value, trims and
 * optionally wraps it, and hands it to DrawPackage. DrawPackage, when given non-empty data,
 * replaces it with the formatted current time or timestamp-based time, then measures it, resets
 * the bounding rectangle and draws it rotated about its start point. RefreshImage prebuilds a
 * bitmap of the first value, which Draw uses instead when Drawmodel is set. Resizing through
 * handles refits the font size rather than stretching, and handles 3–5 are the only active ones.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using DrawToolLib.Hepler;
using System.Globalization;
namespace DrawToolLib
{
    public class DrawTimeText : DrawText
    {
        public DrawTimeText() : this(0, 0, 1, 1) { }
        public DrawTimeText(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            KeyName = "TimeText";
            Data = "Text";
        }
        #region Base class override
        /// <summary>
        /// The clone gets its own copies of the font and the cached image, so disposing one
        /// object's GDI resources does not affect the other. A missing data source becomes a new
        /// empty ComDataSource.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawTimeText clone = new DrawTimeText();
            clone.Rectangle = this.Rectangle;
            clone.AngleRound = this.AngleRound;
            clone.text = this.text;
            clone.Drawmodel1 = this.Drawmodel1;
            clone.RowSpacing = this.RowSpacing;
            clone.WordSpacing = this.WordSpacing;
            clone.MirrorImage = this.MirrorImage;
            clone.TextAlign = this.TextAlign;
            clone.AntiBlack = this.AntiBlack;
            if (this.font != null)
                clone.font = (Font)this.font.Clone();
            clone.vertical = this.vertical;
            if (this.image != null)
            { clone.image = (Bitmap)this.image.Clone(); }
            clone.DataSource = this.DataSource != null ? this.DataSource.Clone() : new ComDataSource();
            clone.region = this.Region;
            this.FillDrawObjectFields(clone);
            return clone;
        }

        public override void Draw(Graphics g, int point)
        {
            // Nothing is drawn while text is null, even if a data source is set.
            if (this.text == null)
                return;

            // In this mode the cached bitmap from RefreshImage is stretched into Rectangle. If
            // RefreshImage has not built it yet, nothing is drawn.
            if (this.Drawmodel)
            {
                if (image == null)
                {
                    return;
                }
                g.DrawImage(this.image, this.Rectangle);
                return;
            }
            string data = UtilsHelper.GetFirstValue(this.DataSourceList);
            if (this.DataSource.FirstValue != null && this.DataSource.FirstValue.Length > 0)
            {
                // When the data source has a first value, the text gets a leading "*" before any
                // further processing.
                data = "*" + data;
            }
            // A trailing CRLF is stripped only when the text is longer than two characters, so a
            // lone "\r\n" is kept.
            if (data.Length > 2 && data.Substring(data.Length - 2, 2) == "\r\n")
            {
                data = data.Substring(0, data.Length - 2);
            }
            if (this.AutoWrap)
            {
                data = GetNewString(g, font, data, BoxWidth, wordSpacing);
            }
            // displayData keeps this source text, not the formatted time. MoveHandleTo fits the
            // font to displayData.
            displayData = data;
            // The stored rectangle's origin is the start point. DrawPackage resets the rectangle's
            // size from the measured text.
            this.DrawPackage(g, data, this.font, this.Rectangle.X, this.Rectangle.Y, AngleRound, _TimeType, TimeFormat, AutoWrap, BoxWidth, DayOffset, MinuteOffset, TimeStamp, Region);
        }
        /// <summary>
        /// 绘制时间文字的封装函数
        /// </summary>
        /// <param name="g">画图图面</param>
        /// <param name="data">要输出的时间数据</param>
        /// <param name="font">字体属性</param>
        /// <param name="StartX">起始坐标X</param>
        /// <param name="StartY">起始坐标Y</param>
        /// <param name="angleRound">输出角度</param>
        /// <param name="timeType">更新类型（0：系统时间，1：自定义时间）</param>
        /// <param name="timeFormat">时间类型格式化参数</param>
        /// <param name="autoWrap">自动换行（true：开启，false：未开启）</param>
        /// <param name="boxWidth">输出框最大宽度</param>
        /// <param name="dayOffset">日期偏移</param>
        /// <param name="timeOffset">分钟偏移</param>
        /// <param name="timeStamp">Unix时间戳</param>
        public void DrawPackage(Graphics g, string data, Font font, int StartX, int StartY, int angleRound, int timeType, string timeFormat, bool autoWrap, int boxWidth, int dayOffset, int timeOffset, string timeStamp, int region)
        {
            // When data is empty, no time formatting happens and the string is still measured and
            // drawn as given.
            if (!string.IsNullOrEmpty(data))
            {
                DateTime now;
                // timeType 0 uses the local clock and 1 uses timeStamp. Any other value leaves
                // data as passed in.
                if (timeType == 0)
                {
                    // A format containing "JulianDate" produces the day of the year, padded to
                    // three digits after the day and minute offsets are applied. For example, 1
                    // February gives "032".
                    if (timeFormat.Contains("JulianDate"))
                    {
                        now = DateTime.Now;
                        now = now.AddDays((double)dayOffset);
                        now = now.AddMinutes((double)timeOffset);
                        data = now.DayOfYear.ToString().PadLeft(3, '0');
                    }
                    else
                    {
                        now = DateTime.Now;
                        now = now.AddDays((double)dayOffset);
                        now = now.AddMinutes((double)timeOffset);
                        // The culture chosen by region controls month and day names in the
                        // formatted text.
                        data = now.ToString(timeFormat, new CultureInfo(getCultureInfo(region)));
                    }
                }
                else if (timeType == 1)
                {
                    if (timeFormat.Contains("JulianDate"))
                    {
                        now = DateTime.Now;
                        // Every character of this custom format is a literal or a separator, so
                        // the base is always 1970-01-01 08:00:00, whatever the clock says.
                        // timeStamp is then added as milliseconds; for example, "86400000" gives
                        // 1970-01-02 08:00:00. double.Parse throws if timeStamp is not numeric.
                        now = DateTime.Parse(now.ToString("1970-01-01 08:00:00"));
                        now = now.AddMilliseconds(double.Parse(timeStamp));
                        // Round-tripping through the default string format drops milliseconds. For
                        // example, a timestamp of 1500 ms lands on 08:00:01.
                        now = Convert.ToDateTime(now.ToString());
                        now = now.AddDays((double)dayOffset);
                        data = now.AddMinutes((double)timeOffset).DayOfYear.ToString().PadLeft(3, '0');
                    }
                    else
                    {
                        now = DateTime.Now;
                        now = DateTime.Parse(now.ToString("1970-01-01 08:00:00"));
                        now = now.AddMilliseconds(double.Parse(timeStamp));
                        now = Convert.ToDateTime(now.ToString());
                        now = now.AddDays((double)dayOffset);
                        now = now.AddMinutes((double)timeOffset);
                        data = now.ToString(timeFormat, new CultureInfo(getCultureInfo(region)));
                    }
                }
                // Wrapping is re-applied to the formatted time, using this instance's wordSpacing
                // field rather than a parameter.
                if (autoWrap)
                    data = GetNewString(g, font, data, boxWidth, wordSpacing);
            }

            // The font is rebuilt in World units so its size follows the Graphics transform. This
            // local copy is the one disposed at the end; the caller's font is left untouched.
            font = new Font(font.Name, font.Size, font.Style, GraphicsUnit.World);
            // The saved state restores the transform and smoothing mode after the rotated draw.
            GraphicsState graphicsState = g.Save();
            // Measuring with a width of int.MaxValue means only explicit line breaks split the
            // text.
            SizeF sizeF = g.MeasureString(data, font, 2147483647, StringFormat.GenericDefault);
            int num = (int)sizeF.Width;
            int num2 = (int)sizeF.Height;
            int num3 = StartX;
            int num4 = StartY;
            // The rectangle origin is always the start point. At 90 and 270 degrees its width and
            // height swap. The draw point is shifted in the rotated frame; for example, 100x20
            // text at 270 degrees is drawn at (StartX-100, StartY) inside a 20x100 rectangle.
            // Other angles leave the rectangle as it was and draw at the start point.
            switch (angleRound)
            {
                case 0:
                    SetRectangle(StartX, StartY, num, num2);
                    break;
                case 90:
                    num4 = StartY - num2;
                    SetRectangle(StartX, StartY, num2, num);
                    break;
                case 180:
                    num4 = StartY - num2;
                    num3 = StartX - num;
                    SetRectangle(StartX, StartY, num, num2);
                    break;
                case 270:
                    num4 = StartY;
                    num3 = StartX - num;
                    SetRectangle(StartX, StartY, num2, num);
                    break;
            }
            Matrix transform = g.Transform;
            // The rotation is applied around the start point, on top of any existing transform.
            transform.RotateAt((float)angleRound, new PointF((float)StartX, (float)StartY));
            g.Transform = transform;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawString(data, font, Brushes.Black, new System.Drawing.Point(num3, num4), StringFormat.GenericDefault);
            g.SmoothingMode = SmoothingMode.Default;
            g.Restore(graphicsState);
            font.Dispose();
            transform.Dispose();
        }
        /// <summary>
        /// 得到时区
        /// </summary>
        /// <param name="region">地区标识</param>
        /// <returns></returns>
        private string getCultureInfo(int region)
        {
            // Region 1 selects en-US and 2 selects en-GB. Region 0 and any unknown value fall back
            // to zh-CN.
            string cultureInfo = "zh-CN";
            switch (region)
            {
                case 0:
                    break;
                case 1:
                    cultureInfo = "en-US";
                    break;
                case 2:
                    cultureInfo = "en-GB";
                    break;
            }
            return cultureInfo;
        }

        /// <summary>
        /// 水印专用，标签的封装画图函数
        /// </summary>
        public void NorviTraDraw(Hepler.AttributeHepler.Attribute TimeTexte, System.Drawing.Graphics _g)
        {
            // Attribute values are forwarded unchanged, without the trimming, prefixing or
            // wrapping that Draw does first.
            DrawPackage(_g, TimeTexte.Data, TimeTexte.Font, TimeTexte.StartX, TimeTexte.StartY, TimeTexte.AngleRound, TimeTexte.TimeType, TimeTexte.TimeFormat, TimeTexte.AutoWrap, TimeTexte.BoxWidth, TimeTexte.DayOffset, TimeTexte.MinuteOffset, TimeTexte.TimeStamp, TimeTexte.Region);
        }


        public override void RefreshImage()
        {
            // An empty or null text leaves the cached image and size as they were.
            if (this.text == null || this.text.Length == 0)
                return;

            string str = UtilsHelper.GetFirstValue(this.DataSourceList);
            // An empty first value sets the size to 2x2 and keeps the previous image.
            if (str.Length == 0)
            {
                this.sz = new SizeF(2, 2);
                return;
            }

            // The vertical format is used only when vertical is set. In that case the text is
            // split into lines and measured against a 300-unit limit.
            StringFormat fmt = new StringFormat();
            fmt.FormatFlags = StringFormatFlags.DirectionVertical;
            if (vertical)
                str = splitIntoMultiLines(str);

            // The small bitmap exists only to supply a Graphics object for measuring.
            Bitmap virtualBitmap = new Bitmap(10, 10);
            Graphics virtualGlphics = Graphics.FromImage(virtualBitmap);
            if (!vertical)
            {
                sz = virtualGlphics.MeasureString(str, font);//moni huitu geshi
            }
            else
            {
                sz = virtualGlphics.MeasureString(str, font, 300, fmt);//moni huitu geshi
            }
            virtualGlphics.Dispose();


            // The bitmap is sized to the measured text with fractions truncated.
            image = new Bitmap((int)sz.Width, (int)sz.Height);
            Graphics g = Graphics.FromImage(image);

            if (!vertical)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawString(str, this.font, Brushes.Black, new RectangleF(0, 0, sz.Width, sz.Height));
            }
            else
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawString(str, this.font, Brushes.Black, new RectangleF(0, 0, sz.Width, sz.Height), fmt);
            }
            g.Dispose();
            // The rectangle first takes the unrotated bitmap size. The 90 and 270 cases below swap
            // it to match the rotated bitmap, and 180 keeps it.
            this.SetRectangle(this.Rectangle.X, this.Rectangle.Y, (int)sz.Width, (int)sz.Height);
            if (AngleRound == 90)
            {
                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                SetRectangle(this.Rectangle.X, this.Rectangle.Y, (int)sz.Height, (int)sz.Width);
            }
            if (AngleRound == 180)
            {
                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            if (AngleRound == 270)
            {
                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                SetRectangle(this.Rectangle.X, this.Rectangle.Y, (int)sz.Height, (int)sz.Width);
            }
        }
        public override void SaveToXML(XmlElement node)
        {
            // No time-specific fields are written here; only the base text fields are saved.
            base.SaveToXML(node);
        }
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Handles are numbered clockwise from the top-left: 1 top-left, 2 top, 3 top-right, 4
            // right, 5 bottom-right, 6 bottom, 7 bottom-left, 8 left. The dragged edges form a
            // candidate box that sets a new font size; the rectangle itself is not resized here.
            if (AngleRound % 180 == 0)
            {
                int left = this.Rectangle.Left;
                int top = this.Rectangle.Top;
                int right = this.Rectangle.Right;
                int bottom = this.Rectangle.Bottom;
                switch (handleNumber)
                {
                    case 1:
                        left = point.X;
                        top = point.Y;
                        break;
                    case 2:
                        top = point.Y;
                        break;
                    case 3:
                        right = point.X;
                        top = point.Y;
                        break;
                    case 4:
                        right = point.X;
                        break;
                    case 5:
                        right = point.X;
                        bottom = point.Y;
                        break;
                    case 6:
                        bottom = point.Y;
                        break;
                    case 7:
                        left = point.X;
                        bottom = point.Y;
                        break;
                    case 8:
                        left = point.X;
                        break;
                }
                Rectangle rsizebox = new Rectangle(left, top, right - left, bottom - top);

                // A box smaller than MinWidth or MinHeight is ignored, so the font does not
                // change.
                if (rsizebox.Width < MinWidth || rsizebox.Height < MinHeight)
                    return;
                float fz = font.Size;
                float size2 = global::DrawToolLib.Hepler.FontHelper.FitStringRect(displayData, font, rsizebox);
                if (fz != size2)
                {
                    // The fitted size is floored at 10. The rebuilt font keeps the old style, and
                    // Pack then recomputes the layout.
                    Font font2 = new Font(font.Name, size2);
                    if (font2.Size < 10)
                    {
                        font2 = new Font(font2.Name, 10f);
                    }
                    font = new Font(font2, font.Style);
                    font2.Dispose();
                    this.Pack();
                }
            }
            else
            {
                int left = this.Rectangle.Left;
                int top = this.Rectangle.Top;
                int right = this.Rectangle.Right;
                int bottom = this.Rectangle.Bottom;
                switch (handleNumber)
                {
                    case 1:
                        left = point.X;
                        top = point.Y;
                        break;
                    case 2:
                        top = point.Y;
                        break;
                    case 3:
                        right = point.X;
                        top = point.Y;
                        break;
                    case 4:
                        right = point.X;
                        break;
                    case 5:
                        right = point.X;
                        bottom = point.Y;
                        break;
                    case 6:
                        bottom = point.Y;
                        break;
                    case 7:
                        left = point.X;
                        bottom = point.Y;
                        break;
                    case 8:
                        left = point.X;
                        break;
                }
                // At 90 and 270 degrees the text runs along the rectangle's height, so the
                // candidate box swaps its sides. For example, a 20x100 rectangle with its right
                // edge dragged 10 further gives a box 100 wide and 30 high.
                Rectangle rsizebox = new Rectangle(left, top, bottom - top, right - left);

                if (rsizebox.Width < MinWidth || rsizebox.Height < MinHeight)
                    return;
                float fz = font.Size;
                float size2 = global::DrawToolLib.Hepler.FontHelper.FitStringRect(displayData, font, rsizebox);
                if (fz != size2)
                {
                    Font font2 = new Font(font.Name, size2);
                    if (font2.Size < 10)
                    {
                        font2 = new Font(font2.Name, 10f);
                    }
                    font = new Font(font2, font.Style);
                    font2.Dispose();
                    this.Pack();
                }
            }

        }

       


        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Only handles 3 and 5 show diagonal resize cursors; every other handle keeps the
            // default cursor.
            switch (handleNumber)
            {
                case 3:
                    return Cursors.SizeNESW;
                case 5:
                    return Cursors.SizeNWSE;
                default:
                    return Cursors.Default;
            }
        }

        public override int HitTest(Point point)
        {
            if (Selected && !Lock)
            {
                // When the shape is selected and unlocked, only handles 3 to 5 are tested, in that
                // order. A hit on the body returns 0 and a miss returns -1.
                for (int i = 3; i <= 5; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            if (PointInObject(point))
                return 0;

            return -1;
        }

        public override void DrawTracker(Graphics g)
        {
            if (!Selected)
                return;

            SolidBrush brush = new SolidBrush(Color.Black);
            SolidBrush cusomBrush = new SolidBrush(Color.FromArgb(125, Color.Red));

            // A locked shape paints every handle gray. Otherwise the first-selected shape uses
            // blue for ordinary handles and all others use black.
            if (Lock)
                cusomBrush = brush = new SolidBrush(Color.FromArgb(125, Color.Gray));
            else
            {
                if (this.FirstSelected)
                    brush = new SolidBrush(Color.FromArgb(125, Color.Blue));
            }

            // Semi-transparent red marks handles 3 and 5 at 0 or 180 degrees, and handles 5 and 7
            // at 90 or 270 degrees.
            if (AngleRound % 180 == 0)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (i == 3 || i == 5)
                        g.FillEllipse(cusomBrush, GetHandleRectangle(i));
                    else
                        g.FillEllipse(brush, GetHandleRectangle(i));
                }
            }
            else
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (i == 5 || i == 7)
                        g.FillEllipse(cusomBrush, GetHandleRectangle(i));
                    else { 
                        g.FillEllipse(brush, GetHandleRectangle(i));
                    }
                }
            }
            brush.Dispose();
            cusomBrush.Dispose();
        }
        #endregion
    }
}
