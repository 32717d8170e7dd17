using System;
using System.Windows.Forms;
using MultiLingual;

namespace PublicTool.Forms
{
    /// <summary>
    /// Tells the user that the program needs a newer .NET Framework; "Install" opens the help
    /// dialog, which downloads the installer.
    /// </summary>
    public class UpdateNetFramework : Form
    {
        private Label lbMessage;
        private Button btnInstall;
        private Button btnKnows;

        /// <summary>lang: the first two letters of the interface language ("zh" shows Chinese).</summary>
        public UpdateNetFramework(string lang)
        {
            InitializeComponent();
            // Only the exact value "zh" shows Chinese; null, "zh-CN" or any other value shows
            // English.
            lbMessage.Text = lang == "zh"
                ? "软件需要 .NET Framework 4.8，请下载安装后重新启动软件。"
                : "The program needs .NET Framework 4.8. Please install it and start the program again.";
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            // ShowDialog(this) blocks this window until the help dialog closes, and the dialog is
            // disposed after that.
            using (HelpDialog help = new HelpDialog())
            {
                help.StartPosition = FormStartPosition.CenterParent;
                help.ShowDialog(this);
            }
        }

        private void btnKnows_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lbMessage = new System.Windows.Forms.Label();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnKnows = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.lbMessage.Location = new System.Drawing.Point(20, 20);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(360, 60);
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(156, 92);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(110, 30);
            this.btnInstall.Text = PublicLanguage._Install;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnKnows
            // 
            this.btnKnows.Location = new System.Drawing.Point(270, 92);
            this.btnKnows.Name = "btnKnows";
            this.btnKnows.Size = new System.Drawing.Size(110, 30);
            this.btnKnows.Text = PublicLanguage._Knows;
            this.btnKnows.Click += new System.EventHandler(this.btnKnows_Click);
            // 
            // UpdateNetFramework
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 140);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnKnows);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateNetFramework";
            this.ShowInTaskbar = false;
            this.Text = MultiLingual.Default.CustomerCode;
            this.ResumeLayout(false);
        }
    }
}
