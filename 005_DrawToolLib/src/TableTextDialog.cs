/*
 * Edits the layout and data-source settings of a TableInfo: the source kind, font, word and row
 * spacing, alignment, mirror and inversion flags. Every control handler writes straight into
 * TableInfo, so the object already holds the edits when OK is clicked. The data source lives in
 * slot 0 of DataSourceList as one string dictionary whose "Type" is "0" (fixed text), "1"
 * (inserted item) or "2" (sequence), and each edit replaces that slot. Load pushes TableInfo into
 * the controls, which fires their change handlers, then moves focus to the text box from a
 * background thread through BeginInvoke.
 */
using System;
using System.Windows.Forms;
using Tools;
using DrawToolLib.Hepler;
using System.Collections.Generic;
using System.Linq;
using CustomControl;
using FormBase;
using MultiLingual;
using System.Threading;
using DrawToolLib.SettingDialog;

namespace DrawToolLib
{
    public class TableTextDialog : FormBase.FormBase
    {
        private GraphicsList graphicsList;
        /// <summary>
        /// Background thread started on Load; it only queues the focus call and then ends.
        /// </summary>
        private Thread thread;
        private Panel tabPage1;
        private NumericUpDown UpdnRowSpacing;
        private Label LabelRowSpacing;
        private ComboBox CmbAlignment;
        private Label LabelAlignment;
        private NumericUpDown UpdnWordSpace;
        private Label LabelWordSpace;
        private Label LabelFontSettings;
        private FlowLayoutPanel flowLayoutPanel3;
        private TextBox TxtText;
        private Panel PanelDatabaseData;
        private Button BtnInsert;
        private Button BtnCurConn;
        private Panel PanelSelfIncreasingData;
        private TextBox TxtQuantity;
        private TextBox TxtRecursiveVariable;
        private TextBox TxtInitialValue;
        private Label LabelProgressiveValue;
        private Label LabelQuantity;
        private Label LabelRecurrentVariable;
        private ComboBox CmbSequenceType;
        private ComboBox CmbDataSources;
        private Label TxtDataSources;
        private Button BtnCancel;
        private Button BtnOK;
        private Panel panel2;
        private Button BtnAntiBlack;
        private Panel panel1;
        private Button BtnMirrorImage;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label LabelSequenceType;
        private Button BtnFontSettings;
        /// <summary>
        /// Standard font dialog, used only when building or showing FontDialogEx throws.
        /// </summary>
        private FontDialog fntDlg;
        int Index = -1;
        /// <summary>
        /// Public holder of the edited settings; every handler below reads or writes it.
        /// </summary>
        public TableInfo TableInfo = new TableInfo();
        /// <summary>
        /// Designer path: no localization, and TableInfo keeps its field default.
        /// </summary>
        public TableTextDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Localizes the form, then stores tableInfo.Clone() rather than the passed reference, so
        /// handlers write to the clone.
        /// </summary>
        public TableTextDialog(TableInfo tableInfo)
        {
            InitializeComponent();
            Localization.RefreshFormLanguage(this);
            TableInfo = tableInfo.Clone();
        }

        private void LibraryDialog_Load(object sender, EventArgs e)
        {
            Title = PublicLanguage._WinText;
            // The first value in slot 0 ("Type") is parsed as the combo index, and an empty list
            // gives 0 (fixed text). Because the combo starts at -1, this assignment fires
            // CmbDataSources_SelectedIndexChanged, which fills the matching editor. A non-numeric
            // type makes int.Parse throw.
            CmbDataSources.SelectedIndex =  CmbDataSources.SelectedIndex = TableInfo.DataSourceList.Count <= 0 ? 0 : int.Parse(TableInfo.DataSourceList[0].ElementAt(0).Value); // 数据来源
            BtnFontSettings.Text = TableInfo.Font.Name.ToString() + ", " + TableInfo.Font.Size.ToString() + "pt, " + TableInfo.Font.Style.ToString();
            // The designer limits both spin boxes to -5..50. A stored value outside that range
            // makes this assignment throw.
            UpdnWordSpace.Value = TableInfo.WordSpacing; // 行字间距
            UpdnRowSpacing.Value = TableInfo.RowSpacing;
            CmbAlignment.SelectedIndex = GetTxtLocStyle(TableInfo.TxtLocStyle); // 文字对齐方式
            // Colours the toggle buttons to match the stored flags; the Click handlers keep colour
            // and flag in step afterwards.
            SetButton(BtnMirrorImage, TableInfo.MirrorImage); // 水平镜像
            SetButton(BtnAntiBlack, TableInfo.AntiBlack); // 是否黑白反转
            // Focus is set from a separate thread only by posting to the UI thread, since controls
            // must be touched on the thread that created them.
            thread = new Thread(new ThreadStart(focusThread));
            thread.IsBackground = true;
            thread.Start();
        }

