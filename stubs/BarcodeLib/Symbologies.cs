// Stand-in for the symbology classes of the BarcodeLib barcode library (not served by any registry
// here): EAN-13 and its JAN-13 and ISBN forms, UPC-A and ITF-14, with only the members DrawToolLib
// calls. ZXing.Net's writers give the module pattern; these classes draw it Magnify / 3 pixels a
// module, leave room for the digits and draw them when IncludeLabel is set. GetCodeImage answers
// null for data the symbology can't hold.
using System;
using System.Drawing;
using ZXing.OneD;

namespace BarcodeLib.Symbologies
{
    /// <summary>The drawing settings the symbologies share.</summary>
    public abstract class Symbology
    {
        public byte Magnify { get; set; } = 3;
        public uint Heigth { get; set; } = 60;
        public byte FontSize { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        public int TextSpacing { get; set; }
        public bool IncludeLabel { get; set; }
        public Font Font { get; set; }

        /// <summary>Width of one digit of Font; the space left before the bars for the first digit.</summary>
        public int FontWidth
        {
            get
            {
                if (FontSize == 0 || LabelFont == null)
                    return 0;
                using (Bitmap b = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(b))
                    return (int)Math.Ceiling(g.MeasureString("0", LabelFont, int.MaxValue, StringFormat.GenericTypographic).Width);
            }
        }

        protected float Module { get { return Math.Max(1, (int)Magnify) / 3f; } }

        protected Font LabelFont { get { return Font ?? (FontSize > 0 ? new Font("Arial", FontSize) : null); } }

        /// <summary>Height kept free under the bars for the digits (none without a font size).</summary>
        protected int TextBand { get { return LabelFont == null ? 0 : LabelFont.Height + TextSpacing; } }

        /// <summary>Draws text spread over [x, x + width], one equal slot a character, top at y.</summary>
        public void DrawTextSection(Graphics g, string text, float x, float width, float y)
        {
            if (string.IsNullOrEmpty(text) || LabelFont == null)
                return;
            float slot = width / text.Length;
            using (SolidBrush b = new SolidBrush(ForeColor))
            {
                for (int i = 0; i < text.Length; i++)
                {
                    string c = text.Substring(i, 1);
                    float w = g.MeasureString(c, LabelFont, int.MaxValue, StringFormat.GenericTypographic).Width;
                    g.DrawString(c, LabelFont, b, x + slot * i + (slot - w) / 2, y, StringFormat.GenericTypographic);
                }
            }
        }

        /// <summary>Draws a module pattern from x, full modules down to bottom, others down to shortBottom.</summary>
        protected void DrawBars(Graphics g, bool[] pattern, float x, float module, Func<int, bool> isLong, float bottom, float shortBottom)
        {
            using (SolidBrush b = new SolidBrush(ForeColor))
            {
                for (int i = 0; i < pattern.Length; i++)
                {
                    if (pattern[i])
                        g.FillRectangle(b, x + i * module, 0, module, isLong(i) ? bottom : shortBottom);
                }
            }
        }

        protected Bitmap NewImage(float width, float height, out Graphics g)
        {
            Bitmap image = new Bitmap(Math.Max(1, (int)Math.Ceiling(width)), Math.Max(1, (int)height));
            g = Graphics.FromImage(image);
            g.Clear(BackColor);
            return image;
        }
    }

    /// <summary>EAN-13: 12 digits (the check digit is added) or 13 with a right check digit.</summary>
    public class EAN13 : Symbology
    {
        public Bitmap GetCodeImage(string data)
        {
            string code = Normalize(data);
            bool[] pattern;
            try
            {
                pattern = new EAN13Writer().encode(code);
            }
            catch (ArgumentException)
            {
                return null;
            }
            if (code.Length == 12)
                code += (char)('0' + CheckDigit(code));
            return Draw(pattern, code);
        }

        /// <summary>The 12 or 13 digits handed to the EAN-13 writer; null when data can't be one.</summary>
        protected virtual string Normalize(string data)
        {
            return data ?? "";
        }

        protected Bitmap Draw(bool[] pattern, string code)
        {
            float m = Module;
            int fw = FontWidth;
            Graphics g;
            Bitmap image = NewImage(fw * 2 + pattern.Length * m, Heigth, out g);
            using (g)
            {
                int band = TextBand;
                // Guard bars reach half-way into the digit band, as on printed EAN and UPC codes.
                DrawBars(g, pattern, fw, m, IsLongBar, Heigth - band / 2f, Heigth - band);
                if (IncludeLabel && band > 0)
                    DrawDigits(g, code, fw, m, Heigth - LabelFont.Height);
            }
            return image;
        }

