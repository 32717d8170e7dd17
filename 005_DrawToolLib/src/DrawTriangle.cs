/*
 * Triangle shape whose three vertices are derived from its rectangle: a flat base near the bottom
 * and an apex near the top center. Each override that changes geometry (SetRectangle,
 * SizeRectangle, Move, LoadFromStream) calls the base first and then generateVertices, so the
 * points always follow the updated Rectangle. Drawing fills with DrawBrush or strokes with
 * DrawPen. XML output stores the vertices and a rendered bitmap, and printer output sends that
 * bitmap as an image.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml;
using PrinterManager.ZPL;

namespace DrawToolLib
{
    /// <summary>
    /// 绘制等三角
    /// </summary>
    class DrawTriangle : DrawRectangle
    {
        /// <summary>
        /// XML element name used for each vertex, stored with its index 0 to 2.
        /// </summary>
        protected const string entryVertice = "Vertice";

        /// <summary>
        /// Three points in the same coordinates as Rectangle: two base corners, then the apex.
        /// </summary>
        private Point[] vertices;

        public DrawTriangle() : this(0, 0, 1, 1) { }

        public DrawTriangle(int x, int y, int width, int height)//extend constructors
            : base(x, y, width, height)
        {
            KeyName = "Triangle";
            // Black is the default fill brush used when Filled is set.
            DrawBrush = Brushes.Black;
            vertices = new Point[3];
            generateVertices();
            Initialize();
        }

        /// <summary>
        /// The base is inset one eighth of the height from the bottom and the apex one eighth from
        /// the top. The apex is centered using integer halving. For example, the rectangle
        /// (0,0,80,40) gives base points (0,35) and (80,35) and apex (40,5).
        /// </summary>
        private void generateVertices()
        {
            // Normalizing keeps the base at the lower edge even when the rectangle has a negative
            // width or height.
            Rectangle rect = DrawRectangle.GetNormalizedRectangle(Rectangle);
            vertices[0] = new Point(rect.Left, rect.Bottom - rect.Height / 8);
            vertices[1] = new Point(rect.Right, rect.Bottom - rect.Height / 8);
            vertices[2] = new Point(
                rect.Left + (rect.Width >> 1),
                rect.Top + rect.Height / 8
                );
        }
        #region Base class override

        public override DrawObject Clone()
        {
            // The vertices are regenerated from the copied rectangle, so the clone fills its own
            // array instead of sharing the original's.
            DrawTriangle clone = new DrawTriangle();
            clone.Rectangle = Rectangle;
            clone.generateVertices();
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void Draw(Graphics g, int point)
        {
            // DashStyle values 0, 1 and 2 set the pen style. Other values keep the pen's current
            // style, and the style matters only for the outline.
            switch (DashStyle)
            {
                case 0:
                    DrawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case 1:
                    DrawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case 2:
                    DrawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
            }
            // Filled shapes are painted with DrawBrush only, so no outline is drawn around them.
            if (Filled)
            {
                g.FillPolygon(DrawBrush, vertices);
            }
            else
            {
                g.DrawPolygon(DrawPen, vertices);
            }
        }

        public override void NorviTraDraw(Graphics g, Point point)
        {
            switch (DashStyle)
            {
                case 0:
                    DrawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case 1:
                    DrawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case 2:
                    DrawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
            }
            // Shifted copies are drawn, so the stored vertices stay where they are.
            Point[] shiftedVertices = new Point[3];
            for (int i = 0; i < shiftedVertices.Length; i++)
            {
                shiftedVertices[i] = new Point(vertices[i].X + point.X, vertices[i].Y + point.Y);
            }
            if (Filled)
            {
                g.FillPolygon(DrawBrush, shiftedVertices);
            }
            else
            {
                g.DrawPolygon(DrawPen, shiftedVertices);
            }
        }

        protected override void SetRectangle(int x, int y, int width, int height)
        {
            // The base updates Rectangle first so that generateVertices reads the new bounds.
            base.SetRectangle(x, y, width, height);
            generateVertices();
        }

        protected override void SetRectangle(Rectangle rct)
        {
            base.SetRectangle(rct);
            generateVertices();
        }

        public override void SizeRectangle(int width, int height)
        {
            base.SizeRectangle(width, height);
            generateVertices();
        }

        public override void Move(int deltaX, int deltaY)
        {
            base.Move(deltaX, deltaY);
            generateVertices();
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            base.LoadFromStream(info, orderNumber);
            // Vertices are rebuilt from the rectangle restored by the base.
            generateVertices();
        }

        public override void SaveToXML(XmlElement node)
        {
            //save value of vertices
            for (int i = 0; i < vertices.Length; i++)
            {
                // Each vertex is written under the same element name with its index, followed by a
                // rendered image under "Data" and then the base fields.
                XmlDocumentHelper.AddPoint2Xml(node, entryVertice, vertices[i], i);
            }
            //save the bitmap of gragh
            Bitmap bmp = this.DrawImage();
            XmlDocumentHelper.AddImage2Xml(node, "Data", bmp);

            base.SaveToXML(node);
        }

        /// <summary>
        /// The three vertices are read back by index 0 to 2 before the base fields are loaded.
        /// </summary>
        public override void LoadFromXML(XmlNode node, DrawArea drawarea)
        {
            //load vertices value
            vertices[0] = XmlDocumentHelper.ReadPoint2Xml(node, entryVertice, 0);
            vertices[1] = XmlDocumentHelper.ReadPoint2Xml(node, entryVertice, 1);
            vertices[2] = XmlDocumentHelper.ReadPoint2Xml(node, entryVertice, 2);

            base.LoadFromXML(node, drawarea);
        }

        public override string Translate2ZPL(int dpi)
        {
            Bitmap bmpDraw = this.DrawImage();
            Rectangle rct = this.GetBoundingBox();
            System.Text.StringBuilder zpl = new System.Text.StringBuilder();
            // The triangle is sent as a bitmap of itself placed at the bounding box origin, with
            // the shape's Name passed as the image name.
            zpl.Append(ZPLPrinterHelper.ZPL_DrawImage(rct.X, rct.Y, 1, 1, bmpDraw, this.Name, bmpDraw.Width, bmpDraw.Height, dpi));
            return zpl.ToString();
        }

        private Bitmap DrawImage()
        {
            Rectangle rect = this.GetBoundingBox();
            // The canvas matches the bounding box on a white background. Vertices are shifted by
            // the box origin so the triangle lands at the canvas's top-left.
            Bitmap bmpCanvas = new Bitmap(rect.Width, rect.Height);
            Graphics graphics = Graphics.FromImage(bmpCanvas);
            graphics.Clear(Color.White);
            Point[] ps = new Point[3];
            for (int i = 0; i < vertices.Length; i++)
            {
                ps[i] = new Point(vertices[i].X - rect.X, vertices[i].Y - rect.Y);
            }
            if (Filled)
            {
                graphics.FillPolygon(DrawBrush, ps);
            }
            else
            {
                graphics.DrawPolygon(DrawPen, ps);
            }
            graphics.Dispose();
            // The Graphics object is disposed here, and the returned bitmap belongs to the caller.
            return bmpCanvas;
        }
        #endregion
    }
}
