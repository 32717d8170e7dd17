/*
 * Renders a QR, PDF417, Data Matrix, Aztec or GS1-128 code as a cached bitmap on a label canvas,
 * with an optional black text caption above or below it. GenerateImage picks a ZXing writer from
 * the QRCodeType string and encodes the first value of DataSourceList at the current zoom. It
 * stores the bitmap in Image and resizes the object's rectangle to match, so Draw only paints the
 * cached bitmap and the caption. Loading from a serialization stream or from XML restores the
 * fields and then calls GenerateImage. Dragging a corner handle changes the integer zoom and
 * regenerates the bitmap. Each save method must use the same keys as its load method, and stream
 * keys carry the object's order number as a suffix.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Tools;using System.Drawing;
using ZXing;
using ZXing.QrCode.Internal;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.PDF417;
using ZXing.Aztec;
using DrawToolLib.Hepler;

namespace DrawToolLib
{
    /// <summary>
    /// Represents the a Barcode drawing object.
    /// </summary>
    public class DrawQRCode : DrawBarcode
    {

        //*************************************************************
        protected const string entryECLevel = "ECLevelBits";

        /// <summary>
        /// Key prefixes shared by the save and load pairs. Stream keys append the order number
        /// through InvariantCulture formatting, so entryZoom with order number 3 becomes "Zoom3";
        /// the XML methods use the bare names.
        /// </summary>
        protected const string entryZoom = "Zoom";

        
        protected const string entryOriginalSize = "OrgSize";

        protected const string entryECLevelName = "ECLevelName";

        protected const string entryECLevelordinal = "ECLevelordinal";
        //*************************************************************

        protected const string entryFont = "Font";
        /// <summary>
        /// Key for the caption alignment that the Draw switch reads as 1, 2 or 3.
        /// </summary>
        protected const string entryDisplaPosition = "DisplaPosition";
        /// <summary>
        /// The caption mode is written as an int under this key, while both loaders also accept a
        /// boolean stored under it and map true to 1 and false to 0.
        /// </summary>
        protected const string entryChkgenerate = "HasLabel";

        /// <summary>
        /// Integer scale that is passed to the writer with the content. Handle dragging keeps it
        /// between 2 and 40, but the property setter and the loaders take any value.
        /// </summary>
        private int zoom;
        private int qrCodeWidth;
        private int qrCodeHeight;
        /// <summary>
        /// Selects the writer branch in GenerateImage: "PDF_417", "DATA_MATRIX", "AZTEC" or
        /// "GS1-128", with any other value, null included, producing a QR code.
        /// </summary>
        private string qrCodeType;
        private string ecLevel;
        /// <summary>
        /// Side length of the code at zoom 1, recomputed as Rectangle.Width / zoom at the start of
        /// every handle drag and saved with the object.
        /// </summary>
        private int originalSize;

        public DrawQRCode()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Caption font used until a loader replaces it; LoadFromXML keeps this default when the
        /// stored font cannot be read.
        /// </summary>
        private System.Drawing.Font font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// 2 centers the caption under or over the code by default.
        /// </summary>
        private int displaPosition = 2;
        /// <summary>
        /// 0 matches neither case in Draw, so a new object draws no caption until this is set to 1
        /// or 2.
        /// </summary>
        private int chkgenerate = 0;
        public System.Drawing.Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
            }
        }
        /// <summary>
        /// 显示位置
        /// </summary>
        public int DisplaPosition
        {
            // Draw reads 1 as left-aligned, 2 as centered and 3 as right-aligned against the
            // bitmap width; any other value draws no caption even when Chkgenerate asks for one.
            get { return this.displaPosition; }
            set { this.displaPosition = value; }
        }
        /// <summary>
        /// 是否需要文字显示
        /// </summary>
        public int Chkgenerate
        {
            // Draw reads 2 as caption above the code and 1 as caption below it; every other value,
            // including the default 0, draws no text.
            get { return this.chkgenerate; }
            set { this.chkgenerate = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <b>DrawQRCode</b> class.
        /// </summary>
        /// <param name="x">一个 int 类型的数字，指定QRCode的左上角的 X 坐标。.</param>
        /// <param name="y">一个 int 类型的数字，指定QRCode的左上角的 Y 坐标。.</param>
        public DrawQRCode(int x, int y)
            : base(x, y)
        {
            // The key name identifies this object type; Initialize then runs after the base
            // constructor has stored the position.
            KeyName = "QRCode";
            Initialize();
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override DrawObject Clone()
        {
            // The copy starts from the default font and caption settings and is filled field by
            // field below, so any field not copied keeps the constructor's default.
            DrawQRCode nb = new DrawQRCode();
            nb.Rectangle = Rectangle;
            nb.Data = Data;
            // The bitmap is cloned rather than shared, so disposing or regenerating one object's
            // image does not touch the other's. When there is no image the copy keeps null and
            // Draw skips it.
            if (Image != null)
                nb.Image = (System.Drawing.Bitmap)Image.Clone();
            nb.Zoom = Zoom;
            nb.ECLevel = ECLevel;
            // The copy always gets a non-null DataSource: a clone of this one, or a fresh
            // ComDataSource when this one is null.
            nb.DataSource = DataSource != null ? DataSource.Clone() : new ComDataSource();
            nb.InitialValue = InitialValue;
            nb.AddedValue = AddedValue;
            nb.EndValue = EndValue;
            nb.IntervalValue = IntervalValue;
            nb.qrCodeType = this.qrCodeType;

            // The data source list is copied through the helper so that the copy encodes the same
            // first value when its image is regenerated.
            nb.DataSourceList = UtilsHelper.CloneDataSourceList(this.DataSourceList);

            // The Font instance is assigned by reference, so both objects refer to the same Font
            // object.
            nb.Font = this.Font;
            nb.DisplaPosition = this.DisplaPosition;
            nb.Chkgenerate = this.Chkgenerate;

            // Fields belonging to the base types are left to FillDrawObjectFields, which runs
            // after every QR-specific field has been set.
            FillDrawObjectFields(nb);
            return nb;
        }

        /// <summary>
        /// Draws the drawing object in its most current state.
        /// </summary>
        /// <param name="g">
        /// <i>Graphics</i> 从目标绘制的图形
        /// </param>
        /// <seealso cref="Draw"/>
        public override void Draw(System.Drawing.Graphics g,int point)
        {
         
            // Nothing is drawn, not even the caption, until GenerateImage has produced a bitmap.
            if (Image == null)
                return;
            //Since we're working with a Rectangle, we can only scale something bigger if we normalize the rectangle (a negative height/width does some wierd stuff)
            System.Drawing.Rectangle drawableRect = DrawRectangle.GetNormalizedRectangle(Rectangle);
            // The bitmap is placed at the normalized top-left corner with no destination size,
            // because GenerateImage already sized the rectangle to the bitmap and the zoom is
            // built into it.
            g.DrawImage((System.Drawing.Image)Image, drawableRect.X,drawableRect.Y);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            //draw the first value above or under the barcode
            string valueToWrite = UtilsHelper.GetFirstValue(this.DataSourceList);
            // Measuring with an unlimited width and the typographic format gives the single-line
            // text size without wrapping or extra padding, which the centering and right-alignment
            // arithmetic below depend on.
            System.Drawing.SizeF dataDimension = g.MeasureString(valueToWrite, this.font,int.MaxValue, System.Drawing.StringFormat.GenericTypographic);
            switch (chkgenerate)
            {
                // Caption above the code: the baseline offset Y - textHeight - 4 leaves a 4-pixel
                // gap between the text and the top of the bitmap.
                case 2:
                    switch (this.DisplaPosition)
                    {
                        case 1:
                            g.DrawString(valueToWrite, this.font, new SolidBrush(System.Drawing.Color.Black), (float)drawableRect.X - 2, drawableRect.Y - dataDimension.Height - 4);
                            break;
                        case 2:
                            // Centered over the bitmap. For an image 100 pixels wide and text 40
                            // wide, x = X + (100 - 40) / 2 - 2 = X + 28.
                            g.DrawString(valueToWrite, this.font, new SolidBrush(System.Drawing.Color.Black), drawableRect.X + (Image.Width - dataDimension.Width) / 2 - 2, drawableRect.Y - dataDimension.Height - 4);
                            break;
                        case 3:
                            // Right-aligned: the text ends exactly at the bitmap's right edge, X +
                            // Image.Width.
                            g.DrawString(valueToWrite, this.font, new SolidBrush(System.Drawing.Color.Black), drawableRect.X + Image.Width - dataDimension.Width, drawableRect.Y - dataDimension.Height - 4);
                            break;
                    }
                    break;
                // Caption below the code, starting 4 pixels under the bitmap's bottom edge at Y +
                // Image.Height + 4, with the same three horizontal rules as above.
                case 1:
                    switch (this.DisplaPosition)
                    {
                        case 1:
                            g.DrawString(valueToWrite, this.font, new SolidBrush(System.Drawing.Color.Black), (float)drawableRect.X - 2, (drawableRect.Y + Image.Height + 4));
                            break;
                        case 2:
                            g.DrawString(valueToWrite, this.font, new SolidBrush(System.Drawing.Color.Black), drawableRect.X + (Image.Width - dataDimension.Width) / 2 - 2, (drawableRect.Y + Image.Height + 4));
                            break;
                        case 3:
                            g.DrawString(valueToWrite, this.font, new SolidBrush(System.Drawing.Color.Black), drawableRect.X + Image.Width - dataDimension.Width, (drawableRect.Y + Image.Height + 4));
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Apply properties.
        /// </summary>
        public override void ApplyProperties()
        {
            // Applying properties rebuilds the bitmap, which also resets the rectangle to the new
            // bitmap's size.
            GenerateImage();

        }
        public override void GenerateImage()
        {
            // Any failure while building the writer or encoding, for example content the chosen
            // format cannot hold, is caught here; Image and the rectangle then keep their previous
            // values.
            try
            {
                // Only the first value of the data source list is encoded; the other entries are
                // ignored here.
                string tempData = UtilsHelper.GetFirstValue(this.DataSourceList);

                BarcodeWriter writer;
                switch (this.QRCodeType)
                {
                    // The PDF417 branch uses EncodingOptions only when it holds
                    // PDF417EncodingOptions. Otherwise it builds defaults, taking the error
                    // correction from ECLevel through GetPDF417ECLevel, so an unrecognized ECLevel
                    // gives L1.
                    case "PDF_417":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.PDF_417,
                            Options = (this.EncodingOptions as PDF417EncodingOptions ?? new PDF417EncodingOptions
                            {
                                AspectRatio = (ZXing.PDF417.Internal.PDF417AspectRatio)4,
                                ErrorCorrection = GetPDF417ECLevel(ECLevel)
                            })
                        };
                        break;
                    // Data Matrix options are always rebuilt from the content length and never
                    // taken from EncodingOptions, so the symbol size follows the text. For
                    // example, 10 characters give a 16x16 symbol.
                    case "DATA_MATRIX":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.DATA_MATRIX,
                            Options = CreateDataMatrixOptions(this.zoom, tempData)
                        };

                        break;
                    // The Aztec branch falls back to library defaults when no Aztec options are
                    // set; ECLevel is not used here.
                    case "AZTEC":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.AZTEC,
                            Options = this.EncodingOptions as AztecEncodingOptions ?? new AztecEncodingOptions
                            {
                            }
                        };
                        break;
                    // GS1-128 is encoded as CODE_128 with GS1Format on and a height of 60.
                    // PureBarcode false asks ZXing to render the human-readable text under the
                    // bars, separately from this object's own caption. Unlike the other branches,
                    // any EncodingOptions instance is accepted here, whatever its subtype.
                    case "GS1-128":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.CODE_128,
                            Options = this.EncodingOptions ?? new EncodingOptions
                            {
                                Height = 60,
                                GS1Format = true,
                                PureBarcode = false
                            }
                        };
                        break;
                    // Any type string not matched above, null included, produces a UTF-8 QR code
                    // with no quiet-zone margin and error correction mapped by GetECLevel, where
                    // unknown strings give L.
                    default:
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.QR_CODE,
                            Options = this.EncodingOptions as QrCodeEncodingOptions ?? new QrCodeEncodingOptions
                            {
                                CharacterSet = "UTF-8",
                                ErrorCorrection = GetECLevel(ECLevel),
                                Margin = 0
                            }
                        };
                        break;
                }

                // The zoom goes to the writer together with the content, so the bitmap comes out
                // already scaled and its pixel size becomes the object's size.
                Image = writer.Write(tempData, this.zoom);

                // Only the size changes; the top-left corner stays where it was, which keeps the
                // object anchored while its zoom or content changes.
                this.SetRectangle(this.Rectangle.X, this.Rectangle.Y, this.Image.Width, this.Image.Height);
            }
            catch (Exception e)
            {

                // The error is logged and the user is told through a message box, so this method
                // does not throw to its callers.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show(MultiLingual.PublicLanguage._TSDDNMTBCR);
            }
        }

        /// <summary>
        /// Generates the code image and draws it, with its optional caption, at the given position.
        /// </summary>
        public void tallenixGenerateImage(string type, string ecLevel, string tempData, int tempStartX, int tempStartY, int tempWidth, int tempHeight, int tempZoom, int hasLabel, int displaPosition, System.Drawing.Font font, System.Drawing.Graphics _g)
        {
            // Unlike GenerateImage, this takes type, level, content, zoom and caption settings as
            // arguments instead of reading fields, and draws straight onto the supplied Graphics.
            // It still overwrites this object's Image and rectangle size as a side effect.
            try
            {
                BarcodeWriter writer;
                switch (type)
                {
                    case "PDF_417":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.PDF_417,
                            Options = (this.EncodingOptions as PDF417EncodingOptions ?? new PDF417EncodingOptions
                            {
                                AspectRatio = (ZXing.PDF417.Internal.PDF417AspectRatio)4,
                                ErrorCorrection = GetPDF417ECLevel(ECLevel)
                            })
                        };
                        break;
                    case "DATA_MATRIX":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.DATA_MATRIX,
                            Options = CreateDataMatrixOptions(tempZoom, tempData)
                        };

                        break;
                    case "AZTEC":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.AZTEC,
                            Options = this.EncodingOptions as AztecEncodingOptions ?? new AztecEncodingOptions
                            {
                            }
                        };
                        break;
                    case "GS1-128":
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.CODE_128,
                            Options = this.EncodingOptions ?? new EncodingOptions
                            {
                                Height = 60,
                                GS1Format = true,
                                PureBarcode = false
                            }
                        };
                        break;
                    default:
                        writer = new BarcodeWriter
                        {
                            Format = BarcodeFormat.QR_CODE,
                            Options = this.EncodingOptions as QrCodeEncodingOptions ?? new QrCodeEncodingOptions
                            {
                                CharacterSet = "UTF-8",
                                ErrorCorrection = GetECLevel(ecLevel),
                                Margin = 0
                            }
                        };
                        break;
                }


                // The PDF417 branch above maps the ECLevel property rather than the ecLevel
                // argument; only the QR branch uses the argument.
                Image = writer.Write(tempData, tempZoom);
                this.SetRectangle(this.Rectangle.X, this.Rectangle.Y, this.Image.Width, this.Image.Height);
                // The bitmap is drawn at the given start point, not at the object's rectangle, so
                // a caller can place the code anywhere on the target.
                _g.DrawImage((System.Drawing.Image)Image, tempStartX, tempStartY);
                _g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                // The caption here is the tempData argument itself, measured the same way as in
                // Draw so that the alignment arithmetic matches.
                System.Drawing.SizeF dataDimension = _g.MeasureString(tempData, font, int.MaxValue, System.Drawing.StringFormat.GenericTypographic);
                // Same layout rules as Draw: hasLabel 2 puts the text above and 1 below, and
                // displaPosition 1, 2 or 3 aligns it left, centered or right, with 4-pixel
                // vertical gaps.
                switch (hasLabel)
                {
                    case 2:
                        switch (displaPosition)
                        {
                            case 1:
                                _g.DrawString(tempData, font, new SolidBrush(System.Drawing.Color.Black), (float)tempStartX - 2, (tempStartY - dataDimension.Height - 4));
                                break;
                            case 2:
                                _g.DrawString(tempData, font, new SolidBrush(System.Drawing.Color.Black), tempStartX + (Image.Width - dataDimension.Width) / 2 - 2, tempStartY - dataDimension.Height - 4);
                                break;
                            case 3:
                                _g.DrawString(tempData, font, new SolidBrush(System.Drawing.Color.Black), tempStartX + Image.Width - dataDimension.Width, tempStartY - dataDimension.Height - 4);
                                break;
                        }
                        break;
                    case 1:
                        switch (displaPosition)
                        {
                            case 1:
                                _g.DrawString(tempData, font, new SolidBrush(System.Drawing.Color.Black), (float)tempStartX - 2, (tempStartY + Image.Height + 4));
                                break;
                            case 2:
                                _g.DrawString(tempData, font, new SolidBrush(System.Drawing.Color.Black), tempStartX + (Image.Width - dataDimension.Width) / 2 - 2, (tempStartY + Image.Height + 4));
                                break;
                            case 3:
                                _g.DrawString(tempData, font, new SolidBrush(System.Drawing.Color.Black), tempStartX + Image.Width - dataDimension.Width, (tempStartY + Image.Height + 4));
                                break;
                        }
                        break;
                }
            }
            catch(Exception ex) { 
                // Failures are only logged, to the event log and to the simple log, with no
                // message box, so a failing code leaves the Graphics untouched past the point of
                // failure.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                SimpleLog.Log(ex.Message, "预览二维码");
            }
        }

        /// <summary>
        /// Loads the specified object from the serialization stream.
        /// </summary>
        /// <param name="info"> 包含所有序列化数据的，要填充的
        /// <i>SerializationInfo</i></param>
        /// <seealso cref="SaveToStream"/>
        public override void LoadFromStream(SerializationInfo info,int orderNumber)

        {

            // Every read builds its key as the prefix plus orderNumber, exactly as SaveToStream
            // does, so several objects can share one SerializationInfo without key clashes.
            this.ecLevel = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryECLevel, orderNumber));
            this.zoom = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryZoom, orderNumber));
            this.originalSize = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryOriginalSize, orderNumber));


            this.Key = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryKey, orderNumber));
            this.InitialValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryInitialValue, orderNumber));
            this.AddedValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryAddedValue, orderNumber));
            this.EndValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryEndValue, orderNumber));
            this.IntervalValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryIntervalValue, orderNumber));
            // Width and height are saved as ints but read back through GetString and Int32.Parse,
            // which relies on SerializationInfo converting the stored int to its string form.
            this.QRCodeWidth = Int32.Parse(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "QRCodeWidth", orderNumber)));
            this.QRCodeHeight = Int32.Parse(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "QRCodeHeight", orderNumber)));
            this.QRCodeType = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "QRCodeType", orderNumber));

            // These values are written into the existing DataSource instance.
            this.DataSource.DataSourceType = info.GetUInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryDataSourceType, orderNumber));
            this.DataSource.FirstValue = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryFirstValue, orderNumber));
            this.DataSource.ColumnName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryColumnName, orderNumber));
            this.DataSource.QuerySql = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryQuerySql, orderNumber));
            this.DataSource.ConnectionStr = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryConnectionStr, orderNumber));
            this.DataSource.TableName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryTableName, orderNumber));
            // The data source list is stored as one string built by DictionaryListToString and
            // rebuilt here with the matching helper.
            this.DataSourceList = XmlDocumentHelper.StringToListForDictionary(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryDataSourceList, orderNumber)));

            // The font is stored as a serialized Font object under the entryFont key.
            this.font = (System.Drawing.Font)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryFont, orderNumber), typeof(System.Drawing.Font));
            this.DisplaPosition = int.Parse(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryDisplaPosition, orderNumber)));
            
            // The caption mode may be stored as an int or, in older data, as a boolean. int.Parse
            // fails on a boolean's text such as "True", and the fallback then reads the boolean
            // and maps true to 1 (caption below) and false to 0 (none).
            try
            {
                this.chkgenerate = int.Parse(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryChkgenerate, orderNumber)));
            }
            catch
            {
                this.chkgenerate = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryChkgenerate, orderNumber)) ? 1 : 0;
            }
            // The base fields are restored after this type's own fields.
            base.LoadFromStream(info, orderNumber);
            // The bitmap is not serialized, so it is rebuilt last from the restored type, level,
            // zoom and data, and the rectangle is resized to it.
            this.GenerateImage();



        }

        /// <summary>
        /// Saves the DrawObject to the stream using .NET serialization
        /// </summary>
        /// <param name="info"> 要填充数据的
        /// <i>SerializationInfo</i></param>
        /// <seealso cref="LoadFromStream"/>

        public override void SaveToStream(SerializationInfo info,int orderNumber)
        {
            // The keys and values written here must match the reads in LoadFromStream; a renamed
            // key or a changed type there makes loading fail.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryECLevel, orderNumber), this.ecLevel);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryZoom, orderNumber), this.zoom);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryOriginalSize, orderNumber), this.originalSize);


            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryKey, orderNumber), this.Key);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryInitialValue, orderNumber), this.InitialValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryAddedValue, orderNumber), this.AddedValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryEndValue, orderNumber), this.EndValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryIntervalValue, orderNumber), this.IntervalValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "QRCodeWidth", orderNumber), this.QRCodeWidth);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "QRCodeHeight", orderNumber), this.QRCodeHeight);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", "QRCodeType", orderNumber), this.QRCodeType);

            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryDataSourceType, orderNumber), this.DataSource.DataSourceType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryFirstValue, orderNumber), this.DataSource.FirstValue);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryColumnName, orderNumber), this.DataSource.ColumnName);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryQuerySql, orderNumber), this.DataSource.QuerySql);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryConnectionStr, orderNumber), this.DataSource.ConnectionStr);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryTableName, orderNumber), this.DataSource.TableName);
            // The list is flattened to a single string so it fits one SerializationInfo entry, and
            // it is read back with StringToListForDictionary.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawObject.entryDataSourceList, orderNumber), XmlDocumentHelper.DictionaryListToString(this.DataSourceList));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryFont, orderNumber), this.font);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryDisplaPosition, orderNumber), this.displaPosition);
            
            // Always written as an int, even when it was loaded from a boolean, so re-saved data
            // takes the int path on the next load.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", DrawQRCode.entryChkgenerate, orderNumber), this.chkgenerate);
            // The base fields are written after this type's own entries, in the same order that
            // LoadFromStream reads them.
            base.SaveToStream(info, orderNumber);
        }

        /// <summary>
        /// save  DrawObject to xml
        /// </summary>
        public override void SaveToXML(XmlElement node)
        {

            // The XML element names are the bare constants with no order number, since each object
            // has its own node.
            XmlDocumentHelper.AddXmlElement(node, DrawQRCode.entryECLevel, this.ecLevel);
            XmlDocumentHelper.AddXmlElement(node, DrawQRCode.entryZoom, this.zoom);
            XmlDocumentHelper.AddXmlElement(node, DrawQRCode.entryOriginalSize, this.originalSize);
        
        
           XmlDocumentHelper.AddXmlElement(node, "QRCodeWidth", this.QRCodeWidth);
            XmlDocumentHelper.AddXmlElement(node, "QRCodeHeight", this.QRCodeHeight);
            // The type is written under the shared DrawObject key, which LoadFromXML reads with a
            // fallback to "QR_CODE".
            XmlDocumentHelper.AddXmlElement(node, DrawObject.entryQRCodeType, this.QRCodeType);
            // The font goes through the dedicated helper, which ReadFont2Xml in LoadFromXML reads
            // back.
            XmlDocumentHelper.AddFont2Xml(node, DrawQRCode.entryFont, this.font);
            XmlDocumentHelper.AddXmlElement(node, DrawQRCode.entryDisplaPosition, this.displaPosition);
            XmlDocumentHelper.AddXmlElement(node, DrawQRCode.entryChkgenerate, this.chkgenerate);
            base.SaveToXML(node);
            XmlDocumentHelper.AddStep2Xml(node);
        }




        /// <summary>
        /// load  DrawObject from xml
        /// </summary>
        public override void LoadFromXML(XmlNode node, DrawArea drawarea)
        {
            // The level is read under the current key first. If that read throws, it falls back to
            // an element named "ECLevel", and if that also fails the exception leaves this method.
            try
            {
                this.ecLevel = XmlDocumentHelper.ReadXmlElement(node, DrawQRCode.entryECLevel);
            }
            catch
            {
                this.ecLevel = XmlDocumentHelper.ReadXmlElement(node, "ECLevel");
            }
            
            // Zoom and original size have no fallback, so a missing or non-numeric element aborts
            // the load.
            this.zoom =Int32.Parse( XmlDocumentHelper.ReadXmlElement(node, DrawQRCode.entryZoom));
            this.originalSize = Int32.Parse(XmlDocumentHelper.ReadXmlElement(node, DrawQRCode.entryOriginalSize));
            try
            {
                this.QRCodeType = XmlDocumentHelper.ReadXmlElement(node, DrawObject.entryQRCodeType);
            }
            catch
            {
                // Without a stored type the object loads as a QR code, which is also what the
                // default branch of the writer switch produces.
                this.QRCodeType = "QR_CODE";
            }
            // A missing or unreadable font keeps the current font, the Arial 9.75 default on a new
            // object.
            try
            {
                font = XmlDocumentHelper.ReadFont2Xml(node, DrawQRCode.entryFont);
            }
            catch
            { }
            // A missing position keeps the current value, 2 (centered) on a new object.
            try
            {
                displaPosition = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, DrawQRCode.entryDisplaPosition));
            }
            catch
            { }
            // The caption mode is tried as an int, then as a boolean mapped to 1 or 0, and finally
            // set to 0 (no caption) when neither parse succeeds.
            try
            {
                chkgenerate = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, DrawQRCode.entryChkgenerate));
            }
            catch
            {
                try
                {
                    chkgenerate = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, DrawQRCode.entryChkgenerate)) ? 1 : 0;
                }
                catch
                {
                    chkgenerate = 0;
                }
            }
            // The key is read without a fallback, so a missing element aborts the load.
            this.Key = XmlDocumentHelper.ReadXmlElement(node, DrawObject.entryKey);
            base.LoadFromXML(node, drawarea);
            // Called after the base load so the bitmap is rebuilt from the restored values; the
            // rectangle then takes the bitmap's size whatever the XML held.
            this.GenerateImage();
             
          
        }

        //  Handles


        #region 这个是选中对像时加亮的区域剔除掉
        /// <summary>
        /// Returns the Cursor for the given handle
        /// </summary>
        /// <param name="handleNumber">一个Int32类型的数字，指定旋转的
        /// 方角。</param>
        /// <returns>The drawing object's handle cursor size at the request point</returns>
        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            // Handles 3 and 5 are the ones DrawTracker marks with the red brush, and they get
            // diagonal resize cursors. Every other handle number shows the default cursor.
            switch (handleNumber)
            {
                case 3 :
                    return Cursors.SizeNESW;
                case 5 :
                    return Cursors.SizeNWSE;
            
            }
            return Cursors.Default;
        }

        /// <summary>
        /// Draws tracker points for selected barcode.
        /// </summary>
        /// <param name="g"><i>Graphics</i> 从
        /// 目标绘制的图片
        /// </param>
        public override void DrawTracker(System.Drawing.Graphics g)
        {
            // Handles are only drawn for selected objects.
            if (!Selected)
                return;

            // Handles 3 and 5 use the half-transparent red brush, and the others use black or,
            // when this is the first selected object, half-transparent blue.
            SolidBrush fillBrush = new SolidBrush(Color.Black);
            SolidBrush fillBrushR = new SolidBrush(Color.FromArgb(125, Color.Red));

            // A locked object draws every handle in one half-transparent gray, because both brush
            // variables then refer to the same brush.
            if (Lock)

                fillBrush =  fillBrushR = new SolidBrush(Color.FromArgb(125, Color.Gray));
            else
                if (FirstSelected)
                     fillBrush =new SolidBrush(Color.FromArgb(125, Color.Blue));

            // Handles are numbered from 1 to HandleCount, and GetHandleRectangle supplies the
            // ellipse bounds for each.
            for (int i = 1; i <= HandleCount; i++)
            {
                if (i == 3 || i == 5)
                {
                    g.FillEllipse(fillBrushR, GetHandleRectangle(i));
                }
                else
                {
                    g.FillEllipse(fillBrush, GetHandleRectangle(i));
                }
            }
            // Both brushes are disposed here; in the locked case this is the same gray brush
            // twice.
            fillBrush.Dispose();
            fillBrushR.Dispose();
    
        }
        #endregion


      
        /// <summary>
        /// Resizes the hanle at the specified position to the new point position
        /// </summary>
        /// <param name="point">The new handle point</param>
        /// <param name="handleNumber">The handle to be resized</param>
        public override void MoveHandleTo(System.Drawing.Point point, int handleNumber)
        {
            // The current side at zoom 1 is derived from the width. For example, width 50 at zoom
            // 2 gives originalSize 25, and each zoom step then adds or removes 25 pixels per side.
            originalSize = Rectangle.Width / zoom;
            int left = Rectangle.Left;
            int top = Rectangle.Top;
            int right = Rectangle.Right;
            int bottom = Rectangle.Bottom;
            // The old zoom is kept so the rectangle and bitmap are only rebuilt when the drag
            // reaches a whole new zoom step.
            int oldZoom = zoom;
            // Handle 1 resizes around the fixed bottom-right corner, 3 around the bottom-left, 5
            // around the top-left and 7 around the top-right. Other handle numbers change nothing.
            switch (handleNumber)
            {
                case 1:
                    if (right - point.X >= originalSize && (bottom - point.Y) >= originalSize)
                    {
                        //先计算横向得到的zoom
                        int zoomX = (right - point.X) / originalSize;
                        //验证纵向的zoom,取纵向和横向中较小的那个
                        int zoomTemp = Math.Min(zoomX, (bottom - point.Y) / originalSize);
                        //验证拖动过程中是否超过规定的大小
                        if (zoomTemp != zoom && zoomTemp <= 40 && zoomTemp >= 2)
                        {
                            // The smaller of the horizontal and vertical step counts is used so
                            // the object stays square, and steps outside 2 to 40 or equal to the
                            // current zoom are ignored.
                            zoom = zoomTemp;
                            left = right - zoom * originalSize;
                            top = bottom - zoom * originalSize;
                        }
                    }
                    break;
                case 3:
                    if (point.X - left >= originalSize && (bottom - point.Y) >= originalSize)
                    {

                        int zoomX = (point.X - left) / originalSize;
                        int zoomTemp = Math.Min(zoomX, (bottom - point.Y) / originalSize);
                        if (zoomTemp != zoom && zoomTemp <= 40 && zoomTemp >= 2)
                        {
                            zoom = zoomTemp;
                            right = left + zoom * originalSize;
                            top = bottom - zoom * originalSize;
                        }
                    }
                    break;
                // For example, with originalSize 25, dragging handle 5 to left + 110, top + 80
                // gives 110 / 25 = 4 and 80 / 25 = 3. The zoom becomes 3, and right and bottom
                // move to left + 75 and top + 75.
                case 5:
                    if (point.X - left >= originalSize && (point.Y - top) >= originalSize)
                    {

                        int zoomX = (point.X - left) / originalSize;
                        int zoomTemp = Math.Min(zoomX, (point.Y - top) / originalSize);
                        if (zoomTemp != zoom && zoomTemp <= 40 && zoomTemp >= 2)
                        {
                            zoom = zoomTemp;
                            right = left + zoom * originalSize;
                            bottom = top + zoom * originalSize;
                        }
                    }
                    break;
                case 7:
                    if (right - point.X >= originalSize && (point.Y - top) >= originalSize)
                    {
                        int zoomX = (right - point.X) / originalSize;
                        int zoomTemp = Math.Min(zoomX, (point.Y - top) / originalSize);
                        if (zoomTemp != zoom && zoomTemp <= 40 && zoomTemp >= 2)
                        {
                            zoom = zoomTemp;
                            left = right - zoom * originalSize;
                            bottom = top + zoom * originalSize;
                        }
                    }
                    break;
            }
            // Positions between whole zoom steps are ignored, so the object snaps in multiples of
            // originalSize instead of following the mouse.
            if (oldZoom != zoom)
            {
                // The corners computed above are applied first, and GenerateImage then resizes the
                // rectangle to the new bitmap while keeping that top-left corner.
                SetRectangle(left, top, right - left, bottom - top);
                GenerateImage();
            }
        }

        



        /// <summary>
        /// Gets or sets the zoom factor of grid.
        /// </summary>
        public int Zoom
        {
            get
            {
                // The getter returns the stored zoom unchanged; the setter does not regenerate the
                // image, so callers must call GenerateImage or ApplyProperties to see the new
                // scale.
                return this.zoom;
            }
            set
            {
                this.zoom = value;
            }
        }



        /// <summary>
        /// Gets or sets the width of the QRCode.
        /// </summary>
        public int QRCodeWidth
        {
            get
            {
                // The width is saved and loaded with the object; GenerateImage and Draw do not
                // read it.
                return this.qrCodeWidth;
            }
            set
            {
                this.qrCodeWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the QRCode.
        /// </summary>
        public int QRCodeHeight
        {
            get
            {
                return this.qrCodeHeight;
            }
            set
            {
                this.qrCodeHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the QRCode type.
        /// Available types:QR_CODE, PDF_417, DATA_MATRIX, ...etc.
        /// </summary>
        public string QRCodeType
        {
            get
            {
                // The stored string chooses the writer branch in GenerateImage and is also passed
                // to the ZPL helper.
                return this.qrCodeType;
            }
            set
            {
                this.qrCodeType = value;
            }
        }

        /// <summary>
        /// Gets or sets the Error Correction Level for Barcode.
        /// </summary>
        public string ECLevel
        {
            get
            {
                // The same string is read in two ways: QR codes accept "Low", "Medium", "Medium
                // High" or "High", and PDF417 accepts "L0" to "L8" or "AUTO". Other formats ignore
                // it.
                return this.ecLevel;
            }
            set
            {
                this.ecLevel = value;
            }
        }

        /// <summary>
        /// 转换为ZPL语言
        /// </summary>
        /// <returns></returns>
        public override string Translate2ZPL(int dpi)
        {
            // The ZPL output covers only the code; the text caption drawn on screen is not
            // included in this command.
            StringBuilder sb = new StringBuilder();
            // Passes the zoom along with the rectangle so the printer command can scale the symbol
            // the same way the on-screen bitmap is scaled, and the type so it is the same symbol.
            sb.Append(PrinterManager.ZPL.ZPLPrinterHelper.ZPL_DrawQrcode(this.Rectangle.X, this.Rectangle.Y,
                this.Rectangle.Width, this.zoom, this.Rectangle.Height, GetData(), dpi, this.qrCodeType));
            return sb.ToString();
        }

        /// <summary>
        /// Square Data Matrix side lengths, in modules, paired by index with the capacities below.
        /// </summary>
        private static readonly int[] DataMatrixSquareSizes = new int[]
        {
            10, 12, 14, 16, 18, 20, 22, 24, 26, 32,
            36, 40, 44, 48, 52, 64, 72, 80, 88, 96,
            104, 120, 132, 144
        };

        /// <summary>
        /// Character capacity for the symbol size at the same index in DataMatrixSquareSizes. The
        /// values increase, which lets the search below stop at the first one that fits.
        /// </summary>
        private static readonly int[] DataMatrixDataCapacities = new int[]
        {
            3, 5, 8, 12, 18, 22, 30, 36, 44, 62,
            86, 114, 144, 174, 204, 280, 368, 456, 576, 696,
            816, 1050, 1304, 1558
        };

        /// <summary>
        /// Returns the smallest square size whose capacity fits charCount. For example, 10
        /// characters skip 3, 5 and 8, stop at 12 and give 16x16.
        /// </summary>
        private static ZXing.Dimension GetDataMatrixSymbolSizeByLength(int charCount)
        {
            // Empty or null content counts as one character, so it gets the smallest symbol,
            // 10x10, instead of matching no entry.
            int effectiveLen = Math.Max(1, charCount);

            for (int i = 0; i < DataMatrixDataCapacities.Length; i++)
            {
                if (DataMatrixDataCapacities[i] >= effectiveLen)
                    return new ZXing.Dimension(DataMatrixSquareSizes[i], DataMatrixSquareSizes[i]);
            }

            // Lengths above the largest capacity fall through to the largest square size, and the
            // writer then decides whether the content still fits.
            return new ZXing.Dimension(144, 144);
        }

        /// <summary>
        /// The zoom argument is not used here; scaling comes from the value passed to Write.
        /// Setting MinSize and MaxSize to the same value makes the encoder use exactly the chosen
        /// square size.
        /// </summary>
        private static DatamatrixEncodingOptions CreateDataMatrixOptions(int zoomValue, string content)
        {
            // Capacity is judged by string length in characters, so a null content is treated as
            // length 0.
            var recommendedSize = GetDataMatrixSymbolSizeByLength(content == null ? 0 : content.Length);

            // GS1 mode is always on and the shape is forced square with no margin, so Data Matrix
            // output is always a tight square bitmap.
            return new DatamatrixEncodingOptions
            {
                GS1Format = true,
                SymbolShape = SymbolShapeHint.FORCE_SQUARE,
                MinSize = recommendedSize,
                MaxSize = recommendedSize,
                Margin = 0
            };
        }

        /// <summary>
        /// Get Error Correction Level
        ///     "Low" corresponds to L
        ///     "Medium" corresponds to M
        ///     "Medium High" corresponds to Q
        ///     "High" corresponds to H
        /// </summary>
        /// <param name="eCLevel"></param>
        /// <returns></returns>
        private ErrorCorrectionLevel GetECLevel(string eCLevel)
        {
            // L is both the starting value and the result for null or unrecognized strings, so a
            // missing level still yields a valid QR code.
            ErrorCorrectionLevel retVal = ErrorCorrectionLevel.L;
            switch (eCLevel)
            {
                case "Low":
                    retVal = ErrorCorrectionLevel.L;
                    break;
                case "Medium":
                    retVal = ErrorCorrectionLevel.M;
                    break;
                case "Medium High":
                    retVal = ErrorCorrectionLevel.Q;
                    break;
                case "High":
                    retVal = ErrorCorrectionLevel.H;
                    break;
                default:
                    break;
            }

            return retVal;
        }

        private ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel GetPDF417ECLevel(string eCLevel)
        {
            // L1 is the result both for "L1", which needs no case of its own, and for null or any
            // other unrecognized string.
            ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L1;
            switch (eCLevel)
            {
                case "L0":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L0;
                    break;
                case "L2":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L2;
                    break;
                case "L3":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L3;
                    break;
                case "L4":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L4;
                    break;
                case "L5":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L5;
                    break;
                case "L6":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L6;
                    break;
                case "L7":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L7;
                    break;
                case "L8":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L8;
                    break;
                case "AUTO":
                    retVal = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.AUTO;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// GenerateImage and tallenixGenerateImage use the options held here only when their type
        /// matches the format's branch; otherwise each branch builds its own defaults. The GS1-128
        /// branch accepts any options type.
        /// </summary>
        private ZXing.Common.EncodingOptions EncodingOptions { get; set; }
    }
}
