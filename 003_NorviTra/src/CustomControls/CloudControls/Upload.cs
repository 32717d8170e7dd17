using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MultiLingual;
using Newtonsoft.Json;
using PublicTool.HeplerClass;

namespace CustomControls.CloudControls
{
    /// <summary>
    /// Uploads a label file into a template category (Post.urlupload1): the category, the name
    /// and the file are chosen here.
    /// </summary>
    public class Upload : Form
    {
        private readonly object[] typeid;

        private ComboBox cbxType;
        private TextBox txtName;
        private TextBox txtFile;
        private Button btnBrowse;
        private Button btnUpload;

        /// <summary>typeid and typename: the categories' ids and names, in the same order (either may be null).</summary>
        public Upload(object[] typeid, object[] typename)
        {
            // A null typeid becomes empty, so the index check in btnUpload_Click sends an empty
            // class_id instead of throwing.
            this.typeid = typeid ?? new object[0];
            InitializeComponent();
            if (typename != null)
            {
                cbxType.Items.AddRange(typename);
            }
            // The first category is preselected when there is one.
            if (cbxType.Items.Count > 0)
            {
                cbxType.SelectedIndex = 0;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = string.Format("*{0};*{1}|*{0};*{1}|*.*|*.*", Default.Suffix, Default.OldSuffix);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dialog.FileName;
                    // The name is taken from the file only when the field is blank, so a typed
                    // name is kept.
                    if (txtName.Text == "")
                    {
                        txtName.Text = Path.GetFileNameWithoutExtension(dialog.FileName);
                    }
                }
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // This also stops an empty path, for which File.Exists is false.
            if (!File.Exists(txtFile.Text))
            {
                MessageBox.Show(this, PublicLanguage._FileHint, PublicLanguage._Prompt);
                return;
            }
            try
            {
                Post.Upload upload = new Post.Upload();
                upload.name = txtName.Text;
                upload.template = Path.GetFileName(txtFile.Text);
                upload.version = Default.VersionNumber;
                // These fields are set to "" rather than left null, because every field is turned
                // into a string with ToString below.
                upload.remark = "";
                upload.width = "";
                upload.height = "";
                upload.img = "";
                upload.url = "";
                Post.PostStruct postStruct = new Post.PostStruct();
                postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                postStruct.appid = Post.appID;
                // The signature is computed over the appid, the time stamp and the app key.
                postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
                NameValueCollection parameters = new NameValueCollection();
                // Each public field becomes a parameter under its own name. A later assignment to
                // the same key replaces the earlier value, so user_id and class_id win.
                foreach (FieldInfo info in upload.GetType().GetFields())
                {
                    parameters[info.Name] = info.GetValue(upload).ToString();
                }
                foreach (FieldInfo info in postStruct.GetType().GetFields())
                {
                    parameters[info.Name] = info.GetValue(postStruct).ToString();
                }
                parameters["user_id"] = Post.CloudUserid;
                // class_id is empty when nothing is selected or when there are more names than
                // ids.
                parameters["class_id"] = cbxType.SelectedIndex >= 0 && cbxType.SelectedIndex < typeid.Length ? typeid[cbxType.SelectedIndex].ToString() : "";
                string query = "";
                foreach (string key in parameters.AllKeys)
                {
                    // Only values are escaped. For example, name "a b" gives
                    // "?name=a%20b&template=...".
                    query += (query == "" ? "?" : "&") + key + "=" + Uri.EscapeDataString(parameters[key]);
                }
                // The file goes in the multipart body; every other field goes in the query string.
                byte[] bytes = new WebClient().UploadFile(Post.urlupload1 + query, "POST", txtFile.Text);
                Post.UploadReturn reply = JsonConvert.DeserializeObject<Post.UploadReturn>(Encoding.UTF8.GetString(bytes));
                // Success depends on the code in the reply body. A body that deserialises to null
                // counts as a failure.
                bool done = reply != null && reply.code == 200;
                MessageBox.Show(this, done ? PublicLanguage._UploadSucceeded : PublicLanguage._UploadFailed, PublicLanguage._Prompt);
                if (done)
                {
                    // OK is set only on success, so the caller can tell an upload from a cancel.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, network errors included, is logged and shown, and the dialog stays
                // open for another try.
                Tools.LogHelper.eventErrorLogUpdata("Upload", ex.Message);
                MessageBox.Show(this, PublicLanguage._UploadFailed + ": " + ex.Message, PublicLanguage._Prompt);
            }
        }

        private void InitializeComponent()
        {
            this.cbxType = new System.Windows.Forms.ComboBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxType.Location = new System.Drawing.Point(16, 16);
            this.cbxType.Size = new System.Drawing.Size(360, 23);
            this.txtName.Location = new System.Drawing.Point(16, 52);
            this.txtName.Size = new System.Drawing.Size(360, 23);
            this.txtFile.Location = new System.Drawing.Point(16, 88);
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(280, 23);
            this.btnBrowse.Location = new System.Drawing.Point(300, 86);
            this.btnBrowse.Size = new System.Drawing.Size(76, 26);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnUpload.Location = new System.Drawing.Point(266, 126);
            this.btnUpload.Size = new System.Drawing.Size(110, 30);
            this.btnUpload.Text = PublicLanguage._UploadTitle;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            this.ClientSize = new System.Drawing.Size(392, 170);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.cbxType, this.txtName, this.txtFile, this.btnBrowse, this.btnUpload });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Upload";
            this.ShowInTaskbar = false;
            this.Text = PublicLanguage._UploadTitle;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
