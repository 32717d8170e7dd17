/*
 * Runs a borderless sign-in dialog that accepts an email or phone number with a password, a phone
 * number with an SMS code, or a third-party login through a child dialog. Each request fills a
 * SignInHelper.Struct value and signs it: its public fields are sorted by name, the app secret
 * replaces requestType, and the joined text is hashed. Every field is then posted as a form to
 * MultiLingual.Default.RegisterURL. A successful reply copies the user's details into static
 * SignInHelper.Public fields, GetUserInfo then refines the user name, and the form closes with
 * DialogResult.OK. The remember-password and automatic-logon choices are kept in an ini file
 * beside the program, with the password protected for the current user. The text boxes use their
 * Tag as a "true"/"false" flag that tells real input from placeholder text, and the Enter, Leave
 * and show-password handlers all read it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace NorviTra.SignIn
{
    /// <summary>
    /// Modal sign-in window. ShowDialog returns OK only after a login path or the account-binding
    /// dialog succeeds; closing it any other way gives Cancel.
    /// </summary>
    public class FormLogIn : Form
    {
        /// <summary>
        /// True selects account-and-password mode and false selects SMS-code mode. btnSignIn_Click,
        /// setUI and the text box Enter/Leave handlers all branch on it, and only the constructor
        /// and the two tab buttons set it.
        /// </summary>
        bool passwordLogin;
        /// <summary>
        /// Text colours for the chosen and unchosen mode tab, applied in setUI. They match the
        /// designer's starting colours for the two tab buttons.
        /// </summary>
        Color colorSelect;
        Color colorUnselect;
        /// <summary>
        ///  Verification code.
        /// </summary>
        string code;
        /// <summary>
        /// Provider chosen by the last third-party button, "wechat" or "qq". thirdLogin maps it to
        /// the dialog argument and the numeric third_type. btnVerifyCode_Click also passes it to
        /// Validate, where it holds "wechat" unless the other provider button was pressed.
        /// </summary>
        string thirdType;

        /// <summary>
        /// Request values for the two password logins, rebuilt on each attempt. Their signature is
        /// set to an empty string first, because the signing loop calls ToString on every field
        /// value and a null would throw.
        /// </summary>
        SignInHelper.Struct.SignInEmail signInEmail;
        SignInHelper.Struct.SignIn signInPhone;
        /// <summary>
        /// Kept across calls: Init fills its fixed fields once, and GetUserInfo sets the timestamp,
        /// userId and signature each time it runs.
        /// </summary>
        SignInHelper.Struct.GetUserInfo getUserInfo;
        /// <summary>
        /// Full path of the ini file. It holds the remember-password flag (key "Password"),
        /// automatic logon ("Logon"), the saved account ("ActiveNumber") and the protected password
        /// ("ActivePassword").
        /// </summary>
        string AccountPassword;

        /// <summary>
        /// Designer container for non-visual components; Dispose releases it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnPasswordLogin;
        private System.Windows.Forms.Button btnSMSLogin;
        /// <summary>
        /// Two-pixel underline that setUI moves under the selected mode tab.
        /// </summary>
        private System.Windows.Forms.Panel plLine;
        /// <summary>
        /// Holds the account: an email or phone number in password mode, or a phone number in SMS
        /// mode. Its Tag is the placeholder flag.
        /// </summary>
        private System.Windows.Forms.TextBox tbxPhoneNumber;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Holds the password in password mode or the SMS code in SMS mode. It is masked with '*'
        /// only while its Tag says it holds real input.
        /// </summary>
        private System.Windows.Forms.TextBox tbxPassword;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWeChatLogin;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel plLineLeft;
        private System.Windows.Forms.Button btnSignIn;
        private System.Windows.Forms.Button btnQQLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnForgetPassword;
        private System.Windows.Forms.Button btnEmailRegister;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox cbxRememberPassword;
        /// <summary>
        /// Show/hide toggle. Its Tag, "false" at start, records the current state and flips on each
        /// click.
        /// </summary>
        private System.Windows.Forms.Button btnPasswordControl;
        /// <summary>
        /// Send-code button. Its Tag is "true" while a new code may be requested and "false" during
        /// the countdown run by Timer.
        /// </summary>
        private System.Windows.Forms.Button btnVerifyCode;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox cbxAutomaticLogon;


        /// <summary>
        /// Fields are set before InitializeComponent, and the designer text is localized next. Init
        /// runs last, so its placeholders and remembered values overwrite what the first two steps
        /// put into the controls.
        /// </summary>
        public FormLogIn()
        {
            // The form starts in password mode, and setUI, called from Init, lays it out that way.
            passwordLogin = true;
            colorSelect = Color.FromArgb(0, 53, 145);
            colorUnselect = Color.FromArgb(26, 29, 33);
            // Verification code.
            code = "";
            thirdType = "wechat";
            // Resolved against the application base directory, so the ini location does not depend
            // on the working directory.
            AccountPassword = AppDomain.CurrentDomain.BaseDirectory + @"Main\AccountPassword.ini";
            InitializeComponent();
            ChangeLang();
            Init();
        }

        /// <summary>
        /// Localize window controls;
        /// </summary>
        private void ChangeLang()
        {
            MultiLingual.Localization.RefreshFormLanguage(this);
        }
        /// <summary>
        /// Prepares the starting state in this order: the mode layout, then the remembered account
        /// data from the ini file, then the fixed user-info request fields.
        /// </summary>
        private void Init()
        {
            // setUI must run first. In password mode it resets both boxes to placeholders and
            // unchecks both check boxes, and the remembered values below then replace that state.
            setUI();
            bool checkbxRememberPasswordState = false;
            bool checkbxAutomaticLogonState = false;
            // A missing key, or any text that is not a bool spelling, leaves the flag false.
            // TryParse ignores case, so both "true" written by SetCheckBoxStates and "True"
            // written by the sign-in paths read back.
            bool.TryParse(SignInHelper.LanguageAdmin.Read(AccountPassword, "Password", ""), out checkbxRememberPasswordState);
            bool.TryParse(SignInHelper.LanguageAdmin.Read(AccountPassword, "Logon", ""), out checkbxAutomaticLogonState);

            if (checkbxRememberPasswordState)
            {
                cbxRememberPassword.Checked = true;
                // Remembered text counts as real input, so it starts masked.
                tbxPassword.PasswordChar = '*';
                tbxPhoneNumber.Text = SignInHelper.LanguageAdmin.Read(AccountPassword, "ActiveNumber", "");
                // The password is kept protected for this Windows user; one kept in plain text
                // by an earlier version is not read and has to be typed again.
                try { tbxPassword.Text = LogIn.RememberedPassword(); }
                catch (Exception) { tbxPassword.Text = ""; }
                // Tag "true" stops Txt_Enter from clearing the loaded values and lets the
                // show-password toggle mask the password.
                tbxPassword.Tag = tbxPhoneNumber.Tag = "true";
                tbxPassword.ForeColor = tbxPhoneNumber.ForeColor = Color.Black;
            }
            else
            {
                // Placeholder state: localized hint text in light grey with Tag "false", which
                // Txt_Enter clears on first focus.
                tbxPhoneNumber.Text = MultiLingual.PublicLanguage._Account; tbxPhoneNumber.ForeColor = Color.LightGray; tbxPhoneNumber.Tag = "false";
                tbxPassword.Text = MultiLingual.PublicLanguage._Password; tbxPassword.ForeColor = Color.LightGray; tbxPassword.Tag = "false";
            }
            // Set after the remember-password box. Checking this box raises
            // cbxAutomaticLogon_CheckedChanged, which also checks remember password. A stored
            // Logon of true with Password false therefore shows both boxes checked while the
            // account fields stay as placeholders.
            cbxAutomaticLogon.Checked = checkbxAutomaticLogonState;


            // The user-info request's fixed fields are set once here. The signature starts empty,
            // so the first signing pass has no null to call ToString on.
            getUserInfo.fun = "user.info";
            getUserInfo.requestType = "info";
            getUserInfo.appId = SignInHelper.Struct.appId;
            getUserInfo.signature = "";
        }
        private void FormLogIn_Load(object sender, EventArgs e)
        {
            // 67 is lbTitle's designer width, so the default text leaves the label where it is. A
            // localized title 101 wide gives (67 - 101) / 2 = -17, which shifts the label 17
            // pixels left and keeps its centre where the designer placed it.
            int screenWidth = 67;
            int deviation = (screenWidth - lbTitle.Size.Width) / 2;
            int x = lbTitle.Location.X + deviation;
            lbTitle.Location = new Point(x, lbTitle.Location.Y);
        }
        /// <summary>
        /// Login button event.
        /// </summary>
        private void btnSignIn_Click(object sender, EventArgs e)
        {
            // The three paths share one pattern: build the request, sign it, post it, and on
            // success store the session and close with OK. An email takes the password path with
            // accountType "0", a phone number the same path with "1", and SMS mode sends the code
            // through member.loginByVerifyCode. Any exception, including network failures and a
            // null or malformed reply, lands in the catch below.
            try
            {
                String NeedData = "";

                if (passwordLogin)
                {
                    //A. Password login mode.
                    //Check the account and password are match with requirements;
                    if (SignInHelper.Public.IsEmail(tbxPhoneNumber.Text.Replace("*", "")))
                    {
                        // IsEmail is tried before IsPhoneNumber, so text that passes both takes
                        // the email path. Asterisks are stripped from the account before it is
                        // checked and sent.
                        signInEmail = new SignInHelper.Struct.SignInEmail();

                        // Fields this path does not need are set to empty strings rather than left
                        // null, since both field loops call ToString on every value.
                        signInEmail.phone = "";
                        signInEmail.signature = "";
                        signInEmail.requestType = "info";
                        signInEmail.fun = "member.login";
                        signInEmail.appId = SignInHelper.Struct.appId;
                        signInEmail.email = tbxPhoneNumber.Text.Replace("*", "");
                        // accountType "0" marks an email account; the phone and SMS paths send
                        // "1".
                        signInEmail.accountType = "0";
                        // Asterisks are removed before the length check. "abc*def" is sent as
                        // "abcdef", and "abc*de" fails the check with five characters.
                        signInEmail.password = tbxPassword.Text.Replace("*", "");
                        // Accepts 6 to 16 characters inclusive. Anything shorter or longer shows
                        // the hint and returns without sending a request.
                        if (signInEmail.password.Length < 6 || signInEmail.password.Length > 16)
                        {
                            MessageBox.Show(MultiLingual.PublicLanguage._Plsbb);
                            return;
                        }
                        // These ServicePointManager settings are process-wide and must be in place
                        // before UploadValues opens the connection. They also apply to any later
                        // request the program makes.
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        signInEmail.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                        // Type.GetFields gives no guaranteed order, so the fields are sorted by
                        // name before signing to give the signed text a fixed order.
                        IDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
                        foreach (System.Reflection.FieldInfo fieldeInfo in signInEmail.GetType().GetFields())
                        {
                            // requestType is left out of the signed set and the app secret takes
                            // its place under the name appSecret. The secret goes into the hash
                            // only, since the posted form below is built from the struct's own
                            // fields.
                            if (fieldeInfo.Name == "requestType")
                            {
                                sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                            }
                            else
                            {
                                // Every other field is signed, including signature while it is
                                // still empty. A null field value would throw here and end in the
                                // outer catch.
                                sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(signInEmail).ToString());
                            }
                        }
                        // The signature is computed over the sorted content and written back into
                        // the struct before the form is built, so the post carries it.
                        signInEmail.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));
                        // The posted form holds every public field in reflection order, including
                        // requestType and the new signature.
                        NameValueCollection para = new NameValueCollection();
                        foreach (System.Reflection.FieldInfo fieldeInfo in signInEmail.GetType().GetFields())
                        {
                            para.Add(fieldeInfo.Name, fieldeInfo.GetValue(signInEmail).ToString());
                        }
                        // A new WebClient is created for each attempt, and the language header is
                        // added before the post.
                        WebClient client = new WebClient();
                        // The header named "AcceptLanguage" carries the code mapped from the
                        // default language.
                        client.Headers.Add("AcceptLanguage", SignInHelper.LanguageAdmin.LanguageMappingTable(SignInHelper.LanguageAdmin._DefaultLanguage));
                        // Posts the fields as a form body. An HTTP error status or a connection
                        // failure raises an exception that the outer catch handles.
                        byte[] page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
                        NeedData = Encoding.UTF8.GetString(page);
                        // An empty reply gives null, and a reply without Success leaves it null;
                        // either way the Success check throws and control passes to the outer
                        // catch.
                        SignInHelper.Json.RegistrationReturn1 loginReply = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.RegistrationReturn1>(NeedData);
                        // Success is compared as text without regard to case, so "true", "True"
                        // and "TRUE" all count as a successful login.
                        if (loginReply.Success.ToLower() == "true")
                        {
                            // Session details go into static fields of SignInHelper.Public.
                            // GetUserInfo below reads userId from there, so these must be set
                            // before it is called.
                            SignInHelper.Public.userId = loginReply.data.userid;
                            SignInHelper.Public.head_pic = loginReply.data.head_pic;
                            SignInHelper.Public.token = loginReply.data.token;
                            SignInHelper.Public.phone = loginReply.data.phone;
                            SignInHelper.Public.email = loginReply.data.email;
                            SignInHelper.Public.userName = loginReply.data.username;
                            //“自动登录”和“记住密码”同一个界面进行设置；
                            if (cbxRememberPassword.Checked) SetDefaultAccountPassword("true", signInEmail.email, signInEmail.password);
                            else SetDefaultAccountPassword("false", "", "");
                            // Automatic logon is stored as bool.ToString text ("True" or "False"),
                            // which Init reads back with TryParse.
                            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "Logon", "", cbxAutomaticLogon.Checked.ToString());
                            // accountNumber records the account used for this login, here the
                            // email exactly as it was sent.
                            SignInHelper.Struct.accountNumber = signInEmail.email;
                            // GetUserInfo handles its own errors, so a failed lookup does not stop
                            // the login from completing.
                            GetUserInfo();
                            Tools.LogHelper.eventLogUpdata("用户登录", SignInHelper.Public.email);
                            Tools.LogHelper.eventLogUpdata("用户退出登录", "");
                            // Setting DialogResult before Close is what makes ShowDialog return OK
                            // to the caller.
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        else
                        {
                            // A rejected email login is logged with the reply's Reason,
                            // accountNumber is cleared, and the form stays open for another try.
                            Tools.LogHelper.eventLogUpdata("用户退出登录", loginReply.Reason);
                            SignInHelper.Struct.accountNumber = string.Empty;
                            // The reply's Reason is shown as the error text.
                            MessageBox.Show(loginReply.Reason);
                        }
                    }
                    else if (SignInHelper.Public.IsPhoneNumber(tbxPhoneNumber.Text.Replace("*", "")))
                    {
                        //Phone isLogin
                        signInPhone = new SignInHelper.Struct.SignIn();

                        // The phone path mirrors the email path, with accountType "1" and the
                        // number sent in the phone field.
                        signInPhone.phone = tbxPhoneNumber.Text.Replace("*", "");
                        signInPhone.signature = "";
                        signInPhone.requestType = "info";
                        signInPhone.fun = "member.login";
                        signInPhone.appId = SignInHelper.Struct.appId;
                        signInPhone.accountType = "1";
                        signInPhone.password = tbxPassword.Text.Replace("*", "");
                        // The same 6-to-16 character rule, counted after asterisks are removed.
                        if (signInPhone.password.Length < 6 || signInPhone.password.Length > 16)
                        {
                            MessageBox.Show(MultiLingual.PublicLanguage._Plsbb);
                            return;
                        }
                        //Get Timestamp
                        signInPhone.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                        IDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
                        foreach (System.Reflection.FieldInfo fieldeInfo in signInPhone.GetType().GetFields())
                        {
                            if (fieldeInfo.Name == "requestType")
                            {
                                sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                            }
                            else
                            {
                                sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(signInPhone).ToString());
                            }
                        }
                        signInPhone.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));
                        NameValueCollection para = new NameValueCollection();
                        foreach (System.Reflection.FieldInfo fieldeInfo in signInPhone.GetType().GetFields())
                        {
                            para.Add(fieldeInfo.Name, fieldeInfo.GetValue(signInPhone).ToString());
                        }
                        WebClient client = new WebClient();
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        client.Headers.Add("AcceptLanguage", SignInHelper.LanguageAdmin.LanguageMappingTable(SignInHelper.LanguageAdmin._DefaultLanguage));
                        byte[] page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
                        NeedData = Encoding.UTF8.GetString(page);
                        SignInHelper.Json.RegistrationReturn1 loginReply = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.RegistrationReturn1>(NeedData);

                        if (loginReply.Success.ToLower() == "true")
                        {
                            SignInHelper.Public.userId = loginReply.data.userid;
                            SignInHelper.Public.head_pic = loginReply.data.head_pic;
                            SignInHelper.Public.token = loginReply.data.token;
                            SignInHelper.Public.phone = loginReply.data.phone;
                            SignInHelper.Public.email = loginReply.data.email;
                            SignInHelper.Public.userName = loginReply.data.username;
                            //“自动登录”和“记住密码”同一个界面进行设置；
                            if (cbxRememberPassword.Checked) SetDefaultAccountPassword("true", tbxPhoneNumber.Text, tbxPassword.Text);
                            else SetDefaultAccountPassword("false", "", "");
                            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "Logon", "", cbxAutomaticLogon.Checked.ToString());
                            // Here accountNumber is the phone number with asterisks removed.
                            SignInHelper.Struct.accountNumber = signInPhone.phone;
                            GetUserInfo();
                            Tools.LogHelper.eventLogUpdata("用户退出登录", "");
                            Tools.LogHelper.eventLogUpdata("用户登录", SignInHelper.Public.phone);
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        else
                        {
                            // A rejected phone login is logged and shown without changing
                            // accountNumber.
                            Tools.LogHelper.eventLogUpdata("用户登录失败", loginReply.Reason);
                            MessageBox.Show(loginReply.Reason);
                        }
                    }
                    else
                    {
                        MessageBox.Show(MultiLingual.PublicLanguage._Petca);
                    }
                }
                else
                {
                    // Validate Input text;
                    if (SignInHelper.Public.IsPhoneNumber(tbxPhoneNumber.Text.Replace("*", "")))
                    {
                            // 验证码登入；
                        SignInHelper.Struct.SignInByVerifyCode signInByVerifyCode = new SignInHelper.Struct.SignInByVerifyCode();

                            // SMS login: the text in tbxPassword goes in the code field and email
                            // is sent empty. This path writes no remember-password or
                            // automatic-logon settings.
                            signInByVerifyCode.phone = tbxPhoneNumber.Text.Replace("*", "");
                            signInByVerifyCode.signature = "";
                            signInByVerifyCode.requestType = "info";
                            signInByVerifyCode.fun = "member.loginByVerifyCode";
                            signInByVerifyCode.appId = SignInHelper.Struct.appId;
                            signInByVerifyCode.email = "";
                            signInByVerifyCode.accountType = "1";
                            // The code gets no length check. An empty value, or the untouched hint
                            // text, is sent as it is and the reply decides.
                            signInByVerifyCode.code = tbxPassword.Text.Replace("*", "");

                            // The timestamp is taken just before signing, so it is part of the
                            // hashed content.
                            signInByVerifyCode.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                            IDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
                            foreach (System.Reflection.FieldInfo fieldeInfo in signInByVerifyCode.GetType().GetFields())
                            {
                                if (fieldeInfo.Name == "requestType")
                                {
                                    sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                                }
                                else
                                {
                                    sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(signInByVerifyCode).ToString());
                                }
                            }

                            signInByVerifyCode.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));
                            NameValueCollection para = new NameValueCollection();
                            foreach (System.Reflection.FieldInfo fieldeInfo in signInByVerifyCode.GetType().GetFields())
                            {
                                para.Add(fieldeInfo.Name, fieldeInfo.GetValue(signInByVerifyCode).ToString());
                            }
                            WebClient client = new WebClient();
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                            client.Headers.Add("AcceptLanguage", SignInHelper.LanguageAdmin.LanguageMappingTable(SignInHelper.LanguageAdmin._DefaultLanguage));
                            // Posted to the same RegisterURL as the password logins; the fun field
                            // tells the requests apart.
                            byte[] page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
                            NeedData = Encoding.UTF8.GetString(page);
                            SignInHelper.Json.RegistrationReturn1 loginReply = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.RegistrationReturn1>(NeedData);

                            if (loginReply.Success.ToLower() == "true")
                            {
                                SignInHelper.Public.userId = loginReply.data.userid;
                                SignInHelper.Public.head_pic = loginReply.data.head_pic;
                                SignInHelper.Public.token = loginReply.data.token;
                                SignInHelper.Public.phone = loginReply.data.phone;
                                SignInHelper.Public.email = loginReply.data.email;
                                SignInHelper.Public.userName = loginReply.data.username;
                                SignInHelper.Struct.accountNumber = signInByVerifyCode.phone;

                                // The same success steps as the password paths, without the ini
                                // writes.
                                GetUserInfo();
                                Tools.LogHelper.eventLogUpdata("用户退出登录", "");
                                Tools.LogHelper.eventLogUpdata("用户登录", SignInHelper.Public.phone);
                                DialogResult = DialogResult.OK;
                                Close();
                            }
                            else
                            {
                                Tools.LogHelper.eventLogUpdata("用户登录失败", loginReply.Reason);
                                MessageBox.Show(loginReply.Reason);
                            }
                    }
                    else
                    {
                        // The hint is shown, and nothing is sent, when the text is not a phone
                        // number.
                        MessageBox.Show(MultiLingual.PublicLanguage._Petca);
                    }
                }
            }
            catch (Exception err)
            {
                // Every failure is first written to the error log with its message.
                Tools.LogHelper.eventErrorLogUpdata("错误日志", err.Message);
                // IShttp works as a one-shot retry flag. When it is false, it is set true and the
                // whole click handler runs once more. A second failure then reaches the message
                // branch because the flag is already true.
                if (MultiLingual.Default.IShttp)
                {
                    // The fragments are matched against the exception's message text, which comes
                    // in the framework's display language. Messages in any other language fall
                    // through to showing the raw text.
                    if (err.Message.Contains("错误的 IP 地址") || err.Message.Contains("远程名称无法解析")|| err.Message.Contains("无法连接到远程服务器") || err.Message.Contains("底层连接已关闭"))
                    {
                        // Known connection-failure messages show the localized network-status text
                        // instead of the raw error.
                        MessageBox.Show(MultiLingual.PublicLanguage._NetStatusError);
                    }
                    else
                    {
                        MessageBox.Show(err.Message);
                    }
                }
                else
                {
                    MultiLingual.Default.IShttp = true;
                    // Null sender and args are harmless here, because the handler reads only the
                    // form's own controls.
                    btnSignIn_Click(null, null);
                }
                // Runs after either branch. A failure that triggered the retry is logged here too,
                // after the retried attempt has finished.
                SimpleLog.Log("登录", err.Message);
            }

        }

        /// <summary>
        ///  初始化记住密码属性；
        /// </summary>
        /// <param name="check"></param>
        /// <param name="PhoneNumber"></param>
        /// <param name="Password"></param>
        private void SetDefaultAccountPassword(string check, string PhoneNumber, string Password)
        {
            // Three keys are written in turn: the remember flag as given, the account, and the
            // password. On the unchecked path the account is written blank.
            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "Password", "", check);
            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "ActiveNumber", "", PhoneNumber);
            // Where this user has no key store to protect it with (under Mono, one that can't be
            // kept in ~/.config), the password is not remembered and the sign-in goes on.
            string kept = "";
            // The password is encrypted with ProtectedData for the current user, with no extra
            // entropy, and Base64-encoded for the ini text. Only the same user account can read it
            // back.
            try { kept = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(Password), null, DataProtectionScope.CurrentUser)); }
            catch (CryptographicException) { }
            // An empty string is stored when protection failed. Other exception types are not
            // caught here; they reach btnSignIn_Click's catch after the flag and account were
            // already written.
            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "ActivePassword", "", kept);
        }
        /// <summary>
        /// Get personal message.
        /// </summary>
        private void GetUserInfo()
        {
            // Signs and posts the stored getUserInfo request for the userId set by the login path.
            // When the reply has a nickname, it replaces the user name. Any failure is only
            // logged, and the name from the login reply stays.
            try
            {
                // The URL is read once into a local that the single post below uses.
                string registerPath = MultiLingual.Default.RegisterURL;
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The timestamp and userId change on each call, so they are set before signing;
                // the fixed fields come from Init.
                getUserInfo.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                getUserInfo.userId = SignInHelper.Public.userId;
                SortedDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
                foreach (System.Reflection.FieldInfo fieldeInfo in getUserInfo.GetType().GetFields())
                {
                    // The same signing rule as the login requests: appSecret replaces requestType
                    // in the hashed set only.
                    if (fieldeInfo.Name == "requestType")
                    {
                        sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                    }
                    else
                    {
                        sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(getUserInfo).ToString());
                    }
                }
                getUserInfo.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));
                NameValueCollection para = new NameValueCollection();
                foreach (System.Reflection.FieldInfo fieldeInfo in getUserInfo.GetType().GetFields())
                {
                    para.Add(fieldeInfo.Name, fieldeInfo.GetValue(getUserInfo).ToString());
                }
                // Unlike the login requests, this one adds no AcceptLanguage header.
                WebClient client = new WebClient();
                byte[] page = client.UploadValues(registerPath, "POST", para);
                string receiveData = Encoding.UTF8.GetString(page);
                // The reply is read with the same type as the login replies; only Success and
                // data.nickname are used.
                SignInHelper.Json.RegistrationReturn1 level = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.RegistrationReturn1>(receiveData);

                // Only a successful reply is read. A failed one leaves the session untouched and
                // shows no message.
                if (level.Success.ToLower() == "true")
                {
                    //nickname
                    string change = level.data.nickname;
                    // An empty or missing nickname keeps the username from the login reply.
                    if (!string.IsNullOrEmpty(change))
                    {
                        SignInHelper.Public.userName = change;
                    }
                }
            }
            catch (Exception e)
            {
                Tools.LogHelper.eventErrorLogUpdata("错误日志", e.Message);
            }
        }
        /// <summary>
        /// Login button event.
        /// </summary>
        private void btnPasswordLogin_Click(object sender, EventArgs e)
        {
            // Switching tabs goes through setUI. It clears both boxes back to placeholders and, in
            // password mode, unchecks both check boxes.
            passwordLogin = true;
            setUI();
        }
        /// <summary>
        /// Login button event.
        /// </summary>
        private void btnSMSLogin_Click(object sender, EventArgs e)
        {
            passwordLogin = false;
            setUI();
        }
        /// <summary>
        /// Switch the controls between password login and SMS login.
        /// </summary>
        private void setUI()
        {
            // Lays out the form for the current mode. Both branches reset the text boxes to
            // placeholders with Tag "false", so typed text is dropped when the mode changes.
            try
            {
                if (passwordLogin)
                {
                    //Only display Account and password.
                    plLine.Location = new Point(btnPasswordLogin.Location.X + flowLayoutPanel1.Location.X, plLine.Location.Y);
                    // The underline goes under the password tab. Its x was set just above as the
                    // tab's position inside the flow panel plus the panel's own position, 1 + 42 =
                    // 43 with the designer values, and its width follows the tab.
                    plLine.Size = new Size(btnPasswordLogin.Size.Width, 2);
                    btnPasswordLogin.ForeColor = colorSelect;
                    btnSMSLogin.ForeColor = colorUnselect;
                    btnVerifyCode.Visible = false;
                    btnPasswordControl.Visible = true;
                    cbxRememberPassword.Visible = true;
                    cbxAutomaticLogon.Visible = true;
                    // The password box takes the account box's full width, since this mode has no
                    // send-code button.
                    tbxPassword.Size = tbxPhoneNumber.Size;
                    tbxPassword.Text = MultiLingual.PublicLanguage._Password;
                    tbxPhoneNumber.Text = MultiLingual.PublicLanguage._Account;
                    tbxPhoneNumber.ForeColor = tbxPassword.ForeColor = Color.LightGray;
                    // (char)0 turns masking off so the placeholder can be read.
                    tbxPassword.PasswordChar = (char)0;
                    // Both check boxes are cleared on each switch to password mode, including the
                    // call from Init, which then applies the stored values.
                    cbxRememberPassword.Checked = false;
                    cbxAutomaticLogon.Checked = false;
                    tbxPhoneNumber.Tag = tbxPassword.Tag = "false";
                }
                else
                {
                    // Puts the underline under the SMS tab, at 98 + 42 = 140 with the designer
                    // values.
                    plLine.Location = new Point(btnSMSLogin.Location.X + flowLayoutPanel1.Location.X, plLine.Location.Y);
                    plLine.Size = new Size(btnSMSLogin.Size.Width, 2);
                    btnSMSLogin.ForeColor = colorSelect;
                    btnPasswordLogin.ForeColor = colorUnselect;
                    btnVerifyCode.Visible = true;
                    btnPasswordControl.Visible = false;
                    cbxRememberPassword.Visible = false;
                    cbxAutomaticLogon.Visible = false;
                    // Narrowed to 100 pixels: the box starts at x 56 and ends at 156, clear of the
                    // send-code button at x 220.
                    tbxPassword.Size = new Size(100, tbxPassword.Size.Height);
                    tbxPassword.Text = MultiLingual.PublicLanguage._IdentifyingCode;
                    tbxPhoneNumber.Text = MultiLingual.PublicLanguage._PhoneNumber;
                    tbxPhoneNumber.ForeColor = tbxPassword.ForeColor = Color.LightGray;
                    tbxPassword.PasswordChar = (char)0;
                    // The check boxes are hidden in this mode but keep whatever state they had.
                    tbxPhoneNumber.Tag = tbxPassword.Tag = "false";
                }

            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("错误日志", ex.Message);
            }
        }
        /// <summary>
        /// Open Email register form;
        /// </summary>
        private void btnEmailRegister_Click(object sender, EventArgs e)
        {
            // Opens the registration dialog centred on this form and ignores its result; the using
            // block disposes it after it closes.
            using (var emailRegister = new SignInEmail.Forms.EmailFormRegister())
            {
                emailRegister.StartPosition = FormStartPosition.CenterParent;
                if (emailRegister.ShowDialog() == DialogResult.OK)
                {
                }

            }
        }
        /// <summary>
        /// Open Email resetPassword form;
        /// </summary>
        private void btnForgetPassword_Click(object sender, EventArgs e)
        {
            using (var emailResetPassword = new SignInEmail.Forms.EmailFormResetPassword())
            {
                // Opens the password-reset dialog centred on this form; its result is not acted
                // on.
                emailResetPassword.StartPosition = FormStartPosition.CenterParent;
                if (emailResetPassword.ShowDialog() == DialogResult.OK)
                {
                }
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog report Cancel.
            Close();
        }
        //wechat login                                                              
        private void btnWeChatLogin_Click(object sender, EventArgs e)
        {
            // The provider is recorded in thirdType before thirdLogin reads it.
            Tools.LogHelper.eventLogUpdata("微信登录", "");
            thirdType = "wechat";
            thirdLogin();
        }
        private void btnQQLogin_Click(object sender, EventArgs e)
        {
            Tools.LogHelper.eventLogUpdata("QQ登录", "");
            thirdType = "qq";
            thirdLogin();
        }
        /// <summary>
        /// Third party login, 1:wechat;2:QQ;
        /// </summary>
        private void thirdLogin()
        {
            try
            {
                // Two signed requests follow a successful code dialog. member.getThirdOpenid
                // trades the dialog's code for an openid, and member.verifyThird checks that
                // openid. ResultCode 200 signs in like the other paths, 401 opens the
                // account-binding dialog, and any other code or exception only writes to the error
                // log. Any thirdType other than "wechat" opens the dialog with "QQ".
                FormThirdLogin formThirdLogin = new FormThirdLogin(thirdType == "wechat" ? "WX" : "QQ");
                if (formThirdLogin.ShowDialog() == DialogResult.OK)
                {
                    // An OK result without a code opens the dialog again through a nested call.
                    if (string.IsNullOrEmpty(formThirdLogin.code)) thirdLogin();
                    ServicePointManager.Expect100Continue = true;
                    // The protocol settings are applied before either of the two posts below.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    SignInHelper.Struct.GetThirdOpenid getThirdOpenid = new SignInHelper.Struct.GetThirdOpenid();
                    getThirdOpenid.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                    getThirdOpenid.fun = "member.getThirdOpenid";
                    getThirdOpenid.requestType = "info";
                    getThirdOpenid.appId = SignInHelper.Struct.appId;
                    // The signature starts empty so the signing loop has no null value to call
                    // ToString on.
                    getThirdOpenid.signature = "";

                    SignInHelper.Struct.VerifyThird verifyThird = new SignInHelper.Struct.VerifyThird();
                    verifyThird.fun = "member.verifyThird";
                    verifyThird.requestType = "info";
                    verifyThird.appId = SignInHelper.Struct.appId;
                    // Only the two values the provider buttons set are handled: third_type is 1
                    // for "wechat" and 2 for "qq".
                    switch (thirdType)
                    {
                        //wechat
                        case "wechat":
                            getThirdOpenid.third_type = 1;
                            verifyThird.third_type = 1;
                            break;
                        //QQ
                        case "qq":
                            getThirdOpenid.third_type = 2;
                            verifyThird.third_type = 2;
                            break;
                    }
                    // The code returned by the dialog is what this request exchanges for the
                    // openid.
                    getThirdOpenid.code = formThirdLogin.code;
                    // verify_type comes from the program's settings and is sent and signed as
                    // text.
                    getThirdOpenid.verify_type = MultiLingual.Default.LoginCodeVerifyType.ToString();
                    SortedDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
                    foreach (System.Reflection.FieldInfo fieldeInfo in getThirdOpenid.GetType().GetFields())
                    {
                        if (fieldeInfo.Name == "requestType")
                        {
                            sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                        }
                        else
                        {
                            sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(getThirdOpenid).ToString());
                        }
                    }
                    getThirdOpenid.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));

                    NameValueCollection para = new NameValueCollection();
                    foreach (System.Reflection.FieldInfo fieldeInfo in getThirdOpenid.GetType().GetFields())
                    {
                        para.Add(fieldeInfo.Name, fieldeInfo.GetValue(getThirdOpenid).ToString());
                    }
                    WebClient client = new WebClient();
                    byte[] page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
                    string NeedData_openId = Encoding.UTF8.GetString(page);
                    SignInHelper.Json.GetThirdOpenid getthirdOpenid = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.GetThirdOpenid>(NeedData_openId);
                    // Only a 200 reply supplies the openid. Otherwise verifyThird.openid keeps the
                    // value it was created with, and the second request still goes ahead.
                    if (getthirdOpenid.ResultCode == 200)
                    {
                        verifyThird.openid = getthirdOpenid.data.openid;
                    }
                    verifyThird.signature = "";
                    verifyThird.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
                    // A fresh sorted set is needed, because SortedDictionary.Add throws on a key
                    // that is already present and the keys from the first request would repeat.
                    sortedParams = new SortedDictionary<string, string>();
                    foreach (System.Reflection.FieldInfo fieldeInfo in verifyThird.GetType().GetFields())
                    {
                        if (fieldeInfo.Name == "requestType")
                        {
                            sortedParams.Add("appSecret", SignInHelper.Struct.appKey);
                        }
                        else
                        {
                            sortedParams.Add(fieldeInfo.Name, fieldeInfo.GetValue(verifyThird).ToString());
                        }
                    }
                    // The verify request is signed and sent the same way as the openid request.
                    verifyThird.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(sortedParams));

                    para = new NameValueCollection();
                    foreach (System.Reflection.FieldInfo fieldeInfo in verifyThird.GetType().GetFields())
                    {
                        para.Add(fieldeInfo.Name, fieldeInfo.GetValue(verifyThird).ToString());
                    }
                    client = new WebClient();
                    page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
                    string NeedData = Encoding.UTF8.GetString(page);
                    // Here the reply's ResultCode, not a Success string, decides the outcome.
                    SignInHelper.Json.VerifyThird data = Newtonsoft.Json.JsonConvert.DeserializeObject<SignInHelper.Json.VerifyThird>(NeedData);
                    // 200 means the openid is tied to an account. The session is stored as in the
                    // password paths and the form closes with OK.
                    if (data.ResultCode == 200)
                    {
                        SignInHelper.Public.userId = data.data.userid;
                        SignInHelper.Public.head_pic = data.data.head_pic;
                        SignInHelper.Public.token = data.data.token;
                        SignInHelper.Public.phone = data.data.phone;
                        SignInHelper.Public.email = data.data.email;
                        SignInHelper.Public.userName = data.data.username;
                        // accountNumber prefers the phone and falls back to the email when the
                        // phone is empty or null.
                        if (!string.IsNullOrEmpty(data.data.phone)) SignInHelper.Struct.accountNumber = data.data.phone;
                        else SignInHelper.Struct.accountNumber = data.data.email;
                        GetUserInfo();
                        Tools.LogHelper.eventLogUpdata(thirdType + "登录", "");
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else if (data.ResultCode == 401)
                    {
                        // 401 opens the binding dialog with the provider and the openid. If
                        // binding succeeds, setting DialogResult to OK also closes this modal
                        // form.
                        FormBindAccount formBindAccount = new FormBindAccount();
                        formBindAccount.thirdType = thirdType;
                        formBindAccount.openId = verifyThird.openid;
                        Tools.LogHelper.eventLogUpdata(thirdType + "绑定账号", "");
                        // Only OK from the binding dialog is acted on; otherwise this form stays
                        // open.
                        if (formBindAccount.ShowDialog() == DialogResult.OK) DialogResult = DialogResult.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("错误日志", ex.Message);
            }
        }
        /// <summary>
        /// Change password visible;
        /// </summary>
        private void btnPasswordControl_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag holds the state from before this click. bool.Parse throws on any other
                // text, and the catch logs it.
                bool state = bool.Parse(btnPasswordControl.Tag.ToString());
                btnPasswordControl.Tag = (!state).ToString();
                // state true means the password was shown, so this click hides it. Masking applies
                // only when tbxPassword holds real input, which leaves a placeholder readable.
                if (state)
                {
                    if (bool.Parse(tbxPassword.Tag.ToString())) tbxPassword.PasswordChar = '*';
                    // The button image follows the new state.
                    btnPasswordControl.BackgroundImage = NorviTra.Properties.Resources.Signin_HidePassword;
                }
                else
                {
                    // Showing the password turns masking off whatever the box holds.
                    tbxPassword.PasswordChar = (char)0;
                    btnPasswordControl.BackgroundImage = NorviTra.Properties.Resources.Signin_ShowPassword;
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("错误日志", ex.Message);
            }
        }
        /// <summary>
        /// Get verifyc code, ask server generate a verify code，if success start timing. 
        /// </summary>
        private void btnVerifyCode_Click(object sender, EventArgs e)
        {
            // While the countdown runs, the Tag is "false" and clicks do nothing.
            if (btnVerifyCode.Tag.ToString() == "true")
            {
                try
                {
                    if (SignInHelper.Public.IsPhoneNumber(tbxPhoneNumber.Text.Replace("*", "")))
                    {
                        // Validate gets the account text without asterisk removal, the current
                        // thirdType, and the fixed arguments 3 and true. The countdown starts only
                        // when it returns true.
                        if (SignInHelper.Public.Validate(tbxPhoneNumber.Text, thirdType, 3, true))
                        {
                            // The countdown runs on its own thread so the UI stays responsive
                            // during the one-second sleeps.
                            Thread thread = new Thread(Timer);
                            // The value 60 is the countdown length in seconds, boxed as the object
                            // argument that Timer expects.
                            thread.Start(60);
                        }
                    }
                    else
                    {
                        MessageBox.Show(MultiLingual.PublicLanguage._Petca);
                        return;
                    }

                }
                catch (Exception ex)
                {
                    Tools.LogHelper.eventErrorLogUpdata("错误日志", ex.Message);
                    if (MultiLingual.Default.IShttp)
                    {
                        if (ex.Message.Contains("错误的 IP 地址") || ex.Message.Contains("远程名称无法解析") || ex.Message.Contains("无法连接到远程服务器") || ex.Message.Contains("底层连接已关闭"))
                        {
                            MessageBox.Show(MultiLingual.PublicLanguage._NetStatusError);
                        }
                        else
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                    else
                    {
                        // The same one-shot retry as the sign-in button: the flag is set true and
                        // the click runs once more.
                        MultiLingual.Default.IShttp = true;
                        btnVerifyCode_Click(null, null);
                    }
                    SimpleLog.Log(MultiLingual.PublicLanguage._SendVerificationCode, ex.Message);
                }
            }
        }
        /// <summary>
        /// Counts down on a worker thread from the given number of seconds, shows each remaining
        /// value on the send-code button and re-enables it at the end. With 60, the first text
        /// shows 59 and the last 0, each held for one second, so the button reads the send-code
        /// text again about 60 seconds after the start.
        /// </summary>
        private void Timer(object time)
        {
            try
            {
                // The argument must be a boxed int. Anything else throws InvalidCastException,
                // which the general catch logs.
                int end_Value = (int)time;
                if (!IsDisposed && IsHandleCreated)
                {
                    // The Tag changes to "false" at once, so later clicks are ignored while the
                    // countdown runs.
                    btnVerifyCode.Tag = "false";
                }
                while (end_Value > 0)
                {
                    // The loop stops as soon as the form is gone, so no Invoke targets a disposed
                    // control.
                    if (IsDisposed || !IsHandleCreated) { return; }
                    end_Value--;
                    // From this worker thread InvokeRequired is true, so the text is set through
                    // Invoke on the UI thread. The lambda checks IsDisposed again, because the
                    // form may close between the check above and the marshalled call.
                    if (this.btnVerifyCode.InvokeRequired)
                    {
                        Action<string> actionDelegate = (x) => { if (!IsDisposed) { this.btnVerifyCode.Text = MultiLingual.PublicLanguage._RIS.Replace("$S$", x.ToString()); } };
                        this.btnVerifyCode.Invoke(actionDelegate, end_Value.ToString());
                    }
                    else
                    {
                        this.btnVerifyCode.Text = MultiLingual.PublicLanguage._RIS.Replace("$S$", end_Value.ToString());
                    }
                    // One second per step.
                    Thread.Sleep(1000 * 1);
                }
                if (IsDisposed || !IsHandleCreated) { return; }
                // Restores the button text and sets the Tag back to "true" on the UI thread, so a
                // new code can be requested.
                Action action = () => { if (!IsDisposed) { this.btnVerifyCode.Text = MultiLingual.PublicLanguage._SendVerificationCode; btnVerifyCode.Tag = "true"; } };
                if (this.IsHandleCreated) this.Invoke(action);
            }
            catch (ObjectDisposedException)
            {
                // 窗口已经被释放
            }
            catch (InvalidOperationException)
            {
                // 句柄未创建或窗口正在关闭
            }
            catch (Exception ex)
            {
                // Any other error is logged and the thread ends.
                Tools.LogHelper.eventErrorLogUpdata("错误日志", ex.Message);
            }
        }
        /// <summary>
        /// Control for Text enter event.
        /// </summary>
        private void Txt_Enter(object sender, EventArgs e)
        {
            // Shared Enter handler for both text boxes. A null Tag fails on ToString, and text
            // other than "true" or "false" makes Convert.ToBoolean throw, so Init must set both
            // Tags before either box can take focus.
            TextBox txt = (TextBox)sender;
            if (!Convert.ToBoolean(txt.Tag.ToString()))
            {
                // Placeholder text is cleared on first focus; real input is kept.
                txt.Text = "";
            }
            // The text turns black on focus whether or not it was cleared.
            txt.ForeColor = Color.Black;
            // In password mode the password box is marked as real input and the show/hide toggle
            // runs twice. The two calls return its Tag to where it was and re-apply the current
            // choice, so a hidden password is masked now that the Tag allows it. From the designer
            // state "false", the first call unmasks and sets "true", and the second masks and
            // restores "false".
            if (txt.Name == "tbxPassword" && passwordLogin)
            {
                if (txt.ForeColor == Color.Black)
                {
                    tbxPassword.Tag = "true";
                    btnPasswordControl_Click(tbxPassword, null);
                    btnPasswordControl_Click(tbxPassword, null);
                }
                else txt.PasswordChar = (char)0;
            }
        }
        /// <summary>
        /// Control for Text leave event.
        /// </summary>
        private void Txt_Leave(object sender, EventArgs e)
        {
            // An emptied box gets its placeholder back, grey with Tag "false"; any text marks it
            // "true".
            TextBox txt = (TextBox)sender;
            if (txt.Text == "")
            {
                switch (txt.Name)
                {
                    case "tbxPhoneNumber":
                        // The account placeholder depends on the mode and matches the texts that
                        // setUI uses.
                        if (passwordLogin) txt.Text = MultiLingual.PublicLanguage._Account;
                        else txt.Text = MultiLingual.PublicLanguage._PhoneNumber;
                        break;
                    case "tbxPassword":
                        txt.Text = MultiLingual.PublicLanguage._Password;
                        break;
                }

                txt.ForeColor = System.Drawing.Color.LightGray;
                // Tag "false" lets the next Txt_Enter clear the hint again.
                txt.Tag = "false";
            }
            else
            {
                txt.Tag = "true";
            }
            // In password mode, real input is masked again by the same double toggle as in
            // Txt_Enter, while a placeholder is unmasked so its hint can be read.
            if (txt.Name == "tbxPassword" && passwordLogin)
            {
                if (txt.ForeColor == Color.Black)
                {
                    btnPasswordControl_Click(tbxPassword, null);
                    btnPasswordControl_Click(tbxPassword, null);
                }
                else txt.PasswordChar = (char)0;
            }
        }
        /// <summary>
        /// Only the checking direction is linked. Unchecking automatic logon leaves remember
        /// password as it is, and since remember password has no handler, unchecking it does not
        /// clear automatic logon.
        /// </summary>
        private void cbxAutomaticLogon_CheckedChanged(object sender, EventArgs e)
        {
            // When automatic login is checked, ensure that remember password is also checked
            if (cbxAutomaticLogon.Checked)
            {
                cbxRememberPassword.Checked = true;
            }
        }
        // Sets both check boxes and stores their states.
        public void SetCheckBoxStates(bool rememberPassword, bool automaticLogon)
        {
            // Remember password is set first, so checking automatic logon next can still force it
            // on through cbxAutomaticLogon_CheckedChanged. The ini values are written from the
            // arguments, not read back from the boxes.
            cbxRememberPassword.Checked = rememberPassword;
            cbxAutomaticLogon.Checked = automaticLogon;
            // The values are written in lower case; Init's TryParse reads them regardless of case.
            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "Logon", "", automaticLogon.ToString().ToLower());
            SignInHelper.LanguageAdmin.updateinfo(AccountPassword, "Password", "", rememberPassword.ToString().ToLower());
        }

        /// <summary>
        /// Disposes the designer container when one exists; the base Form then disposes the
        /// controls it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and wires the events. The starting Tags set here are part of the
        /// handlers' state: "true" on btnVerifyCode lets the first send-code click through, and
        /// "false" on btnPasswordControl means the password starts hidden. The two text boxes get
        /// their Tags later, in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cbxAutomaticLogon = new System.Windows.Forms.CheckBox();
            this.cbxRememberPassword = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnForgetPassword = new System.Windows.Forms.Button();
            this.btnEmailRegister = new System.Windows.Forms.Button();
            this.btnQQLogin = new System.Windows.Forms.Button();
            this.btnWeChatLogin = new System.Windows.Forms.Button();
            this.lbTitle = new System.Windows.Forms.Label();
            this.plLineLeft = new System.Windows.Forms.Panel();
            this.btnSignIn = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnVerifyCode = new System.Windows.Forms.Button();
            this.btnPasswordControl = new System.Windows.Forms.Button();
            this.tbxPassword = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tbxPhoneNumber = new System.Windows.Forms.TextBox();
            this.plLine = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnPasswordLogin = new System.Windows.Forms.Button();
            this.btnSMSLogin = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.cbxRememberPassword);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnForgetPassword);
            this.panel1.Controls.Add(this.btnEmailRegister);
            this.panel1.Controls.Add(this.btnQQLogin);
            this.panel1.Controls.Add(this.btnWeChatLogin);
            this.panel1.Controls.Add(this.lbTitle);
            this.panel1.Controls.Add(this.plLineLeft);
            this.panel1.Controls.Add(this.btnSignIn);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.plLine);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Margin = new System.Windows.Forms.Padding(1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(408, 408);
            this.panel1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cbxAutomaticLogon);
            this.panel4.Location = new System.Drawing.Point(225, 188);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(147, 30);
            this.panel4.TabIndex = 65;
            // 
            // cbxAutomaticLogon
            // 
            this.cbxAutomaticLogon.AutoSize = true;
            this.cbxAutomaticLogon.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbxAutomaticLogon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxAutomaticLogon.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.cbxAutomaticLogon.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.cbxAutomaticLogon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbxAutomaticLogon.Location = new System.Drawing.Point(76, 0);
            this.cbxAutomaticLogon.Name = "cbxAutomaticLogon";
            this.cbxAutomaticLogon.Size = new System.Drawing.Size(71, 30);
            this.cbxAutomaticLogon.TabIndex = 64;
            this.cbxAutomaticLogon.Text = "Automatic logon";
            this.cbxAutomaticLogon.UseVisualStyleBackColor = true;
            this.cbxAutomaticLogon.CheckedChanged += new System.EventHandler(this.cbxAutomaticLogon_CheckedChanged);
            // 
            // cbxRememberPassword
            // 
            this.cbxRememberPassword.AutoSize = true;
            this.cbxRememberPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxRememberPassword.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.cbxRememberPassword.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.cbxRememberPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbxRememberPassword.Location = new System.Drawing.Point(46, 192);
            this.cbxRememberPassword.Name = "cbxRememberPassword";
            this.cbxRememberPassword.Size = new System.Drawing.Size(71, 19);
            this.cbxRememberPassword.TabIndex = 63;
            this.cbxRememberPassword.Text = "Remember password";
            this.cbxRememberPassword.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = NorviTra.Properties.Resources.SignIn_Close_n;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(375, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.TabIndex = 62;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.label2.Location = new System.Drawing.Point(202, 378);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 15);
            this.label2.TabIndex = 61;
            this.label2.Text = "|";
            // 
            // btnForgetPassword
            // 
            this.btnForgetPassword.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnForgetPassword.FlatAppearance.BorderSize = 0;
            this.btnForgetPassword.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnForgetPassword.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnForgetPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForgetPassword.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnForgetPassword.ForeColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnForgetPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnForgetPassword.Location = new System.Drawing.Point(225, 366);
            this.btnForgetPassword.Name = "btnForgetPassword";
            this.btnForgetPassword.Size = new System.Drawing.Size(141, 38);
            this.btnForgetPassword.TabIndex = 60;
            this.btnForgetPassword.Text = "Forget password";
            this.btnForgetPassword.UseVisualStyleBackColor = true;
            this.btnForgetPassword.Click += new System.EventHandler(this.btnForgetPassword_Click);
            // 
            // btnEmailRegister
            // 
            this.btnEmailRegister.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnEmailRegister.FlatAppearance.BorderSize = 0;
            this.btnEmailRegister.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnEmailRegister.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnEmailRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEmailRegister.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnEmailRegister.ForeColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnEmailRegister.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEmailRegister.Location = new System.Drawing.Point(48, 366);
            this.btnEmailRegister.Name = "btnEmailRegister";
            this.btnEmailRegister.Size = new System.Drawing.Size(141, 38);
            this.btnEmailRegister.TabIndex = 59;
            this.btnEmailRegister.Text = "Register";
            this.btnEmailRegister.UseVisualStyleBackColor = true;
            this.btnEmailRegister.Click += new System.EventHandler(this.btnEmailRegister_Click);
            // 
            // btnQQLogin
            // 
            this.btnQQLogin.BackgroundImage = NorviTra.Properties.Resources.QQLogin;
            this.btnQQLogin.FlatAppearance.BorderSize = 0;
            this.btnQQLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQQLogin.Location = new System.Drawing.Point(228, 319);
            this.btnQQLogin.Name = "btnQQLogin";
            this.btnQQLogin.Size = new System.Drawing.Size(42, 42);
            this.btnQQLogin.TabIndex = 58;
            this.btnQQLogin.UseVisualStyleBackColor = true;
            this.btnQQLogin.Click += new System.EventHandler(this.btnQQLogin_Click);
            // 
            // btnWeChatLogin
            // 
            this.btnWeChatLogin.BackgroundImage = NorviTra.Properties.Resources.WeChatLogin;
            this.btnWeChatLogin.FlatAppearance.BorderSize = 0;
            this.btnWeChatLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWeChatLogin.Location = new System.Drawing.Point(138, 319);
            this.btnWeChatLogin.Name = "btnWeChatLogin";
            this.btnWeChatLogin.Size = new System.Drawing.Size(42, 42);
            this.btnWeChatLogin.TabIndex = 57;
            this.btnWeChatLogin.UseVisualStyleBackColor = true;
            this.btnWeChatLogin.Click += new System.EventHandler(this.btnWeChatLogin_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.lbTitle.Location = new System.Drawing.Point(174, 285);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(67, 15);
            this.lbTitle.TabIndex = 56;
            this.lbTitle.Text = "Other login";
            // 
            // plLineLeft
            // 
            this.plLineLeft.BackColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.plLineLeft.Location = new System.Drawing.Point(48, 292);
            this.plLineLeft.Name = "plLineLeft";
            this.plLineLeft.Size = new System.Drawing.Size(318, 2);
            this.plLineLeft.TabIndex = 54;
            // 
            // btnSignIn
            // 
            this.btnSignIn.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnSignIn.FlatAppearance.BorderSize = 0;
            this.btnSignIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSignIn.Font = new System.Drawing.Font("Microsoft YaHei", 10.5F);
            this.btnSignIn.ForeColor = System.Drawing.Color.White;
            this.btnSignIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSignIn.Location = new System.Drawing.Point(42, 224);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new System.Drawing.Size(330, 45);
            this.btnSignIn.TabIndex = 53;
            this.btnSignIn.Text = "登录";
            this.btnSignIn.UseVisualStyleBackColor = false;
            this.btnSignIn.Click += new System.EventHandler(this.btnSignIn_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.BackgroundImage = NorviTra.Properties.Resources.SignIn_ComBg;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Controls.Add(this.btnVerifyCode);
            this.panel3.Controls.Add(this.btnPasswordControl);
            this.panel3.Controls.Add(this.tbxPassword);
            this.panel3.Location = new System.Drawing.Point(42, 140);
            this.panel3.Margin = new System.Windows.Forms.Padding(1);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(330, 45);
            this.panel3.TabIndex = 52;
            // 
            // panel7
            // 
            this.panel7.BackgroundImage = NorviTra.Properties.Resources.SignIn_VerificationCode;
            this.panel7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel7.Location = new System.Drawing.Point(15, 8);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(30, 29);
            this.panel7.TabIndex = 65;
            // 
            // btnVerifyCode
            // 
            this.btnVerifyCode.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnVerifyCode.FlatAppearance.BorderSize = 0;
            this.btnVerifyCode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnVerifyCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerifyCode.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnVerifyCode.ForeColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnVerifyCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnVerifyCode.Location = new System.Drawing.Point(220, 8);
            this.btnVerifyCode.Margin = new System.Windows.Forms.Padding(0);
            this.btnVerifyCode.Name = "btnVerifyCode";
            this.btnVerifyCode.Size = new System.Drawing.Size(98, 29);
            this.btnVerifyCode.TabIndex = 64;
            this.btnVerifyCode.Tag = "true";
            this.btnVerifyCode.Text = "Send code";
            this.btnVerifyCode.UseVisualStyleBackColor = true;
            this.btnVerifyCode.Visible = false;
            this.btnVerifyCode.Click += new System.EventHandler(this.btnVerifyCode_Click);
            // 
            // btnPasswordControl
            // 
            this.btnPasswordControl.BackgroundImage = NorviTra.Properties.Resources.Signin_HidePassword;
            this.btnPasswordControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPasswordControl.FlatAppearance.BorderSize = 0;
            this.btnPasswordControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPasswordControl.Location = new System.Drawing.Point(290, 15);
            this.btnPasswordControl.Name = "btnPasswordControl";
            this.btnPasswordControl.Size = new System.Drawing.Size(16, 16);
            this.btnPasswordControl.TabIndex = 64;
            this.btnPasswordControl.Tag = "false";
            this.btnPasswordControl.UseVisualStyleBackColor = true;
            this.btnPasswordControl.Click += new System.EventHandler(this.btnPasswordControl_Click);
            // 
            // tbxPassword
            // 
            this.tbxPassword.BackColor = System.Drawing.Color.White;
            this.tbxPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbxPassword.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.tbxPassword.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.tbxPassword.Location = new System.Drawing.Point(56, 16);
            this.tbxPassword.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.tbxPassword.Name = "tbxPassword";
            this.tbxPassword.Size = new System.Drawing.Size(161, 14);
            this.tbxPassword.TabIndex = 9;
            this.tbxPassword.Text = "Password";
            this.tbxPassword.Enter += new System.EventHandler(this.Txt_Enter);
            this.tbxPassword.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImage = NorviTra.Properties.Resources.SignIn_ComBg;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.tbxPhoneNumber);
            this.panel2.Location = new System.Drawing.Point(42, 80);
            this.panel2.Margin = new System.Windows.Forms.Padding(1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(330, 45);
            this.panel2.TabIndex = 51;
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = NorviTra.Properties.Resources.SignIn_Phone;
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel5.Location = new System.Drawing.Point(15, 8);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(30, 29);
            this.panel5.TabIndex = 13;
            // 
            // tbxPhoneNumber
            // 
            this.tbxPhoneNumber.BackColor = System.Drawing.Color.White;
            this.tbxPhoneNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbxPhoneNumber.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.tbxPhoneNumber.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.tbxPhoneNumber.Location = new System.Drawing.Point(56, 16);
            this.tbxPhoneNumber.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.tbxPhoneNumber.Name = "tbxPhoneNumber";
            this.tbxPhoneNumber.Size = new System.Drawing.Size(265, 14);
            this.tbxPhoneNumber.TabIndex = 9;
            this.tbxPhoneNumber.Text = "Account";
            this.tbxPhoneNumber.Enter += new System.EventHandler(this.Txt_Enter);
            this.tbxPhoneNumber.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // plLine
            // 
            this.plLine.BackColor = System.Drawing.Color.Black;
            this.plLine.Location = new System.Drawing.Point(42, 58);
            this.plLine.Name = "plLine";
            this.plLine.Size = new System.Drawing.Size(87, 2);
            this.plLine.TabIndex = 8;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnPasswordLogin);
            this.flowLayoutPanel1.Controls.Add(this.btnSMSLogin);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(42, 27);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(304, 31);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // btnPasswordLogin
            // 
            this.btnPasswordLogin.AutoSize = true;
            this.btnPasswordLogin.FlatAppearance.BorderSize = 0;
            this.btnPasswordLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPasswordLogin.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPasswordLogin.ForeColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnPasswordLogin.Location = new System.Drawing.Point(1, 1);
            this.btnPasswordLogin.Margin = new System.Windows.Forms.Padding(0);
            this.btnPasswordLogin.Name = "btnPasswordLogin";
            this.btnPasswordLogin.Size = new System.Drawing.Size(87, 29);
            this.btnPasswordLogin.TabIndex = 3;
            this.btnPasswordLogin.Text = "Password login";
            this.btnPasswordLogin.UseVisualStyleBackColor = true;
            this.btnPasswordLogin.Click += new System.EventHandler(this.btnPasswordLogin_Click);
            // 
            // btnSMSLogin
            // 
            this.btnSMSLogin.AutoSize = true;
            this.btnSMSLogin.FlatAppearance.BorderSize = 0;
            this.btnSMSLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSMSLogin.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSMSLogin.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.btnSMSLogin.Location = new System.Drawing.Point(98, 1);
            this.btnSMSLogin.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnSMSLogin.Name = "btnSMSLogin";
            this.btnSMSLogin.Size = new System.Drawing.Size(87, 29);
            this.btnSMSLogin.TabIndex = 4;
            this.btnSMSLogin.Text = "SMS login";
            this.btnSMSLogin.UseVisualStyleBackColor = true;
            this.btnSMSLogin.Click += new System.EventHandler(this.btnSMSLogin_Click);
            // 
            // FormLogIn
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(129, 146, 178);
            this.ClientSize = new System.Drawing.Size(410, 410);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLogIn";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormLogIn";
            this.Load += new System.EventHandler(this.FormLogIn_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
