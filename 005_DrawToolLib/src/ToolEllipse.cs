using System.Drawing;
using System.Windows.Forms;
using DrawToolLib.DrawObjects.DrawEllipse;

namespace DrawToolLib
{
    /// <summary>Draws an ellipse with the rectangle tool's drag.</summary>
    internal class ToolEllipse : ToolRectangle
    {
        public ToolEllipse()
        {
            Cursor = new Cursor(GetType(), "Resources.Ellipse.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            // The ellipse starts 1 by 1 at the press point; the rectangle tool's drag then gives
            // it its size.
            AddNewObject(drawArea, new DrawEllipse(p.X, p.Y, 1, 1));
        }
    }
}
