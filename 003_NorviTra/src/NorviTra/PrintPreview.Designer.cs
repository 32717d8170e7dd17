namespace NorviTra
{
    partial class PrintPreview
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && pictureBoxPage.Image != null)
            {
                pictureBoxPage.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelPages = new System.Windows.Forms.Panel();
            this.pictureBoxPage = new System.Windows.Forms.PictureBox();
            this.panelNavigation = new System.Windows.Forms.Panel();
            this.btnPrev = new System.Windows.Forms.Button();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.panelSetting = new System.Windows.Forms.Panel();
            this.lblPrinter = new System.Windows.Forms.Label();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.btnPrinterSetting = new System.Windows.Forms.Button();
            this.lblDataSource = new System.Windows.Forms.Label();
            this.lblRows = new System.Windows.Forms.Label();
            this.txtRows = new System.Windows.Forms.TextBox();
            this.btnSelectData = new System.Windows.Forms.Button();
            this.lblCopies = new System.Windows.Forms.Label();
            this.nudCopies = new System.Windows.Forms.NumericUpDown();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelMain.SuspendLayout();
            this.panelPages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPage)).BeginInit();
            this.panelNavigation.SuspendLayout();
            this.panelSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Controls.Add(this.panelPages);
            this.panelMain.Controls.Add(this.panelNavigation);
            this.panelMain.Controls.Add(this.panelSetting);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Name = "panelMain";
            // 
            // panelPages
            // 
            this.panelPages.AutoScroll = true;
            this.panelPages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.panelPages.Controls.Add(this.pictureBoxPage);
            this.panelPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPages.Name = "panelPages";
            // 
            // pictureBoxPage
            // 
            this.pictureBoxPage.Location = new System.Drawing.Point(20, 20);
            this.pictureBoxPage.Name = "pictureBoxPage";
            this.pictureBoxPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPage.TabStop = false;
            // 
            // panelNavigation
            // 
            this.panelNavigation.Controls.Add(this.btnPrev);
            this.panelNavigation.Controls.Add(this.lblPage);
            this.panelNavigation.Controls.Add(this.btnNext);
            this.panelNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelNavigation.Name = "panelNavigation";
            this.panelNavigation.Size = new System.Drawing.Size(560, 44);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(180, 8);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(36, 28);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "<";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // lblPage
            // 
            this.lblPage.Location = new System.Drawing.Point(220, 8);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(120, 28);
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(344, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(36, 28);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = ">";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // panelSetting
            // 
            this.panelSetting.Controls.Add(this.lblPrinter);
            this.panelSetting.Controls.Add(this.cboPrinter);
            this.panelSetting.Controls.Add(this.btnPrinterSetting);
            this.panelSetting.Controls.Add(this.lblDataSource);
            this.panelSetting.Controls.Add(this.lblRows);
            this.panelSetting.Controls.Add(this.txtRows);
            this.panelSetting.Controls.Add(this.btnSelectData);
            this.panelSetting.Controls.Add(this.lblCopies);
            this.panelSetting.Controls.Add(this.nudCopies);
            this.panelSetting.Controls.Add(this.btnPrint);
            this.panelSetting.Controls.Add(this.btnClose);
            this.panelSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSetting.Name = "panelSetting";
            this.panelSetting.Size = new System.Drawing.Size(250, 500);
            // 
            // lblPrinter
            // 
            this.lblPrinter.Location = new System.Drawing.Point(16, 16);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(218, 22);
            this.lblPrinter.Text = "打印机";
            // 
            // cboPrinter
            // 
            this.cboPrinter.Location = new System.Drawing.Point(16, 40);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(218, 24);
            this.cboPrinter.TabIndex = 2;
            // 
            // btnPrinterSetting
            // 
            this.btnPrinterSetting.Location = new System.Drawing.Point(16, 72);
            this.btnPrinterSetting.Name = "btnPrinterSetting";
            this.btnPrinterSetting.Size = new System.Drawing.Size(218, 28);
            this.btnPrinterSetting.TabIndex = 3;
            this.btnPrinterSetting.Text = "打印机设置...";
            this.btnPrinterSetting.Click += new System.EventHandler(this.btnPrinterSetting_Click);
            // 
            // lblDataSource
            // 
            this.lblDataSource.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblDataSource.Location = new System.Drawing.Point(16, 124);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new System.Drawing.Size(218, 22);
            // 
            // lblRows
            // 
            this.lblRows.Location = new System.Drawing.Point(16, 150);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new System.Drawing.Size(218, 22);
            this.lblRows.Text = "打印数据行（如 1-3,5）";
            // 
            // txtRows
            // 
            this.txtRows.Location = new System.Drawing.Point(16, 174);
            this.txtRows.Name = "txtRows";
            this.txtRows.Size = new System.Drawing.Size(176, 24);
            this.txtRows.TabIndex = 4;
            this.txtRows.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRows_KeyDown);
            this.txtRows.Leave += new System.EventHandler(this.txtRows_Leave);
            // 
            // btnSelectData
            // 
            this.btnSelectData.Location = new System.Drawing.Point(198, 173);
            this.btnSelectData.Name = "btnSelectData";
            this.btnSelectData.Size = new System.Drawing.Size(36, 26);
            this.btnSelectData.TabIndex = 5;
            this.btnSelectData.Text = "...";
            this.btnSelectData.Click += new System.EventHandler(this.btnSelectData_Click);
            // 
            // lblCopies
            // 
            this.lblCopies.Location = new System.Drawing.Point(16, 212);
            this.lblCopies.Name = "lblCopies";
            this.lblCopies.Size = new System.Drawing.Size(218, 22);
            this.lblCopies.Text = "每行份数";
            // 
            // nudCopies
            // 
            this.nudCopies.Location = new System.Drawing.Point(16, 236);
            this.nudCopies.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nudCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCopies.Name = "nudCopies";
            this.nudCopies.Size = new System.Drawing.Size(218, 24);
            this.nudCopies.TabIndex = 6;
            this.nudCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCopies.ValueChanged += new System.EventHandler(this.nudCopies_ValueChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(145)))));
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(16, 300);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(105, 32);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(129, 300);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 32);
            this.btnClose.TabIndex = 8;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // PrintPreview
            // 
            this.ClientSize = new System.Drawing.Size(860, 600);
            this.Controls.Add(this.panelMain);
            this.Name = "PrintPreview";
            this.Text = "打印预览";
            this.Load += new System.EventHandler(this.PrintPreview_Load);
            this.panelMain.ResumeLayout(false);
            this.panelPages.ResumeLayout(false);
            this.panelPages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPage)).EndInit();
            this.panelNavigation.ResumeLayout(false);
            this.panelSetting.ResumeLayout(false);
            this.panelSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCopies)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelPages;
        private System.Windows.Forms.PictureBox pictureBoxPage;
        private System.Windows.Forms.Panel panelNavigation;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel panelSetting;
        private System.Windows.Forms.Label lblPrinter;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.Button btnPrinterSetting;
        private System.Windows.Forms.Label lblDataSource;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.TextBox txtRows;
        private System.Windows.Forms.Button btnSelectData;
        private System.Windows.Forms.Label lblCopies;
        private System.Windows.Forms.NumericUpDown nudCopies;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
    }
}
