/*
 * Converts a label layout stored as XML into a TSPL printer command file. TXT loads the layout
 * from the temp folder and writes the page setup header. It then hands each layout node to
 * WriteTxt, which reads the node's fields and emits TEXT, BARCODE, QRCODE, BAR, BOX or BITMAP
 * commands. Every position passes through TransformCoordinates, which depends on the rotation and
 * page size that TXT stores in static fields, so TXT must set those before any node is written.
 * Bold state is static too and lasts across calls, so the BOLD lines after the header are written
 * only when a text element's weight differs from the last one sent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace NorviTra.Hepler
{
    /// <summary>
    /// All state lives in static fields, so two conversions running at once would share rotation,
    /// page size and bold state.
    /// </summary>
    class ConvertTOTSPL
    {
        /// <summary>
        /// Page rotation for the current conversion; it is set at the start of TXT and read by
        /// TransformCoordinates for every position.
        /// </summary>
        private static int Rotate;
        /// <summary>
        /// Page width and height from the layout's PageSize; when a layout has no SetPageForm they
        /// keep the values left by the previous conversion.
        /// </summary>
        private static int XMax, YMax;
        /// <summary>
        /// Last bold flag sent to the printer; it starts false and is never reset, so a new
        /// conversion's header BOLD line carries whatever state the previous conversion ended with.
        /// </summary>
        private static bool Bold;

        /// <summary>
        /// Converts the layout behind path into a command file and returns true on success; any
        /// exception, including those rethrown from the node loop, ends in false. Only rotate
        /// values of 90 and 270 shift positions in TransformCoordinates; any other value leaves
        /// them as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TXT(string path,int rotate)
        {
            try
            {
                Rotate = rotate;

                // The layout is read from the temp folder under the startup directory, using the
                // file name of path after its \Format\ segment is replaced by the suffix; the
                // output takes the plain file name of path in the same folder. If the two names
                // coincide, deleting the output while the input is still open throws, and TXT
                // returns false.
                string sourcePath = Application.StartupPath.ToString() + @"\temp\" + Path.GetFileName(path.Replace(@"\Format\", MultiLingual.Default.Suffix));
                path = Application.StartupPath.ToString() + @"\temp\" + Path.GetFileName(path);
                using (Stream stream = new FileStream(sourcePath, FileMode.Open,FileAccess.Read))
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);

                    // GB2312 is used so that the Chinese font names from GetFonts and the text
                    // content are written in that code page; the BITMAP case writes raw bytes past
                    // this encoder.
                    StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("gb2312"));

                    XmlDocument doc = new XmlDocument();
                    // With no resolver, DTDs and external entities referenced by the layout are
                    // not fetched.
                    doc.XmlResolver = null;
                    doc.Load(stream);
                    XmlElement root = null;
                    root = doc.DocumentElement;
                    // Page setup is optional; without it no SIZE header is written.
                    XmlNode setPageForm = root.SelectSingleNode(string.Format("NorviTraEditForm/{0}", "SetPageForm"));
                    if (setPageForm != null)
                    {

                        Size size = XmlDocumentHelper.ReadSize4Xml(setPageForm, "PageSize");
                        XMax = size.Width;
                        YMax = size.Height;
                        // The page size is divided by 8 to get millimetres, treating it as dots at
                        // 8 per millimetre; integer division truncates, so a width of 805 gives
                        // 100 mm. CLS clears the image buffer before any element is drawn.
                        sw.WriteLine("SIZE {0} mm,{1} mm\nGAP 0 mm,0 mm\nDENSITY 8\nSPEED 6\nCLS", size.Width / 8, size.Height / 8);
                        sw.WriteLine("SET TEAR ON\nREFERENCE 0,0");
                        // Sends the current Bold state so that the printer and the field agree
                        // before the first text element.
                        sw.WriteLine("BOLD {0}", Convert.ToInt32(Bold));
                    }


                    // Data is required: if it is missing, dataNode is null, the next line throws,
                    // and the outer catch returns false. The node path is relative to dataNode.
                    XmlNode dataNode = root.SelectSingleNode(string.Format("NorviTraEditForm/{0}", "Data"));
                    XmlNodeList nodeList = null;
                    nodeList = dataNode.SelectNodes(string.Format("NorviTraEditForm/{0}", "Node"));

                    foreach (XmlNode node in nodeList)
                    {
                        try
                        {
                            // Each node names its element type in __type__; if it is missing the
                            // lookup throws, and the exception is rethrown to the outer handler.
                            XmlNode nodeType = node.SelectSingleNode(string.Format("NorviTraEditForm/{0}","__type__"));
                            string type= nodeType.InnerText;

                            // The first element that fails stops the whole file; the commands
                            // written so far are closed and stay on disk, and the caller gets
                            // false.
                            if (!WriteTxt(type,node, sw))
                            {
                                sw.Close();
                                fs.Close();
                                return false;
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                   

                    // Closing the writer flushes its buffered text to the file.
                    sw.Close();
                    fs.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads one layout element and writes its commands; any exception, such as a missing field
        /// or a number that does not parse, makes it return false so that TXT can stop. A type
        /// value matched by no case writes nothing and still returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool WriteTxt(string type,XmlNode node, StreamWriter sw)
        {
            try
            {
                string text = "";
                string data = "";
                string extend = "";

                int rotation = 0;
                int width = 0;
                int height = 0;
                Font font = null;

                try
                {
                    text = XmlDocumentHelper.ReadXmlElement(node, "Location");
                }
                catch
                {
                }
        

                // Every element type needs integer x and y; they are the element's anchor in
                // layout units before the rotation shift.
                int x = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "x"));
                int y = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "y"));
                // index is the default output position; cases that draw several lines, or that
                // start from the other end, recompute it.
                Point index = TransformCoordinates(x, y, Rotate);

                //带数据源标签
                List<Dictionary<string, string>> pairs; 

                switch (type)
                {
                    // Text: the FirstValue of every ROWS entry is joined with no separator, then
                    // split on newline so that each line becomes its own TEXT command below the
                    // previous one.
                    case "ShowTextToolState":
                        rotation = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "ROTATION"));
                        pairs = XmlDocumentHelper.ReadDataSourceList2Xml(node, "ROWS");
                        for (int i = 0; i < pairs.Count; i++)
                        {
                            data += pairs[i]["FirstValue"];
                        }
                        font = XmlDocumentHelper.ReadFont2Xml(node, "Font");
                        // The point size is converted to pixels at 96 per inch and used for both
                        // TEXT multipliers: a 12 pt font gives (12/72)*96 = 16.
                        int TEXT_WIDTH = (int)((font.Size / 72) * 96);
                        // A small x offset taken from the point size: 12 pt gives 1.2, the cast
                        // truncates it to 1, and adding 1 gives 2 dots added to every line's x.
                        int font_height = (int)Math.Round(font.Size / 10f, 2) + 1;
                        //打印字符串转换数组，换行打印
                        string[] dataArry = data.Split(new char[] { '\n' });
                        int y_position = 0;
                        //每行TEXT行距（打印机默认TEXT行距过大）
                        int multipliedspace = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "multipliedspace"));
                        // multipliedspace picks the line pitch as a factor of font.Height: 0 is
                        // 0.904, 1 is 0.980, 2 is 1, 3 is 1.5 and 4 is 2. With font.Height 20 and
                        // setting 0, line i sits at i * 18. Any other setting leaves y_position at
                        // 0 for all lines, so they print over each other.
                        for (int i = 0; i < dataArry.Length; i++)
                        {
                            switch (multipliedspace)
                            {
                                case 0:
                                    y_position = i * (int)(font.Height * 0.904f);
                                    break;
                                case 1:
                                    y_position = i * (int)(font.Height * 0.980f);
                                    break;
                                case 2:
                                    y_position = i * font.Height;
                                    break;
                                case 3:
                                    y_position = i * (int)(font.Height * 1.5);
                                    break;
                                case 4:
                                    y_position = i * (int)(font.Height * 2);
                                    break;
                            }

                            // The line offset is added in layout space before the rotation shift.
                            index = TransformCoordinates(x, y + y_position, Rotate);
                            // A BOLD line is written only if this font's weight differs from the
                            // last one sent.
                            ISBold(sw,font.Bold);
                            // TEXT takes x, y, printer font name, rotation, the x and y
                            // multipliers and the quoted content.
                            sw.WriteLine("TEXT {0}, {1},\"{2}\",{3},{4},{5},\"{6}\"", index.X + font_height, index.Y, GetFonts(font.Name), rotation, TEXT_WIDTH, TEXT_WIDTH, dataArry[i]);
                        }
                        break;
                    // Barcode with optional text: Location holds the editor's symbology name, and
                    // width and height are the element box. If narrower is true, the command gets
                    // 2 in its readable-text field and the bars are shortened by font.Height; if
                    // false, it gets 0 and the full size.
                    case "ShowTextAndBarcodeToolState":
                        string barcodeType = XmlDocumentHelper.ReadXmlElement(node, "Location");
                        width = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "width"));
                        height = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "height"));
                        // narrower must be the text True or False in any case; any other value
                        // throws and fails the element.
                        int narrower = Convert.ToInt16(Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, "narrower")));
                        rotation = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "ROTATION"));
                        pairs = XmlDocumentHelper.ReadDataSourceList2Xml(node, "ROWS");
                        for (int i = 0; i < pairs.Count; i++)
                        {
                            data += pairs[i]["FirstValue"];
                        }
                        font = XmlDocumentHelper.ReadFont2Xml(node, "Font");
                        extend = XmlDocumentHelper.ReadXmlElement(node, "extend");
                        // A non-empty extend replaces the joined row data entirely and is wrapped
                        // in the literal marker string on both sides.
                        data = extend == "" ? data : "(空白)" + extend + "(空白)";
                        // The narrow and wide bar widths are both beige / 3, truncated: a beige of
                        // 7 gives 2.
                        int x_narrow = Convert.ToInt16(XmlDocumentHelper.ReadXmlElement(node, "beige")) / 3;
                        string tsplBarcodeType = GetBarcodeType(barcodeType);
                        int HRI_FONT_WIDTH = (int)((font.Size / 72) * 96);
                        int data_x_position = 0;
                        //一维条码
                        switch (rotation)
                        {
                            // Rotation decides the anchor and the source of the bar length: 0 uses
                            // the element's top-left and height, 90 adds width to x and uses
                            // width, 180 adds both width and height, and 270 adds height to y and
                            // uses width. Any other rotation writes nothing.
                            case 0:
                                // The bars are shortened by the font height to leave room for the
                                // text: height 100 with font.Height 20 gives 80.
                                data_x_position = height - font.Height;
                                if (narrower == 0 ? false : true)
                                {
                                    // Only this rotation 0 branch brings the bold state up to date
                                    // before the barcode.
                                    ISBold(sw, font.Bold);
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X, index.Y, tsplBarcodeType, data_x_position, 2, rotation, x_narrow, x_narrow, data);
                                }
                                else
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X, index.Y, tsplBarcodeType, height, 0, rotation, x_narrow, x_narrow, data);
                                break;
                            case 90:
                                data_x_position = width - font.Height;
                                if (narrower == 0 ? false : true)
                                {
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X + width, index.Y, tsplBarcodeType, data_x_position, 2, rotation, x_narrow, x_narrow, data);
                                }
                                else
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X + width, index.Y, tsplBarcodeType, width, 0, rotation, x_narrow, x_narrow, data);
                                break;
                            case 180:
                                data_x_position = height - font.Height;
                                if (narrower == 0 ? false : true)
                                {
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X + width, index.Y + height, tsplBarcodeType, data_x_position, 2, rotation, x_narrow, x_narrow, data);
                                }
                                else
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X + width, index.Y + height, tsplBarcodeType, height, 0, rotation, x_narrow, x_narrow, data);
                                break;
                            case 270:
                                data_x_position = width - font.Height;
                                if (narrower == 0 ? false : true)
                                {
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X, index.Y + height, tsplBarcodeType, data_x_position, 2, rotation, x_narrow, x_narrow, data);
                                }
                                else
                                    sw.WriteLine("BARCODE {0}, {1}, \"{2}\", {3}, {4}, {5}, {6}, {7}, \"{8}\"", index.X, index.Y + height, tsplBarcodeType, width, 0, rotation, x_narrow, x_narrow, data);
                                break;
                        }
                        break;
                    // QR code: the Text field is the base content, and each row value is appended
                    // to it.
                    case "ShowQRCodeToolState":
                        string qrcodeType = XmlDocumentHelper.ReadXmlElement(node, "__type__");
                        data = XmlDocumentHelper.ReadXmlElement(node, "Text");
                        extend = XmlDocumentHelper.ReadXmlElement(node, "extend");
                        pairs = XmlDocumentHelper.ReadDataSourceList2Xml(node, "ROWS");
                        for (int i = 0; i < pairs.Count; i++)
                        {
                            data += pairs[i]["FirstValue"];
                        }
                        // The module size is beige minus 1, so a beige of 5 gives a cell width of
                        // 4; error level L, mode A, rotation 0 and the last two parameters are
                        // fixed.
                        int cell_width = Convert.ToInt16(XmlDocumentHelper.ReadXmlElement(node, "beige")) - 1;
                        sw.WriteLine("QRCODE {0},{1},{2},{3},{4},{5},{6},{7},\"{8}\"", index.X, index.Y, "L", cell_width, "A", "0", "M2", "S7", data);
                        break;
                    // A vertical line is drawn as a filled BAR that starts at the smaller of y and
                    // final_y, with Thickness as its width and the distance as its height: y 50
                    // and final_y 10 give a bar starting at 10 that is 40 tall.
                    case "VLINE":
                        int y_final = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "final_y"));
                        string thickness_y = Math.Abs(y_final - y).ToString();
                        string thickness_height = XmlDocumentHelper.ReadXmlElement(node, "Thickness");
                        if (y_final > y)
                            index = TransformCoordinates(x, y, Rotate);
                        else
                            index = TransformCoordinates(x, y_final, Rotate);

                        sw.WriteLine("BAR {0},{1},{2},{3}", index.X, index.Y, thickness_height, thickness_y);
                        break;
                    // Horizontal counterpart: the bar starts at the smaller x, its width is
                    // |final_x − x| and its height is Thickness.
                    case "LINE":
                        int x_final = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "final_x"));
                        string thickness = XmlDocumentHelper.ReadXmlElement(node, "Thickness");
                        string different = Math.Abs(x_final - x).ToString();
                        if (x_final > x)
                            index = TransformCoordinates(x, y, Rotate);
                        else index = TransformCoordinates(x_final, y, Rotate);

                        sw.WriteLine("BAR {0},{1},{2},{3}", index.X, index.Y, different, thickness);
                        break;
                    // BOX takes both corners after the rotation shift plus the line thickness; the
                    // far corner is x+width, y+height.
                    case "RECTANGLE":
                        width = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "width"));
                        height = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "height"));
                        int final_x = x + width;
                        int final_y = y + height;
                        string different_width = XmlDocumentHelper.ReadXmlElement(node, "Thickness");
                        Point final_index = TransformCoordinates(final_x, final_y, Rotate);
                        sw.WriteLine("BOX {0},{1},{2},{3},{4}", index.X, index.Y, final_index.X, final_index.Y, different_width);
                        break;
                    // The stored barcode image is rescaled to width × height over white, packed to
                    // one bit a pixel by ConvertBitmapToByte and sent as raw bytes inside a BITMAP
                    // command.
                    case "ShowBarCodeToolState":
                        Bitmap img = new Bitmap(XmlDocumentHelper.ReadImage2Xml(node, "image"));
                        width = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "width"));
                        height = int.Parse(XmlDocumentHelper.ReadXmlElement(node, "height"));
                        Bitmap processedImage = new Bitmap(width, height);
                        using (Graphics g = Graphics.FromImage(processedImage))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(img, 0, 0, width, height);
                        }
                        byte[] databuf = ConvertBitmapToByte(processedImage);
                        processedImage.Dispose();
                        // BITMAP takes the width in bytes, the height in rows and mode 0 (overwrite),
                        // then the rows as raw bytes.
                        sw.Write("BITMAP {0},{1},{2},{3},0,", index.X, index.Y, (width + 7) / 8, height);
                        // The writer buffers text, so it is flushed first; otherwise the raw bytes
                        // written to the base stream would land ahead of the BITMAP header.
                        sw.Flush();
                        sw.BaseStream.Write(databuf, 0, databuf.Length);
                        // Ends the command line after the binary data.
                        sw.WriteLine();
                        break;
                }                    
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap ConvertTo1Bpp(Bitmap bitmap)
        {
            int w = bitmap.Width;
            int h = bitmap.Height;
            Bitmap dstImg = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
            using (Graphics g = Graphics.FromImage(dstImg))
            {
                g.Clear(Color.White);
                g.DrawImage(bitmap, 0, 0, w, h);
            }
            return dstImg;
        }

        /// <summary>
        /// Builds a text grid of the image with one character a pixel, 1 for dark and 0 for light,
        /// and each row ending in CRLF; the polarity is the opposite of ConvertBitmapToByte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ConvertBitmapToHex(Bitmap bitmap)
        {
            StringBuilder sb = new StringBuilder();

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color pixelColor = bitmap.GetPixel(x, y);
                    // Luminance with weights 0.3, 0.59 and 0.11, truncated: pure red (255,0,0)
                    // gives 76, which is below 128, so it counts as dark.
                    int grayscale = (int)((pixelColor.R * 0.3) + (pixelColor.G * 0.59) + (pixelColor.B * 0.11));
                    sb.Append(grayscale < 128 ? "1" : "0");
                }
                sb.Append("\r\n");
            }

            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ConvertBitmapToByte(Bitmap bitmap)
        {
            // The buffer is row-major with eight pixels a byte, high bit first, and each row padded
            // to whole bytes. A dark pixel is a 0 bit (printed); a light one or the padding is a 1.
            int bytesPerRow = (bitmap.Width + 7) / 8;
            // The buffer holds height × bytesPerRow bytes and starts as all zeros, so a bitmap
            // with no rows gives an empty buffer.
            byte[] mainbuf = new byte[bitmap.Height * bytesPerRow];

            for (int y = 0; y < bitmap.Height; y++)
            {
                // The loop also covers the padding columns, which read as white and so set their
                // bits: a width of 10 gives 2 bytes a row, with columns 10 to 15 as padding.
                for (int x = 0; x < bytesPerRow * 8; x++)
                {
                    Color pixelColor = x < bitmap.Width ? bitmap.GetPixel(x, y) : Color.White;
                    int grayscale = (int)((pixelColor.R * 0.3) + (pixelColor.G * 0.59) + (pixelColor.B * 0.11));
                    // A light pixel sets its bit: column 9 goes to byte 1 with mask 0x80 >> 1 =
                    // 0x40, while dark pixels keep the zero the array started with.
                    if (grayscale >= 128)
                        mainbuf[y * bytesPerRow + x / 8] |= (byte)(0x80 >> (x % 8));
                }
            }
            return mainbuf;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ISBold(StreamWriter sw, bool bold)
        {
            // The tracked state is compared first, so repeated elements of the same weight add no
            // BOLD lines; the field changes only when a command is written.
            if (!(Bold == bold))
            {
                sw.WriteLine("BOLD {0}", Convert.ToInt32(bold));
                Bold = bold;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int MeasureTextWidth(string text, Font font)
        {
            // Returns the measured width of the string in pixels, truncated, plus 20.
            PictureBox _pb = new PictureBox();
            Image image = new Bitmap(100, 100, _pb.CreateGraphics());
            Graphics g = Graphics.FromImage(image);
            return (int)g.MeasureString(text, font).Width + 20;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBarcodeType(string barcode)
        {
            // Maps the editor's barcode names to the printer's symbology names; CODE128 maps to a
            // subset B name, and any unlisted name falls back to CODE39.
            string sType = "";
            switch (barcode)
            {
                case "CODE39":
                    sType = "CODE39";
                    break;
                case "CODE128":
                    sType = "128 (Subset B)";
                    break;
                case "EAN-13":
                    sType = "EAN-13";
                    break;
                case "EAN-8":
                    sType = "EAN-8";
                    break;
                case "UPC-A":
                    sType = "UPC-A";
                    break;
                case "UPC-E":
                    sType = "UPC-E";
                    break;
                default:
                    sType = "CODE39";
                    break;
            }
            return sType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetFonts(string fonts)
        {
            // Maps a font name to a printer font name, mostly by appending the -简 suffix. The
            // first entry maps to a different family, names with an underscore encoding tag drop
            // that tag, the last five listed pass through unchanged, and unlisted names just get
            // the suffix.
            string sType = "";
            switch (fonts)
            {
                case "黑体":
                    sType = "宋体-简";
                    break;
                case "宋体":
                    sType = "宋体-简";
                    break;
                case "楷体_GB2312":
                    sType = "楷体-简";
                    break;
                case "仿宋":
                    sType = "仿宋-简";
                    break;
                case "隶书":
                    sType = "隶书-简";
                    break;
                case "华文行楷":
                    sType = "华文行楷-简";
                    break;
                case "华文仿宋_GB18030":
                    sType = "华文仿宋-简";
                    break;
                case "华文楷体_GB18030":
                    sType = "华文楷体-简";
                    break;
                case "华文隶书":
                    sType = "华文隶书-简";
                    break;
                case "华文琥珀":
                    sType = "华文琥珀-简";
                    break;
                case "华文彩云":
                    sType = "华文彩云-简";
                    break;
                case "方正舒体":
                    sType = "方正舒体-简";
                    break;
                case "方正瘦金书":
                    sType = "方正瘦金书-简";
                    break;
                case "方正姚体":
                    sType = "方正姚体-简";
                    break;
                case "方正琥珀":
                    sType = "方正琥珀-简";
                    break;
                case "方正清刻本悦宋_GB18030":
                    sType = "方正清刻本悦宋-简";
                    break;
                case "方正兰亭细黑_GBK":
                    sType = "方正兰亭细黑-简";
                    break;
                case "方正宋一简体":
                    sType = "方正宋一简体-简";
                    break;
                case "方正宋刻本秀楷简体":
                    sType = "方正宋刻本秀楷简体-简";
                    break;
                case "方正中等线简体":
                    sType = "方正中等线简体";
                    break;
                case "方正美黑简体":
                    sType = "方正美黑简体";
                    break;
                case "方正report简体":
                    sType = "方正report简体";
                    break;
                case "方正平和简体":
                    sType = "方正平和简体";
                    break;
                case "方正综艺简体":
                    sType = "方正综艺简体";
                    break;

                default:
                    sType = fonts + "-简";
                    break;
            }
            return sType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Point TransformCoordinates(int x, int y, int rotate)
        {
            // For 90 the y is shifted by YMax − XMax, for 270 the x is shifted by XMax − YMax, and
            // other angles return the point unchanged. A page of 800 × 600 with rotate 90 moves
            // (10, 300) to (10, 100). The shift uses whatever XMax and YMax TXT last stored.
            if (90 == rotate)
            {
                y = y + YMax - XMax;
            }else if(270==rotate)
            {
                x = x - YMax + XMax;
            }
            return new Point(x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Get_uft8(string unicodeString)
        {
            // Encodes to UTF-8 and decodes back; a string without unpaired surrogates comes back
            // equal to the input, while unpaired ones come back as the replacement character.
            UTF8Encoding utf8 = new UTF8Encoding();

            Byte[] encodedBytes = utf8.GetBytes(unicodeString);

            String decodedString = utf8.GetString(encodedBytes);

            return decodedString;
        }
    }
}
