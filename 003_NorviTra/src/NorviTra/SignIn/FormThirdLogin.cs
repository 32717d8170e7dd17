/*
 * Shows a borderless dialog with an embedded browser that opens a WeChat ("WX") or QQ sign-in page
 * and waits for a redirect to an address carrying a "code=" query value. Each address the browser
 * reports is appended to addressList. Once a non-empty value is extracted, it is stored in code
 * and DialogResult becomes OK, which closes the form when it is shown modally. The close button
 * sets Cancel instead, leaving code as it was.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace NorviTra.SignIn
{
    public class FormThirdLogin : Form
    {
        /// <summary>
        /// Addresses are appended in arrival order, and duplicates are kept.
        /// </summary>
        public ArrayList addressList;
        private string thirdType;
        /// <summary>
        /// Starts empty and holds text only after a redirect has supplied a code.
        /// </summary>
        public string code; 
        private System.ComponentModel.IContainer components;
        private WebBrowser webBrowser1;
        private Button btnClose;
        private Panel panel1;

        /// <summary>
        /// The type selects the start page; any value other than "WX" or "QQ" leaves the browser
        /// without a URL.
        /// </summary>
        public FormThirdLogin(string type)
        {
            addressList = new ArrayList();
            code = "";
            components = null;
            this.thirdType = type;
            this.InitializeComponent();
            switch (thirdType)
            {
                case "WX":
                    this.webBrowser1.Url = new System.Uri(MultiLingual.Default.WeChatLoginCode);
                    break;
                case "QQ":
                    this.webBrowser1.Url = new System.Uri(MultiLingual.Default.QQLoginCode);
                    break;
            }
        }

        /// <summary>
        /// Applies the same WX extraction as the Navigated handler, but to the address about to
        /// load; QQ addresses are only recorded.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string s = e.Url.ToString();
            this.addressList.Add(s);
            switch (thirdType)
            {
                case "QQ":
                    break;
                case "WX":
                    if (s.Contains("?code="))
                    {
                        int startIndex = s.IndexOf("code=");
                        if (startIndex < 1)
                            return;
                        startIndex = startIndex + "code=".Length;
                        int pos = s.IndexOf("&");
                        if (startIndex > 0 && pos > 0)
                            this.code = s.Substring(startIndex, pos - startIndex);
                        // Returns OK only when code holds text, so a redirect without a value
                        // keeps the dialog open.
                        if (!string.IsNullOrEmpty(this.code))
                            this.DialogResult = DialogResult.OK;
                    }
                    break;
            }
        }

        /// <summary>
        /// Closing this way never touches code.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs after each page loads; unlike the WX branch, the QQ branch searches for '&amp;'
        /// only after the value and takes the rest of the address when none follows.
        /// </summary>
        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {

            string s = e.Url.ToString();
            this.addressList.Add(s);
            switch (thirdType)
            {
                case "QQ":
                    if (s.Contains("?code="))
                    {
                        int startIndex = s.IndexOf("code=");
                        if (startIndex < 1)
                            return;
                        startIndex = startIndex + "code=".Length;
                        // Takes everything after "code=" up to the next '&', so
                        // "...?code=abc&state=1" gives "abc".
                        int end = s.IndexOf('&', startIndex);
                        this.code = end < 0 ? s.Substring(startIndex) : s.Substring(startIndex, end - startIndex);
                        if (!string.IsNullOrEmpty(this.code))
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                    }

                    break;
                case "WX":
                    if (s.Contains("?code="))
                    {
                        int startIndex = s.IndexOf("code=");
                        if (startIndex < 1)
                            return;
                        startIndex = startIndex + "code=".Length;
                        int pos = s.IndexOf("&");
                        if (startIndex > 0 && pos > 0)
                            this.code = s.Substring(startIndex, pos - startIndex);
                        if (!string.IsNullOrEmpty(this.code))
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    break;
            }
        }

        /// <summary>
        /// Releases the designer container, if one exists, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A white panel fills the form inside one-pixel padding, so the blue-grey form colour
        /// shows as a thin border; Navigated is wired to the code-capturing handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.btnClose = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Bottom;
            this.webBrowser1.Location = new System.Drawing.Point(1, 43);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(496, 554);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = NorviTra.Properties.Resources.SignIn_Close_n;
            this.btnClose.BackgroundImageLayout = ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(465, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.TabIndex = 63;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(1);
            this.panel1.Size = new System.Drawing.Size(498, 598);
            this.panel1.TabIndex = 64;
            // 
            // FormThirdLogin
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(129, 146, 178);
            this.ClientSize = new System.Drawing.Size(500, 600);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormThirdLogin";
            this.Padding = new Padding(1);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormThirdLogin";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
