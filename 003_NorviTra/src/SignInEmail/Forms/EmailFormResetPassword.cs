/*
 * Drives a borderless password-reset dialog: the user enters an email or phone account, requests a
 * verification code, then submits a new password, and each request is sent as a signed form POST.
 * The TextChanged handlers copy typed values into the shared resetPassword request object, which
 * the submit handler then validates, signs and posts. The code button is locked by its Tag while a
 * background countdown thread runs, and the Enter and Leave handlers use each text box's Tag to
 * tell a gray placeholder from real input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Collections.Specialized;
using System.Threading;
using Newtonsoft.Json;
using static SignInHelper.Json;
using Struct = SignInHelper.Struct;
using SignInHelper;
using System.Reflection;
using Tools;
using MultiLingual;

namespace SignInEmail.Forms
{
    public partial class EmailFormResetPassword : Form
    {
        /// <summary>
        /// Request object for the reset call, built once in Init and updated in place by the
        /// TextChanged handlers and the submit handler, so values from an earlier attempt stay in
        /// it.
        /// </summary>
        private Struct.ResetPassword resetPassword;

        /// <summary>
        /// Request object for asking the server to send an email code; its email and timestamp are
        /// filled per click.
        /// </summary>
        private Struct.MailboxVerification verificationCodeEmail;

        /// <summary>
        /// Request object built in Init for phone codes; the phone branch of BtnGetVerificationCode
        /// does not read it.
        /// </summary>
        private Struct.VerificationCode verificationCodePhone;
        public EmailFormResetPassword()
        {
            // The UI culture must be set before InitializeComponent, because ApplyResources there
            // loads the localized text and layout for the current UI culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LanguageAdmin._DefaultLanguage);
            InitializeComponent();
            Localization.RefreshFormLanguage(this);
            BtnSure.BackColor = Struct.BackgroundColor;

            // Init runs after the designer setup, so its placeholder texts and gray colors replace
            // whatever the resources put into the text boxes.
            Init();
            ShowInTaskbar = false;
        }

        private void Init()
        {
            #region 重置密码

            // Fields left empty here (email, phone, code, newPwd) are filled later, and timestamp
            // and signature are set just before each send.
            resetPassword = new Struct.ResetPassword() { 
            
                //API返回签名
                signature = "",
                //请求类型
                requestType = "application/json;charset=utf-8",
                //功能号
                fun = "C3011",
                //appID
                appId = Struct.appId,
                //邮箱号
                email = "",
                //	手机号
                phone = "",
                //账户类型 0为邮箱，1为电话号码
                accountType = "0",
                //验证码
                code = "",
                //新密码
                newPwd = "",
            };
            #endregion

            #region 获取邮箱验证码
            verificationCodeEmail = new Struct.MailboxVerification()
            {
                //API返回签名
                signature = "",
                //请求类型
                requestType = "application/json;charset=utf-8",
                //功能号
                fun = "C3191",
                //appID
                appId = Struct.appId,
                event_ =2
                
            };
        #endregion

            #region 获取手机验证码
            verificationCodePhone = new Struct.VerificationCode()
            {
                //API返回签名
                signature = "",
                //请求类型
                requestType = "application/json;charset=utf-8",
                //功能号
                fun = "C3201",
                //appID
                appId = Struct.appId,
                //短信类型,0为短信，1为语音
                smsType = "0"
            };
#endregion
            // Each box starts with a localized placeholder, and the "False" Tag set below marks it
            // as placeholder rather than user input.
            TxtPhoneNumber.Text = PublicLanguage._Account;
            TxtVerificationCode.Text = PublicLanguage._IdentifyingCode;
            TxtPassword.Text = PublicLanguage._Password;
            TxtDuplicatepassword.Text = PublicLanguage._ConfirmPassword;
            // LightGray, not the designer's gray, is the color Txt_Enter and Txt_Leave use to show
            // placeholder state.
            TxtPassword.ForeColor = TxtDuplicatepassword.ForeColor = TxtVerificationCode.ForeColor = TxtPhoneNumber.ForeColor = Color.LightGray;
            // The Tag values are strings that Txt_Enter parses with Convert.ToBoolean, which
            // accepts "False" and "true" in any casing.
            TxtPhoneNumber.Tag = TxtVerificationCode.Tag = TxtPassword.Tag = TxtDuplicatepassword.Tag = "False";
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWindow_Click(object sender, EventArgs e)
        {
            // Closes the dialog from the custom close panel, since the form has no system border
            // or title bar.
            Dispose();
            Close();
        }
        /// <summary>
        /// 注册按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                if (resetPassword.code != TxtVerificationCode.Text)
                {
                    MessageBox.Show(PublicLanguage._ErrorVerificationCode);
                    return;
                }
                // newPwd holds the text of whichever password box changed last, so this length
                // rule (6 to 16 characters) checks that box; e.g. a 5-character entry is rejected
                // before any request is sent.
                if (resetPassword.newPwd.Length < 6 || resetPassword.newPwd.Length > 16)
                {
                    MessageBox.Show(PublicLanguage._Plsbb);
                    return;
                }
                // Compares the two boxes directly, so a password typed in one box only fails here
                // even if it passed the length check.
                if (TxtPassword.Text != TxtDuplicatepassword.Text)
                {
                    MessageBox.Show(PublicLanguage._PasswordsDiffer);
                    return;
                }
                string returnvale = "";
                // Line breaks are stripped before the account is classified, so a pasted value
                // ending in a line break still matches the email or phone test.
                if (Public.IsEmail(TxtPhoneNumber.Text.Replace("\r\n", "")) == true)
                {

                    // Account type "0" tells the server the account field is the email.
                    resetPassword.accountType = "0";
                    resetPassword.email = TxtPhoneNumber.Text.Replace("\r\n", "");

                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    // A fresh timestamp is set before signing so that it is part of the signed
                    // content.
                    resetPassword.timestamp = Public.GettimeStamp(DateTime.Now);
                    // The sorted dictionary puts the parameters in key order, so the string built
                    // from them does not depend on the order in which reflection returns the
                    // fields.
                    IDictionary<string, string> dir = new SortedDictionary<string, string>();

                    foreach (FieldInfo item in resetPassword.GetType().GetFields())
                    {
                        // A field named "sign" is not signed with its own value; the application
                        // key goes into the signed set in its place, while the POST body below
                        // still sends the field as it is.
                        if (item.Name == "sign")
                        {
                            dir.Add("appKey", Struct.appKey);
                            continue;
                        }
                        // ToString on a null field value throws, which sends control to the catch
                        // block instead of posting a partial request.
                        dir.Add(item.Name, item.GetValue(resetPassword).ToString());
                    }

                    // The hash of the sorted content becomes the signature and must be computed
                    // before the body is built, because the loop below reads the signature field
                    // as well.
                    resetPassword.signature = Public.SHA(Public.GetSignContent(dir));
                    System.Collections.Specialized.NameValueCollection data = new System.Collections.Specialized.NameValueCollection();
                    foreach (FieldInfo item in resetPassword.GetType().GetFields())
                    {
                        data.Add(item.Name, item.GetValue(resetPassword).ToString());
                    }


                    WebClient webClient = new WebClient();
                    // Accept-Language is taken from the current default language, so the server's
                    // Reason text can match the UI.
                    webClient.Headers.Add("Accept-Language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
                    byte[] returnData = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", data);
                    returnvale = Encoding.UTF8.GetString(returnData);
                }

                else if (Public.IsPhoneNumber(TxtPhoneNumber.Text.Replace("\r\n", "")) == true)
                {
                    // Account type "1" marks a phone account; this branch fills a fixed email
                    // value along with the phone number and then signs and posts the same way as
                    // the email branch.
                    resetPassword.accountType = "1";
                    resetPassword.email = "reset@mail.example";
                    resetPassword.phone = TxtPhoneNumber.Text.Replace("\r\n", "");



                    resetPassword.timestamp = Public.GettimeStamp(DateTime.Now);
                    IDictionary<string, string> dir = new SortedDictionary<string, string>();

                    foreach (FieldInfo item in resetPassword.GetType().GetFields())
                    {
                        if (item.Name == "sign")
                        {
                            dir.Add("appKey", Struct.appKey);
                            continue;
                        }
                        dir.Add(item.Name, item.GetValue(resetPassword).ToString());
                    }

                    resetPassword.signature = Public.SHA(Public.GetSignContent(dir));
                    System.Collections.Specialized.NameValueCollection data = new System.Collections.Specialized.NameValueCollection();
                    foreach (FieldInfo item in resetPassword.GetType().GetFields())
                    {
                        data.Add(item.Name, item.GetValue(resetPassword).ToString());
                    }


                    WebClient webClient = new WebClient();
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    webClient.Headers.Add("Accept-Language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
                    byte[] returnData = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", data);
                    returnvale = Encoding.UTF8.GetString(returnData);
                }
                else
                {
                    MessageBox.Show(PublicLanguage._Petca);
                    return;
                }



                // Both branches leave the raw response here; Reason is shown whether or not the
                // call worked, and the dialog closes only when Success reads "true" in any casing.
                RegistrationReturn _RegistrationReturn = JsonConvert.DeserializeObject<RegistrationReturn>(returnvale);
                MessageBox.Show(_RegistrationReturn.Reason);
                if (_RegistrationReturn.Success.ToLower() == "true")
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged first, including a failed deserialization or a null
                // field during signing.
                LogHelper.eventErrorLogUpdata("请求邮箱注册", ex.Message);
                if (MultiLingual.Default.IShttp == true)
                {
                    // The three texts are system network error messages; they are shown as a
                    // localized network notice, and any other exception shows its own message.
                    if (ex.Message.Contains("服务器的名称或地址无法解析") == true || ex.Message.Contains("找不到远程服务器。目标计算机积极拒绝") == true || ex.Message.Contains("由于连接方在一段时间后没有正确答复或连接的主机没有反应，连接尝试失败") == true)
                        MessageBox.Show(PublicLanguage._NetStatusError);
                    else
                        MessageBox.Show(ex.Message);
                }
                else
                {
                    // The flag is set before the handler calls itself again, so a second failure
                    // takes the branch above and the retry happens at most once.
                    MultiLingual.Default.IShttp = true;
                    BtnRegister_Click(null, null);
                }
            }
        }
        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGetVerificationCode_Click(object sender, EventArgs e)
        {
            // The Tag string gates the button: Timer sets it to "False" while counting down, so
            // clicks are ignored until the countdown puts "true" back.
            if (BtnGetVerificationCode.Tag.ToString() == "true")
            {
                try
                {

                    string returnvale = "";

                    if (Public.IsEmail(TxtPhoneNumber.Text.Replace("\r\n", "")) == true)
                    {

                        verificationCodeEmail.email = TxtPhoneNumber.Text.Replace("\r\n", "");

                        verificationCodeEmail.timestamp = Public.GettimeStamp(DateTime.Now);
                        IDictionary<string, string> dir = new SortedDictionary<string, string>();

                        foreach (FieldInfo item in verificationCodeEmail.GetType().GetFields())
                        {
                            if (item.Name == "sign")
                            {
                                dir.Add("appKey", Struct.appKey);
                                continue;
                            }
                            // The field is named event_ in the struct, but it is both signed and
                            // sent under the key "event".
                            if (item.Name == "event_")
                            {
                                dir.Add("event",item.GetValue(verificationCodeEmail).ToString());
                            }
                            else
                            {
                                dir.Add(item.Name, item.GetValue(verificationCodeEmail).ToString());
                            }
                        }

                        verificationCodeEmail.signature = Public.SHA(Public.GetSignContent(dir));
                        System.Collections.Specialized.NameValueCollection data = new System.Collections.Specialized.NameValueCollection();
                        foreach (FieldInfo item in verificationCodeEmail.GetType().GetFields())
                        {
                            if(item.Name== "event_")
                                data.Add("event", item.GetValue(verificationCodeEmail).ToString());
                            else
                                data.Add(item.Name, item.GetValue(verificationCodeEmail).ToString());
                        }


                        WebClient webClient = new WebClient();
                        System.Net.ServicePointManager.Expect100Continue = true;
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        webClient.Headers.Add("Accept-Language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
                        byte[] returnData = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", data);
                        returnvale = Encoding.UTF8.GetString(returnData);
                    }

                    else if (Public.IsPhoneNumber(TxtPhoneNumber.Text.Replace("\r\n", "")) == true)
                    {
                        // For phone accounts no request is built here; the countdown starts only
                        // if Public.Validate returns true, and the method then returns before the
                        // shared response handling.
                        if (Public.Validate(TxtPhoneNumber.Text, "", 2, true))
                        {
                            Thread t = new Thread(Timer);
                            t.Start(60);
                        }
                        return;
                    }
                    else
                    {
                        MessageBox.Show(PublicLanguage._Petca);
                        return;
                    }
                    // Only the email branch reaches this point; a successful request starts a
                    // 60-second countdown, and a refusal shows the server's reason.
                    RegistrationReturn _RegistrationReturn = JsonConvert.DeserializeObject<RegistrationReturn>(returnvale);
                    if (_RegistrationReturn.Success.ToLower() == "true")
                    {
                        Thread t = new Thread(Timer);
                        t.Start(60);
                    }
                    else
                    {
                        MessageBox.Show(_RegistrationReturn.Reason);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.eventErrorLogUpdata("请求邮箱注册", ex.Message);
                    if (MultiLingual.Default.IShttp == true)
                    {
                        if (ex.Message.Contains("服务器的名称或地址无法解析") == true || ex.Message.Contains("找不到远程服务器。目标计算机积极拒绝") == true || ex.Message.Contains("由于连接方在一段时间后没有正确答复或连接的主机没有反应，连接尝试失败") == true)
                            MessageBox.Show(PublicLanguage._NetStatusError);
                        else
                            MessageBox.Show(ex.Message);
                    }
                    else
                    {
                        MultiLingual.Default.IShttp = true;
                        // A single retry, as in the submit handler; SimpleLog below still runs for
                        // each failure, including after the retry has returned.
                        BtnGetVerificationCode_Click(null, null);
                    }
                    SimpleLog.Log(PublicLanguage._SendVerificationCode, ex.Message);
                }
            }
        }
        /// <summary>
        /// 填写账户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPhoneNumber_Click(object sender, EventArgs e)
        {
            // Clicking clears the box only while it holds the placeholder text, so typed input is
            // kept.
            if (TxtPhoneNumber.Text == PublicLanguage._Account)
            {
                TxtPhoneNumber.Text = "";
            }
        }



        /// <summary>
        /// 填写密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPassword_Click(object sender, EventArgs e)
        {
            if (TxtPassword.Text == PublicLanguage._Password)
            {
                TxtPassword.Text = "";
            }
        }
        /// <summary>
        /// 填写验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtVerificationCode_Click(object sender, EventArgs e)
        {
            if (TxtVerificationCode.Text == PublicLanguage._IdentifyingCode)
            {
                TxtVerificationCode.Text = "";
            }
        }
        /// <summary>
        /// 填写重复密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtDuplicatepassword_Click(object sender, EventArgs e)
        {
            if (TxtDuplicatepassword.Text == PublicLanguage._ConfirmPassword)
            {
                TxtDuplicatepassword.Text = "";
            }
        }

        /// <summary>
        /// Both password boxes write into the same newPwd, so whichever box is edited last decides
        /// what gets validated and sent.
        /// </summary>
        private void TxtPassword_TextChanged(object sender, EventArgs e)
        {
            resetPassword.newPwd = TxtPassword.Text;
        }

        private void TxtDuplicatepassword_TextChanged(object sender, EventArgs e)
        {
            resetPassword.newPwd = TxtDuplicatepassword.Text;
        }

        private void TxtVerificationCode_TextChanged(object sender, EventArgs e)
        {
            // Keeps resetPassword.code in step with the box on each keystroke, so the request
            // always carries the current text.
            resetPassword.code = TxtVerificationCode.Text;
        }

        /// <summary>
        /// Runs on a worker thread started with the number of seconds as a boxed int; e.g. 60 shows
        /// 59, 58 … 0, one value per second, then puts the button back.
        /// </summary>
        private void Timer(object time)
        {
            try
            {
                int i = (int)time;
                // Locking is done first so that a click arriving during the countdown fails the
                // Tag check in BtnGetVerificationCode_Click.
                BtnGetVerificationCode.Tag = "False";
                while (i > 0)
                {
                    i--;
                    // The control can only be changed on the UI thread, so from the worker the
                    // text update is marshalled through Invoke, which blocks until the label is
                    // set.
                    if (BtnGetVerificationCode.InvokeRequired)
                    {
                        // The localized template holds a "$S$" marker that is replaced with the
                        // seconds left.
                        Action<string> actionDelegate = (x) => { BtnGetVerificationCode.Text = PublicLanguage._RIS.Replace("$S$", x.ToString()); };
                        this.BtnGetVerificationCode.Invoke(actionDelegate, i.ToString());
                    }
                    else
                    {
                        BtnGetVerificationCode.Text = PublicLanguage._RIS.Replace("$S$", i.ToString());
                    }

                    Thread.Sleep(1000);
                }

                // Text and Tag are restored together on the UI thread, which re-enables code
                // requests.
                Action actionDelegate1 = () => { BtnGetVerificationCode.Text = PublicLanguage._SendVerificationCode; BtnGetVerificationCode.Tag = "true"; };
                this.Invoke(actionDelegate1);
            }
            catch (Exception ex)
            {
                // An exception on the worker, for example from Invoke once the form has been
                // closed, is logged here instead of ending the process.
                LogHelper.eventErrorLogUpdata("请求邮箱注册", ex.Message);
            }
        }

        private void BtnReturn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Txt_Enter(Object sender, EventArgs e)
        {
            // Shared by all four text boxes; the sender is cast straight to TextBox, so it must
            // only be attached to text boxes.
            TextBox txt = (TextBox)sender;
            // A "False" Tag means the box holds its placeholder, which is cleared; real input is
            // left alone.
            if (!Convert.ToBoolean(txt.Tag.ToString()))
            {
                txt.Text = "";
            }
            txt.ForeColor = Color.Black;
            if (txt.Name == "TxtPassword" || txt.Name == "TxtDuplicatepassword")
            {
                // The color was set to black just above, so entering a password box always turns
                // masking on.
                if (txt.ForeColor == Color.Black) txt.PasswordChar = '*'; else txt.PasswordChar = '\0';
            }
        }

        private void Txt_Leave(Object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // An empty box gets its placeholder back by control name, turns gray and is marked
            // "False" so the next Enter clears it again.
            if (txt.Text == "")
            {
                switch (txt.Name)
                {
                    case "TxtPhoneNumber":
                        txt.Text = PublicLanguage._Account;
                        break;
                    case "TxtVerificationCode":
                        txt.Text = PublicLanguage._IdentifyingCode;
                        break;
                    case "TxtPassword":
                        txt.Text = PublicLanguage._Password;
                        break;
                    case "TxtDuplicatepassword":
                        txt.Text = PublicLanguage._ConfirmPassword;
                        break;
                    default:
                        break;
                }
                txt.ForeColor = Color.LightGray;
                txt.Tag = "False";
            }
            else
            {
                // Non-empty text is marked as real input, so Txt_Enter keeps it on the next focus.
                txt.Tag = "true";
            }
            // Masking follows the color: a gray placeholder is shown in plain text so it stays
            // readable, and a black box holding real input stays masked.
            if (txt.Name == "TxtPassword" || txt.Name == "TxtDuplicatepassword")
            {
                if (txt.ForeColor == Color.Black) txt.PasswordChar = '*'; else txt.PasswordChar = '\0';
            }
        }
    }


}
