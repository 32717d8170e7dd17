using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MultiLingual;
using PublicTool.HeplerClass;

namespace PublicTool.Forms
{
    /// <summary>
    /// Shows the newest version that the update service names, what is new in it and whether
    /// updating is forced; "Update now" downloads its installer and starts it. A forced update
    /// can't be put off.
    /// </summary>
    public class UpdateDialog : Form
    {
        private UpdateJson.ReturnUpdateJson updateInfo;
        private bool isNewer;
        private bool isForce;

        private Label lbVersion;
        private TextBox txtContent;
        private Button btnUpdateNow;
        private Button btnNotUpdated;

        /// <summary>
        /// Asks the service at once. showWhenLatest: show the dialog also when this version is
        /// the newest (a check the user asked for).
        /// </summary>
        public UpdateDialog(string lang, bool showWhenLatest)
        {
            InitializeComponent();
            // The return value says whether the service's version is newer; updateInfo comes back
            // null when the service could not be reached.
            isNewer = HeplerClass.Update.GetVersionNoUID(lang, out updateInfo);
            ShouldDisplay = updateInfo != null && updateInfo.data != null && (isNewer || showWhenLatest);
            if (updateInfo == null || updateInfo.data == null)
            {
                lbVersion.Text = PublicLanguage._NetError;
                btnUpdateNow.Visible = false;
                btnNotUpdated.Text = PublicLanguage._Knows;
                return;
            }
            // A value that does not parse as true or false leaves isForce false, so the update is
            // optional.
            bool.TryParse(updateInfo.data.is_force, out isForce);
            // A forced flag only counts when the offered version is newer than this one.
            isForce = isForce && isNewer;
            lbVersion.Text = isNewer
                ? PublicLanguage._NewVersionFound + ": " + updateInfo.data.version
                : PublicLanguage._ICTLV + " (" + PublicLanguage._LatestVersion + ": " + updateInfo.data.version + ")";
            txtContent.Text = PublicLanguage._UpdateContent + ":" + Environment.NewLine + updateInfo.data.content;
            btnUpdateNow.Visible = isNewer;
            btnNotUpdated.Text = isNewer ? PublicLanguage._NotUpdated : PublicLanguage._Knows;
            // A forced update can only be taken.
            btnNotUpdated.Visible = !isForce;
            // Hides the title-bar close box, so only "Update now" remains.
            ControlBox = !isForce;
        }

        /// <summary>False when there is nothing to show: the service did not answer, or this version is the newest and the check was not asked for.</summary>
        public bool ShouldDisplay { get; private set; }

        private void btnUpdateNow_Click(object sender, EventArgs e)
        {
            try
            {
                string url = updateInfo.data.url;
                // Saved under temp\ with the URL's file name. For example, ".../setup.exe" becomes
                // temp\setup.exe, overwriting one already there.
                string installer = AppDomain.CurrentDomain.BaseDirectory + "temp\\" + Path.GetFileName(new Uri(url).LocalPath);
                if (!HttpDown.HttpDownload(url, installer))
                {
                    MessageBox.Show(this, PublicLanguage._DownloadFailed, PublicLanguage._Prompt);
                    return;
                }
                Process.Start(installer);
                // DialogResult is set to OK before Close so FormClosing lets a forced dialog
                // close.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // The same tag is kept for this handler's log entries.
                Tools.LogHelper.eventErrorLogUpdata("[客户端更新]UpdateNow", ex.Message);
                MessageBox.Show(this, ex.Message, PublicLanguage._Prompt);
            }
        }

        private void btnNotUpdated_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void UpdateDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A forced update keeps the dialog open until it is installed.
            if (isForce && DialogResult != DialogResult.OK && e.CloseReason == CloseReason.UserClosing)
            {
                // Alt+F4 also counts as UserClosing and is blocked. Closes for Windows shutdown or
                // Application.Exit are let through.
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.lbVersion = new System.Windows.Forms.Label();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.btnUpdateNow = new System.Windows.Forms.Button();
            this.btnNotUpdated = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbVersion
            // 
            this.lbVersion.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.lbVersion.Location = new System.Drawing.Point(20, 16);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(400, 50);
            // 
            // txtContent
            // 
            this.txtContent.BackColor = System.Drawing.Color.White;
            this.txtContent.Location = new System.Drawing.Point(20, 72);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ReadOnly = true;
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(400, 130);
            this.txtContent.TabStop = false;
            // 
            // btnUpdateNow
            // 
            this.btnUpdateNow.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnUpdateNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdateNow.ForeColor = System.Drawing.Color.White;
            this.btnUpdateNow.Location = new System.Drawing.Point(196, 216);
            this.btnUpdateNow.Name = "btnUpdateNow";
            this.btnUpdateNow.Size = new System.Drawing.Size(110, 32);
            this.btnUpdateNow.Text = MultiLingual.PublicLanguage._UpdateNow;
            this.btnUpdateNow.UseVisualStyleBackColor = false;
            this.btnUpdateNow.Click += new System.EventHandler(this.btnUpdateNow_Click);
            // 
            // btnNotUpdated
            // 
            this.btnNotUpdated.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNotUpdated.Location = new System.Drawing.Point(310, 216);
            this.btnNotUpdated.Name = "btnNotUpdated";
            this.btnNotUpdated.Size = new System.Drawing.Size(110, 32);
            this.btnNotUpdated.Click += new System.EventHandler(this.btnNotUpdated_Click);
            // 
            // UpdateDialog
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 264);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.btnUpdateNow);
            this.Controls.Add(this.btnNotUpdated);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateDialog";
            this.ShowInTaskbar = false;
            this.Text = MultiLingual.PublicLanguage._CheckForUpdates;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
