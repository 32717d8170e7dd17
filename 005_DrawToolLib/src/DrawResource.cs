using System.Drawing;

namespace DrawToolLib
{
    /// <summary>
    /// The pictures the objects draw: the RFID marker (normal and selected) and the mark drawn
    /// over a barcode that can't be encoded. The art is not part of this source; these are blank
    /// placeholders with a coloured frame.
    /// </summary>
    internal static class DrawResource
    {
        public static Bitmap RFID_n
        {
            get { return Placeholder(Color.Gray); }
        }

        public static Bitmap RFID_s
        {
            get { return Placeholder(Color.Blue); }
        }

        public static Bitmap symeDex_Error
        {
            get { return Placeholder(Color.Red); }
        }

        private static Bitmap Placeholder(Color frame)
        {
            Bitmap bitmap = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(frame, 2))
            {
                g.Clear(Color.White);
                g.DrawRectangle(pen, 1, 1, 29, 29);
            }
            return bitmap;
        }
    }
}
