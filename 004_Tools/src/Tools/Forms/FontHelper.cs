/*
 * Keeps one static list of font families; the myFontFamily property reads and replaces the same
 * list reference held in dicFontFamily.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Tools.Forms
{
    public class FontHelper
    {
        public static List<FontFamily> dicFontFamily = new List<FontFamily>();

        public static List<FontFamily> myFontFamily 
        {
            get { return dicFontFamily; }
            set { dicFontFamily = value; }
        }
    }
}
