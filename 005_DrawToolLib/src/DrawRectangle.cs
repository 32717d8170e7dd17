using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using PrinterManager.ZPL;

namespace DrawToolLib
{
    /// <summary>
    /// 矩形图元
    /// A rectangle, and the base of every object that lives in one: 8 handles clockwise from the
    /// top-left corner (1 top-left, 2 top, 3 top-right, 4 right, 5 bottom-right, 6 bottom,
    /// 7 bottom-left, 8 left).
    /// </summary>
    public class DrawRectangle : DrawObject
    {
        private const string entryRectangle = "Rect";

        private Rectangle rectangle;

        public DrawRectangle() : this(0, 0, 1, 1) { }

        public DrawRectangle(int x, int y, int width, int height)
        {
            rectangle = new Rectangle(x, y, width, height);
            KeyName = "Rectangle";
            Initialize();
        }

        #region 属性
        /// <summary>Setting it goes through SetRectangle, so shapes that keep derived points follow.</summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
            // Subclasses that override SetRectangle see every assignment made through this
            // property.
            set { SetRectangle(value); }
        }

        /// <summary>Rotation in degrees: 0, 90, 180 or 270.</summary>
        public int AngleRound { get; set; }

        public int CornerRadius { get; set; }

        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // The corners are swapped so the width and height are never negative. (50,40) and
            // (10,20) give (10,20,40,20).
            if (x2 < x1)
            {
                int tmp = x2;
                x2 = x1;
                x1 = tmp;
            }
            if (y2 < y1)
            {
                int tmp = y2;
                y2 = y1;
                y1 = tmp;
            }
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>The same rectangle with a non-negative width and height.</summary>
        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            // X 50 with Width -40 becomes X 10 with Width 40.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
        #endregion

        #region 重写
        public override DrawObject Clone()
        {
            DrawRectangle drawRectangle = new DrawRectangle();
            FillDrawObjectFields(drawRectangle);
            return drawRectangle;
        }

        public override void FillDrawObjectFields(DrawObject drawObject)
        {
            // The cast throws if the target is not a DrawRectangle. The field is copied directly,
            // without SetRectangle.
            DrawRectangle drawRectangle = (DrawRectangle)drawObject;
            drawRectangle.rectangle = rectangle;
            drawRectangle.AngleRound = AngleRound;
            drawRectangle.CornerRadius = CornerRadius;
            base.FillDrawObjectFields(drawObject);
        }

        public override void Draw(Graphics g, int point)
        {
            Rectangle r = GetNormalizedRectangle(Rectangle);
            if (Filled)
            {
                g.FillRectangle(DrawBrush, r);
                return;
            }
            // The dash style is applied only to the outline; a fill ignores it.
            ApplyDashStyle();
            g.DrawRectangle(DrawPen, r);
        }

        /// <summary>Sets the kept pen's dash from DashStyle (0 solid, 1 dash, 2 dash-dot).</summary>
        protected void ApplyDashStyle()
        {
            DrawPen.DashStyle = DashStyle == 1 ? System.Drawing.Drawing2D.DashStyle.Dash
                : DashStyle == 2 ? System.Drawing.Drawing2D.DashStyle.DashDot : System.Drawing.Drawing2D.DashStyle.Solid;
        }

        public override string Translate2ZPL(int dpi)
        {
            Rectangle r = GetNormalizedRectangle(Rectangle);
            // A filled rectangle is a box whose border is as thick as its shorter side.
            int thickness = Filled ? Math.Min(r.Width, r.Height) : PenWidth;
            return ZPLPrinterHelper.ZPL_DrawRectangle(r.X, r.Y, thickness, r.Width, r.Height, dpi);
        }

        public override int HandleCount
        {
            get { return 8; }
        }

