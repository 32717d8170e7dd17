/*
 * Converts fonts, points, rectangles, sizes, images and data-source lists to and from XmlDocument
 * nodes, and encodes dictionary lists and line-spacing sets as plain strings. Each Add method
 * creates its nodes through parent.OwnerDocument and appends them under parent. Each Read method
 * finds the same element or attribute names under parent with a relative XPath, so every writer
 * and its reader must agree on names. When a saved font family is not installed, ReadFont2Xml
 * falls back to a family the user picks or to a generic one. searchFont can fetch a font from a
 * web service and keep it on disk through DownloadFont and HttpDownload.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Tools;

public class XmlDocumentHelper
{
    /// <summary>
    /// Attribute and element names shared by writers and readers; renaming one stops files already
    /// written from being read. PointX and RectX both map to "X", and the Y pairs likewise.
    /// </summary>
    private const string FontFamily = "FontFamily";
    private const string FontSize = "FontSize";
    private const string FontStyle = "FontStyle";
    private const string PointX = "X";
    private const string PointY = "Y";
    private const string PointOrder = "order";
    private const string RectX = "X";
    private const string RectY = "Y";
    private const string RectHeight = "Height";
    private const string RectWidth = "Width";
    private const string SizeHeight = "Height";
    private const string SizeWidth = "Width";

    /// <summary>
    /// Map from family name to FontFamily that ReadFont2Xml searches when a family cannot be
    /// created by name.
    /// </summary>
    private static Dictionary<string, FontFamily> Fonts = new Dictionary<string, FontFamily>();

    /// <summary>
    /// AddRectangle2Xml sets this to true when a written rectangle falls outside the bounds.
    /// Nothing in this class clears it, so it stays true until a caller resets it.
    /// </summary>
    public static bool Overflow = false;
    /// <summary>
    /// AddRectangle2Xml multiplies these by 12, giving 53 * 12 = 636 for the right edge and 30 * 12
    /// = 360 for the lower edge. They are public and static, so a change affects every later check.
    /// </summary>
    public static decimal boundary_right = 53;
    public static decimal boundary_lower = 30;
    public static decimal Dpi = 31.7m;

    /// <summary>
    /// Add a string to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="value"></param>
    public static void AddXmlNode(XmlNode parent, string elementname, object value)
    {
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);
        // A null value throws.
        el.InnerText = value.ToString();
        parent.AppendChild(el);
    }

    /// <summary>
    /// Add a string to xml element file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="value"></param>
    public static void AddXmlElement(XmlNode parent, string elementname, object value)
    {
        // Null becomes an empty string, so the element is still written, unlike in AddXmlNode.
        value = value != null ? value : "";
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);
        el.InnerText = value.ToString();
        parent.AppendChild(el);
    }

    /// <summary>
    /// Read a string from xml element file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static string ReadXmlElement(XmlNode parent, string elementname)
    {
        // Only the first direct child with this name is read. If there is none, SelectSingleNode
        // returns null and the next line throws NullReferenceException.
        XmlNode el = parent.SelectSingleNode(string.Format("./{0}", elementname));
        string value = el.InnerText;
        return value;
    }

    //读取节点中某个属性的值
    public static string ReadXmlAttribute(XmlNode node, string attributename)
    {
        // The attribute indexer returns null for a missing name, so a missing attribute throws
        // NullReferenceException here.
        string attributevalue = node.Attributes[attributename].Value;
        return attributevalue;
    }

    /// <summary>
    /// Adds an empty Data child only when parent has none yet, so repeated calls still leave a
    /// single Data element.
    /// </summary>
    public static void AddData2Xml(XmlNode parent)
    {
        bool flag = true;
        foreach (XmlNode child in parent.ChildNodes)
        {
            if (child.Name == "Data")
            {
                flag = false;
            }
        }
        if (flag)
        {
            XmlElement el = parent.OwnerDocument.CreateElement("Data");
            parent.AppendChild(el);
        }
    }

    /// <summary>
    /// Add a step to xml file
    /// </summary>
    /// <param name="parent"></param>
    public static void AddStep2Xml(XmlNode parent)
    {
        // Appends three empty elements, Step, StepStart and StepEnd, as siblings directly under
        // parent rather than nested, and every call adds another three.
        XmlElement el = parent.OwnerDocument.CreateElement("Step");
        parent.AppendChild(el);
        el = parent.OwnerDocument.CreateElement("StepStart");
        parent.AppendChild(el);
        el = parent.OwnerDocument.CreateElement("StepEnd");
        parent.AppendChild(el);
    }

    /// <summary>
    /// Add a font to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="font"></param>
    public static void AddFont2Xml(XmlNode parent, string elementname, Font font)
    {
        // Family, size and style are stored as attributes on one element so that ReadFont2Xml can
        // rebuild the Font from it.
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);

        XmlAttribute xml_att_family = parent.OwnerDocument.CreateAttribute(FontFamily);
        xml_att_family.Value = font.Name.ToString();
        el.Attributes.Append(xml_att_family);

        XmlAttribute xml_att_size = parent.OwnerDocument.CreateAttribute(FontSize);
        // Sizes with a fractional part get two decimals and whole sizes are written as they are:
        // 10.5 becomes "10.50" and 12 stays "12".
        if (font.Size.ToString().IndexOf(".") != -1)
        {
            xml_att_size.Value = Convert.ToDouble(font.Size).ToString("0.00");
        }
        else
        {
            xml_att_size.Value = font.Size.ToString();
        }
        el.Attributes.Append(xml_att_size);
        XmlAttribute xml_att_style = parent.OwnerDocument.CreateAttribute(FontStyle);
        // Style flags are written by their enum names, for example Bold | Italic as "Bold,
        // Italic", which Enum.Parse in ReadFont2Xml reads back.
        xml_att_style.Value = font.Style.ToString();
        el.Attributes.Append(xml_att_style);

        parent.AppendChild(el);
    }
    /// <summary>
    /// 获取打印机的字体字集
    /// </summary>
    /// <param name="fontName"></param>
    /// <returns></returns>
    public static FontFamily searchFont(string fontName)
    {
        FontFamily fontFamily = null;
        try
        {
            string timeStamp = UploadToQiniuCloud.GettimeStamp(System.DateTime.Now);
            WebClient wc = new WebClient();
            NameValueCollection postValues = new NameValueCollection();
            // The signature is a hash over the app id, the timestamp and the key from the signing
            // helpers, and that same timestamp is sent alongside it.
            postValues["signature"] = UploadToQiniuCloud.SHA(UploadToQiniuCloud.GetStringMd5(UploadToQiniuCloud.appID, timeStamp, UploadToQiniuCloud.appKey));
            postValues["time_stamp"] = timeStamp;
            postValues["is_overseas"] = "1";
            postValues["appid"] = UploadToQiniuCloud.appID;
            postValues["name"] = fontName;

            //发送POST请求
            Byte[] responseBytes = wc.UploadValues("https://businessapi.fontservice.example/api/tem.app_shared/getNewFontList", "POST", postValues);
            string responseString = Encoding.UTF8.GetString(responseBytes);

            // A null reply or any code other than 200 leaves fontFamily null.
            UploadToQiniuCloud.Root1 root = JsonConvert.DeserializeObject<UploadToQiniuCloud.Root1>(responseString);
            if (root != null && root.code == 200)
            {
                // Only the first entry of the first data group is used, and its install_name
                // becomes the local file name.
                fontFamily = DownloadFont(root.data[0].list[0].url, root.data[0].list[0].install_name);
            }
            return fontFamily;
        }
        catch
        {
            return fontFamily;
        }
    }
    /// <summary>
    /// 根据下载的字体路径 获得字集
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    private static FontFamily DownloadFont(string url, string FontName)
    {
        string TempPath = AppDomain.CurrentDomain.BaseDirectory + "Font";
        try
        {
            //检查是否存在Font文件
            string fontRoot = TempPath + "PrinterSetting\\Font";
            string pathFont = TempPath + "PrinterSetting\\Font" + "\\" + FontName;
            // Both the folder path and the .ttf path must resolve under fontRoot. A name
            // containing ..\ that climbs out of the folder makes IsInsideFolder false, and nothing
            // is created or downloaded.
            if (!IsInsideFolder(pathFont, fontRoot) || !IsInsideFolder(pathFont + ".ttf", fontRoot))
            {
                return null;
            }
            // A directory named after the font is created, but the font itself is stored beside it
            // as FontName.ttf, not inside it.
            if (!Directory.Exists(pathFont))
                Directory.CreateDirectory(pathFont);
            string path = TempPath + "PrinterSetting\\Font" + "\\" + FontName + ".ttf";
            // An existing file is loaded without contacting the server, so each name is downloaded
            // only once.
            if (File.Exists(path))
            {
                PrivateFontCollection PFonCol = new PrivateFontCollection();
                PFonCol.AddFontFile(path);
                // Families[0] is the first family found in the loaded file.
                return PFonCol.Families[0];
            }
            // When the download fails, the file is deleted so that a partial .ttf is not later
            // loaded as if it were complete.
            bool flag = HttpDownload(url, path);
            if (!flag)
            {
                File.Delete(path);
            }
            if (flag)
            {
                PrivateFontCollection PFonCol = new PrivateFontCollection();
                PFonCol.AddFontFile(path);
                return PFonCol.Families[0];
            }
        }
        catch (Exception ex)
        {
            LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            return null;
        }
        return null;
    }

    private static bool IsInsideFolder(string path, string folder)
    {
        // GetFullPath resolves relative segments before the comparison. The trailing backslash on
        // root keeps a sibling from matching: "C:\Font2\x" does not start with "C:\Font\",
        // although it does start with "C:\Font". Case is ignored, as in Windows paths.
        string fullPath = Path.GetFullPath(path);
        string root = Path.GetFullPath(folder).TrimEnd('\\') + "\\";
        return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 根据url 下载目标文件
    /// </summary>
    /// <param name="url"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool HttpDownload(string url, string path)
    {
        // Keeps everything up to and including the last backslash as the folder, so C:\a\b\x.ttf
        // gives C:\a\b\, which is created if missing.
        string tempPath = path.Substring(0, path.LastIndexOf("\\") + 1);
        if (!Directory.Exists(tempPath))
        {
            Directory.CreateDirectory(tempPath);
        }
        FileStream fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
        try
        {
            HttpWebRequest Myrq = WebRequest.Create(url) as HttpWebRequest;
            System.Net.HttpWebResponse myrp = Myrq.GetResponse() as HttpWebResponse;
            Stream st = myrp.GetResponseStream();
            byte[] by = new byte[1024];
            // Copies the response in 1024-byte chunks until Read returns 0, which marks the end of
            // the stream.
            int osize = st.Read(by, 0, by.Length);
            while (osize > 0)
            {
                fileStream.Write(by, 0, osize);
                osize = st.Read(by, 0, by.Length);
            }
            st?.Close();
        }
        catch (Exception ex)
        {
            // Any failure in the request or the copy is logged and returned as false; the finally
            // block still closes the file.
            LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            return false;
        }
        finally
        {
            fileStream?.Close();
            fileStream?.Dispose();
        }
        return true;
    }

    /// <summary>
    /// Read a font from xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static Font ReadFont2Xml(XmlNode parent, string elementname)
    {
        XmlNode el = parent.SelectSingleNode(string.Format("./{0}", elementname));
        string strFontFamily = el.Attributes[FontFamily].Value;
        float fontSize = float.Parse(el.Attributes[FontSize].Value);
        string strFontStyle = el.Attributes[FontStyle].Value;
        // Enum.Parse accepts the comma-separated flag names that AddFont2Xml writes, for example
        // "Bold, Italic".
        FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), strFontStyle);
        FontFamily fontFamily = null;
        try
        {
            // The FontFamily constructor throws ArgumentException when no installed family has
            // this name, which sends control to the fallback.
            fontFamily = new FontFamily(strFontFamily);
        }
        catch
        {
            try
            {
                if (Fonts.Count > 0)
                {
                    foreach (KeyValuePair<string, FontFamily> item in Fonts)
                    {
                        if (strFontFamily == item.Key)
                        {
                            fontFamily = item.Value;
                            break;
                        }
                    }
                }
                // The chosen family is kept in the shared Attributes.defaultFontFamily, so later
                // fallbacks reuse it without asking. After a cancelled dialog it stays null, and
                // the dialog appears again on the next fallback.
                if (Attributes.defaultFontFamily == null)
                {
                    using (SelectFontDialog dlg = new SelectFontDialog())
                    {
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            Attributes.defaultFontFamily = new FontFamily(dlg.FontName);
                        }
                    }
                }
                // This always overwrites any match found in Fonts just above. When the dialog is
                // cancelled, a generic sans-serif family is used.
                fontFamily = Attributes.defaultFontFamily ?? System.Drawing.FontFamily.GenericSansSerif;
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }

        Font font = new Font(fontFamily, fontSize, fontStyle);
        return font;
    }

    /// <summary>
    /// Add a point to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="point"></param>
    public static void AddPoint2Xml(XmlNode parent, string elementname, Point point, int seq)
    {
        // Vertice points keep their position in an order attribute, so several of them can share
        // one parent. Any other name is stored as two child elements, so "Start" gives <StartX>
        // and <StartY>.
        if (elementname == "Vertice")
        {
            XmlElement el = parent.OwnerDocument.CreateElement(elementname);
            XmlAttribute xml_att_point_x = parent.OwnerDocument.CreateAttribute(PointX);
            xml_att_point_x.Value = point.X.ToString();
            el.Attributes.Append(xml_att_point_x);
            XmlAttribute xml_att_point_y = parent.OwnerDocument.CreateAttribute(PointY);
            xml_att_point_y.Value = point.Y.ToString();
            el.Attributes.Append(xml_att_point_y);
            XmlAttribute xml_att_point_order = parent.OwnerDocument.CreateAttribute(PointOrder);
            xml_att_point_order.Value = seq.ToString();
            el.Attributes.Append(xml_att_point_order);
            parent.AppendChild(el);
        }
        else
        {
            XmlElement el = parent.OwnerDocument.CreateElement(elementname + PointX);
            el.InnerText = point.X.ToString();
            parent.AppendChild(el);

            el = parent.OwnerDocument.CreateElement(elementname + PointY);
            el.InnerText = point.Y.ToString();
            parent.AppendChild(el);
        }
    }

    /// <summary>
    /// 添加一个属性
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <param name="value"></param>
    public static void AddAttribute(XmlNode parent, string name, object value)
    {
        // value must not be null, since ToString is called on it directly. The attribute goes on
        // parent itself, and an existing attribute with the same name is replaced.
        XmlAttribute xml_att = parent.OwnerDocument.CreateAttribute(name);
        xml_att.Value = value.ToString();
        parent.Attributes.Append(xml_att);
    }

    /// <summary>
    /// 将数据源字符串写入 xml
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="DataSourceList"></param>
    public static void AddDataSourceList2Xml(XmlNode parent, string elementname, List<Dictionary<string, string>> DataSourceList)
    {
        //写入数据源
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);
        // Each dictionary becomes one <value> element whose attributes are its key/value pairs, so
        // every key must be a valid XML name.
        for (int i = 0; i < DataSourceList.Count; i++)
        {
            XmlElement ell = parent.OwnerDocument.CreateElement("value");
            for (int j = 0; j < DataSourceList[i].Count; j++)
            {
                XmlAttribute att = parent.OwnerDocument.CreateAttribute(DataSourceList[i].ElementAt(j).Key);
                att.Value = DataSourceList[i].ElementAt(j).Value;
                ell.Attributes.Append(att);
            }
            el.AppendChild(ell);
        }
        parent.AppendChild(el);
    }

    /// <summary>
    /// Reads back the &lt;value&gt; entries but keeps only the keys known for each Type. Every
    /// entry gets Type and FirstValue; type 1 adds the database and spreadsheet keys, type 2 adds
    /// AddedValue and Quantity, and type 3 adds ID. Other attributes are dropped, and a missing
    /// required attribute throws NullReferenceException.
    /// </summary>
    public static List<Dictionary<string, string>> ReadDataSourceList2Xml(XmlNode parent, string elementname)
    {
        //读取数据源
        List<Dictionary<string, string>> DataSourceListValue = new List<Dictionary<string, string>>();

        XmlNode el = parent.SelectSingleNode(string.Format("./{0}", elementname));
        XmlNodeList ell = el.SelectNodes(string.Format("./{0}", "value"));

        foreach (XmlNode ele in ell)
        {
            // Type is read first because it decides which further attributes are required.
            string type = ele.Attributes["Type"].Value;
            Dictionary<string, string> ListValue = new Dictionary<string, string>();
            ListValue.Add("Type", type);
            ListValue.Add("FirstValue", ele.Attributes["FirstValue"].Value);
            switch (type)
            {
                case "1":
                    ListValue.Add("ColumnName", ele.Attributes["ColumnName"].Value);
                    ListValue.Add("QuerySql", ele.Attributes["QuerySql"].Value);
                    ListValue.Add("ConnectionStr", ele.Attributes["ConnectionStr"].Value);
                    // TableName and ExcelUrl may be absent; then .Value throws on the null
                    // attribute and the catch stores an empty string.
                    try
                    {
                        ListValue.Add("TableName", ele.Attributes["TableName"].Value);
                    }
                    catch
                    {
                        ListValue.Add("TableName", "");
                    }
                    try
                    {
                        ListValue.Add("ExcelUrl", ele.Attributes["ExcelUrl"].Value);
                    }
                    catch
                    {
                        ListValue.Add("ExcelUrl", "");
                    }
                    string ExcelUrl = "";
                    // Picks a link to download. ConnectionStr itself is used if it is an http or
                    // https link; otherwise ExcelUrl is used when the local file named by
                    // ConnectionStr does not exist and ExcelUrl holds an http link. If neither
                    // holds, the entry stays as read.
                    if (ListValue["ConnectionStr"].Contains("http://") || ListValue["ConnectionStr"].Contains("https://"))
                    {
                        ExcelUrl = ListValue["ConnectionStr"];
                    }
                    else if (!File.Exists(ListValue["ConnectionStr"]) && ListValue["ExcelUrl"].Contains("http"))
                    {
                        ExcelUrl = ListValue["ExcelUrl"];
                    }
                    // The file name comes from ConnectionStr, so a link ending in list.xlsx is
                    // saved as PrinterSetting\Thumbnails\Cloud\Test\list.xlsx under the
                    // application folder.
                    if (ExcelUrl != "")
                    {
                        //下载 excel 到本地
                        string path = AppDomain.CurrentDomain.BaseDirectory + "PrinterSetting\\Thumbnails\\Cloud\\Test\\" + Path.GetFileName(ListValue["ConnectionStr"]);
                        if (!HttpDown.HttpDownload(ExcelUrl, path))
                        {
                            // On failure only a log line is written, and ConnectionStr and
                            // QuerySql keep the values read from the file.
                            SimpleLog.Log($"{ListValue["ConnectionStr"]}下载失败");
                        }
                        else
                        {
                            // Order matters. ExcelUrl keeps the link that was downloaded, and
                            // QuerySql is rebuilt from the new local path as "path,column".
                            ListValue["ExcelUrl"] = ExcelUrl;
                            ListValue["ConnectionStr"] = path;
                            ListValue["QuerySql"] = ListValue["ConnectionStr"] + "," + ListValue["ColumnName"];
                        }
                    }
                    break;
                case "2":
                    ListValue.Add("AddedValue", ele.Attributes["AddedValue"].Value);
                    ListValue.Add("Quantity", ele.Attributes["Quantity"].Value);
                    break;
                case "3":
                    ListValue.Add("ID", ele.Attributes["ID"].Value);
                    break;

                default: break;
            }
            DataSourceListValue.Add(ListValue);
        }
        return DataSourceListValue;
    }

    /// <summary>
    /// Read a point from xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static Point ReadPoint2Xml(XmlNode parent, string elementname, int seq)
    {
        // Vertice points are found by their order attribute, so seq must equal the value passed to
        // AddPoint2Xml; other names read the <nameX> and <nameY> children. A missing node or
        // non-integer text throws.
        if (elementname == "Vertice")
        {
            XmlNode el = parent.SelectSingleNode(string.Format("./{0}[@{1}='{2}']", elementname, PointOrder, seq));
            int x = int.Parse(el.Attributes[PointX].Value);
            int y = int.Parse(el.Attributes[PointY].Value);
            XmlElement eln = parent.OwnerDocument.CreateElement(elementname);
            Point p = new Point(x, y);
            return p;
        }
        else
        {
            int x = int.Parse(ReadXmlElement(parent, elementname + PointX));
            int y = int.Parse(ReadXmlElement(parent, elementname + PointY));
            Point p = new Point(x, y);
            return p;
        }
    }

    /// <summary>
    /// Add a rectangle to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="rect"></param>
    public static void AddRectangle2Xml(XmlNode parent, string elementname, Rectangle rect)
    {
        // The four values go straight under parent with fixed names, so a parent holds at most one
        // rectangle, and ReadRectangle2Xml reads those same names.
        XmlElement el = parent.OwnerDocument.CreateElement("StartX");
        el.InnerText = rect.X.ToString();
        parent.AppendChild(el);
        el = parent.OwnerDocument.CreateElement("StartY");
        el.InnerText = rect.Y.ToString();
        parent.AppendChild(el);
        el = parent.OwnerDocument.CreateElement("Height");
        el.InnerText = rect.Height.ToString();
        parent.AppendChild(el);
        el = parent.OwnerDocument.CreateElement("Width");
        el.InnerText = rect.Width.ToString();
        parent.AppendChild(el);

        // Flags overflow when the rectangle starts left of or above 0, or when its far edge passes
        // 636 or 360. For example, X = 600 with Width = 50 gives 600 > 636 - 50 = 586, so Overflow
        // becomes true. A rectangle inside the bounds leaves the flag as it was.
        if (rect.X < 0 || rect.Y < 0 || rect.X > boundary_right * 12 - rect.Width || rect.Y > boundary_lower * 12 - rect.Height)
        {
            Overflow = true;
        }
    }

    /// <summary>
    /// Read a rectangle from xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static Rectangle ReadRectangle2Xml(XmlNode parent, string elementname)
    {
        int x = int.Parse(ReadXmlElement(parent, "StartX"));
        int y = int.Parse(ReadXmlElement(parent, "StartY"));
        int width = int.Parse(ReadXmlElement(parent, "Width"));
        int height = int.Parse(ReadXmlElement(parent, "Height"));
        Rectangle rect = new Rectangle(x, y, width, height);
        return rect;
    }

    /// <summary>
    /// Add size to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="size"></param>
    public static void AddSize2Xml(XmlNode parent, string elementname, Size size)
    {
        // Height and Width are attributes of one element, and ReadSize4Xml reads them by name, so
        // their order does not matter.
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);

        XmlAttribute xml_att_height = parent.OwnerDocument.CreateAttribute(SizeHeight);
        xml_att_height.Value = size.Height.ToString();
        el.Attributes.Append(xml_att_height);
        XmlAttribute xml_att_width = parent.OwnerDocument.CreateAttribute(SizeWidth);
        xml_att_width.Value = size.Width.ToString();
        el.Attributes.Append(xml_att_width);

        parent.AppendChild(el);
    }

    /// <summary>
    /// Read a size4 from xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static Size ReadSize4Xml(XmlNode parent, string elementname)
    {
        // A missing element yields an empty 0 x 0 Size instead of throwing, but a present element
        // that lacks an attribute still throws.
        Size value = new Size();
        XmlNode el = parent.SelectSingleNode(string.Format("./{0}", elementname));
        if (el != null)
        {
            int height = int.Parse(el.Attributes[SizeHeight].Value);
            int width = int.Parse(el.Attributes[SizeWidth].Value);
            value = new Size(width, height);
        }
        return value;
    }

    /// <summary>
    /// Add a image to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="image"></param>
    public static void AddImage2Xml(XmlNode parent, string elementname, Image image)
    {
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);
        // The image is stored as Base64 PNG text, which ReadImage2Xml decodes.
        string value = ImageToBase64(image);
        el.InnerText = value;
        parent.AppendChild(el);
    }

    public static string ImageToBase64(Image image)
    {
        try
        {
            // The image is copied into a new Bitmap and saved as PNG whatever its source format.
            // Any failure is logged and the method returns null.
            Bitmap bmp = new Bitmap(image);
            MemoryStream ms = new MemoryStream();
            bmp.Save(ms, ImageFormat.Png);
            // Save leaves the stream position at the end, so it is set back to 0 before the whole
            // stream is read into arr.
            byte[] arr = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(arr, 0, (int)ms.Length);
            ms.Close();
            return Convert.ToBase64String(arr);
        }
        catch (Exception ex)
        {
            LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Read a image from xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static Image ReadImage2Xml(XmlNode parent, string elementname)
    {
        XmlNode el = parent.SelectSingleNode(string.Format("./{0}", elementname));
        // Empty text means no image and returns null; a missing element throws
        // NullReferenceException.
        if (el.InnerText.Length > 0)
        {
            byte[] Base64Saved = Convert.FromBase64String(el.InnerText);
            // The stream is left open because Image.FromStream needs it for as long as the
            // returned image is used.
            MemoryStream ms = new MemoryStream(Base64Saved);
            return Image.FromStream(ms);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Add rectangle to xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <param name="Rectangle"></param>
    public static void AddSize5Xml(XmlNode parent, string elementname, RectangleF Rectangle)
    {
        // The four floats are written as attributes in the current culture's number format, and
        // ReadSize5Xml parses them with that same culture.
        XmlElement el = parent.OwnerDocument.CreateElement(elementname);

        XmlAttribute xml_att_point_x = parent.OwnerDocument.CreateAttribute(RectX);
        xml_att_point_x.Value = Rectangle.X.ToString();
        el.Attributes.Append(xml_att_point_x);
        XmlAttribute xml_att_point_y = parent.OwnerDocument.CreateAttribute(RectY);
        xml_att_point_y.Value = Rectangle.Y.ToString();
        el.Attributes.Append(xml_att_point_y);

        XmlAttribute xml_att_width = parent.OwnerDocument.CreateAttribute(RectWidth);
        xml_att_width.Value = Rectangle.Width.ToString();
        el.Attributes.Append(xml_att_width);
        XmlAttribute xml_att_height = parent.OwnerDocument.CreateAttribute(RectHeight);
        xml_att_height.Value = Rectangle.Height.ToString();
        el.Attributes.Append(xml_att_height);
        parent.AppendChild(el);
    }

    /// <summary>
    /// Read a size5 from xml file
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="elementname"></param>
    /// <returns></returns>
    public static RectangleF ReadSize5Xml(XmlNode parent, string elementname)
    {
        // A missing element yields X = 1, Y = 1 with zero width and height, not RectangleF.Empty.
        RectangleF value = new RectangleF(1, 1, 0, 0);
        XmlNode el = parent.SelectSingleNode(string.Format("./{0}", elementname));
        if (el != null)
        {
            float X = float.Parse(el.Attributes[RectX].Value);
            float Y = float.Parse(el.Attributes[RectY].Value);
            float height = float.Parse(el.Attributes[RectHeight].Value);
            float width = float.Parse(el.Attributes[RectWidth].Value);
            value = new RectangleF(X, Y, width, height);
        }
        return value;
    }

    /// <summary>
    /// Saves the image in its own format when that is JPEG, PNG, BMP, GIF or icon; any other
    /// format, such as TIFF, is written as BMP. Null input returns null.
    /// </summary>
    public static byte[] ImageToBytes(Image image)
    {
        if (image == null) return null;

        ImageFormat format = image.RawFormat;
        using (MemoryStream ms = new MemoryStream())
        {
            if (format.Equals(ImageFormat.Jpeg))
            {
                image.Save(ms, ImageFormat.Jpeg);
            }
            else if (format.Equals(ImageFormat.Png))
            {
                image.Save(ms, ImageFormat.Png);
            }
            else if (format.Equals(ImageFormat.Bmp))
            {
                image.Save(ms, ImageFormat.Bmp);
            }
            else if (format.Equals(ImageFormat.Gif))
            {
                image.Save(ms, ImageFormat.Gif);
            }
            else if (format.Equals(ImageFormat.Icon))
            {
                image.Save(ms, ImageFormat.Icon);
            }
            else
            {
                image.Save(ms, ImageFormat.Bmp);
            }
            byte[] buffer = new byte[ms.Length];
            //Image.Save()会改变MemoryStream的Position，需要重新Seek到Begin
            ms.Seek(0, SeekOrigin.Begin);
            ms.Read(buffer, 0, buffer.Length);
            return buffer;
        }
    }

    public static Image BytesToImage(byte[] buffer)
    {
        // The stream is not disposed, because Image.FromStream needs it open while the image is in
        // use.
        MemoryStream ms = new MemoryStream(buffer);
        Image image = System.Drawing.Image.FromStream(ms);
        return image;
    }
    /// <summary>
    /// 将字符串按 ; 分割 并 生成Dictionary<string, string>
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static List<Dictionary<string, string>> StringToListForDictionary(string value)
    {
        if (value.Length < 1) return null;
        List<Dictionary<string, string>> myDictionaryList = new List<Dictionary<string, string>>();

        //先分割多字典
        string[] myDicArr = value.Split(';');

        // An empty segment, such as one after a trailing ";", makes StringToDictionary return
        // null, and that null is added to the list.
        for (int i = 0; i < myDicArr.Length; i++)
        {
            //  再分割Key=Value
            Dictionary<string, string> myDic = StringToDictionary(myDicArr[i]);
            myDictionaryList.Add(myDic);
        }
        return myDictionaryList;
    }

    /// <summary>
    /// 将字符串按 | 分割 并 生成Dictionary<string, string>
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static Dictionary<string, string> StringToDictionary(string value)
    {
        // Each pair is split on "=" and only the first two parts are kept, so "k=a=b" stores k ->
        // a. A pair without "=" throws IndexOutOfRangeException, and a repeated key throws
        // ArgumentException.
        if (value.Length < 1) return null;
        Dictionary<string, string> myDictionary = new Dictionary<string, string>();
        //是否存在|分割符
        string[] myDicArr = value.Split('|');

        foreach (string myKeyValue in myDicArr)
        {
            //再分割Key=Value
            string[] myArr = myKeyValue.Split('=');
            myDictionary.Add(myArr[0], myArr[1]);
        }
        return myDictionary;
    }

    /// <summary>
    /// 将Dictionary列表转为字符串 Key=Value|...|Key=Value; ...; Key=Value|...|Key=Value
    /// </summary>
    /// <param name="listInfo"></param>
    /// <returns></returns>
    public static string DictionaryListToString(List<Dictionary<string, string>> listInfo)
    {
        // Joins key=value pairs with "|" and dictionaries with ";", so [{a:1, b:2}, {c:3}] gives
        // "a=1|b=2;c=3". Nothing is escaped, so keys and values must not contain "=", "|" or ";"
        // if they are to read back the same.
        if (listInfo.Count == 0) return "";
        string allString = "";
        for (int i = 0; i < listInfo.Count; i++)
        {
            Dictionary<string, string> myDictionary = listInfo[i];

            foreach (string myKey in myDictionary.Keys)
            {
                allString = allString + myKey + "=" + myDictionary[myKey];
                allString += "|";
            }
            // Drops this dictionary's last "|"; the last ";" is dropped after the loop ends.
            allString = allString.Substring(0, allString.Length - 1);
            allString += ";";
        }
        allString = allString.Substring(0, allString.Length - 1);
        return allString;
    }

    //行间矩
    public static Dictionary<float, bool> StringToListDictionary(string value)
    {
        // Parses comma-separated line-spacing values into keys that all map to false, so "1.5,2"
        // gives {1.5: false, 2: false}. Empty input returns an empty dictionary, unlike
        // StringToListForDictionary, which returns null.
        if (value.Length < 1) return new Dictionary<float, bool>();

        Dictionary<float, bool> myDictionaryList = new Dictionary<float, bool>();

        //先分割多字典
        string[] myDicArr = value.Split(',');
        for (int i = 0; i < myDicArr.Length; i++)
        {
            // A repeated value throws ArgumentException. Parsing uses the invariant culture, the
            // same one ToString uses when writing.
            myDictionaryList.Add(float.Parse(myDicArr[i], CultureInfo.InvariantCulture), false);
        }
        return myDictionaryList;
    }

    //行间矩
    public static string DictionaryListToString(Dictionary<float, bool> listInfo)
    {
        // Writes only the keys, comma-separated in the invariant culture, and drops the bool
        // values. So {1.5: true, 2: false} becomes "1.5,2" and reads back with every value false.
        if (listInfo.Count == 0) return "";
        string allString = "";

        foreach (KeyValuePair<float, bool> item in listInfo)
        {
            allString = allString + item.Key.ToString(CultureInfo.InvariantCulture) + ",";
        }
        // Removes the comma after the last key; the Count check above guarantees that there is
        // one.
        allString = allString.Remove(allString.LastIndexOf(","), 1);
        return allString;
    }
}
