namespace NorviTra.AidForm
{
    partial class SelectData
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectData));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.CboColName = new System.Windows.Forms.ComboBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolBarButtonSelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonUnselectAll = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonReverseElection = new System.Windows.Forms.ToolStripButton();
            this.DgvTableContain = new System.Windows.Forms.DataGridView();
            this.BtnConfirm = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.Btn_Inquire = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvTableContain)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.CboColName);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.DgvTableContain);
            this.panel1.Controls.Add(this.BtnConfirm);
            this.panel1.Controls.Add(this.BtnCancel);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.Btn_Inquire);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(1, 46);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(833, 534);
            this.panel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(337, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 27);
            this.label1.TabIndex = 62;
            this.label1.Text = "选择属性";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CboColName
            // 
            this.CboColName.Font = new System.Drawing.Font("Microsoft YaHei", 16F);
            this.CboColName.FormattingEnabled = true;
            this.CboColName.Location = new System.Drawing.Point(442, 10);
            this.CboColName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CboColName.Name = "CboColName";
            this.CboColName.Size = new System.Drawing.Size(183, 32);
            this.CboColName.TabIndex = 61;
            this.CboColName.SelectedIndexChanged += new System.EventHandler(this.CboColName_SelectedIndexChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonSelectAll,
            this.toolBarButtonUnselectAll,
            this.toolBarButtonReverseElection});
            this.toolStrip1.Location = new System.Drawing.Point(14, 59);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(132, 25);
            this.toolStrip1.TabIndex = 60;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolBarButtonSelectAll
            // 
            this.toolBarButtonSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolBarButtonSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonSelectAll.Image")));
            this.toolBarButtonSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonSelectAll.Name = "toolBarButtonSelectAll";
            this.toolBarButtonSelectAll.Size = new System.Drawing.Size(36, 22);
            this.toolBarButtonSelectAll.Tag = "0";
            this.toolBarButtonSelectAll.Text = "全选";
            this.toolBarButtonSelectAll.Click += new System.EventHandler(this.Button_Click);
            // 
            // toolBarButtonUnselectAll
            // 
            this.toolBarButtonUnselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolBarButtonUnselectAll.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonUnselectAll.Image")));
            this.toolBarButtonUnselectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonUnselectAll.Name = "toolBarButtonUnselectAll";
            this.toolBarButtonUnselectAll.Size = new System.Drawing.Size(48, 22);
            this.toolBarButtonUnselectAll.Tag = "1";
            this.toolBarButtonUnselectAll.Text = "取消";
            this.toolBarButtonUnselectAll.Click += new System.EventHandler(this.Button_Click);
            // 
            // toolBarButtonReverseElection
            // 
            this.toolBarButtonReverseElection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolBarButtonReverseElection.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonReverseElection.Image")));
            this.toolBarButtonReverseElection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonReverseElection.Name = "toolBarButtonReverseElection";
            this.toolBarButtonReverseElection.Size = new System.Drawing.Size(36, 22);
            this.toolBarButtonReverseElection.Tag = "2";
            this.toolBarButtonReverseElection.Text = "反选";
            this.toolBarButtonReverseElection.Click += new System.EventHandler(this.Button_Click);
            // 
            // DgvTableContain
            // 
            this.DgvTableContain.AllowUserToAddRows = false;
            this.DgvTableContain.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.DgvTableContain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvTableContain.Location = new System.Drawing.Point(30, 104);
            this.DgvTableContain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DgvTableContain.Name = "DgvTableContain";
            this.DgvTableContain.RowHeadersVisible = false;
            this.DgvTableContain.RowTemplate.Height = 23;
            this.DgvTableContain.Size = new System.Drawing.Size(765, 352);
            this.DgvTableContain.TabIndex = 58;
            // 
            // BtnConfirm
            // 
            this.BtnConfirm.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.BtnConfirm.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.BtnConfirm.FlatAppearance.BorderSize = 0;
            this.BtnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 53, 120);
            this.BtnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnConfirm.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.BtnConfirm.ForeColor = System.Drawing.Color.White;
            this.BtnConfirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnConfirm.Location = new System.Drawing.Point(718, 486);
            this.BtnConfirm.Margin = new System.Windows.Forms.Padding(5, 10, 5, 5);
            this.BtnConfirm.Name = "BtnConfirm";
            this.BtnConfirm.Size = new System.Drawing.Size(96, 32);
            this.BtnConfirm.TabIndex = 56;
            this.BtnConfirm.Text = "确认";
            this.BtnConfirm.UseVisualStyleBackColor = false;
            this.BtnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.White;
            this.BtnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancel.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.BtnCancel.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.BtnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnCancel.Location = new System.Drawing.Point(612, 486);
            this.BtnCancel.Margin = new System.Windows.Forms.Padding(5, 10, 5, 5);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(96, 32);
            this.BtnCancel.TabIndex = 57;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = false;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // button2
            // 
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(14, 92);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(797, 382);
            this.button2.TabIndex = 2;
            this.button2.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(26, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(239, 14);
            this.textBox1.TabIndex = 1;
            this.textBox1.WordWrap = false;
            // 
            // Btn_Inquire
            // 
            this.Btn_Inquire.BackColor = System.Drawing.Color.White;
            this.Btn_Inquire.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.Btn_Inquire.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.Btn_Inquire.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.Btn_Inquire.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Inquire.Image = global::NorviTra.Properties.Resources.NorviTra_Search;
            this.Btn_Inquire.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Btn_Inquire.Location = new System.Drawing.Point(14, 10);
            this.Btn_Inquire.Name = "Btn_Inquire";
            this.Btn_Inquire.Size = new System.Drawing.Size(300, 32);
            this.Btn_Inquire.TabIndex = 0;
            this.Btn_Inquire.UseVisualStyleBackColor = false;
            this.Btn_Inquire.Click += new System.EventHandler(this.Btn_Inquire_Click);
            // 
            // SelectData
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(835, 581);
            this.Controls.Add(this.panel1);
            this.Name = "SelectData";
            this.Text = "SelectData";
            this.Load += new System.EventHandler(this.SelectData_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvTableContain)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button Btn_Inquire;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button BtnConfirm;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.DataGridView DgvTableContain;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolBarButtonSelectAll;
        private System.Windows.Forms.ToolStripButton toolBarButtonUnselectAll;
        private System.Windows.Forms.ToolStripButton toolBarButtonReverseElection;
        private System.Windows.Forms.ComboBox CboColName;
        private System.Windows.Forms.Label label1;
    }
}
