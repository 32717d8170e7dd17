using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawToolLib
{
    /// <summary>菱形: the diamond through the midpoints of the object's rectangle.</summary>
    public class DrawDiamond : DrawRectangle
    {
        public DrawDiamond() : this(0, 0, 1, 1) { }

        public DrawDiamond(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            KeyName = "Diamond";
            Initialize();
        }

        public override DrawObject Clone()
        {
            DrawDiamond clone = new DrawDiamond();
            FillDrawObjectFields(clone);
            return clone;
        }

        /// <summary>
        /// Midpoints of the normalized rectangle, with integer halving: X 10 and Width 5 put the
        /// top vertex at X 12.
        /// </summary>
        private Point[] Vertices
        {
            get
            {
                Rectangle r = GetNormalizedRectangle(Rectangle);
                return new Point[]
                {
                    new Point(r.X + r.Width / 2, r.Top),
                    new Point(r.Right, r.Y + r.Height / 2),
                    new Point(r.X + r.Width / 2, r.Bottom),
                    new Point(r.Left, r.Y + r.Height / 2)
                };
            }
        }

        public override void Draw(Graphics g, int point)
        {
            // A filled diamond draws no outline, so the dash style only matters for the outline.
            if (Filled)
            {
                g.FillPolygon(DrawBrush, Vertices);
                return;
            }
            ApplyDashStyle();
            g.DrawPolygon(DrawPen, Vertices);
        }

        /// <summary>
        /// The hit test covers the inside of the polygon, even when only the outline is drawn.
        /// </summary>
        protected override bool PointInObject(Point point)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(Vertices);
                return path.IsVisible(point);
            }
        }

        /// <summary>Sent to the printer as a bitmap.</summary>
        public override string Translate2ZPL(int dpi)
        {
            return ImageToZPL(dpi);
        }
    }
}
