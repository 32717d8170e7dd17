/*
 * Represents a drawable label element that holds a bitmap and re-renders it into its bounding
 * rectangle for display, saving and ZPL printing. The source bitmap lives in _originalImage and
 * rendering never alters it; RenderImage builds a separate working bitmap, image, by scaling the
 * source to the rectangle and applying rotation, optional black-and-white conversion through an
 * external routine, mirroring, error-diffusion halftone and inversion. The setters for mirror,
 * inverse, halftone and display mode only store values, so ApplyProperties or RenderImage must run
 * afterwards for them to show. Both load paths, binary SerializationInfo and XML, restore the
 * settings, adjust the rectangle for quarter-turn angles and then call RenderImage. Resizing uses
 * only the top-right and bottom-right handles and can keep the aspect ratio.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Globalization;
using PrinterManager.ZPL;
using ExpandMethod;
using System.IO;

namespace DrawToolLib
{
    public class DrawImage : DrawRectangle
    {
        //xml与序列化
        private const string entryImageOriginal = "OriginalImage";
        /// <summary>
        /// Key prefixes: SaveToStream and LoadFromStream append the object's order number, so
        /// Mirror with order 3 becomes Mirror3, while the XML methods use them as element names.
        /// </summary>
        private const string entryMirror = "Mirror";
        private const string entryInverse = "Inverse";
        private const string entryHalftone = "Halftone";
        private const string entryLock = "Lock";
        private const string entryISParticipating = "ISParticipating";
        private const string entryImageFilePath = "ImageFilePath";
        /// <summary>
        /// The Definition property is stored under this key and is passed to the black-and-white
        /// routine as its threshold.
        /// </summary>
        private const string entryDefinition = "Threshold";//阈值
        private const string entryImageDisplayMode = "ImageDisplayMode";//0表示不调整，1表示黑白
        private const string entryKeepProportion = "KeepProportion";

        /// <summary>
        /// Angle the working bitmap was last rendered for; RenderImage compares it with AngleRound
        /// to decide whether to swap width and height, then updates it.
        /// </summary>
        private int _angleround;
        /// <summary>
        /// Working bitmap: Draw draws it, NorviTraDraw uses it in display mode 1, and Translate2ZPL
        /// exports it; each RenderImage replaces it.
        /// </summary>
        private System.Drawing.Bitmap image;
        /// <summary>
        /// Source bitmap; null means no picture is loaded, and both draw methods then fall back to
        /// an outline rectangle.
        /// </summary>
        private System.Drawing.Bitmap _originalImage;
        private MirrorType mirror;
        private bool inverse;
        private HalftoneType halftone;
        private bool keepProportion;

        /// <summary>
        /// Placeholder element, 1x1 at the origin.
        /// </summary>
        public DrawImage()
            : this(0, 0, 1, 1)
        {
        }

        /// <summary>
        /// Empty element with the given bounds; it has no picture until Image is set or the user
        /// double-clicks it.
        /// </summary>
        public DrawImage(int x, int y, int width, int height)
        {
            this.Rectangle = new System.Drawing.Rectangle(x, y, width, height);
            KeyName = entryImage;
            this.Initialize();
        }

        /// <summary>
        /// The rectangle takes the bitmap's own pixel size, and both bitmap fields point at the
        /// passed object until RenderImage replaces the working one; a null bitmap gives a 40x40
        /// outline placeholder instead.
        /// </summary>
        public DrawImage(int x, int y, System.Drawing.Bitmap image, bool realSize = false)
        {

            if (image != null)
            {
                // Integer division rounds the centre down, so a 101-pixel-wide image at x = 0 is
                // centred at 50.
                this.Center = new Point(x + image.Width / 2, y + image.Height / 2);
                TipText = string.Format("Image Center @ {0}, {1}", Center.X, Center.Y);
                this.image = this._originalImage = image;
                this.Rectangle = new Rectangle(x, y, image.Width, image.Height);
            }
            else
            {
                this.Rectangle = new Rectangle(x, y, 40, 40);
            }
            KeyName = entryImage;
            this.Initialize();
        }

        /// <summary>
        /// The working bitmap is deep-copied, but the copy shares the same source bitmap object, so
        /// disposing the source through one element affects both. The copy goes to
        /// FillDrawObjectFields only after these fields are set.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawImage o = new DrawImage();
            o.Rectangle = this.Rectangle;
            o.ISParticipating = this.ISParticipating;
            o.AngleRound = this.AngleRound;
            o.ImageFilePath = this.ImageFilePath;
            o.Definition = this.Definition;//阈值
            o.ImageDisplayMode = this.ImageDisplayMode;//图片显示模式
            o.mirror = this.mirror;
            o.inverse = this.inverse;
            o.halftone = this.halftone;
            o.keepProportion = this.keepProportion;
            // Copying the last rendered angle stops the clone from swapping width and height again
            // on its first RenderImage.
            o._angleround = this._angleround;
            if (image != null)
            {
                o.image = (System.Drawing.Bitmap)image.Clone();
                o._originalImage = this._originalImage;
            }

            this.FillDrawObjectFields(o);
            return o;
        }

        /// <summary>
        /// Draws the working bitmap stretched to the normalized rectangle. Unlike NorviTraDraw, it
        /// applies no offset.
        /// </summary>
        public override void Draw(Graphics g, int point)
        {
            if (_originalImage == null)
            {
                using (Pen p = new Pen(this.Color, this.PenWidth))
                {
                    g.DrawRectangle(p, DrawRectangle.GetNormalizedRectangle(Rectangle));
                }
            }
            else
            {
                g.DrawImage(image, DrawRectangle.GetNormalizedRectangle(Rectangle));
            }
        }

        /// <summary>
        /// Preview draw shifted by point. With no rotation and display mode 0 the source is drawn
        /// directly. With a rotation in mode 0, a temporary rotated clone of the source is drawn
        /// and then disposed. In mode 1 the working bitmap is drawn, and it already carries the
        /// rotation.
        /// </summary>
        public override void NorviTraDraw(Graphics g, Point point)
        {
            g.SetGDIHigh();
            //没有图片的时候画空框
            if (_originalImage == null)
            {
                using (System.Drawing.Pen pen = new System.Drawing.Pen(this.Color, this.PenWidth))
                {
                    g.DrawRectangle(pen, DrawRectangle.GetNormalizedRectangle(new System.Drawing.Rectangle(this.Rectangle.X + point.X, this.Rectangle.Y + point.Y, this.Rectangle.Width, this.Rectangle.Height)));
                }
            }
            else
            {
                if (this.AngleRound == 0 && ImageDisplayMode == 0)
                {
                    g.DrawImage(_originalImage, DrawRectangle.GetNormalizedRectangle(new System.Drawing.Rectangle(this.Rectangle.X + point.X, this.Rectangle.Y + point.Y, this.Rectangle.Width, this.Rectangle.Height)));
                }
                else
                {
                    if (ImageDisplayMode == 0)
                    {

                        System.Drawing.Bitmap _zimage = (System.Drawing.Bitmap)_originalImage.Clone();
                        // Only exactly 90, 180 and 270 rotate; any other angle draws the clone
                        // unrotated.
                        switch (this.AngleRound)
                        {
                            case 90:
                                _zimage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                break;
                            case 180:
                                _zimage.RotateFlip(RotateFlipType.Rotate180FlipNone);

                                break;
                            case 270:
                                _zimage.RotateFlip(RotateFlipType.Rotate270FlipNone);

                                break;
                        }
                        g.DrawImage(_zimage, DrawRectangle.GetNormalizedRectangle(new System.Drawing.Rectangle(this.Rectangle.X + point.X, this.Rectangle.Y + point.Y, this.Rectangle.Width, this.Rectangle.Height)));
                        _zimage.Dispose();
                    }
                    else
                    {
                        g.DrawImage(image, DrawRectangle.GetNormalizedRectangle(new System.Drawing.Rectangle(this.Rectangle.X + point.X, this.Rectangle.Y + point.Y, this.Rectangle.Width, this.Rectangle.Height)));
                    }

                }
            }
        }

        /// <summary>
        /// Property-grid changes take effect by re-rendering.
        /// </summary>
        public override void ApplyProperties()
        {
            RenderImage();
        }

        /// <summary>
        /// Rebuilds the working bitmap from the source at the current rectangle size, then resizes
        /// the rectangle if the angle changed by a quarter turn.
        /// </summary>
        public void RenderImage()
        {
            // Without a source, the previous working bitmap, if any, is left as it is.
            if (_originalImage == null) return;

            Rectangle normRect = DrawRectangle.GetNormalizedRectangle(Rectangle);
            // A zero width or height is raised to 1 because a Bitmap cannot be created with a zero
            // dimension.
            if (normRect.Width == 0)
            {
                normRect = new Rectangle(normRect.X, normRect.Y, 1, normRect.Height);
            }
            if (normRect.Height == 0)
            {
                normRect = new Rectangle(normRect.X, normRect.Y, normRect.Width, 1);
            }
            // A 32-bit ARGB buffer keeps the source's transparency; in the None branch the source
            // is stretched to fill it.
            image = new Bitmap(normRect.Width, normRect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.SetGDIHigh();
                // Rotation and black-and-white conversion happen only when mirroring is None. The
                // mirror branches draw the source at its own pixel size, flipped through a
                // negative width or height, without scaling it to the buffer.
                switch (mirror)
                {
                    case MirrorType.None:
                        Bitmap bit = (Bitmap)_originalImage.Clone();
                        if (ImageDisplayMode == 1)
                        {
                            // Black-and-white mode goes through files in a temp folder under the
                            // application directory because the external routine takes file paths.
                            string dir = Application.StartupPath.ToString() + @"\temp\";
                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }

                            string imageOrgPath = dir + "k.png";
                            // GetPath clears any earlier file so this one can be written, and
                            // moves to a new name if that deletion fails.
                            imageOrgPath = GetPath(imageOrgPath, "k");
                            bit.Save(imageOrgPath);

                            string resultPath = dir + "ks.png";
                            resultPath = GetPath(resultPath, "k");

                            // A zero return loads the processed result file. Any other return
                            // saves the unconverted clone under the result path and reloads it, so
                            // the later steps see the unconverted picture.
                            int temp = PublicTool.PDF.Hepler.Image_dll.ImageProcessColor(imageOrgPath, resultPath, Definition);

                            if (temp==0)
                                bit=new Bitmap(resultPath);
                            else
                            {
                                bit.Save(resultPath);
                                bit = new Bitmap(resultPath);
                            }

                        }
                        // Only 90, 180 and 270 rotate; the rotated clone is then stretched into
                        // the buffer at the rectangle's current size.
                        switch (AngleRound)
                        {
                            case 90:
                                bit.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                break;
                            case 180:
                                bit.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                break;
                            case 270:
                                bit.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                break;
                        }
                        g.DrawImage(bit, new Rectangle(0, 0, image.Width, image.Height));
                        bit.Dispose();
                        break;
                    case MirrorType.Horizontal:
                        g.DrawImage(_originalImage, new Rectangle(_originalImage.Width - 1, 0, -_originalImage.Width, _originalImage.Height));
                        break;
                    case MirrorType.Vertical:
                        g.DrawImage(_originalImage, new Rectangle(0, _originalImage.Height - 1, _originalImage.Width, -_originalImage.Height));
                        break;
                }
            }

            // Only ErrorDiffusion changes the pixels; other halftone values leave the buffer as
            // drawn. Halftone and inversion both work on the buffer in place, after mirroring or
            // rotation.
            switch (this.halftone)
            {
                case HalftoneType.ErrorDiffusion:
                    DrawToolLib.Dithering.FloySteinbergDithering.process(image);
                    break;
            }

            if (this.inverse)
            {
                Inverting.process(image);
            }
          
            // When the angle moved by an odd multiple of 90 the footprint turns, so width and
            // height swap. A 200x100 rectangle rendered at 0 becomes 100x200 once AngleRound is
            // 90, while going from 90 to 270 gives a difference of 180 and keeps it. The buffer
            // itself was built at the old size.
            if (this.AngleRound != this._angleround)
            {
                if ((this.AngleRound - this._angleround) % 180 == 0)
                    SetRectangle(Rectangle.X, Rectangle.Y, normRect.Width, normRect.Height);
                else
                    SetRectangle(Rectangle.X, Rectangle.Y, normRect.Height, normRect.Width);
            }
            // Recorded after every render, so the next call swaps only on a further change.
            _angleround = this.AngleRound;
        }

        /// <summary>
        /// 该方法用于将图片转换为灰度图
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public Bitmap ConvertToGrayscale(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            using (Graphics g = Graphics.FromImage(newBitmap))
            {
                //create the grayscale ColorMatrix
                System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(
                   new float[][]
                  {
                    new float[] {.3f, .3f, .3f, 0, 0},
                    new float[] {.59f, .59f, .59f, 0, 0},
                    new float[] {.11f, .11f, .11f, 0, 0},
                    new float[] {0, 0, 0, 1, 0},
                    new float[] {0, 0, 0, 0, 1}
                  });

                //create some image attributes
                System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();

                //set the color matrix attribute
                attributes.SetColorMatrix(colorMatrix);

                //draw the original image on the new image
                //using the grayscale color matrix
                g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
                   0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
            }
            // The caller owns the returned bitmap and the input is not modified. The weights in
            // each column add up to 1, so white stays white, and alpha passes through unchanged.
            return newBitmap;
        }

        /// <summary>
        /// Returns a path cleared for writing. File.Delete returns normally when no file exists, so
        /// the catch runs only when deletion throws, for example for a file still in use. The name
        /// then gets s appended and the attempt repeats, so k.png becomes kk.png, then kkk.png.
        /// </summary>
        private static string GetPath(string tpaths, string s)
        {
            try
            {
                File.Delete(tpaths);//路径下有文件
                return tpaths;
            }
            catch (Exception ex)//路径下没有文件执行的操作
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                return GetPath(Path.GetDirectoryName(tpaths) + "\\" + Path.GetFileNameWithoutExtension(tpaths) + s + ".png", s);
            }
        }

        /// <summary>
        /// Rotate
        /// </summary>
        /// <param name="b"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public Image RotateImg(Image b, int angle)
        {
            // Angles are reduced modulo 360 with the sign kept, so -450 becomes -90.
            angle %= 360;
            double radian = angle * Math.PI / 180.0;
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);
            double w = b.Width;
            double h = b.Height;
            // The canvas is the rotated bounding box. For a 200x100 image at 90 degrees, cos is
            // about 0 and sin is 1, so W = 100 and H = 200; taking the larger of the two sums
            // absorbs the rounding error in cos.
            int W = (int)(Math.Max(Math.Abs(w * cos - h * sin), Math.Abs(w * cos + h * sin)));
            int H = (int)(Math.Max(Math.Abs(w * sin - h * cos), Math.Abs(w * sin + h * cos)));
            Bitmap tempImg = new Bitmap(W, H);
            Graphics g = Graphics.FromImage(tempImg);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The image is centred on the canvas so the rotation about its centre stays inside the
            // bounding box.
            Point DrawPoint = new Point((W - b.Width) / 2, (H - b.Height) / 2);
            Rectangle DrawRect = new Rectangle(DrawPoint.X, DrawPoint.Y, b.Width, b.Height);
            Point Center = new Point(DrawRect.X + DrawRect.Width / 2, DrawRect.Y + DrawRect.Height / 2);
            g.TranslateTransform(Center.X, Center.Y);
            // GDI+ rotates clockwise for positive degrees, so 360 - angle turns the picture
            // counter-clockwise by angle.
            g.RotateTransform(360 - angle);
            g.TranslateTransform(-Center.X, -Center.Y);
            g.DrawImage(b, DrawRect);
            g.ResetTransform();
            g.Save();
            g.Dispose();
            // The input image is disposed here, so callers must not use it after the call. The
            // result is also written as FocusPoint.jpg in the current working directory.
            b.Dispose();
            tempImg.Save("FocusPoint.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            return tempImg;
        }


        /// <summary>
        /// Mean grey level of the bitmap. Each pixel's weighted grey value is truncated to an
        /// integer before it is added, and the sum is divided by the pixel count.
        /// </summary>
        private static double CalculateAverageGrayScale(Bitmap bitmap)
        {
            int totalPixels = bitmap.Width * bitmap.Height;
            double totalGray = 0;

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);

                    // Convert pixel to grayscale using standard luminance formula
                    int gray = (int)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11);

                    totalGray += gray;
                }
            }

            return totalGray / totalPixels;
        }

        /// <summary>
        /// Binarizes the passed bitmap in place and returns that same object. The cut-off is a
        /// fraction of the average grey: an average of 120 with ThresholdPercentage 0.9 gives 108.
        /// With IsLight, pixels brighter than the cut-off turn white; otherwise darker pixels turn
        /// white, which inverts the result. A pixel exactly at the cut-off always becomes black.
        /// </summary>
        public Bitmap ImageBinarization(Bitmap bitmap, bool IsLight, double ThresholdPercentage)
        {
            double averageGrayScale = CalculateAverageGrayScale(bitmap);
            int threshold = (int)(averageGrayScale * ThresholdPercentage);
            bool hasWhitePixel = false;

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);

                    // Convert pixel to grayscale using standard luminance formula
                    int gray = (int)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11);

                    if (IsLight)
                    {
                        // Compare pixel gray scale with threshold
                        if (gray > threshold)
                        {
                            // Set the pixel to white
                            bitmap.SetPixel(x, y, Color.White);
                            hasWhitePixel = true;
                        }
                        else
                        {
                            // Set the pixel to black
                            bitmap.SetPixel(x, y, Color.Black);
                        }
                    }
                    else
                    {
                        if (gray < threshold)
                        {
                            // Set the pixel to white
                            bitmap.SetPixel(x, y, Color.White);
                            hasWhitePixel = true;
                        }
                        else
                        {
                            // Set the pixel to black
                            bitmap.SetPixel(x, y, Color.Black);
                        }
                    }
                }
            }

            // Check if there is at least one white pixel
            if (!hasWhitePixel)
            {
                // An all-black result gets its top-left pixel set to white, so at least one white
                // pixel remains.
                bitmap.SetPixel(0, 0, Color.White);
            }

            return bitmap;
        }


        /// <summary>
        /// Stores the source bitmap rather than the working one, then adds the base entries under
        /// the same order number. KeepProportion is not part of this format.
        /// </summary>
        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImageOriginal, orderNumber), _originalImage);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMirror, orderNumber), mirror);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryInverse, orderNumber), inverse);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryHalftone, orderNumber), halftone);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryLock, orderNumber), Lock);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryISParticipating, orderNumber), ISParticipating);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImageFilePath, orderNumber), ImageFilePath);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDefinition, orderNumber), Definition);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImageDisplayMode, orderNumber), ImageDisplayMode);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber), AngleRound);
            base.SaveToStream(info, orderNumber);
        }

        /// <summary>
        /// Reads the keys SaveToStream wrote. AngleRound is read with GetInt16, which converts the
        /// stored value.
        /// </summary>
        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            //读序列化的图片
            this._originalImage = (Bitmap)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImageOriginal, orderNumber), typeof(Bitmap));
            this.mirror = (MirrorType)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryMirror, orderNumber), typeof(MirrorType));
            this.inverse = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryInverse, orderNumber));
            this.halftone = (HalftoneType)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryHalftone, orderNumber), typeof(HalftoneType));
            Lock = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryLock, orderNumber));
            ISParticipating = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryISParticipating, orderNumber));
            ImageFilePath = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImageFilePath, orderNumber));
            ImageDisplayMode = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImageDisplayMode, orderNumber));
            Definition = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDefinition, orderNumber));//序列化阈值
            AngleRound = info.GetInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber));

            base.LoadFromStream(info, orderNumber);
            // The stored rectangle already reflects the rotation, and RenderImage will swap again
            // because AngleRound differs from the last rendered angle. Swapping here first lets
            // that second swap land back on the saved size: a saved 100x200 at 90 degrees becomes
            // 200x100, then 100x200 again.
            if (AngleRound == 90 || AngleRound == 270)
            {
                Rectangle = new Rectangle(Rectangle.X, Rectangle.Y, Rectangle.Height, Rectangle.Width);
            }
            // The working bitmap is not stored, so it is rebuilt here.
            this.RenderImage();
        }

        /// <summary>
        /// Writes the source image and all settings, then a copy of the source scaled to fit the
        /// rectangle under the inherited image key, then the base elements. KeepProportion is
        /// written here, unlike in the binary format.
        /// </summary>
        public override void SaveToXML(XmlElement node)
        {
            XmlDocumentHelper.AddImage2Xml(node, entryImageOriginal, _originalImage);

            XmlDocumentHelper.AddXmlElement(node, entryMirror, mirror);
            XmlDocumentHelper.AddXmlElement(node, entryInverse, inverse);
            XmlDocumentHelper.AddXmlElement(node, entryHalftone, halftone);
            XmlDocumentHelper.AddXmlElement(node, entryKeepProportion, keepProportion);
            XmlDocumentHelper.AddXmlElement(node, entryLock, Lock);
            XmlDocumentHelper.AddXmlElement(node, entryISParticipating, ISParticipating);
            XmlDocumentHelper.AddXmlElement(node, entryImageFilePath, ImageFilePath);
            XmlDocumentHelper.AddXmlElement(node, entryImageDisplayMode, ImageDisplayMode);
            XmlDocumentHelper.AddXmlElement(node, entryDefinition, Definition);

            Rectangle normRect = DrawRectangle.GetNormalizedRectangle(Rectangle);
            // A zero dimension is raised to 1 before resizing.
            if (normRect.Width == 0 || normRect.Height == 0)
            {
                normRect = new Rectangle(normRect.X, normRect.Y, normRect.Width == 0 ? 1 : normRect.Width, normRect.Height == 0 ? 1 : normRect.Height);
            }
            if (this._originalImage != null)
            {
                // The copy keeps the source's aspect ratio, so in one direction it may be smaller
                // than the rectangle.
                Image img = resizeImage(this._originalImage, new Size(normRect.Width, normRect.Height));
                Bitmap btm = new Bitmap(img);
                XmlDocumentHelper.AddImage2Xml(node, entryImage, btm);
            }
            base.SaveToXML(node);

        }
        /// <summary>
        /// Fits the image inside size while keeping its aspect ratio by taking the smaller of the
        /// two scale factors. For 400x200 into 100x100 the factors are 0.25 and 0.5, so 0.25 is
        /// used and the result is 100x50. Sizes are truncated, and the caller owns the new bitmap.
        /// </summary>
        private Image resizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            nPercentW = (float)size.Width / (float)sourceWidth;
            nPercentH = (float)size.Height / (float)sourceHeight;

            if (nPercentH < nPercentW) nPercent = nPercentH;
            else nPercent = nPercentW;
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return (Image)b;
        }
        /// <summary>
        /// Mirror, inverse, halftone and lock are read without a fallback, so a failure there
        /// propagates to the caller. The other settings are optional: KeepProportion falls back to
        /// false, Definition to 128 and ImageDisplayMode to 0, while ISParticipating and
        /// ImageFilePath keep their current values.
        /// </summary>
        public override void LoadFromXML(System.Xml.XmlNode node, DrawArea drawarea)
        {
            this._originalImage = new Bitmap(XmlDocumentHelper.ReadImage2Xml(node, entryImageOriginal));
            this.mirror = (MirrorType)Enum.Parse(typeof(MirrorType), XmlDocumentHelper.ReadXmlElement(node, entryMirror));
            this.inverse = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryInverse));
            this.halftone = (HalftoneType)Enum.Parse(typeof(HalftoneType), XmlDocumentHelper.ReadXmlElement(node, entryHalftone));
            try
            {
                keepProportion = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryKeepProportion));
            }
            catch
            {
                keepProportion = false;
            }
            this.Lock = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryLock));
            try
            {
                this.ISParticipating = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, entryISParticipating));
            }
            catch
            {
            }
            try
            {

                ImageFilePath = XmlDocumentHelper.ReadXmlElement(node, entryImageFilePath);
            }
            catch
            {
            }

            try
            {
                Definition = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryDefinition));
            }catch{
                Definition=128;
            }

            try
            {
                ImageDisplayMode = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryImageDisplayMode));
            }catch
            {
                ImageDisplayMode=0;
            }
            base.LoadFromXML(node, drawarea);
            // Same pre-swap as LoadFromStream, applied here to any angle that is not a multiple of
            // 180, so that RenderImage's swap restores the stored size.
            if (this.AngleRound % 180 != 0)
            {
                Rectangle = new System.Drawing.Rectangle(this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Height, this.Rectangle.Width);
            }
            this.RenderImage();
        }

        /// <summary>
        /// The getter returns the source. The setter points both bitmap fields at the value without
        /// rendering, so the picture is drawn unprocessed until RenderImage runs.
        /// </summary>
        public System.Drawing.Bitmap Image
        {
            get { return this._originalImage; }
            set { this.image = this._originalImage = value; }
        }

        public bool Inverse
        {
            get { return inverse; }
            set { inverse = value; }
        }

        public MirrorType Mirror
        {
            get { return mirror; }
            set { mirror = value; }
        }

        public HalftoneType Halftone
        {
            get { return halftone; }
            set { halftone = value; }
        }
        public bool KeepProportion
        {
            get { return keepProportion; }
            set { keepProportion = value; }
        }


        /// <summary>
        /// Changes go through SetRectangle and keep the position; the picture is not re-rendered
        /// here.
        /// </summary>
        public int Width
        {
            set { this.SetRectangle(Rectangle.X, Rectangle.Y, value, Rectangle.Height); }
            get { return Rectangle.Width; }
        }

        public int Height
        {
            set { this.SetRectangle(Rectangle.X, Rectangle.Y, Rectangle.Width, value); }
            get { return Rectangle.Height; }
        }

        /// <summary>
        /// Set from the file dialog and serialized; loading restores the picture from the stored
        /// image data, not from this path.
        /// </summary>
        public string ImageFilePath { set; get; }

        public int ImageDisplayMode { set; get; }//0表示不调整，1表示黑白

        /// <summary>
        /// Threshold passed to the black-and-white routine in RenderImage.
        /// </summary>
        public int Definition { set; get; }//阈值



        //以下为打印相关

        public override string Translate2ZPL(int dpi)
        {
            // Exports the working bitmap, scaled to the normalized rectangle, as a ZPL graphic
            // named after the element. Without a working bitmap the result is an empty string.
            Rectangle normRect = DrawRectangle.GetNormalizedRectangle(this.Rectangle);

            StringBuilder sbZPL = new StringBuilder(1024);
            System.Drawing.Imaging.ImageAttributes imgAtt = new System.Drawing.Imaging.ImageAttributes();
            if (image == null)
                return sbZPL.ToString();
            // Scaling to the rectangle makes the printout match the on-screen size rather than the
            // source resolution.
            System.Drawing.Bitmap img = new System.Drawing.Bitmap(image, normRect.Width, normRect.Height);
            sbZPL.Append(ZPLPrinterHelper.ZPL_DrawImage(normRect.X, normRect.Y, 1, 1, img,
                this.Name, img.Width, img.Height, dpi));

            return sbZPL.ToString();
        }

        /// <summary>
        /// Only handles 3, 4 and 5 get resize cursors; every other handle shows the default cursor.
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 3:
                    return Cursors.SizeNESW;
                case 4:
                    return Cursors.SizeWE;
                case 5:
                    return Cursors.SizeNWSE;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// Handles are tested only for a selected, unlocked element, and the loop steps by 2, so
        /// only handles 3 and 5 are checked. Returns the handle number, 0 for a hit inside the
        /// element, and -1 otherwise.
        /// </summary>
        public override int HitTest(Point point)
        {
            if (Selected)
            {
                if (!this.Lock)
                {
                    for (int i = 3; i <= 5; i += 2)
                        if (GetHandleRectangle(i).Contains(point)) return i;
                }
            }
            if (PointInObject(point)) return 0;
            return -1;
        }

        /// <summary>
        /// Resizes from handle 3, which moves the top and right edges, or handle 5, which moves the
        /// bottom and right edges; the left edge stays fixed. Any other handle number leaves the
        /// bounds unchanged.
        /// </summary>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            int left = Rectangle.Left;
            int top = Rectangle.Top;
            int right = Rectangle.Right;
            int bottom = Rectangle.Bottom;
            if (KeepProportion)
            {
                // The ratio comes from the current rectangle, so each drag keeps whatever ratio
                // the element already has.
                float imageProportion = (float)Rectangle.Width / Rectangle.Height;
                int width = Rectangle.Width;
                int height = Rectangle.Height;
                switch (handleNumber)
                {
                    case 3:
                        // A landscape rectangle follows the pointer's Y, and a portrait or square
                        // one follows its X. Here top is clamped between 0 and bottom, a zero
                        // height becomes 10, and width follows from the ratio.
                        if (Rectangle.Right - Rectangle.Left > Rectangle.Bottom - Rectangle.Top)
                        {
                            top = (point.Y <= 0 ? 0 : point.Y >= bottom ? bottom : point.Y);
                            height = (bottom - top <= 0) ? 10 : (bottom - top);
                            width = (int)(height * (imageProportion <= 0 ? 1 : imageProportion));
                        }
                        else
                        {
                            // Right cannot pass left. Height follows from width, and top is moved
                            // so the bottom edge stays in place.
                            right = (point.X < left ? left : point.X);
                            width = (right - left <= 0) ? 10 : (right - left);
                            height = (int)(width / (imageProportion <= 0 ? 1 : imageProportion));
                            top = bottom - height;
                        }
                        break;
                    // Top and left stay fixed. For example, a 200x100 rectangle at 0,0 with the
                    // pointer at Y 150 gets height 150 and width 300.
                    case 5:
                        if (Rectangle.Right - Rectangle.Left > Rectangle.Bottom - Rectangle.Top)
                        {
                            bottom = (point.Y < top ? top : point.Y);
                            height = (bottom - top <= 0) ? 10 : (bottom - top);
                            width = (int)(height * (imageProportion <= 0 ? 1 : imageProportion));
                        }
                        else
                        {
                            right = (point.X < left ? left : point.X);
                            width = (right - left <= 0) ? 10 : (right - left);
                            height = (int)(width / (imageProportion <= 0 ? 1 : imageProportion));
                        }
                        break;
                }
                this.SetRectangle(left, top, width, height);
            }
            else
            {
                // Free resize: the dragged edges follow the pointer, and dragging past the
                // opposite edge gives a negative size.
                switch (handleNumber)
                {
                    case 3:
                        right = point.X;
                        top = point.Y;
                        break;
                    case 5:
                        right = point.X;
                        bottom = point.Y;
                        break;
                }
                this.SetRectangle(left, top, right - left, bottom - top);
            }
        }
        /// <summary>
        /// Handles 3 and 5, the ones that resize, are filled translucent red; the rest are black,
        /// or translucent blue for the first selected element. A locked element draws every handle
        /// in translucent grey.
        /// </summary>
        public override void DrawTracker(Graphics g)
        {
            if (Selected == false) return;
            SolidBrush br = new SolidBrush(Color.Black),
                fill = new SolidBrush(Color.FromArgb(125, Color.Red));
            if (Lock) { fill = br = new SolidBrush(Color.FromArgb(125, Color.Gray)); }
            else if (FirstSelected) br = new SolidBrush(Color.FromArgb(125, Color.Blue));
            for (int i = 1; i <= HandleCount; i++)
                if (i == 3 || i == 5)
                {
                    g.FillEllipse(fill, GetHandleRectangle(i));
                }
                else
                {
                    g.FillEllipse(br, GetHandleRectangle(i));
                }
            br.Dispose();
            fill.Dispose();
        }

        /// <summary>
        /// Replaces the picture with a file the user picks. The rectangle keeps its position but
        /// takes the file's pixel size, both bitmaps point at the new picture, and RenderImage
        /// rebuilds the working copy. A file that cannot be opened is logged and reported in a
        /// message box, and the element is left unchanged.
        /// </summary>
        public override void OnDoubleClick(DrawArea d, MouseEventArgs e)
        {
            DrawArea area = d;
            OpenFileDialog dlHuo = new OpenFileDialog();
            dlHuo.Title = MultiLingual.PublicLanguage._SelectPicture;
            dlHuo.Filter = MultiLingual.PublicLanguage._AllSupportedImage;
            if (dlHuo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    try
                    {
                        Bitmap p = new Bitmap(dlHuo.FileName);
                        System.Drawing.Rectangle r = new System.Drawing.Rectangle(Rectangle.X, Rectangle.Y, p.Width, p.Height);
                        Rectangle = r;
                        Image = p;
                        ImageFilePath = dlHuo.FileName;
                        RenderImage();
                    }
                    catch (Exception ex)
                    {
                        Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                        MessageBox.Show(ex.Message, "错误");
                    }
                }
                catch (System.IO.FileNotFoundException fnfEx)
                {
                    Tools.LogHelper.eventErrorLogUpdata("异常捕获", fnfEx.Message);
                    MessageBox.Show(string.Format("图片 {0} 不存在!\r\n{1}", dlHuo.FileName, fnfEx.Message), "错误");
                }
            }
        }

    }
}
