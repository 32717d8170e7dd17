/*
 * Lets a user register an account with an email address or phone number from a borderless WinForms
 * dialog. Init builds reusable request structs and fills the boxes with placeholder text.
 * Text-change handlers copy the verification code and the confirm-password into the register
 * struct. Both button handlers read the account box, sign the struct's public fields with
 * Struct.appKey, post them as form values to MultiLingual.Default.RegisterURL and read a
 * RegistrationReturn from the JSON reply. A successful code request starts a 60-second countdown
 * on a worker thread, which blocks repeat requests through the button's Tag string. Each text
 * box's Tag records whether it holds user text (true) or a placeholder (false).
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Tools;
using MultiLingual;
using Newtonsoft.Json;
using SignInHelper;
using static SignInHelper.Json;
using Struct = SignInHelper.Struct;
using System.Net;
using System.Reflection;

namespace SignInEmail.Forms
{
    public partial class EmailFormRegister : Form
    {
        public EmailFormRegister()
        {
            InitializeComponent();
            // The UI culture is switched after InitializeComponent, so the designer's
            // ApplyResources calls run under the thread's earlier culture; RefreshFormLanguage is
            // called only after the switch.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LanguageAdmin._DefaultLanguage);
            Localization.RefreshFormLanguage(this);
            BtnRegister.BackColor = Struct.BackgroundColor;
            this.ShowInTaskbar = false;
            // Init must follow InitializeComponent because it writes placeholder text, colours and
            // Tags into the text boxes created there.
            this.Init();
        }

        /// <summary>
        /// Built once in Init and reused by every registration click, so values set on one attempt
        /// stay for the next; for example email stays filled after a later attempt that uses a
        /// phone number.
        /// </summary>
        private Struct.Register register;
        private Struct.MailboxVerification verificationCodeEmail;
        private Struct.VerificationCode verificationCodePhone;

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Strings start as empty strings so the ToString calls in the signing and upload loops
            // find a value in each of these fields; accountType 2 is a default that
            // BtnRegister_Click overwrites once the account kind is known.
            register = new Struct.Register();
            register.signature = "";
            register.requestType = "app";
            register.fun = "register";
            register.appId = Struct.appId;
            register.userName = "";
            register.userType = 1;
            register.password = "";
            register.phone = "";
            register.address = "";
            register.email = "";
            register.thirdType = "";
            register.code = "";
            register.ip = "";
            register.head_pic = "";
            register.accountType = 2;
            register.province = "";
            register.city = "";
            register.trade = "";
            register.customTrade = "";
            register.source = 7;
  

            verificationCodeEmail = new Struct.MailboxVerification();
            verificationCodeEmail.signature = "";
            verificationCodeEmail.requestType = "app";
            verificationCodeEmail.fun = "smsCode";
            verificationCodeEmail.appId = Struct.appId;
            verificationCodeEmail.event_ = 1; //1注册

            verificationCodePhone = new Struct.VerificationCode();
            verificationCodePhone.signature = "";
            verificationCodePhone.requestType = "app";
            verificationCodePhone.fun = "sms";
            verificationCodePhone.appId = Struct.appId;
            verificationCodePhone.smsType = "";

            // Placeholders are shown in light gray and every Tag is set to false, which Txt_Enter
            // reads to know the text must be cleared on first focus.
            TxtPhoneNumber.Text = PublicLanguage._Account;
            TxtVerificationCode.Text = PublicLanguage._IdentifyingCode;
            TxtPassword.Text = PublicLanguage._Password;
            TxtDuplicatepassword.Text = PublicLanguage._ConfirmPassword;
            TxtPassword.ForeColor = TxtDuplicatepassword.ForeColor
                = TxtVerificationCode.ForeColor = TxtPhoneNumber.ForeColor
                = Color.LightGray;
            TxtPhoneNumber.Tag = TxtVerificationCode.Tag = TxtPassword.Tag = TxtDuplicatepassword.Tag = false;

        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWindow_Click(object sender, EventArgs e)
        {
            // Both the close panel and BtnReturn are wired to this handler in the designer.
            this.Close();
        }
        /// <summary>
        /// 限制手机号输入类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPhoneNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {
            }
            else
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }

            }

        }
        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRegister_Click(object sender, EventArgs e)
        {
          
            // register.password is filled only from TxtDuplicatepassword through its TextChanged
            // handler, so the 6 to 16 character rule (inclusive) is checked on the confirmation
            // box; a 5-character entry is rejected before the equality check runs.
            if (register.password.Length < 6 || register.password.Length>16)
            {
                MessageBox.Show(PublicLanguage._Plsbb);
                return;
            }
            if (TxtPassword.Text != TxtDuplicatepassword.Text)
            {
                MessageBox.Show(PublicLanguage._PasswordsDiffer);
                return;
            }


            try
            {
                // The account text has inputTips removed before testing. Email is tested first, so
                // text accepted by both tests is registered as an email with accountType 2, while
                // a phone number gives accountType 1; userName repeats the account either way.
                if (Public.IsEmail(TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, "")))
                {
                    register.email = TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, ""); ;
                    register.accountType = 2;
                    register.userName = register.email;
                }
                else if (Public.IsPhoneNumber(TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, "")))
                {
                    register.phone = TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, "");
                    register.accountType = 1;
                    register.userName = register.phone;
                }
                else
                {
                    MessageBox.Show(PublicLanguage._Petca);
                    return;
                }
                // Reread here so the posted code matches the box at click time.
                register.code = TxtVerificationCode.Text;

                WebClient webClient = new WebClient();
                // ServicePointManager settings are process-wide, so forcing TLS 1.2 here also
                // applies to every later connection the process makes.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;//.NET4.5默认为Ssl3 需设置
                webClient.Headers.Add("Accept-Language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
                #region 参数签名
                // The timestamp is refreshed before signing, so each attempt signs a new value.
                register.timestamp = Public.GettimeStamp(System.DateTime.Now);
                // SortedDictionary orders the parameters by name with the default string comparer
                // before Public.GetSignContent builds the text passed to Public.SHA; Add throws on
                // a repeated name, so each field name may appear once.
                IDictionary<string, string> dictionary = new SortedDictionary<string, string>();

                foreach (FieldInfo field in register.GetType().GetFields())
                {
                    // The field named key is signed with Struct.appKey instead of its own value;
                    // the upload loop below posts the field's own value.
                    if (field.Name == "key")
                    {
                        dictionary.Add("key", Struct.appKey);
                        continue;
                    }
                    // Each public field is converted with ToString, so a null field value throws
                    // here and lands in the catch block.
                    dictionary.Add(field.Name, field.GetValue(register).ToString());
                }
                register.signature = Public.SHA(Public.GetSignContent(dictionary));
                #endregion
                #region  UploadValues
                NameValueCollection pairs = new NameValueCollection();

                // Values are collected after signature is assigned, so the posted signature is the
                // one just computed; the order here follows reflection, not the sorted order used
                // for signing.
                foreach (FieldInfo field in register.GetType().GetFields())
                {
                    pairs.Add(field.Name, field.GetValue(register).ToString());
                }

                byte[] responseArray = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", pairs);
                string returntext = Encoding.UTF8.GetString(responseArray);


                #endregion

                // Reason is shown whether or not the call succeeded; Success is a string compared
                // case-insensitively with "true", and only a match closes the dialog.
                var r = JsonConvert.DeserializeObject<RegistrationReturn>(returntext);
                MessageBox.Show(r.Reason);
                if (r.Success.ToLower() == "true")
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("登录报错", ex.Message);
                // When IShttp is false the flag is set to true and the handler calls itself once
                // with null arguments; that call sees IShttp true, so a second failure shows a
                // message instead of recursing again.
                if (MultiLingual.Default.IShttp)
                {
                    // Connection failures are recognised by three message fragments and reported
                    // as the localized network error; any other exception text is shown as it is.
                    if (ex.Message.Contains("无法连接到远程服务器") || ex.Message.Contains("基础连接已经关闭") || ex.Message.Contains("响应失败"))
                    {
                        MessageBox.Show(PublicLanguage._NetStatusError);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    MultiLingual.Default.IShttp = true;
                    BtnRegister_Click(null, null);
                }
                // Also runs after the retry returns, so the first exception is logged even when
                // the retry succeeds.
                SimpleLog.Log(PublicLanguage._RegisteFail, ex.Message);
            }
        }
        /// <summary>
        /// 发送验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGetVerificationCode_Click(object sender, EventArgs e)
        {
            // Tag holds the string "True" (set in the designer and restored by Timer) only while
            // no countdown runs, so clicks during the 60 seconds do nothing.
            if (BtnGetVerificationCode.Tag.ToString()== "True")
            {
                try
                {
                    string returntext = "";

                    // Email addresses go through the signed POST below; phone numbers are handed
                    // to Public.Validate and return early, skipping the JSON reply handling.
                    if (Public.IsEmail(TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, "")))
                    {
                        verificationCodeEmail.email = TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, "");
                        WebClient webClient = new WebClient();
                        System.Net.ServicePointManager.Expect100Continue = true;
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;//.NET4.5默认为Ssl3 需设置
                        webClient.Headers.Add("Accept-Language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));

                        #region 参数签名

                        verificationCodeEmail.timestamp = Public.GettimeStamp(System.DateTime.Now);
                        IDictionary<string, string> dictionary = new SortedDictionary<string, string>();

                        // The field is named event_ because event is a C# keyword; it is renamed
                        // to event both for signing and in the posted values, so the two match.
                        foreach (FieldInfo field in verificationCodeEmail.GetType().GetFields())
                        {
                            if (field.Name == "key")
                            {
                                dictionary.Add("key", Struct.appKey);
                                continue;

                            }
                            else if (field.Name == "event_")
                            {
                                dictionary.Add("event", field.GetValue(verificationCodeEmail).ToString());
                            }
                            else
                            {
                                dictionary.Add(field.Name, field.GetValue(verificationCodeEmail).ToString());
                            }
                        }
                        verificationCodeEmail.signature = Public.SHA(Public.GetSignContent(dictionary));

                        #endregion
                        #region  UploadValues
                        NameValueCollection pairs = new NameValueCollection();

                        foreach (FieldInfo field in verificationCodeEmail.GetType().GetFields())
                        {
                            if (field.Name == "event_")
                                pairs.Add("event", field.GetValue(verificationCodeEmail).ToString());
                            else
                            pairs.Add(field.Name, field.GetValue(verificationCodeEmail).ToString());
                        }

                        // Posted to the same RegisterURL as registration; the request differs from
                        // the register post in its field values, such as fun.
                        byte[] responseArray = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", pairs);
                        returntext = Encoding.UTF8.GetString(responseArray);


                        #endregion
                    }
                    else if (Public.IsPhoneNumber(TxtPhoneNumber.Text.Replace(_SignIn_FormAccountNumberLogin.Default.inputTips, "")))
                    {
                        // Public.Validate receives the raw box text, not the text with inputTips
                        // removed; the countdown starts only when it returns true.
                        if (Public.Validate(TxtPhoneNumber.Text, "",  1 , true))
                        {
                            Thread thread = new Thread(new ParameterizedThreadStart(Timer));
                            thread.Start(60);
                        }


                        return;
                    }
                    else
                    {
                        MessageBox.Show(PublicLanguage._Petca);
                        return;
                    }
                    // Only the email branch reaches here. On Success the 60-second countdown
                    // starts; otherwise the server's Reason is shown.
                    var r = JsonConvert.DeserializeObject<RegistrationReturn>(returntext);
                    if (r.Success.ToLower() == "true")
                    {

                        Thread thread = new Thread(new ParameterizedThreadStart(Timer));
                        thread.Start(60);
                    }
                    else
                    {
                        MessageBox.Show(r.Reason);
                    }

                }
                catch (Exception ex)
                {
                    LogHelper.eventErrorLogUpdata("登录报错", ex.Message);
                    if (MultiLingual.Default.IShttp)
                    {
                        if (ex.Message.Contains("无法连接到远程服务器") || ex.Message.Contains("基础连接已经关闭") || ex.Message.Contains("响应失败"))
                        {
                            MessageBox.Show(PublicLanguage._NetStatusError);
                        }
                        else
                        {
                            MessageBox.Show(ex.Message);
                        }

                    }
                    else
                    {
                        MultiLingual.Default.IShttp = true;


                        // The same single retry as in BtnRegister_Click: IShttp is true for the
                        // recursive call, so it cannot loop.
                        BtnGetVerificationCode_Click(null, null);

                    }
                    SimpleLog.Log(PublicLanguage._SendVerificationCode, ex.Message);
                }
            }
        }
        /// <summary>
        /// 倒计时
        /// </summary>
        /// <param name="time"></param>
        private void Timer(object time)
        {
            try
            {


                // time must be a boxed int; both callers pass 60.
                int t = (int)time;
                // Setting Tag to "False" first blocks BtnGetVerificationCode_Click for the whole
                // countdown.
                BtnGetVerificationCode.Tag = "False";
                while (t > 0)
                {
                    // The decrement comes before the display, so starting at 60 the button shows
                    // 59 down to 0, one value per second, about 60 seconds in total.
                    t--;
                    if (BtnGetVerificationCode.InvokeRequired)
                    {
                        // Timer runs on its own thread, so text updates go through Invoke when
                        // InvokeRequired; any $S$ in _RIS is replaced by the seconds left.
                        Action<string> actionDelegate = x => { BtnGetVerificationCode.Text = PublicLanguage._RIS.Replace("$S$", x.ToString()); };
                        BtnGetVerificationCode.Invoke(actionDelegate, t.ToString());
                    }
                    else
                    {
                        BtnGetVerificationCode.Text = PublicLanguage._RIS.Replace("$S$", t.ToString());
                    }

                    Thread.Sleep(1000);
                }
                Action action = () =>
                {
                    BtnGetVerificationCode.Text = PublicLanguage._SendVerificationCode;
                    BtnGetVerificationCode.Tag = "True";
                };
                // The reset of text and Tag is marshalled to the UI thread; if the form has been
                // closed before the countdown ends, Invoke throws and the catch logs it.
                this.Invoke(action);
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("登陆报错", ex.Message);
            }
        }

        private void CmbAddressProvince_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void TxtVerificationCode_TextChanged(object sender, EventArgs e)
        {
            // Keeps register.code in step with the box, including when Init writes the placeholder
            // text.
            register.code = TxtVerificationCode.Text;
        }

        private void TxtDuplicatepassword_TextChanged(object sender, EventArgs e)
        {

            // register.password comes from the confirmation box only; BtnRegister_Click separately
            // checks that it equals TxtPassword.
            register.password = TxtDuplicatepassword.Text;
        }

        private void CloseWindow_MouseEnter(object sender, EventArgs e)
        {
            CloseWindow.BackgroundImage = NorviTra.Properties.Resources.SignIn_Close_s;
        }

        private void CloseWindow_MouseLeave(object sender, EventArgs e)
        {
            CloseWindow.BackgroundImage = NorviTra.Properties.Resources.SignIn_Close_n;
        }

        private void Txt_Enter(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            // A false Tag means the box holds a placeholder, so it is cleared on focus; user text
            // (Tag true) is kept.
            if (!Convert.ToBoolean(t.Tag.ToString()))
            {
                t.Text = "";

            }
            // ForeColor is set to black before the test below, so the password boxes always get
            // '*' on focus.
            t.ForeColor = Color.Black;
            if ((t.Name == "TxtPassword" || t.Name == "TxtDuplicatepassword"))
            {
                if (t.ForeColor == Color.Black)
                    t.PasswordChar = '*';
                else
                    t.PasswordChar = (char)0;
            }
        }

        private void Txt_Leave(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            // An empty box gets its placeholder back in light gray with Tag false; any other text
            // sets Tag true, so the next Enter keeps it.
            if (t.Text == "")
            {
                switch (t.Name)
                {
                    case "TxtPhoneNumber": t.Text = PublicLanguage._Account; break;
                    case "TxtVerificationCode": t.Text = PublicLanguage._IdentifyingCode; break;
                    case "TxtPassword": t.Text = PublicLanguage._Password; break;
                    case "TxtDuplicatepassword": t.Text = PublicLanguage._ConfirmPassword; break;
                    default: break;

                }
                t.ForeColor = Color.LightGray;
                t.Tag = false;
            }
            else
            {
                t.Tag = true;
            }

            // Masking follows the colour: a gray placeholder shows in clear text, while black user
            // text stays hidden behind '*'.
            if ((t.Name == "TxtPassword" || t.Name == "TxtDuplicatepassword"))
            {
                if (t.ForeColor == Color.Black)
                    t.PasswordChar = '*';
                else
                    t.PasswordChar = (char)0;
            }
        }
    }
}
