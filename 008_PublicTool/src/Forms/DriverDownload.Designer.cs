namespace PublicTool.Forms
{
    partial class DriverDownload
    {
        /// <summary>
        /// 必需的设计器变量。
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DriverDownload));
            this.panel1 = new System.Windows.Forms.Panel();
            this.Refresh = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.CmbModelList = new System.Windows.Forms.ComboBox();
            this.BtnSearchFor = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.FlpWasInstalled = new System.Windows.Forms.FlowLayoutPanel();
            this.FlpNotInstalled = new System.Windows.Forms.FlowLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnBluetoothDetection = new System.Windows.Forms.Button();
            this.BtnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.BtnBluetoothDetection);
            this.panel1.Controls.Add(this.Refresh);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.CmbModelList);
            this.panel1.Controls.Add(this.BtnSearchFor);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BtnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(726, 93);
            this.panel1.TabIndex = 2;
            // 
            // Refresh
            // 
            this.Refresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(145)))));
            this.Refresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Refresh.FlatAppearance.BorderSize = 0;
            this.Refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Refresh.ForeColor = System.Drawing.Color.White;
            this.Refresh.Location = new System.Drawing.Point(532, 59);
            this.Refresh.Name = "Refresh";
            this.Refresh.Size = new System.Drawing.Size(70, 28);
            this.Refresh.TabIndex = 14;
            this.Refresh.Text = "刷新";
            this.Refresh.UseVisualStyleBackColor = false;
            this.Refresh.Click += new System.EventHandler(this.Refresh_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(23, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 23);
            this.label2.TabIndex = 13;
            this.label2.Text = "产品机型";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmbModelList
            // 
            this.CmbModelList.FormattingEnabled = true;
            this.CmbModelList.Location = new System.Drawing.Point(157, 62);
            this.CmbModelList.Name = "CmbModelList";
            this.CmbModelList.Size = new System.Drawing.Size(280, 23);
            this.CmbModelList.TabIndex = 12;
            this.CmbModelList.TextUpdate += new System.EventHandler(this.CmbModelList_TextUpdate);
            // 
            // BtnSearchFor
            // 
            this.BtnSearchFor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(145)))));
            this.BtnSearchFor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnSearchFor.FlatAppearance.BorderSize = 0;
            this.BtnSearchFor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnSearchFor.ForeColor = System.Drawing.Color.White;
            this.BtnSearchFor.Location = new System.Drawing.Point(449, 59);
            this.BtnSearchFor.Name = "BtnSearchFor";
            this.BtnSearchFor.Size = new System.Drawing.Size(75, 28);
            this.BtnSearchFor.TabIndex = 11;
            this.BtnSearchFor.Text = "搜索";
            this.BtnSearchFor.UseVisualStyleBackColor = false;
            this.BtnSearchFor.Click += new System.EventHandler(this.BtnSearchFor_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 23);
            this.label1.TabIndex = 8;
            this.label1.Text = "驱动下载";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FlpWasInstalled
            // 
            this.FlpWasInstalled.AutoScroll = true;
            this.FlpWasInstalled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FlpWasInstalled.Location = new System.Drawing.Point(3, 12);
            this.FlpWasInstalled.Name = "FlpWasInstalled";
            this.FlpWasInstalled.Size = new System.Drawing.Size(714, 235);
            this.FlpWasInstalled.TabIndex = 9;
            // 
            // FlpNotInstalled
            // 
            this.FlpNotInstalled.AutoScroll = true;
            this.FlpNotInstalled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FlpNotInstalled.Location = new System.Drawing.Point(3, 256);
            this.FlpNotInstalled.Name = "FlpNotInstalled";
            this.FlpNotInstalled.Size = new System.Drawing.Size(714, 150);
            this.FlpNotInstalled.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.FlpWasInstalled);
            this.panel2.Controls.Add(this.FlpNotInstalled);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 94);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(726, 415);
            this.panel2.TabIndex = 11;
            // 
            // BtnBluetoothDetection
            // 
            this.BtnBluetoothDetection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(145)))));
            this.BtnBluetoothDetection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnBluetoothDetection.FlatAppearance.BorderSize = 0;
            this.BtnBluetoothDetection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnBluetoothDetection.ForeColor = System.Drawing.Color.White;
            this.BtnBluetoothDetection.Location = new System.Drawing.Point(608, 59);
            this.BtnBluetoothDetection.Name = "BtnBluetoothDetection";
            this.BtnBluetoothDetection.Size = new System.Drawing.Size(109, 28);
            this.BtnBluetoothDetection.TabIndex = 15;
            this.BtnBluetoothDetection.Text = "蓝牙安装";
            this.BtnBluetoothDetection.UseVisualStyleBackColor = false;
            this.BtnBluetoothDetection.Click += new System.EventHandler(this.BtnBluetoothDetection_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtnClose.FlatAppearance.BorderSize = 0;
            this.BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.Location = new System.Drawing.Point(682, 8);
            this.BtnClose.Margin = new System.Windows.Forms.Padding(5);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(35, 35);
            this.BtnClose.TabIndex = 7;
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // DriverDownload
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(146)))), ((int)(((byte)(178)))));
            this.ClientSize = new System.Drawing.Size(728, 510);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "DriverDownload";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Text = "FormJumpTo";
            this.Load += new System.EventHandler(this.DriverDownload_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox CmbModelList;
        private System.Windows.Forms.Button BtnSearchFor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel FlpWasInstalled;
        private System.Windows.Forms.FlowLayoutPanel FlpNotInstalled;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button Refresh;
        private System.Windows.Forms.Button BtnBluetoothDetection;
    }
}
