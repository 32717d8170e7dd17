/*
 * Parses row-scope text such as "1,3,5-8" into a checklist of rows (one-based in the text,
 * zero-based in the array), formats a checklist back into that text, and builds print data from
 * source tables, a checklist and per-row copy counts. Row counts and padded copy lists are sized
 * to at least 1, so these paths never work with zero rows. ApplySelection either returns the
 * source list itself or rebuilds empty tables of the same shape and fills them with the checked
 * rows, each repeated by its copy count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrawToolLib.Hepler;

namespace NorviTra.Hepler
{
    /// <summary>
    /// 打印/预览的数据行范围与份数解析工具（纯解析逻辑，便于单元测试）。
    /// </summary>
    public static class PrintDataSelectionHelper
    {
        /// <summary>
        /// Uses the longest inner list across every source's Datalist as the row count. Null or
        /// empty sources, null lists and all-empty lists give 1 instead of 0. For example, columns
        /// of lengths 3, 1 and 5 give 5.
        /// </summary>
        public static int GetTotalRowCount(List<AllData> sourceDatas)
        {
            if (sourceDatas == null || sourceDatas.Count == 0) return 1;
            int max = 0;
            foreach (var ad in sourceDatas)
            {
                var lists = ad.Datalist;
                if (lists == null) continue;
                for (int k = 0; k < lists.Count; k++)
                {
                    if (lists[k] != null && lists[k].Count > max) max = lists[k].Count;
                }
            }
            return max < 1 ? 1 : max;
        }

        /// <summary>
        /// Builds a checklist with every row selected. A count of 0 or less still yields one
        /// selected row.
        /// </summary>
        public static bool[] CreateAllSelectedCheckList(int totalRows)
        {
            var count = Math.Max(1, totalRows);
            var checkList = new bool[count];
            for (var i = 0; i < count; i++) checkList[i] = true;
            return checkList;
        }

        /// <summary>
        /// Returns the given list as-is, without checking its values, when it already has at least
        /// rowCount entries (minimum 1). Otherwise it builds a new list of exactly that length,
        /// where missing entries and values below 1 become 1. For example, [3, 0] for 4 rows
        /// becomes [3, 1, 1, 1].
        /// </summary>
        public static List<int> EnsureRepeatCopies(List<int> repeatCopies, int rowCount)
        {
            var count = Math.Max(1, rowCount);
            if (repeatCopies != null && repeatCopies.Count >= count) return repeatCopies;

            var result = new List<int>(count);
            for (var i = 0; i < count; i++)
            {
                var copy = repeatCopies != null && i < repeatCopies.Count && repeatCopies[i] >= 1
                    ? repeatCopies[i]
                    : 1;
                result.Add(copy);
            }
            return result;
        }

        /// <summary>
        /// 解析 "1,3,5-8"。分隔符仅逗号。
        /// 返回 false 时 errorMessage 给出原因。
        /// </summary>
        public static bool TryParseRowScope(string text, int totalRows, out bool[] checkList, out string errorMessage)
        {
            // Both outs are set before any return, so every path leaves them defined. checkList
            // stays null on the two early failures; failures while parsing segments leave an
            // all-false array instead.
            checkList = null;
            errorMessage = null;

            if (totalRows < 1)
            {
                errorMessage = "没有可选择的数据行。";
                return false;
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                errorMessage = "请输入打印数据范围，例如 1、2-5 或 1,3,5。";
                return false;
            }

            checkList = new bool[totalRows];
            // Rows go into a set and are written to the checklist only after every segment passes.
            // A failure therefore marks nothing, and overlaps such as "2,2-3" count each row once.
            var selectedRows = new HashSet<int>();
            var segments = text.Split(',');

            foreach (var rawSegment in segments)
            {
                var segment = rawSegment.Trim();
                // Empty segments, such as those from "1,,3" or a trailing comma, are skipped
                // rather than rejected.
                if (segment.Length == 0) continue;

                if (segment.Contains("-"))
                {
                    // Any segment containing a hyphen is read as a range. "-3" splits into an
                    // empty part and fails, and "2-3-4" gives three parts and fails, so negative
                    // numbers never reach the single-value path.
                    var rangeParts = segment.Split('-');
                    int start, end;
                    if (rangeParts.Length != 2
                        || !int.TryParse(rangeParts[0].Trim(), out start)
                        || !int.TryParse(rangeParts[1].Trim(), out end))
                    {
                        errorMessage = "打印数据范围格式不正确：" + segment;
                        return false;
                    }

                    // Reversed ranges are accepted: "8-5" is handled as 5-8.
                    if (start > end)
                    {
                        var swap = start;
                        start = end;
                        end = swap;
                    }

                    // Each row in the range is bounds-checked. With 10 rows, "3-12" fails at row
                    // 11 and reports that row.
                    for (var row = start; row <= end; row++)
                    {
                        if (row < 1 || row > totalRows)
                        {
                            errorMessage = string.Format("打印数据范围超出数据行数：{0}，当前共 {1} 行。", row, totalRows);
                            return false;
                        }
                        selectedRows.Add(row);
                    }
                }
                else
                {
                    int row;
                    if (!int.TryParse(segment, out row))
                    {
                        errorMessage = "打印数据范围格式不正确：" + segment;
                        return false;
                    }

                    if (row < 1 || row > totalRows)
                    {
                        errorMessage = string.Format("打印数据范围超出数据行数：{0}，当前共 {1} 行。", row, totalRows);
                        return false;
                    }

                    selectedRows.Add(row);
                }
            }

            // Reached when the text holds only commas and spaces, such as " , ".
            if (selectedRows.Count == 0)
            {
                errorMessage = "请至少选择一个打印数据行。";
                return false;
            }

            // Converts one-based row numbers to zero-based checklist indexes.
            foreach (var row in selectedRows) checkList[row - 1] = true;
            return true;
        }

        /// <summary>
        /// Turns checked rows into comma-separated one-based runs. For example, [T,T,F,T,T,T,F]
        /// gives "1-2,4-6", and four checked rows give "1-4". A null or empty list, or one with
        /// nothing checked, gives an empty string.
        /// </summary>
        public static string FormatRowScope(bool[] checkList)
        {
            if (checkList == null || checkList.Length == 0) return string.Empty;
            if (IsAllSelected(checkList))
                return checkList.Length == 1 ? "1" : ("1-" + checkList.Length);

            var sb = new StringBuilder();
            // start holds the one-based first row of the open run, and 0 means no run is open;
            // this works because rows are never 0.
            var start = 0;
            // The loop only inspects indexes 0 to Length-2. The last element is handled
            // afterwards, so the final run can close at Length or at Length-1.
            for (var i = 1; i <= checkList.Length; i++)
            {
                if (i < checkList.Length)
                {
                    if (checkList[i - 1])
                    {
                        if (start == 0) start = i;
                    }
                    else if (start != 0)
                    {
                        AppendScopeSegment(sb, start, i - 1);
                        start = 0;
                    }
                }
            }
            if (checkList[checkList.Length - 1])
            {
                // A checked last row with no open run becomes a lone segment, so [F,T] gives "2".
                if (start != 0) AppendScopeSegment(sb, start, checkList.Length);
                else AppendScopeSegment(sb, checkList.Length, checkList.Length);
            }
            else if (start != 0) AppendScopeSegment(sb, start, checkList.Length - 1);
            return sb.ToString();
        }

        public static bool IsAllSelected(bool[] checkList)
        {
            // A null or empty list counts as not all selected.
            if (checkList == null || checkList.Length == 0) return false;
            for (var i = 0; i < checkList.Length; i++)
            {
                if (!checkList[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// 按勾选范围 + 份数构建参与打印的数据。
        /// - 全部勾选且份数全为 1 时直接返回原始数据（避免额外拷贝）；
        /// - 否则只保留勾选行，按对应份数重复数据；
        /// - TmpRepeatCopies 含全部行的份数（以 checkList 为索引）。
        /// </summary>
        public static DataSelectionResult ApplySelection(List<AllData> sourceDatas, bool[] checkList, List<int> copyCountsPerRow)
        {
            // Starts as a failure with empty lists; this is what null or empty input returns.
            var result = new DataSelectionResult
            {
                Success = false,
                FilteredDatas = new List<AllData>(),
                RepeatCopies = new List<int>(),
                TmpRepeatCopies = new List<int>()
            };

            if (sourceDatas == null || checkList == null || checkList.Length == 0) return result;
            // Pads copy counts to the checklist length, so copyCountsPerRow[row] below stays in
            // range.
            copyCountsPerRow = EnsureRepeatCopies(copyCountsPerRow, checkList.Length);

            if (IsAllSelected(checkList) && IsAllCopiesOne(copyCountsPerRow))
            {
                // The returned FilteredDatas is the same list object as sourceDatas, so changes to
                // it affect the source. DataVolume is the checklist length.
                result.FilteredDatas = sourceDatas;
                result.DataVolume = checkList.Length;
                result.RepeatCopies = copyCountsPerRow;
                result.TmpRepeatCopies = copyCountsPerRow;
                result.Success = true;
                return result;
            }

            // 仅保留勾选数据，按份数逐份展开。
            // 先创建与源结构一致的空容器
            for (var d = 0; d < sourceDatas.Count; d++)
            {
                // Copies Id, shares the ColumnNamelist reference and adds one empty list per
                // source column, so the indexes d and k line up with the source.
                var ad = new AllData
                {
                    Id = sourceDatas[d].Id,
                    ColumnNamelist = sourceDatas[d].ColumnNamelist,
                    Datalist = new List<List<string>>()
                };
                for (var k = 0; sourceDatas[d].Datalist != null && k < sourceDatas[d].Datalist.Count; k++)
                    ad.Datalist.Add(new List<string>());
                result.FilteredDatas.Add(ad);
            }

            var selectedIndex = 0;
            // Every row adds its count to TmpRepeatCopies, which keeps that list aligned with
            // checkList. Only checked rows add data and a RepeatCopies entry.
            for (var row = 0; row < checkList.Length; row++)
            {
                var copies = copyCountsPerRow[row];

                if (checkList[row])
                {
                    for (var d = 0; d < sourceDatas.Count; d++)
                    {
                        for (var k = 0; sourceDatas[d].Datalist != null && k < sourceDatas[d].Datalist.Count; k++)
                        {
                            // Columns with more than one value are treated as per-row data, and
                            // the row's value is added once per copy. For example, row index 2
                            // with 3 copies adds values[2] three times; a column shorter than the
                            // row adds nothing.
                            if (sourceDatas[d].Datalist[k].Count > 1)
                            {
                                for (var c = 0; c < copies; c++)
                                {
                                    var values = sourceDatas[d].Datalist[k];
                                    if (row < values.Count) result.FilteredDatas[d].Datalist[k].Add(values[row]);
                                }
                            }
                            else if (selectedIndex == 0 && sourceDatas[d].Datalist[k].Count == 1)
                            {
                                // A single-value column is treated as a constant and added once,
                                // only while the first checked row is handled. Empty columns stay
                                // empty.
                                result.FilteredDatas[d].Datalist[k].Add(sourceDatas[d].Datalist[k][0]);
                            }
                        }
                    }
                    result.RepeatCopies.Add(copies);
                    selectedIndex++;
                }

                result.TmpRepeatCopies.Add(copies);
            }

            // With nothing checked, Success stays false, but FilteredDatas holds the empty shaped
            // tables and TmpRepeatCopies is already filled.
            if (selectedIndex < 1) return result;

            // Counts checked rows, not copies: two rows at 3 copies each give 2.
            result.DataVolume = selectedIndex;
            result.Success = true;
            return result;
        }

        private static bool IsAllCopiesOne(List<int> copyCountsPerRow)
        {
            // A null list counts as all ones.
            if (copyCountsPerRow == null) return true;
            for (var i = 0; i < copyCountsPerRow.Count; i++)
            {
                if (copyCountsPerRow[i] != 1) return false;
            }
            return true;
        }

        private static void AppendScopeSegment(StringBuilder sb, int start, int end)
        {
            // Puts commas between segments and writes a one-row run as a single number.
            if (sb.Length > 0) sb.Append(',');
            if (start == end) sb.Append(start);
            else sb.Append(start).Append('-').Append(end);
        }
    }
}
