using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>Draws a filled rectangle with the rectangle tool's drag.</summary>
    internal class ToolSolidRectangle : ToolRectangle
    {
        public ToolSolidRectangle()
        {
            Cursor = new Cursor(GetType(), "Resources.SolidRectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            AddNewObject(drawArea, new DrawSolidRectangle(p.X, p.Y, 1, 1));
        }
    }
}
