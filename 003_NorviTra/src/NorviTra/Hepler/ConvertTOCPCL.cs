/*
 * Converts a label template stored as XML into a text file of printer commands. TOTxt opens the
 * template of the same file name under the PrintTemplant folder and writes a SIZE and CLS header
 * from the paper settings. It then hands each element node to WriteTxt, which emits one command
 * line per barcode, QR code or shape, and the file ends with PRINT 1,1. Values read from each
 * element pass through class-level static fields, so every call shares the same state.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml;

namespace NorviTra.Hepler
{
    /// <summary>
    /// Every command is built from the static fields below, and each switch case reassigns the
    /// fields it writes before using them.
    /// </summary>
    class ConvertTOCPCL
    {
        //打印标签
        static int HasLabel;
        //角度
        static int AngleRound;
        //规格
        static int Zoom;
        /// <summary>
        /// Coordinates and sizes stay strings as read from the XML and are written into commands
        /// verbatim. Only the circle case parses them as integers.
        /// </summary>
        static string StartX;
        static string StartY;
        static string EndX;
        static string EndY;
        static string Angle;
        static string Data;
        static string barcodeType;
        static string Width;
        static string Height;
        static string Type;
        //画线宽度
        static string PenWidth;
        static string ECLevelBits;     //纠错等级
        static Font Font;
        //图形的byte数组?
        static byte[] imagetobyte;
        static Rectangle rect;

        /// <summary>
        /// The path argument names the output file. Only its file name is used to find the input
        /// template, so the output directory can differ from the template's.
        /// </summary>
        public static void TOTxt(string path)
        {
            // For example, an output path of D:\out\a.xml reads the template from
            // PrintTemplant\a.xml under the current directory.
            string str = Environment.CurrentDirectory + @"\PrintTemplant\" + System.IO.Path.GetFileName(path);

            // The template is opened before the old output is deleted, so a missing template
            // throws FileNotFoundException and leaves any existing output file untouched.
            using (Stream stream = new FileStream(str, FileMode.Open, FileAccess.Read))
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                //创建一个文档对象，并加载XML文件
                XmlDocument doc = new XmlDocument();
                // With a null resolver, Load does not fetch external DTDs or entities that the
                // template refers to.
                doc.XmlResolver = null;
                //加载文件
                doc.Load(stream);
                
                XmlElement root = null;
                root = doc.DocumentElement; //取根结点
                //打印头部
                XmlNode BasicElement = root.SelectSingleNode(string.Format("//{0}", Constant.XmlPaperBasic));
                // Without a paper-basic node, no SIZE or CLS header is written, but the elements
                // are still emitted.
                if (BasicElement != null)
                {
                    Size PrintSize = XmlDocumentHelper.ReadSize4Xml(BasicElement, Constant.XmlPaperSize);
                    // The page size is stored in dots, 8 to a millimetre.
                    sw.WriteLine(@"SIZE {0} mm,{1} mm ", PrintSize.Width / 8, PrintSize.Height / 8);
                    // Once SIZE is set, CLS clears the image buffer so the elements that follow
                    // start on a blank label.
                    sw.WriteLine(@"CLS");
                }
                //获取元素组
                XmlNode ElementGroup;
                ElementGroup = root.SelectSingleNode(string.Format("//{0}", Constant.XmlElementGroup));
                //打印每个元素             
                XmlNodeList ElementNodeList = null;
                //获得详细列表
                ElementNodeList = ElementGroup.SelectNodes(string.Format("//{0}", Constant.XmlElement));

                // Because the XPath starts with //, SelectNodes matches element nodes anywhere in
                // the document, not only those under ElementGroup. The nodes are processed in
                // document order.
                foreach (XmlNode n in ElementNodeList)
                {
                    try
                    {
                        XmlNode BasicElementNode = n.SelectSingleNode(string.Format("./{0}", Constant.XmlElementType));
                        // This local Type hides the static field of the same name, so the field is
                        // not changed here.
                        string Type = BasicElementNode.InnerText;

                        WriteTxt(Type, n, sw);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                // PRINT 1,1 prints the buffered label once. The writer is closed before the
                // underlying stream so buffered text is flushed first.
                sw.WriteLine(@"PRINT 1,1");
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// The type text picks which fields are read from the element and which command is written.
        /// A type that matches no case writes nothing.
        /// </summary>
        private static void WriteTxt(string type, XmlNode node, StreamWriter sw)
        {
            string name = "";
            // If reading the name fails, the exception is swallowed and name stays empty. An empty
            // name means the element's own data is printed.
            try { name = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLName); }
            catch (Exception ex) { }
            switch (type)
            {
                case "Logo图片":
                    try
                    {
                        StartX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartX);
                        StartY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartY);
                        Font = XmlDocumentHelper.ReadFont2Xml(node, Constant.ElementPCLLabelFont);
                        Data = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLImageData);
                        rect = new Rectangle();
                        Data =BitConverter.ToString(imagetobyte, 0).Replace("-", string.Empty).ToLower();
                        break;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                //条形码
                case "一维码":
                    StartX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartX);
                    StartY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartY);
                    Height = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLHeight2);
                    Font = XmlDocumentHelper.ReadFont2Xml(node, Constant.ElementPCLLabelFont);
                    // The label flag is read as text, e.g. "True", converted to a bool and then to
                    // 1 or 0. Text that is not a boolean throws FormatException.
                    HasLabel = Convert.ToInt16(Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(node, Constant.ElementHasLabel)));
                    AngleRound = Int32.Parse(XmlDocumentHelper.ReadXmlElement(node, Constant.ElementAngleRound));
                    Data = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLImageData);
                    // A non-empty name replaces the data read from the element, so the encoded
                    // content comes from the name when one is given.
                    Data = (name == "") ? Data : name;
                    Zoom =Convert.ToInt16( XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLZoom));
                    barcodeType = GetBarcodeType(XmlDocumentHelper.ReadXmlElement(node, Constant.ElementBarcodeType));
                    //判断是否旋转
                    if (AngleRound / 90 == 0)
                    {
                        // This branch runs when AngleRound / 90 is 0, i.e. for angles from 0 to
                        // 89, e.g. 45 / 90 = 0. The label font size is divided by 12 and
                        // truncated, so 24 pt gives T 2 and 10 pt gives T 0.
                        if (HasLabel == 1)
                        {
                            sw.WriteLine(@"T {0}", (int)(Font.Size / 12f));
                        }

                        // The narrow-bar width is derived from Zoom: Zoom 7 gives ceil(3 / 3.0) =
                        // 1, Zoom 10 gives 2, and Zoom 4 gives 0. The wide-to-narrow value is
                        // fixed at 20.
                        sw.WriteLine(@"B {0} {1} {2} {3} {4} {5} {6}", barcodeType,Math.Ceiling((Zoom-4)/3.0), 20, Height, StartX, StartY, Data);
                    }
                    else
                    {
                        // For angles of 90 or more, Zoom is written unchanged instead of the
                        // derived width.
                        sw.WriteLine(@"B {0} {1} {2} {3} {4} {5} {6}", barcodeType, Zoom, 20, Height, StartX, StartY, Data);
                    }
                    break;
                //二维码
                case "二维码":
                    StartX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartX);
                    StartY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartY);
                    Data = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLImageData);
                    // As with barcodes, a non-empty name overrides the element's data.
                    Data = (name == "") ? Data : name;
                    Zoom = Convert.ToInt16(XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLZoom));

                    ECLevelBits = XmlDocumentHelper.ReadXmlElement(node, Constant.ErrorCorrectionLevel);
                    switch (ECLevelBits)
                    {
                        case "自动":
                            ECLevelBits = "0";   //自动纠错等级
                            break;
                        case "L":
                            ECLevelBits = "1";   //L 纠错等级
                            break;
                        case "M":
                            ECLevelBits = "2";   //M 纠错等级
                            break;
                        case "Q":
                            ECLevelBits = "3";   //Q 纠错等级
                            break;
                        default:
                            break;
                    }


                    // For example "21 10 20 1;0 2 3 0;data" for 10, 20 and Zoom 7, where
                    // ceil(7/3) = 3.
                    sw.WriteLine(@"{0} {1} {2} 1;{3} {4} {5} 0;{6}",
                       21, StartX, StartY,0,2, Math.Ceiling(Zoom / 3.0), Data);
                    break;
                //划线
                case "矩形":
                    StartX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartX);
                    StartY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartY);
                    EndX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLEndX);
                    EndY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLEndY);
                    PenWidth = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLPenWidth);

                    // The rectangle's start and end corners and pen width go straight into a GW
                    // line.
                    sw.WriteLine(@"GW {0},{1},{2},{3},{4}", StartX, StartY, EndX, EndY, PenWidth);
                    break;
                //划线
                case "斜线":
                    StartX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartX);
                    StartY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartY);
                    EndX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLEndX);
                    EndY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLEndY);
                    PenWidth = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLPenWidth);

                    // A diagonal line uses the same GW command and field order as the rectangle.
                    sw.WriteLine(@"GW {0},{1},{2},{3},{4}", StartX, StartY, EndX, EndY, PenWidth);
                    break;
                case "圆形":
                    
                    StartX = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartX);
                    StartY = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLStartY);
                    Width = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLSizeWidth);
                    Height = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLHeight2);
                    // The far corner is the start plus the size, e.g. StartX 10 and Width 50 give
                    // EndX 60. A value that is not an integer makes Int32.Parse throw
                    // FormatException.
                    EndX = (Int32.Parse(StartX) + Int32.Parse(Width)).ToString();
                    EndY = (Int32.Parse(StartY) + Int32.Parse(Height)).ToString();
                    PenWidth = XmlDocumentHelper.ReadXmlElement(node, Constant.ElementPCLPenWidth);
                
                    sw.WriteLine(@"GW {0},{1},{2},{3},{4}", StartX, StartY, EndX, EndY, PenWidth);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Maps the template's barcode name to the type code written first in the B command.
        /// </summary>
        private static string GetBarcodeType(string Barcode)
        {
            string Type = "";
            switch (Barcode)
            {
                case "Code39":
                    Type = "39";
                    break;
                case "Code128":
                    Type = "A5";
                    break;
                case "EAN13":
                    Type = "E30,2";
                    break;
                case "UPCA":
                    Type = "UA0";
                    break;
                // Any other name returns an empty string, which leaves the type field of the B
                // line blank.
                default:
                    break;
            }
            return Type;
        }
    }
}
