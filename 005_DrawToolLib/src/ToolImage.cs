using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// Places the picture chosen for the canvas (DrawArea.ImageFilePath) at its own size, top-left
    /// corner at the press; without a readable picture it draws an empty box to fill later.
    /// </summary>
    internal class ToolImage : ToolRectangle
    {
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            Bitmap bitmap = null;
            try
            {
                // Read through a stream: the picture's path may be written with "\", which only
                // the file API maps under Mono (MONO_IOMAP), not GDI+.
                if (!string.IsNullOrEmpty(drawArea.ImageFilePath))
                    bitmap = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(drawArea.ImageFilePath)));
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            DrawImage image = new DrawImage(p.X, p.Y, bitmap);
            image.Image = bitmap;
            image.ImageFilePath = drawArea.ImageFilePath;
            AddNewObject(drawArea, image);
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
        }
    }
}
