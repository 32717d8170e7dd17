using System.Drawing;
using System.Windows.Forms;
using NorviTra.SplashScreen;

namespace Yaowi
{
    /// <summary>
    /// The start-up splash form: the program's logo and name with a status line under them. It
    /// stands in for the splash form of the Yaowi.Common library, which is not part of this source.
    /// </summary>
    public class SplashScreen : Form, ISplashForm
    {
        private PictureBox picLogo;
        private Label lbName;
        private Label lbStatus;

        public SplashScreen()
        {
            InitializeComponent();
            // The title shows the customer code, not a fixed product name.
            lbName.Text = MultiLingual.Default.CustomerCode;
        }

        /// <summary>
        /// Touches a control directly, so callers must be on the form's UI thread.
        /// </summary>
        public void SetStatusInfo(string status)
        {
            lbStatus.Text = status;
        }

        private void InitializeComponent()
        {
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lbName = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = NorviTra.Properties.Resources.NorviTra_Logo;
            this.picLogo.Location = new System.Drawing.Point(20, 20);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(120, 32);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("Microsoft YaHei", 20F);
            this.lbName.ForeColor = System.Drawing.Color.White;
            this.lbName.Location = new System.Drawing.Point(20, 70);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(380, 50);
            // 
            // lbStatus
            // 
            this.lbStatus.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.lbStatus.ForeColor = System.Drawing.Color.White;
            this.lbStatus.Location = new System.Drawing.Point(20, 200);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(380, 20);
            // 
            // SplashScreen
            // 
            this.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.ClientSize = new System.Drawing.Size(420, 240);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
