/*
 * Edits a page layout for a label sheet: unit, label width and height, row and column counts,
 * spacings, margins, an optional picked image and a label name. Each constructor sets up a working
 * LabelPage. The first takes it from the drawing area's PageSetting.Clone(); the second builds a
 * new one based on the UI language. Load pushes the name, unit and size into the controls. Edits
 * flow back into LabelPage through the Validated, ValueChanged and unit handlers, and each of
 * these redraws the dashed preview with changPanelSample. Save checks the minimum size and closes
 * with DialogResult.OK, leaving LabelPage, _LabelName and image1 for the caller to read.
 */
using ExpandMethod;
using FormBase;
using MultiLingual;
using PrinterManager;
using PrinterManager.Model;
using PublicTool.Forms;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// 设置自定义面板
    /// </summary>
    public partial class NorviTraPageDialog : FormBase.FormBase
    {
        private PictureArea CurrentPictureArea;//画布
        public string FileName;
        public LabelPage LabelPage;//界面参数
        /// <summary>
        /// Limits are in millimetres, even in inch mode: onWidthChange and onHeightChange multiply
        /// inch values by inch before comparing.
        /// </summary>
        decimal MaximumWidth = 400;//最大宽度
        decimal MaximumHeight = 3000;//最大高度
        public decimal inch = 25.4m;//一英寸=25.4毫米
        /// <summary>
        /// Holds the image picked from a local file or from the cloud picker; the delete button
        /// sets it back to null.
        /// </summary>
        public Image image1;
        /// <summary>
        /// Mirrors the name box through TextChanged, so after Leave restores the placeholder it
        /// holds the placeholder text.
        /// </summary>
        public string _LabelName = string.Empty;
        /// <summary>
        /// Captured after localization, so the placeholder comparison in Enter and Leave uses the
        /// translated designer text.
        /// </summary>
        private string _LabelNameDefaultValue = string.Empty;

        /// <summary>
        /// 设置标签进入
        /// </summary>
        /// <param name="drawArea"></param>
        public NorviTraPageDialog(DrawArea drawArea, string tmpFileName)
        {
            // Set before InitializeComponent so that ComponentResourceManager.ApplyResources reads
            // the resources for this language.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            MultiLingual.Localization.RefreshFormLanguage(this);
            CurrentPictureArea = drawArea.PictureArea;
            _LabelNameDefaultValue = LabelName.Text;
            FileName = Path.GetFileNameWithoutExtension(tmpFileName);
            LabelPage = drawArea.pictureArea.PageSetting.Clone();
            // The row and column controls have Minimum 1, and assigning 0 to NumericUpDown.Value
            // throws, so a stored 0 is shown as 1.
            NudRows.Value = LabelPage.Rows > 0 ? LabelPage.Rows : 1;
            NudColumns.Value = LabelPage.Columns > 0 ? LabelPage.Columns : 1;
            // Writes the control values back into LabelPage, so a stored 0 count also becomes 1 in
            // the model.
            SyncLayoutCountsFromControls();
            // Assigned straight to the controls; a value outside a control's Minimum and Maximum
            // would make the Value setter throw.
            NudRowSpacing.Value = LabelPage.RowSpacing;
            NudColumnSpacing.Value = LabelPage.ColumnSpacing;
            NudLeftMargin.Value = LabelPage.LeftMargin;
            NudRightMargin.Value = LabelPage.RightMargin;
            NudUpperMargin.Value = LabelPage.UpperMargin;
            NudLowerMargin.Value = LabelPage.LowerMargin;
        }

        /// <summary>
        /// 设置标签进入
        /// </summary>
        /// <param name="tmpCanvasSize"></param>
        public NorviTraPageDialog(Size tmpCanvasSize, string tmpFileName)
        {
            InitializeComponent();
            MultiLingual.Localization.RefreshFormLanguage(this);
            _LabelNameDefaultValue = LabelName.Text;           
            FileName = tmpFileName;
            // An English UI starts the new page in inch units; every other language uses the
            // default LabelPage constructor.
            if (Default._DefaultLanguage == "en")
                LabelPage = new LabelPage("Inch");
            else
                LabelPage = new LabelPage();
        }

        private void PageDialog_Load(object sender, EventArgs e)
        {
            // Replacing the placeholder raises TextChanged, so _LabelName starts as the file name.
            // In the first constructor that name has no extension.
            LabelName.Text = FileName;
            LabelName.ForeColor = System.Drawing.Color.Black;
            // Selecting a matching item runs cmbUnit_SelectedIndexChanged. LabelPage.Unit already
            // matches the text, so nothing is converted and Unit is only lowercased.
            cmbUnit.Text = LabelPage.Unit;
            // Assigning a different value raises ValueChanged, so onWidthChange and onHeightChange
            // clamp the size and draw the first preview.
            NudLabelWidth.Value = LabelPage.LabelWidth;
            NudLabelHeight.Value = LabelPage.LabelHeight;
            SyncLayoutCountsFromControls();

            Title = PublicLanguage._PageSettings;
            Text = Default.CustomerCode;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Re-reads the counts so a value changed without the control losing focus, and so
            // never validated, still reaches LabelPage.
            SyncLayoutCountsFromControls();
            if (cmbUnit.Text == "mm")
            {
                // Each label side must be at least 3 in millimetre mode. Only the exact text "mm"
                // selects this branch; any other unit text is checked as inches.
                if (LabelPage.LabelWidth >= 3
                    && LabelPage.LabelHeight >= 3
                    && LabelPage.Rows >= 1
                    && LabelPage.Columns >= 1)
                {
                    DialogResult = DialogResult.OK;
                }
                else
                    MessageBox.Show(PublicLanguage._PETCD);

            }
            else
            {
                // 0.118 inch is about 3 mm (3 / 25.4 = 0.1181), the same minimum as the millimetre
                // branch.
                if (LabelPage.LabelWidth >= 0.118m
                    && LabelPage.LabelHeight >= 0.118m
                    && LabelPage.Rows >= 1
                    && LabelPage.Columns >= 1)
                {
                    // Setting DialogResult closes the modal dialog. After a failed check the
                    // message shows and the dialog stays open.
                    DialogResult = DialogResult.OK;
                }
                else
                    MessageBox.Show(PublicLanguage._PETCD);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Layout counts come from the row and column NumericUpDowns.
        /// </summary>
        private void SyncLayoutCountsFromControls()
        {
            // The casts truncate, but these controls show no decimal places, so the values are
            // whole numbers.
            LabelPage.Rows = (int)NudRows.Value;
            LabelPage.Columns = (int)NudColumns.Value;
        }

        /// <summary>
        /// 标签名称获得焦点更改字体颜色和文字
        /// </summary>
        private void LabelName_Enter(object sender, EventArgs e)
        {
            //标签名
            if (LabelName.Text == _LabelNameDefaultValue)
            {
                // Clears the placeholder on focus so the user types into an empty box.
                LabelName.Text = "";
                LabelName.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// 标签名称失去焦点更改字体颜色和文字
        /// </summary>
        private void LabelName_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(LabelName.Text))
            {
                // An empty box gets the grey placeholder back. The placeholder also counts as the
                // label name from then on.
                LabelName.Text = _LabelNameDefaultValue;
                LabelName.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// 标签名称更改赋值事件
        /// </summary>
        private void LabelName_TextChanged(object sender, EventArgs e)
        {
            _LabelName = LabelName.Text;
        }

        /// <summary>
        /// 标签名称KeyPress事件
        /// </summary>
        private void LabelName_KeyPress(object sender, KeyPressEventArgs e)
        {
            Regex reg = new Regex("^[一-龥a-zA-Z0-9\u0008]$");
            if (!reg.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }

        private void Currency_Validated(object sender, EventArgs e)
        {
            NumericUpDown num = (NumericUpDown)sender; //控件类型赋值
            // Routes on the Tag string that the designer sets to the control's name. Width and
            // height carry no Tag and go through onWidthChange and onHeightChange instead.
            switch (num.Tag as String)
            {
                // Counts are parsed from Text, which matches Value once validation has run.
                case "NudRows": LabelPage.Rows = int.Parse(num.Text); break;
                case "NudRowSpacing": LabelPage.RowSpacing = num.Value; break;
                case "NudColumns": LabelPage.Columns = int.Parse(num.Text); break;
                case "NudColumnSpacing": LabelPage.ColumnSpacing = num.Value; break;
                case "NudLeftMargin": LabelPage.LeftMargin = num.Value; break;
                case "NudRightMargin": LabelPage.RightMargin = num.Value; break;
                case "NudUpperMargin": LabelPage.UpperMargin = num.Value; break;
                case "NudLowerMargin": LabelPage.LowerMargin = num.Value; break;
            }
            // Runs even when no tag matches, so any validated field refreshes the preview.
            changPanelSample();

        }

        private void onWidthChange(object sender, EventArgs e)
        {
            // The chained assignment writes the clamped value to the control first, then to
            // LabelPage. For example, 20 inch gives 508 mm, which is over 400, so the width
            // becomes 400 / 25.4 ≈ 15.748. When the value changes, ValueChanged fires again; that
            // second pass finds the value within the limit and stops.
            if (cmbUnit.Text == "mm")
                LabelPage.LabelWidth = NudLabelWidth.Value = NudLabelWidth.Value > MaximumWidth ? MaximumWidth : NudLabelWidth.Value;
            else
                LabelPage.LabelWidth = NudLabelWidth.Value = NudLabelWidth.Value * inch > MaximumWidth ? MaximumWidth / inch : NudLabelWidth.Value;
            changPanelSample();
        }

        private void onHeightChange(object sender, EventArgs e)
        {
            if (cmbUnit.Text == "mm")
            {
                // In inch mode 200 inch gives 5080 mm, which is over 3000, so the height is
                // clamped to 3000 / 25.4 ≈ 118.11.
                LabelPage.LabelHeight = NudLabelHeight.Value = NudLabelHeight.Value > MaximumHeight ? MaximumHeight : NudLabelHeight.Value;

            }
            else
                LabelPage.LabelHeight = NudLabelHeight.Value = NudLabelHeight.Value * inch > MaximumHeight ? MaximumHeight / inch : NudLabelHeight.Value;
            changPanelSample();
        }

        //改变样例
        private void changPanelSample()
        {
            try
            {
                // Pixels per unit: 2 per millimetre, or 25.4 × 2 = 50.8 per inch, so one
                // millimetre is always 2 pixels.
                decimal Note;//乘数
                if (cmbUnit.Text == "mm")
                {
                    Note = 2;
                }
                else
                {
                    Note = inch * 2;
                }
                // Width counts Rows labels with Rows − 1 gaps plus both margins. For example,
                // width 40, spacing 2, 3 rows and margins of 1 and 1 give (2 + 42 × 3 − 2) × 2 =
                // 252 px. Height uses Columns and ColumnSpacing in the same way.
                int newWidth = (int)((LabelPage.LeftMargin + LabelPage.RightMargin + (LabelPage.LabelWidth + LabelPage.RowSpacing) * LabelPage.Rows - LabelPage.RowSpacing) * Note);//格式化为整数
                int newHeight = (int)((LabelPage.UpperMargin + LabelPage.LowerMargin + (LabelPage.LabelHeight + LabelPage.ColumnSpacing) * LabelPage.Columns - LabelPage.ColumnSpacing) * Note);//格式化为整数
                // A zero or negative size makes the Bitmap constructor throw. The catch below logs
                // it and leaves the old preview in place.
                Bitmap bm = new Bitmap(newWidth, newHeight, panelSample.CreateGraphics());
                Graphics g = Graphics.FromImage(bm);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                // c steps the rectangles down by label height plus column spacing; r steps them
                // right by label width plus row spacing.
                for (int c = 1; c <= LabelPage.Columns; c++)
                {
                    for (int r = 1; r <= LabelPage.Rows; r++)
                    {
                        float pl = (float)((((LabelPage.LabelWidth + LabelPage.RowSpacing) * (r - 1) + LabelPage.LeftMargin) * Note));
                        float pt = (float)((((LabelPage.LabelHeight + LabelPage.ColumnSpacing) * (c - 1) + LabelPage.UpperMargin) * Note));
                        Pen p = new Pen(Color.Red);
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        // The −1 keeps the right and bottom edges inside each cell, since
                        // DrawRectangle covers width + 1 pixels.
                        g.DrawRectangle(p, pl, pt, (float)((LabelPage.LabelWidth * Note) - 1), (float)((LabelPage.LabelHeight * Note) - 1));
                    }
                }

                // Only the panel is shrunk to fit inside panel3 less 50 px; the bitmap keeps its
                // full size. The smaller ratio keeps the aspect: with a 450×350 panel3 and an
                // 800×300 bitmap, m1 = 0.5 and m2 = 1, so the panel becomes 400×150.
                if (panel3.Width - 50 < newWidth || panel3.Height - 50 < newHeight)
                {
                    double m1 = (panel3.Width - 50) / (double)newWidth;
                    double m2 = (panel3.Height - 50) / (double)newHeight;
                    double m = m1 > m2 ? m2 : m1;
                    newWidth = (int)(newWidth * m);
                    newHeight = (int)(newHeight * m);

                }
                panelSample.Size = new Size(newWidth, newHeight);

                // Centres the preview inside panel3.
                int pL = (panel3.Width - newWidth) / 2;
                int pT = (panel3.Height - newHeight) / 2;
                panelSample.Location = new Point(pL, pT);
                // Replaces any picked image shown on panelSample; panelImageSample keeps showing
                // it.
                panelSample.BackgroundImage = (Image)(bm);
                g.Dispose();
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }

        }

        //换单位
        private void cmbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compared case-insensitively, so reselecting the same unit converts nothing.
            if (LabelPage.Unit.ToLower() != cmbUnit.Text.ToLower())
            {
                if (cmbUnit.Text.ToLower() == "mm")
                {
                    // SwitchUnit and the size lines divide by Note. 1/25.4 turns inches into
                    // millimetres (1 inch becomes 25.4 mm); 25.4 turns millimetres into inches (10
                    // mm becomes about 0.394 inch).
                    LabelPage.Note = 1 / inch;//乘数
                }
                else
                {
                    LabelPage.Note = inch;
                }
                // cmbUnit.Text already holds the new unit here, so onWidthChange and
                // onHeightChange clamp against the new unit when they store the width and height
                // back into LabelPage.
                NudLabelWidth.Value = LabelPage.LabelWidth / LabelPage.Note;//标签宽
                NudLabelHeight.Value = LabelPage.LabelHeight / LabelPage.Note;//标签高


                // Each value is converted, capped at 100 by SwitchUnit, then written to both
                // LabelPage and the control.
                NudRowSpacing.Value = LabelPage.RowSpacing = SwitchUnit(LabelPage.RowSpacing);
                NudColumnSpacing.Value = LabelPage.ColumnSpacing = SwitchUnit(LabelPage.ColumnSpacing);

                NudLeftMargin.Value = LabelPage.LeftMargin = SwitchUnit(LabelPage.LeftMargin);
                NudRightMargin.Value = LabelPage.RightMargin = SwitchUnit(LabelPage.RightMargin);
                NudUpperMargin.Value = LabelPage.UpperMargin = SwitchUnit(LabelPage.UpperMargin);
                NudLowerMargin.Value = LabelPage.LowerMargin = SwitchUnit(LabelPage.LowerMargin);

                //刷新样例
                changPanelSample();
            }
            // Unit is stored lowercased after every selection change, converted or not.
            LabelPage.Unit = cmbUnit.Text.ToLower();
        }

        private decimal SwitchUnit(decimal value)
        {
            decimal val = value / LabelPage.Note;
            // Caps spacings and margins at 100 in the target unit; a 5 inch margin becomes 127 mm
            // and is capped to 100.
            val = val <= 100 ? val : 100; ;
            return val;
        }

        private void NorviTraPageDialog_Shown(object sender, EventArgs e)
        {
        }

        //添加本地图片
        private void btnAddLocalPictures_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = PublicLanguage._SelectPicture;
            openFileDialog.Filter = PublicLanguage._AllSupportedImage;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // One Image object is shared by panelSample, panelImageSample and image1.
                    // setImageButton(false) then swaps the add buttons for the thumbnail and the
                    // delete button.
                    Image image = Image.FromFile(openFileDialog.FileName);
                    this.panelSample.BackgroundImage = image;
                    this.panelImageSample.BackgroundImage = image;
                    this.image1 = image;
                    setImageButton(false);
                }
                catch (Exception ex)
                {
                    // Errors from an unreadable or unsupported file are logged and shown, and the
                    // add buttons stay visible.
                    Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                    MessageBox.Show(ex.Message, "错误");
                    return;
                }
            }

        }

        //添加云图片
        private void btnAddCloudImage_Click(object sender, EventArgs e)
        {
            // An empty CloudUserid shows the _PleaseLogIn message instead of opening the cloud
            // picker.
            if (PublicTool.HeplerClass.Post.CloudUserid != string.Empty)
            {
                // using disposes the picker form after ShowDialog returns, whatever the result.
                using (CloudData fc = new CloudData(PublicTool.HeplerClass.Post.CloudUserid))
                {
                    fc.StartPosition = FormStartPosition.CenterParent;
                    fc.Currentlang = Default._DefaultLanguage;
                    fc.FileType = 1;
                    DialogResult dr = fc.ShowDialog();
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            // Loads the file at the picker's ReturnFilePath in the same way as the
                            // local-file branch.
                            Image image = Image.FromFile(fc.ReturnFilePath);
                            this.panelSample.BackgroundImage = image;
                            this.panelImageSample.BackgroundImage = image;
                            this.image1 = image;
                            setImageButton(false);
                        }
                        catch (Exception ex)
                        {
                            Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                            MessageBox.Show(ex.Message, "错误");
                            return;
                        }
                    }
                }
            }
            else
                System.Windows.Forms.MessageBox.Show(PublicLanguage._PleaseLogIn);
        }

        /// <summary>
        /// 设置按钮是否可见
        /// </summary>
        /// <param name="flag"></param>
        private void setImageButton(bool flag)
        {
            // true shows the two add buttons; false shows the thumbnail and delete button instead,
            // so only one group is visible at a time.
            btnAddCloudImage.Visible = flag;
            btnAddLocalPictures.Visible = flag;
            panelImageSample.Visible = !flag;
            btnDeleteImage.Visible = !flag;
        }

        //删除图片
        private void btnDeleteImage_Click(object sender, EventArgs e)
        {
            // Also clears the preview bitmap from panelSample until the next changPanelSample call
            // draws it again.
            this.panelSample.BackgroundImage = null;
            this.panelImageSample.BackgroundImage = null;
            this.image1 = null;
            setImageButton(true);
        }

        #region 添加自定义面板，取消按钮赋值
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and reports Cancel to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// 取消按钮鼠标离开
        /// </summary>
        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            BtnCancel.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
        }
        /// <summary>
        /// 添加保存按钮鼠标离开
        /// </summary>
        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            BtnSave.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
        }

        /// <summary>
        /// 取消按钮鼠标悬停
        /// </summary>
        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
            BtnCancel.ForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// 添加保存按钮鼠标悬停
        /// </summary>
        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            BtnSave.ForeColor = System.Drawing.Color.White;
        }
        #endregion
    }
}
