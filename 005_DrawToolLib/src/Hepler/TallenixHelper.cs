/*
 * Turns a label template's element descriptions into drawn output on a Graphics surface. Each Draw
 * method walks a dictionary of elements, where each element is an inner dictionary that maps
 * property names to values. It parses the properties it knows into an attribute object or into
 * this class's static fields, draws only the first element whose Id equals the requested id, and
 * returns true; it returns false when no element matches. Non-empty print data passed in replaces
 * the template's own Data, and every StartX and StartY is shifted by the given point. The barcode
 * and QR paths filter on a Type entry and pass over elements that throw, while the text, time and
 * table paths filter only on Id and let conversion errors escape.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;
using System.Xml;
using Tools;
using Tools.Forms;

namespace DrawToolLib.Hepler
{
    public class TallenixHelper
    {
        /// <summary>
        /// Every Draw method writes each parsed element's Id here, whether it matches or not, so
        /// after a call it holds the Id of the last element examined.
        /// </summary>
        public static string tempid = "";
        public static string tempdata = "";
        /// <summary>
        /// DrawQRCode writes these static values while reading an element and then passes them to
        /// tallenixGenerateImage. A key missing from an element therefore leaves in place the value
        /// from an earlier element or an earlier call. The font starts at 20 points and
        /// tempHasLabel starts at 1.
        /// </summary>
        public static Font tempfont = new Font("宋体", 20);
        public static int tempheight = 0;
        public static int tempwidth = 0;
        public static BarcodeLib.TYPE temptype = BarcodeLib.TYPE.CODE128;
        public static int tempzoom = 0;
        public static int tempHasLabel = 1;

        public static int tempStartX = 0;
        public static int tempStartY = 0;

        private static string tempQRCodeType = "";
        private static int tempQRCodeHeight = 0;
        private static int tempQRCodeWidth = 0;

        public static int angleRound = 0;
        public static int displaPosition = 0;

        /// <summary>
        /// Stays null until some QR element supplies ECLevelBits, and is then passed to the
        /// generator as it is.
        /// </summary>
        private static string tempECLevel = null;
        public static string tempRowSpacing = "";

        #region Helper Method

        /// <summary>
        /// Maps a barcode type name to BarcodeLib's enum by exact, case-sensitive match. Any other
        /// string, including a differently cased one such as "code128", falls back to CODE128. A
        /// null string also reaches the default, since it matches no case.
        /// </summary>
        public static BarcodeLib.TYPE GetBarcodeType(string type)
        {
            switch (type)
            {
                case "CODE128":
                    return BarcodeLib.TYPE.CODE128;
                case "UPCA":
                    return BarcodeLib.TYPE.UPCA;
                case "UPCE":
                    return BarcodeLib.TYPE.UPCE;
                case "UPC_SUPPLEMENTAL_2DIGIT":
                    return BarcodeLib.TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                case "UPC_SUPPLEMENTAL_5DIGIT":
                    return BarcodeLib.TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                case "EAN13":
                    return BarcodeLib.TYPE.EAN13;
                case "JAN13":
                    return BarcodeLib.TYPE.JAN13;
                case "EAN8":
                    return BarcodeLib.TYPE.EAN8;
                case "ITF14":
                    return BarcodeLib.TYPE.ITF14;
                case "Interleaved2of5":
                    return BarcodeLib.TYPE.Interleaved2of5;
                case "Standard2of5":
                    return BarcodeLib.TYPE.Standard2of5;
                case "Codabar":
                    return BarcodeLib.TYPE.Codabar;
                case "PostNet":
                    return BarcodeLib.TYPE.PostNet;
                case "BOOKLAND":
                    return BarcodeLib.TYPE.BOOKLAND;
                case "CODE11":
                    return BarcodeLib.TYPE.CODE11;
                case "CODE39":
                    return BarcodeLib.TYPE.CODE39;
                case "CODE39Extended":
                    return BarcodeLib.TYPE.CODE39Extended;
                case "CODE39_Mod43":
                    return BarcodeLib.TYPE.CODE39_Mod43;
                case "CODE93":
                    return BarcodeLib.TYPE.CODE93;
                case "CODE128A":
                    return BarcodeLib.TYPE.CODE128A;
                case "CODE128B":
                    return BarcodeLib.TYPE.CODE128B;
                case "CODE128C":
                    return BarcodeLib.TYPE.CODE128C;
                case "LOGMARS":
                    return BarcodeLib.TYPE.LOGMARS;
                case "MSI_Mod10":
                    return BarcodeLib.TYPE.MSI_Mod10;
                case "TELEPEN":
                    return BarcodeLib.TYPE.TELEPEN;
                case "FIM":
                    return BarcodeLib.TYPE.FIM;
                case "PHARMACODE":
                    return BarcodeLib.TYPE.PHARMACODE;
                case "MSI_2Mod10":
                    return BarcodeLib.TYPE.MSI_2Mod10;
                case "MSI_Mod11":
                    return BarcodeLib.TYPE.MSI_Mod11;
                case "MSI_Mod11_Mod10":
                    return BarcodeLib.TYPE.MSI_Mod11_Mod10;
                case "Modified_Plessey":
                    return BarcodeLib.TYPE.Modified_Plessey;
                case "Industrial2of5":
                    return BarcodeLib.TYPE.Industrial2of5;
                case "USD8":
                    return BarcodeLib.TYPE.USD8;
                case "UCC12":
                    return BarcodeLib.TYPE.UCC12;
                case "UCC13":
                    return BarcodeLib.TYPE.UCC13;
                case "UNSPECIFIED":
                    return BarcodeLib.TYPE.UNSPECIFIED;
                case "GS1_128":
                    return BarcodeLib.TYPE.GS1_128;
                default:
                    return BarcodeLib.TYPE.CODE128;
            }
        }

        
        /// <summary>
        /// Builds a Font from an XML fragment whose root element is Font and carries FontFamily,
        /// FontSize and FontStyle attributes; for example, FontSize="12" with FontStyle="Bold"
        /// gives a 12-point bold font. Blank input, a missing root element and any parse failure
        /// all return SystemFonts.DefaultFont, and failures are also logged.
        /// </summary>
        public static Font GetFont(string strfont)
        {
            if (string.IsNullOrWhiteSpace(strfont))
                return SystemFonts.DefaultFont;

            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver set, LoadXml does not fetch external DTDs or entities that the
                // string refers to.
                xml.XmlResolver = null;
                xml.LoadXml(strfont);
                // The path is relative to the document node, so it only finds a root element named
                // Font.
                XmlNode fontNode = xml.SelectSingleNode($"./{"Font"}");
                if (fontNode?.Attributes == null) return SystemFonts.DefaultFont;

                // If an attribute is absent, the indexer returns null and reading .Value throws;
                // the outer catch turns that into the default font.
                var fontFmaliy = fontNode.Attributes["FontFamily"].Value;
                // float.Parse uses the current culture, so the decimal separator in FontSize must
                // match the machine's settings.
                var fontSize = float.Parse(fontNode.Attributes["FontSize"].Value);
                var fontStyle = fontNode.Attributes["FontStyle"].Value;

                // Enum.Parse accepts a single name such as "Bold", a comma list such as "Bold,
                // Italic", or a numeric value. An unknown name throws, which returns the default
                // font.
                FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), fontStyle);
                FontFamily family = null;
                try
                {
                    // FontFamily's constructor throws when no installed family has this name. The
                    // catch then looks for a family with the same Name in
                    // FontHelper.dicFontFamily.
                    family = new FontFamily(fontFmaliy);
                }
                catch
                {
                    foreach (var item in FontHelper.dicFontFamily)
                    {
                        if (item.Name == fontFmaliy)
                        {
                            family = item;
                            break;
                        }
                    }
                }
                // When neither lookup finds the family, the requested size and style are kept but
                // the default font's family is used.
                if (family == null)
                    family = SystemFonts.DefaultFont.FontFamily;

                return new Font(family, fontSize, style);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                return SystemFonts.DefaultFont;
            }
        }


        /// <summary>
        /// 取data中对应的数据源中的数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dic"></param>
        /// <param name="PreviewPageNumber"></param>
        /// <returns></returns>
        public static string GetData(string data, Dictionary<int, Dictionary<string, string>> dic, int PreviewPageNumber)
        {
            // Only a value that contains both brackets is treated as a field reference. Every
            // bracket is stripped to form the key, so "[Price]" looks up "Price" in the inner
            // dictionary for PreviewPageNumber. If the page or the key is absent, or the value has
            // no brackets, the original string comes back unchanged. A null data throws here.
            if (data.Contains("[") && data.Contains("]"))
            {
                foreach (var itemrow in dic)
                {
                    if (itemrow.Key == PreviewPageNumber)
                    {
                        foreach (var item in itemrow.Value)
                        {
                            // For example, with dic {2: {"Price": "9.90"}}, GetData("[Price]",
                            // dic, 2) returns "9.90", while page 1 returns "[Price]".
                            if (item.Key == data.Replace("[", "").Replace("]", ""))
                            {
                                return item.Value;
                            }
                        }
                    }
                }
            }
            return data;
        }

        #endregion



        #region 条码
        /// <summary>
        /// Non-empty caller print data wins; otherwise the template's Data is used, with null
        /// turned into an empty string. For example, ("", "ABC") gives "ABC", ("123", "ABC") gives
        /// "123", and (null, null) gives "".
        /// </summary>
        private static string ResolvePrintData(string printData, string templateData)
        {
            return string.IsNullOrEmpty(printData) ? (templateData ?? string.Empty) : printData;
        }

        /// <summary>
        /// Copies one template property onto the caller's barcode attribute through the ref
        /// parameter, and ignores keys not listed here, such as Type. Numbers are parsed from the
        /// value's string form, so a non-numeric or null value throws and DrawBarCode passes over
        /// that element. StartX and StartY are offset by point; for example, StartX "10" with
        /// point.X 5 gives 15.
        /// </summary>
        private static void ApplyBarCodeAttributes(ref AttributeHepler.Attribute barCode, KeyValuePair<string, object> prt, Point point)
        {
            switch (prt.Key)
            {
                case "Id":
                    barCode.Id = prt.Value.ToString();
                    break;
                case "Data":
                    // Data is the only property here that tolerates a null value. It becomes an
                    // empty string, which DrawBarCode can then fill from print data or skip.
                    barCode.Data = prt.Value?.ToString() ?? string.Empty;
                    break;
                case "Font":
                    // GetFont does not throw on bad XML; it returns the default font instead.
                    barCode.Font = GetFont(prt.Value.ToString());
                    break;
                case "Width":
                    barCode.Width = int.Parse(prt.Value.ToString());
                    break;
                case "Height":
                    barCode.Height = int.Parse(prt.Value.ToString());
                    break;
                case "BarcodeType":
                    // An unknown type name becomes CODE128 rather than causing an error.
                    barCode.Type = GetBarcodeType(prt.Value.ToString());
                    break;
                case "Zoom":
                    barCode.Zoom = int.Parse(prt.Value.ToString());
                    break;
                case "HasLabel":
                    // bool.Parse accepts only "True" or "False", in any letter case, so a value
                    // such as "1" throws.
                    barCode.HasLabel = bool.Parse(prt.Value.ToString());
                    break;
                case "StartX":
                    barCode.StartX = int.Parse(prt.Value.ToString()) + point.X;
                    break;
                case "StartY":
                    barCode.StartY = int.Parse(prt.Value.ToString()) + point.Y;
                    break;
                case "AngleRound":
                    barCode.AngleRound = int.Parse(prt.Value.ToString());
                    break;
                case "DisplaPosition":
                    barCode.DisplaPosition = int.Parse(prt.Value.ToString());
                    break;
                case "TextSpacing":
                    barCode.TextSpacing = int.Parse(prt.Value.ToString());
                    break;
                case "ForeColor":
                    // The value is a packed 32-bit ARGB integer. A value of 0 gives a transparent
                    // color that is not IsEmpty, so DrawBarCode's black default does not replace
                    // it.
                    barCode.ForeColor = Color.FromArgb(int.Parse(prt.Value.ToString()));
                    break;
            }
        }

        /// <summary>
        /// Draws the first GeneralBarcode element whose trimmed Id equals the trimmed id, and
        /// returns true. Elements with another type, another Id, no data after resolution, or a
        /// property that fails to parse are passed over; false means nothing was drawn.
        /// </summary>
        public static bool DrawBarCode(Dictionary<int, Dictionary<string, object>> dicprt, DrawLibrary Barcode,
            Graphics g, string data, string id, Point point)
        {
            foreach (KeyValuePair<int, Dictionary<string, object>> kvp in dicprt)
            {
                var prt = kvp.Value;
                if (!prt.ContainsKey("Type") || prt["Type"].ToString() != "GeneralBarcode")
                {
                    continue;
                }

                try
                {
                    // Starts from the default value, so any property the element lacks stays at
                    // that default until the fallbacks below.
                    AttributeHepler.Attribute barCode = default;
                    foreach (var item in prt)
                        ApplyBarCodeAttributes(ref barCode, item, point);

                    // The comparison is ordinal after trimming, so " B1 " matches "B1" but "b1"
                    // does not. An element with no Id matches when id is also null.
                    if (!string.Equals(barCode.Id?.Trim(), id?.Trim(), StringComparison.Ordinal))
                    {
                        continue;
                    }

                    barCode.Data = ResolvePrintData(data, barCode.Data);
                    // An element with neither print data nor template data is skipped rather than
                    // drawn empty.
                    if (string.IsNullOrEmpty(barCode.Data))
                    {
                        continue;
                    }

                    // Fallbacks for values the template left unset: a Height or Zoom of 0 or less
                    // becomes 40 or 3, and a ForeColor never assigned is Color.Empty and becomes
                    // black.
                    barCode.Font = barCode.Font ?? SystemFonts.DefaultFont;
                    barCode.Height = barCode.Height > 0 ? barCode.Height : 40;
                    barCode.Zoom = barCode.Zoom > 0 ? barCode.Zoom : 3;
                    barCode.ForeColor = barCode.ForeColor.IsEmpty ? Color.Black : barCode.ForeColor;

                    // These go onto the drawer object instead of being passed in, so they must be
                    // assigned before NorviTraGenerateImage.
                    Barcode.Chkgenerate = barCode.HasLabel;
                    Barcode.Font = barCode.Font;
                    Barcode.TextSpacing = barCode.TextSpacing;
                    // Returning straight after drawing means at most one element is drawn per
                    // call, even if several share the id. If the generator throws, control falls
                    // to the catch and the search continues with later elements.
                    Barcode.NorviTraGenerateImage(barCode, g);
                    return true;
                }
                catch
                {
                    // 避免单个属性解析异常导致整批打印失败，继续检查其它条码对象
                }
            }

            return false;
        }

        /// <summary>
        /// Works like DrawBarCode but for elements typed QRCode. Values are parsed into the class's
        /// static fields instead of a local attribute, and the id is compared exactly, without
        /// trimming. Because those fields outlive the call, a QR element that lacks, say, Zoom is
        /// drawn with the Zoom of whichever element was parsed last, even a non-matching one.
        /// </summary>
        public static bool DrawQRCode(Dictionary<int, Dictionary<string, object>> dicprt, DrawQRCode QRCode,
            Graphics g, string data, string id, Point point)
        {

            foreach (KeyValuePair<int, Dictionary<string, object>> kvp in dicprt)
            {
                var prt = kvp.Value;
                if (!prt.ContainsKey("Type") || prt["Type"].ToString() != "QRCode")
                {
                    continue;
                }
                    try
                {
                    // temp_id starts as null, so an element without an Id matches only when id is
                    // null.
                    string temp_id = null, temp_data = string.Empty;
                    foreach (var item in prt)
                        {
                            switch (item.Key)
                            {
                                case "Id":
                                    temp_id = item.Value.ToString();
                                    tempid = temp_id;
                                    break;
                                case "ECLevelBits":
                                    tempECLevel = item.Value.ToString();
                                    break;
                                case "Zoom":
                                    tempzoom = int.Parse(item.Value.ToString());
                                    break;
                                case "Data":
                                    temp_data = item.Value?.ToString() ?? string.Empty;
                                    break;
                                case "StartX":
                                    tempStartX = int.Parse(item.Value.ToString()) + point.X;
                                    break;
                                case "StartY":
                                    tempStartY = int.Parse(item.Value.ToString()) + point.Y;
                                    break;
                                case "BarcodeType":
                                    tempQRCodeType = item.Value.ToString();
                                    break;
                                case "QRCodeHeight":
                                    tempQRCodeHeight = int.Parse(item.Value.ToString());
                                    break;
                                case "QRCodeWidth":
                                    tempQRCodeWidth = int.Parse(item.Value.ToString());
                                    break;
                                case "DisplaPosition":
                                    displaPosition = int.Parse(item.Value.ToString());
                                    break;
                                case "HasLabel":
                                    // HasLabel is parsed as an integer here, unlike the barcode
                                    // path's bool.Parse, so a value of "True" throws and the
                                    // element is skipped.
                                    tempHasLabel = int.Parse(item.Value.ToString());
                                    break;
                                case "Font":
                                    tempfont = GetFont(item.Value.ToString());
                                    break;
                            }
                        }
                    // The id test comes only after every property is parsed, so a non-matching
                    // element has already overwritten the static fields by this point.
                    if (temp_id != id)
                    {
                        continue;
                    }
                    // Unlike DrawBarCode, an empty result is not skipped; the generator is called
                    // with an empty string.
                    tempdata = ResolvePrintData(data, temp_data);
                    QRCode.tallenixGenerateImage(tempQRCodeType, tempECLevel, tempdata, tempStartX, tempStartY,
                        tempQRCodeWidth, tempQRCodeHeight, tempzoom, tempHasLabel, displaPosition, tempfont, g);

                    return true;
                    }
                catch
                    {
                        // 避免单个二维码属性异常导致整批打印失败，继续检查其它二维码对象
                    }
            }

            return false;
        }

        #endregion

        #region 文字

        /// <summary>
        /// Draws, with the supplied text drawer, the first element of any type whose Id equals id.
        /// There is no Type filter, so an element of another kind with that Id would be drawn as
        /// text. There is no catch, so any property that fails to convert throws out of the method
        /// instead of moving on.
        /// </summary>
        public static bool DrawWinTexte(Dictionary<int, Dictionary<string, object>> dicprt, DrawWinText WinText,
            Graphics g, string data, string id, Point point)
        {
            foreach (KeyValuePair<int, Dictionary<string, object>> kvp in dicprt)
            {
                var prt = kvp.Value;
                {
                    // A fresh attribute is created for each element, so nothing carries over
                    // between elements here, unlike the QR path.
                    AttributeHepler.Attribute attribute = new AttributeHepler.Attribute();
                    string temp_id = null;

                    foreach (var item in prt)
                    {
                        switch (item.Key)
                        {
                            case "Id":
                                temp_id = item.Value.ToString();
                                tempid = temp_id;
                                break;
                            case "Data":
                                attribute.Data = item.Value?.ToString() ?? string.Empty;
                                break;
                            case "StartX":
                                attribute.StartX= int.Parse(item.Value.ToString()) + point.X;
                                break;
                            case "StartY":
                                attribute.StartY = int.Parse(item.Value.ToString()) + point.Y;
                                break;
                            case "Width":
                                attribute.Width = int.Parse(item.Value.ToString());
                                break;
                            case "Height":                           
                                attribute.Height = int.Parse(item.Value.ToString());
                                break;
                            case "Font":
                                attribute.Font = GetFont(item.Value.ToString());
                                break;
                            case "AngleRound":
                                attribute.AngleRound = int.Parse(item.Value.ToString());
                                break;
                            case "AutoWrap":
                                // Convert.ToBoolean accepts a bool, a number (non-zero is true) or
                                // the strings "True" and "False"; any other string throws.
                                attribute.AutoWrap = Convert.ToBoolean(item.Value);
                                break;
                            case "BoxWidth":
                                // Convert.ToInt16 throws for values outside -32768..32767 and for
                                // non-numeric strings.
                                attribute.BoxWidth = Convert.ToInt16(item.Value);
                                break;
                            // The template key is RowSpacing1, not RowSpacing, so an entry named
                            // RowSpacing is ignored.
                            case "RowSpacing1":
                                attribute.RowSpacing = Convert.ToInt16(item.Value);
                                break;
                            case "WordSpacing":
                                attribute.WordSpacing = Convert.ToInt16(item.Value);
                                break;                           
                            case "MirrorImage":
                                attribute.MirrorImage = Convert.ToBoolean(item.Value);
                                break;
                            case "AntiBlack":
                                attribute.AntiBlack = Convert.ToBoolean(item.Value);
                                break;
                            case "DataSourceType":
                                attribute.DataSourceType = Convert.ToInt16(item.Value);
                                break;
                            case "DataSourceList":
                                // This is a direct cast, so the value must already be a
                                // List<Dictionary<string, string>> object or an
                                // InvalidCastException escapes; a null value passes through as
                                // null.
                                attribute.DataSourceList = ( List<Dictionary<string, string>>)item.Value;
                                break;
                            case "TextAlign":
                                attribute.TextPosition = Convert.ToInt16(item.Value);
                                break;
                            case "AutoFontSize":
                                attribute.AutoFontSize = Convert.ToBoolean(item.Value);
                                break;
                        }
                    }
                    // Plain equality, so an element without an Id also matches when id is null.
                    if (temp_id == id)
                    {
                        attribute.Data = ResolvePrintData(data, attribute.Data);
                        WinText.NorviTraDraw(attribute, g);
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Uses the same matching as DrawWinTexte but reads the date and time properties. It draws
        /// with a new DrawTimeText created for each match instead of a drawer passed in. Like
        /// DrawWinTexte, it has no Type filter and no catch.
        /// </summary>
        public static bool DrawTimeTexte(Dictionary<int, Dictionary<string, object>> dicprt, Graphics g, string data,
    string id, Point point)
        {
            foreach (KeyValuePair<int, Dictionary<string, object>> kvp in dicprt)
            {
                var prt = kvp.Value;
                {
                    AttributeHepler.Attribute attribute = new AttributeHepler.Attribute();
                    string temp_id = null;

                    foreach (var item in prt)
                    {
                        switch (item.Key)
                        {
                            case "Id":
                                temp_id = item.Value.ToString();
                                tempid = temp_id;
                                break;
                            case "Data":
                                attribute.Data = item.Value?.ToString() ?? string.Empty;
                                break;
                            case "StartX":
                                attribute.StartX = int.Parse(item.Value.ToString()) + point.X;
                                break;
                            case "StartY":
                                attribute.StartY = int.Parse(item.Value.ToString()) + point.Y;
                                break;
                            case "Width":
                                attribute.Width = int.Parse(item.Value.ToString());
                                break;
                            case "Font":
                                attribute.Font = GetFont(item.Value.ToString());
                                break;
                            case "AngleRound":
                                attribute.AngleRound = int.Parse(item.Value.ToString());
                                break;
                            case "AutoWrap":
                                attribute.AutoWrap = Convert.ToBoolean(item.Value);
                                break;
                            case "BoxWidth":
                                attribute.BoxWidth = Convert.ToInt16(item.Value);
                                break;
                            // The template key TimeDate fills TimeType, and DataFormat fills
                            // TimeFormat.
                            case "TimeDate":
                                attribute.TimeType = Convert.ToInt16(item.Value);
                                break;
                            case "DataFormat":
                                attribute.TimeFormat = item.Value.ToString();
                                break;
                            case "DayOffset":
                                // Both offsets must fit in Int16; for example, a DayOffset of
                                // 40000 throws.
                                attribute.DayOffset = Convert.ToInt16(item.Value);
                                break;
                            case "MinuteOffset":
                                attribute.MinuteOffset = Convert.ToInt16(item.Value);
                                break;
                            case "TimeStamp":
                                attribute.TimeStamp = item.Value.ToString();
                                break;
                            case "Region":
                                attribute.Region = Convert.ToInt16(item.Value);
                                break;
                        }
                    }
                    if (temp_id == id)
                    {
                        attribute.Data = ResolvePrintData(data, attribute.Data);
                        DrawTimeText WinText = new DrawTimeText();
                        WinText.NorviTraDraw(attribute, g);
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region 表格
        /// <summary>
        /// Draws the first element whose Id equals id as a table. Line positions arrive as
        /// comma-separated floats, and the cell map arrives as an object whose cells are filled in
        /// order from data. The whole data list is also handed to the table drawer. This path has
        /// no Type filter and no catch either.
        /// </summary>
        public static bool DrawTable(Dictionary<int, Dictionary<string, object>> dicprt, Graphics g, List<string> data,
           string id, Point point)
        {
            foreach (KeyValuePair<int, Dictionary<string, object>> kvp in dicprt)
            {
                var prt = kvp.Value;
                {
                    AttributeHepler.TableAttribute attribute = new AttributeHepler.TableAttribute();
                    string temp_id = null;

                    foreach (var item in prt)
                    {
                        switch (item.Key)
                        {
                            case "Id":
                                temp_id = item.Value.ToString();
                                tempid = temp_id;
                                break;
                            case "StartX":
                                attribute.StartX = int.Parse(item.Value.ToString()) + point.X;
                                break;
                            case "StartY":
                                attribute.StartY = int.Parse(item.Value.ToString()) + point.Y;
                                break;
                            case "Width":
                                attribute.Width = int.Parse(item.Value.ToString());
                                break;
                            case "Height":
                                attribute.Height = int.Parse(item.Value.ToString());
                                break;
                            case "DicLineLocW":
                                // An empty string gives an empty set of lines; otherwise each
                                // comma-separated value becomes a key with false, so "10,25.5,40"
                                // gives keys 10, 25.5 and 40. A repeated value makes
                                // Dictionary.Add throw, and a blank part, as in "10,,40", makes
                                // float.Parse throw.
                                if (item.Value.ToString() == "")
                                {
                                    attribute.DicLineLocW = new Dictionary<float, bool>();
                                    
                                }
                                else
                                {
                                    string[] DicLineLocWStrArry = item.Value.ToString().Split(',');
                                    attribute.DicLineLocW = new Dictionary<float, bool>();
                                    for (int i = 0; i < DicLineLocWStrArry.Length; i++)
                                    {
                                        attribute.DicLineLocW.Add(float.Parse(DicLineLocWStrArry[i]), false);
                                    }
                                }
                                break;
                            case "DicLineLocH":
                                // Parsed the same way as DicLineLocW, for the other direction.
                                if (item.Value.ToString() == "")
                                {
                                    attribute.DicLineLocH = new Dictionary<float, bool>();
                                   
                                }
                                else
                                {
                                    string[] DicLineLocHStrArry = item.Value.ToString().Split(',');
                                    attribute.DicLineLocH = new Dictionary<float, bool>();
                                    for (int i = 0; i < DicLineLocHStrArry.Length; i++)
                                    {
                                        attribute.DicLineLocH.Add(float.Parse(DicLineLocHStrArry[i]), false);
                                    }
                                }
                                break;
                            case "TextList":
                                // The cast keeps the same dictionary object, and each cell's Text
                                // is set on the TableInfo object itself. The filled text therefore
                                // stays in the caller's dicprt after the call.
                                attribute.DicTabInfo = ( Dictionary<List<Point>, TableInfo>)item.Value;
                                int n = 0;
                                // Data items go, in the dictionary's enumeration order, only to
                                // cells with a non-empty DataSourceList, and n advances only when
                                // an item is assigned. For example, data ["A", "B"] with cells c1
                                // (source), c2 (none), c3 (source) and c4 (source) gives c1 = A
                                // and c3 = B, and c4 keeps its text. This runs before the id
                                // check, so non-matching tables are filled too.
                                foreach (var t in attribute.DicTabInfo)
                                {
                                    if (t.Value.DataSourceList.Count > 0)
                                    {
                                        if (n < data.Count)
                                        {
                                            t.Value.Text = data[n];
                                            n++;
                                        }

                                    }
                                }
                                break;
                            case "PenWidth":
                                attribute.PenWidth = int.Parse(item.Value.ToString());
                                break;
                            case "AngleRound":
                                attribute.AngleRound = int.Parse(item.Value.ToString());
                                break;
                        }
                    }
                    // On a match, the same data list is also passed to the drawer, alongside the
                    // cells already filled from it.
                    if (temp_id == id)
                    {
                        new DrawTable().NorviTraDraw(attribute, g, data);
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
