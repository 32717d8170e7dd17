using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MultiLingual;
using Newtonsoft.Json;
using PublicTool.HeplerClass;

namespace PublicTool.Forms
{
    /// <summary>
    /// The signed-in user's cloud data: the files of one kind (FileType 0 label, 1 image,
    /// 2 Excel). Choosing a file downloads it; uploading a local file puts it into the cloud and
    /// chooses it. ReturnFilePath then names the local file, ReturnHttpFilePath its address.
    /// </summary>
    public class CloudData : Form
    {
        private readonly string userId;
        private List<Post.DataItem1> files = new List<Post.DataItem1>();

        private ListView lvFiles;
        private Button btnUpload;
        private Button btnOK;
        private Button btnCancel;

        public CloudData(string userid)
        {
            userId = userid;
            InitializeComponent();
            // The list is loaded on Load, so FileType and Currentlang set after construction still
            // take effect.
            Load += delegate { RefreshFiles(); };
        }

        /// <summary>The language sent with the requests.</summary>
        public string Currentlang { get; set; }

        /// <summary>0 label, 1 image, 2 Excel.</summary>
        public int FileType { get; set; }

        public string ReturnFilePath { get; set; }

        public string ReturnHttpFilePath { get; set; }

        /// <summary>The file name extensions of FileType.</summary>
        private string[] Extensions
        {
            get
            {
                switch (FileType)
                {
                    case 0:
                        return new[] { Default.Suffix, Default.OldSuffix };
                    case 1:
                        return new[] { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };
                    default:
                        return new[] { ".xls", ".xlsx" };
                }
            }
        }

        /// <summary>Lists the user's cloud files of FileType.</summary>
        private void RefreshFiles()
        {
            lvFiles.Items.Clear();
            files.Clear();
            try
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters["page"] = "1";
                // Only the first page of up to 100 files is asked for.
                parameters["size"] = "100";
                Post.Root1 reply = JsonConvert.DeserializeObject<Post.Root1>(Encoding.UTF8.GetString(NewClient().UploadValues(Post.CloudData, "POST", Signed(parameters))));
                if (reply == null || reply.data == null || reply.data.list == null)
                {
                    // A reply without a list leaves the view empty and shows no message.
                    return;
                }
                // The extension is taken from the file's address and lower-cased, so ".PNG"
                // matches ".png". A null address has no extension and is skipped.
                foreach (Post.DataItem1 item in reply.data.list.Where(f => Extensions.Contains(System.IO.Path.GetExtension(f.file_pc ?? "").ToLower())))
                {
                    // files and the view's rows are filled in step. btnOK_Click relies on a row's
                    // index being its index in files.
                    files.Add(item);
                    lvFiles.Items.Add(new ListViewItem(new[] { item.name, item.size, item.add_time.ToString("yyyy-MM-dd HH:mm") }));
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("CloudData", ex.Message);
                MessageBox.Show(this, PublicLanguage._NetError, PublicLanguage._Prompt);
            }
        }

        /// <summary>Downloads the chosen file and returns it.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lvFiles.SelectedIndices.Count == 0)
            {
                MessageBox.Show(this, PublicLanguage._FileHint, PublicLanguage._Prompt);
                return;
            }
            Post.DataItem1 item = files[lvFiles.SelectedIndices[0]];
            // The file is saved under the application folder with the last segment of the address
            // path as its name. For example, ".../x/a.png" becomes "a.png".
            string file = AppDomain.CurrentDomain.BaseDirectory + "PrinterSetting\\Thumbnails\\Cloud\\Test\\" + System.IO.Path.GetFileName(new Uri(item.file_pc).LocalPath);
            if (!HttpDown.HttpDownload(item.file_pc, file))
            {
                MessageBox.Show(this, PublicLanguage._DownloadFailed, PublicLanguage._Prompt);
                return;
            }
            ReturnFilePath = file;
            ReturnHttpFilePath = item.file_pc;
            DialogResult = DialogResult.OK;
        }

        /// <summary>Uploads a local file of FileType to the cloud and returns it.</summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = PublicLanguage._UploadTitle;
                string patterns = string.Join(";", Extensions.Select(x => "*" + x));
                // A filter takes description|pattern pairs, and the patterns serve as both. For
                // example "*.xls;*.xlsx|*.xls;*.xlsx".
                dialog.Filter = patterns + "|" + patterns;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    NameValueCollection parameters = new NameValueCollection();
                    parameters["name"] = System.IO.Path.GetFileName(dialog.FileName);
                    WebClient client = NewClient();
                    // The signed fields go in the query string because the request body carries
                    // the file.
                    client.QueryString = Signed(parameters);
                    Post.UploadReturn reply = JsonConvert.DeserializeObject<Post.UploadReturn>(Encoding.UTF8.GetString(client.UploadFile(Post.CloudDataAddFile, "POST", dialog.FileName)));
                    // The list is refreshed before the lookup so the new file is in files. It is
                    // matched by its id against the id in reply.data.
                    RefreshFiles();
                    Post.DataItem1 item = files.Find(f => reply != null && f.id.ToString() == reply.data);
                    if (reply == null || reply.code != 200 || item == null)
                    {
                        MessageBox.Show(this, PublicLanguage._UploadFailed, PublicLanguage._Prompt);
                        return;
                    }
                    // The picked local file is returned directly; no downloaded copy is made.
                    ReturnFilePath = dialog.FileName;
                    ReturnHttpFilePath = item.file_pc;
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    Tools.LogHelper.eventErrorLogUpdata("CloudData", ex.Message);
                    MessageBox.Show(this, PublicLanguage._UploadFailed + ": " + ex.Message, PublicLanguage._Prompt);
                }
            }
        }

        /// <summary>The parameters with the user and the signed fields of Post.PostStruct.</summary>
        private NameValueCollection Signed(NameValueCollection parameters)
        {
            Post.PostStruct postStruct = new Post.PostStruct();
            // A new time stamp and signature are made for every request.
            postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            postStruct.appid = Post.appID;
            postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
            // Every public field of PostStruct becomes a parameter under the field's name.
            foreach (FieldInfo info in postStruct.GetType().GetFields())
            {
                parameters[info.Name] = info.GetValue(postStruct).ToString();
            }
            parameters["user_id"] = userId;
            return parameters;
        }

        private WebClient NewClient()
        {
            WebClient client = new WebClient();
            // The header is always sent, and is empty when Currentlang is null.
            client.Headers.Add("language", Currentlang ?? "");
            return client;
        }

        private void InitializeComponent()
        {
            this.lvFiles = new System.Windows.Forms.ListView();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lvFiles.Location = new System.Drawing.Point(12, 12);
            this.lvFiles.Size = new System.Drawing.Size(496, 300);
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Columns.Add("", 280);
            this.lvFiles.Columns.Add("", 80);
            this.lvFiles.Columns.Add("", 120);
            this.lvFiles.DoubleClick += new System.EventHandler(this.btnOK_Click);
            this.btnUpload.Location = new System.Drawing.Point(12, 324);
            this.btnUpload.Size = new System.Drawing.Size(120, 30);
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            this.btnOK.Location = new System.Drawing.Point(300, 324);
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(408, 324);
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 366);
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Load += delegate
            {
                this.Text = PublicLanguage._CloudData;
                this.btnUpload.Text = PublicLanguage._UploadTitle;
                this.btnCancel.Text = PublicLanguage._Cancel;
            };
            this.ResumeLayout(false);
        }
    }
}
