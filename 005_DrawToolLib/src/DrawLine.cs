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
    /// 直线图元
    /// A line from startPoint (handle 1) to endPoint (handle 2). Hits are tested on the line
    /// widened to 7 units; the widened path is kept until Invalidate drops it.
    /// </summary>
    public class DrawLine : DrawObject
    {
        private const string entryStart = "Start";
        private const string entryEnd = "End";

        protected Point startPoint;
        protected Point endPoint;

        private GraphicsPath areaPath;
        private Region areaRegion;

        /// <summary>
        /// The default line runs from (0,0) to (1,0).
        /// </summary>
        public DrawLine() : this(0, 0, 1, 0) { }

        public DrawLine(int x1, int y1, int x2, int y2)
        {
            startPoint = new Point(x1, y1);
            endPoint = new Point(x2, y2);
            KeyName = "Line";
            Initialize();
        }

        public override DrawObject Clone()
        {
            DrawLine drawLine = new DrawLine();
            drawLine.startPoint = startPoint;
            drawLine.endPoint = endPoint;
            FillDrawObjectFields(drawLine);
            return drawLine;
        }

        public override void Draw(Graphics g, int point)
        {
            // Same mapping as DrawRectangle.ApplyDashStyle: 1 dash, 2 dash-dot, any other value
            // solid.
            DrawPen.DashStyle = DashStyle == 1 ? System.Drawing.Drawing2D.DashStyle.Dash
                : DashStyle == 2 ? System.Drawing.Drawing2D.DashStyle.DashDot : System.Drawing.Drawing2D.DashStyle.Solid;
            // Points lets subclasses draw their whole path with the same call.
            g.DrawLines(DrawPen, Points);
        }

        public override string Translate2ZPL(int dpi)
        {
            // Printed as a box over the bounding box with the pen width as its border. A line from
            // (0,0) to (100,0) with pen 3 gives a 100 by 3 box, which prints as a solid bar.
            Rectangle r = GetBoundingBox();
            return ZPLPrinterHelper.ZPL_DrawRectangle(r.X, r.Y, (int)DrawPen.Width, r.Width, r.Height, dpi);
        }

        public override int HandleCount
        {
            get { return 2; }
        }

        public override Point GetHandle(int handleNumber)
        {
            // Any handle number other than 1 returns the end point.
            return handleNumber == 1 ? startPoint : endPoint;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
                startPoint = point;
            else
                endPoint = point;
            // Every change to an end drops the cached region so the next hit test rebuilds it.
            Invalidate();
        }

        public override void Move(int deltaX, int deltaY)
        {
            startPoint.Offset(deltaX, deltaY);
            endPoint.Offset(deltaX, deltaY);
            Invalidate();
        }

        public override void SizeRectangle(int width, int height)
        {
            // The start stays put; a negative width or height puts the end left of or above it.
            endPoint = new Point(startPoint.X + width, startPoint.Y + height);
            Invalidate();
        }

        /// <summary>The box between the ends, at least as wide and high as the pen.</summary>
        public override Rectangle GetBoundingBox()
        {
            Rectangle r = DrawRectangle.GetNormalizedRectangle(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
            // The pen width is truncated and is at least 1. From (10,5) to (10,40) with pen 2.5
            // the box is (10,5,2,35).
            int pen = Math.Max(1, (int)DrawPen.Width);
            return new Rectangle(r.X, r.Y, Math.Max(r.Width, pen), Math.Max(r.Height, pen));
        }

        protected override bool PointInObject(Point point)
        {
            return AreaRegion.IsVisible(point);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // True when any part of the rectangle lies within the widened line.
            return AreaRegion.IsVisible(rectangle);
        }

        /// <summary>The points the line runs through, in order.</summary>
        protected virtual Point[] Points
        {
            get { return new Point[] { startPoint, endPoint }; }
        }

        /// <summary>Drops the widened path, after either end moved.</summary>
        protected void Invalidate()
        {
            areaPath = null;
            areaRegion = null;
        }

        private Region AreaRegion
        {
            get
            {
                // Built lazily from Points and widened with a 7-unit pen, so clicks about 3.5
                // units either side of the line still hit.
                if (areaRegion == null)
                {
                    areaPath = new GraphicsPath();
                    areaPath.AddLines(Points);
                    using (Pen areaPen = new Pen(Color.Black, 7))
                        areaPath.Widen(areaPen);
                    areaRegion = new Region(areaPath);
                }
                return areaRegion;
            }
        }

        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            // Keys carry orderNumber, for example "Start3", so many objects can share one
            // SerializationInfo.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryStart, orderNumber), startPoint);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryEnd, orderNumber), endPoint);
            base.SaveToStream(info, orderNumber);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            startPoint = (Point)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryStart, orderNumber), typeof(Point));
            endPoint = (Point)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryEnd, orderNumber), typeof(Point));
            // The region cached for the old points is dropped before the base fields load.
            Invalidate();
            base.LoadFromStream(info, orderNumber);
        }

        /// <summary>Writes StartX, StartY, EndX and EndY, then the base elements.</summary>
        public override void SaveToXML(XmlElement node)
        {
            XmlDocumentHelper.AddPoint2Xml(node, entryStart, startPoint, 0);
            XmlDocumentHelper.AddPoint2Xml(node, entryEnd, endPoint, 1);
            base.SaveToXML(node);
        }

        public override void LoadFromXML(XmlNode node, DrawArea drawArea)
        {
            // The names and indexes must match those written by SaveToXML.
            startPoint = XmlDocumentHelper.ReadPoint2Xml(node, entryStart, 0);
            endPoint = XmlDocumentHelper.ReadPoint2Xml(node, entryEnd, 1);
            Invalidate();
            base.LoadFromXML(node, drawArea);
        }
    }
}
