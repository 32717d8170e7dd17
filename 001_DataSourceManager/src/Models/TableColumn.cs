namespace DataSourceManager.Models
{
    /// <summary>
    /// 表的列
    /// </summary>
    public class TableColumn
    {
        public string Name { get; set; }

        /// <summary>
        /// Set by AccessDataConnection to the OleDbType name of the column.
        /// </summary>
        public string Type { get; set; }
    }
}
