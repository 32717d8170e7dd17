using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Windows.Forms;
using MultiLingual;
using Newtonsoft.Json;
using PublicTool.HeplerClass;

namespace PublicTool.Forms
{
    /// <summary>
    /// Lists the websites of the tool website service (Default.ToolWebsite) and opens the chosen
    /// one in the browser.
    /// </summary>
    public class FormJumpTo : Form
    {
        private ListBox lstSites;
        private Button btnJumpTo;
        private Post.ToolWebsite sites;

        public FormJumpTo()
        {
            InitializeComponent();
            Load += FormJumpTo_Load;
        }

        private void FormJumpTo_Load(object sender, EventArgs e)
        {
            try
            {
                NameValueCollection parameters = new NameValueCollection();
                string timestamp = Post.GettimeStamp(DateTime.Now);
                // These field names and the language header differ from those built by
                // FCommonIconsII.PostValues.
                parameters["timestamp"] = timestamp;
                parameters["signature"] = Post.SHA(Post.GetStringMd5(Post.appID, timestamp, Post.appKey));
                parameters["appId"] = Post.appID;
                WebClient client = new WebClient();
                client.Headers.Add("zhpch_x_requested_language", Default._DefaultLanguage);
                byte[] bytes = client.UploadValues(Default.ToolWebsite, "POST", parameters);
                sites = JsonConvert.DeserializeObject<Post.ToolWebsite>(Encoding.UTF8.GetString(bytes));
                if (sites != null && sites.data != null)
                {
                    foreach (Post.StructData site in sites.data)
                    {
                        // Items are added in the order of sites.data, so the list index doubles as
                        // the index into sites.data when jumping.
                        lstSites.Items.Add(site.translate_name + "  " + site.address);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("FormJumpTo", ex.Message);
                // A network or parse failure leaves the list empty after the message.
                MessageBox.Show(this, PublicLanguage._NetError, PublicLanguage._Prompt);
            }
        }

        private void btnJumpTo_Click(object sender, EventArgs e)
        {
            // -1 when nothing is selected. A double-click on the empty list also lands here.
            if (lstSites.SelectedIndex < 0)
            {
                return;
            }
            try
            {
                // Starts the address with the shell's default handler, a browser for an http
                // address. A failure is logged and shown, and the form stays open.
                Process.Start(sites.data[lstSites.SelectedIndex].address);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("FormJumpTo", ex.Message);
                MessageBox.Show(this, ex.Message, PublicLanguage._Prompt);
            }
        }

        private void InitializeComponent()
        {
            this.lstSites = new System.Windows.Forms.ListBox();
            this.btnJumpTo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstSites
            // 
            this.lstSites.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.lstSites.Location = new System.Drawing.Point(16, 16);
            this.lstSites.Name = "lstSites";
            this.lstSites.Size = new System.Drawing.Size(368, 184);
            this.lstSites.DoubleClick += new System.EventHandler(this.btnJumpTo_Click);
            // 
            // btnJumpTo
            // 
            this.btnJumpTo.Location = new System.Drawing.Point(274, 210);
            this.btnJumpTo.Name = "btnJumpTo";
            this.btnJumpTo.Size = new System.Drawing.Size(110, 30);
            this.btnJumpTo.Text = PublicLanguage._JumpTo;
            this.btnJumpTo.Click += new System.EventHandler(this.btnJumpTo_Click);
            // 
            // FormJumpTo
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 254);
            this.Controls.Add(this.lstSites);
            this.Controls.Add(this.btnJumpTo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormJumpTo";
            this.ShowInTaskbar = false;
            this.Text = PublicLanguage._NorviTraJumpTo;
            this.ResumeLayout(false);
        }
    }
}
