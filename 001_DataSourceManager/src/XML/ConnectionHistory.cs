/*
 * Keeps the list of saved data source connections, loaded from an XML file in the application
 * folder and shared through GetInstance. ConnList reads the file on first use and then keeps the
 * list in memory. AddItem, Clear and the Update methods change that list and mark it dirty.
 * SaveConnHistory writes it back only when dirty. GetConnection creates a new connection object
 * that matches an item's Type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataSourceManager.XML
{
    public class ConnectionHistory
    {
        /// <summary>
        /// 数据库类型
        /// </summary>
        public const string SqlServer = "SqlServer";
        public const string Orcale = "Orcale";
        public const string DBFFile = "DBFFile";
        public const string Access = "Access";
        public const string ExcelFile = "ExcelFile";
        public const string TextFile = "TextFile";
        public const string MySql = "MySql";

        #region Singleton
        private static ConnectionHistory instance;
        /// <summary>
        /// Creates the shared instance on the first call and returns it on later calls.
        /// </summary>
        public static ConnectionHistory GetInstance()
        {
            if (instance == null)
            {
                instance = new ConnectionHistory();
            }
            return instance;
        }

        #endregion

        List<DataSourceConnItem> _connlist;
        /// <summary>
        /// Path of the history file in the application's base folder, used for both loading and
        /// saving.
        /// </summary>
        string file = AppDomain.CurrentDomain.BaseDirectory + "DataConnCofig.xml";

        public ConnectionHistory()
        {
            Dirty = false;
        }

        /// <summary>
        /// 数据连接源列表
        /// </summary>
        public List<DataSourceConnItem> ConnList
        {
            get
            {
                // Loaded from the file only on first access; after that the same list is returned,
                // so changes build up until SaveConnHistory writes them.
                if (_connlist == null)
                    _connlist = GetConnHistoryList();
                return _connlist;
            }
        }

        /// <summary>
        /// Set by every method that changes the list and cleared by SaveConnHistory.
        /// </summary>
        private bool Dirty { get; set; }

        /// <summary>
        /// 获取最后一次选择的条目
        /// </summary>
        /// <returns>最后一次选择的条目，如果无返回null</returns>
        public DataSourceConnItem GetLastConn()
        {
            // Returns the first item marked selected, else the first item, else null when the list
            // is empty.
            if (ConnList != null && ConnList.Count > 0)
            {
                foreach (var item in ConnList)
                {
                    if (item.IsSelected)
                        return item;
                }
                return ConnList[0];
            }
            else
                return null;
        }

        /// <summary>
        /// 更新表名
        /// </summary>
        /// <param name="_tablename">表名/文件名</param>
        /// <returns></returns>
        public bool UpdateTableName(string _tablename)
        {
            // With no connection yet there is no table name to change.
            if (ConnList == null || ConnList.Count == 0) return false;

            // An empty name leaves the first item's table name as it was, yet still marks the list
            // dirty and returns true.
            if (_tablename.Length > 0)
                ConnList[0].TableName = _tablename;

            Dirty = true;
            return true;
        }

        public bool UpdateCondition(string _condition, string _orderby)
        {
            if (ConnList == null || ConnList.Count == 0) return false;

            // Only the first item, the most recent one, is changed.
            ConnList[0].Condition = _condition;
            ConnList[0].OrderBy = _orderby;

            Dirty = true;
            return true;
        }

        /// <summary>
        /// 添加数据源备选条目
        /// </summary>
        /// <param name="_item">备选数据源对象</param>
        /// <returns>是否成功</returns>
        public bool AddItem(DataSourceConnItem _item)
        {
            if (_item == null) return false;

            int repeat_index = -1;
            // At most one duplicate is removed, since the loop stops at the first match.
            for (int i = 0; i < ConnList.Count; i++)
            {
                DataSourceConnItem item = ConnList[i];

                // A match on Server (a database) or, where Server is empty, on Excel (a file)
                // under the same Type counts as a duplicate.
                if (item.Type.Equals(_item.Type) && (item.Server.Length > 0 ? item.Server.Equals(_item.Server) : item.Excel.Equals(_item.Excel)))
                {
                    repeat_index = i;
                    break;
                }
            }

            if (repeat_index >= 0)
            {
                ConnList.RemoveAt(repeat_index);
            }

            // Newest item goes first, so the list runs from most to least recent.
            ConnList.Insert(0, _item);

            // Caps the history at 20; e.g. adding a new item to 20 entries makes 21 and drops the
            // oldest at the end.
            if (ConnList.Count > 20)
            {
                ConnList.RemoveAt(ConnList.Count() - 1);
            }

            Dirty = true;
            return true;
        }

        /// <summary>
        /// 保存连接历史
        /// </summary>
        public void SaveConnHistory()
        {
            if (Dirty)
                XmlHelper<DataSourceConnItem>.EntityToXml(ConnList, file);

            // Cleared even when nothing was written, since the list then already matches the file.
            Dirty = false;
        }

        /// <summary>
        /// 删除连接
        /// </summary>
        public void Clear()
        {
            ConnList.Clear();
            Dirty = true;
        }

        /// <summary>
        /// 根据服务器名称获取连接
        /// </summary>
        /// <param name="_servename">服务器名称</param>
        /// <returns></returns>
        public DataSourceConnItem GetSqlConnByServer(string _servename)
        {
            //查找符合名称的对象
            DataSourceConnItem myitem = null;
            foreach (var item in ConnList)
            {
                // Returns the first item with this exact server name, of any type, or null when
                // none matches.
                if (item.Server.Equals(_servename))
                {
                    myitem = item;
                    break;
                }
            }
            return myitem;
        }

        /// <summary>
        /// 根据Excel文件名称获取连接
        /// </summary>
        /// <param name="_servename">Excel文件名称</param>
        /// <returns></returns>
        public DataSourceConnItem GetExcelConnByExcFileName(string _servename)
        {
            //查找符合名称的对象
            DataSourceConnItem myitem = null;
            foreach (var item in ConnList)
            {
                // Compares the full Excel value exactly, so paths that differ only in case or form
                // do not match.
                if (item.Excel.Equals(_servename))
                {
                    myitem = item;
                    break;
                }
            }
            return myitem;
        }

        /// <summary>
        /// 获取本地连接对象列表
        /// </summary>
        /// <returns>连接对象列表</returns>
        public List<DataSourceConnItem> GetConnHistoryList()
        {
            // A missing or unreadable file yields null here, which becomes an empty list; the
            // result does not replace the cached ConnList.
            List<DataSourceConnItem> _list = (List<DataSourceConnItem>)XmlHelper<DataSourceConnItem>.XmlFileToEntityList(file);

            if (_list == null)
                _list = new List<DataSourceConnItem>();

            return _list;
        }

        /// <summary>
        /// 获取连接
        /// </summary>
        /// <param name="item">连接源</param>
        /// <returns></returns>
        public Models.BaseDataConnection GetConnection(DataSourceConnItem item)
        {
            return GetConnection(item.Type);
        }

        /// <summary>
        /// 获取连接
        /// </summary>
        /// <param name="type">连接源类型</param>
        /// <returns></returns>
        public Models.BaseDataConnection GetConnection(string type)
        {
            Models.BaseDataConnection conn = null;
            // Returns a new object on each call; DBFFile, Orcale, TextFile and any unknown or
            // empty type all get GenDataConnection.
            switch (type)
            {
                case SqlServer:
                    conn = new Models.SqlDataConnection();
                    break;
                case ExcelFile:
                    conn = new Models.NPoiExcelDataConnection();
                    break;
                case Access:
                    conn = new Models.AccessDataConnection();
                    break;
                case MySql:
                    conn = new Models.MySqlDataConnection();
                    break;
                default://text file
                    conn = new Models.GenDataConnection();
                    break;
            }
            return conn;
        }

    }
}
