/*
 * Exposes the barcode's settings as properties and supplies the editor hooks that turn them into
 * output. Setting Height also resizes the selection rectangle, and ApplyProperties rebuilds the
 * cached image through GenerateImage. Translate2ZPL passes the bounding box and the settings to
 * the ZPL helper to get one label command. DeleteLastObject removes the most recently added shape
 * from a drawing area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using BarcodeLib;


namespace DrawToolLib
{
    /// <summary>
    /// Summary description for DrawLibrary.
    /// </summary>
    public partial class DrawLibrary : DrawBarcode
    {
        public int Height
        {
            get { return height; }
            set
            {
                // At 0 or 180 degrees the height runs along the rectangle's height. At 90 or 270
                // the image is turned, so it becomes the rectangle's width; for example,
                // AngleRound 90 and value 60 give a rectangle 60 wide.
                if (AngleRound % 180 == 0)
                    SetRectangle(Rectangle.X, Rectangle.Y, Rectangle.Width, value);
                else
                    SetRectangle(Rectangle.X, Rectangle.Y, value, Rectangle.Height);
                height = value;
            }
        }
        public int Zoom { get { return zoom; } set { zoom = value; } }
        public int TextSpacing { get { return textSpacing; } set { textSpacing = value; } }
        public TYPE Type { get { return type; } set { type = value; } }
        public bool Chkgenerate { get { return chkgenerate; } set { chkgenerate = value; } }
        public int DisplaPosition { get{return displaPosition; } set{ displaPosition = value; } }
        public LabelPositions Localtype { get { return localtype; } set { localtype = value; } }
        public override void ApplyProperties()
        {
            GenerateImage();
        }

        public override string Translate2ZPL(int dpi)
        {
            Rectangle r = GetBoundingBox();
            StringBuilder sb = new StringBuilder();

            sb.Append(PrinterManager.ZPL.ZPLPrinterHelper.ZPL_DrawBarcode(r.X, r.Y,r.Width,r.Height, zoom, GetData(), AngleRound, Type, Chkgenerate, dpi));

            return sb.ToString();
        }

        protected void DeleteLastObject(DrawArea drawArea)
        {
            drawArea.GraphicsList.UnselectAll();
            drawArea.GraphicsList.DeleteLastAddedObject();
            drawArea.ActiveTool = DrawToolType.Pointer;
            drawArea.ReleaseTool();
            drawArea.Refresh();
            drawArea.SetDirty();
        }
    }
}
