/*
 * Models a horizontal line shape: the constructor copies the start Y into the end point, and
 * handle drags and resizing change only X coordinates. Printer output draws the line as a
 * rectangle from its bounding box.
 */
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrinterManager.ZPL;

namespace DrawToolLib
{
    class DrawLineHorizontal : DrawLine
    {
        public DrawLineHorizontal() : this(0, 0, 1, 0) { }
        public DrawLineHorizontal(int x1, int y1, int x2, int y2)
        {
            startPoint.X = x1;
            startPoint.Y = y1;
            endPoint.X = x2;
            // y2 is ignored. The end point takes the start Y, so the segment is horizontal from
            // the moment it is built.
            endPoint.Y = y1;
            KeyName = "LineHorizontal";
            Initialize();
        }
        #region Base class override

        public override DrawObject Clone()
        {
            DrawLineHorizontal clone = new DrawLineHorizontal();
            clone.startPoint = startPoint;
            clone.endPoint = endPoint;
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Handle 1 moves the start point and any other handle number moves the end point. Only
            // X is taken from the drag point, so a diagonal drag never tilts the line.
            if (handleNumber == 1)
                startPoint.X = point.X;
            else
                endPoint.X = point.X;

            Invalidate();
        }
        public override void SizeRectangle(int width, int height)
        {
            // The new length is measured from the start point and height is ignored. For example,
            // start X 10 and width 50 give end X 60.
            endPoint.X = startPoint.X + width;
            Invalidate();
        }
        #endregion
        public override string Translate2ZPL(int dpi)
        {
            Rectangle rct = this.GetBoundingBox();
            StringBuilder zpl = new StringBuilder();
            // The pen width, truncated to an int, is passed together with the bounding box, so a
            // thick pen prints as a filled bar of that thickness.
            zpl.Append(ZPLPrinterHelper.ZPL_DrawRectangle(rct.X, rct.Y, (int)this.DrawPen.Width, rct.Width, rct.Height, dpi));
            return zpl.ToString();
        }
    }
}
