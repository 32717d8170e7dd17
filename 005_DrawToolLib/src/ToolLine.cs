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
            drawArea.Cursor = Cursor;
            if (e.Button == MouseButtons.Left && drawArea.GraphicsList.Count > 0)
            {
                Point point = GetEventPointInArea(drawArea, e);
                drawArea.GraphicsList[0].MoveHandleTo(point, 2);
                drawArea.Refresh();
            }
        }
    }
}
