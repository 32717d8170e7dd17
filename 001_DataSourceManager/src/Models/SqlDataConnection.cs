/*
 * Implements BaseDataConnection for SQL Server through System.Data.SqlClient. Connection(item)
 * records the item in ConnectionItem and opens one SqlConnection kept in sqlcon. Every query,
 * including the database, table and column listings, runs on that shared connection, mostly
 * through GetDataSQL. Each query first checks IsConnected and returns an empty table when the
 * connection is not open. Open failures and most query errors are logged and shown in a message
 * box instead of thrown, so an empty table can mean no rows or a failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DataSourceManager.XML;
using MySql.Data.MySqlClient;
using Tools;

namespace DataSourceManager.Models
{
    /// <summary>
    /// sqlcon is excluded from serialization, so after deserialization it is null until a
    /// Connection call.
    /// </summary>
    [Serializable]
    public class SqlDataConnection : BaseDataConnection
    {
        private string sqlstr;
        private string conn_name;
        //连接对象
        [NonSerialized]
        private SqlConnection sqlcon;
        
        public string Sqlstr { get{return sqlstr;} set{sqlstr=value;} }  
        public string Conn_name { get{return conn_name;} set{conn_name=value;} }
        /// <summary>
        /// 获取远程服务器数据源链接
        /// </summary>
        /// <returns></returns>
        public SqlConnection getcon(string server, string dbs, string id, string pwd)
        {
              // Builds a SQL-login string from the four arguments. On failure it logs and shows
              // the error but still returns the unopened connection, which also stays in sqlcon.
              string  stcon = "Data Source=" + server + ";Database=" + dbs + ";User id ="
                    + id + ";PWD=" + pwd;
              sqlcon = new SqlConnection(stcon);
              try { 
                   sqlcon.Open(); 
              }
              catch(Exception e){
                  LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                  MessageBox.Show("连接失败 , "+e.Message, "提示");                    
              }
              return sqlcon;
        }
         
        /// <summary>
        /// 获取本地服务器数据源对象
        /// </summary>
        /// <returns></returns>
        public SqlConnection wingetcon(string ser, string ds)
        { 
            //本地服务器数据源连接串
            string  stcon = "server=" + ser + ";database=" + ds + ";Trusted_Connection=SSPI";
           
                // Trusted_Connection=SSPI authenticates with the Windows account of the running
                // process. The new connection replaces sqlcon whether or not Open succeeds.
                sqlcon = new SqlConnection(stcon);
                try
                {
                    sqlcon.Open();
                }
                catch (Exception e)
                {
                    LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                    MessageBox.Show("连接失败 , " + e.Message, "提示");
                }
                return sqlcon;
        }
        #region override
        
        /// <summary>
        /// Closes any open sqlcon, then opens either a Windows-authentication or a SQL-login string
        /// built from item, both with a 6-second connect timeout. It returns false after logging
        /// and showing the error. The item's Port is not part of either string.
        /// </summary>
        public override bool Connection(DataSourceConnItem item)
        {
            this.ConnectionItem = item;
            string strSql="";
            if (IsConnected())
                sqlcon.Close();
             // Example: IsWinLogin true, Server srv and DatabaseName sales give
             // server=srv;database=sales;Trusted_Connection=SSPI;Connect Timeout=6
             if ( item.IsWinLogin)
            {
                strSql = string.Format("server={0};database={1};Trusted_Connection=SSPI;Connect Timeout=6",
                    item.Server, item.DatabaseName);
            }
            else
            {
                strSql = string.Format("Data Source={0};Database={1};User id ={2};PWD={3};Connect Timeout=6",
                    item.Server, item.DatabaseName, item.UserName, item.Password);
            }
           sqlcon = new SqlConnection(strSql);
            //打开数据表
            try
            {
                sqlcon.Open();
            }
            catch (Exception e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show("连接失败 , " + e.Message, "提示");
                return false ;
            }
            return true;
        }
        /// <summary>
        /// Opens a given connection string without closing the previous sqlcon or setting
        /// ConnectionItem.
        /// </summary>
        public override bool Connection(String connStr)
        {
            sqlcon = new SqlConnection(connStr);
            try
            {
                sqlcon.Open();
            }
            catch (Exception e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show("连接失败 , " + e.Message, "提示");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the string Connection(item) would open without opening it. It still closes an
        /// open sqlcon, so later queries return empty tables until the next Connection call.
        /// </summary>
        public override string GetConnectionStr(DataSourceConnItem item)
        {
            string strSql = "";
            if (IsConnected())
                sqlcon.Close();
            if (item.IsWinLogin)
            {
                strSql = string.Format("server={0};database={1};Trusted_Connection=SSPI;Connect Timeout=6",
                    item.Server, item.DatabaseName);
              
            }
            else
            {
                strSql = string.Format("Data Source={0};Database={1};User id ={2};PWD={3};Connect Timeout=6",
                    item.Server, item.DatabaseName, item.UserName, item.Password);
            }
           
            return strSql;
        }
        /// <summary>
        /// Reads State directly. When sqlcon is null, the NullReferenceException is caught and
        /// logged, and false is returned.
        /// </summary>
        public override bool IsConnected()
        {
            try
            {
                if (sqlcon.State == ConnectionState.Open)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                return false;
            }
        }
        /// <summary>
        /// Builds select [contain] from [table] followed by Condition and OrderBy; contain is
        /// quoted as one identifier, so it names a single column. Condition and OrderBy are
        /// appended as raw text. When Condition is longer than 2 characters a where keyword goes
        /// before it: Condition id&gt;10 with OrderBy order by id gives select [name] from [t]
        /// where id&gt;10 order by id.
        /// </summary>
        public override DataTable GetData(string contain)
        {
            DataTable dt = new DataTable();
            string sql = " select "+QuoteIdentifier(contain)+" from "+QuoteIdentifier(ConnectionItem.TableName)+" " + ConnectionItem.Condition + " " + ConnectionItem.OrderBy;
	        if (ConnectionItem.Condition.Length>2)
	        {
                sql = " select " + QuoteIdentifier(contain) + " from " + QuoteIdentifier(ConnectionItem.TableName) + " where " + ConnectionItem.Condition + " " + ConnectionItem.OrderBy;
	        }

	        // The SQL is built before this check, but nothing runs unless sqlcon is open.
	        if (!IsConnected())
                return dt;
	        SqlDataAdapter sda = new SqlDataAdapter( sql, sqlcon);
	        try
	        {
	            sda.Fill(dt);
	        }
	        catch (Exception e)
	        {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show("查询失败 ", "提示");
	        }
	        return dt;
        }
        /// <summary>
        /// Takes its statement from GetQuerySql. Only InvalidOperationException is caught here, so
        /// a SqlException raised by the query reaches the caller.
        /// </summary>
        public override DataTable GetData()
        {
            DataTable dt = new DataTable();
            string sql = GetQuerySql();
            if (!IsConnected())
                return dt;
            SqlDataAdapter sda = new SqlDataAdapter(sql, sqlcon);
            try
            {
                sda.Fill(dt);
            }
            catch (InvalidOperationException e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show("查询失败 , " + e.Message, "提示");
            }
            return dt;
        }
        /// <summary>
        /// Runs any SQL text on the open sqlcon. It returns an empty table when not connected, or
        /// after logging and showing the error when Fill fails. GetDataBases, GetTables and
        /// GetColumns all run their queries through here.
        /// </summary>
        public override DataTable GetDataSQL(string sql)
        {
            DataTable dt = new DataTable();
           
            if (!IsConnected())
                return dt;
            SqlDataAdapter sda = new SqlDataAdapter(sql, sqlcon);
            try
            {
                sda.Fill(dt);
            }
            catch (Exception e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                MessageBox.Show("查询失败 , " + e.Message, "提示");
            }
            
            return dt;
        }
        public override DataTable GetDataBases()
        {
            // Keeps only databases whose id is above 6, sorted by name.
            string sql = "select [name] from master.dbo.sysdatabases where DBId>6 Order By [Name]";
            return GetDataSQL(sql);
        }
        /// <summary>
        /// Lists the connected database's tables from sys.tables. When ConnectionItem has no table
        /// name yet, it takes the first row's name, giving later GetData calls a table to read.
        /// </summary>
        public override DataTable GetTables()
        {
            string sql = "select [name] from sys.tables";
            DataTable dt = GetDataSQL(sql);
           
            if (dt!=null && dt.Rows.Count>0)
            {
                if (ConnectionItem.TableName == null ||
                    ConnectionItem.TableName.Length==0)
                    ConnectionItem.TableName = dt.Rows[0][0].ToString();
            }
            return dt;
        }
        /// <summary>
        /// Returns each column's name and type from syscolumns joined with systypes on xusertype,
        /// matched through object_id. Single quotes are doubled so the name stays inside the
        /// literal: O'Hara becomes 'O''Hara'. An empty name or an empty result gives an empty list,
        /// and a null tablename throws at the Length check.
        /// </summary>
        public override List<TableColumn> GetColumns(string tablename)
        {
            if (tablename.Length == 0)
                return new List<TableColumn>();

            string getRowCountScript = "SELECT syscolumns.name colname,systypes.name coltype,syscolumns.isnullable,syscolumns.length " +
            " from syscolumns, systypes " +
            " WHERE syscolumns.xusertype = systypes.xusertype " +
            " AND syscolumns.id = object_id('" + tablename.Replace("'", "''") + "')";

            DataTable columnsZidianbiao = GetDataSQL(getRowCountScript);

            List<TableColumn> columnsZidian = new List<TableColumn>();
            for (int z = 0; z < columnsZidianbiao.Rows.Count; z++)
            {
                DataRow dr_zidian = columnsZidianbiao.Rows[z];
                TableColumn zidianzidingyi = new TableColumn();
                zidianzidingyi.Name = dr_zidian["colname"].ToString();      
                zidianzidingyi.Type= dr_zidian["coltype"].ToString();      


                columnsZidian .Add(zidianzidingyi);
            }
           
            return columnsZidian;
        }
        /// <summary>
        /// Sheet reads do not apply to SQL Server; this returns null.
        /// </summary>
        public override DataTable GetDat(string sheet)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Brackets a name and doubles any closing bracket, so a]b becomes [a]]b]; null gives [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

    }
}
