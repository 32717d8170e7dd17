using System.Drawing;

namespace Administration.Forms
{
    partial class FWaiting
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
            this.lb_Pg = new System.Windows.Forms.Label();
            this.lbl_Waiting = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lb_Pg
            // 
            this.lb_Pg.AutoSize = true;
            this.lb_Pg.BackColor = System.Drawing.Color.White;
            this.lb_Pg.Location = new System.Drawing.Point(545, 301);
            this.lb_Pg.Name = "lb_Pg";
            this.lb_Pg.Size = new System.Drawing.Size(17, 12);
            this.lb_Pg.TabIndex = 1;
            this.lb_Pg.Tag = "%";
            this.lb_Pg.Text = "0%";
            this.lb_Pg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_Pg.Visible = false;
            // 
            // lbl_Waiting
            // 
            this.lbl_Waiting.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Waiting.Font = new System.Drawing.Font("Arial", 10F);
            this.lbl_Waiting.ForeColor = System.Drawing.Color.Transparent;
            this.lbl_Waiting.Image = global::PublicTool.Properties.Resources.DTG_waiting02;
            this.lbl_Waiting.Location = new System.Drawing.Point(398, 193);
            this.lbl_Waiting.Name = "lbl_Waiting";
            this.lbl_Waiting.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lbl_Waiting.Size = new System.Drawing.Size(320, 226);
            this.lbl_Waiting.TabIndex = 0;
            this.lbl_Waiting.Text = "   加载中...";
            this.lbl_Waiting.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // FWaiting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(1110, 628);
            this.Controls.Add(this.lbl_Waiting);
            this.Controls.Add(this.lb_Pg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FWaiting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FWaiting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public string lblWaiting
        {
            set
            {
                this.lbl_Waiting.Text = value;
            }
        }
        public Bitmap SetBg
        {
            set
            {
                this.BackgroundImage = (Image)value;
            }
        }
        public Point SetPoint
        {
            set
            {
                this.lbl_Waiting.Location = value;
            }
        }
        /// <summary>
        /// 进度百分比
        /// </summary>
        public string lbPg
        {
            set
            {
                lb_Pg.Text = $"{value}{lb_Pg.Tag}";
                // 计算水平中心位置
                int centerX = (this.ClientSize.Width - lb_Pg.Width) / 2;
                // 保持Y位置不变（也可以单独计算垂直中心）
                int topY = lb_Pg.Location.Y;
                // 更新位置
                lb_Pg.Location = new System.Drawing.Point(centerX, topY);
            }
        }
        private System.Windows.Forms.Label lbl_Waiting;
        private System.Windows.Forms.Label lb_Pg;

    }
}
