#region using

using DockForms.Hepler;
using DrawToolLib;
using DrawToolLib.Hepler;
using MultiLingual;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DockForms.symeDexAttribute
{
    /// <summary>
    /// Side panel for one DrawQRCode: its data and where the data comes from (fixed text, a
    /// database column, a serial number or another element), the kind of 2-D code, the error
    /// correction level, the zoom and the caption. Every edit goes back through
    /// NorviTraProperty.delegat under the name of the code's property.
    /// </summary>
    public class iDPRTQRCodeForm : Form
    {
        /// <summary>The values of DrawQRCode.QRCodeType, in the order of cmbQRCodeType.</summary>
        private static readonly string[] QRCodeTypes = { "QR_CODE", "PDF_417", "DATA_MATRIX", "AZTEC" };

        /// <summary>The values of DrawQRCode.ECLevel, in the order of cmbECLevel.</summary>
        private static readonly string[] ECLevels = { "Low", "Medium", "Medium High", "High" };

        private NorviTraProperty NorviTraProperty;

        /// <summary>The code's own list: edits made here change the code directly.</summary>
        private List<Dictionary<string, string>> DataSourceList;

        /// <summary>The panel edits the first data source only.</summary>
        private int Index = 0;

        private int Id;

        /// <summary>Filled with CmbColName's items, so an item's index is also its index here.</summary>
        private List<string[]> ElementValues;

        /// <summary>True while SetProperty fills the controls, so loading sends nothing back.</summary>
        private bool loading;

        private FlowLayoutPanel flowLayoutPanel1;
        private Label labelName;
        private Panel panel1;
        private Panel panelDataSources;
        private Label txtDataSources;
        private ComboBox cmbDataSources;
        private Panel panelPlainText;
        private TextBox txtText;
        private Panel panelDatabaseData;
        private Button btnCurConn;
        private Button btnInsert;
        private Panel panelSelfIncreasingData;
        private Label label2;
        private TextBox txtInitialValue;
        private Label label3;
        private TextBox txtRecursiveVariable;
        private Label label4;
        private TextBox txtQuantity;
        private Panel panelElement;
        private ComboBox CmbColName;
        private Panel panel2;
        private Panel panelStyle;
        private Label txtQRCodeType;
        private ComboBox cmbQRCodeType;
        private Label txtECLevel;
        private ComboBox cmbECLevel;
        private Label txtZoom;
        private NumericUpDown updnZoom;
        private Label txtCaption;
        private ComboBox cmbCaption;
        private Label txtCaptionPosition;
        private ComboBox cmbCaptionPosition;

        private System.ComponentModel.IContainer components = null;

        public iDPRTQRCodeForm(NorviTraProperty tmpNorviTraProperty)
        {
            // Set before InitializeComponent so that ApplyResources loads the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            NorviTraProperty = tmpNorviTraProperty;
            // Subscribed only after NorviTraProperty is set, since the handlers belong to it.
            cmbDataSources.KeyPress += NorviTraProperty.NoInputAllowed_KeyPress;
            txtInitialValue.KeyPress += NorviTraProperty.OnlyNumbers_KeyPress;
            txtRecursiveVariable.KeyPress += NorviTraProperty.OnlyNumbers__KeyPress;
            txtQuantity.KeyPress += NorviTraProperty.OnlyNumbers_KeyPress;
            Localization.RefreshFormLanguage(this);
        }

        /// <summary>Loads a newly selected code: its data sources and its style.</summary>
        public void SetProperty(DrawQRCode dqc, GraphicsList graphicsList)
        {
            loading = true;
            NorviTraProperty.graphicsList = graphicsList;
            Id = dqc.ID;
            labelName.Text = dqc.Name;
            DataSourceList = dqc.DataSourceList;
            // An empty list shows the defaults of an empty source.
            Dictionary<string, string> source = DataSourceList.Count > 0 ? DataSourceList[0] : new Dictionary<string, string>();
            int type;
            // A missing Type, a non-number or a value outside 0 to 3 falls back to 0, fixed text.
            if (!source.ContainsKey("Type") || !int.TryParse(source["Type"], out type) || type < 0 || type > 3)
                type = 0;
            // This also fires cmbDataSources_SelectedIndexChanged, which shows the matching panel.
            // That handler ignores loading.
            cmbDataSources.SelectedIndex = type;
            string firstValue = source.ContainsKey("FirstValue") ? source["FirstValue"] : "";
            // FirstValue appears in the text box only for fixed text.
            txtText.Text = type == 0 ? firstValue : "";
            string initialValue, addedValue, quantity;
            DataSourceUiHelper.ResolveSerializationFields(DataSourceList, Index, -1, "", out initialValue, out addedValue, out quantity);
            txtInitialValue.Text = initialValue;
            txtRecursiveVariable.Text = addedValue;
            txtQuantity.Text = quantity;
            // An element source shows as its element name, two spaces, then its value.
            CmbColName.Text = type == 3 && source.ContainsKey("ID") ? NorviTraProperty.GetElementName(source["ID"]) + "  " + firstValue : "";
            loading = false;
            // loading is cleared first; the style overload sets and clears it itself.
            SetProperty(dqc);
        }

        /// <summary>Refreshes the style of the code already shown; the data sources stay as they are.</summary>
        public void SetProperty(DrawQRCode dqc)
        {
            loading = true;
            // An unknown value gives IndexOf -1, so item 0 is shown.
            cmbQRCodeType.SelectedIndex = Math.Max(0, Array.IndexOf(QRCodeTypes, dqc.QRCodeType));
            cmbECLevel.SelectedIndex = Math.Max(0, Array.IndexOf(ECLevels, dqc.ECLevel));
            // Zoom is clamped to the control's range, 1 to 20. For example, 25 shows as 20 and 0
            // as 1.
            updnZoom.Value = Math.Max(updnZoom.Minimum, Math.Min(updnZoom.Maximum, dqc.Zoom));
            // Values outside 0 to 2 show item 0.
            cmbCaption.SelectedIndex = dqc.Chkgenerate >= 0 && dqc.Chkgenerate <= 2 ? dqc.Chkgenerate : 0;
            // Stored 1 to 3 maps to items 0 to 2. A value out of range shows item 1, stored value
            // 2.
            cmbCaptionPosition.SelectedIndex = dqc.DisplaPosition >= 1 && dqc.DisplaPosition <= 3 ? dqc.DisplaPosition - 1 : 1;
            loading = false;
        }

        /// <summary>Shows the panel of the chosen source: 0 text, 1 database, 2 serial number, 3 element.</summary>
        private void cmbDataSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelPlainText.Visible = cmbDataSources.SelectedIndex == 0;
            panelDatabaseData.Visible = cmbDataSources.SelectedIndex == 1;
            panelSelfIncreasingData.Visible = cmbDataSources.SelectedIndex == 2;
            panelElement.Visible = cmbDataSources.SelectedIndex == 3;
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            // Edits are sent back only when they come from the user, not from SetProperty.
            if (!loading)
                NorviTraProperty.SetOrdinary(txtText.Text, Index, ref DataSourceList);
        }

        private void btnCurConn_Click(object sender, EventArgs e)
        {
            NorviTraProperty.DatabaseDialog();
        }

        private void InsertDatabase_Click(object sender, EventArgs e)
        {
            NorviTraProperty.SetDatabase(Index, ref DataSourceList);
        }

        private void Serialization_TextChanged(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.SetSerialization(txtInitialValue.Text, txtRecursiveVariable.Text, txtQuantity.Text, Index, ref DataSourceList);
        }

        private void CmbColName_DropDown(object sender, EventArgs e)
        {
            CmbColName.Items.Clear();
            // The items and ElementValues are rebuilt together on each drop-down, so an item's
            // index stays valid in ElementValues.
            CmbColName.Items.AddRange(NorviTraProperty.GetElement(Id, out ElementValues));
        }

        private void CmbColName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 after the items are cleared, and that must not index
            // ElementValues.
            if (CmbColName.SelectedIndex >= 0)
                NorviTraProperty.SetElement(ref DataSourceList, ElementValues[CmbColName.SelectedIndex], Index);
        }

        private void cmbQRCodeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.delegat(cmbQRCodeType.Tag.ToString(), QRCodeTypes[cmbQRCodeType.SelectedIndex]);
        }

        private void cmbECLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.delegat(cmbECLevel.Tag.ToString(), ECLevels[cmbECLevel.SelectedIndex]);
        }

        private void NumericUpDown_Changed(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.Control_Changed(sender, "NumericUpDown");
        }

        /// <summary>Caption: 0 none, 1 below the code, 2 above it.</summary>
        private void cmbCaption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.delegat(cmbCaption.Tag.ToString(), cmbCaption.SelectedIndex);
        }

        /// <summary>Caption position: 1 left, 2 centre, 3 right.</summary>
        private void cmbCaptionPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
                NorviTraProperty.delegat(cmbCaptionPosition.Tag.ToString(), cmbCaptionPosition.SelectedIndex + 1);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDPRTQRCodeForm));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.labelName = new Label();
            this.panel1 = new Panel();
            this.panelDataSources = new Panel();
            this.txtDataSources = new Label();
            this.cmbDataSources = new ComboBox();
            this.panelPlainText = new Panel();
            this.txtText = new TextBox();
            this.panelDatabaseData = new Panel();
            this.btnCurConn = new Button();
            this.btnInsert = new Button();
            this.panelSelfIncreasingData = new Panel();
            this.label2 = new Label();
            this.txtInitialValue = new TextBox();
            this.label3 = new Label();
            this.txtRecursiveVariable = new TextBox();
            this.label4 = new Label();
            this.txtQuantity = new TextBox();
            this.panelElement = new Panel();
            this.CmbColName = new ComboBox();
            this.panel2 = new Panel();
            this.panelStyle = new Panel();
            this.txtQRCodeType = new Label();
            this.cmbQRCodeType = new ComboBox();
            this.txtECLevel = new Label();
            this.cmbECLevel = new ComboBox();
            this.txtZoom = new Label();
            this.updnZoom = new NumericUpDown();
            this.txtCaption = new Label();
            this.cmbCaption = new ComboBox();
            this.txtCaptionPosition = new Label();
            this.cmbCaptionPosition = new ComboBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelDataSources.SuspendLayout();
            this.panelPlainText.SuspendLayout();
            this.panelDatabaseData.SuspendLayout();
            this.panelSelfIncreasingData.SuspendLayout();
            this.panelElement.SuspendLayout();
            this.panelStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updnZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.White;
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.labelName);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelDataSources);
            this.flowLayoutPanel1.Controls.Add(this.panelPlainText);
            this.flowLayoutPanel1.Controls.Add(this.panelDatabaseData);
            this.flowLayoutPanel1.Controls.Add(this.panelSelfIncreasingData);
            this.flowLayoutPanel1.Controls.Add(this.panelElement);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelStyle);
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
            // panelDataSources
            // 
            this.panelDataSources.BackColor = Color.White;
            resources.ApplyResources(this.panelDataSources, "panelDataSources");
            this.panelDataSources.Controls.Add(this.txtDataSources);
            this.panelDataSources.Controls.Add(this.cmbDataSources);
            this.panelDataSources.Name = "panelDataSources";
            // 
            // txtDataSources
            // 
            resources.ApplyResources(this.txtDataSources, "txtDataSources");
            this.txtDataSources.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtDataSources.Name = "txtDataSources";
            // 
            // cmbDataSources
            // 
            this.cmbDataSources.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDataSources, "cmbDataSources");
            this.cmbDataSources.FormattingEnabled = true;
            this.cmbDataSources.Items.AddRange(new object[] {
            resources.GetString("cmbDataSources.Items"),
            resources.GetString("cmbDataSources.Items1"),
            resources.GetString("cmbDataSources.Items2"),
            resources.GetString("cmbDataSources.Items3")});
            this.cmbDataSources.Name = "cmbDataSources";
            this.cmbDataSources.SelectedIndexChanged += new EventHandler(this.cmbDataSources_SelectedIndexChanged);
            // 
            // panelPlainText
            // 
            this.panelPlainText.BackColor = Color.White;
            resources.ApplyResources(this.panelPlainText, "panelPlainText");
            this.panelPlainText.Controls.Add(this.txtText);
            this.panelPlainText.Name = "panelPlainText";
            this.panelPlainText.Tag = "PlainText";
            // 
            // txtText
            // 
            resources.ApplyResources(this.txtText, "txtText");
            this.txtText.Name = "txtText";
            this.txtText.Multiline = true;
            this.txtText.Tag = "Data";
            this.txtText.TextChanged += new EventHandler(this.txtText_TextChanged);
            // 
            // panelDatabaseData
            // 
            this.panelDatabaseData.BackColor = Color.White;
            resources.ApplyResources(this.panelDatabaseData, "panelDatabaseData");
            this.panelDatabaseData.Controls.Add(this.btnCurConn);
            this.panelDatabaseData.Controls.Add(this.btnInsert);
            this.panelDatabaseData.Name = "panelDatabaseData";
            this.panelDatabaseData.Tag = "DatabaseData";
            // 
            // btnCurConn
            // 
            resources.ApplyResources(this.btnCurConn, "btnCurConn");
            this.btnCurConn.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            this.btnCurConn.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnCurConn.UseVisualStyleBackColor = true;
            this.btnCurConn.Name = "btnCurConn";
            this.btnCurConn.Click += new EventHandler(this.btnCurConn_Click);
            // 
            // btnInsert
            // 
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            this.btnInsert.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Click += new EventHandler(this.InsertDatabase_Click);
            // 
            // panelSelfIncreasingData
            // 
            this.panelSelfIncreasingData.BackColor = Color.White;
            resources.ApplyResources(this.panelSelfIncreasingData, "panelSelfIncreasingData");
            this.panelSelfIncreasingData.Controls.Add(this.label2);
            this.panelSelfIncreasingData.Controls.Add(this.txtInitialValue);
            this.panelSelfIncreasingData.Controls.Add(this.label3);
            this.panelSelfIncreasingData.Controls.Add(this.txtRecursiveVariable);
            this.panelSelfIncreasingData.Controls.Add(this.label4);
            this.panelSelfIncreasingData.Controls.Add(this.txtQuantity);
            this.panelSelfIncreasingData.Name = "panelSelfIncreasingData";
            this.panelSelfIncreasingData.Tag = "SelfIncreasingData";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.FromArgb(83, 93, 108);
            this.label2.Name = "label2";
            // 
            // txtInitialValue
            // 
            resources.ApplyResources(this.txtInitialValue, "txtInitialValue");
            this.txtInitialValue.Name = "txtInitialValue";
            this.txtInitialValue.TextChanged += new EventHandler(this.Serialization_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = Color.FromArgb(83, 93, 108);
            this.label3.Name = "label3";
            // 
            // txtRecursiveVariable
            // 
            resources.ApplyResources(this.txtRecursiveVariable, "txtRecursiveVariable");
            this.txtRecursiveVariable.Name = "txtRecursiveVariable";
            this.txtRecursiveVariable.TextChanged += new EventHandler(this.Serialization_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = Color.FromArgb(83, 93, 108);
            this.label4.Name = "label4";
            // 
            // txtQuantity
            // 
            resources.ApplyResources(this.txtQuantity, "txtQuantity");
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.TextChanged += new EventHandler(this.Serialization_TextChanged);
            // 
            // panelElement
            // 
            this.panelElement.BackColor = Color.White;
            resources.ApplyResources(this.panelElement, "panelElement");
            this.panelElement.Controls.Add(this.CmbColName);
            this.panelElement.Name = "panelElement";
            // 
            // CmbColName
            // 
            resources.ApplyResources(this.CmbColName, "CmbColName");
            this.CmbColName.Name = "CmbColName";
            this.CmbColName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbColName.DropDown += new EventHandler(this.CmbColName_DropDown);
            this.CmbColName.SelectedIndexChanged += new EventHandler(this.CmbColName_SelectedIndexChanged);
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
            this.panelStyle.Controls.Add(this.txtQRCodeType);
            this.panelStyle.Controls.Add(this.cmbQRCodeType);
            this.panelStyle.Controls.Add(this.txtECLevel);
            this.panelStyle.Controls.Add(this.cmbECLevel);
            this.panelStyle.Controls.Add(this.txtZoom);
            this.panelStyle.Controls.Add(this.updnZoom);
            this.panelStyle.Controls.Add(this.txtCaption);
            this.panelStyle.Controls.Add(this.cmbCaption);
            this.panelStyle.Controls.Add(this.txtCaptionPosition);
            this.panelStyle.Controls.Add(this.cmbCaptionPosition);
            this.panelStyle.Name = "panelStyle";
            // 
            // txtQRCodeType
            // 
            resources.ApplyResources(this.txtQRCodeType, "txtQRCodeType");
            this.txtQRCodeType.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtQRCodeType.Name = "txtQRCodeType";
            // 
            // cmbQRCodeType
            // 
            this.cmbQRCodeType.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbQRCodeType, "cmbQRCodeType");
            this.cmbQRCodeType.FormattingEnabled = true;
            this.cmbQRCodeType.Items.AddRange(new object[] {
            resources.GetString("cmbQRCodeType.Items"),
            resources.GetString("cmbQRCodeType.Items1"),
            resources.GetString("cmbQRCodeType.Items2"),
            resources.GetString("cmbQRCodeType.Items3")});
            this.cmbQRCodeType.Name = "cmbQRCodeType";
            this.cmbQRCodeType.Tag = "QRCodeType";
            this.cmbQRCodeType.SelectedIndexChanged += new EventHandler(this.cmbQRCodeType_SelectedIndexChanged);
            // 
            // txtECLevel
            // 
            resources.ApplyResources(this.txtECLevel, "txtECLevel");
            this.txtECLevel.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtECLevel.Name = "txtECLevel";
            // 
            // cmbECLevel
            // 
            this.cmbECLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbECLevel, "cmbECLevel");
            this.cmbECLevel.FormattingEnabled = true;
            this.cmbECLevel.Items.AddRange(new object[] {
            resources.GetString("cmbECLevel.Items"),
            resources.GetString("cmbECLevel.Items1"),
            resources.GetString("cmbECLevel.Items2"),
            resources.GetString("cmbECLevel.Items3")});
            this.cmbECLevel.Name = "cmbECLevel";
            this.cmbECLevel.Tag = "ECLevel";
            this.cmbECLevel.SelectedIndexChanged += new EventHandler(this.cmbECLevel_SelectedIndexChanged);
            // 
            // txtZoom
            // 
            resources.ApplyResources(this.txtZoom, "txtZoom");
            this.txtZoom.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtZoom.Name = "txtZoom";
            // 
            // updnZoom
            // 
            resources.ApplyResources(this.updnZoom, "updnZoom");
            this.updnZoom.Name = "updnZoom";
            this.updnZoom.Minimum = 1;
            this.updnZoom.Maximum = 20;
            this.updnZoom.Value = 1;
            this.updnZoom.Tag = "Zoom";
            this.updnZoom.ValueChanged += new EventHandler(this.NumericUpDown_Changed);
            // 
            // txtCaption
            // 
            resources.ApplyResources(this.txtCaption, "txtCaption");
            this.txtCaption.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtCaption.Name = "txtCaption";
            // 
            // cmbCaption
            // 
            this.cmbCaption.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbCaption, "cmbCaption");
            this.cmbCaption.FormattingEnabled = true;
            this.cmbCaption.Items.AddRange(new object[] {
            resources.GetString("cmbCaption.Items"),
            resources.GetString("cmbCaption.Items1"),
            resources.GetString("cmbCaption.Items2")});
            this.cmbCaption.Name = "cmbCaption";
            this.cmbCaption.Tag = "Chkgenerate";
            this.cmbCaption.SelectedIndexChanged += new EventHandler(this.cmbCaption_SelectedIndexChanged);
            // 
            // txtCaptionPosition
            // 
            resources.ApplyResources(this.txtCaptionPosition, "txtCaptionPosition");
            this.txtCaptionPosition.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtCaptionPosition.Name = "txtCaptionPosition";
            // 
            // cmbCaptionPosition
            // 
            this.cmbCaptionPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbCaptionPosition, "cmbCaptionPosition");
            this.cmbCaptionPosition.FormattingEnabled = true;
            this.cmbCaptionPosition.Items.AddRange(new object[] {
            resources.GetString("cmbCaptionPosition.Items"),
            resources.GetString("cmbCaptionPosition.Items1"),
            resources.GetString("cmbCaptionPosition.Items2")});
            this.cmbCaptionPosition.Name = "cmbCaptionPosition";
            this.cmbCaptionPosition.Tag = "DisplaPosition";
            this.cmbCaptionPosition.SelectedIndexChanged += new EventHandler(this.cmbCaptionPosition_SelectedIndexChanged);
            // 
            // iDPRTQRCodeForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "iDPRTQRCodeForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelDataSources.ResumeLayout(false);
            this.panelDataSources.PerformLayout();
            this.panelPlainText.ResumeLayout(false);
            this.panelPlainText.PerformLayout();
            this.panelDatabaseData.ResumeLayout(false);
            this.panelDatabaseData.PerformLayout();
            this.panelSelfIncreasingData.ResumeLayout(false);
            this.panelSelfIncreasingData.PerformLayout();
            this.panelElement.ResumeLayout(false);
            this.panelElement.PerformLayout();
            this.panelStyle.ResumeLayout(false);
            this.panelStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updnZoom)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