        public override Point GetHandle(int handleNumber)
        {
            // Handles come from the raw rectangle, so after a drag past an edge, handle 1 can sit
            // at the bottom-right until Normalize. Centres use integer halving. Unknown numbers
            // give the top-left corner.
            int x, y, xCenter, yCenter;
            xCenter = rectangle.X + rectangle.Width / 2;
            yCenter = rectangle.Y + rectangle.Height / 2;
            x = rectangle.X;
            y = rectangle.Y;
            switch (handleNumber)
            {
                case 1:
                    break;
                case 2:
                    x = xCenter;
                    break;
                case 3:
                    x = rectangle.Right;
                    break;
                case 4:
                    x = rectangle.Right;
                    y = yCenter;
                    break;
                case 5:
                    x = rectangle.Right;
                    y = rectangle.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = rectangle.Bottom;
                    break;
                case 7:
                    y = rectangle.Bottom;
                    break;
                case 8:
                    y = yCenter;
                    break;
            }
            return new Point(x, y);
        }

        protected override bool PointInObject(Point point)
        {
            // Contains measures from X toward X + Width, so the rectangle is normalized first.
            return GetNormalizedRectangle(Rectangle).Contains(point);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                case 5:
                    return Cursors.SizeNWSE;
                case 2:
                case 6:
                    return Cursors.SizeNS;
                case 3:
                case 7:
                    return Cursors.SizeNESW;
                case 4:
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // This goes through SetRectangle, so overrides follow the resize.
            SetRectangle(MovedHandleRectangle(point, handleNumber));
        }

        /// <summary>The rectangle with the given handle moved to point and the opposite side kept.</summary>
        protected Rectangle MovedHandleRectangle(Point point, int handleNumber)
        {
            int left = Rectangle.Left;
            int top = Rectangle.Top;
            int right = Rectangle.Right;
            int bottom = Rectangle.Bottom;
            // Dragging past the opposite side yields a negative size. With left 10 and right 50,
            // moving handle 8 to X 70 gives X 70 and Width -20, until Normalize.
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
            return new Rectangle(left, top, right - left, bottom - top);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // Normalized first, because IntersectsWith compares raw edges that a negative size
            // inverts.
            return GetNormalizedRectangle(Rectangle).IntersectsWith(rectangle);
        }

        public override void Move(int deltaX, int deltaY)
        {
            // The field is written directly; SetRectangle overrides are not called on a move.
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
        }

        public override void SizeRectangle(int width, int height)
        {
            SetRectangle(rectangle.X, rectangle.Y, width, height);
        }

        public override Rectangle GetBoundingBox()
        {
            return GetNormalizedRectangle(Rectangle);
        }

        public override void Normalize()
        {
            SetRectangle(GetNormalizedRectangle(rectangle));
        }

        protected virtual void SetRectangle(int x, int y, int width, int height)
        {
            rectangle = new Rectangle(x, y, width, height);
        }

        protected virtual void SetRectangle(Rectangle rct)
        {
            rectangle = rct;
        }

        public override void Dump()
        {
            base.Dump();
            System.Diagnostics.Trace.WriteLine("rectangle " + rectangle);
        }
        #endregion

        #region 序列化
        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            // Stored under "Rect" plus orderNumber.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRectangle, orderNumber), rectangle);
            base.SaveToStream(info, orderNumber);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            rectangle = (Rectangle)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRectangle, orderNumber), typeof(Rectangle));
            base.LoadFromStream(info, orderNumber);
        }

        /// <summary>Writes StartX, StartY, Height, Width and AngleRound, then the base elements.</summary>
        public override void SaveToXML(XmlElement node)
        {
            XmlDocumentHelper.AddRectangle2Xml(node, entryRectangle, rectangle);
            XmlDocumentHelper.AddXmlElement(node, entryAngleRound, AngleRound);
            base.SaveToXML(node);
        }

        public override void LoadFromXML(XmlNode node, DrawArea drawArea)
        {
            rectangle = XmlDocumentHelper.ReadRectangle2Xml(node, entryRectangle);
            // Convert.ToInt32 turns a null string into 0 and throws on non-numeric text.
            AngleRound = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryAngleRound));
            base.LoadFromXML(node, drawArea);
        }
        #endregion
    }
}
