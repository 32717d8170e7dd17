/*
 * Derives from BaseDataConnection and overrides its connection and query members with fixed
 * results: both Connection overloads return false, every data, table and column query returns
 * null, and IsConnected returns true.
 */
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using DataSourceManager.XML;


namespace DataSourceManager.Models
{
    class GenDataConnection : BaseDataConnection
    {
        #region 实现接口代码

        /// <summary>
        /// Neither overload uses its argument, so any item or string gives false.
        /// </summary>
        public override bool Connection(DataSourceConnItem item)
        {
            return false;
        }
        public override bool Connection(string connStr)
        {
            return false;
        }

        //方法
        public override DataTable GetData(string strSql)
        {
            return null;
        }

        public override DataTable GetDataSQL(string strSql)
        {
            return null;
        }

        public override DataTable GetData()
        {
            return null;
        }

        public override DataTable GetTables()
        {
            return null;
        }

        /// <summary>
        /// Callers that iterate the result must handle null, since no empty list is built.
        /// </summary>
        public override List<TableColumn> GetColumns(string tablename)
        {
            return null;
        }

        /// <summary>
        /// Returns true even though no Connection overload succeeds, so a caller that checks it
        /// before GetData goes ahead and gets null.
        /// </summary>
        public override bool IsConnected()
        {
            return true;
        }

        public override DataTable GetDat(string sheet)
        {
            return null;
        }
        #endregion 
    }
}
