using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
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
    /// The signed-in user's cloud templates: the folders on the left, the templates of the chosen
    /// folder (or of a search) on the right. A new folder and the upload of a label file go to the
    /// cloud; opening a template downloads it, and Path then names the downloaded file.
    /// </summary>
    public class CloudShareTemplates : Form
    {
        private readonly string userId;
        private List<Post.FolderClass> folders = new List<Post.FolderClass>();
        private List<Post.DataItem1> templates = new List<Post.DataItem1>();

        private ListBox lstFolders;
        private ListView lvTemplates;
        private TextBox txtSearch;
        private Button btnNewFolder;
        private Button btnUpload;
        private Button btnOpen;

        public CloudShareTemplates(string userid)
        {
            userId = userid;
            InitializeComponent();
            // The folders are loaded on Load, so Currentlang set after construction is used.
            Load += delegate { RefreshFolders(); };
        }

        /// <summary>The language sent with the requests ("zh", "en").</summary>
        public string Currentlang { get; set; }

        /// <summary>The downloaded file of the opened template.</summary>
        public string Path { get; set; }

        private int SelectedFolder
        {
            // With no folder chosen, folder 0 is used as class_id.
            get { return lstFolders.SelectedIndex < 0 ? 0 : folders[lstFolders.SelectedIndex].FGuid; }
        }

        /// <summary>Lists the user's folders and keeps the chosen one chosen.</summary>
        private void RefreshFolders()
        {
            // Read before the list is cleared, since clearing resets the selection to -1.
            int selected = SelectedFolder;
            try
            {
                Post.NewRoot.Root reply = JsonConvert.DeserializeObject<Post.NewRoot.Root>(PostValues(Post.urlCloudTemplateFolderList, new NameValueCollection()));
                // The lists are cleared only after a reply is read. A failed request throws first
                // and keeps the old lists.
                folders.Clear();
                lstFolders.Items.Clear();
                if (reply == null || reply.data == null)
                {
                    return;
                }
                foreach (Post.NewRoot.DataItem1 item in reply.data)
                {
                    folders.Add(new Post.FolderClass { FGuid = item.id, FName = item.name, Count = item.data == null ? 0 : item.data.Count });
                    lstFolders.Items.Add(string.Format("{0} ({1})", item.name, item.data == null ? 0 : item.data.Count));
                }
                // Re-selects the earlier folder by id, or else the first folder. After the clear,
                // SelectedIndex is -1, so setting it always raises SelectedIndexChanged, which
                // lists that folder's templates.
                int index = folders.FindIndex(f => f.FGuid == selected);
                if (lstFolders.Items.Count > 0)
                {
                    lstFolders.SelectedIndex = index < 0 ? 0 : index;
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("CloudShareTemplates", ex.Message);
                MessageBox.Show(this, PublicLanguage._NetError, PublicLanguage._Prompt);
            }
        }

        private void lstFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters["class_id"] = SelectedFolder.ToString();
            ShowTemplates(Post.urlCloudTemplateList, parameters);
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A search runs only on Enter.
            if (e.KeyChar != '\r')
            {
                return;
            }
            // An empty search shows the chosen folder's templates again.
            if (txtSearch.Text.Trim() == "")
            {
                lstFolders_SelectedIndexChanged(null, null);
                return;
            }
            NameValueCollection parameters = new NameValueCollection();
            parameters["q"] = txtSearch.Text.Trim();
            ShowTemplates(Post.urlCloudTemplateSearchList, parameters);
        }

        /// <summary>Lists the templates that the list or search address returns.</summary>
        private void ShowTemplates(string url, NameValueCollection parameters)
        {
            lvTemplates.Items.Clear();
            templates.Clear();
            try
            {
                // Only the first page of up to 100 templates is asked for.
                parameters["page"] = "1";
                parameters["size"] = "100";
                Post.Root1 reply = JsonConvert.DeserializeObject<Post.Root1>(PostValues(url, parameters));
                if (reply == null || reply.data == null || reply.data.list == null)
                {
                    return;
                }
                foreach (Post.DataItem1 item in reply.data.list)
                {
                    // templates and the view's rows are filled in step. btnOpen_Click relies on a
                    // row's index being its index in templates.
                    templates.Add(item);
                    lvTemplates.Items.Add(new ListViewItem(new[] { item.name, item.size, item.add_time.ToString("yyyy-MM-dd HH:mm") }));
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the view stays empty.
                Tools.LogHelper.eventErrorLogUpdata("CloudShareTemplates", ex.Message);
            }
        }

        private void btnNewFolder_Click(object sender, EventArgs e)
        {
            using (FCloudCreateEditII create = new FCloudCreateEditII())
            {
                create.FormText = PublicLanguage._CloudTemplatesNewCreateFolder;
                create.IsCreate = true;
                create.IsShowCombobox = false;
                create.folders = folders;
                create.StartPosition = FormStartPosition.CenterParent;
                if (create.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Names are compared exactly, including case, against the folders listed last.
                if (folders.Exists(f => f.FName == create.txtfoldername))
                {
                    MessageBox.Show(this, PublicLanguage._CloudTemplatesAddFolderConfirmation2, PublicLanguage._Prompt);
                    return;
                }
                NameValueCollection parameters = new NameValueCollection();
                parameters["name"] = create.txtfoldername;
                Post.UploadReturn reply = JsonConvert.DeserializeObject<Post.UploadReturn>(PostValues(Post.urlCloudTemplateAddFolder, parameters));
                MessageBox.Show(this, reply != null && reply.code == 200 ? PublicLanguage._ExecuteSucc : PublicLanguage._ExecFailure, PublicLanguage._Prompt);
                // The list is refreshed even when the add failed. The new folder is then chosen by
                // name if it is there.
                RefreshFolders();
                int index = folders.FindIndex(f => f.FName == create.txtfoldername);
                if (index >= 0)
                {
                    lstFolders.SelectedIndex = index;
                }
            }
        }

        /// <summary>Uploads a label file the user picks into the chosen folder.</summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (lstFolders.SelectedIndex < 0)
            {
                MessageBox.Show(this, PublicLanguage._CloudTemplatesAddFolderConfirmation, PublicLanguage._Prompt);
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = PublicLanguage._UploadTitle;
                // The label types, then all files. For example
                // "*{Suffix};*{OldSuffix}|*{Suffix};*{OldSuffix}|*.*|*.*".
                dialog.Filter = string.Format("*{0};*{1}|*{0};*{1}|*.*|*.*", Default.Suffix, Default.OldSuffix);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    NameValueCollection parameters = new NameValueCollection();
                    parameters["class_id"] = SelectedFolder.ToString();
                    // The name is sent without its extension.
                    parameters["name"] = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
                    string query = "";
                    // Signed adds its fields to parameters itself and returns the same collection,
                    // so parameters[key] also reads the signed values. Each value is escaped; the
                    // first pair starts with "?" and the rest with "&".
                    foreach (string key in Signed(parameters).AllKeys)
                    {
                        query += (query == "" ? "?" : "&") + key + "=" + Uri.EscapeDataString(parameters[key]);
                    }
                    WebClient client = new WebClient();
                    client.Headers.Add("language", Currentlang ?? "");
                    byte[] bytes = client.UploadFile(Post.urlCloudTemplateAddFile + query, "POST", dialog.FileName);
                    Post.UploadReturn reply = JsonConvert.DeserializeObject<Post.UploadReturn>(Encoding.UTF8.GetString(bytes));
                    MessageBox.Show(this, reply != null && reply.code == 200 ? PublicLanguage._UploadSucceeded : PublicLanguage._UploadFailed, PublicLanguage._Prompt);
                }
                catch (Exception ex)
                {
                    Tools.LogHelper.eventErrorLogUpdata("CloudShareTemplates", ex.Message);
                    MessageBox.Show(this, PublicLanguage._UploadFailed + ": " + ex.Message, PublicLanguage._Prompt);
                }
                // Refreshed after success or failure, so the folder counts follow the cloud.
                RefreshFolders();
            }
        }

        /// <summary>Downloads the chosen template and returns it.</summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (lvTemplates.SelectedIndices.Count == 0)
            {
                MessageBox.Show(this, PublicLanguage._FileHint, PublicLanguage._Prompt);
                return;
            }
            Post.DataItem1 item = templates[lvTemplates.SelectedIndices[0]];
            // Saved under Template\cloud in the application folder, named after the last segment
            // of the address path.
            string file = AppDomain.CurrentDomain.BaseDirectory + "Template\\cloud\\" + System.IO.Path.GetFileName(new Uri(item.file_pc).LocalPath);
            if (!HttpDown.HttpDownload(item.file_pc, file))
            {
                MessageBox.Show(this, PublicLanguage._DownloadFailed, PublicLanguage._Prompt);
                return;
            }
            Path = file;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The parameters with the user and the signed fields of Post.PostStruct.</summary>
        private NameValueCollection Signed(NameValueCollection parameters)
        {
            Post.PostStruct postStruct = new Post.PostStruct();
            postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            postStruct.appid = Post.appID;
            postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
            foreach (FieldInfo info in postStruct.GetType().GetFields())
            {
                parameters[info.Name] = info.GetValue(postStruct).ToString();
            }
            parameters["user_id"] = userId;
            return parameters;
        }

        private string PostValues(string url, NameValueCollection parameters)
        {
            WebClient client = new WebClient();
            client.Headers.Add("language", Currentlang ?? "");
            // The signed parameters are posted form-encoded, and the reply is read as UTF-8.
            return Encoding.UTF8.GetString(client.UploadValues(url, "POST", Signed(parameters)));
        }

        private void InitializeComponent()
        {
            this.lstFolders = new System.Windows.Forms.ListBox();
            this.lvTemplates = new System.Windows.Forms.ListView();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnNewFolder = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(196, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(392, 23);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // lstFolders
            // 
            this.lstFolders.Location = new System.Drawing.Point(12, 12);
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.Size = new System.Drawing.Size(170, 340);
            this.lstFolders.SelectedIndexChanged += new System.EventHandler(this.lstFolders_SelectedIndexChanged);
            // 
            // lvTemplates
            // 
            this.lvTemplates.Columns.Add(PublicLanguage._CloudTemplates, 200);
            this.lvTemplates.Columns.Add(PublicLanguage._Size, 80);
            this.lvTemplates.Columns.Add("", 120);
            this.lvTemplates.FullRowSelect = true;
            this.lvTemplates.HideSelection = false;
            this.lvTemplates.Location = new System.Drawing.Point(196, 44);
            this.lvTemplates.MultiSelect = false;
            this.lvTemplates.Name = "lvTemplates";
            this.lvTemplates.Size = new System.Drawing.Size(392, 308);
            this.lvTemplates.View = System.Windows.Forms.View.Details;
            this.lvTemplates.DoubleClick += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.Location = new System.Drawing.Point(12, 364);
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.Size = new System.Drawing.Size(170, 30);
            this.btnNewFolder.Text = PublicLanguage._CloudTemplatesNewCreateFolder;
            this.btnNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(318, 364);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(110, 30);
            this.btnUpload.Text = PublicLanguage._UploadTitle;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.ForeColor = System.Drawing.Color.White;
            this.btnOpen.Location = new System.Drawing.Point(432, 364);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(156, 30);
            this.btnOpen.Text = PublicLanguage._DoubleClickEdit;
            this.btnOpen.UseVisualStyleBackColor = false;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // CloudShareTemplates
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(600, 406);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lstFolders);
            this.Controls.Add(this.lvTemplates);
            this.Controls.Add(this.btnNewFolder);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnOpen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudShareTemplates";
            this.ShowInTaskbar = false;
            this.Text = PublicLanguage._CloudTemplates;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
