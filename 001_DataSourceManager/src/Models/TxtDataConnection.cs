/*
 * Gives text sources the BaseDataConnection shape with no reading behind it: both Connection
 * overloads return false, IsConnected returns true, and every data, table and column method
 * returns null, so callers must handle null results.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataSourceManager.XML;

namespace DataSourceManager.Models
{
    internal class TxtDataConnection:BaseDataConnection
    {
        #region 
        public override bool Connection(DataSourceConnItem item)
        {
            return false;
        }

        public override bool Connection(string connStr)
        {
            return false;
        }

        public override DataTable GetData(string strSql)
        {
            return null;
        }
        public override DataTable GetData()
        {
            return null;
        }

        public override DataTable GetDataSQL(string sql)
        {
            return null;
        }

        public override DataTable GetTables()
        {
            return null;
        }
        public override List<TableColumn> GetColumns(string tablename)
        {
            return null;
        }
        /// <summary>
        /// Returns true regardless of any Connection call, so an IsConnected check does not guard
        /// against the null returns.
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
