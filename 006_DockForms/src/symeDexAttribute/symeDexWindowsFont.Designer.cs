namespace DockForms.symeDexAttribute
{
    partial class symeDexWindowsFont
    {
        /// <summary>
        /// 组件设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symeDexWindowsFont));
            this.Text = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelDataSources = new System.Windows.Forms.Panel();
            this.cmbDataSources = new System.Windows.Forms.ComboBox();
            this.txtDataSources = new System.Windows.Forms.Label();
            this.panelPlainText = new System.Windows.Forms.Panel();
            this.txtText = new System.Windows.Forms.TextBox();
            this.panelDatabaseData = new System.Windows.Forms.Panel();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnCurConn = new System.Windows.Forms.Button();
            this.panelElement = new System.Windows.Forms.Panel();
            this.CmbColName = new System.Windows.Forms.ComboBox();
            this.panelSelfIncreasingData = new System.Windows.Forms.Panel();
            this.txtQuantity = new System.Windows.Forms.TextBox();
            this.txtRecursiveVariable = new System.Windows.Forms.TextBox();
            this.txtInitialValue = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.CmbSequenceType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.BtnAddData = new System.Windows.Forms.Button();
            this.panelStyle = new System.Windows.Forms.Panel();
            this.cheAutoFontSize = new System.Windows.Forms.CheckBox();
            this.cmbTextPosition = new System.Windows.Forms.ComboBox();
            this.btnAntiBlack = new System.Windows.Forms.Button();
            this.btnMirrorImage = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.NudWordSpacing = new System.Windows.Forms.NumericUpDown();
            this.NudRowSpacing = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textFont = new System.Windows.Forms.Button();
            this.updnAutoWrap = new System.Windows.Forms.NumericUpDown();
            this.cheAutoWrap = new System.Windows.Forms.CheckBox();
            this.cmbRotationAngle = new System.Windows.Forms.ComboBox();
            this.txtRotationAngle = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelPosition = new System.Windows.Forms.Panel();
            this.labelwide = new System.Windows.Forms.Label();
            this.labellong = new System.Windows.Forms.Label();
            this.txtWide = new System.Windows.Forms.TextBox();
            this.txtY = new System.Windows.Forms.TextBox();
            this.txtLong = new System.Windows.Forms.TextBox();
            this.labelY = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.txtX = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.fntDlg = new System.Windows.Forms.FontDialog();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelDataSources.SuspendLayout();
            this.panelPlainText.SuspendLayout();
            this.panelDatabaseData.SuspendLayout();
            this.panelElement.SuspendLayout();
            this.panelSelfIncreasingData.SuspendLayout();
            this.panelStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudWordSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudRowSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updnAutoWrap)).BeginInit();
            this.panelPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // Text
            // 
            resources.ApplyResources(this.Text, "Text");
            this.Text.ForeColor = System.Drawing.Color.Black;
            this.Text.Name = "Text";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.Text);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelDataSources);
            this.flowLayoutPanel1.Controls.Add(this.panelPlainText);
            this.flowLayoutPanel1.Controls.Add(this.panelDatabaseData);
            this.flowLayoutPanel1.Controls.Add(this.panelElement);
            this.flowLayoutPanel1.Controls.Add(this.panelSelfIncreasingData);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.BtnAddData);
            this.flowLayoutPanel1.Controls.Add(this.panelStyle);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelPosition);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.panel1.ForeColor = System.Drawing.Color.FromArgb(228, 235, 243);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelDataSources
            // 
            resources.ApplyResources(this.panelDataSources, "panelDataSources");
            this.panelDataSources.Controls.Add(this.cmbDataSources);
            this.panelDataSources.Controls.Add(this.txtDataSources);
            this.panelDataSources.Name = "panelDataSources";
            // 
            // cmbDataSources
            // 
            this.cmbDataSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDataSources, "cmbDataSources");
            this.cmbDataSources.ForeColor = System.Drawing.Color.Black;
            this.cmbDataSources.FormattingEnabled = true;
            this.cmbDataSources.Items.AddRange(new object[] {
            resources.GetString("cmbDataSources.Items"),
            resources.GetString("cmbDataSources.Items1"),
            resources.GetString("cmbDataSources.Items2"),
            resources.GetString("cmbDataSources.Items3")});
            this.cmbDataSources.Name = "cmbDataSources";
            this.cmbDataSources.SelectedIndexChanged += new System.EventHandler(this.cmbDataSources_SelectedIndexChanged);
            // 
            // txtDataSources
            // 
            resources.ApplyResources(this.txtDataSources, "txtDataSources");
            this.txtDataSources.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtDataSources.Name = "txtDataSources";
            // 
            // panelPlainText
            // 
            resources.ApplyResources(this.panelPlainText, "panelPlainText");
            this.panelPlainText.Controls.Add(this.txtText);
            this.panelPlainText.Name = "panelPlainText";
            this.panelPlainText.Tag = "PlainText";
            // 
            // txtText
            // 
            resources.ApplyResources(this.txtText, "txtText");
            this.txtText.ForeColor = System.Drawing.Color.Black;
            this.txtText.Name = "txtText";
            this.txtText.Tag = "Data";
            this.txtText.TextChanged += new System.EventHandler(this.txtText_TextChanged);
            // 
            // panelDatabaseData
            // 
            resources.ApplyResources(this.panelDatabaseData, "panelDatabaseData");
            this.panelDatabaseData.Controls.Add(this.btnInsert);
            this.panelDatabaseData.Controls.Add(this.btnCurConn);
            this.panelDatabaseData.Name = "panelDatabaseData";
            this.panelDatabaseData.Tag = "DatabaseData";
            // 
            // btnInsert
            // 
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.btnInsert.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.InsertDatabase_Click);
            // 
            // btnCurConn
            // 
            resources.ApplyResources(this.btnCurConn, "btnCurConn");
            this.btnCurConn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.btnCurConn.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnCurConn.Name = "btnCurConn";
            this.btnCurConn.UseVisualStyleBackColor = true;
            this.btnCurConn.Click += new System.EventHandler(this.btnCurConn_Click);
            // 
            // panelElement
            // 
            resources.ApplyResources(this.panelElement, "panelElement");
            this.panelElement.Controls.Add(this.CmbColName);
            this.panelElement.Name = "panelElement";
            this.panelElement.Tag = "DatabaseData";
            // 
            // CmbColName
            // 
            this.CmbColName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbColName.FormattingEnabled = true;
            resources.ApplyResources(this.CmbColName, "CmbColName");
            this.CmbColName.Name = "CmbColName";
            this.CmbColName.DropDown += new System.EventHandler(this.CmbColName_DropDown);
            this.CmbColName.SelectedIndexChanged += new System.EventHandler(this.CmbColName_SelectedIndexChanged);
            this.CmbColName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // panelSelfIncreasingData
            // 
            resources.ApplyResources(this.panelSelfIncreasingData, "panelSelfIncreasingData");
            this.panelSelfIncreasingData.Controls.Add(this.txtQuantity);
            this.panelSelfIncreasingData.Controls.Add(this.txtRecursiveVariable);
            this.panelSelfIncreasingData.Controls.Add(this.txtInitialValue);
            this.panelSelfIncreasingData.Controls.Add(this.label4);
            this.panelSelfIncreasingData.Controls.Add(this.label3);
            this.panelSelfIncreasingData.Controls.Add(this.label2);
            this.panelSelfIncreasingData.Controls.Add(this.CmbSequenceType);
            this.panelSelfIncreasingData.Controls.Add(this.label7);
            this.panelSelfIncreasingData.Name = "panelSelfIncreasingData";
            this.panelSelfIncreasingData.Tag = "SelfIncreasingData";
            // 
            // txtQuantity
            // 
            resources.ApplyResources(this.txtQuantity, "txtQuantity");
            this.txtQuantity.ForeColor = System.Drawing.Color.Black;
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // txtRecursiveVariable
            // 
            resources.ApplyResources(this.txtRecursiveVariable, "txtRecursiveVariable");
            this.txtRecursiveVariable.ForeColor = System.Drawing.Color.Black;
            this.txtRecursiveVariable.Name = "txtRecursiveVariable";
            this.txtRecursiveVariable.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // txtInitialValue
            // 
            resources.ApplyResources(this.txtInitialValue, "txtInitialValue");
            this.txtInitialValue.ForeColor = System.Drawing.Color.Black;
            this.txtInitialValue.Name = "txtInitialValue";
            this.txtInitialValue.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label2.Name = "label2";
            // 
            // CmbSequenceType
            // 
            this.CmbSequenceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbSequenceType.FormattingEnabled = true;
            this.CmbSequenceType.Items.AddRange(new object[] {
            resources.GetString("CmbSequenceType.Items")});
            resources.ApplyResources(this.CmbSequenceType, "CmbSequenceType");
            this.CmbSequenceType.Name = "CmbSequenceType";
            this.CmbSequenceType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label7.Name = "label7";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Tag = "DataSourceList";
            // 
            // BtnAddData
            // 
            this.BtnAddData.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.BtnAddData, "BtnAddData");
            this.BtnAddData.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.BtnAddData.Name = "BtnAddData";
            this.BtnAddData.UseVisualStyleBackColor = true;
            this.BtnAddData.Click += new System.EventHandler(this.BtnAddData_Click);
            // 
            // panelStyle
            // 
            resources.ApplyResources(this.panelStyle, "panelStyle");
            this.panelStyle.Controls.Add(this.cheAutoFontSize);
            this.panelStyle.Controls.Add(this.cmbTextPosition);
            this.panelStyle.Controls.Add(this.btnAntiBlack);
            this.panelStyle.Controls.Add(this.btnMirrorImage);
            this.panelStyle.Controls.Add(this.label9);
            this.panelStyle.Controls.Add(this.NudWordSpacing);
            this.panelStyle.Controls.Add(this.NudRowSpacing);
            this.panelStyle.Controls.Add(this.label6);
            this.panelStyle.Controls.Add(this.label5);
            this.panelStyle.Controls.Add(this.label1);
            this.panelStyle.Controls.Add(this.textFont);
            this.panelStyle.Controls.Add(this.updnAutoWrap);
            this.panelStyle.Controls.Add(this.cheAutoWrap);
            this.panelStyle.Controls.Add(this.cmbRotationAngle);
            this.panelStyle.Controls.Add(this.txtRotationAngle);
            this.panelStyle.Name = "panelStyle";
            // 
            // cheAutoFontSize
            // 
            resources.ApplyResources(this.cheAutoFontSize, "cheAutoFontSize");
            this.cheAutoFontSize.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.cheAutoFontSize.Name = "cheAutoFontSize";
            this.cheAutoFontSize.Tag = "AutoFontSize";
            this.cheAutoFontSize.UseVisualStyleBackColor = true;
            this.cheAutoFontSize.CheckedChanged += new System.EventHandler(this.cheAutoFontSize_CheckedChanged);
            // 
            // cmbTextPosition
            // 
            this.cmbTextPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTextPosition, "cmbTextPosition");
            this.cmbTextPosition.ForeColor = System.Drawing.Color.Black;
            this.cmbTextPosition.FormattingEnabled = true;
            this.cmbTextPosition.Items.AddRange(new object[] {
            resources.GetString("cmbTextPosition.Items"),
            resources.GetString("cmbTextPosition.Items1"),
            resources.GetString("cmbTextPosition.Items2"),
            resources.GetString("cmbTextPosition.Items3")});
            this.cmbTextPosition.Name = "cmbTextPosition";
            this.cmbTextPosition.Tag = "TextAlign";
            this.cmbTextPosition.SelectedIndexChanged += new System.EventHandler(this.cmbTextPosition_TextChanged);
            // 
            // btnAntiBlack
            // 
            this.btnAntiBlack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnAntiBlack, "btnAntiBlack");
            this.btnAntiBlack.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnAntiBlack.Name = "btnAntiBlack";
            this.btnAntiBlack.Tag = "AntiBlack";
            this.btnAntiBlack.UseVisualStyleBackColor = false;
            this.btnAntiBlack.Click += new System.EventHandler(this.Switch_Click);
            // 
            // btnMirrorImage
            // 
            this.btnMirrorImage.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnMirrorImage, "btnMirrorImage");
            this.btnMirrorImage.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnMirrorImage.Name = "btnMirrorImage";
            this.btnMirrorImage.Tag = "MirrorImage";
            this.btnMirrorImage.UseVisualStyleBackColor = false;
            this.btnMirrorImage.Click += new System.EventHandler(this.Switch_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label9.Name = "label9";
            // 
            // NudWordSpacing
            // 
            this.NudWordSpacing.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            resources.ApplyResources(this.NudWordSpacing, "NudWordSpacing");
            this.NudWordSpacing.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.NudWordSpacing.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.NudWordSpacing.Name = "NudWordSpacing";
            this.NudWordSpacing.Tag = "WordSpacing";
            this.NudWordSpacing.ValueChanged += new System.EventHandler(this.NumericUpDown_Changed);
            // 
            // NudRowSpacing
            // 
            this.NudRowSpacing.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            resources.ApplyResources(this.NudRowSpacing, "NudRowSpacing");
            this.NudRowSpacing.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.NudRowSpacing.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.NudRowSpacing.Name = "NudRowSpacing";
            this.NudRowSpacing.Tag = "RowSpacing";
            this.NudRowSpacing.ValueChanged += new System.EventHandler(this.NumericUpDown_Changed);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label1.Name = "label1";
            // 
            // textFont
            // 
            this.textFont.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.textFont, "textFont");
            this.textFont.ForeColor = System.Drawing.Color.Black;
            this.textFont.Name = "textFont";
            this.textFont.Tag = "Font";
            this.textFont.UseVisualStyleBackColor = true;
            this.textFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // updnAutoWrap
            // 
            resources.ApplyResources(this.updnAutoWrap, "updnAutoWrap");
            this.updnAutoWrap.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.updnAutoWrap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updnAutoWrap.Name = "updnAutoWrap";
            this.updnAutoWrap.Tag = "BoxWidth";
            this.updnAutoWrap.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.updnAutoWrap.ValueChanged += new System.EventHandler(this.NumericUpDown_Changed);
            // 
            // cheAutoWrap
            // 
            resources.ApplyResources(this.cheAutoWrap, "cheAutoWrap");
            this.cheAutoWrap.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.cheAutoWrap.Name = "cheAutoWrap";
            this.cheAutoWrap.Tag = "AutoWrap";
            this.cheAutoWrap.UseVisualStyleBackColor = true;
            this.cheAutoWrap.CheckedChanged += new System.EventHandler(this.CheckBox_Changed);
            // 
            // cmbRotationAngle
            // 
            this.cmbRotationAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbRotationAngle, "cmbRotationAngle");
            this.cmbRotationAngle.ForeColor = System.Drawing.Color.Black;
            this.cmbRotationAngle.FormattingEnabled = true;
            this.cmbRotationAngle.Items.AddRange(new object[] {
            resources.GetString("cmbRotationAngle.Items"),
            resources.GetString("cmbRotationAngle.Items1"),
            resources.GetString("cmbRotationAngle.Items2"),
            resources.GetString("cmbRotationAngle.Items3")});
            this.cmbRotationAngle.Name = "cmbRotationAngle";
            this.cmbRotationAngle.Tag = "AngleRound";
            this.cmbRotationAngle.SelectedIndexChanged += new System.EventHandler(this.RotationAngle_TextChanged);
            // 
            // txtRotationAngle
            // 
            resources.ApplyResources(this.txtRotationAngle, "txtRotationAngle");
            this.txtRotationAngle.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtRotationAngle.Name = "txtRotationAngle";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.panel2.ForeColor = System.Drawing.Color.FromArgb(228, 235, 243);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelPosition
            // 
            resources.ApplyResources(this.panelPosition, "panelPosition");
            this.panelPosition.Controls.Add(this.labelwide);
            this.panelPosition.Controls.Add(this.labellong);
            this.panelPosition.Controls.Add(this.txtWide);
            this.panelPosition.Controls.Add(this.txtY);
            this.panelPosition.Controls.Add(this.txtLong);
            this.panelPosition.Controls.Add(this.labelY);
            this.panelPosition.Controls.Add(this.labelX);
            this.panelPosition.Controls.Add(this.txtX);
            this.panelPosition.Controls.Add(this.label8);
            this.panelPosition.Name = "panelPosition";
            // 
            // labelwide
            // 
            resources.ApplyResources(this.labelwide, "labelwide");
            this.labelwide.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labelwide.Name = "labelwide";
            // 
            // labellong
            // 
            resources.ApplyResources(this.labellong, "labellong");
            this.labellong.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labellong.Name = "labellong";
            // 
            // txtWide
            // 
            resources.ApplyResources(this.txtWide, "txtWide");
            this.txtWide.ForeColor = System.Drawing.Color.Black;
            this.txtWide.Name = "txtWide";
            this.txtWide.Tag = "Rectangle";
            // 
            // txtY
            // 
            resources.ApplyResources(this.txtY, "txtY");
            this.txtY.ForeColor = System.Drawing.Color.Black;
            this.txtY.Name = "txtY";
            this.txtY.Tag = "Rectangle";
            this.txtY.Validating += new System.ComponentModel.CancelEventHandler(this.Rectangle_Validating);
            // 
            // txtLong
            // 
            resources.ApplyResources(this.txtLong, "txtLong");
            this.txtLong.ForeColor = System.Drawing.Color.Black;
            this.txtLong.Name = "txtLong";
            this.txtLong.Tag = "Rectangle";
            // 
            // labelY
            // 
            resources.ApplyResources(this.labelY, "labelY");
            this.labelY.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labelY.Name = "labelY";
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labelX.Name = "labelX";
            // 
            // txtX
            // 
            resources.ApplyResources(this.txtX, "txtX");
            this.txtX.ForeColor = System.Drawing.Color.Black;
            this.txtX.Name = "txtX";
            this.txtX.Tag = "Rectangle";
            this.txtX.Validating += new System.ComponentModel.CancelEventHandler(this.Rectangle_Validating);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label8.Name = "label8";
            // 
            // symeDexWindowsFont
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(244, 248, 249);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "symeDexWindowsFont";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelDataSources.ResumeLayout(false);
            this.panelPlainText.ResumeLayout(false);
            this.panelPlainText.PerformLayout();
            this.panelDatabaseData.ResumeLayout(false);
            this.panelElement.ResumeLayout(false);
            this.panelSelfIncreasingData.ResumeLayout(false);
            this.panelSelfIncreasingData.PerformLayout();
            this.panelStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NudWordSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudRowSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updnAutoWrap)).EndInit();
            this.panelPosition.ResumeLayout(false);
            this.panelPosition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label Text;
        private System.Windows.Forms.Panel panelDataSources;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox cmbDataSources;
        private System.Windows.Forms.Panel panelStyle;
        private System.Windows.Forms.Panel panelPlainText;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Panel panelDatabaseData;
        private System.Windows.Forms.Panel panelSelfIncreasingData;
        private System.Windows.Forms.Label txtDataSources;
        private System.Windows.Forms.ComboBox cmbRotationAngle;
        private System.Windows.Forms.Label txtRotationAngle;
        private System.Windows.Forms.FontDialog fntDlg;
        private System.Windows.Forms.CheckBox cheAutoWrap;
        private System.Windows.Forms.NumericUpDown updnAutoWrap;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button textFont;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnAntiBlack;
        private System.Windows.Forms.Button btnMirrorImage;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button BtnAddData;
        private System.Windows.Forms.Panel panelPosition;
        private System.Windows.Forms.Label labelwide;
        private System.Windows.Forms.Label labellong;
        private System.Windows.Forms.TextBox txtWide;
        private System.Windows.Forms.TextBox txtY;
        private System.Windows.Forms.TextBox txtLong;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.TextBox txtX;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown NudRowSpacing;
        private System.Windows.Forms.NumericUpDown NudWordSpacing;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox CmbSequenceType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnCurConn;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Panel panelElement;
        private System.Windows.Forms.ComboBox CmbColName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtInitialValue;
        private System.Windows.Forms.TextBox txtQuantity;
        private System.Windows.Forms.TextBox txtRecursiveVariable;
        private System.Windows.Forms.ComboBox cmbTextPosition;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox cheAutoFontSize;
    }
}
