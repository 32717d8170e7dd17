/*
 * Edits the properties of a text drawing object. SetProperty copies the object's font, rectangle,
 * rotation, wrapping, spacing, alignment, MirrorImage/AntiBlack flags and data-source list into
 * the controls. Each control's handler then forwards the change to the NorviTraProperty helper
 * given to the constructor. Data sources live in DataSourceList, with Index marking the entry
 * being edited; with two or more entries, flowLayoutPanel2 shows one row button per entry plus
 * child buttons to add, delete and reorder. The cmbDataSources selection (0 plain text, 1
 * database, 2 self-increasing, 3 element) picks the visible input panel. For plain text, an expand
 * button added at run time switches the text box between 208x56 and 208x200.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DrawToolLib;
using System.Threading;
using DockForms.Hepler;
using System.Globalization;
using MultiLingual;
using System.Drawing.Text;
using DrawToolLib.Hepler;

namespace DockForms.symeDexAttribute
{
    public partial class symeDexWindowsFont : Form
    {
        #region 属性（数据类型Property）
        /// <summary>
        /// Kept so btnFont_Click can pass the current font to NorviTraProperty.SetFont along with
        /// fntDlg; only SetProperty updates it.
        /// </summary>
        Font font;//使用的字体
        /// <summary>
        /// Helper supplied by the constructor; it receives every edit and also supplies key
        /// filters, button colours and element lookups.
        /// </summary>
        private NorviTraProperty NorviTraProperty;
        /// <summary>
        /// Taken from dwt.DataSourceList in SetProperty. Each entry holds at least "Type" (a digit
        /// string matching a cmbDataSources item) and "FirstValue"; element entries also need "ID".
        /// Handlers change it in place or pass it by ref to the helper.
        /// </summary>
        List<Dictionary<string, string>> DataSourceList;
        /// <summary>
        /// ID of the edited object, used by CmbColName_DropDown to ask the helper for its element
        /// list.
        /// </summary>
        private int Id;
        /// <summary>
        /// Setting the flag also restyles btnMirrorImage: the background is always btnBacks, the
        /// foreground is btnBackn when on and btnFontBacks when off, and the border is 1.
        /// </summary>
        private bool MirrorImage
        {
            get { return mirrorImage; }
            set
            {
                mirrorImage = value;
                if (mirrorImage)
                {
                    Switch(btnMirrorImage, NorviTraProperty.btnBacks, NorviTraProperty.btnBackn, 1);
                }
                else
                {
                    Switch(btnMirrorImage, NorviTraProperty.btnBacks, NorviTraProperty.btnFontBacks, 1);
                }
            }
        }
        /// <summary>
        /// Same pattern as MirrorImage for btnAntiBlack, so toggling it in Switch_Click flips the
        /// flag and recolours the button in one step.
        /// </summary>
        private bool AntiBlack
        {
            get { return antiBlack; }
            set
            {
                antiBlack = value;
                if (antiBlack)
                {
                    Switch(btnAntiBlack, NorviTraProperty.btnBacks, NorviTraProperty.btnBackn, 1);
                }
                else
                {
                    Switch(btnAntiBlack, NorviTraProperty.btnBacks, NorviTraProperty.btnFontBacks, 1);
                }
            }
        }
        /// <summary>
        /// Applies a background, a foreground and a flat border width to a button; used only to
        /// show the on/off state of the two toggle buttons.
        /// </summary>
        void Switch(Button button, Color back, Color fontBack, int BorderSize)
        {
            button.BackColor = back;
            button.ForeColor = fontBack;
            button.FlatAppearance.BorderSize = BorderSize;
        }
        /// <summary>
        /// Position in DataSourceList of the entry being edited. It is -1 until SetProperty sets it
        /// to 0; reads guarded by "Index == -1 ? 0 : Index" fall back to the first entry.
        /// </summary>
        int Index = -1;
        private bool mirrorImage;//镜像
        private bool antiBlack;//反打
        /// <summary>
        /// Filled by GetElement each time CmbColName drops down; CmbColName_SelectedIndexChanged
        /// indexes it with the combo's SelectedIndex, so both must come from the same call.
        /// </summary>
        private List<string[]> ElementValues;
        /// <summary>
        /// Set false on every edit of txtText and flipped by ToggleTextExpansion; ShowExpandButton
        /// only shrinks the box back to 208x56 while this is false.
        /// </summary>
        private bool txtTextExpanded = false; // 记录文本框是否已展开
        /// <summary>
        /// Created in the Load handler or by ShowExpandButton, and parented to txtText's container
        /// rather than to the text box itself.
        /// </summary>
        private Button expandButton = null;   // 展开按钮引用
        private int textPosition = 0; // 0=左上, 1=水平居中, 2=竖直居中, 3=居中
        /// <summary>
        /// Holds the data-source type shown before the current switch, so the selection handler can
        /// tell ApplySerializationPanelFields where the text came from; -1 means there is no
        /// previous type.
        /// </summary>
        private int _lastDataSourceIndex = -1; // 用于跟踪切换时数据源类型的变化
        #endregion
        #region 旋转角度
        /// <summary>
        /// 旋转角度
        /// </summary>
        int AngleRound = 0;
        /// <summary>
        /// Cleared while ApplySerializationPanelFields fills the three serialization boxes, so
        /// their TextChanged handler does not write partly filled values back to DataSourceList.
        /// </summary>
        private bool IsSetSerialization = true;//是否写入序列化数据
        #endregion
        #region 构造函数
        /// <summary>
        /// The UI culture is set before InitializeComponent because the resource manager there
        /// loads strings for the current UI culture. Only after that are the helper's key filters
        /// and the rectangle handlers attached.
        /// </summary>
        public symeDexWindowsFont(NorviTraProperty tmpNorviTraProperty)
        {
            //调用本地化
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(MultiLingual.Default._DefaultLanguage);
            InitializeComponent();
            NorviTraProperty = tmpNorviTraProperty;
            // The helper's key filters can only be attached here, because the helper is first
            // known in this constructor.
            this.txtX.KeyPress += new KeyPressEventHandler(NorviTraProperty.OnlyNumbers_KeyPress);//设置只能输入数字
            this.txtY.KeyPress += new KeyPressEventHandler(NorviTraProperty.OnlyNumbers_KeyPress);//设置只能输入数字
            this.cmbDataSources.KeyPress += new KeyPressEventHandler(NorviTraProperty.NoInputAllowed_KeyPress);//设置不允许输入
            this.txtX.Validating += new CancelEventHandler(Rectangle_Validating);
            this.txtY.Validating += new CancelEventHandler(Rectangle_Validating);
            this.txtWide.Validating += new CancelEventHandler(Rectangle_Validating);
            this.txtLong.Validating += new CancelEventHandler(Rectangle_Validating);
            // Enter in any of the four rectangle boxes applies the rectangle at once, without
            // waiting for focus to leave (see Rectangle_KeyPress).
            this.txtX.KeyPress += Rectangle_KeyPress;
            this.txtY.KeyPress += Rectangle_KeyPress;
            this.txtWide.KeyPress += Rectangle_KeyPress;
            this.txtLong.KeyPress += Rectangle_KeyPress;
            // Both scroll ranges are zeroed while AutoScroll is off, then AutoScroll is turned
            // back on so the panel recomputes its ranges from its contents; flowLayoutPanel1 gets
            // the same treatment below.
            flowLayoutPanel2.AutoScroll = false;
            flowLayoutPanel2.HorizontalScroll.Maximum = 0;
            flowLayoutPanel2.VerticalScroll.Maximum = 0;
            flowLayoutPanel2.AutoScroll = true;
            flowLayoutPanel1.AutoScroll = false;
            flowLayoutPanel1.HorizontalScroll.Maximum = 0;
            flowLayoutPanel1.VerticalScroll.Maximum = 0;
            flowLayoutPanel1.AutoScroll = true;
            // Runs after the controls exist so Localization can relabel them in the chosen
            // language.
            ChangeLang();
            // This reads CurrentCulture, not the UI culture set above. Any culture name containing
            // "ar" makes the plain-text box right-to-left.
            if (Thread.CurrentThread.CurrentCulture.Name.Contains("ar"))
            {
                this.txtText.RightToLeft = RightToLeft.Yes;
            }
            // 添加Load事件检查文本溢出
            this.Load += symeDexWindowsFont_Load;
        }
        /// <summary>
        /// Creates the expand button at load time, when txtText already sits in its panel. It then
        /// shows the button if the text loaded so far overflows the box.
        /// </summary>
        private void symeDexWindowsFont_Load(object sender, EventArgs e)
        {
            CreateExpandButton();
            bool isOverflow = IsTextOverflow(txtText.Text, txtText.Font, txtText.Size);

            ShowExpandButton(isOverflow && !txtTextExpanded, this.txtText.Size);
        }

        /// <summary>
        /// Attached to CmbColName and CmbSequenceType, so the mouse is the only way to change their
        /// selection.
        /// </summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true; // 阻止所有键盘输入，只允许选择
        }
        /// <summary>
        /// Fills the self-increasing panel from the current entry. It resets the sequence type to
        /// its first item, lets DataSourceUiHelper split the stored value into initial, recursive
        /// and quantity parts, and writes them. IsSetSerialization is off meanwhile, so the three
        /// TextChanged events do not call SetSerialization.
        /// </summary>
        void ApplySerializationPanelFields(int previousDataSourceType)
        {
            IsSetSerialization = false;
            CmbSequenceType.SelectedIndex = 0;
            DataSourceUiHelper.ResolveSerializationFields(
                DataSourceList,
                Index,
                previousDataSourceType,
                txtText.Text,
                out string initialPart,
                out string recursivePart,
                out string quantityPart);

            txtInitialValue.Text    = initialPart;
            txtRecursiveVariable.Text = recursivePart;
            txtQuantity.Text         = quantityPart;
            IsSetSerialization = true;
        }
        /// <summary>
        /// Hides all four data panels and shows the one for the chosen type. The previous type is
        /// read before _lastDataSourceIndex is overwritten; for example, switching from plain text
        /// (0) to self-increasing (2) calls ApplySerializationPanelFields(0).
        /// </summary>
        private void cmbDataSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            int previousDataSourceType = _lastDataSourceIndex;
            this.panelPlainText.Visible = false;
            this.panelSelfIncreasingData.Visible = false;
            this.panelDatabaseData.Visible = false;
            this.panelElement.Visible = false;
            switch (cmbDataSources.SelectedIndex)
            {
                case 0:
                    this.panelPlainText.Visible = true;
                    // Re-evaluates the expand button for the text that is shown again.
                    CheckExpansionOnPropertySwitch();
                    break;
                case 1:
                    this.panelDatabaseData.Visible = true;
                    break;
                case 2:
                    this.panelSelfIncreasingData.Visible = true;
                    ApplySerializationPanelFields(previousDataSourceType);
                    break;
                case 3:
                    panelElement.Visible = true;
                    break;
            }
            _lastDataSourceIndex = cmbDataSources.SelectedIndex;
        }
        #endregion
        #region 公共方法（Common）
        /// <summary>
        /// Shared by updnAutoWrap, NudRowSpacing and NudWordSpacing. The sender is passed with the
        /// kind name "NumericUpDown", and each of these controls has a Tag naming what it edits
        /// (BoxWidth, RowSpacing, WordSpacing).
        /// </summary>
        private void NumericUpDown_Changed(object sender, EventArgs e)
        {
            NorviTraProperty.Control_Changed(sender, "NumericUpDown");
        }
        /// <summary>
        /// Used by cheAutoWrap, whose Tag is "AutoWrap"; cheAutoFontSize has its own handler.
        /// </summary>
        private void CheckBox_Changed(object sender, EventArgs e)
        {
            NorviTraProperty.Control_Changed(sender, "CheckBox");
        }
        /// <summary>
        /// Both toggle buttons share this handler and are told apart by Tag. The property setter
        /// recolours the button, and the new bool goes to delegat under the Tag name. A Tag
        /// matching neither case leaves value null, so nothing is sent.
        /// </summary>
        private void Switch_Click(object sender, EventArgs e)
        {
            object value = null;
            Button button = (Button)sender;
            switch (button.Tag.ToString())
            {
                case "MirrorImage": MirrorImage = !MirrorImage; value = MirrorImage; break;//镜像
                case "AntiBlack": AntiBlack = !AntiBlack; value = AntiBlack; break;//反打  
            }
            string name = button.Tag.ToString();
            if (value != null) NorviTraProperty.delegat(name, value);
        }
        //增加数据源
        void ADataSource(string FirstValue, int index)
        {
            // Builds one row for flowLayoutPanel2: a flat button as wide as the panel, with Tag
            // set to the entry index. Text over eight characters is cut to five plus "..." (for
            // example, "ABCDEFGHI" shows "ABCDE..."). It carries four 25x25 child buttons at x 90,
            // 120, 150 and 180, named Add, Delete, MoveUp and back; the last is wired to
            // BtnMoveDown_Click.
            Button button = new Button();          
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.FromArgb(229, 234, 244);
            button.FlatAppearance.MouseOverBackColor = Color.FromArgb(200, 218, 236);
            button.FlatStyle = FlatStyle.Flat;
            button.Location = new Point(0, 0);
            button.Margin = new Padding(0);
            button.Name = "button";
            button.Size = new System.Drawing.Size(this.flowLayoutPanel2.Size.Width, 29);
            button.TabIndex = 2;
            // BtnChecked_Click reads this Tag back as an int. Rows are rebuilt on every refresh,
            // so the tags match list positions.
            button.Tag = index;
            button.Text = FirstValue.Length > 8 ? FirstValue.Substring(0, 5) + "..." : FirstValue;
            button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button.UseVisualStyleBackColor = true;//自动获取backcolor的值
            button.Click += new EventHandler(BtnChecked_Click);

            Button button1 = new Button();
            button1.BackgroundImageLayout = ImageLayout.Center;
            button1.FlatAppearance.BorderSize = 0;
            button1.FlatStyle = FlatStyle.Flat;
            button1.Image = global::DockForms.Properties.Resources.NorviTra_AddButton;
            button1.Location = new Point(90, 2);
            button1.Name = "Add";
            button1.Size = new Size(25, 25);
            button1.TabIndex = 3;
            button1.Text = "";
            button1.UseVisualStyleBackColor = true;
            // This child has no Tag, since BtnAddData_Click always appends at the end of the list.
            button1.Click += new EventHandler(BtnAddData_Click);
            button.Controls.Add(button1);

            Button button2 = new Button();
            button2.BackgroundImageLayout = ImageLayout.Center;
            button2.FlatAppearance.BorderSize = 0;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Image = global::DockForms.Properties.Resources.NorviTra_DeleteButton;
            button2.Location = new Point(120, 2);
            button2.Name = "Delete";
            button2.Size = new Size(25, 25);
            button2.TabIndex = 3;
            button2.Text = "";
            button2.Tag = index;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(BtnDelete_Click);
            button.Controls.Add(button2);

            Button button3 = new Button();
            button3.BackgroundImageLayout = ImageLayout.Center;
            button3.FlatAppearance.BorderSize = 0;
            button3.FlatStyle = FlatStyle.Flat;
            button3.Image = global::DockForms.Properties.Resources.NorviTra_MoveUpButton;
            button3.Location = new Point(150, 2);
            button3.Name = "MoveUp";
            button3.Size = new Size(25, 25);
            button3.TabIndex = 3;
            button3.Text = "";
            button3.Tag = index;
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(BtnMoveUp_Click);
            button.Controls.Add(button3);

            Button button4 = new Button();
            button4.BackgroundImageLayout = ImageLayout.Center;
            button4.FlatAppearance.BorderSize = 0;
            button4.FlatStyle = FlatStyle.Flat;
            button4.Image = global::DockForms.Properties.Resources.NorviTra_BackButton;
            button4.Location = new Point(180, 2);
            button4.Name = "back";
            button4.Size = new Size(25, 25);
            button4.TabIndex = 3;
            button4.Text = "";
            button4.Tag = index;
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(BtnMoveDown_Click);
            button.Controls.Add(button4);

            this.flowLayoutPanel2.Controls.Add(button);
        }

        /// <summary>
        /// Appends a plain-text entry (Type "0") whose FirstValue is the count before adding; a
        /// list of 2 gets an entry showing "2". The new entry becomes the selected one, and the
        /// rows are rebuilt.
        /// </summary>
        private void BtnAddData_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            a.Add("Type", "0");
            a.Add("FirstValue", DataSourceList.Count.ToString());
            DataSourceList.Add(a);

            Index = DataSourceList.Count - 1;
            DataSourceListRefresh();
            this.Text.Focus();
        }
        /// <summary>
        /// Keeps Index pointing at a valid entry after removal. Deleting the selected entry selects
        /// the new last one, and deleting an earlier entry shifts Index down. For example, with 4
        /// entries and Index 2, deleting 0 gives Index 1, while deleting 2 gives Index 2, the new
        /// last.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            int index = (int)((Button)sender).Tag;
            DataSourceList.RemoveAt(index);
            if (index == Index) Index = DataSourceList.Count - 1;
            else if (index < Index) Index--;
            DataSourceListRefresh();
        }
        /// <summary>
        /// Swaps the entry with the one above it and decrements Index; the first row does nothing.
        /// </summary>
        private void BtnMoveUp_Click(object sender, EventArgs e)
        {
            int index = (int)((Button)sender).Tag;
            if (index > 0)
            {
                Dictionary<string, string> tmpStr = DataSourceList[index - 1];
                DataSourceList[index - 1] = DataSourceList[index];
                DataSourceList[index] = tmpStr;
                Index--;
                DataSourceListRefresh();
            }
        }
        /// <summary>
        /// Swaps the entry with the one below it and increments Index; the last row does nothing.
        /// </summary>
        private void BtnMoveDown_Click(object sender, EventArgs e)
        {
            int index = (int)((Button)sender).Tag;
            if (index < DataSourceList.Count - 1)
            {
                Dictionary<string, string> tmpStr = DataSourceList[index + 1];
                DataSourceList[index + 1] = DataSourceList[index];
                DataSourceList[index] = tmpStr;
                Index++;
                DataSourceListRefresh();
            }
        }
        /// <summary>
        /// Only changes Index and recolours the rows; the list is unchanged and delegat is not
        /// called.
        /// </summary>
        private void BtnChecked_Click(object sender, EventArgs e)
        {
            Index = (int)((Button)sender).Tag;
            BackGroundRefresh();
        }
        /// <summary>
        /// With two or more entries, rebuilds the row buttons from DataSourceList; otherwise hides
        /// the row panel and shows BtnAddData. It then recolours via BackGroundRefresh and sends
        /// the whole list to delegat under flowLayoutPanel2's Tag, "DataSourceList". Add, delete,
        /// move and database-insert changes all reach the helper through here.
        /// </summary>
        void DataSourceListRefresh()
        {
            if (DataSourceList.Count > 1)
            {
                while (this.flowLayoutPanel2.Controls.Count > 0) this.flowLayoutPanel2.Controls.RemoveAt(0);
                this.flowLayoutPanel2.Visible = true;
                this.BtnAddData.Visible = false;
                for (int i = 0; i < DataSourceList.Count; i++)
                {
                    ADataSource(DataSourceList[i]["FirstValue"], i);
                }
            }
            else
            {
                this.flowLayoutPanel2.Visible = false;
                this.BtnAddData.Visible = true;
            }
            BackGroundRefresh();
            NorviTraProperty.delegat(this.flowLayoutPanel2.Tag.ToString(), DataSourceList);
        }
        /// <summary>
        /// Syncs the panels with the selected entry. With one entry, that entry's Type picks
        /// cmbDataSources. Otherwise the row at Index turns grey, shows its child buttons and
        /// supplies Type, while the other rows turn white with their children hidden. When this
        /// changes SelectedIndex, its handler swaps panels; the switch then fills the visible panel
        /// from the entry.
        /// </summary>
        private void BackGroundRefresh()
        {
            if (DataSourceList.Count == 1) cmbDataSources.SelectedIndex = int.Parse(DataSourceList[0]["Type"]);
            else
            {
                for (int i = 0; i < DataSourceList.Count; i++)
                {
                    if (i == Index)
                    {
                        this.flowLayoutPanel2.Controls[i].BackColor = Color.FromArgb(214, 214, 214);
                        // int.Parse expects Type to be a digit string from 0 to 3, matching the
                        // four combo items.
                        cmbDataSources.SelectedIndex = int.Parse(DataSourceList[i]["Type"]);
                        for (int j = 0; j < this.flowLayoutPanel2.Controls[i].Controls.Count; j++)
                        { this.flowLayoutPanel2.Controls[i].Controls[j].Visible = true; }
                    }
                    else
                    {
                        this.flowLayoutPanel2.Controls[i].BackColor = Color.White;
                        for (int j = 0; j < this.flowLayoutPanel2.Controls[i].Controls.Count; j++)
                        { this.flowLayoutPanel2.Controls[i].Controls[j].Visible = false; }
                    }
                }
            }
            switch (cmbDataSources.SelectedIndex)
            {
                case 0:
                    // Writing txtText fires txtText_TextChanged, which stores the same text back
                    // through SetOrdinary.
                    txtText.Text = DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                    CheckExpansionOnPropertySwitch();
                    break;
                case 1:
                    break;
                case 2:
                    // Passes -1 as the previous type, since no type switch happened here.
                    ApplySerializationPanelFields(-1);
                    break;
                case 3:
                    // Shows the element name and the stored value separated by two spaces; an
                    // entry without "ID" makes the dictionary indexer throw.
                    CmbColName.Text = NorviTraProperty.GetElementName(DataSourceList[Index == -1 ? 0 : Index]["ID"]) + "  " + DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                    break;
            }
        }
        //打开Form
        public void SetProperty(DrawToolLib.DrawWinText dwt, GraphicsList graphicsList)
        {
            // Sets Index and graphicsList first, because the control assignments below fire
            // handlers that write through the helper and use Index. The list is assigned and
            // refreshed only after the style controls. _lastDataSourceIndex is set afterwards so
            // the next user switch sees the real previous type. Any exception stops loading
            // silently and leaves the remaining controls as they were.
            try 
            {
                Index = 0;
                NorviTraProperty.graphicsList = graphicsList;
                Id = dwt.ID;
                Text.Text = dwt.Name;
                // Picks the panel from the object's own type; the list refresh below sets it again
                // from the selected entry's Type.
                this.cmbDataSources.SelectedIndex = dwt.DataSource.DataSourceType;
                this.textFont.Text = dwt.Font.Name + ", " + dwt.Font.Size.ToString() + "pt, " + dwt.Font.Style.ToString();
                this.font = dwt.Font;
                // Rectangle_TextChanged does nothing. Removing and re-adding it keeps exactly one
                // subscription, and removing a handler that was never added has no effect.
                txtX.TextChanged -= Rectangle_TextChanged; // 取消事件注册
                this.txtX.Text = dwt.Rectangle.X.ToString();
                txtX.TextChanged += Rectangle_TextChanged; // 重新注册事件
                this.txtY.Text = dwt.Rectangle.Y.ToString();
                this.txtLong.Text = dwt.Rectangle.Height.ToString();
                this.txtWide.Text = dwt.Rectangle.Width.ToString();
                // On a DropDownList combo, setting Text selects the matching item if there is one,
                // which fires RotationAngle_TextChanged; AngleRound keeps the raw stored value.
                this.cmbRotationAngle.Text = dwt.AngleRound.ToString();
                AngleRound = dwt.AngleRound;
                this.cheAutoWrap.Checked = dwt.AutoWrap;
                this.cheAutoFontSize.Checked = dwt.AutoFontSize;
                // Alignment is locked while auto font size is on, the same rule
                // cheAutoFontSize_CheckedChanged applies.
                this.cmbTextPosition.Enabled = !dwt.AutoFontSize;
                // NumericUpDown only accepts values inside its range: 1 to 1200 here, and -5
                // to 50 for both spacings, so stored values are clamped to that range.
                this.updnAutoWrap.Value = Math.Max(updnAutoWrap.Minimum, Math.Min(updnAutoWrap.Maximum, (decimal)dwt.BoxWidth));
                this.NudRowSpacing.Value = Math.Max(NudRowSpacing.Minimum, Math.Min(NudRowSpacing.Maximum, (decimal)dwt.RowSpacing));
                this.NudWordSpacing.Value = Math.Max(NudWordSpacing.Minimum, Math.Min(NudWordSpacing.Maximum, (decimal)dwt.WordSpacing));
                // The combo has four items, so any TextAlign above 3 falls back to item 0; a
                // stored 5 shows item 0.
                this.cmbTextPosition.SelectedIndex = dwt.TextAlign > 3 ? 0 : dwt.TextAlign;
                DataSourceList = dwt.DataSourceList;
                DataSourceListRefresh();
                _lastDataSourceIndex = cmbDataSources.SelectedIndex;
                // Assigned through the properties so the toggle buttons take on their on/off
                // colours.
                MirrorImage = dwt.MirrorImage;
                AntiBlack = dwt.AntiBlack;
                this.txtText.Focus();
            }
            catch { }
        }
        /// <summary>
        /// Refreshes only the style and rectangle controls from dwt, leaving the name, data source,
        /// list and Index as they are. Unlike the overload above, it assigns the three numeric
        /// values without clamping. If one falls outside its box's range, the setter throws and the
        /// empty catch ends loading before MirrorImage and AntiBlack.
        /// </summary>
        public void SetProperty(DrawToolLib.DrawWinText dwt)
        {
            try
            {
                this.textFont.Text = dwt.Font.Name + ", " + dwt.Font.Size.ToString() + "pt, " + dwt.Font.Style.ToString();
                this.font = dwt.Font;
                txtX.TextChanged -= Rectangle_TextChanged; // 取消事件注册
                this.txtX.Text = dwt.Rectangle.X.ToString();
                txtX.TextChanged += Rectangle_TextChanged; // 重新注册事件
                this.txtY.Text = dwt.Rectangle.Y.ToString();
                this.txtLong.Text = dwt.Rectangle.Height.ToString();
                this.txtWide.Text = dwt.Rectangle.Width.ToString();
                this.cmbRotationAngle.Text = dwt.AngleRound.ToString();
                this.cmbTextPosition.SelectedIndex = dwt.TextAlign > 3 ? 0 : dwt.TextAlign;
                this.cheAutoWrap.Checked = dwt.AutoWrap;
                this.cheAutoFontSize.Checked = dwt.AutoFontSize;
                this.cmbTextPosition.Enabled = !dwt.AutoFontSize;
                this.updnAutoWrap.Value = (decimal)dwt.BoxWidth;
                this.NudRowSpacing.Value = (decimal)dwt.RowSpacing;
                this.NudWordSpacing.Value = (decimal)dwt.WordSpacing;
                MirrorImage = dwt.MirrorImage;
                AntiBlack = dwt.AntiBlack;
            }
            catch { }
        }
        #region 旋转角度
        /// <summary>
        /// Fired when cmbRotationAngle (Tag "AngleRound") changes selection; the helper reads the
        /// new value from the sender.
        /// </summary>
        private void RotationAngle_TextChanged(object sender, EventArgs e)
        {
            NorviTraProperty.SetRotationAngle(sender);
        }
        #endregion
        #region 字体（Font）
        /// <summary>
        /// Passes the shared fntDlg and the font last loaded by SetProperty.
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            NorviTraProperty.SetFont(sender, fntDlg, font);
        }
        #endregion
        private void Rectangle_TextChanged(object sender, EventArgs e)
        {
            // 清空事件，仅作为事件注册点，避免循环赋值
        }
        /// <summary>
        /// Runs when focus leaves a rectangle box. Non-integer text cancels the focus change and
        /// shows a message, keeping the user in the box. Otherwise all four boxes go to
        /// SetRectangle with 0 as the last argument, whereas cheAutoFontSize_CheckedChanged passes
        /// 1.
        /// </summary>
        private void Rectangle_Validating(object sender, CancelEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            int number;
            if (!int.TryParse(textBox.Text, out number))
            {
                e.Cancel = true;
                MessageBox.Show("请输入有效的数字");
            }
            else
            {
                NorviTraProperty.SetRectangle(sender, this.txtX.Text, this.txtY.Text, this.txtWide.Text, this.txtLong.Text, 0);
            }
        }
        /// <summary>
        /// Enter (char 13) applies the rectangle at once if the box holds an integer; other text is
        /// left for Validating to reject.
        /// </summary>
        private void Rectangle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                TextBox textBox = sender as TextBox;
                int number;
                if (int.TryParse(textBox.Text, out number))
                {
                    NorviTraProperty.SetRectangle(sender, this.txtX.Text, this.txtY.Text, this.txtWide.Text, this.txtLong.Text, 0);
                }
            }
        }
        #endregion
        #region cmbDataSources.SelectedIndex = 0（Plain text）
        /// <summary>
        /// Each edit clears the expanded flag, stores the text in the current entry via
        /// SetOrdinary, updates the row label when rows exist, and re-checks overflow. The expand
        /// button is left alone while the box is at its expanded height of 200.
        /// </summary>
        private void txtText_TextChanged(object sender, EventArgs e)
        {
            txtTextExpanded = false;
            NorviTraProperty.SetOrdinary(((Control)sender).Text, Index, ref DataSourceList);
            if (flowLayoutPanel2.Controls.Count > 0)
            {
                UpdateDisplayText();
            }
            bool isOverflow = IsTextOverflow(txtText.Text, txtText.Font, this.txtText.Size);
            if (this.txtText.Height != 200) ShowExpandButton(isOverflow && !txtTextExpanded, this.txtText.Size);
        }
        private void YourForm_Load(object sender, EventArgs e)
        {
            //必须在inform load事件中调用
            CreateExpandButton();
        }
        /// <summary>
        /// Text counts as overflowing when its measured height at the box width exceeds the box
        /// height. It also overflows when it spans more than three lines while the box is at the
        /// compact height of 56. The line count always comes from txtText itself: the line of the
        /// last character plus one, so five lines give 5. If measuring throws, text longer than 30
        /// characters counts as overflow; null or empty text never does.
        /// </summary>
        private bool IsTextOverflow(string text, Font font, Size controlSize)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            try
            {
                using (Graphics g = txtText.CreateGraphics())
                {
                    // 计算文本在指定宽度下需要的高度
                    SizeF textSize = g.MeasureString(text, font, controlSize.Width);
                    int lineText = txtText.GetLineFromCharIndex(txtText.TextLength) + 1;
                    bool lineOverflow = lineText > 3 && controlSize.Height == 56;

                    // 如果计算出的高度大于控件高度，则文本溢出
                    return textSize.Height > controlSize.Height || lineOverflow;
                }
            }
            catch
            {
                // 作为备选方案，简单地检查文本长度
                return text.Length > 30;
            }
        }
        /// <summary>
        /// Keeps the first maxLength characters and adds "..."; 20 characters with maxLength 15
        /// become 15 plus "...". Null, empty or short text is returned unchanged.
        /// </summary>
        private string GetTruncatedText(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
                return text;

            return text.Substring(0, maxLength) + "...";
        }
        /// <summary>
        /// Showing creates the button if needed, repositions it and sets its arrow from the
        /// expanded flag. Hiding also resets txtText to 208x56 and its panel to 66 tall, but only
        /// while the box is not expanded.
        /// </summary>
        private void ShowExpandButton(bool show, Size controlSize)
        {

            if (show)
            {
                // 如果按钮不存在，创建它
                if (expandButton == null)
                {
                    CreateExpandButton();
                }

                // 更新按钮位置和可见性
                UpdateExpandButtonPosition();
                expandButton.Visible = true;
                expandButton.BringToFront();

                // 更新按钮文本
                expandButton.Text = txtTextExpanded ? "▲" : "▼";
                // 确保立即重绘
                expandButton.Invalidate();
                expandButton.Parent?.Invalidate();
            }
            else
            {
                if (expandButton != null)
                {
                    expandButton.Visible = false;

                    // 重置文本框大小
                    if (!txtTextExpanded)
                    {
                        Size size = new Size(208, 56);
                        txtText.Size = size;

                        var parentPanel = txtText.Parent as Panel;
                        if (parentPanel != null)
                        {
                            parentPanel.Height = size.Height + 10;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Makes a hidden 60x23 button and adds it to txtText's parent so it can overlap the text
        /// box. It is placed at (Left + Width - 60) / 2 across and at the box's bottom edge minus
        /// 23; a box at Left 4 with Width 208 puts it at x 76.
        /// </summary>
        private void CreateExpandButton()
        {

            // 创建新按钮
            expandButton = new Button();
            expandButton.Size = new System.Drawing.Size(60, 23);
            expandButton.Location = new System.Drawing.Point(
                (txtText.Left + txtText.Width - expandButton.Width) / 2,
                txtText.Top + txtText.Height - expandButton.Height);

            expandButton.Text = "▼";
            expandButton.BackColor = Color.LightBlue;
            expandButton.FlatStyle = FlatStyle.Flat;
            expandButton.Visible = false;
            expandButton.Font = new Font("Microsoft Sans Serif", 8F);
            expandButton.Click += ExpandButton_Click;

            // 明确将按钮添加到文本框的父容器中
            if (txtText.Parent != null)
            {
                txtText.Parent.Controls.Add(expandButton);
                expandButton.BringToFront();
            }
        }
        private void ExpandButton_Click(object sender, EventArgs e)
        {
            ToggleTextExpansion();
        }
        /// <summary>
        /// Flips the flag and resizes txtText between 208x56 and 208x200, keeping the parent panel
        /// 10 pixels taller (66 or 210). It then moves the button, refreshes the row label and lays
        /// out the panel. Form layout is suspended throughout and resumed in finally, so an
        /// exception still re-enables layout.
        /// </summary>
        private void ToggleTextExpansion()
        {
            // 切换展开状态
            txtTextExpanded = !txtTextExpanded;

            Point textBoxPosition = txtText.Location;

            // 计算新大小
            Size sizeCompact = new Size(208, 56);    // 紧凑模式大小
            Size sizeExpanded = new Size(208, 200);  // 展开模式大小

            // 暂停控件布局调整以减少闪烁
            this.SuspendLayout();
            try
            {
                if (txtTextExpanded)
                {
                    // 使用Size构造函数确保大小一致
                    txtText.Size = sizeExpanded;
                    expandButton.Text = "▲";

                    // 第三步：更新父容器
                    var parentPanel = txtText.Parent as Panel;
                    if (parentPanel != null)
                    {
                        parentPanel.Height = sizeExpanded.Height + 10;
                    }
                }
                else
                {
                    // 使用Size构造函数确保大小一致
                    txtText.Size = sizeCompact;
                    expandButton.Text = "▼";

                    // 第三步：更新父容器
                    var parentPanel = txtText.Parent as Panel;
                    if (parentPanel != null)
                    {
                        parentPanel.Height = sizeCompact.Height + 10;
                    }
                }

                // 更新按钮位置
                UpdateExpandButtonPosition();

                // 更新显示文本
                UpdateDisplayText();

                // 确保父容器正确更新
                if (txtText.Parent != null)
                {
                    txtText.Parent.PerformLayout();
                }
            }
            finally
            {
                this.ResumeLayout(true); // true表示立即执行布局
            }
        }
        /// <summary>
        /// Uses the same placement formula as CreateExpandButton, and moves the button only when it
        /// is already visible.
        /// </summary>
        private void UpdateExpandButtonPosition()
        {
            if (expandButton != null && expandButton.Visible)
            {
                // 计算按钮位置 - 放在文本框底部中间
                expandButton.Location = new Point(
                    (txtText.Left + txtText.Width - expandButton.Width) / 2,
                    txtText.Top + txtText.Height - expandButton.Height);

                // 确保按钮在最前面显示
                expandButton.BringToFront();
            }
        }
        /// <summary>
        /// Sets the selected row's label from txtText. It uses the full text when expanded, the
        /// first 15 characters plus "..." when the text would overflow a 208x56 box, and the full
        /// text otherwise. This replaces the five-character cut from ADataSource. Exceptions, such
        /// as Index being past the last row, are swallowed.
        /// </summary>
        private void UpdateDisplayText()
        {
            try
            {
                // 更新显示文本，考虑展开状态
                if (flowLayoutPanel2.Controls.Count > 0)
                {
                    var button = flowLayoutPanel2.Controls[Index == -1 ? 0 : Index];
                    // 如果已展开，使用完整文本
                    if (txtTextExpanded)
                    {
                        button.Text = txtText.Text;
                        return;
                    }
                    // 如果文本溢出，使用截断文本
                    bool isOverflow = IsTextOverflow(txtText.Text, txtText.Font, new Size(208, 56));
                    if (isOverflow)
                    {
                        button.Text = GetTruncatedText(txtText.Text, 15);
                    }
                    else
                    {
                        button.Text = txtText.Text;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Brings the expand button in line with the current text. Overflow while collapsed shows
        /// it, and no overflow while expanded collapses the box. Otherwise the button is hidden,
        /// and the box is reset to compact size only when it is not expanded.
        /// </summary>
        private void CheckExpansionOnPropertySwitch()
        {
            // 检查当前文本是否需要展开
            bool isOverflow = IsTextOverflow(txtText.Text, txtText.Font, txtText.Size);

            // 如果文本溢出且未展开，显示展开按钮
            if (isOverflow && !txtTextExpanded)
            {
                ShowExpandButton(true, txtText.Size);
            }
            // 如果文本不溢出且已展开，收起文本框
            else if (!isOverflow && txtTextExpanded)
            {
                ToggleTextExpansion(); // 收起文本框
            }
            else
            {
                // 更新展开按钮状态 只针对createExpandButton中产生的按钮
                ShowExpandButton(false, txtText.Size);
            }
        }
        #endregion
        #region cmbDataSources.SelectedIndex = 1（Database data）
        /// <summary>
        /// Opens the helper's database dialog.
        /// </summary>
        private void btnCurConn_Click(object sender, EventArgs e)
        {
            NorviTraProperty.DatabaseDialog();
        }
        /// <summary>
        /// SetDatabase receives the list by ref; only when it returns true are the rows rebuilt and
        /// the list sent on.
        /// </summary>
        void InsertDatabase_Click(object sender, EventArgs e)
        {
            if (NorviTraProperty.SetDatabase(Index, ref DataSourceList))
            {
                DataSourceListRefresh();
            }
        }
        #endregion
        #region cmbDataSources.SelectedIndex = 2（Self-increasing data）
        /// <summary>
        /// Shared by the three serialization boxes, and skipped while ApplySerializationPanelFields
        /// fills them. When SetSerialization returns true, the selected row's label is refreshed
        /// from the new FirstValue with the ADataSource cut: over eight characters shows five plus
        /// "...".
        /// </summary>
        void Serialization_TextChanged(object sender, EventArgs e)
        {
            if (IsSetSerialization)
            {
                if (NorviTraProperty.SetSerialization(txtInitialValue.Text, txtRecursiveVariable.Text, txtQuantity.Text, Index, ref DataSourceList))
                {
                    if (flowLayoutPanel2.Controls.Count > 0)
                    {
                        string value = DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                        flowLayoutPanel2.Controls[Index == -1 ? 0 : Index].Text = value.Length > 8 ? value.Substring(0, 5) + "..." : value;
                    }
                }
            }
        }
        #endregion
        #region cmbDataSources.SelectedIndex = 3（Element）
        /// <summary>
        /// Reloads the element list on every drop-down, replacing ElementValues, so the selection
        /// handler indexes the list that was just shown.
        /// </summary>
        private void CmbColName_DropDown(object sender, EventArgs e)
        {
            this.CmbColName.Items.Clear();
            this.CmbColName.Items.AddRange(NorviTraProperty.GetElement(Id, out ElementValues));
        }
        /// <summary>
        /// SelectedIndex picks the matching row of ElementValues from the last drop-down, and the
        /// helper writes that row into the current entry.
        /// </summary>
        private void CmbColName_SelectedIndexChanged(object sender, EventArgs e)
        {
            NorviTraProperty.SetElement(ref DataSourceList, ElementValues[CmbColName.SelectedIndex], Index);
        }
        #endregion
        #region 多国语言
        /// <summary>
        /// Relabels the form's controls through the shared Localization helper.
        /// </summary>
        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);
        }
        #endregion
        /// <summary>
        /// Wired to the SelectedIndexChanged event of cmbTextPosition (Tag "TextAlign"); the helper
        /// reads the choice from the sender.
        /// </summary>
        private void cmbTextPosition_TextChanged(object sender, EventArgs e)
        {
            NorviTraProperty.SetTextPosition(sender);
        }
        /// <summary>
        /// Alignment stays disabled while auto font size is on. The checkbox (Tag "AutoFontSize")
        /// is reported first, then the rectangle is resent with txtY as sender and 1 as the last
        /// argument.
        /// </summary>
        private void cheAutoFontSize_CheckedChanged(object sender, EventArgs e)
        {
            cmbTextPosition.Enabled = !cheAutoFontSize.Checked;
            // 自动重绘文字框
            NorviTraProperty.Control_Changed(sender, "CheckBox");
            // 自动调整框形
            NorviTraProperty.SetRectangle(this.txtY, txtX.Text, txtY.Text, txtWide.Text, txtLong.Text, 1);
        }
    }
}
