#region using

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
    /// Side panel for a shape or a line (anything without a page of its own): position and size,
    /// pen width, dash style and fill. Each edit is raised through FontEventHandler as the name of
    /// the object's property and its new value.
    /// </summary>
    public class symeDexShapeForm : Form
    {
        public delegate void WindowsFontEventHandler(string Key, object Value);
        public event WindowsFontEventHandler FontEventHandler;

        /// <summary>True while SetProperty fills the controls, so loading sends nothing back.</summary>
        private bool loading;

        private Label labelName;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panel1;
        private Panel panelStyle;
        private Label labelPenWidth;
        private NumericUpDown nudPenWidth;
        private Label labelDashStyle;
        private ComboBox cmbDashStyle;
        private CheckBox cheFilled;
        private Panel panel2;
        private Panel panelPosition;
        private Label label8;
        private Label labelX;
        private TextBox txtX;
        private Label labelY;
        private TextBox txtY;
        private Label labelwide;
        private TextBox txtWide;
        private Label labellong;
        private TextBox txtLong;

        private System.ComponentModel.IContainer components = null;

        public symeDexShapeForm()
        {
            // Set before InitializeComponent so that ApplyResources loads the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            Localization.RefreshFormLanguage(this);
        }

        /// <summary>
        /// The flag is raised first because every assignment below fires a change handler. Without
        /// it, the four text boxes would send partly updated rectangles back to the object.
        /// </summary>
        public void SetProperty(DrawObject o)
        {
            loading = true;
            labelName.Text = o.Name;
            Rectangle box = o.GetBoundingBox();
            txtX.Text = box.X.ToString();
            txtY.Text = box.Y.ToString();
            txtWide.Text = box.Width.ToString();
            txtLong.Text = box.Height.ToString();
            // Only shapes drawn in a rectangle can be placed from here; a line is moved by its ends.
            panelPosition.Enabled = o is DrawRectangle && !o.Lock;
            // NumericUpDown throws on a value outside its 1 to 50 range, so the width is clamped:
            // 0 becomes 1 and 80 becomes 50.
            nudPenWidth.Value = Math.Max(nudPenWidth.Minimum, Math.Min(nudPenWidth.Maximum, o.PenWidth));
            // An index outside the three items falls back to the first; for example, 5 selects
            // item 0.
            cmbDashStyle.SelectedIndex = o.DashStyle >= 0 && o.DashStyle < cmbDashStyle.Items.Count ? o.DashStyle : 0;
            cheFilled.Checked = o.Filled;
            cheFilled.Enabled = o is DrawRectangle;
            loading = false;
        }

        private void Send(string key, object value)
        {
            if (!loading && FontEventHandler != null)
                FontEventHandler(key, value);
        }

        /// <summary>
        /// All four boxes share the tag "Rectangle" and send the whole rectangle, but only when
        /// every box holds an int, so an empty box sends nothing. X 10, Y 20, 30 wide and 40 long
        /// give Rectangle(10, 20, 30, 40).
        /// </summary>
        private void Rectangle_TextChanged(object sender, EventArgs e)
        {
            int x, y, width, height;
            if (int.TryParse(txtX.Text, out x) && int.TryParse(txtY.Text, out y)
                && int.TryParse(txtWide.Text, out width) && int.TryParse(txtLong.Text, out height))
                Send(((Control)sender).Tag.ToString(), new Rectangle(x, y, width, height));
        }

        private void text_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace can be typed, so no minus sign. Pasted text still has to
            // pass TryParse in Rectangle_TextChanged.
            if (e.KeyChar != '\b' && (e.KeyChar < '0' || e.KeyChar > '9'))
                e.Handled = true;
        }

        private void nudPenWidth_ValueChanged(object sender, EventArgs e)
        {
            Send(nudPenWidth.Tag.ToString(), (int)nudPenWidth.Value);
        }

        private void cmbDashStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            Send(cmbDashStyle.Tag.ToString(), cmbDashStyle.SelectedIndex);
        }

        private void cheFilled_CheckedChanged(object sender, EventArgs e)
        {
            Send(cheFilled.Tag.ToString(), cheFilled.Checked);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symeDexShapeForm));
            this.labelName = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.panel1 = new Panel();
            this.panelStyle = new Panel();
            this.labelPenWidth = new Label();
            this.nudPenWidth = new NumericUpDown();
            this.labelDashStyle = new Label();
            this.cmbDashStyle = new ComboBox();
            this.cheFilled = new CheckBox();
            this.panel2 = new Panel();
            this.panelPosition = new Panel();
            this.label8 = new Label();
            this.labelX = new Label();
            this.txtX = new TextBox();
            this.labelY = new Label();
            this.txtY = new TextBox();
            this.labelwide = new Label();
            this.txtWide = new TextBox();
            this.labellong = new Label();
            this.txtLong = new TextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPenWidth)).BeginInit();
            this.panelPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.BackColor = Color.White;
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelName.Name = "labelName";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.Controls.Add(this.labelName);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelStyle);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelPosition);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(214, 220, 230);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelStyle
            // 
            this.panelStyle.BackColor = Color.White;
            resources.ApplyResources(this.panelStyle, "panelStyle");
            this.panelStyle.Controls.Add(this.labelPenWidth);
            this.panelStyle.Controls.Add(this.nudPenWidth);
            this.panelStyle.Controls.Add(this.labelDashStyle);
            this.panelStyle.Controls.Add(this.cmbDashStyle);
            this.panelStyle.Controls.Add(this.cheFilled);
            this.panelStyle.Name = "panelStyle";
            // 
            // labelPenWidth
            // 
            resources.ApplyResources(this.labelPenWidth, "labelPenWidth");
            this.labelPenWidth.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelPenWidth.Name = "labelPenWidth";
            // 
            // nudPenWidth
            // 
            resources.ApplyResources(this.nudPenWidth, "nudPenWidth");
            this.nudPenWidth.Minimum = 1;
            this.nudPenWidth.Maximum = 50;
            this.nudPenWidth.Value = 1;
            this.nudPenWidth.Name = "nudPenWidth";
            this.nudPenWidth.Tag = "PenWidth";
            this.nudPenWidth.ValueChanged += new EventHandler(this.nudPenWidth_ValueChanged);
            // 
            // labelDashStyle
            // 
            resources.ApplyResources(this.labelDashStyle, "labelDashStyle");
            this.labelDashStyle.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelDashStyle.Name = "labelDashStyle";
            // 
            // cmbDashStyle
            // 
            this.cmbDashStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDashStyle, "cmbDashStyle");
            this.cmbDashStyle.FormattingEnabled = true;
            this.cmbDashStyle.Items.AddRange(new object[] {
            resources.GetString("cmbDashStyle.Items"),
            resources.GetString("cmbDashStyle.Items1"),
            resources.GetString("cmbDashStyle.Items2")});
            this.cmbDashStyle.Name = "cmbDashStyle";
            this.cmbDashStyle.Tag = "DashStyle";
            this.cmbDashStyle.SelectedIndexChanged += new EventHandler(this.cmbDashStyle_SelectedIndexChanged);
            // 
            // cheFilled
            // 
            resources.ApplyResources(this.cheFilled, "cheFilled");
            this.cheFilled.ForeColor = Color.FromArgb(83, 93, 108);
            this.cheFilled.Name = "cheFilled";
            this.cheFilled.Tag = "Filled";
            this.cheFilled.UseVisualStyleBackColor = true;
            this.cheFilled.CheckedChanged += new EventHandler(this.cheFilled_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(214, 220, 230);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelPosition
            // 
            this.panelPosition.BackColor = Color.White;
            resources.ApplyResources(this.panelPosition, "panelPosition");
            this.panelPosition.Controls.Add(this.label8);
            this.panelPosition.Controls.Add(this.labelX);
            this.panelPosition.Controls.Add(this.txtX);
            this.panelPosition.Controls.Add(this.labelY);
            this.panelPosition.Controls.Add(this.txtY);
            this.panelPosition.Controls.Add(this.labelwide);
            this.panelPosition.Controls.Add(this.txtWide);
            this.panelPosition.Controls.Add(this.labellong);
            this.panelPosition.Controls.Add(this.txtLong);
            this.panelPosition.Name = "panelPosition";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = Color.FromArgb(83, 93, 108);
            this.label8.Name = "label8";
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.ForeColor = Color.FromArgb(123, 137, 161);
            this.labelX.Name = "labelX";
            // 
            // txtX
            // 
            resources.ApplyResources(this.txtX, "txtX");
            this.txtX.Name = "txtX";
            this.txtX.Tag = "Rectangle";
            this.txtX.TextChanged += new EventHandler(this.Rectangle_TextChanged);
            this.txtX.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labelY
            // 
            resources.ApplyResources(this.labelY, "labelY");
            this.labelY.ForeColor = Color.FromArgb(123, 137, 161);
            this.labelY.Name = "labelY";
            // 
            // txtY
            // 
            resources.ApplyResources(this.txtY, "txtY");
            this.txtY.Name = "txtY";
            this.txtY.Tag = "Rectangle";
            this.txtY.TextChanged += new EventHandler(this.Rectangle_TextChanged);
            this.txtY.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labelwide
            // 
            resources.ApplyResources(this.labelwide, "labelwide");
            this.labelwide.ForeColor = Color.FromArgb(123, 137, 161);
            this.labelwide.Name = "labelwide";
            // 
            // txtWide
            // 
            resources.ApplyResources(this.txtWide, "txtWide");
            this.txtWide.Name = "txtWide";
            this.txtWide.Tag = "Rectangle";
            this.txtWide.TextChanged += new EventHandler(this.Rectangle_TextChanged);
            this.txtWide.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labellong
            // 
            resources.ApplyResources(this.labellong, "labellong");
            this.labellong.ForeColor = Color.FromArgb(123, 137, 161);
            this.labellong.Name = "labellong";
            // 
            // txtLong
            // 
            resources.ApplyResources(this.txtLong, "txtLong");
            this.txtLong.Name = "txtLong";
            this.txtLong.Tag = "Rectangle";
            this.txtLong.TextChanged += new EventHandler(this.Rectangle_TextChanged);
            this.txtLong.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // symeDexShapeForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "symeDexShapeForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelStyle.ResumeLayout(false);
            this.panelStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPenWidth)).EndInit();
            this.panelPosition.ResumeLayout(false);
            this.panelPosition.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
