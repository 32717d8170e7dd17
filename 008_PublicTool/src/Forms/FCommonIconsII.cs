using System;
using System.Collections.Specialized;
using System.Drawing;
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
    /// The icon library: its categories (Post.CommonIcons) on the left, the icons of the chosen one
    /// (Post.CommonIconItem) on the right. Clicking an icon downloads it and raises CloseEvent with
    /// the image file, then the window closes.
    /// </summary>
    public class FCommonIconsII : Form
    {
        /// <summary>
        /// tag is the local path of the chosen image file, the same string stored in the button's
        /// Tag.
        /// </summary>
        public delegate void CloseEventdl(string tag);

        /// <summary>Raised with the downloaded image file of the chosen icon.</summary>
        public event CloseEventdl CloseEvent;

        /// <summary>The language sent with the requests ("zh", "en").</summary>
        public string CurrentLanguage { get; set; }

        private TreeView tvClasses;
        private FlowLayoutPanel flpIcons;
        private ToolTip toolTip;

        public FCommonIconsII()
        {
            InitializeComponent();
            Load += FCommonIconsII_Load;
        }

        private void FCommonIconsII_Load(object sender, EventArgs e)
        {
            try
            {
                // The categories request sends only the signed fields that PostValues adds. A
                // reply without data leaves the tree empty.
                Post.NewRootIcon.Root classes = JsonConvert.DeserializeObject<Post.NewRootIcon.Root>(PostValues(Post.CommonIcons, new NameValueCollection()));
                if (classes == null || classes.data == null)
                {
                    return;
                }
                foreach (Post.NewRootIcon.DataItem item in classes.data)
                {
                    TreeNode node = tvClasses.Nodes.Add(item.name);
                    // AfterSelect reads this Tag back as the class_id of the icon request, for
                    // categories and sub-categories alike.
                    node.Tag = item.id;
                    if (item.son != null)
                    {
                        foreach (Post.NewRootIcon.SonItem son in item.son)
                        {
                            node.Nodes.Add(son.name).Tag = son.id;
                        }
                    }
                }
                tvClasses.ExpandAll();
                if (tvClasses.Nodes.Count > 0)
                {
                    // Setting SelectedNode raises AfterSelect, so the first category's icons are
                    // loaded as soon as the window opens.
                    tvClasses.SelectedNode = tvClasses.Nodes[0];
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("FCommonIconsII", ex.Message);
            }
        }

        /// <summary>Shows the icons of the chosen category (a category holds those of its sub-categories).</summary>
        private void tvClasses_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Cleared before the request, so a failed or empty reply leaves the panel empty rather
            // than showing the previous category's icons.
            flpIcons.Controls.Clear();
            try
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters["class_id"] = e.Node.Tag.ToString();
                parameters["page"] = "1";
                // Only page 1 is requested, so at most 100 icons of a category are shown.
                parameters["size"] = "100";
                Post.Root icons = JsonConvert.DeserializeObject<Post.Root>(PostValues(Post.CommonIconItem, parameters));
                if (icons == null || icons.data == null)
                {
                    return;
                }
                foreach (Post.DataItem1 icon in icons.data)
                {
                    // The file is named by icon id plus the extension of the URL's path. For
                    // example, id 12 with ".../a.png" gives Template\icons\12.png.
                    string file = AppDomain.CurrentDomain.BaseDirectory + "Template\\icons\\" + icon.id + Path.GetExtension(new Uri(icon.url).LocalPath);
                    // An existing file is reused without downloading, so an image changed on the
                    // server under the same id is not fetched again.
                    if (!File.Exists(file) && !HttpDown.HttpDownload(icon.url, file))
                    {
                        // An icon whose download fails gets no button.
                        continue;
                    }
                    Button button = new Button();
                    button.Size = new Size(64, 64);
                    button.FlatStyle = FlatStyle.Flat;
                    button.FlatAppearance.BorderSize = 0;
                    button.BackgroundImage = HttpDown.ReadImageFile(file);
                    button.BackgroundImageLayout = ImageLayout.Zoom;
                    button.Tag = file;
                    button.Click += Icon_Click;
                    toolTip.SetToolTip(button, icon.name);
                    flpIcons.Controls.Add(button);
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("FCommonIconsII", ex.Message);
            }
        }

        private void Icon_Click(object sender, EventArgs e)
        {
            // Handlers run before Close, while the form is still open.
            CloseEvent?.Invoke(((Button)sender).Tag.ToString());
            Close();
        }

        /// <summary>Posts the signed fields of Post.PostStruct with the parameters and returns the reply.</summary>
        private string PostValues(string url, NameValueCollection parameters)
        {
            Post.PostStruct postStruct = new Post.PostStruct();
            postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            postStruct.appid = Post.appID;
            postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
            // Every public field of PostStruct is added under its own name into the caller's
            // collection. Add appends, so a name already present ends up with two values.
            foreach (FieldInfo info in postStruct.GetType().GetFields())
            {
                parameters.Add(info.Name, info.GetValue(postStruct).ToString());
            }
            WebClient client = new WebClient();
            // An empty header is sent when no language was set.
            client.Headers.Add("language", CurrentLanguage ?? "");
            return Encoding.UTF8.GetString(client.UploadValues(url, "POST", parameters));
        }

        private void InitializeComponent()
        {
            this.tvClasses = new System.Windows.Forms.TreeView();
            this.flpIcons = new System.Windows.Forms.FlowLayoutPanel();
            this.toolTip = new System.Windows.Forms.ToolTip();
            this.SuspendLayout();
            // 
            // tvClasses
            // 
            this.tvClasses.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvClasses.HideSelection = false;
            this.tvClasses.Name = "tvClasses";
            this.tvClasses.Size = new System.Drawing.Size(140, 320);
            this.tvClasses.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvClasses_AfterSelect);
            // 
            // flpIcons
            // 
            this.flpIcons.AutoScroll = true;
            this.flpIcons.BackColor = System.Drawing.Color.White;
            this.flpIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpIcons.Name = "flpIcons";
            // 
            // FCommonIconsII
            // 
            this.ClientSize = new System.Drawing.Size(440, 320);
            this.Controls.Add(this.flpIcons);
            this.Controls.Add(this.tvClasses);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FCommonIconsII";
            this.ShowInTaskbar = false;
            this.Text = PublicLanguage._SelectPicture;
            this.ResumeLayout(false);
        }
    }
}
