#region using

using DockForms.Hepler;
using DrawToolLib;
using MultiLingual;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DockForms.symeDexAttribute
{
    /// <summary>
    /// Side panel for one DrawTimeText: the time format, whether the time is the clock's or the
    /// stored stamp, the day and minute offsets and the font. Every edit goes back through
    /// NorviTraProperty.delegat under the name of the text's property.
    /// </summary>
    public class symeDexTimeForm : Form
    {
        private NorviTraProperty NorviTraProperty;
        private Font font;

        /// <summary>True while SetProperty fills the controls, so loading sends nothing back.</summary>
        private bool loading;

        private FlowLayoutPanel flowLayoutPanel1;
        private Label labelName;
        private Panel panel1;
        private Panel panelTime;
        private Label labelFormat;
        private ComboBox cmbTimeFormat;
        private Label labelTimeType;
        private ComboBox cmbTimeType;
        private Label labelDayOffset;
        private NumericUpDown nudDayOffset;
        private Label labelMinuteOffset;
        private NumericUpDown nudMinuteOffset;
        private Panel panel2;
        private Panel panelStyle;
        private Label label1;
        private Button textFont;
        private FontDialog fntDlg;

        private System.ComponentModel.IContainer components = null;

        public symeDexTimeForm(NorviTraProperty tmpNorviTraProperty)
        {
            // Set before InitializeComponent so that ApplyResources loads the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            NorviTraProperty = tmpNorviTraProperty;
            Localization.RefreshFormLanguage(this);
        }

        public void SetProperty(DrawTimeText dtt)
        {
            loading = true;
            labelName.Text = dtt.Name;
            cmbTimeFormat.Text = dtt.TimeFormat;
            // Any stored _TimeType other than 1 is shown as the first entry.
            cmbTimeType.SelectedIndex = dtt._TimeType == 1 ? 1 : 0;
            // Clamped to the spinner's range of ±3650 days, because setting Value outside
            // Minimum..Maximum throws. Only the display is clamped; the stored offset is not
            // changed, and loading keeps the clamped value from being sent back.
            nudDayOffset.Value = Math.Max(nudDayOffset.Minimum, Math.Min(nudDayOffset.Maximum, dtt.DayOffset));
            // The same clamp, to ±1440 minutes (one day either way).
            nudMinuteOffset.Value = Math.Max(nudMinuteOffset.Minimum, Math.Min(nudMinuteOffset.Maximum, dtt.MinuteOffset));
            font = dtt.Font;
            // For example "Arial, 9pt, Bold".
            textFont.Text = dtt.Font.Name + ", " + dtt.Font.Size + "pt, " + dtt.Font.Style;
            loading = false;
        }

        private void cmbTimeFormat_TextChanged(object sender, EventArgs e)
        {
            // Empty text is never sent, so clearing the box keeps the stored format.
            if (!loading && cmbTimeFormat.Text.Length > 0)
                NorviTraProperty.delegat(cmbTimeFormat.Tag.ToString(), cmbTimeFormat.Text);
        }

        private void cmbTimeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.delegat(cmbTimeType.Tag.ToString(), cmbTimeType.SelectedIndex);
        }

        private void NumericUpDown_Changed(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.Control_Changed(sender, "NumericUpDown");
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            // This is the font loaded by the last SetProperty; this form never replaces it.
            NorviTraProperty.SetFont(sender, fntDlg, font);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symeDexTimeForm));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.labelName = new Label();
            this.panel1 = new Panel();
            this.panelTime = new Panel();
            this.labelFormat = new Label();
            this.cmbTimeFormat = new ComboBox();
            this.labelTimeType = new Label();
            this.cmbTimeType = new ComboBox();
            this.labelDayOffset = new Label();
            this.nudDayOffset = new NumericUpDown();
            this.labelMinuteOffset = new Label();
            this.nudMinuteOffset = new NumericUpDown();
            this.panel2 = new Panel();
            this.panelStyle = new Panel();
            this.label1 = new Label();
            this.textFont = new Button();
            this.fntDlg = new FontDialog();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDayOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinuteOffset)).BeginInit();
            this.panelStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.Controls.Add(this.labelName);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelTime);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelStyle);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // labelName
            // 
            this.labelName.BackColor = Color.White;
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelName.Name = "labelName";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(214, 220, 230);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelTime
            // 
            this.panelTime.BackColor = Color.White;
            resources.ApplyResources(this.panelTime, "panelTime");
            this.panelTime.Controls.Add(this.labelFormat);
            this.panelTime.Controls.Add(this.cmbTimeFormat);
            this.panelTime.Controls.Add(this.labelTimeType);
            this.panelTime.Controls.Add(this.cmbTimeType);
            this.panelTime.Controls.Add(this.labelDayOffset);
            this.panelTime.Controls.Add(this.nudDayOffset);
            this.panelTime.Controls.Add(this.labelMinuteOffset);
            this.panelTime.Controls.Add(this.nudMinuteOffset);
            this.panelTime.Name = "panelTime";
            // 
            // labelFormat
            // 
            resources.ApplyResources(this.labelFormat, "labelFormat");
            this.labelFormat.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelFormat.Name = "labelFormat";
            // 
            // cmbTimeFormat
            // 
            resources.ApplyResources(this.cmbTimeFormat, "cmbTimeFormat");
            this.cmbTimeFormat.FormattingEnabled = true;
            this.cmbTimeFormat.Items.AddRange(new object[] {
            resources.GetString("cmbTimeFormat.Items"),
            resources.GetString("cmbTimeFormat.Items1"),
            resources.GetString("cmbTimeFormat.Items2"),
            resources.GetString("cmbTimeFormat.Items3"),
            resources.GetString("cmbTimeFormat.Items4"),
            resources.GetString("cmbTimeFormat.Items5"),
            resources.GetString("cmbTimeFormat.Items6")});
            this.cmbTimeFormat.Name = "cmbTimeFormat";
            this.cmbTimeFormat.Tag = "TimeFormat";
            this.cmbTimeFormat.TextChanged += new EventHandler(this.cmbTimeFormat_TextChanged);
            // 
            // labelTimeType
            // 
            resources.ApplyResources(this.labelTimeType, "labelTimeType");
            this.labelTimeType.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelTimeType.Name = "labelTimeType";
            // 
            // cmbTimeType
            // 
            this.cmbTimeType.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTimeType, "cmbTimeType");
            this.cmbTimeType.FormattingEnabled = true;
            this.cmbTimeType.Items.AddRange(new object[] {
            resources.GetString("cmbTimeType.Items"),
            resources.GetString("cmbTimeType.Items1")});
            this.cmbTimeType.Name = "cmbTimeType";
            this.cmbTimeType.Tag = "_TimeType";
            this.cmbTimeType.SelectedIndexChanged += new EventHandler(this.cmbTimeType_SelectedIndexChanged);
            // 
            // labelDayOffset
            // 
            resources.ApplyResources(this.labelDayOffset, "labelDayOffset");
            this.labelDayOffset.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelDayOffset.Name = "labelDayOffset";
            // 
            // nudDayOffset
            // 
            resources.ApplyResources(this.nudDayOffset, "nudDayOffset");
            this.nudDayOffset.Minimum = -3650;
            this.nudDayOffset.Maximum = 3650;
            this.nudDayOffset.Name = "nudDayOffset";
            this.nudDayOffset.Tag = "DayOffset";
            this.nudDayOffset.ValueChanged += new EventHandler(this.NumericUpDown_Changed);
            // 
            // labelMinuteOffset
            // 
            resources.ApplyResources(this.labelMinuteOffset, "labelMinuteOffset");
            this.labelMinuteOffset.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelMinuteOffset.Name = "labelMinuteOffset";
            // 
            // nudMinuteOffset
            // 
            resources.ApplyResources(this.nudMinuteOffset, "nudMinuteOffset");
            this.nudMinuteOffset.Minimum = -1440;
            this.nudMinuteOffset.Maximum = 1440;
            this.nudMinuteOffset.Name = "nudMinuteOffset";
            this.nudMinuteOffset.Tag = "MinuteOffset";
            this.nudMinuteOffset.ValueChanged += new EventHandler(this.NumericUpDown_Changed);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(214, 220, 230);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelStyle
            // 
            this.panelStyle.BackColor = Color.White;
            resources.ApplyResources(this.panelStyle, "panelStyle");
            this.panelStyle.Controls.Add(this.label1);
            this.panelStyle.Controls.Add(this.textFont);
            this.panelStyle.Name = "panelStyle";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = Color.FromArgb(83, 93, 108);
            this.label1.Name = "label1";
            // 
            // textFont
            // 
            this.textFont.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.textFont, "textFont");
            this.textFont.ForeColor = Color.FromArgb(26, 29, 33);
            this.textFont.Name = "textFont";
            this.textFont.Tag = "Font";
            this.textFont.UseVisualStyleBackColor = true;
            this.textFont.Click += new EventHandler(this.btnFont_Click);
            // 
            // symeDexTimeForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "symeDexTimeForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudDayOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinuteOffset)).EndInit();
            this.panelStyle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
