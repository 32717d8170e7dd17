using System;
using System.Drawing;
using System.Text;
using BarcodeLib;

namespace PrinterManager.ZPL
{
    /// <summary>
    /// ZPL指令生成
    /// ZPL commands for the objects of a label. Positions and sizes come in page units (the
    /// designer's XmlDocumentHelper.Dpi / 8 units a millimetre) and go out in dots of a printer
    /// with dpi dots an inch.
    /// </summary>
    public static class ZPLPrinterHelper
    {
        /// <summary>Page units to printer dots.</summary>
        public static int ToDots(double units, int dpi)
        {
            return (int)Math.Round(units * dpi / 25.4 / ((double)XmlDocumentHelper.Dpi / 8));
        }

        /// <summary>A box with a border thickness (as thick as its short side: filled).</summary>
        public static string ZPL_DrawRectangle(int x, int y, int thickness, int width, int height, int dpi)
        {
            return Box(x, y, thickness, width, height, dpi, "");
        }

        /// <summary>A box with rounded corners.</summary>
        public static string ZPL_DrawRoundRectangle(int x, int y, int thickness, int width, int height, int dpi)
        {
            return Box(x, y, thickness, width, height, dpi, ",B,3");
        }

        /// <summary>An ellipse (^GE) in the box.</summary>
        public static string ZPL_DrawEllipse(int x, int y, int thickness, int width, int height, int dpi)
        {
            int t = Math.Max(1, ToDots(thickness, dpi));
            return string.Format("^FO{0},{1}^GE{2},{3},{4}^FS", ToDots(x, dpi), ToDots(y, dpi),
                Math.Max(t, ToDots(width, dpi)), Math.Max(t, ToDots(height, dpi)), t);
        }

        private static string Box(int x, int y, int thickness, int width, int height, int dpi, string rounding)
        {
            int t = Math.Max(1, ToDots(thickness, dpi));
            // ^GB draws nothing narrower than its border.
            return string.Format("^FO{0},{1}^GB{2},{3},{4}{5}^FS", ToDots(x, dpi), ToDots(y, dpi),
                Math.Max(t, ToDots(width, dpi)), Math.Max(t, ToDots(height, dpi)), t, rounding);
        }

        /// <summary>
        /// A code of the designer's type whose modules are zoom page units (the magnification in
        /// dots, 1-10): ^B7 for PDF_417, ^BX (ECC 200) for DATA_MATRIX, ^B0 for AZTEC, ^BC in
        /// UCC/EAN mode height high for GS1-128, and otherwise a QR code, ^BQ with medium error
        /// correction and automatic data mode.
        /// </summary>
        public static string ZPL_DrawQrcode(int x, int y, int width, int zoom, int height, string data, int dpi, string type)
        {
            int magnification = Math.Max(1, Math.Min(10, ToDots(Math.Max(1, zoom), dpi)));
            string symbol;
            switch (type)
            {
                case "PDF_417":
                    symbol = string.Format("^BY{0}^B7N", magnification);
                    break;
                case "DATA_MATRIX":
                    symbol = string.Format("^BXN,{0},200", magnification);
                    break;
                case "AZTEC":
                    symbol = string.Format("^B0N,{0}", magnification);
                    break;
                case "GS1-128":
                    symbol = string.Format("^BY{0}^BCN,{1},Y,N,N,D", magnification, Math.Max(1, ToDots(height, dpi)));
                    break;
                default:
                    symbol = string.Format("^BQN,2,{0}", magnification);
                    data = "MA," + data;
                    break;
            }
            return string.Format("^FO{0},{1}{2}^FD{3}^FS", ToDots(x, dpi), ToDots(y, dpi), symbol, data);
        }

