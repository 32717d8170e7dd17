using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// Places a QR code at the press: zoom 3, medium error correction, a sample text as its fixed
    /// value. Dragging a corner changes the zoom.
    /// </summary>
    internal class ToolQRCode : ToolRectangle
    {
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            DrawQRCode qrCode = new DrawQRCode(p.X, p.Y);
            qrCode.Zoom = 3;
            qrCode.ECLevel = "Medium";
            qrCode.QRCodeType = "QR_CODE";
            qrCode.DataSourceList.Add(new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", "Label Designer" } });
            qrCode.GenerateImage();
            AddNewObject(drawArea, qrCode);
        }
    }
}
