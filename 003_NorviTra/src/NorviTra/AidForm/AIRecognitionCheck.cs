using System;
using System.IO;
using System.Windows.Forms;
using MultiLingual;
using NorviTra.Hepler;

namespace NorviTra.AidForm
{
    /// <summary>
    /// AI label recognition: shows how many recognitions the user has used of those allowed (to
    /// members and to others), and makes a label file from a picture the user picks, saved under
    /// Template\AI.
    /// </summary>
    public class AIRecognitionCheck : Form
    {
        private readonly bool isMember;
        private readonly int notMember;
        private readonly int member;
        private readonly string userId;
        private int howMany;

        private Label lbUserCount;
        private Label lbMemberUserCount;
        private Button btnRecognition;

        /// <summary>howMany: recognitions used; notMember and member: those allowed to a user who is not a member and to a member.</summary>
        public AIRecognitionCheck(bool isMember, int howMany, int notMember, int member, string userId)
        {
            this.isMember = isMember;
            this.howMany = howMany;
            this.notMember = notMember;
            this.member = member;
            this.userId = userId;
            InitializeComponent();
            ShowCounts();
        }

        /// <summary>
        /// The limit for this user's kind: member if isMember, else notMember.
        /// </summary>
        private int Allowed
        {
            get { return isMember ? member : notMember; }
        }

        private void ShowCounts()
        {
            // Only the user's own row shows howMany; the other row shows 0 used and is disabled.
            // For example, a member with howMany 3, notMember 5 and member 10 sees "0/5"
            // (disabled) and "3/10".
            lbUserCount.Text = string.Format("{0}: {1}/{2}", PublicLanguage._UserCount, isMember ? 0 : howMany, notMember);
            lbMemberUserCount.Text = string.Format("{0}: {1}/{2}", PublicLanguage._MemberUserCount, isMember ? howMany : 0, member);
            lbUserCount.Enabled = !isMember;
            lbMemberUserCount.Enabled = isMember;
        }

        private void btnRecognition_Click(object sender, EventArgs e)
        {
            // Sign-in is checked before the count, so a signed-out user gets the login prompt.
            if (string.IsNullOrEmpty(userId))
            {
                MessageBox.Show(this, PublicLanguage._FirstLogin, PublicLanguage._Prompt);
                return;
            }
            // The count is checked locally against the value passed in. Reaching the limit, for
            // example 5 of 5, blocks further use.
            if (howMany >= Allowed)
            {
                MessageBox.Show(this, PublicLanguage._NoCount, PublicLanguage._Prompt);
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = PublicLanguage._SelectPicture;
                dialog.Filter = PublicLanguage._AllSupportedImage;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    GenerateLabelFileResponse reply = UploadTemplate.GenerateLabelFile(userId, dialog.FileName);
                    // A null reply shows the HTTP error; any other rejection shows the server's
                    // Message. Neither case counts as a use.
                    if (reply == null || reply.Code != 200 || reply.Data == null || reply.Data.Count == 0)
                    {
                        MessageBox.Show(this, reply == null ? PublicLanguage._HttpError : reply.Message, PublicLanguage._Prompt);
                        return;
                    }
                    // A use is counted once per accepted reply, even if every download below
                    // fails.
                    howMany++;
                    ShowCounts();
                    string saved = "";
                    foreach (GenerateLabelFileR label in reply.Data)
                    {
                        // The path is the picture name, "_", the label id, and the extension of
                        // File_pc's path, such as Template\AI\box_7 plus that extension. A File_pc
                        // that is not an absolute URI makes new Uri throw, which the catch below
                        // reports.
                        string file = AppDomain.CurrentDomain.BaseDirectory + "Template\\AI\\" + Path.GetFileNameWithoutExtension(dialog.FileName) + "_" + label.Id + Path.GetExtension(new Uri(label.File_pc).LocalPath);
                        if (PublicTool.HeplerClass.HttpDown.HttpDownload(label.File_pc, file))
                        {
                            saved += Environment.NewLine + file;
                        }
                    }
                    // The failure text appears only when no file was saved; otherwise each saved
                    // path is listed on its own line.
                    MessageBox.Show(this, (saved == "" ? PublicLanguage._DownloadFailed : PublicLanguage._DownloadSuccessful) + saved, PublicLanguage._AIRecognition);
                }
                catch (Exception ex)
                {
                    Tools.LogHelper.eventErrorLogUpdata("AIRecognition", ex.Message);
                    MessageBox.Show(this, PublicLanguage._HttpError + " " + ex.Message, PublicLanguage._Prompt);
                }
            }
        }

        private void InitializeComponent()
        {
            this.lbUserCount = new System.Windows.Forms.Label();
            this.lbMemberUserCount = new System.Windows.Forms.Label();
            this.btnRecognition = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbUserCount
            // 
            this.lbUserCount.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.lbUserCount.Location = new System.Drawing.Point(20, 20);
            this.lbUserCount.Name = "lbUserCount";
            this.lbUserCount.Size = new System.Drawing.Size(320, 26);
            // 
            // lbMemberUserCount
            // 
            this.lbMemberUserCount.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.lbMemberUserCount.Location = new System.Drawing.Point(20, 52);
            this.lbMemberUserCount.Name = "lbMemberUserCount";
            this.lbMemberUserCount.Size = new System.Drawing.Size(320, 26);
            // 
            // btnRecognition
            // 
            this.btnRecognition.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnRecognition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecognition.ForeColor = System.Drawing.Color.White;
            this.btnRecognition.Location = new System.Drawing.Point(20, 94);
            this.btnRecognition.Name = "btnRecognition";
            this.btnRecognition.Size = new System.Drawing.Size(320, 34);
            this.btnRecognition.Text = PublicLanguage._AIRecognition;
            this.btnRecognition.UseVisualStyleBackColor = false;
            this.btnRecognition.Click += new System.EventHandler(this.btnRecognition_Click);
            // 
            // AIRecognitionCheck
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 148);
            this.Controls.Add(this.lbUserCount);
            this.Controls.Add(this.lbMemberUserCount);
            this.Controls.Add(this.btnRecognition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AIRecognitionCheck";
            this.ShowInTaskbar = false;
            this.Text = PublicLanguage._AIRecognition;
            this.ResumeLayout(false);
        }
    }
}
