// Stand-in for the BarcodeLib barcode library (not served by any registry here). It holds only the
// members that DrawToolLib calls. Barcode.Encode hands the symbologies ZXing.Net can write to
// ZXing.Net's writers and draws one pixel per module; for data the symbology can't hold, or for a
// symbology ZXing.Net doesn't write, it answers null, and the caller draws its error image.
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace BarcodeLib
{
    /// <summary>The symbologies a label can choose; their names are stored in the label files.</summary>
    public enum TYPE
    {
        UNSPECIFIED, UPCA, UPCE, UPC_SUPPLEMENTAL_2DIGIT, UPC_SUPPLEMENTAL_5DIGIT, EAN13, EAN8,
        Interleaved2of5, Standard2of5, Industrial2of5, CODE39, CODE39Extended, CODE39_Mod43,
        Codabar, PostNet, BOOKLAND, ISBN, JAN13, MSI_Mod10, MSI_2Mod10, MSI_Mod11, MSI_Mod11_Mod10,
        Modified_Plessey, CODE11, USD8, UCC12, UCC13, LOGMARS, CODE128, CODE128A, CODE128B,
        CODE128C, ITF14, CODE93, TELEPEN, FIM, PHARMACODE, GS1_128, DataMatrix
    }

    /// <summary>Where a caption goes relative to the bars; the names are stored in the label files.</summary>
    public enum LabelPositions
    {
        BOTTOMCENTER, BOTTOMLEFT, BOTTOMRIGHT, TOPCENTER, TOPLEFT, TOPRIGHT
    }

    public class Barcode
    {
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        public LabelPositions LabelPosition { get; set; }
        public Font LabelFont { get; set; }

        /// <summary>
        /// Draws the bars of data, one pixel per module (more when width asks for a wider image),
        /// height pixels high, with no quiet zone and no caption.
        /// </summary>
        public Image Encode(TYPE type, string data, int width, int height)
        {
            BarcodeFormat? format = ToFormat(type);
            if (format == null || string.IsNullOrEmpty(data))
                return null;
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = format.Value,
                Renderer = new BitmapRenderer { Foreground = ForeColor, Background = BackColor },
                Options = new EncodingOptions
                {
                    Width = width,
                    Height = Math.Max(1, height),
                    Margin = 0,
                    PureBarcode = true,
                    GS1Format = type == TYPE.GS1_128
                }
            };
            try
            {
                return writer.Write(data);
            }
            catch (ArgumentException)
            {
                // The data does not fit the symbology (a letter in a numeric code, a wrong length
                // or check digit).
                return null;
            }
        }

        private static BarcodeFormat? ToFormat(TYPE type)
        {
            switch (type)
            {
                case TYPE.CODE128:
                case TYPE.CODE128A:
                case TYPE.CODE128B:
                case TYPE.CODE128C:
                case TYPE.GS1_128:
                    return BarcodeFormat.CODE_128;
                case TYPE.UPCA:
                case TYPE.UCC12:
                    return BarcodeFormat.UPC_A;
                case TYPE.UPCE:
                    return BarcodeFormat.UPC_E;
                case TYPE.EAN13:
                case TYPE.JAN13:
                case TYPE.UCC13:
                case TYPE.ISBN:
                case TYPE.BOOKLAND:
                    return BarcodeFormat.EAN_13;
                case TYPE.EAN8:
                    return BarcodeFormat.EAN_8;
                case TYPE.ITF14:
                case TYPE.Interleaved2of5:
                    return BarcodeFormat.ITF;
                case TYPE.Codabar:
                    return BarcodeFormat.CODABAR;
                case TYPE.CODE39:
                case TYPE.CODE39Extended:
                case TYPE.LOGMARS:
                    return BarcodeFormat.CODE_39;
                case TYPE.CODE93:
                    return BarcodeFormat.CODE_93;
                default:
                    return null;
            }
        }
    }
}
