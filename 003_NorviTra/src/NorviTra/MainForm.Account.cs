/*
 * Handles the account and cloud side of the main form: menu tags, sign-in and sign-out, membership
 * status, template upload and download, update checks, web pages, tooltips, CPCL export and
 * first-run guide windows. Post.CloudUserid is the shared sign-in flag, and an empty value means
 * signed out. Every path that needs an account first calls btn_SignIn_Click, then checks the flag
 * again. Web pages open by setting the page and url fields and then starting a Task that runs
 * ThreadMethod. Template upload goes from the button to a background task and then back to the UI
 * thread through Invoke. There, _uploadTemplate saves the document, uploads the file and registers
 * it with the server.
 */
using ExpandMethod;
using NorviTra.Hepler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PublicTool;
using PublicTool.HeplerClass;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using DrawToolLib.PrinterData;
using HttpDown = PublicTool.HeplerClass.HttpDown;
using Tools;

namespace NorviTra
{
    public partial class MainForm : Form
    {

        #region 根据会员仓储信息跳转菜单
        /// <summary>
        ///根据会员仓储信息跳转菜单
        /// </summary>
        /// <param name="tag"></param>
        private void MenbroReturn(string tag)
        {
            // The tag selects the action. Branches that open a page assign url before starting the
            // task, because ThreadMethod reads the shared url field only when it runs. Tags that
            // match no case reach default and do nothing.
            switch (tag)
            {
                case "AboutBox":
                    // This page needs a cloud user id. Without one, the method calls itself with
                    // "LogIn" to show the sign-in dialog. The page is not opened afterwards, even
                    // if sign-in succeeds.
                    if (!string.IsNullOrEmpty(Post.CloudUserid))
                    {
                        page = "Personal-info.asp";
                        // Format slots are {0} host, {1} page, {2} token, {3} user id, {4} phone,
                        // {5} email, {6} user name and {7} language. Nothing separates {0} from
                        // "ver-user", so host must already end with a slash.
                        url = string.Format("{0}ver-user/login-jump.asp?token={2}&page={1}&UserID={3}&phone={4}&Email={5}&Username={6}&language={7}", host, page, SignInHelper.Public.token, Post.CloudUserid, phone, email, userName, CurrentLanguage);
                        // Each page request replaces the task field with a new started Task. An
                        // earlier task is not waited for.
                        task = new Task(ThreadMethod);
                        task.Start();
                    }
                    else
                    {
                        MenbroReturn("LogIn");
                    }
                    break;
                // Clearing CloudUserid is what every other branch treats as signed out. The button
                // image and member panel are then reset, and the stored user fields in the current
                // language's XML file are blanked.
                case "LogOut":
                    Post.CloudUserid = String.Empty;
                    BtnUserSetting.BackgroundImage = NorviTra.Properties.Resources.NorviTra_Unlogin;//退出登录按钮
                    plMember.Visible = false;
                    // With CurrentLanguage X, the path is the base directory, then
                    // language\X\X.xml. Each language keeps its own file with the user fields.
                    string mlpath = System.AppDomain.CurrentDomain.BaseDirectory + "language\\" + CurrentLanguage + "\\" + CurrentLanguage + ".xml";
                    // updateinfo gets the key, an empty value and a third argument. For userid and
                    // username that argument is the localized login-status text; for the picture
                    // path and signalcorporate it is an empty string.
                    SignInHelper.LanguageAdmin.updateinfo(mlpath, "userid", "", MultiLingual.PublicLanguage._Loginstatus);
                    SignInHelper.LanguageAdmin.updateinfo(mlpath, "username", "", MultiLingual.PublicLanguage._Loginstatus);
                    SignInHelper.LanguageAdmin.updateinfo(mlpath, "headpicpath", "", "");
                    SignInHelper.LanguageAdmin.updateinfo(mlpath, "signalcorporate", "", "");
                    break;
                // Each language constant passes the tag itself to LanguageSet, so the tag value is
                // also the code that gets stored as the default language.
                case Language.ZH_CN:
                    LanguageSet(tag);
                    break;
                case Language.EN_US:
                    LanguageSet(tag);
                    break;
                case Language.ZH_TW:
                    LanguageSet(tag);
                    break;
                case Language.PT_PT:
                    LanguageSet(tag);
                    break;
                case Language.FR_FR:
                    LanguageSet(tag);
                    break;
                case Language.IT_IT:
                    LanguageSet(tag);
                    break;
                case Language.ES_ES:
                    LanguageSet(tag);
                    break;
                case "HelperCenter":
                    if (!string.IsNullOrEmpty(Post.CloudUserid))
                    {
                        page = "Reference-material.asp";
                        url = string.Format("{0}ver-user/login-jump.asp?token={2}&page={1}&UserID={3}&phone={4}&Email={5}&Username={6}&language={7}", host, page, SignInHelper.Public.token, Post.CloudUserid, phone, email, userName, CurrentLanguage);
                        task = new Task(ThreadMethod);
                        task.Start();
                    }
                    else
                    {
                        MenbroReturn("LogIn");
                    }
                    break;
                // LogIn and Update reuse the click handlers with null sender and arguments.
                // Neither handler reads them.
                case "LogIn":
                    btn_SignIn_Click(null, null);
                    break;
                case "Update":
                    DetectUpdates_Click(null, null);
                    break;

                // Unlike the other page branches, this one does not check sign-in first, so the
                // URL is built with whatever CloudUserid holds, even an empty value.
                case "BtnUserSetting":
                    page = "Personal-center.asp";
                    url = string.Format("{0}ver-user/login-jump.asp?token={2}&page={1}&UserID={3}&phone={4}&Email={5}&Username={6}&language={7}", host, page, SignInHelper.Public.token, Post.CloudUserid, phone, email, userName, CurrentLanguage);
                    task = new Task(ThreadMethod);
                    task.Start();
                    break;
                // These three tags share one branch, and all of them lead to the personal centre
                // page.
                case "OpenMember":
                case "Renew":
                case "Expansion":
                    if (!string.IsNullOrEmpty(Post.CloudUserid))
                    {
                        page = "Personal-center.asp";
                        url = string.Format("{0}ver-user/login-jump.asp?token={2}&page={1}&UserID={3}&phone={4}&Email={5}&Username={6}&language={7}", host, page, SignInHelper.Public.token, Post.CloudUserid, phone, email, userName, CurrentLanguage);
                        task = new Task(ThreadMethod);
                        task.Start();
                    }
                    else
                    {
                        MenbroReturn("LogIn");
                    }
                    break;
                case "PersonCenter":
                    if (!string.IsNullOrEmpty(Post.CloudUserid))
                    {
                        page = "Personal-center.asp";
                        url = string.Format("{0}ver-user/login-jump.asp?token={2}&page={1}&UserID={3}&phone={4}&Email={5}&Username={6}&language={7}", host, page, SignInHelper.Public.token, Post.CloudUserid, phone, email, userName, CurrentLanguage);
                        task = new Task(ThreadMethod);
                        task.Start();
                    }
                    else
                    {
                        MenbroReturn("LogIn");
                    }
                    break;
                // Opens the welcome page under host without needing sign-in. When the Logo setting
                // is 0, a fixed address replaces it.
                case Language.W1250:
                    url = string.Format("{0}Brochure/Welcomeen.htm", host);
                    if (MultiLingual.Default.Logo == 0)
                        url = "http://www.labelsite.example/Brochure/Welcome.htm";
                    task = new Task(ThreadMethod);
                    task.Start();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据标签切换语言
        /// </summary>
        /// <param name="tag"></param>
        private void LanguageSet(string tag)
        {
            // Acts only when the tag differs from the current language. The new default is written
            // before the prompt, so it takes effect at the next start even if the user answers No.
            if (!CurrentLanguage.Equals(tag))
            {
                MultiLingual.Default.WriteDefaultLanguage(tag);
                DialogResult dr = MessageBoxEx.Show(this, MultiLingual.PublicLanguage._Restart, MultiLingual.PublicLanguage._Prompt, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    Program.RestartApplication();
                }
            }
        }
        #endregion

        #region 获取我的会员信息
        /// <summary>
        /// 获取我的会员信息
        /// </summary>
        /// <param name="Currentlang">语言</param>
        private void GetMemberStatus(string Currentlang)
        {
            // Sends a signed form POST and reads a JSON reply. A code of 200 updates isMember,
            // memberDays and the member panel. Any other reply, or any exception, leaves them as
            // they were.
            try
            {
                WebClient webClient = new WebClient();
                NameValueCollection httpPostedParam = new NameValueCollection();

                // The time stamp, appid and signature live on the shared postStruct and are
                // refreshed before each request. _uploadTemplate writes the same fields.
                postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                postStruct.appid = Post.appID;
                IDictionary<string, string> query = new SortedDictionary<string, string>();
                // The signature is a SHA hash of an MD5 value built from the appid, the current
                // time stamp and the app key. Because the time stamp changes, the signature is
                // recomputed per request.
                postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
                // Every public field of postStruct becomes a form value under its field name. A
                // null field value makes ToString throw, which the catch below handles.
                foreach (FieldInfo f in postStruct.GetType().GetFields())
                {
                    httpPostedParam.Add(f.Name, f.GetValue(postStruct).ToString());
                }
                webClient.Headers.Add("Accept-Language", Currentlang);
                // The indexer sets or replaces the entry, so user_id appears once even if
                // postStruct already added a user_id field.
                httpPostedParam["user_id"] = Post.CloudUserid;
                byte[] responseBytes = webClient.UploadValues(Post.GetMemberStatus, "POST", httpPostedParam);
                string responsebodyXml = Encoding.UTF8.GetString(responseBytes);
                Post.NewRoot.Root1 rootObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Post.NewRoot.Root1>(responsebodyXml);
                if (rootObject != null && rootObject.code == 200)
                {
                    // status arrives as a string. A non-numeric value makes int.Parse throw into
                    // the catch. A status of 1 means member; any other number means not a member,
                    // but the panel is shown in both cases.
                    int status = int.Parse(rootObject.data.status);
                    if (status == 1)
                    {
                        isMember = true;
                        memberDays = GetTime(rootObject.data.expire_time);
                        plMember.Visible = true;
                        plMember.BackgroundImage = NorviTra.Properties.Resources.NorviTra_IsVIP;
                    }
                    else
                    {
                        isMember = false;
                        plMember.Visible = true;
                        plMember.BackgroundImage = NorviTra.Properties.Resources.NorviTra_NoVIP;
                    }
                }
                else
                {
                    // Non-200 replies and replies that deserialize to null are logged raw,
                    // together with the method name.
                    SimpleLog.Log(responsebodyXml, "GetMemberStatus");
                }
            }
            catch (Exception ex)
            {
                // Network and parse errors are only logged. The user sees no message.
                LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
            }
        }

        /// <summary>
        /// 返回会员时间
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <param name="AccurateToMilliseconds"></param>
        /// <returns></returns>
        public DateTime GetTime(long TimeStamp, bool AccurateToMilliseconds = false)
        {
            //获取本机时间
            DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 01, 01));
            // The time stamp is in seconds unless the flag is set. There is 1 tick = 100 ns, so
            // seconds are multiplied by 10,000,000 and milliseconds by 10,000. For example, 86400
            // seconds gives 864,000,000,000 ticks, which is one day after the local epoch start.
            if (AccurateToMilliseconds)
            {
                return startTime.AddTicks(TimeStamp * 10000);
            }
            else
            {
                return startTime.AddTicks(TimeStamp * 10000000);
            }
        }
        #endregion

