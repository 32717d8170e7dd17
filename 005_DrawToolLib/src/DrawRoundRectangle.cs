/*
 * Rounded-rectangle shape built on the plain rectangle shape. Draw and NorviTraDraw map the dash
 * setting onto the pen, normalize the rectangle, and stroke a path built by
 * CreateRoundedRectanglePath. That path caps the corner radius at one third of the shorter side.
 * CornerRadius is written to XML ahead of the base fields and read back in the same order. Printer
 * output is a rounded-rectangle command built from the stored rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using PrinterManager.ZPL;

namespace DrawToolLib
{
    /// <summary>
    /// Summary description of DrawRoundRectangle.
    /// </summary>
    class DrawRoundRectangle : DrawRectangle
    {
        /// <summary>
        /// Name of the XML element that holds the corner radius.
        /// </summary>
        protected const string entryCornerRadius = "CornerRadius";

        public DrawRoundRectangle() : this(0, 0, 1, 1) { Initialize(); }

        public DrawRoundRectangle(int x, int y, int width, int height)//extend constructors
            : base(x, y, width, height)
        {
            KeyName = "RoundRectangle";
            Filled = true;
            CornerRadius = 1;
            Initialize();
        }
        #region Base class override

        public override DrawObject Clone()
        {
            // The clone's rectangle and corner radius are copied here. FillDrawObjectFields then
            // copies the fields shared by all shapes.
            DrawRoundRectangle clone =
                new DrawRoundRectangle();
            clone.SetRectangle(Rectangle);
            clone.CornerRadius = CornerRadius;
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void Draw(Graphics g, int point)
        {
            // DashStyle values 0, 1 and 2 select Solid, Dash and DashDot. Any other value leaves
            // the pen's current dash style unchanged.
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
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Normalizing turns a rectangle dragged up or left (negative width or height) into
            // positive extents before the path is built. The path is disposed as soon as it has
            // been stroked.
            using (GraphicsPath gp = CreateRoundedRectanglePath(DrawRectangle.GetNormalizedRectangle(Rectangle), CornerRadius))
                g.DrawPath(DrawPen, gp);
        }

        /// <summary>
        /// Same as Draw, except the stored rectangle is shifted by point before it is normalized.
        /// The shape's own Rectangle is not moved.
        /// </summary>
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
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath gp = CreateRoundedRectanglePath(DrawRectangle.GetNormalizedRectangle(new Rectangle(Rectangle.X + point.X, Rectangle.Y + point.Y, Rectangle.Width, Rectangle.Height)), CornerRadius))
                g.DrawPath(DrawPen, gp);
        }

        internal GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            // The effective radius is limited to one third of the shorter side. For example, a
            // 90x60 rectangle caps the radius at 20, so a stored CornerRadius of 30 is drawn as
            // 20. Only the local copy changes, not the property.
            int radius = (rect.Width < rect.Height ? rect.Width : rect.Height) / 3;
            if (cornerRadius > radius)
            {
                //keep the recorded cornerRadius
                cornerRadius = radius;
            }
            // A zero or negative radius is raised to 1. This also covers sides shorter than 3,
            // where the cap works out to 0.
            cornerRadius = (cornerRadius > 0) ? cornerRadius : 1;

            GraphicsPath roundedRect = new GraphicsPath();

            // The outline runs clockwise from the top-left corner: arcs at 180, 270, 0 and 90
            // degrees, each followed by a straight edge. Each arc's box is twice the radius
            // square, tucked into its corner.
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2,
                cornerRadius * 2, (float)180, (float)90);

            roundedRect.AddLine(rect.X + cornerRadius, rect.Y,
                rect.Right - cornerRadius * 2, rect.Y);

            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2,
                rect.Y, cornerRadius * 2, cornerRadius * 2,
                (float)270, (float)90);

            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2,
                rect.Right, rect.Y + rect.Height - cornerRadius * 2);

            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2,
                rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2,
                cornerRadius * 2, (float)0, (float)90);

            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom,
                rect.X + cornerRadius * 2, rect.Bottom);

            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2,
                cornerRadius * 2, cornerRadius * 2,
                (float)90, (float)90);

            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2,
                rect.X, rect.Y + cornerRadius * 2);

            // CloseFigure joins the last edge back to the first arc so the outline is closed.
            roundedRect.CloseFigure();
            return roundedRect;
        }

        public override void SaveToXML(XmlElement node)
        {
            // The radius is written before the base fields, matching the order LoadFromXML reads
            // them.
            XmlDocumentHelper.AddXmlElement(node, entryCornerRadius, CornerRadius);
            base.SaveToXML(node);
        }

        public override void LoadFromXML(XmlNode node, DrawArea drawarea)
        {
            // int.Parse throws FormatException if the stored value is not a number.
            CornerRadius = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryCornerRadius));
            base.LoadFromXML(node, drawarea);
        }
        #endregion

        public override string Translate2ZPL(int dpi)
        {
            System.Text.StringBuilder zpl = new System.Text.StringBuilder();
            Rectangle rct = this.Rectangle;
            // This uses the stored, unnormalized Rectangle and a fixed thickness of 1. Neither the
            // pen width nor the corner radius is passed.
            zpl.Append(ZPLPrinterHelper.ZPL_DrawRoundRectangle(rct.X, rct.Y, 1, rct.Width, rct.Height, dpi));
            return zpl.ToString();
        }
    }
}
