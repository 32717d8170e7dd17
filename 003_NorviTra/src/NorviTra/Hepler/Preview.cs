/*
 * Saves a label document into a cache folder, reads its print data back, and turns the objects
 * drawn on a label into columns of values for printing. Save empties SaveCache and moves a
 * PreCache name into it. It keeps the name in the static _filename, lets the document manager
 * write the file, encrypts the matching PreCache file and then calls ReadData, which loads that
 * same file through DBdata.ReadPrt. GetPrintData walks a GraphicsList and passes each data-source
 * dictionary to ParseDataSourceList. That method fills a column from fixed text, an Excel column,
 * a MySQL or SQL Server query, a number sequence or another object's sources, and updates a shared
 * page count as it goes. The remaining helpers read Excel sheets into a DataTable, zip a folder
 * and empty a folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DockForms;
using DrawToolLib;
using DrawToolLib.Hepler;
using DataSourceManager.Models;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using MultiLingual;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using PublicTool.HeplerClass;
using Tools;
using Image = System.Drawing.Image;
using HttpDown = PublicTool.HeplerClass.HttpDown;

namespace NorviTra.Hepler
{
    /// <summary>
    /// 保存特殊帮助类
    /// </summary>
    public class Preview
    {
        /// <summary>
        /// Shared between Save and ReadData: Save sets it before saving, and ReadData builds its
        /// PreCache path only from this value, so ReadData is meaningful only after Save has set
        /// it.
        /// </summary>
        public static String _filename = "";

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="docManager">svg数据</param>
        /// <param name="filename">切纸单数据</param>
        /// <param name="opentfilepath"></param>
        /// <param name="labelDoc"></param>
        /// <returns>是否保存成功</returns>
        public static bool Save(DocManager docManager, string filename, string opentfilepath, LabelDoc labelDoc)
        {
            // The folder is created first because DelectDir lists it with GetFileSystemInfos,
            // which throws when the folder does not exist yet.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\SaveCache");
            DelectDir(AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\SaveCache");
            // A name inside PreCache is moved to SaveCache, so the new file lands in the folder
            // just emptied; for example <base>\XmlInfo\PreCache\A.lab becomes
            // <base>\XmlInfo\SaveCache\A.lab.
            if (filename.Contains(AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\PreCache"))
            {
                filename = filename.Replace(AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\PreCache", AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\SaveCache");
            }
            // The name is stored before SaveDocumen, which takes filename by ref; the encryption
            // path below uses this stored name, while labelDoc later gets whatever SaveDocumen
            // left in filename.
            _filename = filename;
            bool b = docManager.SaveDocumen(SaveType.SaveNew, ref filename, opentfilepath, Managsent.Choosesave);
            if (b)
            {
                try
                {
                    // The file encrypted here is looked up in PreCache by base name plus Suffix,
                    // not in SaveCache; the same path is passed as source and target, and a false
                    // result logs and fails the save.
                    string path =   AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\PreCache\" + Path.GetFileNameWithoutExtension(_filename) +
                        MultiLingual.Default.Suffix;
                    if (EncryptionAssistant.GetEncryptFile(path, path, false) == false)
                    {
                        SimpleLog.Log(PublicLanguage._Error, PublicLanguage._FailSave);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // When the first attempt throws, the same step is retried with OldSuffix; a
                    // false result still fails the save, and an exception from this second call is
                    // not caught here.
                    string path = AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\Precache\" + Path.GetFileNameWithoutExtension(_filename) +
                        MultiLingual.Default.OldSuffix;
                    if (EncryptionAssistant.GetEncryptFile(path, path, false) == false)
                    {
                        SimpleLog.Log(PublicLanguage._Error, PublicLanguage._FailSave);
                        return false;
                    }
                }
                // The document's name is updated only after both the save and the encryption step
                // succeed.
                labelDoc.UpdateFileName(filename);
            }
            else
            {
                return false;
            }
            // The result of ReadData is not checked.
            ReadData();

            return true;
        }

        public static bool ReadData()
        {
            // Two path forms are tried: when _filename names an existing file, directly or with
            // \LaybelCache moved under \XmlInfo, only its base name is kept; for example
            // D:\x\Tag.lab gives <base>\XmlInfo\PreCache\Tag.lab. Otherwise _filename is used as a
            // bare name.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            String testpath;
            if (File.Exists(_filename) || File.Exists(_filename.Replace(@"\LaybelCache", @"\XmlInfo\LaybelCache")))
            {
                testpath = path + @"\XmlInfo\PreCache\" + Path.GetFileNameWithoutExtension(_filename) + @".lab";
            }
            else
            {

                testpath = path + @"\XmlInfo\PreCache\" + _filename + @".lab";
            }
            // Replace swaps every ".lab" in the path for Suffix, not only the extension.
            string temppath = testpath.Replace(@".lab", MultiLingual.Default.Suffix);
            if (File.Exists(temppath))
            {
                DBdata.ReadPrt(temppath);
            }
            else
            {
                // If no file exists with Suffix, ".lab" is appended after it and that name is
                // tried; when neither exists nothing is read, and the method still returns true.
                temppath = temppath + ".lab"; ;
                if (File.Exists(temppath))
                {
                    DBdata.ReadPrt(temppath);
                }
            }
            return true;
        }

        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="strFile">要打包的文件夹</param>
        /// <param name="strZip">打包的输出文件</param>
        /// <param name="password">压缩包密码,(如果不需要密码就传空 string.Empty)</param>
        private static bool ZipDirectory(string strFile, string strZip, string password)
        {
            // Returns false without creating the zip when the source folder does not exist;
            // otherwise the result comes from the recursive zip call.
            bool bRes = false;
            if (!Directory.Exists(strFile)) return false;
            // A trailing separator is needed because zip cuts entry names at the last backslash of
            // this root path.
            if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
                strFile += Path.DirectorySeparatorChar;
            var s = new ZipOutputStream(File.Create(strZip));
            s.SetLevel(6);//设置压缩质量和压缩速度的平衡点
            // The password is set only when one is given, so an empty string produces an
            // unprotected archive.
            if (!string.IsNullOrEmpty(password)) s.Password = password;
            try
            {
                bRes = zip(strFile, s, strFile);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Finish and Close run in finally, so the output file is closed even when zip
                // throws.
                s.Finish();
                s.Close();
            }

            return bRes;
        }
        private static bool zip(string strFile, ZipOutputStream s, string staticFile)
        {
            // Walks the folder recursively and writes each file as one entry, reading the whole
            // file into memory first.
            bool bRes = true;
            if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
                strFile += Path.DirectorySeparatorChar;
            var Crc32 = new Crc32();
            try
            {
                string[] filenames = Directory.GetFileSystemEntries(strFile);
                foreach (string file in filenames)
                {
                    if (Directory.Exists(file))
                    {
                        // Subfolders reuse the same stream and the same root, so their files keep
                        // their relative paths; the nested call's return value is not used, and
                        // failures show up only as exceptions.
                        zip(file, s, staticFile);
                    }
                    else // 否则直接压缩文件
                    {
                        //打开压缩文件
                        FileStream fs = File.OpenRead(file);
                        byte[] fileBytes = new byte[fs.Length];
                        fs.Read(fileBytes, 0, fileBytes.Length);
                        //现在是压缩Zip最终目录下所有文件和文件夹没有显示根目录
                        string st = file.Substring(staticFile.LastIndexOf(@"\") + 1);
                        // staticFile ends with a separator, so the cut point is its trailing
                        // backslash and the entry name is relative to the root; for root C:\a\b\
                        // and file C:\a\b\sub\x.txt the name is sub\x.txt.
                        var zipentry = new ZipEntry(st);
                        zipentry.DateTime = DateTime.Now;
                        zipentry.Size = fs.Length;
                        fs.Close();
                        // The checksum is reset for each file and computed over the whole byte
                        // array, then stored on the entry before PutNextEntry.
                        Crc32.Reset();
                        Crc32.Update(fileBytes);
                        zipentry.Crc = Crc32.Value;
                        s.PutNextEntry(zipentry);
                        s.Write(fileBytes, 0, fileBytes.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                bRes = false;
                throw ex;
            }
            return bRes;
        }

        /// <summary>
        /// 删除目录里的文件和文件夹
        /// </summary>
        /// <param name="srcPath"></param>
        public static void DelectDir(string srcPath)
        {
            // Deletes everything inside srcPath, including subfolders and their contents, but
            // keeps srcPath itself; a missing folder or a locked file makes it throw.
            try
            {
                var dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos(); //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo) //判断是否文件夹
                    {
                        var subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true); //删除子目录和文件
                    }
                    else
                    {
                        File.Delete(i.FullName); //删除指定文件
                    }
                }
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace.
                throw;
            }
        }
        public static List<AllData> GetPrintData(GraphicsList graphicsList,ref int printPagination)
        {
            // Builds one AllData per drawn object that yields at least one non-empty column.
            // printPagination is reset to 1 and then raised by ParseDataSourceList to the page
            // count the columns need.
            if (graphicsList is null)
                throw new ArgumentNullException(nameof(graphicsList), "传入的grap包含矢量数据");
            var allData = new List<AllData>();
            try
            {
                // The Excel column cache is cleared both before the loop and in finally, so cached
                // sheets never carry over from one call to the next.
                printPagination = 1;
                // 清空 Excel 列缓存，开始新的打印任务
                NPoiExcelDataConnection.ClearSheetColumnCache();
                for (int i = 0; i < graphicsList.Count; i++)
                {
                    try
                    {
                        //生成model类，Model数据传输类：是具有数据表的字段的一一映射的类。model类是专门用来装载从数据库中查询出来的数据进行传输
                        var dynamicTemplate = new AllData();
                        // ListDatalist and ColumnName are filled together and only for non-empty
                        // results, so entry k of one always belongs to entry k of the other.
                        var ListDatalist = new List<List<string>>();
                        var ColumnName = new List<string>();
                        if (graphicsList[i].KeyName == Managsent.smalltable)
                        {
                            // For small tables only the first data source of each cell is parsed;
                            // cells without a source are skipped.
                            var dicTabInfo = ((DrawTable)graphicsList[i]).dicTabInfo;
                            foreach (var pair in dicTabInfo)
                            {
                                try
                                {
                                    var DataSourceList = pair.Value.DataSourceList;
                                    if (DataSourceList.Count == 0)
                                    {
                                        continue;
                                    }
                                    var singleQuantity = new List<string>();
                                    // graphicsList is passed along so sources of the reference
                                    // kind can find the object they point at.
                                    ParseDataSourceList(DataSourceList[0], ref singleQuantity, out string columnCount,ref printPagination, graphicsList);
                                    if (singleQuantity.Count == 0)
                                    {
                                        continue;
                                    }
                                    ListDatalist.Add(singleQuantity);
                                    ColumnName.Add(columnCount);
                                }
                                catch (Exception e)
                                {
                                    string errorDetail = $"处理表格SEG索引 {i} 中 KeyID {pair.Key?.FirstOrDefault().ToString() ?? "未知"} 时出错: {e.Message}";
                                    LogHelper.eventErrorLogUpdata("主窗体：界面预览", errorDetail);
                                    SimpleLog.Log($"[表格处理错误] {errorDetail}\n堆栈: {e.StackTrace}");
                                    // Errors are logged and wrapped here, wrapped again per object
                                    // and once more at the outer level, so any single failure
                                    // stops the whole build and arrives as nested
                                    // InvalidOperationExceptions.
                                    throw new InvalidOperationException(e.Message, e);
                                }
                            }
                        }
                        else
                        {
                            // Other objects use DataSourceList1, and every entry in it is parsed
                            // in order.
                            var dataSourceList = graphicsList[i].DataSourceList1;
                            for (int j = 0; j < dataSourceList.Count; j++)
                            {
                                try
                                {
                                    var singleQuantity = new List<string>();
                                    ParseDataSourceList(dataSourceList[j], ref singleQuantity, out string columnCount,ref printPagination, graphicsList);
                                    if (singleQuantity.Count == 0)
                                    {
                                        continue;
                                    }
                                    ListDatalist.Add(singleQuantity);
                                    ColumnName.Add(columnCount);
                                }
                                catch (Exception e)
                                {
                                    string errorDetail = $"处理数据源列表 SEG索引 {i} 数据源索引 {j} 时出错: {e.Message}";
                                    LogHelper.eventErrorLogUpdata("主窗体：界面预览", errorDetail);
                                    SimpleLog.Log($"[数据源处理错误] {errorDetail}\n堆栈: {e.StackTrace}");
                                    throw new InvalidOperationException(e.Message, e);
                                }
                            }
                        }
                        // An object with no non-empty column is left out of the result.
                        if (ColumnName.Count == 0)
                        {
                            continue;
                        }
                        //数据从listData1传到model类中
                        dynamicTemplate.Id = graphicsList[i].ID;
                        dynamicTemplate.ColumnNamelist = ColumnName;
                        dynamicTemplate.Datalist = ListDatalist;
                        //绑定model
                        allData.Add(dynamicTemplate);
                    }
                    catch (Exception segEx)
                    {
                        string segDetail = $"处理SEG索引 {i} (类型 {graphicsList[i]?.KeyName ?? "未知"}) 时出错: {segEx.Message}";
                        LogHelper.eventErrorLogUpdata("主窗体：界面预览", segDetail);
                        SimpleLog.Log($"[SEG处理错误] {segDetail}\n堆栈: {segEx.StackTrace}");
                        throw new InvalidOperationException(segEx.Message, segEx);
                    }
                }
            }
            catch (Exception ex)
            {
                // 记录索引越界等错误的详细信息，并包含堆栈跟踪
                string fullErrorDetail = $"读取数据总错误: {ex.Message}\n堆栈: {ex.StackTrace}\n内部异常: {ex.InnerException?.Message ?? "无"}";
                LogHelper.eventErrorLogUpdata("主窗体：界面预览", fullErrorDetail);
                SimpleLog.Log($"[严重错误] 读取数据总体失败，可能触发切纸单预览。详情:\n" + fullErrorDetail);
                throw new InvalidOperationException(ex.Message, ex);
            }
            finally
            {
                // 确保无论成功还是失败，都清理缓存，防止内存泄漏
                NPoiExcelDataConnection.ClearSheetColumnCache();
            }
            return allData;
        }

        /// <summary>
        /// 这个用于解析Dictionary
        /// </summary>
        /// <param name="DataSource"></param>
        /// <param name="singleQuantity"></param>
        /// <param name="columnName"></param>
        private static void ParseDataSourceList(Dictionary<string, string> DataSource, ref List<string> singleQuantity, out string columnName,ref int printPagination, GraphicsList graphicsList = null)
        {
           
            // The Dicdatatype entry selects how the values are produced. columnName starts empty
            // and keeps that value for fixed text, so the caller can add a column with an empty
            // name.
            columnName = string.Empty;
            var value = DataSource[Managsent.Dicdatatype];
            switch (value)
            {
                case Managsent.Dicard:

                    {
                        // Fixed text adds one value and leaves printPagination unchanged.
                        var dataCard = DataSource[Managsent.Dicdatavalue];
                        singleQuantity.Add(dataCard);
                        break;
                    }
                case Managsent.Dicdatabase:

                    {
                        // As read here, the Dicdatarow entry holds the column name and the
                        // Dicdatacolumn entry holds the table or sheet name.
                        var address = DataSource[Managsent.Dicdataaddress];
                        var selectColumnName = DataSource[Managsent.Dicdatarow];
                        var selectTableName = DataSource[Managsent.Dicdatacolumn];
                        // The extension is matched anywhere in the lower-cased address, and
                        // ".xlsx" also contains ".xls".
                        if (address.ToLower().Contains(@".xlsx") || address.ToLower().Contains(@".xls"))
                        {
                            //单列读取
                            string Mysql = DataSource[Managsent.Dicdatasql];
                            // The sources are tried in order: local file, URL in the address, then
                            // URL in the SQL entry. A download is saved into Precache under its
                            // own file name, replacing an earlier one with the same name.
                            var neweConnection = new NPoiExcelDataConnection();
                            if (File.Exists(address))
                            {
                                // This replaces the list itself; because singleQuantity is passed
                                // by ref, the caller sees the new list.
                                singleQuantity = neweConnection.GetColumnValuesCached(address, selectTableName, selectColumnName);
                            }
                            else if (address.Contains(@"http://") || address.Contains(@"https://"))
                            {
                                var path = AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\Precache\" + Path.GetFileName(address);
                                bool CanOpen = HttpDown.HttpDownload(address, path);//下载
                                if (CanOpen)
                                {
                                    singleQuantity = neweConnection.GetColumnValuesCached(path, selectTableName, selectColumnName);
                                }
                            }
                            else if (Mysql.Contains(@"http://") || Mysql.Contains(@"https://"))
                            {
                                var path = AppDomain.CurrentDomain.BaseDirectory + @"\XmlInfo\Precache\" + Path.GetFileName(Mysql);
                                bool CanOpen = HttpDown.HttpDownload(Mysql, path);//下载
                                if (CanOpen)
                                {
                                    singleQuantity = neweConnection.GetColumnValuesCached(path, selectTableName, selectColumnName);
                                }
                            }
                            else
                            {
                                // Returning here skips the page-count update and leaves the list
                                // empty, so the caller drops this column.
                                MessageBox.Show(PublicLanguage._FileDoesNotExist + address);
                                return;
                            }
                        }
                        else
                        {
                            // MySQL: an ODBC address, whose provider entry MySqlConnection does not
                            // take, or the address MySqlDataConnection makes, the one with a port.
                            if (address.Contains(@"Provider=MSDASQL.1") || address.Contains("port="))
                            {
                                // The query is built from the quoted column and table names rather
                                // than from the stored SQL text.
                                string sql = "SELECT " + QuoteMySqlIdentifier(selectColumnName) + " FROM " + QuoteMySqlIdentifier(selectTableName);
                                // The ODBC provider entry is removed before the string is handed
                                // to MySqlConnection.
                                using (var conn = new MySqlConnection(address.Replace(@"Provider=MSDASQL.1;", "")))
                                {
                                    var command = new MySqlCommand(sql, conn);
                                    conn.Open();
                                    using (MySqlDataReader reader = command.ExecuteReader())
                                    {
                                        while (reader.Read())
                                        {
                                            // Each row's value is read by the column name it was
                                            // selected with.
                                            singleQuantity.Add(reader.GetString(selectColumnName));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // SQL Server runs the stored SQL text as it is and keeps the first
                                // column of every row as text.
                                var Mysql = DataSource[Managsent.Dicdatasql];
                                var conn = new SqlConnection(address);
                                conn.Open();
                                var cmd = new SqlCommand(Mysql, conn);
                                SqlDataReader r = cmd.ExecuteReader();
                                while (r.Read())
                                {
                                    singleQuantity.Add(r.GetValue(0).ToString());
                                }
                                conn.Close();

                            }
                        }
                        // Page count rule: when the running count is above 1 it only grows to the
                        // larger column. At 1 or below it is overwritten by this column's count,
                        // even a smaller one. For example, 1 then 5 gives 5, then 3 keeps 5, then
                        // 8 gives 8; starting at 1, a column of 0 gives 0.
                        if (printPagination > 1)
                            printPagination = printPagination < singleQuantity.Count ? singleQuantity.Count : printPagination;
                        else
                            printPagination = singleQuantity.Count;
                        columnName = selectColumnName;
                        break;
                    }
                case Managsent.Dicdatavalue16:
                    {
                        // The RFID helper is tried first; when it reports success, its values and
                        // its columnName are used, and only the page count is updated here.
                        if (RfidSerializationHelper.TryExpandHexSerializationDataSource(DataSource, singleQuantity, out columnName))
                        {
                            if (printPagination > 1)
                                printPagination = printPagination < singleQuantity.Count ? singleQuantity.Count : printPagination;
                            else
                                printPagination = singleQuantity.Count;
                            break;
                        }

                        var str = DataSource[Managsent.Dicdatavalue];
                        // Otherwise a decimal sequence is built from start, step and count, each
                        // padded to the length of the start text; start "007", step 5 and count 3
                        // give 007, 012, 017. Text that is not a number makes long.Parse throw.
                        var num1 = long.Parse(str);
                        var num2 = long.Parse(DataSource[Managsent.Dicserialstep]);
                        var num3 = long.Parse(DataSource[Managsent.Dicserialcount]);
                        for (var index = 0; index < num3; ++index)
                            singleQuantity.Add(((long)index * num2 + num1).ToString().PadLeft(str.Length, '0'));
                        if (printPagination > 1)
                            printPagination = printPagination < singleQuantity.Count ? singleQuantity.Count : printPagination;
                        else
                            printPagination = singleQuantity.Count;
                        columnName = "Sequence";
                        break;
                    }
                case Managsent.Dicanothersign:
                    {
                        var referencedId = DataSource[Managsent.Dicanotherdatacolumn];
                        // Every object whose ID text matches the referenced ID is parsed, with
                        // each of its DataSourceList entries added to the same list. columnName
                        // ends up as the last entry's name.
                        for (int i = 0; i < graphicsList.Count; i++)
                        {
                            if (graphicsList[i].ID.ToString() == referencedId)
                            {
                                for (int j = 0; j < graphicsList[i].DataSourceList.Count; j++)
                                {
                                    // The nested call gets null instead of graphicsList.
                                    ParseDataSourceList(graphicsList[i].DataSourceList[j], ref singleQuantity, out columnName, ref printPagination,null);
                                }
                            }
                        }
                        break;
                    }
                // Unknown types leave the list empty, so the caller skips them.
                default:
                    break;
            }
        }

        /// <summary>
        /// Quotes each dot-separated part for MySQL by removing outer backticks, doubling inner
        /// ones and wrapping the part; for example shop.item`s becomes `shop`.`item``s`. Null or
        /// empty input is returned unchanged.
        /// </summary>
        private static string QuoteMySqlIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            var parts = name.Split('.');
            for (int k = 0; k < parts.Length; k++)
                parts[k] = "`" + parts[k].Trim('`').Replace("`", "``") + "`";
            return string.Join(".", parts);
        }

        /// <summary>
        /// True only when the path has an extension; for example a.txt gives true and C:\data gives
        /// false.
        /// </summary>
        private static bool IsFile(string path)
        {
            //判断是否包含后缀
            return !string.IsNullOrEmpty(Path.GetExtension(path));

        }

        /// <summary>
        /// 读取excel,注意要使用的NPOI的dll,版本的号的对应一定要严格
        /// </summary>
        /// <param name="xlsxFile">文件</param>
        /// <param name="sheetname">sheetname</param>
        /// <returns></returns>
        public static DataTable GetSheetDataFrom(string xlsxFile, string sheetname)
        {
            // The whole file is read into memory, so the workbook does not hold the file open.
            if (!File.Exists(xlsxFile))
                throw new FileNotFoundException(MultiLingual.PublicLanguage._FileDoesNotExist);

            Stream stream = new MemoryStream(File.ReadAllBytes(xlsxFile));
            IWorkbook wk = null;
            // The ".xlsx" check uses IndexOf > 0, so the name must not start with it; any other
            // name is opened as an old-format workbook.
            if (xlsxFile.ToLower().IndexOf(".xlsx") > 0)//2007版本
                wk = new XSSFWorkbook(stream);
            else
                wk = new HSSFWorkbook(stream);//2003版本
            DataTable table = new DataTable();
            ISheet sheet = null;
            // An empty sheet name picks the first sheet; a name that does not exist returns null
            // rather than throwing.
            if (sheetname.Length == 0)
                sheet = wk.GetSheetAt(0);
            else
            {
                sheet = wk.GetSheet(sheetname);
                // sheetname不存在则返回null
                if (sheet == null) return null;
            }
            // Row 0 gives the column names, and its LastCellNum fixes the column count; cells
            // further right in data rows are ignored. An empty or unreadable header cell is named
            // 字段 plus its index, for example 字段2.
            IRow headerRow = sheet.GetRow(0);
            int cellCount = headerRow.LastCellNum;
            for (int j = 0; j < cellCount; j++)
            {
                try
                {
                    String cellValue = headerRow.GetCell(j).ToString();
                    cellValue = (cellValue == "") ? "字段" + j : cellValue;
                    table.Columns.Add(new DataColumn(cellValue));
                }
                catch
                {
                    table.Columns.Add(new DataColumn("字段" + j));
                }
            }
            int rowCount = sheet.LastRowNum;
            // Data starts one row after FirstRowNum, and rows that do not exist are skipped.
            for (int i = (sheet.FirstRowNum + 1); i <= rowCount; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null) continue;
                DataRow dataRow = table.NewRow();
                // FirstCellNum is -1 for a row without cells, hence the check for a negative
                // index.
                for (int j = row.FirstCellNum; j < cellCount; j++)
                {
                    if (j < 0)
                    {
                        continue;
                    }
                    try
                    {
                        if (row.GetCell(j) != null)
                        {
                            switch (row.GetCell(j).CellType)
                            {
                                case CellType.Numeric:
                                    // Date-formatted numbers are turned into text with the "G"
                                    // pattern of the current culture; other numbers stay numeric.
                                    if (DateUtil.IsCellDateFormatted(row.GetCell(j)))
                                    {
                                        dataRow[j] = row.GetCell(j).DateCellValue.ToString("G");
                                    }
                                    else
                                    {
                                        dataRow[j] = row.GetCell(j).NumericCellValue;
                                    }

                                    break;
                                case CellType.Blank:
                                    // 空白单元格等同于空字符串，触发后续正常逻辑/缺省值
                                    dataRow[j] = string.Empty;
                                    break;
                                case CellType.Formula:

                                    // A new evaluator is created for each formula cell. A numeric
                                    // result is stored as a number, anything else as its string
                                    // value, and a failed evaluation becomes an empty string.
                                    try
                                    {
                                        if (Path.GetExtension(xlsxFile).ToLower().Trim() == ".xlsx")
                                        {
                                            var xlsxFormulaEvaluator = new XSSFFormulaEvaluator(wk);
                                            if (xlsxFormulaEvaluator.Evaluate(row.GetCell(j)).CellType ==
                                            CellType.Numeric)
                                            {
                                                dataRow[j] = xlsxFormulaEvaluator.Evaluate(row.GetCell(j))
                                                    .NumberValue;
                                            }
                                            else
                                            {
                                                dataRow[j] = xlsxFormulaEvaluator.Evaluate(row.GetCell(j))
                                                    .StringValue;
                                            }
                                        }
                                        else
                                        {
                                            var formulaEvaluator = new HSSFFormulaEvaluator(wk);
                                            if (formulaEvaluator.Evaluate(row.GetCell(j)).CellType ==
                                            CellType.Numeric)
                                            {
                                                dataRow[j] = formulaEvaluator.Evaluate(row.GetCell(j))
                                                    .NumberValue;
                                            }
                                            else
                                            {
                                                dataRow[j] = formulaEvaluator.Evaluate(row.GetCell(j))
                                                    .StringValue;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        dataRow[j] = "";
                                    }
                                    break;
                                default:
                                    // Other cell types are read as text.
                                    dataRow[j] = row.GetCell(j).StringCellValue;
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure in one cell is logged and leaves that cell unset; the row is
                        // still added.
                        LogHelper.eventErrorLogUpdata("主窗体：界面预览", e.Message);
                    }
                }
                table.Rows.Add(dataRow);
            }
            stream.Close();
            return table;
        }

        /// <summary>
        /// 不带标题的excel读取，表格读取使用
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sheetname"></param>
        /// <returns></returns>
        public static DataTable GetData(string fileName, string sheetname)
        {
            // HDR=NO makes the first row data instead of headers, so the provider gives the
            // columns default names; IMEX=1 reads mixed-type columns as text.
            string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName +
                             ";Extended Properties='Excel 12.0;IMEX=1;HDR=NO;'";
            var Maintable = new DataTable();
            using (var OleConn = new OleDbConnection(connStr))
            {
                // A "$" is appended to the sheet name, and the result is bracketed as the OLE DB
                // sheet name.
                string sql = "SELECT * FROM [" + sheetname + "$]";
                var OleDaExcel = new OleDbDataAdapter(sql, OleConn);
                // Fill opens and closes the connection itself, and the using block disposes it
                // afterwards.
                OleDaExcel.Fill(Maintable);
            }

            return Maintable;
        }
    }
}