        private void focusThread()
        {
            try
            {
                Action action = () =>
                {
                    if (!TxtText.Focused)
                        TxtText.Focus();
                };
                // If the window handle doesn't exist yet, nothing is posted and the focus stays
                // where it is.
                if (IsHandleCreated)
                    BeginInvoke(action);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }

        /// <summary>
        /// “数据来源”修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbDataSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three editors are hidden first, so only the one matching the index is shown: 0
            // the text box, 1 the database panel, 2 the sequence panel.
            TxtText.Visible = false;
            PanelSelfIncreasingData.Visible = false;
            PanelDatabaseData.Visible = false;
            switch (CmbDataSources.SelectedIndex)
            {
                case 0:
                    TxtText.Visible = true;
                    // Setting Text fires TxtText_TextChanged when the text differs. That rewrites
                    // slot 0 as a type "0" entry, so a stored type "1" or "2" entry is replaced by
                    // its FirstValue text.
                    TxtText.Text = TableInfo.DataSourceList.Count == 0 ? "" : TableInfo.DataSourceList[0].ElementAt(1).Value;
                    break;
                case 1:
                    // Nothing is written here; slot 0 changes only when the Insert dialog returns
                    // OK.
                    PanelDatabaseData.Visible = true;
                    break;
                case 2:
                    PanelSelfIncreasingData.Visible = true;
                    CmbSequenceType.SelectedIndex = 0;
                    // Stored values are restored only when slot 0 already holds a type "2" entry.
                    // Positions 1 to 3 are FirstValue, AddedValue and Quantity, as written by
                    // Serialization_TextChanged. Each Text assignment fires that handler, and
                    // until all three boxes parse, those calls throw and are logged.
                    if (TableInfo.DataSourceList.Count > 0 && TableInfo.DataSourceList[0].ElementAt(0).Value == "2")
                    {
                        CmbSequenceType.SelectedIndex = 0;
                        TxtInitialValue.Text = TableInfo.DataSourceList[0].ElementAt(1).Value;
                        TxtRecursiveVariable.Text = TableInfo.DataSourceList[0].ElementAt(2).Value;
                        TxtQuantity.Text = TableInfo.DataSourceList[0].ElementAt(3).Value;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 固定文本修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtText_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke replaces slot 0, or adds it when the list is empty, so this path
            // never grows the list past one entry. FirstValue is added second, which is where
            // BtnOK_Click reads by position.
            Dictionary<string, string> keyValues = new Dictionary<string, string>()
                            {{"Type","0"},{"FirstValue",((Control)sender).Text}};
            if (TableInfo.DataSourceList.Count > 0)
            {
                TableInfo.DataSourceList[0] = keyValues;
            }
            else
            {
                TableInfo.DataSourceList.Add(keyValues);
            }
        }

        /// <summary>
        /// “链接”按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCurConn_Click(object sender, EventArgs e)
        {
            // The selection window is shown modally, and its result is not used here.
            using (DataSourceManager.UI.FrmSelect frm = new DataSourceManager.UI.FrmSelect())
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// “插入”按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnInsert_Click(object sender, EventArgs e)
        {
            using (ItemInsertDialog frm = new ItemInsertDialog(null))
            {
                // The dialog is shown only when its IsClose is true. Slot 0 is replaced only on
                // OK.
                if (frm.IsClose && frm.ShowDialog() == DialogResult.OK)
                {
                    Dictionary<string, string> keyValues = new Dictionary<string, string>()
                            {{"Type","1"},{"FirstValue",frm.FirstValue},{"ColumnName",frm.ColumnName}, {"QuerySql",frm.QuerySql},
                                {"ConnectionStr",frm.ConnectionStr},{"TableName",frm.TableName},{"ExcelUrl",frm.ExcelUrl}};
                    if (TableInfo.DataSourceList.Count > 0)
                    {
                        TableInfo.DataSourceList[0] = keyValues;
                    }
                    else
                    {
                        TableInfo.DataSourceList.Add(keyValues);
                    }
                }
            }
        }
        /// <summary>
        /// 序列化修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Serialization_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Empty, non-numeric or overflowing text makes long.Parse throw. The exception is
                // logged and the list is left unchanged, so partial typing never stores a
                // half-filled entry.
                long initialValue = long.Parse(TxtInitialValue.Text);
                long recursiveVariable = long.Parse(TxtRecursiveVariable.Text);
                long quantity = long.Parse(TxtQuantity.Text);
                // A zero step or a quantity of 0 or less stores nothing, and the previous entry
                // stays. Example: "001", "1", "10" stores FirstValue "001" (the raw text, zeros
                // kept), AddedValue "1", Quantity "10".
                if (recursiveVariable != 0 && quantity > 0)
                {
                    Dictionary<string, string> keyValues = new Dictionary<string, string>()
                            {{"Type","2"},{"FirstValue",TxtInitialValue.Text},{"AddedValue",recursiveVariable.ToString()}, { "Quantity",quantity.ToString()}};
                    if (TableInfo.DataSourceList.Count > 0)
                    {
                        TableInfo.DataSourceList[0] = keyValues;
                    }
                    else
                    {
                        TableInfo.DataSourceList.Add(keyValues);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }

        /// <summary>
        /// 文本字体样式设置按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFontSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from FontDialogEx falls through to the standard dialog below,
                // limited to 4–200 pt and shown without colour or Apply.
                string languageType = MultiLingual.Default._DefaultLanguage;
                using (FontDialogEx dialog = new FontDialogEx(TableInfo.Font, languageType))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        TableInfo.Font = dialog.Font;
                    }
                }
            }
            catch (Exception)
            {
                fntDlg.AllowSimulations = true;
                fntDlg.AllowVectorFonts = true;
                fntDlg.AllowVerticalFonts = true;
                fntDlg.MaxSize = 200;
                fntDlg.MinSize = 4;
                fntDlg.ShowApply = false;
                fntDlg.ShowColor = false;
                fntDlg.ShowEffects = true; // 是否显示下划线、删除线等效果
                fntDlg.Font = TableInfo.Font;
                if (fntDlg.ShowDialog() == DialogResult.OK)
                    TableInfo.Font = fntDlg.Font;
            }
            // The button caption is rebuilt in both paths, e.g. a 9 pt regular font named Arial
            // gives "Arial, 9pt, Regular".
            BtnFontSettings.Text = TableInfo.Font.Name.ToString() + ", " + TableInfo.Font.Size.ToString() + "pt, " + TableInfo.Font.Style.ToString();
        }

