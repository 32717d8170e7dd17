using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BarcodeLib;
using DrawToolLib.Hepler;
using MultiLingual;

namespace DrawToolLib
{
    /// <summary>
    /// 条码设置: edits a copy of a barcode (DrawLibrary): type, value (typed, or taken from
    /// another element of the label), zoom, height, angle, shown text and colours. The caller
    /// copies the fields back after OK.
    /// </summary>
    public class LibraryDialog : Form
    {
        private readonly GraphicsList graphicsList;
        private readonly ComboBox cmbType = new ComboBox();
        private readonly TextBox txtData = new TextBox();
        private readonly ComboBox cmbLink = new ComboBox();
        private readonly NumericUpDown nudZoom = new NumericUpDown();
        private readonly NumericUpDown nudHeight = new NumericUpDown();
        private readonly NumericUpDown nudTextSpacing = new NumericUpDown();
        private readonly ComboBox cmbAngle = new ComboBox();
        private readonly CheckBox chkText = new CheckBox();
        private readonly Button btnForeColor = new Button();
        private readonly Button btnBackColor = new Button();

        public LibraryDialog(GraphicsList graphicsList, DrawLibrary drawLibrary)
        {
            this.graphicsList = graphicsList;
            DrawLibrary = drawLibrary;
            bool zh = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
            Text = PublicLanguage._BarcodeSetting;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 330);

            int y = 12;
            AddRow(zh ? "类型：" : "Type:", cmbType, ref y);
            cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (TYPE type in Enum.GetValues(typeof(TYPE)))
            {
                if (type != TYPE.UNSPECIFIED)
                    cmbType.Items.Add(type);
            }
            cmbType.SelectedItem = drawLibrary.Type;
            AddRow(zh ? "数据：" : "Data:", txtData, ref y);
            txtData.Text = UtilsHelper.GetFirstValue(drawLibrary.DataSourceList);
            AddRow(zh ? "引用元素：" : "From element:", cmbLink, ref y);
            cmbLink.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLink.Items.Add("");
            if (graphicsList != null)
            {
                for (int i = 0; i < graphicsList.Count; i++)
                {
                    if (graphicsList[i].ID != drawLibrary.ID)
                        cmbLink.Items.Add(graphicsList[i].Name);
                }
            }
            cmbLink.SelectedIndex = 0;
            AddRow(zh ? "放大倍数：" : "Zoom:", nudZoom, ref y);
            nudZoom.Minimum = 1;
            nudZoom.Maximum = 40;
            nudZoom.Value = Math.Max(1, Math.Min(40, drawLibrary.Zoom));
            AddRow(zh ? "高度：" : "Height:", nudHeight, ref y);
            nudHeight.Minimum = 1;
            nudHeight.Maximum = 2000;
            nudHeight.Value = Math.Max(1, Math.Min(2000, drawLibrary.Height));
            AddRow(zh ? "角度：" : "Angle:", cmbAngle, ref y);
            cmbAngle.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAngle.Items.AddRange(new object[] { 0, 90, 180, 270 });
            cmbAngle.SelectedItem = drawLibrary.AngleRound;
            AddRow(zh ? "文字间距：" : "Text spacing:", nudTextSpacing, ref y);
            nudTextSpacing.Maximum = 100;
            nudTextSpacing.Value = Math.Max(0, Math.Min(100, drawLibrary.TextSpacing));
            chkText.Text = zh ? "显示文字" : "Show text";
            chkText.SetBounds(12, y, 150, 22);
            chkText.Checked = drawLibrary.Chkgenerate;
            y += 30;
            btnForeColor.Text = zh ? "前景色" : "Bar colour";
            btnForeColor.SetBounds(12, y, 120, 26);
            btnForeColor.BackColor = drawLibrary.ForeColor;
            btnForeColor.Click += (s, e) => PickColor(btnForeColor);
            btnBackColor.Text = zh ? "背景色" : "Background";
            btnBackColor.SetBounds(140, y, 120, 26);
            btnBackColor.BackColor = drawLibrary.BackColor;
            btnBackColor.Click += (s, e) => PickColor(btnBackColor);

            Button btnOK = new Button { Text = zh ? "确定" : "OK" };
            btnOK.SetBounds(186, 292, 75, 26);
            btnOK.Click += BtnOK_Click;
            Button btnCancel = new Button { Text = PublicLanguage._Cancel, DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(273, 292, 75, 26);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { chkText, btnForeColor, btnBackColor, btnOK, btnCancel });
        }

        /// <summary>The barcode copy with the settings chosen.</summary>
        public DrawLibrary DrawLibrary { get; private set; }

        private void AddRow(string label, Control control, ref int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, y + 3), AutoSize = true });
            control.SetBounds(120, y, 228, 21);
            Controls.Add(control);
            y += 30;
        }

        private void PickColor(Button button)
        {
            using (ColorDialog dialog = new ColorDialog { Color = button.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    button.BackColor = dialog.Color;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            DrawLibrary.Type = (TYPE)cmbType.SelectedItem;
            if (cmbLink.SelectedIndex > 0)
            {
                // The value is taken from the chosen element and follows it (a link entry).
                DrawObject source = null;
                for (int i = 0; i < graphicsList.Count; i++)
                {
                    if (graphicsList[i].Name == (string)cmbLink.SelectedItem)
                        source = graphicsList[i];
                }
                DrawLibrary.DataSourceList = new List<Dictionary<string, string>>
                {
                    new Dictionary<string, string> { { "Type", "3" }, { "FirstValue", UtilsHelper.GetFirstValue(source.DataSourceList) }, { "ID", source.ID.ToString() } }
                };
            }
            else
            {
                DrawLibrary.DataSourceList = new List<Dictionary<string, string>>
                {
                    new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", txtData.Text } }
                };
            }
            DrawLibrary.Zoom = (int)nudZoom.Value;
            DrawLibrary.Height = (int)nudHeight.Value;
            DrawLibrary.AngleRound = (int)cmbAngle.SelectedItem;
            DrawLibrary.TextSpacing = (int)nudTextSpacing.Value;
            DrawLibrary.Chkgenerate = chkText.Checked;
            DrawLibrary.ForeColor = btnForeColor.BackColor;
            DrawLibrary.BackColor = btnBackColor.BackColor;
            DialogResult = DialogResult.OK;
        }
    }
}
