/*
 * Builds, draws, prints and saves a barcode shape for the label designer. GenerateImage reads the
 * first data source value and encodes it with the symbology chosen by type. It can add a
 * human-readable label, caches the result in encodeImage, then sizes Rectangle from the image
 * width and the height field, swapping the two at 90 and 270 degrees. Draw paints that cached
 * image, while DrawPrint and NorviTraGenerateImage each encode fresh images from their own input.
 * MoveHandleTo turns handle drags into new zoom values and rebuilds the image, and the stream and
 * XML methods store the settings under shared key names.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BarcodeLib;
using BarcodeLib.Symbologies;
using System.Data;
using DrawToolLib.Hepler;

using ZXing.Common;
using System.Linq;
using System.Xml.Serialization;


namespace DrawToolLib
{
    /// <summary>
    /// Summary description for DrawLibrary.
    /// </summary>
    public partial class DrawLibrary : DrawBarcode
    {
        /// <summary>
        /// Key prefixes shared by the stream and XML methods. The stream methods append the order
        /// number, so entry Zoom for object 3 is stored as "Zoom3".
        /// </summary>
        protected const string entryHeight = "Height";
        protected const string entryZoom = "Zoom";
        protected const string entryType = "BarcodeType";
        protected const string entryChkgenerate = "HasLabel";
        protected const string entryDisplaPosition = "DisplaPosition";
        protected const string entryLocaltype = "Localtype";
        protected const string entryFont = "Font";
        protected const string entryBarcodeImage = "BarcodeImage";
        protected const string entryOriginalSize = "OrgSize";
        public bool TextVisible{ get; set; }
        public string RawData { get; set; }

        private BarcodeLib.TYPE type;
        /// <summary>
        /// Last built barcode image. Draw paints it, Clone hands the same reference to the copy,
        /// and the save methods store it. Each GenerateImage branch keeps the previous image when
        /// its encoder returns null.
        /// </summary>
        private Image encodeImage;
        /// <summary>
        /// Width from the last GenerateImage run; MoveHandleTo divides by it to turn a drag
        /// distance into a zoom step.
        /// </summary>
        private int originalSize;
        private bool chkgenerate;
        /// <summary>
        /// Label alignment under the bars: 1 left, 2 centered, 3 right. In GenerateImage any other
        /// value draws no label text.
        /// </summary>
        private int displaPosition;
        private BarcodeLib.LabelPositions localtype;
        private Color foreColor= Color.Black;
        private Color backColor = Color.White;
        private Font font = new Font("Arial", 10, FontStyle.Regular);
        /// <summary>
        /// Scale factor. For the generic symbologies the encoded width is multiplied by zoom / 3,
        /// so 3 keeps the native width. GenerateImage raises values below 1 to 1.
        /// </summary>
        private int zoom;
        /// <summary>
        /// Total height in pixels: the bars plus the label band when the label is shown.
        /// </summary>
        private int height;
        /// <summary>
        /// Gap in pixels between the bars and the label text.
        /// </summary>
        private int textSpacing;
        private SolidBrush bru = new SolidBrush(Color.FromArgb(125, Color.Red));
        /// <summary>
        /// Together with maxsize, this bounds the zoom a handle drag may choose in MoveHandleTo: 2
        /// to 40 inclusive.
        /// </summary>
        private int BarcodeMinimumSize = 2;
        private int maxsize = 40;

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public DrawLibrary() : this(0, 0) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="DrawLibrary"/> class with the given start point.
        /// </summary>
        /// <param name="x">Start horizontal position.</param>
        /// <param name="y">Start vertical position.</param>
        public DrawLibrary(int x, int y)
            : base(x, y)
        {
            KeyName = "BarCode";
            Initialize();

        }
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
        /// <summary>
        /// Creates an exact copy of this DrawLibrary object.
        /// </summary>
        /// <returns>The new DrawLibrary object.</returns>
        public override DrawObject Clone()
        {
            // Copies the settings field by field into a fresh object. DataSource and
            // DataSourceList are cloned, so edits to the copy's sources do not reach this object.
            // Font and encodeImage are assigned by reference, so both objects hold the same
            // instances.
            DrawLibrary drawBarcode = new DrawLibrary();
            drawBarcode.Rectangle = Rectangle;
            drawBarcode.Data = Data;
            // A null DataSource becomes an empty ComDataSource on the copy rather than null.
            drawBarcode.DataSource = DataSource != null ? DataSource.Clone() : new ComDataSource();
            drawBarcode.InitialValue = InitialValue;
            drawBarcode.AddedValue = AddedValue;
            drawBarcode.EndValue = EndValue;
            drawBarcode.IntervalValue = IntervalValue;     
            drawBarcode.BarCodeHight = this.BarCodeHight;
            drawBarcode.Key = Key;
            drawBarcode.Type = Type;
            drawBarcode.Chkgenerate = Chkgenerate;
            drawBarcode.DisplaPosition = DisplaPosition;
            drawBarcode.Localtype = Localtype;
            drawBarcode.AngleRound = AngleRound;
            drawBarcode.Font = Font;
            drawBarcode.Zoom = Zoom;
            drawBarcode.DataSourceList = DrawToolLib.Hepler.UtilsHelper.CloneDataSourceList(DataSourceList);
            drawBarcode.foreColor = foreColor;
            drawBarcode.backColor = backColor;
            drawBarcode.textSpacing = textSpacing;
            drawBarcode.height = height;
            drawBarcode.encodeImage = this.encodeImage;
            FillDrawObjectFields(drawBarcode);
            return drawBarcode;

        }

        /// <summary>
        /// Draws this object onto a Graphics object.
        /// </summary>
        /// <param name="g">A Graphics object.</param>
        public override void Draw(Graphics g, int point)
        {
            // Nothing is drawn until GenerateImage has produced an image at least once.
            if (encodeImage == null) return;

            //NOTE: The barcode is not scaled with "g.ScaleTransform(z, z);" because that gives a poor 
            //      print quality; it is drawn with "g.DrawImage();" into a rectangle set in this method. 

            Rectangle r;

            // With point 0 the image goes on the canvas at the normalized form of Rectangle. Any
            // other value draws from the origin (0,0) with the rectangle's width and height.
            if (point == 0)
            {
                r = DrawRectangle.GetNormalizedRectangle(Rectangle);
            }
            else
            {
                r = new Rectangle(0, 0, Rectangle.Width, Rectangle.Height);
            }
            // The rotation is applied to a copy, so encodeImage itself stays upright for later
            // draws, saves and rotations. Only 0, 90, 180 and 270 are handled; any other
            // AngleRound draws nothing.
            Bitmap bit = new Bitmap(encodeImage);
            switch (AngleRound)
            {
                case 0:
                    g.DrawImage(bit, r.X, r.Y, r.Width, r.Height);
                    break;
                case 90:
                    bit.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    g.DrawImage(bit, r.X, r.Y, r.Width, r.Height);
                    break;
                case 180:
                    bit.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    g.DrawImage(bit, r.X, r.Y, r.Width, r.Height);
                    break;
                case 270:
                    bit.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    g.DrawImage(bit, r.X, r.Y, r.Width, r.Height);
                    break;
            }
            // The image is rebuilt after each paint from the current data and settings, which also
            // re-applies the rectangle size. The next paint and any save then see the current
            // image.
            GenerateImage();
        }

        /// <summary>
        /// Draws the human readable digits of a UPC-A code (12 digits) onto the image,
        /// using the text section drawing of the UPCA symbology.
        /// </summary>
        private static void DrawUpcaHumanReadableOverlay(UPCA upca, Bitmap encodeImage, string rawData,
            Font labelFont, Color foreColor)
        {
            // Returns without drawing when the image, the digits or the font is missing.
            if (!(encodeImage != null && rawData != null) || labelFont == null) return;

            // 11 digits are completed to the full code
            string drawdata = rawData;
            if (drawdata.Length == 11) drawdata = upca.CompleteShortCode(drawdata);

            int fw = upca.FontWidth;
            // A zero font width from the symbology, or fewer than 12 characters, leaves the image
            // unchanged; characters past the twelfth are ignored.
            if (fw <= 0 || drawdata.Length < 12) return;

            // Offsets are written for Magnify 3 and scaled by Magnify / 3. Example with fw 10 and
            // Magnify 6: res is 2, the first group starts at x 16, the second at x 110 and the
            // check digit at x 200.
            float res = upca.Magnify / 3f;

            // label top = image height - font height
            float y1 = upca.Heigth - labelFont.Height;

            using (Graphics g = Graphics.FromImage(encodeImage))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                using (SolidBrush b = new SolidBrush(foreColor))
                {
                    // number system digit
                    g.DrawString(drawdata.Substring(0, 1), labelFont, b, 0, y1);

                    // first 5 digits
                    float xFront = fw + 3 * res;
                    float yFront = 42 * res;
                    upca.DrawTextSection(g, drawdata.Substring(1, 5), xFront, yFront, y1);

                    // last 5 digits
                    float xBack = fw + 50 * res;
                    float yBack = 42 * res;
                    upca.DrawTextSection(g, drawdata.Substring(6, 5), xBack, yBack, y1);

                    // check digit
                    float xCheck = fw + 95 * res;
                    g.DrawString(drawdata.Substring(11, 1), labelFont, b, xCheck, y1);
                }
            }
       }

        /// <summary>
        /// Draws the object when printing.
        /// </summary>
        /// <param name="g">A Graphics object.</param>
        public override void DrawPrint(Graphics g, int point)
        {
            // Printing encodes PrintData afresh instead of using encodeImage, and an empty
            // PrintData prints nothing.
            if (PrintData == "")
                return;

            // pimg receives the image for the chosen symbology, and printwidth receives the width
            // it takes on the page.
            Bitmap pimg = null;
            int printwidth = 0;
            if (type == TYPE.ITF14)
            {
                // Each setting is masked to its low 8 bits before the byte cast, so a zoom of 300
                // becomes 44, and a height above 255 wraps the same way.
                ITF14 itf14 = new ITF14()
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                Size msize = itf14.MeasureNaturalSize(PrintData);
                // For a vertical barcode the image is still built in its upright form; the print
                // transform below turns it.
                pimg = itf14.GetCodeImage(PrintData, msize.Width, height);
                printwidth = pimg.Width;
            }
            else if (type == TYPE.UPCA)
            {
                UPCA upca = new UPCA
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = false, // the label is drawn by DrawUpcaHumanReadableOverlay
                    Font = font,
                };
                pimg = upca.GetCodeImage(PrintData);
                // A null image from the UPC-A encoder leaves printwidth at 0, and the method then
                // ends at the null check below.
                if (pimg == null)
                {
                    printwidth = 0;
                }
                else
                {
                    printwidth = pimg.Width;
                }

                if (Chkgenerate && pimg != null)
                    DrawUpcaHumanReadableOverlay(upca, pimg, PrintData, font, ForeColor);
            }
            else if (type == TYPE.EAN13)
            {
                // EAN-13, JAN-13 and ISBN use their encoders' built-in label here when Chkgenerate
                // is set. GenerateImage differs for EAN-13: it draws those digits itself.
                EAN13 ean13 = new EAN13
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                pimg = ean13.GetCodeImage(PrintData);
                printwidth = pimg.Width;
            }
            else if (type == TYPE.JAN13)
            {
                JAN13 jan13 = new JAN13
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                pimg = jan13.GetCodeImage(PrintData);
                printwidth = pimg.Width;
            }
            else if (type == TYPE.ISBN)
            {
                ISBN isbn = new ISBN()
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                pimg = isbn.GetCodeImage(PrintData);
                printwidth = pimg.Width;
            }
            else if (type == TYPE.DataMatrix)
            {
                // In this branch the ZXing content text is always requested, whatever Chkgenerate
                // is, and no margin option is set.
                ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
                {
                    Format = ZXing.BarcodeFormat.CODE_128,
                    Renderer = new ZXing.Rendering.BitmapRenderer { Foreground = ForeColor },
                    Options = new ZXing.Common.EncodingOptions
                    {
                        Height = height,
                        GS1Format = true,
                        PureBarcode = false
                    },
                };

                pimg = writer.Write(PrintData, zoom);
                printwidth = pimg.Width;
            }
            else
            {
                // Other symbologies go through the generic Barcode encoder. With a label, the bar
                // height leaves room for the font and the spacing; for example, height 60, font
                // height 16 and spacing 4 give bars 40 high.
                Barcode barcode = new Barcode();
                barcode.ForeColor = ForeColor;
                barcode.BackColor = BackColor;
                barcode.LabelPosition = localtype;
                if (Chkgenerate)
                {
                    pimg = (Bitmap)barcode.Encode(type, PrintData, 10, height - font.Height - textSpacing);
                }
                else
                {
                    pimg = (Bitmap)barcode.Encode(type, PrintData, 10, height);
                }
                // The printed width scales the encoded width by zoom / 3; a 150-pixel encoding at
                // zoom 2 prints 100 wide.
                if (pimg != null)
                    printwidth = pimg.Width * zoom / 3;
            }

            // Nothing is printed when the image could not be built.
            if (pimg == null)
                return;
            // w and h are the image's upright size. For the generic symbologies h is the full
            // height, so the bar image is stretched to it.
            int w = printwidth;
            int h = height;
            int x1 = Rectangle.X;
            int y = Rectangle.Y;

            // The page is rotated about the shape's top-left corner. The offsets below are in the
            // rotated frame and move the image so that, after rotation, it lies to the right of
            // and below that corner. At 90 degrees, drawing at (x, y - h) places the image across
            // x to x+h and down y to y+w.
            Matrix matrix = g.Transform;
            PointF rotationCenter = new PointF(x1, y);
            matrix.RotateAt((float)AngleRound, rotationCenter);
            g.Transform = matrix;
            // At 90 and 270 the rotation itself makes the image's width and height trade places on
            // the page, so w and h keep the image's own size.
            switch (AngleRound)
            {
                case 90:
                    y -= h;
                    break;
                case 180:
                    y -= h;
                    x1 -= w;
                    break;
                case 270:
                    x1 -= w;
                    break;
            }

            //NOTE: The barcode is not scaled with "g.ScaleTransform(z, z);" because that gives a poor 
            //      print quality; it is drawn with "g.DrawImage();" into a rectangle set in this method. 
            g.DrawImage(pimg, x1, y, w, h);
            // Rotating back by the same angle about the same point restores the page transform for
            // whatever is printed next.
            matrix.RotateAt((float)(-AngleRound), rotationCenter);
            g.Transform = matrix;
        }


        /// <summary>
        /// Generates the barcode image from the first data source value.
        /// </summary>
        public override void GenerateImage()
        {
            // Without a data source list there is no value to encode, so the image, the size and
            // the zoom stay as they are.
            if (DataSourceList == null)
            {
                return;
            }

            // A zoom of 0 or below is raised to 1 so every branch has a positive scale.
            if (zoom < 1)
            {
                zoom = 1;
            }


            // Only the first value of the list is encoded.
            string data = DrawToolLib.Hepler.UtilsHelper.GetFirstValue(DataSourceList);
            // A height of 0 is derived from the bar height plus the label band; for example,
            // BarCodeHight 40, font height 16 and spacing 4 give 60.
            if (height == 0)
            {
                height = (int)BarCodeHight + font.Height + textSpacing;
            }

            // BarCodeHight is recomputed as the space left for the bars. When that is 5 or less,
            // height is raised to the label band plus 5; for example, height 20, font height 16
            // and spacing 2 leave 2, so height becomes 23.
            if ((BarCodeHight = height - font.Height - textSpacing) <= 5)
            {
                height = font.Height + textSpacing + 5;
            }


            Bitmap pimg = null;
            int printwidth = 1;
            // Each symbology branch leaves encodeImage as it was when its encoder returns null. It
            // sets printwidth, the width later used for the rectangle and for originalSize.
            if (type == TYPE.ITF14)
            {
                ITF14 itf14 = new ITF14()
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                // The width comes from the encoder's own measurement of this value's natural size.
                Size msize = itf14.MeasureNaturalSize(data);

                pimg = itf14.GetCodeImage(data, msize.Width, height);
                if (pimg != null)
                    encodeImage = pimg;
                printwidth = encodeImage.Width;
            }
            else if (type == TYPE.UPCA)
            {
                UPCA upca = new UPCA()
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = false, // the label is drawn by DrawUpcaHumanReadableOverlay
                    Font = font,
                };
                pimg = upca.GetCodeImage(data);
                if (pimg != null)
                {
                    encodeImage = pimg;
                    printwidth = encodeImage.Width;
                }
                // pimg, not encodeImage, goes to the overlay. After a failed encoding the overlay
                // returns at its null check, and the earlier image is not drawn over.
                if (Chkgenerate && encodeImage != null)
                    DrawUpcaHumanReadableOverlay(upca, pimg, data, font, ForeColor);
            }
            else if (type == TYPE.EAN13)
            {
                EAN13 ean13 = new EAN13
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = false, // the label is drawn below
                    Font = font,
                };
                // EAN-13 is encoded without its own label. The digits are laid out below when
                // Chkgenerate is set, provided the font width and font size are non-zero and the
                // value has at least 13 characters.
                pimg = ean13.GetCodeImage(data);
                if (pimg != null) encodeImage = pimg;

                if (Chkgenerate)
                {
                    // res scales the offsets written for Magnify 3, as in the UPC-A overlay.
                    float res = ean13.Magnify / 3.0f;

                    int fw = ean13.FontWidth;
                    if (fw != 0 && ean13.FontSize != 0)
                    {
                        if (data.Length >= 13)
                        {
                            using (Graphics g = Graphics.FromImage(encodeImage))
                            using (SolidBrush b = new SolidBrush(ForeColor))
                            {
                                float x = 0;
                                float x2 = 0;

                                // The label top is the image height less one font height, so the
                                // digits sit at the bottom of the image.
                                float y1 = (int)ean13.Heigth - Font.Height;
                                g.DrawString(data.Substring(0, 1), Font, b, 0, y1);

                                x = fw;
                                x2 = fw + 50 * res;
                                char[] AR_MOJI = data.Substring(1, 6).ToCharArray();
                                SizeF sm = g.MeasureString(data.Substring(1, 6), Font, Int32.MaxValue,
                                                           StringFormat.GenericTypographic);
                                // The six left-group digits are spread over the span from fw to fw
                                // + 50 * res in seven gaps. Example: at Magnify 3 (res 1) with a
                                // measured width of 42, fwide is 6 and blank is about 1.14, so
                                // digit k starts at fw + 7.14 k + 1.14.
                                float fwide = sm.Width / 7;
                                float blank = (x2 - x - sm.Width) / 7;
                                for (int loop = 0; loop < AR_MOJI.Length; loop++)
                                {
                                    g.DrawString(AR_MOJI[loop].ToString(), Font, b, x + (blank + fwide) * loop + blank,
                                                 y1);
                                }

                                // The right group starts from fw + 46 * res and reuses the spacing
                                // measured for the left group.
                                AR_MOJI = data.Substring(7, 6).ToCharArray();
                                x = fw;
                                x2 = fw + 46 * res;
                                for (int loop = 0; loop < AR_MOJI.Length; loop++)
                                {
                                    g.DrawString(AR_MOJI[loop].ToString(), Font, b,
                                                 x2 + (blank + fwide) * loop + blank, y1);
                                }
                            }
                        }
                    }
                }
                printwidth = encodeImage.Width;
            }
            else if (type == TYPE.JAN13)
            {
                JAN13 jan13 = new JAN13
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                pimg = jan13.GetCodeImage(data);
                if (pimg != null)
                    encodeImage = pimg;
                printwidth = encodeImage.Width;
            }
            else if (type == TYPE.ISBN)
            {
                ISBN isbn = new ISBN()
                {
                    Magnify = (byte)(zoom & 0xFF),
                    Heigth = (uint)(byte)(height & 0xFF),
                    FontSize = (byte)((int)font.Size & 0xFF),
                    ForeColor = ForeColor,
                    BackColor = BackColor,
                    TextSpacing = textSpacing,
                    IncludeLabel = Chkgenerate,
                    Font = font,
                };
                pimg = isbn.GetCodeImage(data);
                if (pimg != null)
                    encodeImage = pimg;
                printwidth = encodeImage.Width;
            }
            else if (type == TYPE.DataMatrix)
            {
                // The DataMatrix type is written by ZXing with the CODE_128 format, GS1 formatting
                // and no margin, and the content text is requested only when Chkgenerate is set.
                ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
                {
                    Format = ZXing.BarcodeFormat.CODE_128,
                    Renderer = new ZXing.Rendering.BitmapRenderer { Foreground = ForeColor },
                    Options = new ZXing.Common.EncodingOptions
                    {
                        Height = height,
                        GS1Format = true,
                        PureBarcode = !Chkgenerate,
                        Margin = 0
                    },
                };
                // An empty or null value skips encoding and leaves pimg null, so the error-marker
                // path below runs on the previous image.
                if (data != null && data.Length > 0)
                {
                    pimg = writer.Write(data, zoom, 1);
                    if (pimg != null) encodeImage = pimg;

                    if (Chkgenerate)
                    {
                        // This printwidth is replaced by the image width once the label is drawn.
                        printwidth = pimg.Width * zoom / 3;
                        Graphics grap = Graphics.FromImage(encodeImage);
                        SizeF labelSize = grap.MeasureString(data, font);
                        // A white band as tall as the measured text is painted across the bottom
                        // of the image. The text is then placed at the left, center or right
                        // according to DisplaPosition.
                        grap.FillRectangle(Brushes.White, new RectangleF(new PointF(0, pimg.Height - labelSize.Height), new SizeF(pimg.Width, (int)labelSize.Height)));
                        switch (DisplaPosition)
                        {
                            case 1:
                                grap.DrawString(data, font, new SolidBrush(ForeColor), 0, pimg.Height - labelSize.Height);
                                break;
                            case 2:
                                grap.DrawString(data, font, new SolidBrush(ForeColor), (pimg.Width - labelSize.Width) / 2, pimg.Height - labelSize.Height);
                                break;
                            case 3:
                                grap.DrawString(data, font, new SolidBrush(ForeColor), pimg.Width - labelSize.Width, pimg.Height - labelSize.Height);
                                break;
                        }
                    }
                    printwidth = encodeImage.Width;
                }
            }
            else
            {
                // Generic symbologies are encoded at bar height only, then copied into a new
                // image, printwidth by height, that holds both the bars and the label.
                Barcode barcode = new Barcode();
                barcode.ForeColor = ForeColor;
                barcode.BackColor = BackColor;
                barcode.LabelPosition = localtype;

                if (Chkgenerate)
                {
                    pimg = (Bitmap)barcode.Encode(type, data, 10, height - font.Height - textSpacing);
                }
                else
                {
                    pimg = (Bitmap)barcode.Encode(type, data, 10, height);
                }

                if (pimg != null)
                {
                    // printwidth scales the encoded width by zoom / 3: 150 pixels stay 150 at zoom
                    // 3 and become 300 at zoom 6.
                    printwidth = pimg.Width * zoom / 3;
                    encodeImage = new Bitmap(printwidth, height);
                    Graphics grap = Graphics.FromImage(encodeImage);
                    PointF point = new PointF(0, pimg.Height);
                    // The strip below the bars, font height plus spacing tall, is filled white for
                    // the label.
                    grap.FillRectangle(Brushes.White,
                                       new RectangleF(point, new SizeF(printwidth, font.Height + textSpacing)));
                    // Nearest-neighbour sampling keeps the bar edges sharp when the width is
                    // stretched or shrunk; zoom 2 uses the Graphics default mode.
                    if (zoom != 2)
                        grap.InterpolationMode = InterpolationMode.NearestNeighbor;
                    grap.DrawImage(pimg, 0, 0, printwidth, pimg.Height);
                    if (Chkgenerate)
                    {
                        SizeF labelSize = grap.MeasureString(data, font);
                        // The label starts textSpacing pixels below the bars.
                        switch (DisplaPosition)
                        {
                            case 1:
                                grap.DrawString(data, font, new SolidBrush(ForeColor), 0, pimg.Height + textSpacing);
                                break;
                            case 2:
                                grap.DrawString(data, font, new SolidBrush(ForeColor),
                                                (printwidth - labelSize.Width) / 2, pimg.Height + textSpacing);
                                break;
                            case 3:
                                grap.DrawString(data, font, new SolidBrush(ForeColor), printwidth - labelSize.Width,
                                                pimg.Height + textSpacing);
                                break;
                        }
                    }
                }
            }

            // originalSize records this width for the zoom math in MoveHandleTo.
            originalSize = printwidth;

            // When this run produced no image, a copy of the previous image is marked with the
            // error icon, and the rectangle is sized to that copy. The icon is at most 32 pixels
            // square and at most half the image height. With no previous image the method ends
            // here.
            if (pimg == null)
            {
                if (encodeImage == null) return;
                Bitmap pimg2 = new Bitmap(encodeImage.Width, encodeImage.Height);
                Graphics g2 = Graphics.FromImage(pimg2);
                g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                int nn = pimg2.Height/2 > 32 ? 32 : pimg2.Height/2;
                g2.DrawImage(encodeImage, 0, 0);
                g2.DrawImage(DrawResource.symeDex_Error,
                             new Rectangle((encodeImage.Width - 32) / 2, (encodeImage.Height - 32) / 2,
                                           nn, nn));
                encodeImage = pimg2;
                if (AngleRound % 180 == 0)
                    SetRectangle(Rectangle.X, Rectangle.Y, encodeImage.Width, encodeImage.Height);
                else
                    SetRectangle(Rectangle.X, Rectangle.Y, encodeImage.Height, encodeImage.Width);
            }
            else
            {
                // Otherwise the rectangle takes printwidth by height, swapped at 90 and 270
                // degrees; width 120 and height 60 at 90 degrees give a rectangle 60 wide and 120
                // tall.
                if (AngleRound % 180 == 0)
                    SetRectangle(Rectangle.X, Rectangle.Y, printwidth, height);
                else
                    SetRectangle(Rectangle.X, Rectangle.Y, height, printwidth);

            }

        }



        /// <summary>
        /// Draws the barcode described by the given attribute directly onto a Graphics object.
        /// </summary>
        public void NorviTraGenerateImage(Hepler.AttributeHepler.Attribute barCode, Graphics _g)
        {
            // Draws straight onto the caller's Graphics from the attribute's values. The local
            // encodeImage hides the field, so the cached image and Rectangle are not changed. An
            // empty value draws nothing. A missing font is filled in on the attribute from this
            // object's Font, or else from the system default.
            if (string.IsNullOrEmpty(barCode.Data)) return;
            if (barCode.Font == null) barCode.Font = Font ?? SystemFonts.DefaultFont;

            bool showReadableChars = barCode.HasLabel;
            Font overrideFont = barCode.Font;
            int labelGap = barCode.TextSpacing;

            // The bar height follows the attribute's Height at 0 or 180 degrees and its Width at
            // 90 or 270, because the image is turned afterwards. A value of 0 or less becomes 40.
            int barcodeHeight = barCode.AngleRound % 180 == 0 ? barCode.Height : barCode.Width;
            if (barcodeHeight <= 0) barcodeHeight = 40;
            // safeZoom, which is at least 1, drives the generic branch's scaling and the final
            // choice of interpolation. The symbology branches read barCode.Zoom directly.
            int safeZoom = Math.Max(1, barCode.Zoom);

            Bitmap encodeImage = null;

            BarcodeLib.Symbologies.EAN13 ean13 = new BarcodeLib.Symbologies.EAN13();
            BarcodeLib.Symbologies.UPCA upca = new BarcodeLib.Symbologies.UPCA();

            switch (barCode.Type)
            {
                case BarcodeLib.TYPE.ITF14:
                    BarcodeLib.Symbologies.ITF14 itf14 = new BarcodeLib.Symbologies.ITF14()
                    {
                        Magnify = (byte)(barCode.Zoom & 0xFF),
                        Heigth = (uint)(byte)(barcodeHeight & 0xFF),
                        FontSize = (byte)((int)barCode.Font.Size & 0xFF),
                        IncludeLabel = barCode.HasLabel,
                        ForeColor = barCode.ForeColor,
                        TextSpacing = barCode.TextSpacing,
                        Font = barCode.Font,
                    };

                    Size msize = itf14.MeasureNaturalSize(barCode.Data);
                    encodeImage = itf14.GetCodeImage(barCode.Data, msize.Width, barcodeHeight);
                    break;

                case BarcodeLib.TYPE.UPCA:
                    upca.Magnify = (byte)(barCode.Zoom & 0xFF);
                    upca.Heigth = (byte)(barcodeHeight & 0xFF);
                    upca.FontSize = (byte)((int)barCode.Font.Size & 0xFF);
                    upca.IncludeLabel = false;
                    upca.ForeColor = barCode.ForeColor;
                    upca.TextSpacing = barCode.TextSpacing;
                    upca.Font = barCode.Font;
                    encodeImage = upca.GetCodeImage(barCode.Data);
                    // The UPC-A digits are drawn by the same overlay that GenerateImage and
                    // DrawPrint use.
                    if (barCode.HasLabel && encodeImage != null)
                        DrawUpcaHumanReadableOverlay(upca, encodeImage, barCode.Data,
                                                     barCode.Font, barCode.ForeColor);
                    break;

                case BarcodeLib.TYPE.EAN13:
                    ean13.Magnify = (byte)(barCode.Zoom & 0xFF);
                    ean13.Heigth = (uint)(byte)(barcodeHeight & 0xFF);
                    ean13.FontSize = (byte)((int)barCode.Font.Size & 0xFF);
                    ean13.IncludeLabel = false; // the label is drawn below
                    ean13.ForeColor = barCode.ForeColor;
                    ean13.TextSpacing = barCode.TextSpacing;
                    // This assignment also replaces this object's Font with the attribute's font;
                    // the JAN-13, ISBN and default branches do the same.
                    ean13.Font = (Font = barCode.Font);
                    encodeImage = ean13.GetCodeImage(barCode.Data);
                    if (showReadableChars && encodeImage != null)
                    {
                        float res = ean13.Magnify / 3.0f;

                        int fw = ean13.FontWidth;
                        // The digit layout matches the EAN-13 label drawn in GenerateImage.
                        if (fw != 0 && ean13.FontSize != 0 && barCode.Data.Length >= 13)
                        {
                            using (Graphics g = Graphics.FromImage(encodeImage))
                            using (SolidBrush b = new SolidBrush(barCode.ForeColor))
                            {
                                float x = 0;
                                float x2 = 0;
                                float y1 = (int)ean13.Heigth - barCode.Font.Height;
                                g.DrawString(barCode.Data.Substring(0, 1), barCode.Font, b, 0, y1);

                                x = fw;
                                x2 = fw + 50 * res;
                                char[] AR_MOJI = barCode.Data.Substring(1, 6).ToCharArray();
                                SizeF sm = g.MeasureString(barCode.Data.Substring(1, 6), barCode.Font, Int32.MaxValue,
                                                           StringFormat.GenericTypographic);
                                float fwide = sm.Width / 7;
                                float blank = (x2 - x - sm.Width) / 7;
                                for (int loop = 0; loop < AR_MOJI.Length; loop++)
                                {
                                    g.DrawString(AR_MOJI[loop].ToString(), barCode.Font, b, x + (blank + fwide) * loop + blank,
                                                 y1);
                                }

                                AR_MOJI = barCode.Data.Substring(7, 6).ToCharArray();
                                x = fw;
                                x2 = fw + 46 * res;
                                for (int loop = 0; loop < AR_MOJI.Length; loop++)
                                {
                                    g.DrawString(AR_MOJI[loop].ToString(), barCode.Font, b,
                                                 x2 + (blank + fwide) * loop + blank, y1);
                                }
                            }
                        }
                    }
                    break;

                case BarcodeLib.TYPE.JAN13:
                    BarcodeLib.Symbologies.JAN13 jan13 = new BarcodeLib.Symbologies.JAN13();
                    jan13.Magnify = (byte)(barCode.Zoom & 0xFF);
                    jan13.Heigth = (uint)(byte)(barcodeHeight & 0xFF);
                    jan13.FontSize = (byte)((int)barCode.Font.Size & 0xFF);
                    jan13.IncludeLabel = barCode.HasLabel;
                    jan13.ForeColor = barCode.ForeColor;
                    jan13.TextSpacing = barCode.TextSpacing;
                    jan13.Font = Font = barCode.Font;

                    encodeImage = jan13.GetCodeImage(barCode.Data);
                    break;

                case BarcodeLib.TYPE.ISBN:
                    BarcodeLib.Symbologies.ISBN isbn = new BarcodeLib.Symbologies.ISBN();
                    isbn.Magnify = (byte)(barCode.Zoom & 0xFF);
                    isbn.Heigth = (uint)(byte)(barcodeHeight & 0xFF);
                    isbn.FontSize = (byte)((int)barCode.Font.Size & 0xFF);
                    isbn.IncludeLabel = barCode.HasLabel;
                    isbn.ForeColor = barCode.ForeColor;
                    isbn.TextSpacing = barCode.TextSpacing;
                    isbn.Font = Font = barCode.Font;

                    encodeImage = isbn.GetCodeImage(barCode.Data);
                    break;
                case BarcodeLib.TYPE.DataMatrix:

                    // When the label is shown, ZXing is asked for its content text. The bottom
                    // band is then painted white and the text is drawn again in overrideFont.
                    ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
                    {
                        Format = ZXing.BarcodeFormat.CODE_128,
                        Renderer = new ZXing.Rendering.BitmapRenderer { Foreground = barCode.ForeColor },
                        Options = new ZXing.Common.EncodingOptions
                        {
                            Height = barcodeHeight,
                            GS1Format = true,
                            PureBarcode = !showReadableChars,
                            Margin = 0
                        },
                    };
                    encodeImage = writer.Write(barCode.Data, barCode.Zoom, 1);
                    // Here the label is left-aligned for DisplaPosition 1 and for any value other
                    // than 2 or 3.
                    if (showReadableChars && encodeImage != null)
                    {
                        using (Graphics grap = Graphics.FromImage(encodeImage))
                        using (SolidBrush b = new SolidBrush(barCode.ForeColor))
                        {
                            SizeF labelSize = grap.MeasureString(barCode.Data, overrideFont);
                            grap.FillRectangle(Brushes.White, new RectangleF(new PointF(0, encodeImage.Height - labelSize.Height), new SizeF(encodeImage.Width, (int)labelSize.Height)));
                            float x = 0;
                            switch (barCode.DisplaPosition)
                            {
                                case 2:
                                    x = (encodeImage.Width - labelSize.Width) / 2;
                                    break;
                                case 3:
                                    x = encodeImage.Width - labelSize.Width;
                                    break;
                            }
                            grap.DrawString(barCode.Data, overrideFont, b, x, encodeImage.Height - labelSize.Height);
                        }
                    }
                    break;
                default:

                    BarcodeLib.Barcode barcode = new BarcodeLib.Barcode();
                    barcode.LabelFont = overrideFont;
                    Font = overrideFont;
                    barcode.ForeColor = barCode.ForeColor;
                    barcode.BackColor = BackColor;
                    barcode.LabelPosition = localtype;

                    // The bar height leaves room for the label and is at least 5; for example,
                    // barcodeHeight 60, font height 16 and gap 4 give 40, and a barcodeHeight of
                    // 15 gives 5.
                    int codeH = showReadableChars
                        ? Math.Max(5, barcodeHeight - overrideFont.Height - labelGap)
                        : Math.Max(5, barcodeHeight);
                    Bitmap pimg = (Bitmap)barcode.Encode(barCode.Type, barCode.Data, 10, codeH);
                    if (pimg == null)
                    {
                        break;
                    }

                    // The width scales by safeZoom / 3 and never drops below 1 pixel.
                    int printwidth = pimg.Width * safeZoom / 3;
                    if (printwidth < 1) printwidth = 1;

                    // The output image starts cleared to white, then the bars and the label are
                    // drawn on it.
                    Bitmap outImg = new Bitmap(printwidth, barcodeHeight);
                    using (Graphics grap = Graphics.FromImage(outImg))
                    {
                        grap.Clear(Color.White);
                        if (safeZoom != 2)
                            grap.InterpolationMode = InterpolationMode.NearestNeighbor;
                        grap.DrawImage(pimg, 0, 0, printwidth, pimg.Height);

                        if (showReadableChars)
                        {
                            SizeF labelSize = grap.MeasureString(barCode.Data, overrideFont);
                            using (SolidBrush b = new SolidBrush(barCode.ForeColor))
                            {
                                float labelY = pimg.Height + labelGap;
                                switch (barCode.DisplaPosition)
                                {
                                    case 1:
                                        grap.DrawString(barCode.Data, overrideFont, b, 0, labelY);
                                        break;
                                    case 2:
                                        grap.DrawString(barCode.Data, overrideFont, b, (printwidth - labelSize.Width) / 2, labelY);
                                        break;
                                    case 3:
                                        grap.DrawString(barCode.Data, overrideFont, b, printwidth - labelSize.Width, labelY);
                                        break;
                                }
                            }
                        }
                    }
                    // The encoder's intermediate image is disposed once it has been copied.
                    pimg.Dispose();
                    encodeImage = outImg;
                    break;
            }

            if (encodeImage == null) return;

            // The rotated copy is drawn at the attribute's start point. It is stretched to the
            // attribute's Width and Height when they are positive, and otherwise drawn at its own
            // size.
            Bitmap rotated = new Bitmap(encodeImage);
            switch (barCode.AngleRound)
            {
                case 90:
                    rotated.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    rotated.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    rotated.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }

            int drawWidth = barCode.Width > 0 ? barCode.Width : rotated.Width;
            int drawHeight = barCode.Height > 0 ? barCode.Height : rotated.Height;
            // The caller's interpolation mode is saved and restored after drawing, so the change
            // does not carry over to other drawing on _g.
            InterpolationMode prevInterp = _g.InterpolationMode;
            // the interpolation mode is switched to NearestNeighbor unless the zoom is 2
            if (safeZoom != 2)
                _g.InterpolationMode = InterpolationMode.NearestNeighbor;
            _g.DrawImage(rotated, barCode.StartX, barCode.StartY, drawWidth, drawHeight);
            _g.InterpolationMode = prevInterp;

            // Both images are created for this call alone and are disposed here.
            rotated.Dispose();
            encodeImage.Dispose();
        }
        /// <summary>
        /// Loads this DrawLibrary object from a serialized stream.
        /// </summary>
        /// <param name="info">The SerializationInfo object containing the data.</param>
        /// <param name="orderNumber">The order number for the object.</param>
        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            // Each value is read under the same prefix-plus-order-number key that SaveToStream
            // writes. SerializationInfo throws SerializationException for a key it lacks, so the
            // two methods must stay in step.
            encodeImage = (Bitmap)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryBarcodeImage, orderNumber), typeof(Bitmap));
            type = (TYPE)info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryType, orderNumber));
            chkgenerate = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryChkgenerate, orderNumber));
            localtype = (LabelPositions)info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryLocaltype, orderNumber));
            AngleRound = (int)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber), typeof(int));
            font = (Font)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryFont, orderNumber), typeof(Font));
            height = info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryHeight, orderNumber));
            zoom = info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryZoom, orderNumber));
            originalSize = info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryOriginalSize, orderNumber));
            AddedValue = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryAddedValue, orderNumber));
            InitialValue = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryInitialValue, orderNumber));

            EndValue = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryEndValue, orderNumber));
            IntervalValue = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryIntervalValue, orderNumber));

            // BarCodeHight and DisplaPosition are read back as strings and parsed, while
            // SaveToStream adds them as a float and an int.
            BarCodeHight = float.Parse(info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryBarCodeHight, orderNumber)));
            Key = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryKey, orderNumber));
            DisplaPosition = int.Parse(info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryDisplaPosition, orderNumber)));
            // The DataSource fields are set in place, so DataSource must already exist at this
            // point.
            this.DataSource.DataSourceType = info.GetUInt16(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceType, orderNumber));
            this.DataSource.FirstValue = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryFirstValue, orderNumber));
            this.DataSource.ColumnName = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryColumnName, orderNumber));
            this.DataSource.QuerySql = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryQuerySql, orderNumber));
            this.DataSource.ConnectionStr = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryConnectionStr, orderNumber));
            this.DataSource.TableName = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryTableName, orderNumber));
            ForeColor = Color.FromArgb(info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryForeColor, orderNumber)));
            textSpacing = info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryTextSpacing, orderNumber));
            // DataSourceList is restored from the string form produced by
            // XmlDocumentHelper.DictionaryListToString.
            DataSourceList = XmlDocumentHelper.StringToListForDictionary(info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceList, orderNumber)));

            // Base-class state is read after this class's fields.
            base.LoadFromStream(info, orderNumber);
        }


        /// <summary>
        /// Saves this DrawLibrary object to a serialized stream.
        /// </summary>
        /// <param name="info">The SerializationInfo object containing the data.</param>
        /// <param name="orderNumber">The order number for the object.</param>
        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            // The image is stored with the settings, so Draw has something to paint right after
            // LoadFromStream, which does not call GenerateImage.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryBarcodeImage, orderNumber), encodeImage);
            // type and localtype are added as enum values and read back by LoadFromStream with
            // GetInt32.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryType, orderNumber), type);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryChkgenerate, orderNumber), chkgenerate);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryLocaltype, orderNumber), localtype);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber), AngleRound);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryFont, orderNumber), font);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryHeight, orderNumber), height);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryZoom, orderNumber), zoom);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryOriginalSize, orderNumber), originalSize);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryAddedValue, orderNumber), AddedValue);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryInitialValue, orderNumber), InitialValue);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryEndValue, orderNumber), EndValue);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryIntervalValue, orderNumber), IntervalValue);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryBarCodeHight, orderNumber), BarCodeHight);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryKey, orderNumber), Key);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryDisplaPosition, orderNumber), displaPosition);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceType, orderNumber), this.DataSource.DataSourceType);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryFirstValue, orderNumber), this.DataSource.FirstValue);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryColumnName, orderNumber), this.DataSource.ColumnName);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryQuerySql, orderNumber), this.DataSource.QuerySql);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryConnectionStr, orderNumber), this.DataSource.ConnectionStr);
            // ForeColor, TextSpacing and TableName are written here, and LoadFromStream reads all
            // three.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryForeColor, orderNumber), ForeColor.ToArgb());
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryTextSpacing, orderNumber), TextSpacing);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceList, orderNumber), XmlDocumentHelper.DictionaryListToString(DataSourceList));
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", entryTableName, orderNumber), this.DataSource.TableName);

            base.SaveToStream(info, orderNumber);
        }
        public override void SaveToXML(XmlElement node)
        {
            // Writes the image, the symbology by enum name and the settings as child elements,
            // then lets the base class add its own.
            XmlDocumentHelper.AddImage2Xml(node, entryBarcodeImage, encodeImage);
            XmlDocumentHelper.AddXmlElement(node, entryType, type.ToString());
            // Only the first data source value is written, and only when the list has entries.
            if (DataSourceList != null && DataSourceList.Count > 0) XmlDocumentHelper.AddXmlElement(node, entryData, DrawToolLib.Hepler.UtilsHelper.GetFirstValue(DataSourceList));
            XmlDocumentHelper.AddXmlElement(node, entryChkgenerate, chkgenerate);
            XmlDocumentHelper.AddXmlElement(node, entryLocaltype, localtype);
            XmlDocumentHelper.AddFont2Xml(node, entryFont, font);
            XmlDocumentHelper.AddXmlElement(node, entryZoom, zoom);
            XmlDocumentHelper.AddXmlElement(node, entryOriginalSize, originalSize);
            XmlDocumentHelper.AddXmlElement(node, entryDisplaPosition, displaPosition);

            XmlDocumentHelper.AddXmlElement(node, entryForeColor, ForeColor.ToArgb());
            XmlDocumentHelper.AddXmlElement(node, entryTextSpacing, TextSpacing);
            base.SaveToXML(node);

        }
        public override void LoadFromXML(XmlNode node, DrawArea drawarea)
        {
            encodeImage = XmlDocumentHelper.ReadImage2Xml(node, entryBarcodeImage);
            try
            {
                // A missing or unknown symbology name falls back to CODE128.
                type = (TYPE)Enum.Parse(typeof(TYPE), XmlDocumentHelper.ReadXmlElement(node, entryType));
            }
            catch
            {
                type = TYPE.CODE128;
            }

            chkgenerate = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryChkgenerate));
            // The label position has no such fallback, so an unknown name throws from Enum.Parse.
            localtype = (LabelPositions)Enum.Parse(typeof(LabelPositions), XmlDocumentHelper.ReadXmlElement(node, entryLocaltype));
            AngleRound = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryAngleRound));
            font = XmlDocumentHelper.ReadFont2Xml(node, entryFont);
            height = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryHeight));
            zoom = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryZoom));
            originalSize = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryOriginalSize));
            displaPosition = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryDisplaPosition));
            // At 90 or 270 degrees the stored Width element supplies height, because the
            // rectangle's width holds the bar height when the barcode is turned.
            if (AngleRound % 180 == 90)
            {
                height = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, "Width"));
            }
            //전경색に읽기
            try
            {
                // A missing or unreadable color keeps the current ForeColor.
                ForeColor = Color.FromArgb(Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryForeColor)));
            }
            catch (Exception)
            {
            }
            //문자열간隔に읽기
            try
            {
                textSpacing = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryTextSpacing));
            }
            catch (Exception)
            {
                //문자 간격이 없으면 0이 종전형태
                textSpacing = 0;
            }
            base.LoadFromXML(node, drawarea);

            XmlDocumentHelper.AddStep2Xml(node);

            // GenerateImage runs after base.LoadFromXML and AddStep2Xml. When a data source list
            // is present, it replaces the stored image with a fresh encoding of the current data.
            GenerateImage();
        }

        /// <summary>
        /// Raises the OnDoubleClick event. Shows LibraryDialog.
        /// </summary>
        /// <param name="d">DrawArea object for drawing.</param>
        /// <param name="e">Event arguments.</param>
        public override void OnDoubleClick(DrawArea d, MouseEventArgs e)
        {
            // The dialog edits a clone, so cancelling leaves this shape unchanged.
            using (LibraryDialog dlg = new LibraryDialog(d.GraphicsList, (DrawLibrary)Clone()))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Chkgenerate = dlg.DrawLibrary.Chkgenerate;
                    Type = dlg.DrawLibrary.Type;
                    Zoom = dlg.DrawLibrary.Zoom;
                    // AngleRound is copied before Height because the Height setter picks the
                    // rectangle side from the angle.
                    AngleRound = dlg.DrawLibrary.AngleRound;

                    DataSourceList = dlg.DrawLibrary.DataSourceList;
                    ForeColor = dlg.DrawLibrary.ForeColor;
                    BackColor = dlg.DrawLibrary.BackColor;
                    TextSpacing = dlg.DrawLibrary.TextSpacing;
                    Height = dlg.DrawLibrary.Height;
                    // The image is rebuilt from the copied values before the area is redrawn.
                    GenerateImage();
                    d.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets a cursor appropriate to the given handle number.
        /// </summary>
        /// <param name="handleNumber">The handle number whose cursor is to be retrieved.</param>
        /// <returns></returns>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // In both orientations, handles 1 and 5 get NW-SE arrows, 3 and 7 get NE-SW arrows, 2
            // and 6 get vertical arrows and 4 and 8 get horizontal arrows. Any other number gets
            // the default cursor.
            if (AngleRound % 180 == 0)
            {
                switch (handleNumber)
                {
                    case 1:
                        return Cursors.SizeNWSE;
                    case 2:
                        return Cursors.SizeNS;
                    case 5:
                        return Cursors.SizeNWSE;
                    case 6:
                        return Cursors.SizeNS;
                    case 7:
                        return Cursors.SizeNESW;
                    case 8:
                        return Cursors.SizeWE;
                    case 3:
                        return Cursors.SizeNESW;
                    case 4:
                        return Cursors.SizeWE;
                    default:
                        return Cursors.Default;
                }
            }
            else
            {
                switch (handleNumber)
                {
                    case 1:
                        return Cursors.SizeNWSE;
                    case 2:
                        return Cursors.SizeNS;
                    case 3:
                        return Cursors.SizeNESW;
                    case 7:
                        return Cursors.SizeNESW;
                    case 8:
                        return Cursors.SizeWE;
                    case 5:
                        return Cursors.SizeNWSE;
                    case 6:
                        return Cursors.SizeNS;
                    case 4:
                        return Cursors.SizeWE;
                    default:
                        return Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Draw the object tracker.
        /// </summary>
        /// <param name="g">Graphics object to draw on.</param>
        public override void DrawTracker(Graphics g)
        {

            // Handles are drawn only for a selected shape, as one filled circle per handle from 1
            // to HandleCount. The brush is black by default, translucent gray when locked (checked
            // first), and translucent red when this is the first selected shape.
            if (!Selected)
                return;
            SolidBrush b = new SolidBrush(Color.Black);

            if (Lock)
                b = new SolidBrush(Color.FromArgb(125, Color.Gray));
            else if (FirstSelected)
                b = new SolidBrush(Color.FromArgb(125, Color.Red));
            for (int f = 1; f <= HandleCount; ++f)
            {
                g.FillEllipse(b, GetHandleRectangle(f));
            }
            b.Dispose();
            bru.Dispose();
        }
        /// <summary>
        /// Moves a handle and resizes the barcode by changing its zoom.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="handleNumber"></param>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            try
            {
                // When no width has been recorded yet, the image height serves as the divisor.
                if (originalSize == 0)
                    originalSize = encodeImage.Height;
                // x, y, x2 and y2 start as the current edges. Each handle changes only the edges
                // it owns, and the rectangle is rebuilt from them at the end.
                int x = Rectangle.Left;
                int y = Rectangle.Top;
                int x2 = Rectangle.Right;
                int y2 = Rectangle.Bottom;


                int zoomtemp = zoom;
                // Upright (0 or 180 degrees), handles 1, 3, 4, 5, 7 and 8 change the zoom from the
                // horizontal drag, while 2 and 6 only move the top or bottom edge. A candidate
                // zoom is accepted only if it differs from the current one and lies between
                // BarcodeMinimumSize and maxsize.
                if (AngleRound % 180 == 0)
                {
                    switch (handleNumber)
                    {
                        case 1:
                            if (Math.Abs(x - point.X) * zoom >= originalSize)
                            {
                                // Dragging past the left edge adds whole zoom steps: left edge
                                // 100, pointer at 0, zoom 2 and originalSize 200 give 100 * 2 /
                                // 200 + 2 = 3.
                                zoomtemp = ((x - point.X) * zoom / originalSize) + zoom;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    // The left edge moves so that the right edge stays put at the
                                    // new image width.
                                    x = x2 - encodeImage.Width;
                                }
                            }
                            y = point.Y;
                            break;
                        case 2:
                            y = point.Y;
                            break;
                        case 3:
                            if (Math.Abs(point.X - x2) * zoom / originalSize >= 1)
                            {
                                // The new zoom is proportional to the distance from the left edge:
                                // edge 100, pointer at 400, zoom 2 and originalSize 200 give 300 *
                                // 2 / 200 = 3.
                                zoomtemp = (point.X - x) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    x2 = point.X + encodeImage.Width;
                                }
                            }
                            y = point.Y;
                            break;
                        case 4:
                            if (Math.Abs(point.X - x2) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (point.X - x) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    x2 = point.X + encodeImage.Width;
                                }
                            }
                            break;
                        case 5:
                            if (Math.Abs(point.X - x2) * zoom /originalSize >= 1)
                            {
                                zoomtemp = (point.X - x) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    x2 = point.X + encodeImage.Width;

                                }
                            }
                            y2 = point.Y;
                            break;
                        case 6:
                            y2 = point.Y;
                            break;
                        case 7:
                            if (Math.Abs(x - point.X) * zoom  >= originalSize)
                            {
                                // Handle 7 measures from the right edge x2 to the pointer instead.
                                zoomtemp = (x2 - point.X) * zoom/ originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    x = x2 - encodeImage.Width;
                                }
                            }
                            y2 = point.Y;
                            break;
                        case 8:
                            if (Math.Abs(x - point.X) * zoom >= originalSize)
                            {
                                // Handle 8 applies the new zoom directly, capped at maxsize,
                                // without the minimum and change checks of the other handles.
                                zoom = ((x - point.X) * zoom / originalSize) + zoom;
                                zoom = zoom <= maxsize ? zoom : maxsize;
                                GenerateImage();
                                x = x2 - encodeImage.Width;
                            }
                            break;
                    }

                    // Upright, the vertical span between the edges becomes the new total height.
                    height = Math.Abs(y2 - y);

                }
                else
                {
                    // Turned (90 or 270 degrees), the zoom follows vertical drags because the
                    // barcode's length runs down the page. Handles 1 to 3 measure from the bottom
                    // edge, 5 to 7 from the top, and 4 and 8 only move the right or left edge.
                    // After a new zoom, the image width sets the moved edge.
                    switch (handleNumber)
                    {
                        case 1:
                            if (Math.Abs(y2 - point.Y) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (y2 - point.Y) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    y = y2 - encodeImage.Width;
                                }
                            }
                            x = point.X;
                            break;
                        case 2:
                            if (Math.Abs(y2 - point.Y) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (y2 - point.Y) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    y = y2 - encodeImage.Width;
                                }
                            }
                            break;
                        case 3:
                            if (Math.Abs(y2 - point.Y) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (y2 - point.Y) * zoom /originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    y = y2 - encodeImage.Width;
                                }
                            }
                            x2 = point.X;
                            break;
                        case 4:
                            x2 = point.X;
                            break;
                        case 5:
                            if (Math.Abs(point.Y - y2) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (point.Y - y) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    y2 = y + encodeImage.Width;
                                }
                            }
                            x2 = point.X;
                            break;
                        case 6:
                            if (Math.Abs(point.Y - y2) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (point.Y - y) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    y2 = y + encodeImage.Width;
                                }
                            }
                            break;
                        case 7:
                            if (Math.Abs(point.Y- y2 ) * zoom / originalSize >= 1)
                            {
                                zoomtemp = (point.Y - y) * zoom / originalSize;
                                if (zoomtemp != zoom && zoomtemp <= maxsize && zoomtemp >= BarcodeMinimumSize)
                                {
                                    zoom = zoomtemp;
                                    GenerateImage();
                                    y2 = y + encodeImage.Width;
                                }
                            }
                            x = point.X;
                            break;
                        case 8:
                            x = point.X;
                            break;
                    }

                    // Turned, the horizontal span becomes the height.
                    height = Math.Abs(x2 - x);

                }
                // The rectangle is set from the edges, then GenerateImage resizes it from the zoom
                // and height while keeping the position set here.
                SetRectangle(x, y, x2 - x, y2 - y);
                GenerateImage();
            }
            catch (Exception ex)
            {
                // Any exception, for example while encodeImage is still null, is logged with its
                // message and not rethrown.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }

        };
}
