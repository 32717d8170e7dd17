using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>Draws a line: the press puts both ends at the point, dragging pulls the end (handle 2).</summary>
    public class ToolLine : ToolObject
    {
        public ToolLine()
        {
            Cursor = new Cursor(GetType(), "Resources.Line.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            AddNewObject(drawArea, new DrawLine(p.X, p.Y, p.X + 1, p.Y + 1));
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            DragNewObjectHandle(drawArea, e, 2);
        }
    }
}
