/*
 * Holds what applying a row selection returns: the filtered data, the selected row count, copy
 * counts for the selected rows and for all rows, and a success flag.
 */
using System.Collections.Generic;
using DrawToolLib.Hepler;

namespace NorviTra.Hepler
{
    /// <summary>
    /// 数据选择/范围解析的统一结果对象。
    /// </summary>
    public sealed class DataSelectionResult
    {
        public List<AllData> FilteredDatas { get; set; }
        public int DataVolume { get; set; }
        public List<int> RepeatCopies { get; set; }      // 选中行对应的份数
        public List<int> TmpRepeatCopies { get; set; }   // 全量行对应的份数
        public bool Success { get; set; }
    }
}