        #region 根据关闭菜单跳转
        /// <summary>
        /// 关闭菜单
        /// </summary>
        /// <param name="tag"></param>
        private void CloseReturn(string tag)
        {
            // An empty tag does nothing. With no open document, a prompt is shown instead.
            // Otherwise the tag is passed to the active document as a tool name, and any exception
            // is logged and shows the same prompt.
            try
            {
                if (!string.IsNullOrEmpty(tag))
                {
                    if (currentDoc == null)
                    {
                        MessageBox.Show(MultiLingual.PublicLanguage._CreateTheTaskFirst);
                        return;
                    }
                    // The switch has only a default branch, so every tag goes to SetActiveTool.
                    switch (tag)
                    {
                        default:
                            currentDoc?.SetActiveTool(tag);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
                MessageBox.Show(MultiLingual.PublicLanguage._CreateTheTaskFirst);
            }
        }

        #endregion

        #region 

        /// <summary>
        /// 添加鼠标滑过提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Prompt_MouseHover(object sender, EventArgs e)
        {
            // dicCtls keeps one ToolTip per control name. When the name is missing, FirstOrDefault
            // returns a default pair whose Key is null, and the check below catches that case.
            var key = dicCtls.Where(a => a.Key == (sender as Control).Name).FirstOrDefault();
            ToolTip toolTip = null;
            if (string.IsNullOrEmpty(key.Key))
            {
                toolTip = new ToolTip
                {
                    AutoPopDelay = 5000,
                    InitialDelay = 500,
                    ReshowDelay = 500,
                    ShowAlways = true
                };
                // The first hover creates and stores the ToolTip. Later hovers reuse it, so a
                // control never gets a second ToolTip.
                dicCtls.AddOrReplace((sender as Control).Name, toolTip);
            }
            else
                toolTip = key.Value;
            toolTip.Active = true;
            // Only these seven control names get tooltip text. Other controls still get an active
            // ToolTip, but it has no text.
            switch ((sender as Control).Name)
            {
                case ("WinText"):
                    toolTip.SetToolTip(this.WinText, MultiLingual.PublicLanguage._WinTextTip);
                    break;
                case ("GeneralBarcode"):
                    toolTip.SetToolTip(this.GeneralBarcode, MultiLingual.PublicLanguage._BarcodeTip);
                    break;
                case ("QRCode"):
                    toolTip.SetToolTip(this.QRCode, MultiLingual.PublicLanguage._QRCodeTip);
                    break;
                case ("Image"):
                    toolTip.SetToolTip(this.Image, MultiLingual.PublicLanguage._ImageTip);
                    break;
                case ("Table"):
                    toolTip.SetToolTip(this.Table, MultiLingual.PublicLanguage._TableTip);
                    break;
                case ("Line"):
                    toolTip.SetToolTip(this.Line, MultiLingual.PublicLanguage._LineTip);
                    break;
                case ("Rectangle"):
                    toolTip.SetToolTip(this.Rectangle, MultiLingual.PublicLanguage._RectangleTip);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 导出CPCL模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportCPCL_Click(object sender, EventArgs e)
        {
            try
            {
                // The cpcltxt folder is created if missing, then passed to Preview.DelectDir
                // before the export writes into it.
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"\cpcltxt");
                Preview.DelectDir(AppDomain.CurrentDomain.BaseDirectory + @"\cpcltxt");
                // The cast expects the active document to be a LabelDoc. Anything else throws, and
                // the catch shows the export-failure message.
                var doc = (DockForms.LabelDoc)dockPanel.ActiveDocument;
                string tempPath = doc.FileName;
                // Saves a new .hpj copy. tempPath is updated by ref and is the file that TOTxt
                // converts. When saving returns false, no message is shown.
                bool saveResult = docManager.SaveDocumen(DrawToolLib.SaveType.SaveNew, ref tempPath, doc.OpentFilePath, ".hpj");
                if (saveResult)
                {
                    ConvertTOCPCL.TOTxt(tempPath);
                    MessageBoxEx.Show(this, MultiLingual.PublicLanguage._Exportsuccessful);
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._EFPCANTP);
            }
        }

        private void btn_SignIn_Click(object sender, EventArgs e)
        {
            string userId = string.Empty,
                   company = string.Empty;
            // The sign-in dialog appears only when signed out. In either case, the membership
            // status is refreshed at the end if a user id exists.
            if (String.IsNullOrEmpty(Post.CloudUserid))
            {
                // Signin fills the head_pic, phone, email, token and userName fields, which the
                // page URLs in MenbroReturn later use.
                if (NorviTra.SignIn.LogIn.Signin(CurrentLanguage, Color.FromArgb(0, 53, 145), out company, out userId, out head_pic, out phone, out email, out token, out userName) == true)
                {
                    Post.CloudUserid = userId;
                    // An empty id after a reported success skips the avatar, the control point and
                    // the membership check.
                    if (String.IsNullOrEmpty(Post.CloudUserid))
                        return;
                    //任务栏个人中心，显示头像
                    if (string.IsNullOrEmpty(head_pic))
                    {
                        BtnUserSetting.BackgroundImage = NorviTra.Properties.Resources.NorviTra_Login;
                    }
                    else
                    {
                        // The avatar always goes to the same userPic.png. The old file is deleted
                        // first, so a failed download leaves no picture from an earlier sign-in.
                        string savePath = System.AppDomain.CurrentDomain.BaseDirectory + @"userPic.png";
                        if (System.IO.File.Exists(savePath))
                        {
                            System.IO.File.Delete(savePath);
                        }
                        bool flag = HttpDown.HttpDownload(head_pic, savePath);
                        if (!flag)
                        {
                            System.IO.File.Delete(savePath);
                        }
                        if (flag)
                        {
                            //使用Image.FromFile进行读取时 , 图片文件会被独占 , 不会被解除 , 方法为:
                            Image img = System.Drawing.Image.FromFile(savePath);
                            // The Bitmap copy holds the pixels on its own. Disposing the loaded
                            // image then frees the file, so the next sign-in can delete it.
                            Image img2 = new Bitmap(img);
                            BtnUserSetting.BackgroundImage = img2;
                            img.Dispose();
                        }
                    }
                    // Only for the OfficialVersionen build, a local task waits 3 seconds and then
                    // creates a control point for the captured userId. This local task does not
                    // touch the task field.
                    if (MultiLingual.Default.Version == MultiLingual.Versionenumeration.OfficialVersionen)
                    {
                        Task task = new Task(delegate ()
                        {
                            System.Threading.Thread.Sleep(3000);
                            ControlPointOperation.AddControlPoint(userId);//创建控制点
                        });
                        task.Start();
                    }

                }

            }
            if (!string.IsNullOrEmpty(Post.CloudUserid))
            {
                GetMemberStatus(CurrentLanguage);
            }
        }

        /// <summary>
        /// 云模板下载与上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cloud_Click(object sender, EventArgs e)
        {
            // If sign-in is cancelled, CloudUserid stays empty and nothing further happens.
            if (Post.CloudUserid == string.Empty)
                btn_SignIn_Click(null, null);
            if (Post.CloudUserid != string.Empty)
            {
                // The sender must be a ToolStripButton whose Tag names the action. Any other
                // sender makes the cast throw.
                switch (((ToolStripButton)sender).Tag.ToString())
                {
                    case ("UploadTemplate"):
                        using (PublicTool.Forms.CloudShareTemplates form2 = new PublicTool.Forms.CloudShareTemplates(Post.CloudUserid))
                        {
                            form2.StartPosition = FormStartPosition.CenterParent;
                            // The dialog gets the first two characters of the language code, so
                            // CurrentLanguage must have at least two characters.
                            form2.Currentlang = this.CurrentLanguage.Substring(0, 2);
                            if (form2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                _path = form2.Path;
                                try
                                {
                                    // The chosen file is first loaded as plain XML, with
                                    // XmlResolver set to null so no external resources are
                                    // fetched. If loading fails, the file is treated as encrypted,
                                    // and GetDecryptFile replaces _path through ref before the
                                    // file is opened.
                                    XmlDocument xmlDoc = new XmlDocument();
                                    xmlDoc.XmlResolver = null;
                                    xmlDoc.Load(_path);
                                }
                                catch
                                {
                                    EncryptionAssistant.GetDecryptFile(ref _path);
                                }
                                OpenTheFile(_path);
                            }
                        }
                        break;
                    case ("DownloadTemplate"):
                        if (Post.CloudUserid == string.Empty)
                            btn_SignIn_Click(null, null);
                        using (PublicTool.Forms.CloudData form2 = new PublicTool.Forms.CloudData(Post.CloudUserid))
                        {
                            form2.StartPosition = FormStartPosition.CenterParent;
                            form2.Currentlang = this.CurrentLanguage.Substring(0, 2);
                            // FileType 0 is passed to the download dialog. An OK result needs no
                            // further work here.
                            form2.FileType = 0;
                            if (form2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                            }
                        }
                        break;
                }
            }
        }

        private void DetectUpdates_Click(object sender, EventArgs e)
        {
            // The update dialog gets the two-letter language and true. Its result is not used.
            using (PublicTool.Forms.UpdateDialog form2 = new PublicTool.Forms.UpdateDialog(CurrentLanguage.Substring(0, 2), true))
            {
                form2.StartPosition = FormStartPosition.CenterParent;
                if (form2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                }
            }
        }
        
        /// <summary>
        /// 上传模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_UploadTemplate_Click(object sender, EventArgs e)
        {
            if (Post.CloudUserid == string.Empty)
                btn_SignIn_Click(null, null);

            // Uploading needs both a signed-in user and an open document. Otherwise the click does
            // nothing further.
            if (Post.CloudUserid != string.Empty && currentDoc != null)
            {
                Task task = new Task(delegate ()
                {
                    Uploadtemplate();
                });
                task.Start();
            }
        }
        /// <summary>
        /// 上传模板
        /// </summary>
        private void Uploadtemplate()
        {
            try
            {
                // Invoke runs _uploadTemplate on the UI thread with an empty remark, and the
                // background task waits until it finishes. So the network calls run on the UI
                // thread. Without a window handle, Invoke would throw, so the upload is skipped
                // instead.
                if (this.IsHandleCreated) this.Invoke(new Action<string>(_uploadTemplate), new object[] { "" });
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
            }
        }

        /// <summary>
        /// 上传模板: the active label is written to the working copy, the file goes to the cloud
        /// storage, and the template is added to the user's cloud templates.
        /// </summary>
        /// <param name="remark">备注</param>
        private void _uploadTemplate(string remark)
        {
            try
            {
                DockForms.LabelDoc doc = currentDoc;
                string fileName = doc.FileName;
                // The document is saved in place first. If saving fails, the user sees the failure
                // message and nothing is uploaded.
                if (!docManager.SaveDocumen(DrawToolLib.SaveType.Save, ref fileName, doc.OpentFilePath, MultiLingual.Default.Suffix))
                {
                    MessageBoxEx.Show(this, MultiLingual.PublicLanguage._UploadFailed);
                    return;
                }
                // The file sent is the record file at base directory + DocManager.Path +
                // RecordFileName + suffix. It is stored under the name DocName + suffix.
                string record = AppDomain.CurrentDomain.BaseDirectory + DrawToolLib.DocManager.Path + DrawToolLib.DocManager.RecordFileName + MultiLingual.Default.Suffix;
                // A null result means the storage upload failed, so the server registration step
                // is skipped.
                UploadToQiniuCloud.QiniuResult file = UploadToQiniuCloud.UploadData1(doc.DocName + MultiLingual.Default.Suffix, record, true, Post.CloudUserid, "template");
                if (file == null)
                {
                    MessageBoxEx.Show(this, MultiLingual.PublicLanguage._UploadFailed);
                    return;
                }
                // The page size comes from the current drawing area, not from the saved file.
                PrinterManager.Model.LabelPage labelPage = currentDrawArea.PictureArea.PageSetting;
                Post.Upload upload = new Post.Upload
                {
                    name = doc.DocName,
                    template = file.key,
                    version = MultiLingual.Default.VersionNumber,
                    remark = remark,
                    width = labelPage.LabelWidth.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    height = labelPage.LabelHeight.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    img = "",
                    url = file.key
                };
                postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                postStruct.appid = Post.appID;
                postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
                NameValueCollection httpPostedParam = new NameValueCollection();
                // postStruct fields go in first, then the upload fields. NameValueCollection.Add
                // joins repeated names with commas instead of replacing them.
                foreach (FieldInfo f in postStruct.GetType().GetFields())
                {
                    httpPostedParam.Add(f.Name, f.GetValue(postStruct).ToString());
                }
                foreach (FieldInfo f in upload.GetType().GetFields())
                {
                    httpPostedParam.Add(f.Name, f.GetValue(upload).ToString());
                }
                // user_id is set last through the indexer, so it is the value the server receives.
                httpPostedParam["user_id"] = Post.CloudUserid;
                byte[] responseBytes = new WebClient().UploadValues(Post.urlupload1, "POST", httpPostedParam);
                Post.UploadReturn reply = JsonConvert.DeserializeObject<Post.UploadReturn>(Encoding.UTF8.GetString(responseBytes));
                // Only a reply with code 200 counts as success. A null reply or any other code
                // shows the failure message.
                MessageBoxEx.Show(this, reply != null && reply.code == 200 ? MultiLingual.PublicLanguage._UploadSucceeded : MultiLingual.PublicLanguage._UploadFailed);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._UploadFailed);
            }
        }

        /// <summary>
        /// 打开网页: the page in url (member centre, manuals, welcome page) in the browser
        /// </summary>
        private void ThreadMethod()
        {
            try
            {
                // Process.Start with a URL opens it in the default browser. Failures are logged,
                // and no message is shown.
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
            }
        }

        /// <summary>
        /// 快捷方式创建
        /// </summary>
        private void CreateNavigation()
        {
            List<DrawToolLib.NavigationPage.GuideObject> listGuides = new List<DrawToolLib.NavigationPage.GuideObject>()
            {
               new DrawToolLib.NavigationPage.GuideObject(){ GuideControl= this.toolBarForm, GuideButtonIndex=2, GuideTitle= MultiLingual.PublicLanguage._Newlabel, GuideContent= MultiLingual.PublicLanguage._NewlabelContant,GuidePosition=0 ,GuideScale= MultiLingual.Default.Scale},

            };
            SimpleGuide.GuideWin win = new SimpleGuide.GuideWin(listGuides, this);
            // GuideNew is set to false in the settings before the window is shown.
            MultiLingual.Default.WriteNodeValue("GuideNew", false);
            // GuideWin is a WPF window. Making the main form's handle its owner keeps it above the
            // form and ties it to the form's minimizing and closing.
            System.Windows.Interop.WindowInteropHelper swih = new System.Windows.Interop.WindowInteropHelper(win);
            swih.Owner = this.Handle;
            win.Show();
        }
        /// <summary>
        /// 添加快捷方式
        /// </summary>
        private void AddNavigation()
        {
            try
            {
                // The guide is shown only while the AddElement setting is true. The setting is
                // then written as false, so it appears once.
                if (MultiLingual.Default.AddElement)
                {
                    List<DrawToolLib.NavigationPage.GuideObject> listGuides = new List<DrawToolLib.NavigationPage.GuideObject>()
            {
               new DrawToolLib.NavigationPage.GuideObject(){ GuideControl= this.tableLayoutPanel2, GuideTitle= MultiLingual.PublicLanguage._AddElement, GuideContent= MultiLingual.PublicLanguage._AddElementContant,GuidePosition=1 ,GuideScale= MultiLingual.Default.Scale},

            };
                    SimpleGuide.GuideWin win = new SimpleGuide.GuideWin(listGuides, this);
                    MultiLingual.Default.WriteNodeValue("AddElement", false);
                    System.Windows.Interop.WindowInteropHelper swih = new System.Windows.Interop.WindowInteropHelper(win);
                    swih.Owner = this.Handle;
                    win.Show();
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// 快捷方式创建
        /// </summary>
        private void OnNavigation()
        {
            try
            {
                if (MultiLingual.Default.Guide)
                {
                    // BeginInvoke queues CreateNavigation on the UI thread without waiting. It
                    // needs a window handle, so nothing is shown before the handle exists.
                    if (this.IsHandleCreated) this.BeginInvoke(new Action(CreateNavigation));

                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

    }
}
