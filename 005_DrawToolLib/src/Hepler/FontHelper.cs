using System;
using System.Collections.Generic;
using System.Drawing;

namespace DrawToolLib.Hepler
{
    /// <summary>字体辅助: fitting a text's font size to a box, and the fonts the program knows.</summary>
    public static class FontHelper
    {
        /// <summary>The installed and downloaded font families (Tools.Forms.FontHelper's list).</summary>
        public static List<FontFamily> dicFontFamily
        {
            get { return Tools.Forms.FontHelper.dicFontFamily; }
        }

        /// <summary>The font size at which text, drawn in page units, just fits rect.</summary>
        public static float FitStringRect(string text, Font font, Rectangle rect)
        {
            if (string.IsNullOrEmpty(text))
                return font.Size;
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            using (Font world = new Font(font.FontFamily, font.Size, font.Style, GraphicsUnit.World))
            {
                SizeF size = g.MeasureString(text, world, int.MaxValue, StringFormat.GenericTypographic);
                if (size.Width <= 0 || size.Height <= 0)
                    return font.Size;
                float scale = Math.Min(rect.Width / size.Width, rect.Height / size.Height);
                return Math.Max(1f, font.Size * scale);
            }
        }
    }
}
