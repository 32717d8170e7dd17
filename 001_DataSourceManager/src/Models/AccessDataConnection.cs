using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DataSourceManager.XML;
using Tools;

namespace DataSourceManager.Models
{
    /// <summary>
    /// Access数据库(.mdb/.accdb)连接，文件路径在DatabaseName中
    /// </summary>
    [Serializable]
    public class AccessDataConnection : BaseDataConnection
    {
        //连接对象
        [NonSerialized]
        private OleDbConnection oledbcon;

        #region override
        /// <summary>
        /// The item is kept so that the parameterless GetData, GetColumns and GetQuerySql can read
        /// its TableName.
        /// </summary>
        public override bool Connection(DataSourceConnItem item)
        {
            this.ConnectionItem = item;
            return Connection(GetConnectionStr(item));
        }
        public override bool Connection(string connStr)
        {
            // An open connection is closed before the field is replaced, so reconnecting to
            // another file leaves the previous one closed.
            if (IsConnected())
                oledbcon.Close();
            oledbcon = new OleDbConnection(connStr);
            try
            {
                oledbcon.Open();
            }
            catch (Exception e)
            {
                // On failure the error is logged and shown, and false is returned. The unopened
                // object stays in oledbcon, so IsConnected reports false.
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show("连接失败 , " + e.Message, "提示");
                return false;
            }
            return true;
        }
        public override string GetConnectionStr(DataSourceConnItem item)
        {
            // With DatabaseName "a.mdb" and no password this gives
            // "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.mdb;".
            string strSql = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + item.DatabaseName + ";";
            // The password clause is added only for a non-empty password. Password must not be
            // null, since Length is read.
            if (item.Password.Length > 0)
                strSql += "Jet OLEDB:Database Password=" + item.Password + ";";
            return strSql;
        }
        public override bool IsConnected()
        {
            return oledbcon != null && oledbcon.State == ConnectionState.Open;
        }
        public override DataTable GetData(string strSql)
        {
            return GetDataSQL(strSql);
        }
        public override DataTable GetData()
        {
            // The brackets let Access table names that contain spaces be queried.
            return GetDataSQL("select * from [" + ConnectionItem.TableName + "]");
        }
        public override DataTable GetDataSQL(string sql)
        {
            DataTable dt = new DataTable();
            // When not connected this returns an empty table with no columns, never null.
            if (!IsConnected())
                return dt;
            OleDbDataAdapter oda = new OleDbDataAdapter(sql, oledbcon);
            try
            {
                oda.Fill(dt);
            }
            catch (Exception e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                // After a failed Fill the table is still returned rather than null.
                MessageBox.Show("查询失败 , " + e.Message, "提示");
            }
            return dt;
        }
        public override DataTable GetTables()
        {
            DataTable dt = new DataTable();
            // The "name" column is added before the connection check, so callers always get that
            // one column, even with no rows.
            dt.Columns.Add("name");
            if (!IsConnected())
                return dt;
            // The restrictions are catalog, schema, table name and type. "TABLE" leaves out views
            // and system tables.
            DataTable schema = oledbcon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            foreach (DataRow row in schema.Rows)
                dt.Rows.Add(row["TABLE_NAME"]);
            return dt;
        }
        public override List<TableColumn> GetColumns(string tablename)
        {
            List<TableColumn> columns = new List<TableColumn>();
            if (!IsConnected() || tablename.Length == 0)
                return columns;
            // The third restriction is the table name, so only that table's columns are listed.
            DataTable schema = oledbcon.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tablename, null });
            foreach (DataRow row in schema.Rows)
            {
                TableColumn column = new TableColumn();
                column.Name = row["COLUMN_NAME"].ToString();
                // Type holds the OleDbType enum name, such as "WChar", not the Access type name.
                column.Type = ((OleDbType)Convert.ToInt32(row["DATA_TYPE"])).ToString();
                columns.Add(column);
            }
            return columns;
        }
        public override DataTable GetDat(string sheet)
        {
            return null;
        }
        #endregion
    }
}
