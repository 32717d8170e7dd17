using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// Places the RFID marker at the press, the size of its icon at the canvas zoom, with a sample
    /// tag value as its fixed data (its property page reads the first data entry).
    /// </summary>
    internal class ToolRFID : ToolRectangle
    {
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            DrawRFID rfid = new DrawRFID(p.X, p.Y, 1, 1);
            rfid.DataSourceList.Add(new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", "1234" } });
            AddNewObject(drawArea, rfid);
            drawArea.GraphicsList.RefreshRFIDControl(drawArea.Zoom);
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
        }
    }
}
