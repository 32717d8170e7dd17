namespace NorviTra.Hepler
{
    /// <summary>
    /// Names shared by the preview: the key names and type codes of an element's data source
    /// entries (as the property pages write them into DataSourceList), the drawing name of a table,
    /// and the suffix of the file saved for a preview.
    /// </summary>
    public static class Managsent
    {
        /// <summary>The entry's type: one of the four codes below.</summary>
        public static string Dicdatatype { get { return "Type"; } }

        /// <summary>A fixed value, in Dicdatavalue.</summary>
        public const string Dicard = "0";

        /// <summary>A column of a database or Excel sheet.</summary>
        public const string Dicdatabase = "1";

        /// <summary>A serial number: first value, step and count.</summary>
        public const string Dicdatavalue16 = "2";

        /// <summary>The value of another element, named by its ID.</summary>
        public const string Dicanothersign = "3";

        public static string Dicdatavalue { get { return "FirstValue"; } }

        /// <summary>Connection string or file of a database entry.</summary>
        public static string Dicdataaddress { get { return "ConnectionStr"; } }

        /// <summary>Column of a database entry.</summary>
        public static string Dicdatarow { get { return "ColumnName"; } }

        /// <summary>Table (or sheet) of a database entry.</summary>
        public static string Dicdatacolumn { get { return "TableName"; } }

        public static string Dicdatasql { get { return "QuerySql"; } }

        /// <summary>Step of a serial number entry.</summary>
        public static string Dicserialstep { get { return "AddedValue"; } }

        /// <summary>Count of a serial number entry.</summary>
        public static string Dicserialcount { get { return "Quantity"; } }

        public static string Dicanotherdatacolumn { get { return "ID"; } }

        /// <summary>The drawing name (KeyName) of a table.</summary>
        public static string smalltable { get { return "Table"; } }

        /// <summary>The suffix of the label file saved for a preview.</summary>
        public static string Choosesave { get { return MultiLingual.Default.Suffix; } }
    }
}
