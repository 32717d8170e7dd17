/*
 * Works out serialization field values and data-source flags from a list of string dictionaries.
 * Rows are looked up by the keys Type, FirstValue, AddedValue and Quantity. Missing rows or keys
 * fall back to an empty string or "1".
 */
using System;
using System.Collections.Generic;

namespace DrawToolLib.Hepler
{
    /// <summary>
    /// Serialization UI / 数据源面板辅助，避免重复推导字段。
    /// </summary>
    public static class DataSourceUiHelper
    {
        /// <summary>
        /// index -1 is treated as row 0. Initial value comes from the trimmed UI text when the
        /// previous type is 0 and the text is not blank, then from the row's FirstValue (null
        /// becomes empty), otherwise empty. AddedValue and Quantity are read from the row only when
        /// its Type is "2"; for example, a Type "0" row yields "1" and "1".
        /// </summary>
        public static void ResolveSerializationFields(
            IList<Dictionary<string, string>> dataSourceList,
            int index,
            int previousDataSourceType,
            string plainTextFromUi,
            out string initialValue,
            out string addedValue,
            out string quantity)
        {
            int idx = index == -1 ? 0 : index;
            Dictionary<string, string> row = null;
            if (dataSourceList != null && dataSourceList.Count > idx)
                row = dataSourceList[idx];

            string type = row != null && row.ContainsKey("Type") ? row["Type"] : "0";

            if (previousDataSourceType == 0 && !string.IsNullOrWhiteSpace(plainTextFromUi))
                initialValue = plainTextFromUi.Trim();
            else if (row != null && row.ContainsKey("FirstValue"))
                initialValue = row["FirstValue"] ?? string.Empty;
            else
                initialValue = string.Empty;

            if (type == "2" && row != null)
            {
                addedValue = row.ContainsKey("AddedValue") ? row["AddedValue"] : "1";
                quantity = row.ContainsKey("Quantity") ? row["Quantity"] : "1";
            }
            else
            {
                addedValue = "1";
                quantity = "1";
            }
        }

        /// <summary>
        /// Returns true when the RFID object's DataSourceType is nonzero, or when any non-null row
        /// has a Type key whose value isn't "0". Rows with no Type key count as plain data.
        /// </summary>
        public static bool RfidUsesExternalPrintData(DrawRFID drawRfid)
        {
            if (drawRfid == null)
                return false;

            if (drawRfid.DataSourceType != 0)
                return true;

            if (drawRfid.DataSourceList == null)
                return false;

            foreach (var dict in drawRfid.DataSourceList)
            {
                if (dict == null)
                    continue;
                string type;
                if (dict.TryGetValue("Type", out type) && type != "0")
                    return true;
            }

            return false;
        }
    }
}
