using System;
using System.Collections.Generic;
using System.Data;
using DataSourceManager.XML;

namespace DataSourceManager.Models
{
    /// <summary>
    /// 数据源连接基类：Excel、SqlServer、Access、MySql 各自实现连接与查询
    /// </summary>
    [Serializable]
    public abstract class BaseDataConnection
    {
        /// <summary>
        /// 当前连接条目
        /// </summary>
        public DataSourceConnItem ConnectionItem { get; set; }

        #region 接口
        public abstract bool Connection(DataSourceConnItem item);
        public abstract bool Connection(string connStr);
        public abstract DataTable GetData(string strSql);
        public abstract DataTable GetData();
        public abstract DataTable GetDataSQL(string strSql);
        public abstract DataTable GetTables();
        public abstract List<TableColumn> GetColumns(string tablename);
        public abstract bool IsConnected();
        public abstract DataTable GetDat(string sheet);
        #endregion

        /// <summary>
        /// 保存到标签的连接串
        /// </summary>
        public virtual string GetConnectionStr(DataSourceConnItem item)
        {
            // The base returns an empty string; subclasses that build a connection string override
            // it.
            return "";
        }

        /// <summary>
        /// 数据库列表，无数据库时为空表
        /// </summary>
        public virtual DataTable GetDataBases()
        {
            return new DataTable();
        }

        /// <summary>
        /// 当前表的列
        /// </summary>
        public List<TableColumn> GetColumns()
        {
            // ConnectionItem must be set first. Otherwise reading TableName throws
            // NullReferenceException.
            return GetColumns(ConnectionItem.TableName);
        }

        /// <summary>
        /// 查询指定列的SQL
        /// </summary>
        public virtual string GetQuerySql(string colname)
        {
            return GetQuerySql(colname, ConnectionItem.TableName);
        }

        /// <summary>
        /// 查询当前表全部列的SQL
        /// </summary>
        public string GetQuerySql()
        {
            return GetQuerySql("*", ConnectionItem.TableName);
        }

        /// <summary>
        /// Excel的查询参数：文件,列名
        /// </summary>
        public string GetQueryParam(string colname)
        {
            return GetQuerySql(colname);
        }

        /// <summary>
        /// Access查询SQL
        /// </summary>
        public string GetQueryAcces(string colname)
        {
            // Both the column and the table are bracketed for Access, so colname must be a single
            // column name.
            return GetQuerySql("[" + colname + "]", "[" + ConnectionItem.TableName + "]");
        }

        private string GetQuerySql(string columns, string table)
        {
            string sql = "select " + columns + " from " + table;
            // A Condition of two characters or fewer is ignored. Condition and OrderBy must not be
            // null.
            if (ConnectionItem.Condition.Length > 2)
                sql += " where " + ConnectionItem.Condition;
            // With Condition "id>5" and OrderBy "order by id": "select * from T where id>5 order
            // by id". An empty OrderBy leaves a trailing space.
            return sql + " " + ConnectionItem.OrderBy;
        }

        /// <summary>
        /// 查询结果第一列的值
        /// </summary>
        public List<string> GetDataList(string sql)
        {
            List<string> list = new List<string>();
            DataTable dt = GetDataSQL(sql);
            // This guards overrides that return null; AccessDataConnection never does.
            if (dt == null) return list;
            foreach (DataRow row in dt.Rows)
                list.Add(row[0].ToString());
            return list;
        }
    }
}
