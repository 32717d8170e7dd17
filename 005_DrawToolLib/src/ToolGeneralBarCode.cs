using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BarcodeLib;

namespace DrawToolLib
{
    /// <summary>
    /// Places a CODE128 barcode at the press: zoom 3, 60 high, the value shown centred under the
    /// bars, a sample number as its fixed value. Dragging a handle changes the zoom or height.
    /// </summary>
    internal class ToolGeneralBarCode : ToolRectangle
    {
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            DrawLibrary barcode = new DrawLibrary(p.X, p.Y);
            barcode.Type = TYPE.CODE128;
            barcode.Zoom = 3;
            barcode.Chkgenerate = true;
            barcode.DisplaPosition = 2;
            barcode.Height = 60;
            barcode.DataSourceList.Add(new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", "123456789" } });
            barcode.GenerateImage();
            AddNewObject(drawArea, barcode);
        }
    }
}
