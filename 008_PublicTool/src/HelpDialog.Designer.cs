namespace PublicTool
{
    partial class HelpDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bg = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.InstallNETFramework = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.bg.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bg
            // 
            this.bg.BackColor = System.Drawing.Color.White;
            this.bg.Controls.Add(this.flowLayoutPanel1);
            this.bg.Controls.Add(this.buttonOK);
            this.bg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bg.Location = new System.Drawing.Point(0, 40);
            this.bg.Margin = new System.Windows.Forms.Padding(0);
            this.bg.Name = "bg";
            this.bg.Size = new System.Drawing.Size(649, 429);
            this.bg.TabIndex = 15;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(22, 14);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(606, 358);
            this.flowLayoutPanel1.TabIndex = 24;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.InstallNETFramework);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(580, 70);
            this.panel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(532, 15);
            this.label4.TabIndex = 20;
            this.label4.Text = "软件需在.NET Framework 4.0以上的框架下运行,点击以下链接可下载安装.NET Framework 4.6.1。";
            // 
            // InstallNETFramework
            // 
            this.InstallNETFramework.AutoSize = true;
            this.InstallNETFramework.LinkColor = System.Drawing.Color.FromArgb(129, 146, 178);
            this.InstallNETFramework.Location = new System.Drawing.Point(33, 38);
            this.InstallNETFramework.Name = "InstallNETFramework";
            this.InstallNETFramework.Size = new System.Drawing.Size(129, 15);
            this.InstallNETFramework.TabIndex = 21;
            this.InstallNETFramework.TabStop = true;
            this.InstallNETFramework.Text = ".NET Framework 4.6.1";
            this.InstallNETFramework.Click += new System.EventHandler(this.InstallNETFramework_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::PublicTool.Properties.Resources.NorviTra_PreviousPage;
            this.panel2.Location = new System.Drawing.Point(3, 79);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(117, 87);
            this.panel2.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.FromArgb(129, 146, 178);
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK.ForeColor = System.Drawing.Color.White;
            this.buttonOK.Location = new System.Drawing.Point(553, 383);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 30);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = false;
            // 
            // HelpDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(129, 146, 178);
            this.ClientSize = new System.Drawing.Size(649, 469);
            this.Controls.Add(this.bg);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "HelpDialog";
            this.Text = "Help";
            this.Controls.SetChildIndex(this.bg, 0);
            this.bg.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel bg;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.LinkLabel InstallNETFramework;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
