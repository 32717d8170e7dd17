using System;
using System.Drawing;
using DrawToolLib.Hepler;
using ZXing;
using ZXing.Common;

namespace DrawToolLib
{
    /// <summary>
    /// 条码图元基类
    /// Base of the 1-D barcode and the 2-D code: the data, the generated picture and the data to
    /// print.
    /// </summary>
    public class DrawBarcode : DrawRectangle
    {
        private string printData;

        public DrawBarcode(int x, int y)
            : base(x, y, 1, 1)
        {
            KeyName = "Barcode";
            Initialize();
        }

        public override DrawObject Clone()
        {
            DrawBarcode drawBarcode = new DrawBarcode(Rectangle.X, Rectangle.Y);
            FillDrawObjectFields(drawBarcode);
            return drawBarcode;
        }

        /// <summary>The data as last typed; the drawn value comes from DataSourceList.</summary>
        public string Data { get; set; }

        public Bitmap Image { get; set; }

        /// <summary>Height of the bars alone, without the caption.</summary>
        public float BarCodeHight { get; set; }

        /// <summary>The value printed: set by a print run, else the first value of the data; "" prints nothing.</summary>
        public string PrintData
        {
            get { return printData ?? UtilsHelper.GetFirstValue(DataSourceList); }
            set { printData = value; }
        }

        /// <summary>The value sent to the printer: the data's first value, or "[column]" for a bound field.</summary>
        public string GetData()
        {
            return DataSourceList.Count > 0 ? UtilsHelper.GetFirstValue(DataSourceList) : DataSource.GetData();
        }

        /// <summary>Builds Image from the data; the rectangle follows the picture.</summary>
        public virtual void GenerateImage()
        {
        }

        public override void ApplyProperties()
        {
            GenerateImage();
        }
    }

    /// <summary>
    /// Settings that ZXing.Net's writer options don't carry, applied around BarcodeWriter.Write.
    /// </summary>
    internal static class BarcodeWriterExtensions
    {
        /// <summary>
        /// Writes contents with every module zoom pixels wide (and high, for 2-D codes), the bar
        /// colour from the writer's renderer, and textSpacing pixels between the bars and the
        /// caption of a 1-D code.
        /// </summary>
        public static Bitmap Write(this BarcodeWriter writer, string contents, int zoom, int textSpacing = 0)
        {
            EncodingOptions options = writer.Options;
            bool oneD = (writer.Format & (BarcodeFormat.QR_CODE | BarcodeFormat.DATA_MATRIX | BarcodeFormat.AZTEC | BarcodeFormat.PDF_417)) == 0;
            options.Width = 0;
            if (!oneD)
                options.Height = 0;
            // The code at one pixel a module sets the size the zoom multiplies.
            BitMatrix natural = writer.Encode(contents);
            options.Width = natural.Width * Math.Max(1, zoom);
            if (!oneD)
                options.Height = natural.Height * Math.Max(1, zoom);
            Bitmap image = writer.Write(contents);
            if (!oneD || options.PureBarcode || textSpacing <= 0)
                return image;
            // The caption is drawn in the band at the bottom; move it down by textSpacing.
            Font font = writer.Renderer is ZXing.Rendering.BitmapRenderer renderer && renderer.TextFont != null ? renderer.TextFont : new Font("Arial", 10);
            int band = Math.Min(image.Height, font.Height);
            Bitmap spaced = new Bitmap(image.Width, image.Height + textSpacing);
            using (Graphics g = Graphics.FromImage(spaced))
            {
                g.Clear(Color.White);
                Rectangle bars = new Rectangle(0, 0, image.Width, image.Height - band);
                g.DrawImage(image, bars, bars, GraphicsUnit.Pixel);
                g.DrawImage(image, new Rectangle(0, bars.Height + textSpacing, image.Width, band), new Rectangle(0, bars.Height, image.Width, band), GraphicsUnit.Pixel);
            }
            image.Dispose();
            return spaced;
        }
    }
}