        protected virtual bool IsLongBar(int module)
        {
            return module < 3 || (module >= 45 && module < 50) || module >= 92;
        }

        protected virtual void DrawDigits(Graphics g, string code, float fw, float m, float y)
        {
            using (SolidBrush b = new SolidBrush(ForeColor))
                g.DrawString(code.Substring(0, 1), LabelFont, b, 0, y, StringFormat.GenericTypographic);
            DrawTextSection(g, code.Substring(1, 6), fw + 3 * m, 42 * m, y);
            DrawTextSection(g, code.Substring(7, 6), fw + 50 * m, 42 * m, y);
        }

        /// <summary>The EAN/UPC check digit of the given digits (weights 3 and 1 from the right).</summary>
        public static int CheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
                sum += (digits[digits.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            return (10 - sum % 10) % 10;
        }
    }

    /// <summary>JAN-13: an EAN-13 whose digits start with 45 or 49.</summary>
    public class JAN13 : EAN13
    {
        protected override string Normalize(string data)
        {
            data = data ?? "";
            return data.StartsWith("45") || data.StartsWith("49") ? data : "";
        }
    }

    /// <summary>ISBN as Bookland EAN-13: 978/979 and 10 digits as they are, or an ISBN-10 moved under 978.</summary>
    public class ISBN : EAN13
    {
        protected override string Normalize(string data)
        {
            data = (data ?? "").Replace("-", "");
            if (data.Length == 9 || data.Length == 10)
                return "978" + data.Substring(0, 9);
            return data.StartsWith("978") || data.StartsWith("979") ? data : "";
        }
    }

    /// <summary>UPC-A: 11 digits (the check digit is added) or 12.</summary>
    public class UPCA : EAN13
    {
        /// <summary>Adds the check digit to an 11-digit code.</summary>
        public string CompleteShortCode(string data)
        {
            return data + CheckDigit(data);
        }

        protected override string Normalize(string data)
        {
            data = data ?? "";
            // A UPC-A is an EAN-13 whose first digit is 0.
            return data.Length == 11 || data.Length == 12 ? "0" + data : "";
        }

        protected override bool IsLongBar(int module)
        {
            // The first and last digits' bars run long too.
            return base.IsLongBar(module) || module < 10 || module >= 85;
        }

        protected override void DrawDigits(Graphics g, string code, float fw, float m, float y)
        {
            string upc = code.Substring(1);
            using (SolidBrush b = new SolidBrush(ForeColor))
            {
                g.DrawString(upc.Substring(0, 1), LabelFont, b, 0, y, StringFormat.GenericTypographic);
                g.DrawString(upc.Substring(11, 1), LabelFont, b, fw + 95 * m, y, StringFormat.GenericTypographic);
            }
            DrawTextSection(g, upc.Substring(1, 5), fw + 10 * m, 35 * m, y);
            DrawTextSection(g, upc.Substring(6, 5), fw + 50 * m, 35 * m, y);
        }
    }

    /// <summary>ITF-14: 13 digits (the check digit is added) or 14, interleaved 2 of 5.</summary>
    public class ITF14 : Symbology
    {
        // Quiet zone each side, in modules.
        private const int QuietZone = 10;

        /// <summary>The size at Magnify: the bars and quiet zones wide, Heigth high.</summary>
        public Size MeasureNaturalSize(string data)
        {
            int digits = (data ?? "").Length == 13 ? 14 : (data ?? "").Length;
            // Start 4 modules, 9 a digit, stop 5 (wide bars are 3 modules).
            int modules = 4 + 9 * digits + 5 + 2 * QuietZone;
            return new Size((int)Math.Ceiling(modules * Module), (int)Heigth);
        }

        /// <summary>The code drawn to fill width x height.</summary>
        public Bitmap GetCodeImage(string data, int width, int height)
        {
            string code = data ?? "";
            if (code.Length == 13)
                code += (char)('0' + EAN13.CheckDigit(code));
            bool[] pattern;
            try
            {
                if (code.Length != 14)
                    return null;
                pattern = new ITFWriter().encode(code);
            }
            catch (ArgumentException)
            {
                return null;
            }
            float m = (float)width / (pattern.Length + 2 * QuietZone);
            Graphics g;
            Bitmap image = NewImage(width, height, out g);
            using (g)
            {
                int band = TextBand;
                DrawBars(g, pattern, QuietZone * m, m, i => true, height - band, height - band);
                if (IncludeLabel && band > 0)
                    DrawTextSection(g, code, QuietZone * m, pattern.Length * m, height - LabelFont.Height);
            }
            return image;
        }
    }
}
