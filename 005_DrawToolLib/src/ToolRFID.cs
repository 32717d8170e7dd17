using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>Places the RFID marker at the press, the size of its icon at the canvas zoom.</summary>
    internal class ToolRFID : ToolRectangle
    {
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            AddNewObject(drawArea, new DrawRFID(p.X, p.Y, 1, 1));
            drawArea.GraphicsList.RefreshRFIDControl(drawArea.Zoom);
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
        }
    }
}
