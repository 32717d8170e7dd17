using System.Drawing;
using System.Drawing.Drawing2D;
using PrinterManager.ZPL;

namespace DrawToolLib.DrawObjects.DrawEllipse
{
    /// <summary>椭圆: the ellipse in the object's rectangle, outlined, or filled when Filled.</summary>
    public class DrawEllipse : DrawRectangle
    {
        public DrawEllipse() : this(0, 0, 1, 1) { }

        public DrawEllipse(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            KeyName = "Ellipse";
            Initialize();
        }

        public override DrawObject Clone()
        {
            DrawEllipse clone = new DrawEllipse();
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void Draw(Graphics g, int point)
        {
            Rectangle r = GetNormalizedRectangle(Rectangle);
            if (Filled)
            {
                g.FillEllipse(DrawBrush, r);
                return;
            }
            ApplyDashStyle();
            g.DrawEllipse(DrawPen, r);
        }

        protected override bool PointInObject(Point point)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(GetNormalizedRectangle(Rectangle));
                return path.IsVisible(point);
            }
        }

        public override string Translate2ZPL(int dpi)
        {
            Rectangle r = GetNormalizedRectangle(Rectangle);
            return ZPLPrinterHelper.ZPL_DrawEllipse(r.X, r.Y, Filled ? System.Math.Min(r.Width, r.Height) : PenWidth, r.Width, r.Height, dpi);
        }
    }
}