        /// <summary>
        /// 文本对齐样式修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Combo positions 0–3 map to LeftMiddle, Middle, RightMiddle and Tile. GetTxtLocStyle
            // is the inverse mapping, so both must change together.
            switch (CmbAlignment.SelectedIndex)
            {
                case 0:
                    TableInfo.TxtLocStyle = enumTableTxtLocation.LeftMiddle;
                    break;
                case 1:
                    TableInfo.TxtLocStyle = enumTableTxtLocation.Middle;
                    break;
                case 2:
                    TableInfo.TxtLocStyle = enumTableTxtLocation.RightMiddle;
                    break;
                case 3:
                    TableInfo.TxtLocStyle = enumTableTxtLocation.Tile;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 字间距修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdnWordSpace_ValueChanged(object sender, EventArgs e)
        {
            // The cast drops any fractional part of the spin value.
            TableInfo.WordSpacing = (int)((NumericUpDown)sender).Value;
        }

        /// <summary>
        /// 行距修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdnRowSpacing_ValueChanged(object sender, EventArgs e)
        {
            TableInfo.RowSpacing = (int)((NumericUpDown)sender).Value;
        }

        /// <summary>
        /// “镜像”按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMirrorImage_Click(object sender, EventArgs e)
        {
            // The flag is flipped first, so SetButton colours the button for the new state.
            TableInfo.MirrorImage = !TableInfo.MirrorImage;
            SetButton(BtnMirrorImage, TableInfo.MirrorImage);
        }

        /// <summary>
        /// “反转”按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAntiBlack_Click(object sender, EventArgs e)
        {
            TableInfo.AntiBlack = !TableInfo.AntiBlack;
            SetButton(BtnAntiBlack, TableInfo.AntiBlack);
        }

        /// <summary>
        /// "OK"按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Reads the value at position 1 of slot 0, which is FirstValue in every dictionary
            // this dialog builds: the text, the inserted item's first value, or the sequence
            // start. An empty list gives "".
            TableInfo.Text = TableInfo.DataSourceList.Count == 0 ? "" : TableInfo.DataSourceList[0].ElementAt(1).Value;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// “Cancel”按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Returns DialogResult.No rather than Cancel.
            DialogResult = DialogResult.No;
        }
        /// <summary>
        /// 设置文本对齐样式
        /// </summary>
        /// <param name="txtLocStyle"></param>
        /// <returns></returns>
        private int GetTxtLocStyle(enumTableTxtLocation txtLocStyle)
        {
            // Inverse of CmbAlignment_SelectedIndexChanged. Any value outside the four cases falls
            // back to 0 (left).
            int index = 0;
            switch (txtLocStyle)
            {
                case enumTableTxtLocation.LeftMiddle:
                    index = 0;
                    break;
                case enumTableTxtLocation.Middle:
                    index = 1;
                    break;
                case enumTableTxtLocation.RightMiddle:
                    index = 2;
                    break;
                case enumTableTxtLocation.Tile:
                    index = 3;
                    break;
                default:
                    break;
            }
            return index;
        }

