using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace DrawToolLib
{
    /// <summary>
    /// 折线: a free line through its points, each a handle. Saved as Count and Point{i}X / Point{i}Y.
    /// </summary>
    public class DrawPolygon : DrawLine
    {
        private const string entryPoint = "Point";
        private const string entryCount = "Count";
        private const string entryPoints = "Points";

        private List<Point> pointArray = new List<Point>();

        public DrawPolygon() : this(0, 0, 1, 1) { }

        /// <summary>
        /// The inherited startPoint and endPoint keep their defaults; drawing, hits, handles and
        /// bounds go through pointArray.
        /// </summary>
        public DrawPolygon(int x1, int y1, int x2, int y2)
        {
            pointArray.Add(new Point(x1, y1));
            pointArray.Add(new Point(x2, y2));
            KeyName = "Polygon";
            Initialize();
        }

        public void AddPoint(Point point)
        {
            pointArray.Add(point);
            Invalidate();
        }

        public override DrawObject Clone()
        {
            DrawPolygon clone = new DrawPolygon();
            // The list is copied, so moving the clone's points leaves this object's points
            // unchanged.
            clone.pointArray = new List<Point>(pointArray);
            FillDrawObjectFields(clone);
            return clone;
        }

        protected override Point[] Points
        {
            get { return pointArray.ToArray(); }
        }

        public override int HandleCount
        {
            get { return pointArray.Count; }
        }

        public override Point GetHandle(int handleNumber)
        {
            // The handle number is clamped to 1..Count: 0 or less gives the first point, above
            // Count gives the last.
            return pointArray[Math.Max(1, Math.Min(handleNumber, pointArray.Count)) - 1];
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            pointArray[Math.Max(1, Math.Min(handleNumber, pointArray.Count)) - 1] = point;
            Invalidate();
        }

        public override void Move(int deltaX, int deltaY)
        {
            for (int i = 0; i < pointArray.Count; i++)
                pointArray[i] = new Point(pointArray[i].X + deltaX, pointArray[i].Y + deltaY);
            Invalidate();
        }

        /// <summary>Scales the points to the given extent from the top-left corner.</summary>
        public override void SizeRectangle(int width, int height)
        {
            Rectangle r = GetBoundingBox();
            for (int i = 0; i < pointArray.Count; i++)
            {
                // Each point is scaled from the box's top-left in integer arithmetic, and Max(1)
                // guards the division. With box X 10 and Width 20, a point at X 30 and a new width
                // of 40 moves to 10 + 20*40/20 = 50.
                pointArray[i] = new Point(r.X + (pointArray[i].X - r.X) * width / Math.Max(1, r.Width),
                    r.Y + (pointArray[i].Y - r.Y) * height / Math.Max(1, r.Height));
            }
            Invalidate();
        }

        public override Rectangle GetBoundingBox()
        {
            // Min and Max throw on an empty list; the constructor always starts the list with two
            // points.
            int left = pointArray.Min(p => p.X), top = pointArray.Min(p => p.Y);
            int pen = Math.Max(1, (int)DrawPen.Width);
            return new Rectangle(left, top, Math.Max(pen, pointArray.Max(p => p.X) - left), Math.Max(pen, pointArray.Max(p => p.Y) - top));
        }

        /// <summary>Sent to the printer as a bitmap.</summary>
        public override string Translate2ZPL(int dpi)
        {
            return ImageToZPL(dpi);
        }

        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPoints, orderNumber), pointArray.ToArray());
            base.SaveToStream(info, orderNumber);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            pointArray = new List<Point>((Point[])info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPoints, orderNumber), typeof(Point[])));
            // DrawLine's LoadFromStream runs after this and invalidates the cached region.
            base.LoadFromStream(info, orderNumber);
        }

        public override void SaveToXML(XmlElement node)
        {
            // Count is written first; LoadFromXML reads it to know how many Point{i} entries to
            // read back.
            XmlDocumentHelper.AddXmlElement(node, entryCount, pointArray.Count);
            for (int i = 0; i < pointArray.Count; i++)
                XmlDocumentHelper.AddPoint2Xml(node, entryPoint + i, pointArray[i], i);
            base.SaveToXML(node);
        }

        public override void LoadFromXML(XmlNode node, DrawArea drawArea)
        {
            // int.Parse throws when Count is missing or not a number.
            int n = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryCount));
            pointArray = new List<Point>();
            for (int i = 0; i < n; i++)
                pointArray.Add(XmlDocumentHelper.ReadPoint2Xml(node, entryPoint + i, i));
            // DrawLine's LoadFromXML runs next, reads Start and End, and drops the cached region.
            base.LoadFromXML(node, drawArea);
        }
    }
}
