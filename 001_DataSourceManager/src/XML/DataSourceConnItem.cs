/*
 * One saved data source connection: its type, server or Excel file, database, login, chosen table,
 * filter and sort, and whether it was selected. Each instance is stored in the connection history
 * file and kept on a tree node in FrmSelect. The constructor sets the text fields to empty
 * strings, so the Equals and Length calls on Type, Server and Excel in ConnectionHistory have a
 * value to work on. ExcelUrl, ColumnName and Port are not set there and start as null. GetName
 * builds the text shown in the tree and used in FrmSelect to match connection results.
 */
using System;
using System.Xml.Serialization;
using System.IO;
namespace DataSourceManager.XML
{
    public class DataSourceConnItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSourceConnItem()
        {
            Type = "";
            Server = "";
            Excel = "";
            DatabaseName = "";
            TableName = "";
            UserName = "";
            Password = "";
            Condition = "";
            OrderBy = "";
            IsSelected = false;
            // Stored as the short date text of the current culture at the time the item is
            // created.
            CreateDateTime = DateTime.Now.ToShortDateString();
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Excel文件
        /// </summary>
        public string Excel { get; set; }

        /// <summary>
        /// Excel地址
        /// </summary>
        public string ExcelUrl { get; set; }

        /// <summary>
        /// 服务器名称/数据库连接源
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// 数据库名称
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// 列名称
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 是否集成认证
        /// </summary>
        public bool IsWinLogin { get; set; }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 过滤条件
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// 排序方式
        /// </summary>
        public string OrderBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateDateTime { get; set; }

        /// <summary>
        /// 选中项
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public string Port { get; set; }


        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="_item"></param>
        public void AttributeCopy(DataSourceConnItem _item)
        {
            //不包括Type
            DatabaseName = _item.DatabaseName;
            // Type, Server, Excel, ExcelUrl, ColumnName, Port and IsSelected are not copied and
            // keep their own values.
            TableName = _item.TableName;
            UserName = _item.UserName;
            Password = _item.Password;
            IsWinLogin = _item.IsWinLogin;
            CreateDateTime = _item.CreateDateTime;
            Condition = _item.Condition;
            OrderBy = _item.OrderBy;
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void clear()
        {
            // Leaves IsSelected, ExcelUrl, ColumnName and Port unchanged, and empties
            // CreateDateTime.
            Type = "";
            Server = "";
            DatabaseName = "";
            IsWinLogin = false;
            Excel = "";
            UserName = "";
            Password = "";
            Condition = "";
            OrderBy = "";
            TableName = "";
            CreateDateTime = "";
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns>名称</returns>
        public string GetName()
        {
            // Type plus an underscore comes first, e.g. SqlServer on server "srv1" with database
            // "Sales" gives "SqlServer_srv1_Sales".
            string myname = Type + "_";
            switch (Type)
            {
                case ConnectionHistory.SqlServer:
                    myname += Server + "_" + DatabaseName;
                    break;
                case ConnectionHistory.ExcelFile:
                    // Only the file name without its extension is kept, e.g. "reports/book.xlsx"
                    // gives "ExcelFile_book", so files of the same name in different folders give
                    // the same name.
                    myname += Path.GetFileNameWithoutExtension(Excel);
                    break;
                case ConnectionHistory.MySql:
                    myname += Server + "_" + DatabaseName;
                    break;
                default:
                    // Other types add nothing, so all Access or text items get the same name, such
                    // as "Access_".
                    break;
            }

            return myname;
        }

    }
}
