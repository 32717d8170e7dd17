using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// Draws a rectangle: the press puts a 1 x 1 one at the point, dragging pulls its bottom-right
    /// corner (handle 5). The other box-shaped tools use the same drag.
    /// </summary>
    public class ToolRectangle : ToolObject
    {
        public ToolRectangle()
        {
            Cursor = new Cursor(GetType(), "Resources.Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            AddNewObject(drawArea, new DrawRectangle(p.X, p.Y, 1, 1));
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            DragNewObjectHandle(drawArea, e, 5);
        }
    }
}
