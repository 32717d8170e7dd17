/*
 * Static helpers for drawing objects' data: string checks (digits only, decimal shape, date,
 * leading a–d letter), joining data entries into text, and the steps that turn each object's
 * entries into per-record values. Entries are string dictionaries with keys such as "Type",
 * "FirstValue", "ID", "ColumnName" and "ConnectionStr", and an entry with an "ID" links to the
 * object in the GraphicsList whose ID has that text. EnsureDataSourceList1 fills each object's
 * DataSourceList1, either by expanding links through GenerateDataSourceList1 or by copying
 * DataSourceList. LoadDataList then reads DataSourceList1, or DataSourceList when that is empty,
 * to build each object's DataSource.DataList.
 */
using DrawToolLib.DrawingUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DrawToolLib.DrawObjects.DrawTable;
using DrawToolLib.DrawObjects;
using System.Windows;
using DrawToolLib.Hepler;
using static DrawToolLib.Hepler.XmlDocumentHelper;
using System.Security;
using MultiLingual;


namespace DrawToolLib.Hepler
{
    /// <summary>
    /// 全局帮助类
    /// </summary>
    public class UtilsHelper
    {
        #region 判断字符串是否为数字     
        /// <summary>        
        /// 判断字符串是否为数字        
        /// </summary>        
        /// <param name="temp"></param>        
        /// <returns></returns>        
        public static bool BolNum(string temp)
        {
            // Each char is checked against the ASCII codes of '0' to '9', so signs, decimal points
            // and full-width digits make the result false. An empty string skips the loop and
            // returns true.
            for (int i = 0; i < temp.Length; i++)
            {
                //由于是逐字符的比较，用char类型最合适了
                char tempByte = temp[i];
                //当字符不在0-9的范围内时，则为非数字字符串
                if (tempByte < 48 || tempByte > 57)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// 判断字符串是否为整数或浮点数
        /// </summary>
        /// <param name="s"></param>
        /// <param name="precision">数点前面长度</param>
        /// <param name="scale">数点位数长度</param>
        /// <returns></returns>
        public static bool IsNumber(string s, int precision, int scale)
        {
            // When both lengths are 0 there is nothing to match, so the method returns false
            // without building a pattern.
            if (precision == 0 && scale == 0)
            {
                return false;
            }

            // The pattern allows 1 to precision digits, optionally followed by a point and 0 to
            // scale digits. Precision 3 and scale 2 give (^\d{1,3}\.\d{0,2}$)|(^\d{1,3}$), which
            // accepts "123", "12.5" and "12." but rejects "1234" and "-1".
            string re = "(^\\d{1," + precision.ToString() + "}";
            if (scale > 0)
            {
                re = re + "\\.\\d{0," + scale.ToString() + "}$)|" + re;
            }
            re += "$)";
            return Regex.IsMatch(s, re);
        }
        /// <summary>
        /// 判断字符串是否为数字
        /// </summary>
        /// <param name="s">Number</param>
        /// <returns></returns>
        public static bool IsNumber1(string s)
        {
            string precision = "";
            string scale = "";
            string[] num;
            // Commas are removed first, wherever they appear, so "1,234.5" is tested as "1234.5".
            string s1=s.Replace(",", "");
            if (s1.Contains("."))
            {
                // Only the first two pieces are used: "1.2.3" yields "1" and "2", but the pattern
                // is then tested against the whole text and fails.
                num = s1.Split('.');
                precision = num[0].ToString();
                scale = num[1].ToString();
            }
            else
            {
                precision = s1;
            }
            // Text that is empty, or only a point, has no digits on either side and returns false.
            if (precision.Length == 0 && scale.Length == 0)
            {
                return false;
            }
            
            // The allowed lengths come from the input itself, so the pattern only checks that each
            // side is all digits: "12.5" gives (^\d{1,2}\.\d{0,1}$)|(^\d{1,2}$). An empty integer
            // part makes the lower bound 0, so ".5" also matches.
            string re = "(^\\d{" + Math.Min(1, precision.Length).ToString() + "," + precision.Length.ToString() + "}";
            if (scale.Length > 0)
            {
                re = re + "\\.\\d{0," + scale.Length.ToString() + "}$)|" + re;
            }
            re += "$)";
            return Regex.IsMatch(s1, re);
        }
        /// <summary>
        /// 判断是否是日期
        /// </summary>
        /// <param name="strDate">String</param>
        /// <returns></returns>
        public static bool IsData(string strDate)
        {
            DateTime dt;
            // DateTime.TryParse uses the current culture's date formats.
            if (DateTime.TryParse(strDate, out dt))
            {
                return true;
            }
            else
            {
                // Eight characters that TryParse rejects are read as yyyyMMdd and rearranged to
                // yyyy-MM-dd before a second conversion. Non-digits, or an impossible month or
                // day, make Convert.ToDateTime throw, which is logged and returns false.
                if (strDate.Length == 8)
                {
                    try
                    {
                        DateTime date = Convert.ToDateTime(strDate.Substring(0, 4) + "-" + strDate.Substring(4, 2) + "-" + strDate.Substring(6, 2));
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                        return false;
                    }  
                }
                else
                    return false;
            }

        }
        /// <summary>
        /// 判断是否为a-d字母
        /// </summary>
        /// <param name="strLetter">String</param>
        /// <returns></returns>
        public static bool IsLetter(string strLetter)
        { 
            // Only the first character is checked, and only lowercase a to d count: "cat" is true,
            // while "Cat" and an empty string are false.
            Regex reg = new Regex("^[a-d]");
           if( reg.IsMatch(strLetter))
               return true;
           else
               return false;
        }
        /// <summary>
        /// 数组整合查询变量
        /// </summary>
        /// <param name="DataSourceList">数据源集合</param>
        /// <returns></returns>
        public static string Variable(List<Dictionary<string, string>> DataSourceList)
        {
            string str = "";

            // Every entry's FirstValue is joined in list order with no separator, the same result
            // as GetFirstValue. An entry without a "FirstValue" key makes the indexer throw
            // KeyNotFoundException.
            for (int i = 0; i < DataSourceList.Count; i++)
            {
                str += DataSourceList[i]["FirstValue"];
            }

            return str;
        }
       
        /// <summary>
        /// 数组整合查询变量
        /// </summary>
        /// <param name="DataSourceList">数据源集合</param>
        /// <returns>Text</returns>
        public static string GetText(List<Dictionary<string, string>> DataSourceList)
        {
            string str = "";

            for (int i = 0; i < DataSourceList.Count; i++)
            {

                // Each entry adds a placeholder by its Type: "0" adds @[value], "1" adds @[name]
                // with that entry's ColumnName, "2" adds @[Time], "3" adds @[Text], and any other
                // type adds nothing. Entries of Type 0 and of Type 1 with ColumnName Code give
                // "@[value]@[Code]".
                switch (DataSourceList[i]["Type"])
                {
                    case "0":
                        str += "@[value]";
                        break;
                    case "1":
                        str += string.Format("@[{0}]", DataSourceList[i]["ColumnName"]);
                        break;
                    case "2":
                        str += "@[Time]";
                        break;
                    case "3":
                        str += "@[Text]";
                        break;

                    default:
                        break;
                }
            }

            return str;
        }
        /// <summary>
        /// 数组整合查询变量
        /// </summary>
        /// <param name="DataSourceList">数据源集合</param>
        /// <returns>FirstValue</returns>
        public static string GetFirstValue(List<Dictionary<string, string>> DataSourceList)
        {
            string str = "";

            // An empty list gives an empty string, and an entry without a "FirstValue" key makes
            // the indexer throw KeyNotFoundException.
            for (int i = 0; i < DataSourceList.Count; i++)
            {
                str += DataSourceList[i]["FirstValue"];
            }

            return str;
        }

        /// <summary>
        /// 判断序列号(用于判断切换查询)
        /// </summary>
        /// <param name="graphicsList">图形集合</param>
        /// <param name="id">数据库ID</param>
        /// <returns>true or false</returns>
        public static bool ISRelation(GraphicsList graphicsList, int id)
        {
            // Returns true at the first entry, in any object, whose "ID" text equals id written in
            // decimal. This is a string comparison, so "07" does not match 7.
            if (graphicsList == null) return false;
            for (int i = 0; i < graphicsList.Count; i++)
            {
                if (graphicsList[i].DataSourceList == null) continue;
                for (int j = 0; j < graphicsList[i].DataSourceList.Count; j++)
                {
                    var dataSource = graphicsList[i].DataSourceList[j];
                    string idText;
                    if (dataSource != null && dataSource.TryGetValue("ID", out idText))
                    {
                        if (idText == id.ToString())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool NeedsGenerateDataSourceList1(GraphicsList graphicsList)
        {
            // Returns true as soon as one entry needs more than a plain copy, meaning it has a
            // non-empty "ID", or it has Type "1" and a non-empty "ConnectionStr". Null lists and
            // null entries are skipped.
            if (graphicsList == null) return false;

            for (int i = 0; i < graphicsList.Count; i++)
            {
                var dataSourceList = graphicsList[i].DataSourceList;
                if (dataSourceList == null || dataSourceList.Count == 0) continue;
                for (int j = 0; j < dataSourceList.Count; j++)
                {
                    var dataSource = dataSourceList[j];
                    if (dataSource == null) continue;

                    string idText;
                    if (dataSource.TryGetValue("ID", out idText) && !string.IsNullOrEmpty(idText))
                        return true;

                    string typeText;
                    if (dataSource.TryGetValue("Type", out typeText) && typeText == "1")
                    {
                        string connStrText;
                        if (dataSource.TryGetValue("ConnectionStr", out connStrText) && !string.IsNullOrEmpty(connStrText))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills DataSourceList1 for each item: expanded from ID associates when needed,
        /// otherwise copied from DataSourceList.
        /// </summary>
        public static void EnsureDataSourceList1(GraphicsList graphicsList)
        {
            if (graphicsList == null) return;
            // The choice is made once for all objects. GenerateDataSourceList1 keeps non-null
            // entries without an ID just as the copy does, so the two branches differ only where
            // an ID link is expanded.
            if (NeedsGenerateDataSourceList1(graphicsList))
                GenerateDataSourceList1(graphicsList);
            else
                CopyDataSourceListToList1(graphicsList);
        }

        /// <summary>
        /// Shallow copy DataSourceList to DataSourceList1 for each item (no ID lookup). Use when NeedsGenerateDataSourceList1 is false.
        /// </summary>
        public static void CopyDataSourceListToList1(GraphicsList graphicsList)
        {
            if (graphicsList == null) return;
            for (int i = 0; i < graphicsList.Count; i++)
            {
                var src = graphicsList[i].DataSourceList;
                // A null DataSourceList becomes an empty DataSourceList1, so code that reads
                // DataSourceList1 after this call never gets null from it.
                if (src == null) { graphicsList[i].DataSourceList1 = new List<Dictionary<string, string>>(); continue; }
                // The new list holds the same dictionaries, so editing an entry's values through
                // either list changes both.
                graphicsList[i].DataSourceList1 = new List<Dictionary<string, string>>(src);
            }
        }

        /// <summary>
        /// 轮流循环集合，将copyDataSourceList的值赋值给datasourceList
        /// </summary>
        /// <param name="graphicsList">图形集合</param>
        /// <returns>true everytime</returns>
        public static bool GenerateDataSourceList1(GraphicsList graphicsList)
        {
            if (graphicsList == null) return true;

            for (int n = 0; n < graphicsList.Count; n++)
            {
                // Each object's list is built afresh: an entry with no "ID" is kept, and an entry
                // with one is replaced by all entries of every object whose ID text matches. If A
                // has [x, link to B] and B has [p, q], A's DataSourceList1 becomes [x, p, q].
                List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
        
                var datasourceList = graphicsList[n].DataSourceList;
                if (datasourceList == null)
                {
                    graphicsList[n].DataSourceList1 = result;
                    continue;
                }

                for (int i = 0; i < datasourceList.Count; i++)
                {
                    var variable = datasourceList[i];
                    if (variable == null) continue;
                    string idText;
                    if (!variable.TryGetValue("ID", out idText) || string.IsNullOrEmpty(idText))
                    {
                        result.Add(variable);
                        continue;
                    }

                    bool foundPgLink = false;
                    for (int j = 0; j < graphicsList.Count; j++)
                    {
                        if (graphicsList[j].ID.ToString() != idText) continue;
                        // Entries come from the linked object's DataSourceList, not its
                        // DataSourceList1, so expansion goes one level deep and links inside B are
                        // added unchanged. An object that links to its own ID adds its own
                        // entries, the link included.
                        var copyList = graphicsList[j].DataSourceList;
                        if (copyList == null) continue;
                        for (int k = 0; k < copyList.Count; k++)
                        {
                            result.Add(copyList[k]);
                            foundPgLink = true;
                        }
                    }
                    // A link that matches no object, or only objects with null or empty lists,
                    // keeps the original entry so its FirstValue still shows.
                    if (!foundPgLink)
                        result.Add(variable);
                }

                graphicsList[n].DataSourceList1 = result;
            }

            // Null input and every completed pass return true.
            return true;
        }
        
        /// <summary>
        /// 刷新连动图形
        /// </summary>
        /// <param name="graphicsList">图形集合</param>
        /// <param name="id">DB ID</param>
        /// <param name="DataSourceList">查询值</param>
        public static void RefreshAssociates(GraphicsList graphicsList, int id, List<Dictionary<string, string>> DataSourceList)
        {
            if (graphicsList == null) return;
            for (int i = 0; i < graphicsList.Count; i++)
            {
                if (graphicsList[i].DataSourceList == null) continue;
                for (int j = 0; j < graphicsList[i].DataSourceList.Count; j++)
                {
                    var ds = graphicsList[i].DataSourceList[j];
                    string idText;
                    // The ID is matched by its decimal text, as in ISRelation.
                    if (ds != null && ds.TryGetValue("ID", out idText) && idText == id.ToString())
                    {
                        // FirstValue becomes the joined FirstValue of the given list, and the
                        // object redraws once for each matching entry. Any DataSourceList1 that
                        // holds this same dictionary sees the new value too.
                        ds["FirstValue"] = GetFirstValue(DataSourceList);
                        graphicsList[i].RefreshImage();
                    }
                }
            }
        }

        /// <summary>
        /// Deep copy of DataSourceList (each dict is copied).
        /// </summary>
        /// <summary>
        /// Draws every picture again at the size of its rectangle, before a preview draws them.
        /// </summary>
        public static void ResetImagesActualSize(List<GraphicsMar> graphicsList)
        {
            // OfType skips null items and items that are not DrawImage, and each image is rendered
            // again in list order.
            foreach (DrawImage image in graphicsList.OfType<DrawImage>())
                image.RenderImage();
        }

        /// <summary>
        /// Puts on each object (DataSource.DataList) its value for every record: the values of
        /// its data entries (DataSourceList1, else DataSourceList) joined record by record. A
        /// fixed or linked entry gives one value for all records, a column entry the column of
        /// its Excel sheet, a serial entry Quantity values counting from FirstValue by AddedValue.
        /// </summary>
        public static void LoadDataList(List<GraphicsMar> graphicsList)
        {
            foreach (DrawObject o in graphicsList.OfType<DrawObject>())
            {
                // DataSourceList1 is used when it has entries, so EnsureDataSourceList1 must run
                // first for ID links to be expanded; otherwise the raw DataSourceList is read.
                var entries = o.DataSourceList1 != null && o.DataSourceList1.Count > 0 ? o.DataSourceList1 : o.DataSourceList;
                var columns = new List<List<string>>();
                foreach (var entry in entries)
                {
                    // Null entries add no column.
                    if (entry != null)
                        columns.Add(EntryValues(entry));
                }
                // The record count is the longest column's length. With no columns it is 0, and
                // DataList ends up empty.
                int count = columns.Count == 0 ? 0 : columns.Max(c => c.Count);
                var values = new List<string>();
                for (int n = 0; n < count; n++)
                {
                    string value = "";
                    foreach (var column in columns)
                        value += column.Count == 1 ? column[0] : n < column.Count ? column[n] : "";
                    values.Add(value);
                }
                // The whole DataList is replaced, not appended to.
                o.DataSource.DataList = values;
            }
        }

        private static List<string> EntryValues(Dictionary<string, string> entry)
        {
            string type, first;
            // A missing key leaves the out variable null, so the type checks below fail and the
            // entry falls back to its FirstValue.
            entry.TryGetValue("Type", out type);
            entry.TryGetValue("FirstValue", out first);
            var values = new List<string>();
            if (type == "1")
            {
                string file, sheet, column;
                entry.TryGetValue("ConnectionStr", out file);
                entry.TryGetValue("TableName", out sheet);
                entry.TryGetValue("ColumnName", out column);
                // File.Exists returns false for a null or missing path, and the entry then falls
                // back to a single FirstValue.
                if (System.IO.File.Exists(file))
                {
                    // The sheet is read again on every call, which happens once for each column
                    // entry of each object.
                    System.Data.DataTable table = new DataSourceManager.Models.NPoiExcelDataConnection().GetSheetDataFromNew(file, sheet, 0);
                    // A sheet without the named column also falls back to FirstValue. Otherwise
                    // each row adds its cell as text, so this column's length is the sheet's row
                    // count.
                    if (table.Columns.Contains(column))
                    {
                        foreach (System.Data.DataRow row in table.Rows)
                            values.Add(row[column].ToString());
                        return values;
                    }
                }
            }
            else if (type == "2")
            {
                string added, quantity, mode;
                entry.TryGetValue("AddedValue", out added);
                entry.TryGetValue("Quantity", out quantity);
                entry.TryGetValue("SequenceMode", out mode);
                // With SequenceMode "Hex", FirstValue is parsed as hexadecimal digits without a
                // prefix and values are written as uppercase hex. AddedValue and Quantity are
                // always decimal.
                bool hex = mode == "Hex";
                long start, step;
                int n;
                // If FirstValue, AddedValue or Quantity fails to parse, the entry falls back to
                // its FirstValue.
                if (long.TryParse(first, hex ? System.Globalization.NumberStyles.HexNumber : System.Globalization.NumberStyles.Integer, null, out start)
                    && long.TryParse(added, out step) && int.TryParse(quantity, out n))
                {
                    // Each value keeps the width of the first (leading zeros).
                    for (int i = 0; i < n; i++)
                        values.Add((start + step * i).ToString(hex ? "X" + first.Length : "D" + first.Length));
                    // The width is only a minimum: decimal "098" stepping by 1 for 3 values gives
                    // "098", "099" and "100", and a value with more digits just grows. Hex "0F"
                    // stepping by 1 gives "0F" then "10". A Quantity of 0 or less returns an empty
                    // list.
                    return values;
                }
            }
            // Other types and every failed case end here with one value, and a missing FirstValue
            // gives an empty string.
            values.Add(first ?? "");
            return values;
        }

        public static List<Dictionary<string, string>> CloneDataSourceList(List<Dictionary<string, string>> source)
        {
            // Null input gives an empty list, so this method never returns null.
            if (source == null) return new List<Dictionary<string, string>>();
            var list = new List<Dictionary<string, string>>(source.Count);
            for (int i = 0; i < source.Count; i++)
            {
                var d = source[i];
                // Null entries stay null. Every other dictionary is copied, so adding or changing
                // keys in the copy leaves the source unchanged, while the immutable string values
                // are shared.
                if (d == null) list.Add(null);
                else list.Add(new Dictionary<string, string>(d));
            }
            return list;
        }
    }
    /// <summary>
    /// Table导出全部数据类
    /// </summary>
    public class AllData
    {
        /// <summary>
        /// 查询数据库ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 查询字段值集合
        /// </summary>
        public List<string> ColumnNamelist { get; set; }
        /// <summary>
        /// 存放返回数据的list
        /// </summary>
        public List<List<string>> Datalist { get; set; }
    }
}
