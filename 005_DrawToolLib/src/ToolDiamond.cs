using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>Draws a diamond with the rectangle tool's drag.</summary>
    internal class ToolDiamond : ToolRectangle
    {
        public ToolDiamond()
        {
            Cursor = new Cursor(GetType(), "Resources.Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            // The diamond starts 1 by 1 at the press point; the rectangle tool's drag then gives
            // it its size.
            AddNewObject(drawArea, new DrawDiamond(p.X, p.Y, 1, 1));
        }
    }
}
