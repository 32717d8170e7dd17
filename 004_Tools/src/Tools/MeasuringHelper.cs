/*
 * Converts lengths between printer dots, millimetres, centimetres and inches at a given
 * dots-per-inch. It also scales screen pixels to printer dots using the display's DPI. Every
 * conversion rests on 25.4 mm or 2.54 cm per inch. MeasureUnit selects the unit, and GetString
 * gives its short label.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Tools
{
    public enum MeasureUnit
    {
        Mm,
        Cm,
        Dot,
        Inch
    }
    public class MeasuringHelper
    {
        /// <summary>
        /// Filled once by the static constructor. GetString throws KeyNotFoundException for any
        /// value outside the four units.
        /// </summary>
        private static readonly Dictionary<MeasureUnit, string> strings;

        static MeasuringHelper()
        {
            strings = new Dictionary<MeasureUnit, string>();
            strings.Add(MeasureUnit.Mm, "mm");
            strings.Add(MeasureUnit.Cm, "cm");
            strings.Add(MeasureUnit.Inch, "inch");
            strings.Add(MeasureUnit.Dot, "dot");
        }
        public static string GetString(MeasureUnit u)
        {
            return strings[u];
        }

        /// <summary>
        /// Dots ÷ dpi gives inches, which are then multiplied by 25.4 or 2.54. For example, 406
        /// dots at 203 dpi → 2 in → 50.8 mm. An unlisted unit asserts in debug builds and returns
        /// 0.
        /// </summary>
        public static float DotToUnit(int dots, MeasureUnit u, int dpi)
        {
            switch (u)
            {
                case MeasureUnit.Mm:
                    return (float)(dots * 25.4 / (dpi));
                case MeasureUnit.Cm:
                    return (float)(dots * 2.54 / (dpi));
                case MeasureUnit.Inch:
                    return (float)dots / dpi;
                case MeasureUnit.Dot:
                    return dots;
            }
            Debug.Assert(false, "invalid enum value");
            return 0;
        }

        /// <summary>
        /// The same conversion in double precision, without the float cast.
        /// </summary>
        public static double DotToUnit(double dots, MeasureUnit u, int dpi)
        {
            switch (u)
            {
                case MeasureUnit.Mm:
                    return dots * 25.4 / (dpi);
                case MeasureUnit.Cm:
                    return dots * 2.54 / (dpi);
                case MeasureUnit.Inch:
                    return dots / dpi;
                case MeasureUnit.Dot:
                    return dots;
            }
            Debug.Assert(false, "invalid enum value");
            return 0;
        }

        /// <summary>
        /// Inverse of DotToUnit, scaled by zoom. For example, 10 mm at 203 dpi and zoom 1 → 203 ×
        /// 10 ÷ 25.4 ≈ 79.92 dots, left unrounded. Dot input is only multiplied by zoom.
        /// </summary>
        public static double UnitToDot(double units, MeasureUnit u, double dpi, double zoom)
        {
            switch (u)
            {
                case MeasureUnit.Mm:
                    return zoom * dpi * units / 25.4;
                case MeasureUnit.Cm:
                    return zoom * dpi * units / 2.54;
                case MeasureUnit.Inch:
                    return zoom * dpi * units;
                case MeasureUnit.Dot:
                    return zoom * units;
            }
            Debug.Assert(false, "invalid enum value");
            return 0;
        }

        /// <summary>
        /// Computes pixel × 25.4 ÷ dpi, which yields millimetres for a count at dpi, truncated
        /// toward zero. For example, 100 at 203 dpi → 12.51 → 12.
        /// </summary>
        public static int Pixel2Dot(int pixel, int dpi)
        {
            int nDot = (int)((pixel * 25.4/ dpi));
            return nDot;
        }

        /// <summary>
        /// Same result for a float input; dividing before multiplying changes only the rounding.
        /// </summary>
        public static int Pixel2Dot(float pixel, int dpi)
        {
            int nDot = (int)((pixel / dpi * 25.4));
            return nDot;
        }

        /// <summary>
        /// dot × dpi is multiplied in int before the division, so very large products overflow. The
        /// product is then divided by 25.4 and truncated; for example, 10 at 203 dpi → 2030 ÷ 25.4
        /// ≈ 79.9 → 79.
        /// </summary>
        public static int Dot2Pixel(int dot, int dpi)
        {
            int nDot = (int)((dot * dpi / 25.4));
            return nDot;
        }

        /// <summary>
        /// Scales a screen pixel count to printer dots by dpi ÷ the screen's horizontal DPI, read
        /// from a desktop Graphics. For example, 96 px at 96 screen DPI and 203 printer dpi → 203
        /// dots. The result is truncated.
        /// </summary>
        public static int xPixel2pDot(int pixel ,int dpi)
        {
            int nPrinterDot = 0;
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                var dpiX = graphics.DpiX;
                nPrinterDot =(int)( pixel * (dpi / dpiX) );
            }
            return nPrinterDot;
        }

        /// <summary>
        /// Vertical counterpart that uses the screen's DpiY.
        /// </summary>
        public static int yPixel2pDot(int pixel, int dpi)
        {
            int nPrinterDot = 0;
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                var dpiY = graphics.DpiY;
                nPrinterDot = (int)(pixel * (dpi / dpiY));
            }
            return nPrinterDot;
        }
    }
}