        /// <summary>
        /// 设置按钮颜色
        /// </summary>
        /// <param name="button"></param>
        /// <param name="bo"></param>
        private void SetButton(Button button, bool bo)
        {
            // On shows the button in the OK button's colour, with the Cancel button's background
            // as text colour; off swaps the two.
            if (bo)
            {
                button.BackColor = BtnOK.BackColor;
                button.ForeColor = BtnCancel.BackColor;
            }
            else
            {
                button.BackColor = BtnCancel.BackColor;
                button.ForeColor = BtnOK.BackColor;
            }
        }

        /// <summary>
        /// Builds the layout from resources and wires every handler above. CmbDataSources gets
        /// three items matching the switch cases, and CmbSequenceType gets one, so only index 0
        /// exists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableTextDialog));
            this.tabPage1 = new System.Windows.Forms.Panel();
            this.BtnFontSettings = new System.Windows.Forms.Button();
            this.BtnMirrorImage = new System.Windows.Forms.Button();
            this.BtnAntiBlack = new System.Windows.Forms.Button();
            this.UpdnRowSpacing = new System.Windows.Forms.NumericUpDown();
            this.LabelRowSpacing = new System.Windows.Forms.Label();
            this.CmbAlignment = new System.Windows.Forms.ComboBox();
            this.LabelAlignment = new System.Windows.Forms.Label();
            this.UpdnWordSpace = new System.Windows.Forms.NumericUpDown();
            this.LabelWordSpace = new System.Windows.Forms.Label();
            this.LabelFontSettings = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.TxtDataSources = new System.Windows.Forms.Label();
            this.CmbDataSources = new System.Windows.Forms.ComboBox();
            this.TxtText = new System.Windows.Forms.TextBox();
            this.PanelDatabaseData = new System.Windows.Forms.Panel();
            this.BtnInsert = new System.Windows.Forms.Button();
            this.BtnCurConn = new System.Windows.Forms.Button();
            this.PanelSelfIncreasingData = new System.Windows.Forms.Panel();
            this.LabelSequenceType = new System.Windows.Forms.Label();
            this.TxtQuantity = new System.Windows.Forms.TextBox();
            this.TxtRecursiveVariable = new System.Windows.Forms.TextBox();
            this.TxtInitialValue = new System.Windows.Forms.TextBox();
            this.LabelProgressiveValue = new System.Windows.Forms.Label();
            this.LabelQuantity = new System.Windows.Forms.Label();
            this.LabelRecurrentVariable = new System.Windows.Forms.Label();
            this.CmbSequenceType = new System.Windows.Forms.ComboBox();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.fntDlg = new System.Windows.Forms.FontDialog();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdnRowSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdnWordSpace)).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.PanelDatabaseData.SuspendLayout();
            this.PanelSelfIncreasingData.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.BtnFontSettings);
            this.tabPage1.Controls.Add(this.BtnMirrorImage);
            this.tabPage1.Controls.Add(this.BtnAntiBlack);
            this.tabPage1.Controls.Add(this.UpdnRowSpacing);
            this.tabPage1.Controls.Add(this.LabelRowSpacing);
            this.tabPage1.Controls.Add(this.CmbAlignment);
            this.tabPage1.Controls.Add(this.LabelAlignment);
            this.tabPage1.Controls.Add(this.UpdnWordSpace);
            this.tabPage1.Controls.Add(this.LabelWordSpace);
            this.tabPage1.Controls.Add(this.LabelFontSettings);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Tag = "1";
            // 
            // BtnFontSettings
            // 
            this.BtnFontSettings.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.BtnFontSettings, "BtnFontSettings");
            this.BtnFontSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.BtnFontSettings.Name = "BtnFontSettings";
            this.BtnFontSettings.UseVisualStyleBackColor = true;
            this.BtnFontSettings.Click += new System.EventHandler(this.BtnFontSettings_Click);
            // 
            // BtnMirrorImage
            // 
            this.BtnMirrorImage.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.BtnMirrorImage, "BtnMirrorImage");
            this.BtnMirrorImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.BtnMirrorImage.Name = "BtnMirrorImage";
            this.BtnMirrorImage.UseVisualStyleBackColor = true;
            this.BtnMirrorImage.Click += new System.EventHandler(this.BtnMirrorImage_Click);
            // 
            // BtnAntiBlack
            // 
            this.BtnAntiBlack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.BtnAntiBlack, "BtnAntiBlack");
            this.BtnAntiBlack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.BtnAntiBlack.Name = "BtnAntiBlack";
            this.BtnAntiBlack.UseVisualStyleBackColor = true;
            this.BtnAntiBlack.Click += new System.EventHandler(this.BtnAntiBlack_Click);
            // 
            // UpdnRowSpacing
            // 
            resources.ApplyResources(this.UpdnRowSpacing, "UpdnRowSpacing");
            this.UpdnRowSpacing.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.UpdnRowSpacing.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.UpdnRowSpacing.Name = "UpdnRowSpacing";
            this.UpdnRowSpacing.Tag = "TextSpacing";
            this.UpdnRowSpacing.ValueChanged += new System.EventHandler(this.UpdnRowSpacing_ValueChanged);
            // 
            // LabelRowSpacing
            // 
            resources.ApplyResources(this.LabelRowSpacing, "LabelRowSpacing");
            this.LabelRowSpacing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelRowSpacing.Name = "LabelRowSpacing";
            // 
            // CmbAlignment
            // 
            this.CmbAlignment.FormattingEnabled = true;
            this.CmbAlignment.Items.AddRange(new object[] {
            resources.GetString("CmbAlignment.Items"),
            resources.GetString("CmbAlignment.Items1"),
            resources.GetString("CmbAlignment.Items2"),
            resources.GetString("CmbAlignment.Items3")});
            resources.ApplyResources(this.CmbAlignment, "CmbAlignment");
            this.CmbAlignment.Name = "CmbAlignment";
            this.CmbAlignment.Tag = "Chkgenerate";
            this.CmbAlignment.SelectedIndexChanged += new System.EventHandler(this.CmbAlignment_SelectedIndexChanged);
            // 
            // LabelAlignment
            // 
            resources.ApplyResources(this.LabelAlignment, "LabelAlignment");
            this.LabelAlignment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelAlignment.Name = "LabelAlignment";
            // 
            // UpdnWordSpace
            // 
            resources.ApplyResources(this.UpdnWordSpace, "UpdnWordSpace");
            this.UpdnWordSpace.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.UpdnWordSpace.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.UpdnWordSpace.Name = "UpdnWordSpace";
            this.UpdnWordSpace.Tag = "BarCodeHight";
            this.UpdnWordSpace.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpdnWordSpace.ValueChanged += new System.EventHandler(this.UpdnWordSpace_ValueChanged);
            // 
            // LabelWordSpace
            // 
            resources.ApplyResources(this.LabelWordSpace, "LabelWordSpace");
            this.LabelWordSpace.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelWordSpace.Name = "LabelWordSpace";
            // 
            // LabelFontSettings
            // 
            resources.ApplyResources(this.LabelFontSettings, "LabelFontSettings");
            this.LabelFontSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelFontSettings.Name = "LabelFontSettings";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel1);
            this.flowLayoutPanel3.Controls.Add(this.TxtText);
            this.flowLayoutPanel3.Controls.Add(this.PanelDatabaseData);
            this.flowLayoutPanel3.Controls.Add(this.PanelSelfIncreasingData);
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.TxtDataSources);
            this.flowLayoutPanel1.Controls.Add(this.CmbDataSources);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // TxtDataSources
            // 
            resources.ApplyResources(this.TxtDataSources, "TxtDataSources");
            this.TxtDataSources.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.TxtDataSources.Name = "TxtDataSources";
            // 
            // CmbDataSources
            // 
            this.CmbDataSources.FormattingEnabled = true;
            this.CmbDataSources.Items.AddRange(new object[] {
            resources.GetString("CmbDataSources.Items"),
            resources.GetString("CmbDataSources.Items1"),
            resources.GetString("CmbDataSources.Items2")});
            resources.ApplyResources(this.CmbDataSources, "CmbDataSources");
            this.CmbDataSources.Name = "CmbDataSources";
            this.CmbDataSources.SelectedIndexChanged += new System.EventHandler(this.CmbDataSources_SelectedIndexChanged);
            // 
            // TxtText
            // 
            resources.ApplyResources(this.TxtText, "TxtText");
            this.TxtText.ForeColor = System.Drawing.Color.Black;
            this.TxtText.Name = "TxtText";
            this.TxtText.Tag = "Data";
            this.TxtText.TextChanged += new System.EventHandler(this.TxtText_TextChanged);
            // 
            // PanelDatabaseData
            // 
            resources.ApplyResources(this.PanelDatabaseData, "PanelDatabaseData");
            this.PanelDatabaseData.Controls.Add(this.BtnInsert);
            this.PanelDatabaseData.Controls.Add(this.BtnCurConn);
            this.PanelDatabaseData.Name = "PanelDatabaseData";
            this.PanelDatabaseData.Tag = "DatabaseData";
            // 
            // BtnInsert
            // 
            resources.ApplyResources(this.BtnInsert, "BtnInsert");
            this.BtnInsert.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.BtnInsert.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.BtnInsert.Name = "BtnInsert";
            this.BtnInsert.UseVisualStyleBackColor = true;
            this.BtnInsert.Click += new System.EventHandler(this.BtnInsert_Click);
            // 
            // BtnCurConn
            // 
            resources.ApplyResources(this.BtnCurConn, "BtnCurConn");
            this.BtnCurConn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.BtnCurConn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.BtnCurConn.Name = "BtnCurConn";
            this.BtnCurConn.UseVisualStyleBackColor = true;
            this.BtnCurConn.Click += new System.EventHandler(this.BtnCurConn_Click);
            // 
            // PanelSelfIncreasingData
            // 
            resources.ApplyResources(this.PanelSelfIncreasingData, "PanelSelfIncreasingData");
            this.PanelSelfIncreasingData.Controls.Add(this.LabelSequenceType);
            this.PanelSelfIncreasingData.Controls.Add(this.TxtQuantity);
            this.PanelSelfIncreasingData.Controls.Add(this.TxtRecursiveVariable);
            this.PanelSelfIncreasingData.Controls.Add(this.TxtInitialValue);
            this.PanelSelfIncreasingData.Controls.Add(this.LabelProgressiveValue);
            this.PanelSelfIncreasingData.Controls.Add(this.LabelQuantity);
            this.PanelSelfIncreasingData.Controls.Add(this.LabelRecurrentVariable);
            this.PanelSelfIncreasingData.Controls.Add(this.CmbSequenceType);
            this.PanelSelfIncreasingData.Name = "PanelSelfIncreasingData";
            this.PanelSelfIncreasingData.Tag = "SelfIncreasingData";
            // 
            // LabelSequenceType
            // 
            resources.ApplyResources(this.LabelSequenceType, "LabelSequenceType");
            this.LabelSequenceType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelSequenceType.Name = "LabelSequenceType";
            // 
            // TxtQuantity
            // 
            resources.ApplyResources(this.TxtQuantity, "TxtQuantity");
            this.TxtQuantity.ForeColor = System.Drawing.Color.Black;
            this.TxtQuantity.Name = "TxtQuantity";
            this.TxtQuantity.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // TxtRecursiveVariable
            // 
            resources.ApplyResources(this.TxtRecursiveVariable, "TxtRecursiveVariable");
            this.TxtRecursiveVariable.ForeColor = System.Drawing.Color.Black;
            this.TxtRecursiveVariable.Name = "TxtRecursiveVariable";
            this.TxtRecursiveVariable.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // TxtInitialValue
            // 
            resources.ApplyResources(this.TxtInitialValue, "TxtInitialValue");
            this.TxtInitialValue.ForeColor = System.Drawing.Color.Black;
            this.TxtInitialValue.Name = "TxtInitialValue";
            this.TxtInitialValue.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // LabelProgressiveValue
            // 
            resources.ApplyResources(this.LabelProgressiveValue, "LabelProgressiveValue");
            this.LabelProgressiveValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelProgressiveValue.Name = "LabelProgressiveValue";
            // 
            // LabelQuantity
            // 
            resources.ApplyResources(this.LabelQuantity, "LabelQuantity");
            this.LabelQuantity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelQuantity.Name = "LabelQuantity";
            // 
            // LabelRecurrentVariable
            // 
            resources.ApplyResources(this.LabelRecurrentVariable, "LabelRecurrentVariable");
            this.LabelRecurrentVariable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.LabelRecurrentVariable.Name = "LabelRecurrentVariable";
            // 
            // CmbSequenceType
            // 
            this.CmbSequenceType.FormattingEnabled = true;
            this.CmbSequenceType.Items.AddRange(new object[] {
            resources.GetString("CmbSequenceType.Items")});
            resources.ApplyResources(this.CmbSequenceType, "CmbSequenceType");
            this.CmbSequenceType.Name = "CmbSequenceType";
            // 
            // BtnCancel
            // 
            this.BtnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(145)))));
            this.BtnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            resources.ApplyResources(this.BtnOK, "BtnOK");
            this.BtnOK.ForeColor = System.Drawing.Color.White;
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.UseVisualStyleBackColor = false;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOK);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tabPage1);
            this.panel1.Controls.Add(this.flowLayoutPanel3);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // TableTextDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(146)))), ((int)(((byte)(178)))));
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Name = "TableTextDialog";
            this.Load += new System.EventHandler(this.LibraryDialog_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdnRowSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdnWordSpace)).EndInit();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.PanelDatabaseData.ResumeLayout(false);
            this.PanelSelfIncreasingData.ResumeLayout(false);
            this.PanelSelfIncreasingData.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
