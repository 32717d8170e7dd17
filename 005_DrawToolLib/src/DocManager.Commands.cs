/*
 * Turns a saved label file into the XML template that a TSPL or CPCL converter reads.
 * WriteCommandTemplate loads the label into a temporary DrawArea and writes the page size, then
 * walks the objects and calls AddCommandNode once for each. AddCommandNode picks a node type from
 * the object's class and the tspl flag, and AddNode, AddData and AddImageNode build the shared
 * parts; every position and size passes through Dots. The label file must already be written,
 * because the template is read back from it on disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DrawToolLib.Hepler;
using DrawEllipse = DrawToolLib.DrawObjects.DrawEllipse.DrawEllipse;
using PrinterManager.ZPL;

namespace DrawToolLib
{
    /// <summary>
    /// The printer-command templates of a saved label: the file that NorviTra's ConvertTOTSPL reads
    /// (".txt", in Application.StartupPath\temp\) and the one ConvertTOCPCL reads (".hpj", in
    /// PrintTemplant\ under the current folder), each named as the file the user chose. Both hold
    /// NorviTraEditForm/SetPageForm/PageSize and NorviTraEditForm/Data/NorviTraEditForm/Node, one
    /// Node an object with its type (__type__, also under NorviTraEditForm for TSPL), place and
    /// size in dots of a 203 dpi printer (8 a millimetre).
    /// </summary>
    public partial class DocManager
    {
        /// <summary>
        /// Every Dots call uses this resolution, so each x, y, width, height and thickness in a
        /// template is on the same scale.
        /// </summary>
        private const int TemplateDpi = 203;

        /// <summary>Where the converter of the extension reads the template of fileName (null: no template).</summary>
        private static string CommandTemplatePath(string extension, string fileName)
        {
            // The match is exact and case-sensitive, so ".TXT" gets no template. Only the file
            // name of fileName is kept; its folder is replaced.
            if (extension == ".txt")
                return Application.StartupPath + @"\temp\" + System.IO.Path.GetFileName(fileName);
            // Unlike the TSPL path, this one depends on Environment.CurrentDirectory at the moment
            // of the call, not on the program's folder.
            if (extension == ".hpj")
                return Environment.CurrentDirectory + @"\PrintTemplant\" + System.IO.Path.GetFileName(fileName);
            // Any other extension gets no template, and SaveDocumen then writes only the working
            // copy.
            return null;
        }

        /// <summary>Writes the template of the label file labelFile (as saved) into template.</summary>
        private static void WriteCommandTemplate(string labelFile, string template, bool tspl)
        {
            XmlDocument doc = new XmlDocument();
            // The label is read back from the file just written, so the template shows what was
            // saved. The area is disposed before the template goes to disk.
            using (DrawArea area = new DrawArea())
            {
                area.Initialize();
                using (FileStream stream = new FileStream(labelFile, FileMode.Open, FileAccess.Read))
                    area.LoadFromXML(stream);

                // Each Add returns the element it created, so nesting the calls builds the path in
                // one line. form is the NorviTraEditForm directly under Label.
                XmlElement form = Add(doc.AppendChild(doc.CreateElement("Label")), "NorviTraEditForm");
                XmlDocumentHelper.AddSize2Xml(Add(form, "SetPageForm"), "PageSize", new Size(Dots(area.PictureArea.Width), Dots(area.PictureArea.Height)));
                XmlElement nodes = Add(Add(form, "Data"), "NorviTraEditForm");
                // Bottom object first, as the canvas draws them.
                for (int i = area.GraphicsList.Count - 1; i >= 0; i--)
                    AddCommandNode(nodes, area.GraphicsList[i], tspl);
            }
            // Creates the temp or PrintTemplant folder on first use; an existing folder is left as
            // it is.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(template));
            doc.Save(template);
        }

        private static void AddCommandNode(XmlElement nodes, DrawObject o, bool tspl)
        {
            // All branches place their node from the bounding box, which is in page units until
            // Dots converts it.
            Rectangle box = o.GetBoundingBox();
            string type;
            // Only lines with exactly two handles take this branch. Any other DrawLine falls
            // through and, for TSPL, ends as a bitmap.
            if (o is DrawLine && o.HandleCount == 2)
            {
                Point start = o.GetHandle(1), end = o.GetHandle(2);
                // CPCL writes every two-handle line as one line type with both end points. TSPL
                // only has horizontal and vertical lines, so any other line gets null and goes out
                // as a bitmap of its box.
                type = !tspl ? "斜线" : o is DrawLineHorizontal ? "LINE" : o is DrawLineVertical ? "VLINE" : null;
                if (type == null)
                {
                    AddImageNode(nodes, o, box);
                    return;
                }
                XmlElement line = AddNode(nodes, type, start.X, start.Y, tspl);
                XmlDocumentHelper.AddXmlElement(line, "final_x", Dots(end.X));
                XmlDocumentHelper.AddXmlElement(line, "final_y", Dots(end.Y));
                // Thickness is at least one dot, so a pen that converts to zero dots still prints.
                XmlDocumentHelper.AddXmlElement(line, "Thickness", Math.Max(1, Dots(o.PenWidth)));
                return;
            }
            if (o is DrawText)
            {
                // CPCL templates hold no text.
                if (!tspl)
                    return;
                DrawText text = (DrawText)o;
                XmlElement node = AddNode(nodes, "ShowTextToolState", box.X, box.Y, true);
                XmlDocumentHelper.AddXmlElement(node, "ROTATION", text.AngleRound);
                // A text with data rows shows its first value; otherwise it shows Data.
                AddData(node, text.DataSourceList.Count > 0 ? UtilsHelper.GetFirstValue(text.DataSourceList) : text.Data);
                XmlDocumentHelper.AddFont2Xml(node, "Font", text.Font);
                // Plain line spacing (the font's height).
                XmlDocumentHelper.AddXmlElement(node, "multipliedspace", 2);
                return;
            }
            if (o is DrawQRCode)
            {
                DrawQRCode qr = (DrawQRCode)o;
                XmlElement node = AddNode(nodes, tspl ? "ShowQRCodeToolState" : "二维码", box.X, box.Y, tspl);
                XmlDocumentHelper.AddXmlElement(node, "Text", qr.GetData());
                XmlDocumentHelper.AddXmlElement(node, "Data", qr.GetData());
                XmlDocumentHelper.AddXmlElement(node, "extend", "");
                // ROWS is written empty for a QR code, unlike the text and 1-D nodes, which fill
                // it through AddData.
                XmlDocumentHelper.AddDataSourceList2Xml(node, "ROWS", new List<Dictionary<string, string>>());
                // The module in dots, plus one.
                XmlDocumentHelper.AddXmlElement(node, "beige", Math.Max(1, Dots(qr.Zoom)) + 1);
                XmlDocumentHelper.AddXmlElement(node, "ErrorCorrectionLevel", qr.ECLevel ?? "");
                return;
            }
            if (o is DrawLibrary)
            {
                DrawLibrary code = (DrawLibrary)o;
                XmlElement node = AddNode(nodes, tspl ? "ShowTextAndBarcodeToolState" : "一维码", box.X, box.Y, tspl);
                // Location holds the symbology name from BarcodeName, spelled the way the target
                // converter expects.
                XmlDocumentHelper.AddXmlElement(node, "Location", BarcodeName(code.Type, tspl));
                XmlDocumentHelper.AddXmlElement(node, "width", Dots(box.Width));
                XmlDocumentHelper.AddXmlElement(node, "height", Dots(box.Height));
                XmlDocumentHelper.AddXmlElement(node, "narrower", code.Chkgenerate);
                XmlDocumentHelper.AddXmlElement(node, "ROTATION", code.AngleRound);
                AddData(node, code.GetData());
                XmlDocumentHelper.AddXmlElement(node, "Data", code.GetData());
                XmlDocumentHelper.AddXmlElement(node, "Text", "");
                XmlDocumentHelper.AddFont2Xml(node, "Font", code.Font);
                XmlDocumentHelper.AddXmlElement(node, "extend", "");
                // The module in dots, three times (the converters take a third of it).
                XmlDocumentHelper.AddXmlElement(node, "beige", Math.Max(1, Dots(code.Zoom)));
                return;
            }
            // Reads as exact DrawRectangle, or an ellipse in CPCL. The exact-type test keeps
            // subclasses out, such as DrawBarcode, which are handled above or drawn as a bitmap.
            // In TSPL, ellipses fall through to the bitmap branch.
            if (o.GetType() == typeof(DrawRectangle) || o is DrawEllipse && !tspl)
            {
                XmlElement node = AddNode(nodes, !tspl && o is DrawEllipse ? "圆形" : tspl ? "RECTANGLE" : "矩形", box.X, box.Y, tspl);
                XmlDocumentHelper.AddXmlElement(node, "width", Dots(box.Width));
                XmlDocumentHelper.AddXmlElement(node, "height", Dots(box.Height));
                // The box's far corner, since Right is X+Width and Bottom is Y+Height. For
                // example, a box at 10,10 sized 30 by 20 ends at 40,30 before conversion.
                XmlDocumentHelper.AddXmlElement(node, "final_x", Dots(box.Right));
                XmlDocumentHelper.AddXmlElement(node, "final_y", Dots(box.Bottom));
                XmlDocumentHelper.AddXmlElement(node, "Thickness", Math.Max(1, Dots(o.PenWidth)));
                return;
            }
            // Pictures and other shapes: TSPL takes them as a bitmap; CPCL templates hold none.
            if (tspl && !(o is DrawRFID))
                AddImageNode(nodes, o, box);
        }

        /// <summary>The object drawn on white into a picture of its box, printed box-sized.</summary>
        private static void AddImageNode(XmlElement nodes, DrawObject o, Rectangle box)
        {
            // Always the TSPL node shape, because only TSPL templates take bitmaps.
            XmlElement node = AddNode(nodes, "ShowBarCodeToolState", box.X, box.Y, true);
            // Width and height are at least one pixel, because a Bitmap of zero width, such as a
            // straight line's box, can't be created.
            using (Bitmap bitmap = new Bitmap(Math.Max(1, box.Width), Math.Max(1, box.Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    // Shifting by the box's corner moves the object, which draws at its page
                    // position, to the bitmap's origin. For example, a box at 100,50 draws at 0,0.
                    g.TranslateTransform(-box.X, -box.Y);
                    o.Draw(g, 0);
                }
                XmlDocumentHelper.AddImage2Xml(node, "image", bitmap);
            }
            // As with the bitmap, the printed size is at least one dot each way.
            XmlDocumentHelper.AddXmlElement(node, "width", Math.Max(1, Dots(box.Width)));
            XmlDocumentHelper.AddXmlElement(node, "height", Math.Max(1, Dots(box.Height)));
        }

        private static XmlElement AddNode(XmlElement nodes, string type, int x, int y, bool tspl)
        {
            XmlElement node = Add(nodes, "Node");
            // For TSPL the type is written twice, once under a nested NorviTraEditForm and once
            // directly on the Node. CPCL gets only the direct one.
            if (tspl)
                XmlDocumentHelper.AddXmlElement(Add(node, "NorviTraEditForm"), "__type__", type);
            XmlDocumentHelper.AddXmlElement(node, "__type__", type);
            XmlDocumentHelper.AddXmlElement(node, "x", Dots(x));
            XmlDocumentHelper.AddXmlElement(node, "y", Dots(y));
            return node;
        }

        /// <summary>The value the object shows, as the one fixed entry of ROWS.</summary>
        private static void AddData(XmlElement node, string value)
        {
            // A single row with Type "0" and FirstValue. A null value becomes "", so the row is
            // always written.
            XmlDocumentHelper.AddDataSourceList2Xml(node, "ROWS", new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", value ?? "" } }
            });
        }

        /// <summary>The symbology as each converter names it.</summary>
        private static string BarcodeName(BarcodeLib.TYPE type, bool tspl)
        {
            // The four Code 128 variants share one name, so the subset isn't kept in the template.
            // A symbology not listed goes out under its enum name for both converters.
            switch (type)
            {
                case BarcodeLib.TYPE.CODE128:
                case BarcodeLib.TYPE.CODE128A:
                case BarcodeLib.TYPE.CODE128B:
                case BarcodeLib.TYPE.CODE128C:
                    return tspl ? "CODE128" : "Code128";
                case BarcodeLib.TYPE.EAN13:
                    return tspl ? "EAN-13" : "EAN13";
                case BarcodeLib.TYPE.EAN8:
                    return tspl ? "EAN-8" : "EAN8";
                case BarcodeLib.TYPE.UPCA:
                    return tspl ? "UPC-A" : "UPCA";
                case BarcodeLib.TYPE.UPCE:
                    return tspl ? "UPC-E" : "UPCE";
                case BarcodeLib.TYPE.CODE39:
                    return tspl ? "CODE39" : "Code39";
                default:
                    return type.ToString();
            }
        }

        private static XmlElement Add(XmlNode parent, string name)
        {
            // The element is created in parent's own document, so it can be appended there. The
            // cast holds because CreateElement returns an element.
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        /// <summary>Page units in dots of the template's printer.</summary>
        private static int Dots(int units)
        {
            // Positions, sizes and pen widths all pass through here, so changing the conversion
            // moves every node in both template formats.
            return ZPLPrinterHelper.ToDots(units, TemplateDpi);
        }
    }
}
