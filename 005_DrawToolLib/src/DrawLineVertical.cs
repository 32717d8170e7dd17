/*
 * Models a vertical line shape, the counterpart of the horizontal one: the constructor copies the
 * start X into the end point, and handle drags and resizing change only Y coordinates. Printer
 * output draws the line as a rectangle from its bounding box.
 */
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrinterManager.ZPL;

namespace DrawToolLib
{
    class DrawLineVertical : DrawLine
    {
        public DrawLineVertical() : this(0, 0, 1, 0) { }
        public DrawLineVertical(int x1, int y1, int x2, int y2)
        {
            startPoint.X = x1;
            startPoint.Y = y1;
            // x2 is ignored. The end point takes the start X, so the segment stays vertical.
            endPoint.X = x1;
            endPoint.Y = y2;
            KeyName = "LineVertical";
            Initialize();
        }
        #region Base class override

        public override DrawObject Clone()
        {
            DrawLineVertical clone = new DrawLineVertical();
            clone.startPoint = startPoint;
            clone.endPoint = endPoint;
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Handle 1 moves the start point and any other handle number moves the end point. Only
            // Y is taken from the drag point.
            if (handleNumber == 1)
                startPoint.Y = point.Y;
            else
                endPoint.Y = point.Y;

            Invalidate();
        }
        public override void SizeRectangle(int width, int height)
        {
            // The new length is measured downward from the start Y and width is ignored. For
            // example, start Y 20 and height 30 give end Y 50.
            endPoint.Y = startPoint.Y + height;
            Invalidate();
        }
        #endregion
        public override string Translate2ZPL(int dpi)
        {
            Rectangle rct = this.GetBoundingBox();
            StringBuilder zpl = new StringBuilder();
            // The pen width, truncated to an int, is passed together with the bounding box as the
            // bar thickness.
            zpl.Append(ZPLPrinterHelper.ZPL_DrawRectangle(rct.X, rct.Y, (int)this.DrawPen.Width, rct.Width,rct.Height, dpi));
            return zpl.ToString();
        }
    }
}
