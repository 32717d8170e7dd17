/*
 * Implements the BaseDataConnection contract for MySQL through MySql.Data. Connection(item) stores
 * the item in ConnectionItem and keeps one open MySqlConnection in mysqlcon. IsConnected inspects
 * that connection and GetDataSQL queries on it. GetData, GetDataBases, GetTables and GetColumns
 * instead rebuild a connection string from ConnectionItem and open a short-lived connection on
 * each call, so ConnectionItem must be set before they run. Failures to open are logged and shown
 * in a message box rather than thrown, while exceptions from the query methods reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Text;
using System.Windows.Forms;
using DataSourceManager.XML;
using MySql.Data.MySqlClient;
using Tools;

namespace DataSourceManager.Models
{
/// <summary>
/// The live connection is marked NonSerialized, so a deserialized instance has mysqlcon null and
/// IsConnected reports false until a Connection call.
/// </summary>
[Serializable]
public class MySqlDataConnection : BaseDataConnection
{
    private string sqlstr;
    private string conn_name;
    //连接对象
    [NonSerialized]
    private MySqlConnection mysqlcon;    
    public string Sqlstr { get{return sqlstr;} set{sqlstr=value;} }  
    public string Conn_name { get{return conn_name;} set{conn_name=value;} }
    /// <summary>
    /// 获取远程服务器数据源链接
    /// </summary>
    /// <returns></returns>
    public MySqlConnection getcon(string server, string dbs, string id, string pwd)
    {
        String stcon = "Data Source=" + server + ";Database=" + dbs + ";User id ="
            + id + ";PWD=" + pwd;
        // Storing the connection in mysqlcon as well as returning it makes later IsConnected and
        // GetDataSQL calls use it.
        mysqlcon = new MySqlConnection(stcon);
        try { 
            mysqlcon.Open(); 
        }
        catch(Exception e){
           // The error is only shown, not logged or rethrown, and the unopened connection is still
           // returned, so callers should check its State.
           MessageBox.Show("连接失败 , "+e.Message, "提示");   
        }
        return mysqlcon;
        }
    
    /// <summary>
    /// 获取本地服务器数据源对象
    /// </summary>
    /// <returns></returns>
    public MySqlConnection wingetcon(string ser, string ds)
    { 
        //本地服务器数据源连接串
        string stcon = "server=" + ser + ";database=" + ds + ";Integrated Security=yes"; 
        // Integrated Security=yes requests integrated (Windows) authentication instead of a user
        // id and password. As in getcon, the connection is kept in mysqlcon and returned whether
        // Open succeeded or not.
        mysqlcon = new MySqlConnection(stcon);
        try
        {
            mysqlcon.Open();
        }
        catch (Exception e)
        {
            LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
            MessageBox.Show("连接失败 , " + e.Message, "提示");
        }
        return mysqlcon;
    }
    #region override

    /// <summary>
    /// Closes any open connection, then opens a new one built from item with pooling on,
    /// sslmode=none and a utf8 charset. It returns false after logging and showing the error.
    /// ConnectionItem is assigned before the attempt, so it holds the new item even when opening
    /// fails.
    /// </summary>
    public override bool Connection(DataSourceConnItem item)
    {
        this.ConnectionItem = item;
        string strSql = "";
        // The IsConnected guard means Close is only called on a non-null, open mysqlcon.
        if (IsConnected())
            mysqlcon.Close();
        // Example: Server db1, DatabaseName shop, UserName u, Password p and Port 3306 give Data
        // Source=db1;Database=shop;User
        // ID=u;Password=p;pooling=true;port=3306;sslmode=none;CharSet=utf8;
        strSql = string.Format("Data Source={0};Database={1};User ID={2};Password={3};pooling=true;port={4};sslmode=none;CharSet=utf8;",
            item.Server, item.DatabaseName, item.UserName, item.Password, item.Port);
        mysqlcon = new MySqlConnection(strSql);
        //打开数据表
        try
        {
            mysqlcon.Open();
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
    /// Opens a ready-made connection string. Unlike the item overload, it neither closes the
    /// previous connection nor sets ConnectionItem, so the GetData family still reads whichever
    /// item was set before.
    /// </summary>
    public override bool Connection(String connStr)
    {
        mysqlcon = new MySqlConnection(connStr);
        try
        {
            mysqlcon.Open();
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
    /// Only builds a string and opens nothing, though it closes an open mysqlcon as a side effect.
    /// With IsWinLogin set, the user name, password and port are left out. Both forms carry a
    /// 6-second connect timeout and have no pooling, sslmode or charset keys.
    /// </summary>
    public override string GetConnectionStr(DataSourceConnItem item)
    {
        string strSql = "";
        if (IsConnected())
            mysqlcon.Close();
        if (item.IsWinLogin)
        {
            strSql = string.Format("server={0};database={1};Integrated Security=yes;Connect Timeout=6",
                item.Server, item.DatabaseName);
        }
        else
        {
            strSql = string.Format("Data Source={0};Database={1};User id ={2};PWD={3};port={4};Connect Timeout=6",
                item.Server, item.DatabaseName, item.UserName, item.Password, item.Port);
        }

        return strSql;
    }
    /// <summary>
    /// Gives true only when mysqlcon exists and its State is Open; a null or closed connection, or
    /// an exception while reading State, gives false.
    /// </summary>
    public override bool IsConnected()
    {
        try
        {
            if (mysqlcon == null)
            {
                return false;
            }
            if (mysqlcon.State == ConnectionState.Open)
                return true;
            else
            {
                return false;
            }
        }
        catch (Exception e)
        {
            LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
            return false;
        }
    }
    /// <summary>
    /// Selects the comma-separated columnNames from ConnectionItem.TableName on its own connection,
    /// disposed at the end of the using block. Each name is trimmed and backtick-quoted, so id,
    /// name becomes SELECT `id`, `name` FROM `t`. Condition and OrderBy are not applied here.
    /// </summary>
    public override DataTable GetData(string columnNames)
    {
        // This is the same string Connection(item) builds, but taken from ConnectionItem, so
        // mysqlcon is neither used nor changed.
        string connectionStr = string.Format("Data Source={0};Database={1};User ID={2};Password={3};pooling=true;port={4};sslmode=none;CharSet=utf8;",
            ConnectionItem.Server, ConnectionItem.DatabaseName, ConnectionItem.UserName, ConnectionItem.Password, ConnectionItem.Port);
        DataTable returnTable = new DataTable();
        using (MySqlConnection conn = new MySqlConnection(connectionStr))
        {
            conn.Open();
            string querySql ="SELECT " + string.Join(", ", Array.ConvertAll((columnNames ?? "").Split(','), c => QuoteIdentifier(c.Trim()))) + " FROM " + QuoteIdentifier(ConnectionItem.TableName);
            using (MySqlCommand cmd = new MySqlCommand(querySql, conn))
            {
                using (MySqlDataAdapter da =new MySqlDataAdapter(cmd))
                {
                    da.Fill(returnTable);
                }
            }
        }
        return returnTable;
    }
    /// <summary>
    /// Returns every column of ConnectionItem.TableName over a separate connection; exceptions from
    /// Open or Fill propagate to the caller.
    /// </summary>
    public override DataTable GetData()
    {

        string connectionStr = string.Format("Data Source={0};Database={1};User ID ={2};Password={3};pooling=true;port={4};sslmode=none;CharSet=utf8;",
            ConnectionItem.Server, ConnectionItem.DatabaseName, ConnectionItem.UserName, ConnectionItem.Password, ConnectionItem.Port);
        DataTable returnTable = new DataTable();
        using (MySqlConnection conn = new MySqlConnection(connectionStr))
        {
            conn.Open();
            MySqlCommand cmd = new MySqlCommand("SELECT * FROM "+QuoteIdentifier(ConnectionItem.TableName), conn);
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                da.Fill(returnTable);
            }
        }
        return returnTable;
    }
    /// <summary>
    /// Unlike the other reads, this runs the sql text as given on the shared mysqlcon, so it needs
    /// a prior Connection call to have set mysqlcon. Fill opens a closed connection for the
    /// duration of the call and closes it again.
    /// </summary>
    public override DataTable GetDataSQL(string sql)
    {
        DataTable returnTable = new DataTable();
        MySqlCommand cmd = new MySqlCommand(sql, mysqlcon);
        using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
        {
            da.Fill(returnTable);
        }
        return returnTable;
    }
    /// <summary>
    /// SHOW DATABASES yields one row per database in a single column, and DataTable.Load builds the
    /// columns from the reader's schema.
    /// </summary>
    public override DataTable GetDataBases()
    {
        string connectionStr = string.Format("Data Source={0};Database={1};User ID ={2};Password={3};pooling=true;port={4};sslmode=none;CharSet=utf8;",
            ConnectionItem.Server, ConnectionItem.DatabaseName, ConnectionItem.UserName, ConnectionItem.Password, ConnectionItem.Port);
        DataTable returnTable = new DataTable();
        using (MySqlConnection conn = new MySqlConnection(connectionStr))
        {
            conn.Open();
            MySqlCommand cmd = new MySqlCommand("SHOW DATABASES", conn);
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                returnTable.Load(reader);
            }
        }
        return returnTable;
    }
    /// <summary>
    /// SHOW TABLES lists the tables of the database named in ConnectionItem.DatabaseName, one row
    /// per table.
    /// </summary>
    public override DataTable GetTables()
    {
        string connectionStr = string.Format("Data Source={0};Database={1};User ID ={2};Password={3};pooling=true;port={4};sslmode=none;CharSet=utf8;",
            ConnectionItem.Server, ConnectionItem.DatabaseName, ConnectionItem.UserName, ConnectionItem.Password, ConnectionItem.Port);
        DataTable returnTable = new DataTable();
        using (MySqlConnection conn = new MySqlConnection(connectionStr))
        {
            conn.Open();
            MySqlCommand cmd = new MySqlCommand("SHOW TABLES;", conn);
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                da.Fill(returnTable);
            }
        }
        return returnTable;
    }
    /// <summary>
    /// Reads column names from INFORMATION_SCHEMA.COLUMNS for tablename within
    /// ConnectionItem.DatabaseName, binding both as parameters. Null values become empty strings,
    /// which match no rows and give an empty list. Only Name is filled in each TableColumn.
    /// </summary>
    public override List<TableColumn> GetColumns(string tablename)
    {
        string connectionStr = string.Format("Data Source={0};Database={1};User ID ={2};Password={3};pooling=true;port={4};sslmode=none;CharSet=utf8;",
            ConnectionItem.Server, ConnectionItem.DatabaseName, ConnectionItem.UserName, ConnectionItem.Password, ConnectionItem.Port);
        List<TableColumn> returncolumns = new List<TableColumn>();
        using (MySqlConnection conn = new MySqlConnection(connectionStr))
        {
            conn.Open();
            string querySql = "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = @schema AND TABLE_NAME = @table";
            using (MySqlCommand cmd = new MySqlCommand(querySql, conn))
            {
                cmd.Parameters.AddWithValue("@schema", ConnectionItem.DatabaseName ?? "");
                cmd.Parameters.AddWithValue("@table", tablename ?? "");
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        TableColumn tableColumn = new TableColumn
                        {
                            Name = reader.GetString("COLUMN_NAME")
                        };
                        returncolumns.Add(tableColumn);
                    }
                }
            }
        }
        return returncolumns;
    }

    /// <summary>
    /// Sheet reads do not apply to MySQL; this returns null, so callers must check for it.
    /// </summary>
    public override DataTable GetDat(string sheet)
    {
        return null;
    }
    
    #endregion

    /// <summary>
    /// Wraps a name in backticks and doubles any backtick inside, so my`tab becomes `my``tab`; null
    /// gives an empty quoted name.
    /// </summary>
    private static string QuoteIdentifier(string name)
    {
        return "`" + (name ?? "").Replace("`", "``") + "`";
    }
    }

}
