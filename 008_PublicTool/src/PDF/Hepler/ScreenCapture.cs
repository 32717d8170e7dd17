using System;
using System.Drawing;
using System.Windows.Forms;

namespace PublicTool.PDF.Hepler
{
    /// <summary>
    /// Pictures of windows, used as the background of the waiting overlay.
    /// </summary>
    public static class ScreenCapture
    {
        /// <summary>
        /// The window of the given handle as it is drawn now, frame included.
        /// </summary>
        public static Bitmap CaptureActiveWindow(IntPtr handle)
        {
            Control window = Control.FromHandle(handle);
            Bitmap bitmap = new Bitmap(window.Width, window.Height);
            window.DrawToBitmap(bitmap, new Rectangle(0, 0, window.Width, window.Height));
            return bitmap;
        }
    }
}
