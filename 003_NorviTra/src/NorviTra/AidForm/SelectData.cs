/*
 * A dialog for choosing which records to print and how many copies of each. The grid gets one
 * string column per distinct column name across AllDatas and one row per CheckList entry, plus a
 * checkbox column and, when there is more than one entry, a leading CopyColumn. Ticks and copy
 * counts stay in the grid cells until DataChange copies them back into CheckList and CopiesList,
 * and both search and confirm call it first. A search swaps in a filtered table, and IndexList
 * maps its rows back to original indices; RefreshUI clears IndexList to restore the full view.
 * Expected order: constructor, then PrepareUiForShow (or Load as a fallback), then user actions,
 * with results read from the public fields after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DrawToolLib.Hepler;
using MultiLingual;

namespace NorviTra.AidForm
{
    public partial class SelectData : FormBase.FormBase
    {
        /*
        要绑定的所有数据
        */
        List<AllData> AllDatas = null;
        //总打印数
        public int DataVolume;
        /*
        用于记录数据是第几个分部  比如第三部分的数据  那么列表内容应该是[2,数据的列]
        [0,0],[0,1],[0,2]
        [1,0],[1,1],[1,2]
        [2,0],[2,1],[2,2]
        */
        List<int[]> Record = new List<int[]>();
        /*
        需要打印的数据需要选中 用一一对应的bool类型数据标识
        */
        public bool[] CheckList = null;
        //搜索功能记录索引
        List<int> IndexList = new List<int>();
        /*
        打印份数记录
        */
        List<int> CopiesList = new List<int>();

        /// <summary>
        /// True until PrepareUiForShow's first RefreshUI finishes. While true, copy counts are
        /// spread from tmpRepeatCopies; afterwards each rebuild reuses CopiesList by row index.
        /// </summary>
        bool FirstTime = true;
        /// <summary>
        /// Set while the combo's items are rebuilt, so the SelectedIndexChanged handler ignores
        /// selection changes that come from clearing the list.
        /// </summary>
        bool _suppressColNameChange = false;

        /// <summary>
        /// Set in the constructor from checkList's length, or from DataVolume when no check list is
        /// passed.
        /// </summary>
        public int TotalNumberOfBranches = 0;//总分支数，用将数据排列到每列上

        /// <summary>
        /// Makes PrepareUiForShow a one-shot, whether the owner calls it before showing or the Load
        /// handler calls it.
        /// </summary>
        private bool _uiPrepared;
        //记录临时选择
        /// <summary>
        /// 选中后的数据列表备份
        /// </summary>
        public List<AllData> tmpAllDatas;
        //记录份数
        public List<int> RepeatCopies = null;
        //记录临时份数
        public List<int> tmpRepeatCopies = null;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="allDatas">数据列表</param>
        public SelectData(List<AllData> allDatas, int dataVolume, bool[] checkList, List<int> repeatCopies)
        {
            InitializeComponent();
            AllDatas = allDatas ?? new List<AllData>();
            // A volume of zero or less becomes 1, e.g. 0 -> 1, so the fallback check list is never
            // requested for zero entries.
            DataVolume = Math.Max(1, dataVolume);
            TotalNumberOfBranches = DataVolume;
            // A non-empty incoming list wins: dataVolume 10 with a 4-entry list gives DataVolume
            // 4. The array is kept by reference, so DataChange writes ticks straight into the
            // caller's array.
            if (checkList != null && checkList.Length > 0)
            {
                CheckList = checkList;
                TotalNumberOfBranches = checkList.Length;
                DataVolume = checkList.Length;
            }
            else
            {
                CheckList = Hepler.PrintDataSelectionHelper.CreateAllSelectedCheckList(DataVolume);
                TotalNumberOfBranches = DataVolume;
            }

            // This copy list is sized against CheckList.Length and feeds the first distribution of
            // copy counts in RefreshUI.
            tmpRepeatCopies = Hepler.PrintDataSelectionHelper.EnsureRepeatCopies(repeatCopies, CheckList.Length);

            // Runs after InitializeComponent because it relocalizes toolStrip1 and the form's
            // controls, which exist only once they have been created.
            ChangeLang();
        }

        /// <summary>
        /// 加载表格数据
        /// </summary>
        /// <param name="sender">触发事件对象</param>
        /// <param name="e">事件参数</param>
        private void SelectData_Load(object sender, EventArgs e)
        {
            // Any exception from the title or the layout pass is swallowed, so the dialog still
            // opens with the designer positions.
            try
            {
                this.Title = MultiLingual.PublicLanguage._DataSource;

                // 若未调用 PrepareUiForShow，在此兜底
                if (!_uiPrepared)
                    PrepareUiForShow();

                // 同向布局：以高亮栏 toolStrip1 为左缘基准，将「读取」「输入」「选择属性」统一平移
                if (this.toolStrip1 != null && this.CboColName != null &&
                    this.Btn_Inquire != null && this.textBox1 != null && this.label1 != null)
                {
                    // With the designer values (toolStrip1 at 14,59; CboColName at 442,10; label1
                    // width 99), the search button lands at 14,10, the text box at 19,18, the
                    // label at 337,18 and the combo at 436,10.
                    Point stripLoc = this.toolStrip1.Location;   // 高亮栏左上角（DockStyle=None 放置位置）

                    // 1) 「读取」按钮与高亮栏左缘对齐
                    Point cboLoc = this.CboColName.Location;
                    this.Btn_Inquire.Location = new Point(stripLoc.X, cboLoc.Y);

                    // 2) 「输入」文本框移到读取按钮内
                    this.textBox1.Location = new Point(
                        this.Btn_Inquire.Location.X + 5,
                        this.Btn_Inquire.Location.Y + 8);

                    // 3) 「选择属性」标签与输入文本框垂直对齐
                    Point lblLoc = this.label1.Location;
                    // Only the label's Y changes, so it lines up with the text box row while
                    // keeping its X.
                    this.label1.Location = new Point(lblLoc.X, this.textBox1.Location.Y);

                    // 4) 下拉紧跟标签：x = 标签右边缘；y = Btn_Inquire.y
                    this.CboColName.Location = new Point(
                        this.label1.Location.X + this.label1.Width,
                        this.Btn_Inquire.Location.Y);
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        public void PrepareUiForShow()
        {
            // Repeat calls return here, so the checkbox column is added only once and the copy
            // counts are distributed only once.
            if (_uiPrepared) return;

            // The unbound checkbox column is added before any DataSource is bound. RefreshUI,
            // FuzzySearch, CheckCtrl and DataChange all look it up by this name.
            if (DgvTableContain.Columns["CheckBoxColumn"] == null)
            {
                DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
                dataGridViewCheckBoxColumn.HeaderText = string.Empty;
                dataGridViewCheckBoxColumn.Name = "CheckBoxColumn";
                dataGridViewCheckBoxColumn.Width = 35;
                DgvTableContain.Columns.Add(dataGridViewCheckBoxColumn);
            }

            // RefreshUI must run while FirstTime is still true so that CopiesList is filled from
            // tmpRepeatCopies; clearing FirstTime afterwards makes later rebuilds reuse those
            // counts.
            RefreshUI();
            FirstTime = false;

            // Filled after the grid is built; the suppression flag inside keeps it from rewriting
            // CopyColumn.
            FillCboColNameFromAllDatas();
            _uiPrepared = true;
        }

        private void FillCboColNameFromAllDatas()
        {
            if (CboColName == null) return;

            // Clearing the items and resetting SelectedIndex can raise SelectedIndexChanged; the
            // flag makes that handler return, and the finally block restores the flag even if
            // filling throws.
            _suppressColNameChange = true;
            try
            {
                CboColName.Items.Clear();
                CboColName.SelectedIndex = -1;
                CboColName.Text = string.Empty;

                // Names are deduplicated case-insensitively, so "Name" and "NAME" give one entry
                // spelled as first seen. Null or empty names are skipped.
                HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                if (AllDatas != null)
                {
                    for (int i = 0; i < AllDatas.Count; i++)
                    {
                        List<string> names = AllDatas[i].ColumnNamelist;
                        if (names == null) continue;
                        for (int j = 0; j < names.Count; j++)
                        {
                            string name = names[j];
                            if (string.IsNullOrEmpty(name)) continue;
                            if (!seen.Add(name)) continue;
                            CboColName.Items.Add(name);
                        }
                    }
                }

                // CheckList.Length == 1 时不可选；无列名时也不可用
                bool splitEligible = (CheckList != null && CheckList.Length > 1);
                bool hasColumns = CboColName.Items.Count > 0;
                // Splitting by column needs at least two entries and at least one name; otherwise
                // the combo stays disabled with nothing selected.
                CboColName.Enabled = splitEligible && hasColumns;
            }
            finally
            {
                _suppressColNameChange = false;
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            // Fallbacks for when the constructor's values were replaced: an empty CheckList
            // becomes all-true with max(1, DataVolume) entries.
            if (AllDatas == null) AllDatas = new List<AllData>();
            if (CheckList == null || CheckList.Length == 0)
            {
                CheckList = new bool[Math.Max(1, DataVolume)];
                for (int i = 0; i < CheckList.Length; i++) CheckList[i] = true;
            }

            // The copy list is re-sized on every rebuild against the current CheckList length.
            tmpRepeatCopies = Hepler.PrintDataSelectionHelper.EnsureRepeatCopies(tmpRepeatCopies, CheckList.Length);

            Record.Clear();
            // An empty IndexList marks the grid as the full view, which tells DataChange that row
            // i is data entry i.
            IndexList.Clear();

            DataTable dt = new DataTable();

            //搜索AllDatas的列集合  获取列名 列名为绑定数据库数据时的值
            for (int i = 0; i < AllDatas.Count; i++)
            {
                // The first occurrence of each non-empty name becomes a column, and Record stores
                // [data index, column index]. Example: names [A,B] and [B,C] give columns A,B,C
                // with Record [0,0],[0,1],[1,1]; the second B's values are not shown.
                for (int j = 0; j < AllDatas[i].ColumnNamelist.Count; j++)
                {
                    if (AllDatas[i].ColumnNamelist[j] != "")//每次新建都是从0开始 我们让第一条不为空的开始 后面存入空值
                    {
                        string NameOfColumn = AllDatas[i].ColumnNamelist[j];
                        if (!dt.Columns.Contains(NameOfColumn))
                        {
                            dt.Columns.Add(AllDatas[i].ColumnNamelist[j], typeof(string));
                            //表格列名是能重复的，但是dvg的列名不能重复，所以不重复的列名做标识 去重
                            Record.Add(new int[] { i, j });
                        }
                        
                    }
                    
                }
            }
           
            //遍历数据的分部 a分部是d1 b分部d2 a1 a2 a3 b1 b2 b3
            for (int i = 0; i < CheckList.Length; i++)
            {
                // Row i takes the i-th value of each recorded Datalist. A list shorter than
                // CheckList leaves its cells empty, e.g. a 3-item list in a 5-row grid leaves rows
                // 3 and 4 blank.
                object[] ds = new object[Record.Count];
                //遍历所有数据的列
                for (int j = 0; j < Record.Count; j++)
                {
                    List<string> strings = AllDatas[Record[j][0]].Datalist[Record[j][1]];
                    if (i < strings.Count)
                    {
                        ds[j] = strings[i];
                    }
                }
                dt.Rows.Add(ds);
            }
            // The copy column appears only when there are at least two entries, and it is moved to
            // the first data position.
            if (!dt.Columns.Contains("CopyColumn") && CheckList.Length > 1)
            {
                dt.Columns.Add(new DataColumn("CopyColumn", typeof(string)));

                dt.Columns["CopyColumn"].SetOrdinal(0);
                if (FirstTime)
                {
                    CopiesList.Clear();

                    int repeatCount = Math.Max(1, tmpRepeatCopies.Count);
                    // Rows are split into equal buckets, one per copy value. Example: 7 rows with
                    // copies [2,5,3] gives bucket size ceil(7/3)=3, so rows 0-2 get 2, rows 3-5
                    // get 5 and row 6 gets 3.
                    decimal num = Math.Ceiling((decimal)CheckList.Length / (decimal)repeatCount);
                    if (num < 1m) num = 1m;

                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        int bucketIndex = (int)Math.Floor((decimal)n / num);
                        // The bucket index is clamped so that a rounding overshoot reuses the last
                        // copy value instead of indexing past the list.
                        if (bucketIndex >= tmpRepeatCopies.Count)
                            bucketIndex = tmpRepeatCopies.Count - 1;

                        dt.Rows[n]["CopyColumn"] = tmpRepeatCopies[bucketIndex];
                        CopiesList.Add(tmpRepeatCopies[bucketIndex]);
                    }

                }
                else
                {
                    // Later rebuilds restore counts from CopiesList by row index, keeping what
                    // DataChange saved.
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        dt.Rows[n]["CopyColumn"] = CopiesList[n];
                    }
                }
            }

            DgvTableContain.DataSource = dt;
            for (int j = 0; j < DgvTableContain.Columns.Count; j++)
            {
                // Sorting is disabled because a row's position is its index into CheckList and
                // CopiesList; a sorted grid would write ticks to the wrong entries.
                DgvTableContain.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            for (int i = 0; i < DgvTableContain.Rows.Count; i++)
            {
                // Checkbox values are set after binding because the rows exist only once
                // DataSource is assigned.
                DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value = CheckList[i];
            }
        }


        /// <summary>
        /// 模糊查询
        /// </summary>
        /// <param name="terms">查询条件</param>
        private void FuzzySearch(string terms)
        {
            /*
            用于记录数据是第几个分部 
            */
            Record.Clear();
            // Builds the same full table as RefreshUI, except that missing values are DBNull,
            // before filtering it.
            DataTable dt = new DataTable();
           
            //再添加我们需要的值 先添加列 再添加行
            //搜索AllDatas的列集合  获取列名 列名为绑定数据库数据时的值
            for (int i = 0; i < AllDatas.Count; i++)
            {
                for (int j = 0; j < AllDatas[i].ColumnNamelist.Count; j++)
                {
                    if (AllDatas[i].ColumnNamelist[j] != "")//每次新建都是从0开始 我们让第一条不为空的开始 后面存入空值
                    {
                        string NameOfColumn = AllDatas[i].ColumnNamelist[j];
                        if (!dt.Columns.Contains(NameOfColumn))
                        {
                            dt.Columns.Add(AllDatas[i].ColumnNamelist[j], typeof(string));
                            //表格列名是能重复的，但是dvg的列名不能重复，所以不重复的列名做标识 去重
                            Record.Add(new int[] { i, j });
                        }

                    }

                }
            }
            //遍历数据的分部 a分部是d1 b分部d2 a1 a2 a3 b1 b2 b3
            for (int i = 0; i < CheckList.Length; i++)
            {
                object[] ds = new object[Record.Count];
                //遍历所有数据的列
                for (int j = 0; j < Record.Count; j++)
                {
                    List<string> strings = AllDatas[Record[j][0]].Datalist[Record[j][1]];
                    if (i < strings.Count)
                    {
                        ds[j] = strings[i];
                    }
                    else
                    {
                        // 该列数据不足时用空值占位，保证每行参数数目与列数一致
                        ds[j] = DBNull.Value;
                    }

                }
                dt.Rows.Add(ds);
            }
            // After filtering, IndexList[i] holds the original row index of filtered row i.
            dt = GetFilteredTable(dt, terms);
            // CopyColumn is added after filtering, so search terms never match copy counts.
            if (!dt.Columns.Contains("CopyColumn") && CheckList.Length > 1)
            {
                dt.Columns.Add(new DataColumn("CopyColumn", typeof(string)));

                dt.Columns["CopyColumn"].SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // A filtered row with no saved count shows "0".
                        if (IndexList != null && i < IndexList.Count && CopiesList != null && IndexList[i] < CopiesList.Count)
                        {
                            dt.Rows[i]["CopyColumn"] = CopiesList[IndexList[i]];
                        }
                        else
                        {
                            dt.Rows[i]["CopyColumn"] = "0";
                        }
                    }
                    catch
                    {
                        // 如果出现任何访问索引问题，设置默认值
                        dt.Rows[i]["CopyColumn"] = "0";
                    }
                }
                                
            }

            // Columns are made unsortable again here, since IndexList ties each filtered row's
            // position to its original index.
            DgvTableContain.DataSource = dt;
            for (int j = 0; j < DgvTableContain.Columns.Count; j++)
            {
                DgvTableContain.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            //从CheckList中取数给每行的"CheckBoxColumn"值
            for (int i = 0; i < DgvTableContain.Rows.Count; i++)
            {
                try
                {
                    // 检查索引是否在有效范围内
                    if (IndexList != null && i < IndexList.Count && CheckList != null && IndexList[i] < CheckList.Length)
                    {
                        // Ticks come from the original entry, so a filtered view shows the same
                        // selection as the full view.
                        DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value = CheckList[IndexList[i]];
                    }
                    else
                    {
                        // 如果出现任何问题，将CheckBox设为未选中状态
                        DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value = false; // 设为未选中状态
                    }
                }
                catch
                {
                    // 如果出现任何问题，将CheckBox设为未选中状态
                    DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value = false; // 设为未选中状态
                }
            }
        }


        /// <summary>
        /// 获取过滤后的数据表
        /// </summary>
        /// <param name="dt">原始数据表</param>
        /// <param name="searchString">查询条件</param>
        /// <returns>包含过滤结果的新数据表</returns>
        private DataTable GetFilteredTable(DataTable dt, string searchString)
        {
            // Cleared first, so a search with no matches leaves IndexList empty and DataChange
            // then treats the empty grid as the full view.
            this.IndexList.Clear();
            DataTable newDt = dt.Clone();  // 克隆表结构
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                string colName = dt.Columns[i].ToString();
                // The column name is bracketed for the DataTable expression syntax, with backslash
                // and ] escaped, e.g. a]b -> [a\]b].
                string colName1 = "[" + colName.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
                // Quotes are doubled before wildcards are bracketed, e.g. O'* -> O''[*], so the
                // term matches literally inside the quoted pattern.
                string searchString1 = EscapeLikeValue(searchString.Replace("'", "''"));
                string filter = colName1 + " like '%" + searchString1 + "%' ";
                // Each column is searched with a contains-style LIKE; DBNull cells do not match.
                DataRow[] rows = dt.Select(filter);

                foreach (DataRow row in rows)
                {
                    // A row that matches in several columns is imported once. Order follows the
                    // first column that matches: a match on row 4 in column 0 and on row 1 in
                    // column 1 gives IndexList [4,1].
                    int index = dt.Rows.IndexOf(row);
                    if (this.IndexList.Contains(index))
                        continue;
                    newDt.ImportRow(row);
                    this.IndexList.Add(index);
                }
            }

            return newDt;
        }

        /// <summary>
        /// 转义 like 条件中的通配符
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Each of * % [ ] is wrapped in brackets so it matches literally, e.g. 50% -> 50[%].
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 全选 取消 反选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, EventArgs e)
        {
            // The designer Tags "0", "1" and "2" map to select all, clear all and invert.
            switch (Convert.ToInt16(((ToolStripButton)sender).Tag))
            {
                case 0:
                    CheckCtrl(true);
                    break;
                case 1:
                    CheckCtrl(false);
                    break;
                case 2:
                    CheckCtrl();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 将选择框设置为true false  如果ch为null则全部取反
        /// </summary>
        /// <param name="check"></param>
        private void CheckCtrl(bool? check = null)
        {
            // Only grid cells change here; CheckList picks them up on the next DataChange, through
            // search or confirm.
            if (DgvTableContain.DataSource != null && DgvTableContain.Rows.Count > 0)
            {
                //Row行  每一行都设置值
                for (int i = 0; i < DgvTableContain.Rows.Count; i++)
                {
                    if (check != null)
                        DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value = check;
                    else
                        DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value = !Convert.ToBoolean(DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value);
                }
            }
        }
        /// <summary>
        /// 确认的时候该功能执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                //检查数据变动 写入
                DataChange();

                Hepler.DataSelectionResult selection = Hepler.PrintDataSelectionHelper.ApplySelection(AllDatas, CheckList, CopiesList);
                // On failure the dialog stays open and the output fields keep their earlier
                // values.
                if (!selection.Success)
                    return;

                this.tmpAllDatas = selection.FilteredDatas;
                this.DataVolume = selection.DataVolume;
                this.RepeatCopies = selection.RepeatCopies;
                this.tmpRepeatCopies = selection.TmpRepeatCopies;

                // Setting DialogResult closes a modal dialog; the caller reads tmpAllDatas,
                // DataVolume, RepeatCopies and tmpRepeatCopies.
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                // An exception still returns OK, with the output fields as they were before this
                // click.
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// 取消的时候該按鈕執行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Returns No, and the output fields are left as they were.
            this.DialogResult = DialogResult.No;
        }
        /// <summary>
        /// 检查数据变动 写入
        /// </summary>
        private void Btn_Inquire_Click(object sender, EventArgs e)
        {
            // Both branches below replace the DataSource and rebuild ticks from CheckList, so
            // current edits are saved first.
            DataChange();
            if (!string.IsNullOrEmpty(textBox1.Text))
            {
                FuzzySearch(textBox1.Text);
            }
            else
            {
                // An empty search box returns to the full view, which also clears IndexList.
                RefreshUI();
            }
        }

        #region 试着语言转换
        /// <summary>
        /// 转换语言
        /// </summary>
        private void ChangeLang()
        {
            // The toolbar is relocalized separately because its buttons are ToolStrip items, not
            // child controls of the form.
            MultiLingual.Localization.RefreshToolbarLanguage(toolStrip1);
            MultiLingual.Localization.RefreshFormLanguage(this);
        }
        /// <summary>
        /// 按所选列名给每行设置打印份数（DataTable 列 CopyColumn）
        /// </summary>
        private void CboColName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes raised while FillCboColNameFromAllDatas rebuilds the
            // items.
            if (_suppressColNameChange)
                return;

            int totalCount = 0;

            // "只有一个数据" 场景：默认状态下该下拉框不可用且没有任何选中项（见 FillCboColNameFromAllDatas）；
            // 此时直接返回，避免改动 CopyColumn。
            if (CheckList == null || CheckList.Length <= 1)
                return;

            // Works on whatever table is bound, so in a filtered view only the visible rows
            // change.
            if (!(DgvTableContain.DataSource is DataTable table) || table.Rows.Count == 0 ||
                !table.Columns.Contains("CopyColumn"))
                return;

            // 下拉框未成功选中任何列名：不计算，也不改写当前份数
            if (CboColName.SelectedIndex < 0)
                return;

            // The column must exist in the bound table; a name taken from the data but not present
            // in the grid does nothing.
            string selectedColumn = CboColName.Text;
            if (string.IsNullOrEmpty(selectedColumn) || !table.Columns.Contains(selectedColumn))
                return;

            for (int i = 0; i < table.Rows.Count; i++)
            {
                try
                {
                    int temp = 1;
                    // A failed parse sets temp to 0, and anything below 1 becomes 1. Example: "3",
                    // "abc" and "-2" give 3, 1 and 1, for a total of 5.
                    int.TryParse(Convert.ToString(table.Rows[i][selectedColumn]), out temp);
                    temp = temp >= 1 ? temp : 1;

                    totalCount += temp;
                    // Past 100000 total copies the loop stops: rows already written keep their new
                    // counts and the rest keep their old ones.
                    if (totalCount > 100000)
                    {
                        System.Windows.Forms.MessageBox.Show(PublicLanguage._MaxPrintCount);
                        return;
                    }

                    // Only the grid table changes; CopiesList is updated by the next DataChange.
                    table.Rows[i]["CopyColumn"] = temp;
                }
                catch
                {
                    // ignore
                }
            }
        }
        #endregion
        /// <summary>
        /// 检查数据变动 写入
        /// </summary>
        private void DataChange()
        {
            // The whole body is guarded, so a null DataSource or an index error stops the
            // copy-back partway without reporting it.
            try
            {
                DataTable dataTable = (DataTable)DgvTableContain.DataSource;

                int TotalCopies = 0;//总打印数校验 限制十万
                //当前表格为搜索结果
                if (IndexList.Count > 0)
                {
                    // Filtered view: row i writes to the original entry IndexList[i].
                    for (int i = 0; i < DgvTableContain.Rows.Count; i++)
                    {
                        CheckList[IndexList[i]] = Convert.ToBoolean(DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value);
                        /*
                        用于记录数据是第几个分部 
                        [0,0],[0,1],[0,2]
                        [1,0],[1,1],[1,2]
                        [2,0],[2,1],[2,2]
                        */
                        for (int j = 0; j < AllDatas.Count; j++)
                        {
                            // The inner loops repeat the same write once for each Datalist of each
                            // AllData.
                            for (int k = 0; k < AllDatas[j].Datalist.Count; k++)
                            {
                                //从表格取到数据  防止出错先解析一下 解析失败则保留原份数
                                int num;
                                // A missing copy column or an unparsable count, such as an empty
                                // cell, keeps the previously saved count.
                                if (!dataTable.Columns.Contains("CopyColumn") || !int.TryParse(dataTable.Rows[i]["CopyColumn"].ToString(), out num))
                                    break;
                                // The running total grows by the count on each pass; once it
                                // exceeds 100000, the remaining writes are skipped.
                                TotalCopies += num;
                                //只有十万条数据
                                if (TotalCopies > 100000)
                                {
                                    break;
                                }
                                CopiesList[IndexList[i]] = num;
                            }

                        }

                    }
                }
                else
                {
                    // Full view: row i is data entry i.
                    for (int i = 0; i < DgvTableContain.Rows.Count; i++)
                    {
                        CheckList[i] = Convert.ToBoolean(DgvTableContain.Rows[i].Cells["CheckBoxColumn"].Value);
                        /*
                        用于记录数据是第几个分部
                        [0,0],[0,1],[0,2]
                        [1,0],[1,1],[1,2]
                        [2,0],[2,1],[2,2]
                        */
                        for (int j = 0; j < AllDatas.Count; j++)
                        {
                            for (int k = 0; k < AllDatas[j].Datalist.Count; k++)
                            {
                                //从表格取到数据  防止出错先解析一下 解析失败则保留原份数
                                int num;
                                // Same rule as the filtered branch: an unparsable count keeps the
                                // earlier value in CopiesList.
                                if (!dataTable.Columns.Contains("CopyColumn") || !int.TryParse(dataTable.Rows[i]["CopyColumn"].ToString(), out num))
                                    break;
                                //只有十万条数据
                                if (TotalCopies > 100000)
                                {
                                    break;
                                }
                                // Saves row i's parsed count at the same index in CopiesList that
                                // RefreshUI reads back on the next rebuild.
                                CopiesList[i] = num;
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
