using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace NorviTra.SignIn
{
    /// <summary>
    /// Shown when a WeChat or QQ login finds its openid bound to no account: the user signs in with
    /// an existing account (e-mail or phone and password), which binds the openid to it and logs in.
    /// </summary>
    public class FormBindAccount : Form
    {
        /// <summary>"wechat" or "qq", as FormLogIn names the third party.</summary>
        public string thirdType;
        public string openId;

        private TextBox tbxAccount;
        private TextBox tbxPassword;
        private Button btnBind;
        private Button btnClose;
        private Label lbTitle;

        public FormBindAccount()
        {
            InitializeComponent();
            MultiLingual.Localization.RefreshFormLanguage(this);
        }

        /// <summary>
        /// Checks run before the timestamp and signature are made, so an empty account or a bad
        /// password length never reaches the server.
        /// </summary>
        private void btnBind_Click(object sender, EventArgs e)
        {
            try
            {
                string account = tbxAccount.Text.Trim();
                SignInHelper.Struct.BindThird bind = new SignInHelper.Struct.BindThird();
                bind.fun = "member.bindThird";
                bind.requestType = "info";
                bind.appId = SignInHelper.Struct.appId;
                // Any value other than "qq" counts as WeChat and sends 1.
                bind.third_type = thirdType == "qq" ? 2 : 1;
                bind.openid = openId;
                bind.email = SignInHelper.Public.IsEmail(account) ? account : "";
                bind.phone = SignInHelper.Public.IsPhoneNumber(account) ? account : "";
                // "0" marks an e-mail account, "1" a phone account.
                bind.accountType = bind.email != "" ? "0" : "1";
                bind.password = tbxPassword.Text;
                // Set before the signing loop, because every field goes through ToString there and
                // a null would throw.
                bind.signature = "";
                if (bind.email == "" && bind.phone == "")
                {
                    MessageBox.Show(MultiLingual.PublicLanguage._Petca);
                    return;
                }
                // Allowed length is 6 to 16 characters, inclusive.
                if (bind.password.Length < 6 || bind.password.Length > 16)
                {
                    MessageBox.Show(MultiLingual.PublicLanguage._Plsbb);
                    return;
                }
                bind.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                SortedDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
                // Signs all public fields sorted by name, but requestType's slot carries appSecret
                // instead. So the secret is signed and never sent, and requestType is sent but not
                // signed.
                foreach (System.Reflection.FieldInfo fieldeInfo in bind.GetType().GetFields())
                {
                    if (fieldeInfo.Name == "requestType")
                    {
                        sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                    }
                    else
                    {
                        sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(bind).ToString());
                    }
                }
                bind.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));
                NameValueCollection para = new NameValueCollection();
                // Sends every field, now including the computed signature.
                foreach (System.Reflection.FieldInfo fieldeInfo in bind.GetType().GetFields())
                {
                    para.Add(fieldeInfo.Name, fieldeInfo.GetValue(bind).ToString());
                }
                WebClient client = new WebClient();
                client.Headers.Add("AcceptLanguage", SignInHelper.LanguageAdmin.LanguageMappingTable(SignInHelper.LanguageAdmin._DefaultLanguage));
                byte[] page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
                SignInHelper.Json.BindThirdAccount reply = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.BindThirdAccount>(Encoding.UTF8.GetString(page));
                // Only code 200 fills the shared session values and closes with OK. Any other code
                // shows the server's reason and leaves the form open.
                if (reply.ResultCode == 200)
                {
                    SignInHelper.Public.userId = reply.data.userid;
                    SignInHelper.Public.head_pic = reply.data.head_pic;
                    SignInHelper.Public.token = reply.data.token;
                    SignInHelper.Public.phone = reply.data.phone;
                    SignInHelper.Public.email = reply.data.email;
                    SignInHelper.Public.userName = reply.data.username;
                    SignInHelper.Struct.accountNumber = account;
                    Tools.LogHelper.eventLogUpdata(thirdType + "绑定账号", account);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(reply.Reason);
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("错误日志", ex.Message);
                MessageBox.Show(ex.Message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lbTitle = new System.Windows.Forms.Label();
            this.tbxAccount = new System.Windows.Forms.TextBox();
            this.tbxPassword = new System.Windows.Forms.TextBox();
            this.btnBind = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Font = new System.Drawing.Font("Microsoft YaHei", 12F);
            this.lbTitle.Location = new System.Drawing.Point(40, 20);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(280, 30);
            this.lbTitle.Text = MultiLingual.PublicLanguage._SignIn;
            // 
            // tbxAccount
            // 
            this.tbxAccount.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.tbxAccount.Location = new System.Drawing.Point(40, 64);
            this.tbxAccount.Name = "tbxAccount";
            this.tbxAccount.Size = new System.Drawing.Size(280, 25);
            this.tbxAccount.TabIndex = 0;
            // 
            // tbxPassword
            // 
            this.tbxPassword.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.tbxPassword.Location = new System.Drawing.Point(40, 104);
            this.tbxPassword.Name = "tbxPassword";
            this.tbxPassword.PasswordChar = '*';
            this.tbxPassword.Size = new System.Drawing.Size(280, 25);
            this.tbxPassword.TabIndex = 1;
            // 
            // btnBind
            // 
            this.btnBind.BackColor = SignInHelper.Struct.BackgroundColor;
            this.btnBind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBind.ForeColor = System.Drawing.Color.White;
            this.btnBind.Location = new System.Drawing.Point(40, 150);
            this.btnBind.Name = "btnBind";
            this.btnBind.Size = new System.Drawing.Size(280, 36);
            this.btnBind.TabIndex = 2;
            this.btnBind.Text = MultiLingual.PublicLanguage._SignIn;
            this.btnBind.UseVisualStyleBackColor = false;
            this.btnBind.Click += new System.EventHandler(this.btnBind_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = NorviTra.Properties.Resources.SignIn_Close_n;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(326, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.TabIndex = 3;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormBindAccount
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 210);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.tbxAccount);
            this.Controls.Add(this.tbxPassword);
            this.Controls.Add(this.btnBind);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormBindAccount";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