        /// <summary>
        /// A 1-D barcode: module width zoom/3 page units (^BY), the bars height high (less a
        /// quarter for the printed value when label), turned by angle.
        /// </summary>
        public static string ZPL_DrawBarcode(int x, int y, int width, int height, int zoom, string data, int angle, TYPE type, bool label, int dpi)
        {
            string o = angle == 90 ? "R" : angle == 180 ? "I" : angle == 270 ? "B" : "N";
            int module = Math.Max(1, Math.Min(10, ToDots(zoom / 3.0, dpi)));
            int bars = Math.Max(1, ToDots(angle % 180 == 0 ? height : width, dpi));
            if (label)
                bars -= bars / 4;
            string f = label ? "Y" : "N";
            string command;
            switch (type)
            {
                case TYPE.CODE39:
                case TYPE.CODE39Extended:
                case TYPE.CODE39_Mod43:
                    command = string.Format("^B3{0},{1},{2},{3},N", o, type == TYPE.CODE39_Mod43 ? "Y" : "N", bars, f);
                    break;
                case TYPE.LOGMARS:
                    command = string.Format("^BL{0},{1},N", o, bars);
                    break;
                case TYPE.CODE93:
                    command = string.Format("^BA{0},{1},{2},N,N", o, bars, f);
                    break;
                case TYPE.CODE11:
                    command = string.Format("^B1{0},N,{1},{2},N", o, bars, f);
                    break;
                case TYPE.EAN13:
                case TYPE.JAN13:
                case TYPE.ISBN:
                case TYPE.BOOKLAND:
                case TYPE.UCC13:
                    command = string.Format("^BE{0},{1},{2},N", o, bars, f);
                    break;
                case TYPE.EAN8:
                    command = string.Format("^B8{0},{1},{2},N", o, bars, f);
                    break;
                case TYPE.UPCA:
                case TYPE.UCC12:
                    command = string.Format("^BU{0},{1},{2},N,Y", o, bars, f);
                    break;
                case TYPE.UPCE:
                    command = string.Format("^B9{0},{1},{2},N,Y", o, bars, f);
                    break;
                case TYPE.ITF14:
                case TYPE.Interleaved2of5:
                    command = string.Format("^B2{0},{1},{2},N,N", o, bars, f);
                    break;
                case TYPE.Industrial2of5:
                    command = string.Format("^BI{0},{1},{2},N", o, bars, f);
                    break;
                case TYPE.Standard2of5:
                    command = string.Format("^BJ{0},{1},{2},N", o, bars, f);
                    break;
                case TYPE.Codabar:
                    command = string.Format("^BK{0},N,{1},{2},N,A,A", o, bars, f);
                    break;
                case TYPE.MSI_Mod10:
                case TYPE.MSI_2Mod10:
                case TYPE.MSI_Mod11:
                case TYPE.MSI_Mod11_Mod10:
                    command = string.Format("^BM{0},B,{1},{2},N,N", o, bars, f);
                    break;
                case TYPE.Modified_Plessey:
                    command = string.Format("^BP{0},N,{1},{2},N", o, bars, f);
                    break;
                case TYPE.PostNet:
                    command = string.Format("^BZ{0},{1},{2},N", o, bars, f);
                    break;
                case TYPE.GS1_128:
                    command = string.Format("^BC{0},{1},{2},N,N,D", o, bars, f);
                    break;
                default:
                    command = string.Format("^BC{0},{1},{2},N,N", o, bars, f);
                    break;
            }
            return string.Format("^FO{0},{1}^BY{2}{3}^FD{4}^FS", ToDots(x, dpi), ToDots(y, dpi), module, command, data);
        }

        /// <summary>
        /// A picture: stored in the printer as R:name.GRF (~DG, one bit a dot, dark pixels print)
        /// at width x height page units, then recalled at the position with magnification mx, my.
        /// </summary>
        public static string ZPL_DrawImage(int x, int y, int mx, int my, Bitmap image, string name, int width, int height, int dpi)
        {
            int w = Math.Max(1, ToDots(width, dpi));
            int h = Math.Max(1, ToDots(height, dpi));
            int bytesPerRow = (w + 7) / 8;
            StringBuilder hex = new StringBuilder(bytesPerRow * h * 2);
            using (Bitmap scaled = new Bitmap(image, w, h))
            {
                for (int row = 0; row < h; row++)
                {
                    for (int b = 0; b < bytesPerRow; b++)
                    {
                        int value = 0;
                        for (int bit = 0; bit < 8; bit++)
                        {
                            int col = b * 8 + bit;
                            if (col < w)
                            {
                                Color c = scaled.GetPixel(col, row);
                                if (c.A > 127 && (c.R * 30 + c.G * 59 + c.B * 11) / 100 < 128)
                                    value |= 0x80 >> bit;
                            }
                        }
                        hex.Append(value.ToString("X2"));
                    }
                }
            }
            // Printer object names are at most 8 characters: the end of the name keeps its number.
            name = string.IsNullOrEmpty(name) ? "IMAGE" : name.ToUpperInvariant();
            string graphic = "R:" + name.Substring(Math.Max(0, name.Length - 8)) + ".GRF";
            return string.Format("~DG{0},{1},{2},{3}^FO{4},{5}^XG{0},{6},{7}^FS", graphic, bytesPerRow * h, bytesPerRow, hex,
                ToDots(x, dpi), ToDots(y, dpi), Math.Max(1, mx), Math.Max(1, my));
        }
    }

    /// <summary>反色: turns a picture into its negative, keeping transparency.</summary>
    public static class Inverting
    {
        public static void process(Bitmap image)
        {
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    image.SetPixel(x, y, Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B));
                }
            }
        }
    }
}
