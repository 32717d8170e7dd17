/*
 * Reads Excel workbooks as a data source, using EPPlus first and falling back to NPOI (XSSF for
 * paths containing ".xlsx", HSSF otherwise) when EPPlus fails or finds nothing. Connection must
 * run first: it stores ConnectionItem and fills the static _sheetSchema, which maps each sheet
 * name to a comma-joined list of header names and is shared by every instance. Single-column reads
 * go through a static per-sheet column cache guarded by SheetCacheLock and keyed by full path,
 * sheet and last write time. When the cache misses, a full EPPlus sheet read is tried, and after
 * that an NPOI read. Most public methods turn failures into logged messages, dialogs, false, null
 * or an empty DataTable rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;

using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
 
using OfficeOpenXml;

using Tools;

using MultiLingual;

using DataSourceManager.XML;

namespace DataSourceManager.Models
{
    /// <summary>
    /// Excel implementation of BaseDataConnection. Connection fills the shared sheet schema that
    /// GetTables and GetColumns read. GetData, GetDat and GetDataSQL return string-valued
    /// DataTables built through the EPPlus-then-NPOI readers below.
    /// </summary>
    [global::System.Serializable]
    public class NPoiExcelDataConnection : BaseDataConnection
    {
        private string excstr;
        /// <summary>
        /// Shared by all instances and replaced wholesale whenever GetExcelSchema or
        /// GetExcelSchemaNew runs. Keys are sheet names; values are header names joined with
        /// commas.
        /// </summary>
        public static Dictionary<string, string> _sheetSchema;
        /// <summary>
        /// Path the current _sheetSchema was built from. IsConnected compares it ordinally with
        /// ConnectionItem.Excel to decide whether the schema must be rebuilt for another file.
        /// </summary>
        private static string _sheetSchemaFile;
        private List<DataTable> exceldata;

        /// <summary>
        /// Prefix for generated names of blank or duplicate headers, followed by the zero-based
        /// column index. For example, a blank third header becomes "col_2".
        /// </summary>
        private const string EmptyColName = "col_";

        /// <summary>Row cap for sheet previews.</summary>
        public const int ConnectionPreviewMaxRows = 500;

        /// <summary>
        /// Cap on data rows, excluding the header row, in the EPPlus readers. LoadSheetColumns
        /// therefore stops at sheet row MaxExcelDataRows + 1.
        /// </summary>
        private const int MaxExcelDataRows = 500000;
        /// <summary>
        /// Columns beyond this count are ignored by the EPPlus schema and data readers. The NPOI
        /// readers do not apply this cap.
        /// </summary>
        private const int MaxExcelColumns = 256;

        /// <summary>Serializes sheet cache build/read.</summary>
        private static readonly object SheetCacheLock = new object();
        /// <summary>
        /// Key of the sheet currently held in _sheetCacheColumns. The cache is reused only while a
        /// newly built key equals this one.
        /// </summary>
        private static string _sheetCacheKey;
        /// <summary>Column header → data column values (rows 2..n), row order preserved.</summary>
        private static Dictionary<string, List<string>> _sheetCacheColumns;
        /// <summary>Raw header order (duplicate headers map to null entry).</summary>
        private static List<string> _sheetCacheHeaderOrder;

        /// <summary>
        /// Stores the item before building the schema, so later calls use it even if the build
        /// fails. Any exception yields false. The user sees a dialog only when the message contains
        /// one of the two header-signature texts; other failures are just logged.
        /// </summary>
        public override bool Connection(DataSourceConnItem item)
        {
            ConnectionItem = item;
            try
            {
                GetExcelSchemaNew(ConnectionItem.Excel);
            }
            catch (Exception ex)
            {
                 LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                if (ex.Message.Contains("Invalid header signature") || ex.Message.Contains("Wrong Local header signature"))
                {
                    MessageBox.Show(PublicLanguage._FEOFC);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wraps a bare workbook path in a new DataSourceConnItem with only Excel set. Unlike the
        /// item overload, every failure is shown to the user in a dialog.
        /// </summary>
        public override bool Connection(string connStr)
        {
            DataSourceConnItem item = new DataSourceConnItem();
            item.Excel=connStr;
            ConnectionItem = item ;
        
            try
            {
                GetExcelSchemaNew(ConnectionItem.Excel);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                MessageBox.Show("连接失败," + ex.Message, "测试");
                return false;
            }
          
            return true;
           
        }
        /// <summary>
        /// For Excel sources the connection string is simply the workbook path.
        /// </summary>
        public override string GetConnectionStr(DataSourceConnItem item)
        {
            return item.Excel;
        }
        /// <summary>
        /// qs is a column header name. The result is a one-column table read from the sheet named
        /// by ConnectionItem.TableName, or from the first sheet when that name is empty.
        /// </summary>
        public override DataTable GetData(string qs)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = GetDataTablesFromNew(ConnectionItem.Excel, qs);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                MessageBox.Show(ex.Message ?? "");
            }
            return dt;
        }
        /// <summary>
        /// An empty sheet name resolves to the first worksheet. A limit of 0 reads every data row,
        /// up to MaxExcelDataRows.
        /// </summary>
        public override DataTable GetData()
        {
            DataTable dt = new DataTable();
            try
            {
                dt = GetSheetDataFromNew(ConnectionItem.Excel, string.Empty, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message ?? "");
            }
            return dt;
        }

        /// <summary>
        /// Preview read capped at ConnectionPreviewMaxRows data rows. Failures are swallowed
        /// silently and give an empty table.
        /// </summary>
        public override DataTable GetDat(string sheet)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = GetSheetDataFromNew(ConnectionItem.Excel, sheet, ConnectionPreviewMaxRows);
            }
            catch (Exception ex)
            { }
            return dt;
        }

        /// <summary>
        /// SQL和相关信息
        /// </summary>
        /// <param name="sql">xlsfile,colname</param>
        /// <returns></returns>
        public override DataTable GetDataSQL(string sql)
        {
            // Expects the "path,column" form that GetQuerySql builds. If there is no comma,
            // filter[1] throws inside the try, so the user sees the message and gets an empty
            // table; parts after the second comma are ignored.
            string[] filter=sql.Split(new char[]{','} );
            DataTable dt = new DataTable();
            try
            {
                dt = GetDataTablesFromNew(filter[0], filter[1]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message ?? "");
            }
            return dt;
        }

        public override DataTable GetTables()
        {
            // IsConnected may rebuild _sheetSchema, so the loop below always reads the schema for
            // the current file. A missing file gives null rather than an empty table.
            if (!IsConnected()) return null;

            DataTable table = new DataTable();
            DataColumn col = new DataColumn("sheetname");
            table.Columns.Add(col);
            // One row per schema entry. Sheets skipped while the schema was built, such as sheets
            // with no used range or no first row, do not appear.
            foreach(KeyValuePair<string,string> kv in _sheetSchema)
            {
                DataRow row = table.NewRow();
                row[0] = kv.Key;
                table.Rows.Add(row);
            }
            return table;
        }

        public override List<TableColumn> GetColumns(string tablename)
        {
            if (!IsConnected()) return null;
            List<TableColumn> columns = new List<TableColumn>();
            // Null for a sheet name absent from the schema. All columns are reported as type
            // "string" because every reader returns text.
            if (!_sheetSchema.ContainsKey(tablename)) return null;
            // Names are recovered by splitting on commas, so a header text that contains a comma
            // comes back as two columns.
            string[] colname=_sheetSchema[tablename].Split(new char[]{','});
            foreach (string c in colname)
            {
                TableColumn tc = new TableColumn();
                tc.Name=c;
                tc.Type = "string";
                columns.Add(tc);
            }
            return columns;
        }

        public override bool IsConnected()
        {
            try{
            // Any exception, including a failed schema rebuild, is reported as not connected
            // instead of being thrown.
            if (File.Exists(ConnectionItem.Excel)){
                // This lazily builds the shared schema when it is empty. It also rebuilds it when
                // the cached schema came from another file.
                if (_sheetSchema == null || _sheetSchema.Count == 0 || !string.Equals(_sheetSchemaFile, ConnectionItem.Excel, StringComparison.Ordinal)) GetExcelSchemaNew(ConnectionItem.Excel);
                return true;
            }
            else return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Produces the "path,column" pair that GetDataSQL splits apart again.
        /// </summary>
        public override string GetQuerySql(string colname)
        {
            return ConnectionItem.Excel + "," + colname;
        }

        /// <summary>
        /// Reads a full column of values using one cached in-memory parse per (path, sheet, modified time).
        /// </summary>
        /// <param name="xlsxFile">Workbook path.</param>
        /// <param name="sheetname">Worksheet name, or empty for first sheet.</param>
        /// <param name="columnName">Header text for the column to read.</param>
        public List<string> GetColumnValuesCached(string xlsxFile, string sheetname, string columnName)
        {
            // An empty or null column name returns an empty list without opening the file.
            if (string.IsNullOrEmpty(columnName)) return new List<string>();
            try
            {
                // The exception filter lets FileNotFoundException escape to the caller. Any other
                // load failure drops into the catch and the slower reads below.
                EnsureSheetColumnCache(xlsxFile, sheetname ?? string.Empty);
            }
            catch (Exception ex) when (!(ex is FileNotFoundException))
            {
                // EPPlus cannot read the file (an .xls workbook): no cache, the slow path below
                // reads the sheet.
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                // Clearing matters here. Without it, TryGetCachedColumn could serve columns still
                // cached from a different sheet or file.
                ClearSheetColumnCache();
            }
            List<string> cached;
            if (TryGetCachedColumn(columnName, out cached))
            {
                // Returns a copy so the caller can change the list without altering the shared
                // cached column.
                return new List<string>(cached);
            }

            try
            {
                // Slow path through a full EPPlus sheet read, which itself falls back to NPOI.
                // Both of these readers accept .xls files.
                DataTable dt = GetSheetDataFromNew(xlsxFile, sheetname ?? string.Empty, 0);
                if (dt != null && dt.Columns.Contains(columnName))
                {
                    List<string> vals = new List<string>(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                        vals.Add(dt.Rows[i][columnName] == DBNull.Value || dt.Rows[i][columnName] == null
                            ? string.Empty
                            : dt.Rows[i][columnName].ToString());
                    return vals;
                }

                // Second attempt matches column names after trimming both sides, since header text
                // in the table may carry surrounding spaces.
                if (dt != null)
                {
                    string want = columnName.Trim();
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        if (string.Equals(dt.Columns[c].ColumnName.Trim(), want, StringComparison.Ordinal))
                        {
                            List<string> vals = new List<string>(dt.Rows.Count);
                            for (int i = 0; i < dt.Rows.Count; i++)
                                vals.Add(dt.Rows[i][c] == DBNull.Value || dt.Rows[i][c] == null
                                    ? string.Empty
                                    : dt.Rows[i][c].ToString());
                            return vals;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }

            // Reached when no column matches, and also after a logged read failure.
            // GetDataTablesFromNew catches this and retries with the NPOI reader.
            throw new ArgumentException("Excel column not found: " + columnName);
        }

        /// <summary>
        /// Lookup happens in three steps, all under the lock: exact key, then trimmed ordinal
        /// match, then a "col_N" name taken as a position into _sheetCacheHeaderOrder. The list
        /// handed out is the shared cached instance, which is why the public caller copies it.
        /// </summary>
        private static bool TryGetCachedColumn(string columnName, out List<string> cached)
        {
            cached = null;
            lock (SheetCacheLock)
            {
                // A cleared cache, or a sheet with no used range, gives an empty or null
                // dictionary. Both count as a miss.
                if (_sheetCacheColumns == null || _sheetCacheColumns.Count == 0) return false;
                if (_sheetCacheColumns.TryGetValue(columnName, out cached)) return true;
                string want = columnName.Trim();
                foreach (KeyValuePair<string, List<string>> kv in _sheetCacheColumns)
                {
                    if (string.Equals(kv.Key.Trim(), want, StringComparison.Ordinal))
                    {
                        cached = kv.Value;
                        return true;
                    }
                }

                // Lets a generated name such as "col_3" find the fourth column even when that
                // column has real header text. For example, headers "Id","Name","Qty","Price" make
                // "col_3" return the Price values.
                if (_sheetCacheHeaderOrder != null && columnName.StartsWith(EmptyColName, StringComparison.Ordinal))
                {
                    int ci;
                    if (int.TryParse(columnName.Substring(EmptyColName.Length), out ci)
                        && ci >= 0 && ci < _sheetCacheHeaderOrder.Count)
                    {
                        // A duplicate header occupies its position as null, so asking for it by
                        // "col_N" misses instead of returning the first occurrence's values.
                        string hdr = _sheetCacheHeaderOrder[ci];
                        if (hdr != null && _sheetCacheColumns.TryGetValue(hdr, out cached)) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the sheet column cache.
        /// </summary>
        public static void ClearSheetColumnCache()
        {
            // All three fields reset together, so a key can never survive without its columns or
            // header order.
            lock (SheetCacheLock)
            {
                _sheetCacheKey = null;
                _sheetCacheColumns = null;
                _sheetCacheHeaderOrder = null;
            }
        }

        private static string BuildSheetCacheKey(string xlsxFile, string sheetname)
        {
            // Normalizing to a full path lets relative and absolute spellings that resolve to the
            // same file share one cache entry.
            string fullPath = Path.GetFullPath(xlsxFile);
            // Including the last write time means that saving the workbook changes the key, and
            // the next read reloads the sheet.
            long ticks = File.GetLastWriteTimeUtc(fullPath).Ticks;
            return fullPath + "|" + (sheetname ?? string.Empty) + "|" + ticks;
        }

        private void EnsureSheetColumnCache(string xlsxFile, string sheetname)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException(PublicLanguage._FileDoesNotExist, xlsxFile);
            string key = BuildSheetCacheKey(xlsxFile, sheetname);
            lock (SheetCacheLock)
            {
                // The key is checked under the lock, but loading happens outside it so a long
                // parse does not block readers. Two threads may both load; the last one to store
                // wins, with the same key.
                if (_sheetCacheKey == key && _sheetCacheColumns != null) return;
            }

            List<string> headerOrder;
            Dictionary<string, List<string>> cols = LoadSheetColumns(xlsxFile, sheetname, out headerOrder);
            lock (SheetCacheLock)
            {
                // Key, columns and header order are published together under the lock, so readers
                // never see a mixed state.
                _sheetCacheKey = key;
                _sheetCacheColumns = cols;
                _sheetCacheHeaderOrder = headerOrder;
            }
        }

        private Dictionary<string, List<string>> LoadSheetColumns(string xlsxFile, string sheetname, out List<string> headerOrder)
        {
            // Ordinal comparer: headers differing only in case are distinct keys.
            Dictionary<string, List<string>> columns = new Dictionary<string, List<string>>(StringComparer.Ordinal);
            headerOrder = new List<string>();
            // EPPlus reads only the OOXML format. An .xls file throws here, and the public caller
            // handles that by clearing the cache.
            using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsxFile)))
            {
                ExcelWorksheet sheet = ResolveWorksheet(package, sheetname);
                // With no matching sheet or no used range, an empty dictionary is returned, which
                // later lookups treat as a miss.
                if (sheet == null || sheet.Dimension == null) return columns;

                // The used-range row count is taken as the last sheet row, with row 1 as the
                // header.
                int dataRowsLastRow = sheet.Dimension.Rows;
                int nCols = sheet.Dimension.Columns;
                if (nCols > MaxExcelColumns) nCols = MaxExcelColumns;
                // Example: 10 used rows gives a cap of 10, so rows 2 to 10 are read and each
                // column gets 9 values. With more than MaxExcelDataRows + 1 rows, reading stops at
                // that row.
                int dataRowsCap = Math.Min(dataRowsLastRow, MaxExcelDataRows + 1);
                string[] colMap = new string[nCols];
                for (int c = 1; c <= nCols; c++)
                {
                    ExcelRange headerCell = sheet.Cells[1, c];
                    string h = headerCell.Text;
                    // Blank or whitespace headers get "col_" plus the zero-based index, matching
                    // the names GetExcelSchemaNew and GetSheetDataFromNew produce.
                    string nm = string.IsNullOrWhiteSpace(h) ? EmptyColName + (c - 1) : h.Trim();
                    // Only the first occurrence of a header keeps its data. For example, headers
                    // "A","B","A" give columns A and B with header order [A, B, null], and the
                    // third column's cells are never read.
                    if (columns.ContainsKey(nm))
                    {
                        colMap[c - 1] = null;
                        headerOrder.Add(null);
                    }
                    else
                    {
                        colMap[c - 1] = nm;
                        headerOrder.Add(nm);
                        columns[nm] = new List<string>(Math.Max(0, dataRowsCap - 1));
                    }
                }

                for (int r = 2; r <= dataRowsCap; r++)
                {
                    for (int c = 1; c <= nCols; c++)
                    {
                        string nm = colMap[c - 1];
                        // A null map entry marks a duplicate header whose column is skipped.
                        if (nm == null) continue;
                        ExcelRange cell = sheet.Cells[r, c];
                        // Text is the cell's displayed, formatted value, so numbers and dates are
                        // stored as they appear in Excel.
                        columns[nm].Add(cell.Text ?? string.Empty);
                    }
                }
            }

            return columns;
        }

        private static ExcelWorksheet ResolveWorksheet(ExcelPackage package, string sheetname)
        {
            // EPPlus worksheets are indexed from 1 here, matching the j + 1 loop in
            // GetExcelSchemaNew.
            if (package == null || package.Workbook.Worksheets.Count == 0) return null;
            if (string.IsNullOrEmpty(sheetname))
                return package.Workbook.Worksheets[1];

            // Exact name lookup is tried first. The looser matches below handle names such as
            // "Sheet1$ " as well as case differences.
            ExcelWorksheet exact = package.Workbook.Worksheets[sheetname];
            if (exact != null) return exact;

            string want = sheetname.Trim();
            // A trailing "$" is removed, so "Sheet1$" also matches a worksheet named "Sheet1".
            if (want.EndsWith("$"))
                want = want.Substring(0, want.Length - 1).Trim();
            foreach (ExcelWorksheet ws in package.Workbook.Worksheets)
            {
                if (ws == null) continue;
                string name = ws.Name ?? string.Empty;
                if (string.Equals(name, sheetname, StringComparison.OrdinalIgnoreCase)) return ws;
                if (string.Equals(name, want, StringComparison.OrdinalIgnoreCase)) return ws;
                if (string.Equals(name.Trim(), want, StringComparison.OrdinalIgnoreCase)) return ws;
            }

            // An unmatched name falls back to the first sheet rather than null. As a result,
            // callers see null only when the workbook has no worksheets.
            return package.Workbook.Worksheets[1];
        }
        /// <summary>
        /// Returns the column index encoded in a generated name, or -1. The prefix is searched
        /// anywhere in the text, so "price_col_5" also gives 5, while "col_x" gives -1.
        /// </summary>
        public  int HasEmptyColName(string colname)
        {
            if (colname.IndexOf(EmptyColName) >= 0)
            {
                // The index is taken from the text after the last underscore, so "col_3" gives 3.
                // If that text is not a number, -1 is returned.
                string ncolname = colname.Substring(colname.LastIndexOf('_') + 1);
                int n;
                return int.TryParse(ncolname, out n) ? n : -1;
            }
            else
                return -1;
        }

        public Dictionary<string, string> GetExcelSchema(string xlsxFile)
        {
            if (!File.Exists(xlsxFile)) MessageBox.Show(PublicLanguage._FileDoesNotExist);
            // The static schema and its file path are replaced before reading, so a failure
            // part-way leaves a partial schema tied to this file.
            _sheetSchema = new Dictionary<string, string>();
            _sheetSchemaFile = xlsxFile;
            Stream sr = new MemoryStream(File.ReadAllBytes(xlsxFile));
            // The reader is chosen by extension text: a path containing ".xlsx" after its first
            // character uses XSSF, and any other path uses HSSF.
            if (xlsxFile.ToLower().IndexOf(".xlsx") > 0)
            {
                using (FileStream fs = new FileStream(xlsxFile,
                                                 FileMode.Open, FileAccess.Read))
                {
                    XSSFWorkbook book = new XSSFWorkbook(fs);

                    for (int j = 0; j < book.NumberOfSheets; j++)
                    {
                        ISheet sheet = book.GetSheetAt(j);
                        IRow headerRow = sheet.GetRow(0); //取表格第一行
                        if (headerRow == null) continue;

                        // LastCellNum is one past the last cell index, so the loop covers every
                        // header position from 0.
                        int cellCount = headerRow.LastCellNum; //取第一行的列数
                        string colname = "";
                        for (int k = 0; k < cellCount; k++)
                        {
                            try
                            {
                                // A missing header cell makes ToString throw. The catch then drops
                                // that position, so the name list can be shorter than the header
                                // row.
                                string tempstr = headerRow.GetCell(k).ToString();
                                tempstr = tempstr.Length>0? tempstr:EmptyColName + k;
                                // XSSF branch only: a header already in the list is renamed by
                                // position. For example, "Name","Name" becomes "Name,col_1".
                                tempstr = colname.Split(',').ToArray().Contains(tempstr) == true ? EmptyColName + k : tempstr;

                                colname = colname.Length > 0 ? colname + "," + tempstr : tempstr;
                            }
                            catch (Exception e)
                            { }
                        }
                        _sheetSchema.Add(sheet.SheetName, colname);
                    }
                    fs.Close();
                }
            }
            else
            {
                // The HSSF branch reads from the in-memory copy of the file and does not rename
                // duplicate headers.
                HSSFWorkbook hssWorkbook = new HSSFWorkbook(sr);
              
                for (int j = 0; j < hssWorkbook.NumberOfSheets; j++)
                {
                    ISheet sheet = hssWorkbook.GetSheetAt(j);
                    IRow headerRow = sheet.GetRow(0); //取表格第一行
                    if (headerRow == null) continue;

                    int cellCount = headerRow.LastCellNum; //取第一行的列数
                    string colname = "";
                    for (int k = 0; k < cellCount; k++)
                    {
                        try
                        {
                            string tempstr = headerRow.GetCell(k).ToString();
                            tempstr= tempstr.Length>0? tempstr: EmptyColName + k;
                            colname = colname.Length > 0 ? colname + "," + tempstr : tempstr;
                        }
                        catch (Exception e)
                        { }
                    }
                    _sheetSchema.Add(sheet.SheetName, colname);
                }
                sr.Close();
            }
            return _sheetSchema;

        }

        /// <param name="xlsxFile">xlsxfile file path</param>
        public Dictionary<string, string> GetExcelSchemaTemp(string xlsxFile)
        {
            if (!File.Exists(xlsxFile)) MessageBox.Show(PublicLanguage._FileDoesNotExist);
            // Same header rules as GetExcelSchema, but the result goes into a local dictionary, so
            // the shared _sheetSchema and _sheetSchemaFile stay untouched.
            Dictionary<string, string> sheet_schema = new Dictionary<string, string>();
            Stream sr = new MemoryStream(File.ReadAllBytes(xlsxFile));
            if (xlsxFile.ToLower().IndexOf(".xlsx") > 0)
            {
                using (FileStream fs = new FileStream(xlsxFile,
                                                 FileMode.Open, FileAccess.Read))
                {
                    XSSFWorkbook book = new XSSFWorkbook(fs);

                    for (int j = 0; j < book.NumberOfSheets; j++)
                    {
                        ISheet sheet = book.GetSheetAt(j);
                        IRow headerRow = sheet.GetRow(0); //取表格第一行
                        if (headerRow == null) continue;

                        int cellCount = headerRow.LastCellNum; //取第一行的列数
                        string colname = "";
                        for (int k = 0; k < cellCount; k++)
                        {
                            try
                            {
                                string tempstr = headerRow.GetCell(k).ToString();

                                tempstr = tempstr.Length > 0 ? tempstr : EmptyColName + k;
                                tempstr = colname.Split(',').ToArray().Contains(tempstr) == true ? EmptyColName + k : tempstr;
                            
                                    colname = colname.Length > 0 ? colname + "," + tempstr : tempstr;
                                


                            }
                            catch (Exception e)
                            { }
                        }
                        sheet_schema.Add(sheet.SheetName, colname);
                    }
                    fs.Close();
                }
            }
            else
            {
                HSSFWorkbook hssWorkbook = new HSSFWorkbook(sr);
                for (int j = 0; j < hssWorkbook.NumberOfSheets; j++)
                {
                    ISheet sheet = hssWorkbook.GetSheetAt(j);
                    IRow headerRow = sheet.GetRow(0); //取表格第一行
                    if (headerRow == null) continue;
                   
                    int cellCount = headerRow.LastCellNum; //取第一行的列数
                    string colname = "";
                    for (int k = 0; k < cellCount; k++)
                    {
                        try
                        {
                            string tempstr = headerRow.GetCell(k).ToString();
                            tempstr= tempstr.Length>0? tempstr:EmptyColName + k;
                            
                            colname = colname.Length > 0 ? colname + "," + tempstr: tempstr;
                        }
                        catch (Exception e)
                        { }
                    }
                    sheet_schema.Add(sheet.SheetName, colname);
                }
                sr.Close();
            }
            return sheet_schema;

        }


        public Dictionary<string, string> GetExcelSchemaNew(string xlsxFile)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException(PublicLanguage._FileDoesNotExist);
            // The shared schema is reset before EPPlus runs. If nothing is found, the NPOI
            // fallback below builds it again.
            _sheetSchema = new Dictionary<string, string>();
            _sheetSchemaFile = xlsxFile;
            try
            {
                using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsxFile)))
                {
                    ExcelWorksheet sheet = null;
                    try
                    {
                        for (int j = 0; j < package.Workbook.Worksheets.Count; j++)
                        {
                            // A failure inside this loop is logged by the inner catch, and the
                            // sheets already added are kept. That partial schema is returned
                            // without the NPOI fallback.
                            sheet = package.Workbook.Worksheets[j + 1];

                            // Sheets with no used range are left out of the schema and so never
                            // listed by GetTables.
                            if (sheet.Dimension == null) continue;

                            int _totalRows = sheet.Dimension.Rows;
                            int _totalCols = sheet.Dimension.Columns;
                            if (_totalCols > MaxExcelColumns) _totalCols = MaxExcelColumns;

                            string colname = "";
                            for (int j1 = 1; j1 <= _totalCols; j1++)
                            {
                                // Headers follow the same Text/IsNullOrWhiteSpace and trim rule
                                // used when reading data.
                                string headerText = sheet.Cells[1, j1].Text;
                                string tempstr = string.IsNullOrWhiteSpace(headerText) ? EmptyColName + (j1 - 1) : headerText.Trim();
                                 
                                colname = colname.Length>0? colname + "," + tempstr: tempstr;
                            }
                            // Duplicate headers stay in the list unchanged here, whereas
                            // LoadSheetColumns keeps only the first and GetExcelSchema's XSSF
                            // branch renames them.
                            _sheetSchema.Add(sheet.Name, colname);
                        }
                    }
                    catch (Exception e1) { LogHelper.eventErrorLogUpdata("异常捕获", e1.Message); }

                }
            }
            catch (Exception e) { LogHelper.eventErrorLogUpdata("异常捕获", e.Message); }
            // An empty schema, for example when EPPlus cannot open an .xls file or every sheet is
            // empty, triggers the NPOI reader. That reader can throw, and Connection reports the
            // error.
            if (_sheetSchema.Count == 0)
            {
                return GetExcelSchema(xlsxFile);
            }
            else
                return _sheetSchema;

        }

        public Dictionary<string, string> GetExcelSchemaNewI(string xlsxFile)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException(PublicLanguage._FileDoesNotExist);
            Dictionary<string, string> sheet_schema = new Dictionary<string, string>();
            try
            {
                using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsxFile)))
                {
                    ExcelWorksheet sheet = null;
                    try
                    {
                        for (int j = 0; j < package.Workbook.Worksheets.Count; j++)
                        {
                            sheet = package.Workbook.Worksheets[j + 1];

                            if (sheet.Dimension == null) continue;

                            int _totalRows = sheet.Dimension.Rows;
                            int _totalCols = sheet.Dimension.Columns;
                            if (_totalCols > MaxExcelColumns) _totalCols = MaxExcelColumns;

                            string colname = "";
                            for (int j1 = 1; j1 <= _totalCols; j1++)
                            {
                                // Uses the raw cell Value rather than the displayed Text, with no
                                // trimming. A number header therefore appears as its ToString
                                // form, and a whitespace header is kept rather than replaced.
                                string tempstr = sheet.Cells[1, j1].Value == null ? EmptyColName + (j1-1) : sheet.Cells[1, j1].Value.ToString();

                                colname = colname.Length>0? colname + "," + tempstr: tempstr;
                            }
                            sheet_schema.Add(sheet.Name, colname);
                        }
                    }
                    catch (Exception e1) { LogHelper.eventErrorLogUpdata("异常捕获", e1.Message); }

                }
            }
            catch (Exception e1) { LogHelper.eventErrorLogUpdata("异常捕获", e1.Message); }
            // Falls back to the NPOI variant that also leaves the shared schema alone.
            if (sheet_schema.Count == 0)
            {
                return GetExcelSchemaTemp(xlsxFile);

            }
            else
                return sheet_schema;
        }

        public DataTable GetDataTablesFrom(string xlsxFile, string colName)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException("文件不存在");
            Stream sr = new MemoryStream(File.ReadAllBytes(xlsxFile));
            IWorkbook workbook = null;
            // The same extension test as GetExcelSchema picks XSSF or HSSF.
            if (xlsxFile.ToLower().IndexOf(".xlsx") > 0)
                workbook = new XSSFWorkbook(sr);
            else
                workbook = new HSSFWorkbook(sr);
            DataTable dataTable = new DataTable();
            DataColumn coloumn = new DataColumn(colName);
            dataTable.Columns.Add(coloumn);
            ISheet sheet = null;
            // The sheet comes from the connection's TableName, or is the first sheet when that
            // name is empty. An unknown name gives a null sheet and a null result.
            if (ConnectionItem.TableName.Length == 0)
                sheet = workbook.GetSheetAt(0);
            else
            {
                sheet = workbook.GetSheet(ConnectionItem.TableName);
            }
            if (sheet == null) return null;
            IRow headerRow = sheet.GetRow(0); //取表格第一行
            int cellCount = headerRow.LastCellNum; //取第一行的列数
            // Generated names such as "col_2" give the index directly. Any other name is looked up
            // by exact header text below.
            int k1 = HasEmptyColName(colName);
            if (k1 == -1)
            {
                for (int k = 0; k < cellCount; k++) //遍历表格第一行，查找特定列的索引
                {
                    try
                    {
                        string tempstr = headerRow.GetCell(k).ToString();
                        if (tempstr == colName)
                        {
                            k1 = k;
                            break;
                        }
                    }
                    catch (Exception e) { }
                }
            }// k1是读取的数据列的索引
            // Data rows run from the row after FirstRowNum through LastRowNum. Both missing rows
            // and missing cells in the chosen column are skipped, so the result can have fewer
            // rows than the sheet.
            int rowCount = sheet.LastRowNum;

            for (int j = (sheet.FirstRowNum + 1); j < rowCount + 1; j++)
            {
                IRow row = sheet.GetRow(j);
                if (row == null) continue;
                DataRow dataRow = dataTable.NewRow();
                if (row.GetCell(k1) == null) continue;
                switch (row.GetCell(k1).CellType)
                {
                    case CellType.Numeric:                     
                        // Date-formatted numbers become "yyyy-MM-dd" text. Other numbers are
                        // stored in the default string column through the DataTable's conversion.
                        if (DateUtil.IsCellDateFormatted(row.GetCell(k1)))
                        {
                            dataRow[0] = row.GetCell(k1).DateCellValue.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            dataRow[0] = row.GetCell(k1).NumericCellValue;
                        }
                        break;
                    case CellType.Blank:
                        dataRow[0] = string.Empty;

                        break;
                    case CellType.Formula:
                        try
                        {
                            // A new evaluator is made for each formula cell. Numeric results keep
                            // the number, and other results use StringValue, with any failure
                            // giving an empty string.
                            if (Path.GetExtension(xlsxFile).ToLower().Trim() == ".xlsx")
                            {
                                XSSFFormulaEvaluator eva = new XSSFFormulaEvaluator(workbook);
                                if (eva.Evaluate(row.GetCell(k1)).CellType == CellType.Numeric)
                                {
                                    dataRow[0] = eva.Evaluate(row.GetCell(k1)).NumberValue;
                                }
                                else
                                {
                                    dataRow[0] = eva.Evaluate(row.GetCell(k1)).StringValue;
                                }
                            }
                            else
                            {
                                HSSFFormulaEvaluator eva = new HSSFFormulaEvaluator(workbook);
                                if (eva.Evaluate(row.GetCell(k1)).CellType == CellType.Numeric)
                                {
                                    dataRow[0] = eva.Evaluate(row.GetCell(k1)).NumberValue;
                                }
                                else
                                {
                                    dataRow[0] = eva.Evaluate(row.GetCell(k1)).StringValue;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            dataRow[0] = "";
                        }
                        break;
                    default:
                        try
                        {
                            dataRow[0] = row.GetCell(k1).StringCellValue;
                        }
                        catch (Exception ex) { dataRow[0] = ""; }
                        break;
                }
                dataTable.Rows.Add(dataRow);
            }
            sr.Close();
            return dataTable;
        }

        /// <summary>
        /// 获取指定列
        /// </summary>
        /// <param name="xlsxFile">xlsxfile file path</param>
        /// <param name="colName">列名</param>
        /// <returns></returns>
        public DataTable GetDataTablesFromNew(string xlsxFile, string colName)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException(PublicLanguage._FileDoesNotExist);
            DataTable dataTable = new DataTable();
            try
            {
                // Uses the connection's TableName as the sheet. A null item or null name means the
                // first sheet.
                string sheetKey = ConnectionItem == null ? string.Empty : (ConnectionItem.TableName ?? string.Empty);
                List<string> vals = GetColumnValuesCached(xlsxFile, sheetKey, colName);
                DataColumn coloumn = new DataColumn(colName);
                dataTable.Columns.Add(coloumn);
                for (int i = 0; i < vals.Count; i++)
                {
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[0] = vals[i] ?? string.Empty;
                    dataTable.Rows.Add(dataRow);
                }
            }
            catch (Exception e1)

            {
                LogHelper.eventErrorLogUpdata("异常捕获", e1.Message);
                // Any failure, including an unknown column from the cached path, retries with the
                // NPOI reader, which picks the column by header text or "col_N" index.
                return GetDataTablesFrom(xlsxFile, colName);

            }

            return dataTable;
            

        }

        public DataTable GetSheetDataFrom(string xlsxFile, string sheetname)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException("文件不存在");
            Stream sr = new MemoryStream(File.ReadAllBytes(xlsxFile));
            IWorkbook workbook = null;
            if (xlsxFile.ToLower().IndexOf(".xlsx") > 0)
                workbook = new XSSFWorkbook(sr);
            else
                workbook = new HSSFWorkbook(sr);
            DataTable dataTable = new DataTable();
            ISheet sheet = null;
            // The sheet is chosen by name, or is the first sheet when the name is empty. A name
            // NPOI does not find gives null.
            if (sheetname.Length == 0)
                sheet = workbook.GetSheetAt(0);
            else
            {
                sheet = workbook.GetSheet(sheetname);
            }
            if (sheet == null) return null;
            IRow headerRow = sheet.GetRow(0); //取表格第一行
            int cellCount = headerRow.LastCellNum; //取第一行的列数

            for (int k = 0; k < cellCount; k++) //遍历表格第一行，建立列
            {
                try
                {
                    // A missing header cell, or a name already used, makes this throw. The catch
                    // skips that column, so later DataColumns no longer line up with their cell
                    // indexes.
                    DataColumn coloumn = new DataColumn(headerRow.GetCell(k).ToString());
                    dataTable.Columns.Add(coloumn);
                }
                catch (Exception e) { }
            }

            int rowCount = sheet.LastRowNum;

            for (int j = (sheet.FirstRowNum + 1); j < rowCount + 1; j++)
            {
                IRow row = sheet.GetRow(j);
                if (row == null) continue;
                DataRow dataRow = dataTable.NewRow();
                int _firstCell = row.FirstCellNum;
                for (int k = _firstCell; k < cellCount; k++)
                {
                    if (k < 0) continue;
                    try
                    {
                        if (row.GetCell(k) == null) continue;
                        // Values are written by cell index using the cell's ToString text. An
                        // index past the created columns throws, and the inner catch leaves the
                        // cell empty.
                        dataRow[k] = row.GetCell(k).ToString();
                    }
                    catch (Exception ex)
                    { }
                }


                dataTable.Rows.Add(dataRow);
            }
            sr.Close();
            return dataTable;
        }

        public DataTable GetSheetDataFrom1(string xlsxFile, string sheetname)
        {
            if (!File.Exists(xlsxFile)) throw new FileNotFoundException("文件不存在");
            Stream sr = new MemoryStream(File.ReadAllBytes(xlsxFile));
            IWorkbook workbook = null;
            if (xlsxFile.ToLower().IndexOf(".xlsx") > 0)
                workbook = new XSSFWorkbook(sr);
            else
                workbook = new HSSFWorkbook(sr);
            // DataFormatter returns each numeric cell's displayed text, so values match what Excel
            // shows.
            DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();

            // One evaluator is built per workbook type and reused for every formula cell.
            IFormulaEvaluator evaluator; 
            XSSFWorkbook xssWorkbook = workbook as XSSFWorkbook;
            if (xssWorkbook != null) { evaluator= new XSSFFormulaEvaluator(xssWorkbook); } 
            else { HSSFWorkbook hssWorkbook = workbook as HSSFWorkbook; evaluator = new HSSFFormulaEvaluator(hssWorkbook); }

            DataTable dataTable = new DataTable();
            ISheet sheet = null;
            if (sheetname.Length == 0)
                sheet = workbook.GetSheetAt(0);
            else
            {
                sheet = workbook.GetSheet(sheetname);
            }
            if (sheet == null) return null;
            IRow headerRow = sheet.GetRow(0); //取表格第一行
            int cellCount = headerRow.LastCellNum; //取第一行的列数

            for (int k = 0; k < cellCount; k++) //遍历表格第一行，建立列
            {
                try
                {
                    string colname = headerRow.GetCell(k).ToString();
                    // Every header position gets a column. An empty header becomes "col_k", and a
                    // missing cell or a duplicate name makes Add throw, so the catch adds "col_k"
                    // instead.
                    if (colname == "")
                        dataTable.Columns.Add(new DataColumn(EmptyColName + k));
                    else
                        dataTable.Columns.Add(new DataColumn(colname));
                }
                catch (Exception e) { dataTable.Columns.Add(new DataColumn(EmptyColName + k)); }
            }

            int rowCount = sheet.LastRowNum;

            for (int j = (sheet.FirstRowNum + 1); j < rowCount + 1; j++)
            {
                IRow row = sheet.GetRow(j);
                if (row == null) continue;
                try
                {
                    // The array has one slot per header column. Slots for missing cells stay null,
                    // which the DataTable stores as DBNull.
                    object[] objCell = new object[cellCount];
                    int _firstCell = row.FirstCellNum;
                    for (int k = _firstCell; k < cellCount; k++)
                    {
                        // NPOI reports FirstCellNum as -1 for a row without cells, and this guard
                        // skips that negative index.
                        if (k < 0) continue;
                        if (row.GetCell(k) != null)
                        {
                            var cell = row.GetCell(k);
                            switch (cell.CellType)
                            {
                                case CellType.Numeric:
                                    // Numbers and dates are stored as formatted display text, not
                                    // as raw doubles.
                                    objCell[k] = formatter.FormatCellValue(cell);
                                    break;
                                case CellType.Boolean:
                                    objCell[k] = cell.BooleanCellValue;
                                    break;
                                case CellType.Blank:
                                    objCell[k] = string.Empty;
                                    break;
                                case CellType.Formula:
                                    try
                                    {
                                        // Formulas are evaluated and formatted as displayed. An
                                        // evaluation error gives an empty string.
                                        objCell[k] = formatter.FormatCellValue(cell, evaluator);
                                    } catch (Exception ee) { 
                                        objCell[k] = "";
                                    }
                                    break;
                                default:
                                    try
                                    {
                                        objCell[k] = cell.StringCellValue;
                                    }
                                    catch (Exception t) { objCell[k] = ""; }
                                    break;
                            }
                        }
                    }
                    // If adding the row fails, the outer catch drops the whole row.
                    dataTable.Rows.Add(objCell);
                }
                catch (Exception ex) { }
            }
            sr.Close();
            return dataTable;
        }

        /// <param name="xlsxFile">xlsxfile file path</param>
        /// <param name="sheetname">sheetname</param>
        public DataTable GetSheetDataFromNew(string xlsxFile, string sheetname, int maxDataRows = 0)
        {
            if (!File.Exists(xlsxFile)) MessageBox.Show((xlsxFile + PublicLanguage._FileDoesNotExist));
            // With maxDataRows 0 every data row up to MaxExcelDataRows is read, and a positive
            // value limits the read to a preview. Any EPPlus failure, such as an .xls file or
            // duplicate header names, falls back to GetSheetDataFrom1.
            DataTable dataTable = new DataTable();
            try
            {
                using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsxFile)))
                {
                    ExcelWorksheet sheet = ResolveWorksheet(package, sheetname);

                    if(sheet==null)
                    {
                        // ResolveWorksheet returns null only for a workbook with no worksheets.
                        // NPOI gets a second try in that case.
                        return GetSheetDataFrom1(xlsxFile, sheetname);
                    }
                     if (sheet.Dimension == null) return dataTable;

                    int _totalRows = sheet.Dimension.Rows;
                    int _totalCols = sheet.Dimension.Columns;
                    if (_totalCols > MaxExcelColumns) _totalCols = MaxExcelColumns;
                    // Example: 1201 used rows with maxDataRows 500 gives 1200 data rows and 500
                    // materialized rows, read from sheet rows 2 to 501.
                    int _dataRowCount = Math.Max(0, _totalRows - 1);
                    if (_dataRowCount > MaxExcelDataRows) _dataRowCount = MaxExcelDataRows;
                    int _rowsToMaterialize = _dataRowCount;
                    if (maxDataRows > 0 && _rowsToMaterialize > maxDataRows) _rowsToMaterialize = maxDataRows;
                    int _lastSheetRowToRead = _rowsToMaterialize + 1;

                    for (int j = 1; j <= _totalCols; j++)
                    {
                        DataColumn dc = new DataColumn();
                        dc.DataType = typeof(string);
                        ExcelRange headerCell = sheet.Cells[1, j];
                        string headerText = headerCell.Text;
                        // Header names follow the blank-to-"col_" and trim rule used by the schema
                        // and cache. A repeated name makes Add throw, which sends the whole read
                        // to the NPOI fallback.
                        dc.ColumnName = string.IsNullOrWhiteSpace(headerText) ? EmptyColName + (j - 1) : headerText.Trim();
                        dataTable.Columns.Add(dc);
                    }

                    for (int j = 2; j <= _lastSheetRowToRead; j++)
                    {
                        DataRow dataRow = dataTable.NewRow();
                        for (int k = 1; k <= _totalCols; k++)
                        {
                            ExcelRange cell = sheet.Cells[j, k];
                            string cellText = cell.Text;
                            // Stores the displayed text of each cell, so every column is a string.
                            dataRow[k - 1] = cellText ?? "";
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                    // TotalDataRows holds the capped count of data rows in the sheet. Callers can
                    // compare it with Rows.Count to see how much a preview left out.
                    dataTable.ExtendedProperties["TotalDataRows"] = _dataRowCount;
                    // IsPreview is true only when a positive row limit actually cut rows off. In
                    // the 1201-row example it is true.
                    dataTable.ExtendedProperties["IsPreview"] = maxDataRows > 0 && _dataRowCount > _rowsToMaterialize;
                }
            }
            catch (Exception e1)
            {

                // The NPOI reader handles .xls workbooks and renames duplicate headers, so it can
                // succeed where EPPlus threw.
                return GetSheetDataFrom1(xlsxFile, sheetname);
            }
            return dataTable;
        }
       
    }
}
