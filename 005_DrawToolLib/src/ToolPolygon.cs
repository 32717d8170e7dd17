using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// Draws a free line: the press starts it, each move at least MinDistance from the last point
    /// adds a point, the release ends it.
    /// </summary>
    internal class ToolPolygon : ToolObject
    {
        private const int MinDistance = 15 * 15;

        private Point lastPoint;

        public ToolPolygon()
        {
            Cursor = new Cursor(GetType(), "Resources.Pencil.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            AddNewObject(drawArea, new DrawPolygon(p.X, p.Y, p.X + 1, p.Y + 1));
            lastPoint = p;
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
            if (e.Button != MouseButtons.Left || drawArea.GraphicsList.Count == 0)
                return;
            DrawPolygon polygon = drawArea.GraphicsList[0] as DrawPolygon;
            if (polygon == null)
                return;
            Point point = GetEventPointInArea(drawArea, e);
            int dx = point.X - lastPoint.X;
            int dy = point.Y - lastPoint.Y;
            if (dx * dx + dy * dy < MinDistance)
            {
                // Too close: the last point follows the mouse.
                polygon.MoveHandleTo(point, polygon.HandleCount);
            }
            else
            {
                polygon.AddPoint(point);
                lastPoint = point;
            }
            drawArea.Refresh();
        }
    }
}
