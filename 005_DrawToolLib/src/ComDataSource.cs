/*
 * Describes one data item that either holds a fixed value or pulls values from a database query,
 * and stores itself as child elements of an XML node. DataSourceType picks the mode: 0 uses
 * FirstValue, and any other value uses the column placeholder or the query. GetDataList gets a
 * connection object for ConnectType, connects with ConnectionStr, runs QuerySql and keeps the
 * result in DataList. Clone, SaveToXML and LoadFromXML carry the settings across, using the entry
 * names below as element names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DataSourceManager.XML;
using DataSourceManager.Models;

namespace DrawToolLib
{
    /// <summary>
    /// 数据项的实体类型
    /// </summary>
    public class ComDataSource : ComBase
    {
        /// <summary>
        /// These are the element names that SaveToXML writes and LoadFromXML reads; renaming one
        /// stops existing files from loading that value.
        /// </summary>
        protected const string entryDataSourceType = "DataSourceType";
        protected const string entryDataFormat = "DataFormat";
        protected const string entryNumberFormat = "NumberFormat";
        protected const string entryFirstValue = "FirstValue";
        protected const string entryColumnName = "ColumnName";
        protected const string entryQuerySql = "QuerySql";
        protected const string entryConnectionStr = "ConnectionStr";
        protected const string entryConnectType = "ConnectType";
        protected const string entryTableName = "TableName";
        /// <summary>
        /// Set only by GetDataList on its query path; FillDrawObjectFields does not copy it and
        /// SaveToXML does not save it.
        /// </summary>
        public List<String> DataList;
        /// <summary>
        /// 数据项类型(0:默认值,1:数据源)
        /// </summary>
        public int DataSourceType { get; set; }
        /// <summary>
        /// ComDataSource的FirstValue
        /// </summary>
        public string FirstValue { get; set; }
        /// <summary>
        /// ComDataSource的ColumnName
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// ComDataSource的QuerySql
        /// </summary>
        public string QuerySql { get; set; }
        /// <summary>
        /// ComDataSource的ConnectionStr
        /// </summary>
        public string ConnectionStr { get; set; }
        /// <summary>
        /// 数据库类型
        /// </summary>
        public string ConnectType { get; set; }
        /// <summary>
        /// ComDataSource的表名
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// ComDataSource的DataFormat
        /// </summary>
        public string DataFormat { get; set; }
        /// <summary>
        /// ComDataSource的NumberFormat
        /// </summary>
        public string NumberFormat { get; set; }
        /// <summary>
        /// Wraps the column name in square brackets, e.g. ColumnName "Price" gives "[Price]"; a
        /// null name gives "[]".
        /// </summary>
        public string ColFormat()
        {
            return "[" + ColumnName + "]";
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public ComDataSource()
        {
            this.DataSourceType = 0;
        }
        /// <summary>
        /// 判断数据项是否为数据源
        /// </summary>
        /// <returns>是(true),否(false)</returns>
        public bool HasDataSource()
        {
            bool result = false;
            // Casts the stored int to DataType; only the DataSource member yields true, while
            // Normal or any value matching no case yields false.
            switch ((DataType)DataSourceType)
            {
                case DataType.Normal:
                    break;
                case DataType.DataSource:
                    result = true;
                    break;
            }
            return result;
        }
        //获取数据
        public string GetData()
        {
            // Tests the raw value against 0 rather than calling HasDataSource, so every non-zero
            // type returns the bracketed column name, including values that HasDataSource reports
            // as false.
            if (this.DataSourceType == 0)
            {
                return this.FirstValue;
            }
            else
                return ColFormat();
        }
        //获取多种类型数据
        public List<string> GetDataList()
        {
            List<string> datalist = new List<string>();
            // Fixed-value mode returns a one-element list holding FirstValue, even when it is
            // null, and leaves DataList untouched.
            if (this.DataSourceType == 0)
            {
                datalist.Add(this.FirstValue);
                return datalist;
            }
            try
            {
                DataSourceConnItem tempData = new DataSourceConnItem();
                BaseDataConnection tempConn = ConnectionHistory.GetInstance().GetConnection(this.ConnectType);
                // When the connection fails, the empty list is returned and also stored in
                // DataList, replacing any earlier result.
                bool isConnected = tempConn.Connection(this.ConnectionStr);
                if (isConnected)
                {
                    datalist = tempConn.GetDataList(this.QuerySql);
                }
                DataList = datalist;
                return datalist;
            }
            catch(Exception e)
            {
                // An exception from the lookup, the connection or the query is logged twice and
                // the list is returned empty, with DataList left at its previous value.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                SimpleLog.Log("The connection to the data source was not successful. Please check the connection to the data source.");
                return datalist;
            }

        }

        /// <summary>
        /// 复制数据项字段
        /// </summary>
        /// <param name="com">目标数据项</param>
        public virtual void FillDrawObjectFields(ComDataSource com)
        {
            // This takes a ComDataSource, not a ComBase, so it overloads the base hook rather than
            // overriding it; it copies every setting but leaves the target's DataList as it was.
            com.DataSourceType = this.DataSourceType;
            com.FirstValue = this.FirstValue;
            com.QuerySql = this.QuerySql;
            com.ConnectionStr = this.ConnectionStr;
            com.ConnectType = this.ConnectType;

            com.ColumnName = this.ColumnName;
            com.DataFormat = this.DataFormat;
            com.NumberFormat = this.NumberFormat;
            com.TableName = this.TableName;
        }
        /// <summary>
        /// 克隆数据项方法
        /// </summary>
        /// <returns>数据项</returns>
        public ComDataSource Clone()
        {
            ComDataSource com = new ComDataSource();
            // FillDrawObjectFields is virtual, so a subclass may replace it, but the object
            // created here is always a plain ComDataSource.
            FillDrawObjectFields(com);
            return com;
        }
        /// <summary>
        /// 保存数据项到XML
        /// </summary>
        /// <param name="node">XML的根节点</param>
        public override void SaveToXML(XmlElement node)
        {
            // Null strings are written as empty text, so a null comes back as an empty string
            // after LoadFromXML; DataFormat and NumberFormat are not among the written entries.
            XmlDocumentHelper.AddXmlElement(node, entryDataSourceType, DataSourceType);
            XmlDocumentHelper.AddXmlElement(node, entryFirstValue, this.FirstValue ?? "");
            XmlDocumentHelper.AddXmlElement(node, entryColumnName, this.ColumnName ?? "");
            XmlDocumentHelper.AddXmlElement(node, entryQuerySql, this.QuerySql ?? "");
            XmlDocumentHelper.AddXmlElement(node, entryConnectionStr, this.ConnectionStr ?? "");
            XmlDocumentHelper.AddXmlElement(node, entryTableName, this.TableName ?? "");
            XmlDocumentHelper.AddXmlElement(node, entryConnectType, this.ConnectType ?? "");

        }
        /// <summary>
        /// 从XML中读取数据项
        /// </summary>
        /// <param name="node">XML的根节点</param>
        public override void LoadFromXML(XmlNode node)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException on text that
            // is not an integer, which stops the rest of the load.
            this.DataSourceType = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryDataSourceType));
            this.FirstValue = XmlDocumentHelper.ReadXmlElement(node, entryFirstValue);
            this.ColumnName = XmlDocumentHelper.ReadXmlElement(node, entryColumnName);
            this.QuerySql = XmlDocumentHelper.ReadXmlElement(node, entryQuerySql);
            this.ConnectionStr = XmlDocumentHelper.ReadXmlElement(node, entryConnectionStr);
          
            try
            {
                // If reading the table name throws, the name falls back to an empty string and the
                // load carries on.
                this.TableName = XmlDocumentHelper.ReadXmlElement(node, entryTableName);
            }
            catch
            {
                this.TableName = "";
            }
            // Older files keep no connection type; it then stays as already set.
            try
            {
                this.ConnectType = XmlDocumentHelper.ReadXmlElement(node, entryConnectType);
            }
            catch
            {
            }
            base.LoadFromXML(node);
        }
    }
}
