/*
 * Wires the main window's menu and toolbar actions: the first-run guide, loading and switching the
 * UI language, opening the website and an elevated admin tool, a delayed startup update check,
 * opening label files from shared templates or drag-and-drop, font-logging diagnostics, and
 * several modal helper dialogs. The two-letter prefix of CurrentLanguage is shared by the website,
 * update and shared-template calls. AutomaticDetection creates _startupUpdateTimer and its tick
 * handler tears it down, so each call yields one check. Opening a file by drag-and-drop makes the
 * new document's draw area the form's currentDrawArea and hands it the current printer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

using DockForms;
using Bindid;
using WeifenLuo.WinFormsUI.Docking;
using iDPRTSharp;
using DrawToolLib;
using PrinterManager;
using MultiLingual;
using Tools;
using PublicTool.HeplerClass;
using System.Threading.Tasks;
using TextBox = System.Windows.Forms.TextBox;
using NorviTra.AidForm;
using NorviTra.Hepler;

namespace NorviTra
{
    public partial class MainForm : Form
    {
        #region 引导页

        /// <summary>
        /// 显示引导页
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GuideNavigation()
        {
            // Four guide steps, shown in list order. The first is placed from coordinates rather
            // than a control: x is the form width minus the property window width, y is fixed at
            // 135, and the height is padded by 42. For example, with a 1200-wide form and a
            // 300-wide property window the step starts at x 900. The third step points at button
            // index 3 of the form toolbar.
            var GuideLists = new List<DrawToolLib.NavigationPage.GuideObject>() {
                new DrawToolLib.NavigationPage.GuideObject{ GuideLocation = new Point(this.Width - m_propertyWindow.Width, 135), GuideSize = new Size(m_propertyWindow.Width, m_propertyWindow.Height + 42),
                                                            GuideTitle = PublicLanguage._ElementAttribute,GuideContent = PublicLanguage._ElementAttributeContant, GuidePosition = 2,GuideScale = MultiLingual.Default.Scale },
                new DrawToolLib.NavigationPage.GuideObject{ GuideControl = this.toolBarEdit, GuideTitle = PublicLanguage._ElementOperation,GuideContent = PublicLanguage._ElementOperationContant, GuidePosition = 0,GuideScale = MultiLingual.Default.Scale },
                new DrawToolLib.NavigationPage.GuideObject{ GuideControl = this.toolBarForm, GuideButtonIndex = 3, GuideTitle = PublicLanguage._Print,GuideContent = PublicLanguage._PrintContant, GuidePosition = 0,GuideScale = MultiLingual.Default.Scale },
                new DrawToolLib.NavigationPage.GuideObject{ GuideControl = this.panel5, GuideTitle = PublicLanguage._MoreHelp,GuideContent = PublicLanguage._MoreHelpContant, GuidePosition = 2,GuideScale = MultiLingual.Default.Scale }
            };

            SimpleGuide.GuideWin guideWindow = new SimpleGuide.GuideWin(GuideLists,this);
            // The first-start key is written as false as soon as the guide is built, not when the
            // user finishes it.
            Default.WriteNodeValue(Settings.Information.IsFirstStartKey, false);

            // GuideWin is a WPF window, so it takes a WinForms owner through the native handle.
            // This keeps it above the main form and lets it minimise and close with it.
            System.Windows.Interop.WindowInteropHelper wih2 = new System.Windows.Interop.WindowInteropHelper(guideWindow);
            wih2.Owner = this.Handle;
            guideWindow.Show();
        }
        #endregion
        #region 多语言功能实现
        /// <summary>
        /// 加载语言
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadLanguage()
        {
            // On failure the user is warned and HasLang is set to false, but startup carries on.
            if (Localization.Load(Default._DefaultLanguage) == false)
            {
                MessageBox.Show(PublicLanguage._CantLoad, PublicLanguage._Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Localization.HasLang = false;
            }
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeLang()
        {
            PublicLanguage.GetXMLValue(CurrentLanguage);

            //菜单栏
            Localization.RefreshToolbarLanguage(statusBar);
            Localization.RefreshToolbarLanguage(toolStrip1);
            Localization.RefreshToolbarLanguage(toolBarForm);
            Localization.RefreshToolbarLanguage(toolBarEdit);
            // The right-click menus for shapes, lines and text are refreshed through the same
            // toolbar routine.
            Localization.RefreshToolbarLanguage(ShapeList);//图形右键菜单
            Localization.RefreshToolbarLanguage(LineList);//线条右键菜单
            Localization.RefreshToolbarLanguage(TextList);//文本右键菜单

            Localization.RefreshFormLanguage(this);//主窗口
            Localization.RefreshFormLanguage(m_labelExplorer);//标签结构窗口
            // TabText is the docked tab caption, separate from Text. Copying it keeps the tab
            // label in step with the translated title.
            m_labelExplorer.TabText = m_labelExplorer.Text;
            Localization.RefreshFormLanguage(m_propertyWindow);//属性编辑窗口
            m_propertyWindow.TabText = m_propertyWindow.Text;
            this.ToolNorviTraJumpTo.Text = PublicLanguage._NorviTraJumpTo;
        }
        #endregion
        #region 主窗口菜单事件
        #region 访问网站
        /// <summary>
        /// 访问网站
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolWebsite_Click(object sender, EventArgs e)
        {
            //检测网络连接状况
            Task task = new Task(() =>
            {
                // Runs on a background task so the connectivity test does not freeze the UI. When
                // online, the site is opened with the first two letters of CurrentLanguage, so
                // "en-US" sends "en".
                if (false == Connection.TestConnection())
                {
                    //无网络
                    MessageBoxEx.Show(PublicLanguage._NetError, MessageBoxEx.IconConstants.Error, PublicLanguage._Hint);
                }
                else
                {
                    //有网络，访问网站
                    //判断是哪个语言环境，进入哪个对应的网站
                    System.Diagnostics.Process.Start("https://www.labelsite.example/index.php?s=" + CurrentLanguage.Substring(0, 2));
                }
                // Marshals back to the UI thread to reset the button colour and the test flags. It
                // runs whether the test passed or failed, so the button can be clicked again.
                this.BeginInvoke(new Action(() =>
                {
                    //已检测网络，解锁重新检测按键
                    WebStationStatus.ButtonIsTestNetwork = false;
                    //点击按键-变浅蓝色
                    ((ToolStripItem)sender).BackColor = WebStationStatus.Default;
                    //重置测试网站返回值
                    WebStationStatus.StaticState = false;
                }));
            });
            // Returns at once; the result arrives later through the task.
            task.Start();
        }

        /// <summary>
        /// 管理员标签管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Administration_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessStartInfo startinfo = new ProcessStartInfo();
                // Shell execution is needed for the "runas" verb to raise the elevation prompt.
                startinfo.UseShellExecute = true;
                // Both paths are built from the current working directory, so they depend on where
                // the process was started.
                startinfo.WorkingDirectory = Environment.CurrentDirectory + @"\管理员标签管理\";
                startinfo.FileName = Environment.CurrentDirectory + @"\管理员标签管理\管理员标签管理\bin\Debug\管理员标签管理.exe";
                startinfo.Verb = "runas";
                try
                {
                    // If the user declines the elevation prompt, Process.Start throws. The inner
                    // catch swallows that and returns quietly.
                    Process.Start(startinfo);
                }
                catch (Exception)
                {
                    return;
                }
            }
            catch (Exception e1)
            {
                // Any other failure is logged to the debug output and rethrown to the caller.
                Debug.WriteLine(e1.Message);
                throw;
            }
        }
        #endregion
        #region 客户端自动更新
        /// <summary>
        /// 客户端自动更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutomaticDetection()
        {
            // 重置定时器
            if (_startupUpdateTimer != null)
            {
                // Stops and disposes an earlier timer so repeated calls never leave two ticks
                // pending.
                _startupUpdateTimer.Stop();
                _startupUpdateTimer.Dispose();
            }
            // This is the Windows Forms timer, so Tick runs on the UI thread and may show a dialog
            // directly.
            _startupUpdateTimer = new Timer();
            _startupUpdateTimer.Interval = 5000; // 5秒后检查更新，确保界面加载完成
            _startupUpdateTimer.Tick += StartupUpdateTimer_Tick;
            _startupUpdateTimer.Start();
        }

        /// <summary>
        /// 启动后检查更新（强制更新时弹出更新窗口）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartupUpdateTimer_Tick(object sender, EventArgs e)
        {
            // One-shot behaviour: the first tick stops, disposes and clears the timer, so the
            // check runs once per AutomaticDetection call.
            if (_startupUpdateTimer != null)
            {
                _startupUpdateTimer.Stop();
                _startupUpdateTimer.Dispose();
                _startupUpdateTimer = null;
            }

            // Skips the check if the application is already closing when the five seconds elapse.
            if (_isApplicationShuttingDown)
                return;

            try
            {
                LogStartupStage("检查开始：准备获取客户端更新信息");
                // 获取当前语言对应的更新信息
                string lang = CurrentLanguage.Length >= 2 ? CurrentLanguage.Substring(0, 2) : "cn";
                PublicTool.HeplerClass.UpdateJson.ReturnUpdateJson updateInfo;
                // A failed request, a null result or null data are all treated alike: the event is
                // logged and no dialog is shown.
                if (!PublicTool.HeplerClass.Update.GetVersionNoUID(lang, out updateInfo) || updateInfo == null || updateInfo.data == null)
                {
                    LogStartupStage("未获取到有效更新信息或返回数据为空，跳过");
                    return;
                }

                // 判断是否强制更新
                bool isForce = false;
                // is_force arrives as text. bool.TryParse accepts "true" in any letter case, while
                // "1" or "yes" leave isForce false.
                if (!string.IsNullOrEmpty(updateInfo.data.is_force))
                    bool.TryParse(updateInfo.data.is_force, out isForce);

                // Non-forced updates are left to the user's manual check, so nothing is shown
                // here.
                if (!isForce)
                {
                    LogStartupStage("检测到非强制更新，保持常规手动检查流程");
                    return;
                }

                LogStartupStage("检测到强制更新，立即弹出更新窗口并阻断主流程");

                using (PublicTool.Forms.UpdateDialog updateForm = new PublicTool.Forms.UpdateDialog(lang, true))
                {
                    // The dialog decides for itself whether it has anything to show. If not, it is
                    // disposed unseen by the using block.
                    if (!updateForm.ShouldDisplay)
                        return;

                    updateForm.StartPosition = FormStartPosition.CenterParent;
                    // Modal with the main form as owner, so the editor is blocked until the update
                    // dialog closes.
                    updateForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failing update check never breaks startup.
                Tools.LogHelper.eventErrorLogUpdata("[客户端更新]启动更新检查(统一接口)", ex.Message);
            }
        }

        #endregion

        #region 共享模板

        /// <summary>
        /// 选择共享模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolBarButtonSharedTemplates_Click(object sender, EventArgs e)
        {
            // Modal picker. The chosen template path is opened only when the dialog returns OK.
            using (SharedTemplates mSharedTemplates = new SharedTemplates())
            {
                mSharedTemplates.StartPosition = FormStartPosition.CenterParent;
                mSharedTemplates.Currentlang = CurrentLanguage.Substring(0, 2);
                if (mSharedTemplates.ShowDialog() == DialogResult.OK)
                {
                    OpenTheFile(mSharedTemplates.Path);
                }
            }
        }
        #endregion
        #region 文件拖拽实现打开
        /// <summary>
        /// 在窗口上释放 连续性打印文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is handled; any others are ignored.
            string[] file = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (file.Length != 0)
            {
                String filepath = file[0];
                var extractedfilePath = file[0];
                string folderpath; //加密文件原路径及打开文件的路径
                try
                {
                    // Probes whether the file parses as XML. If loading throws, the file is
                    // treated as encrypted and GetDecryptFile replaces filepath by reference. A
                    // plain XML file keeps filepath equal to the dropped path.
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(extractedfilePath);
                }
                catch (Exception)
                {
                    EncryptionAssistant.GetDecryptFile(ref filepath);
                }

                FileInfo fileInfo = new FileInfo(filepath);
                // The folder comes from filepath, which may be the decrypted location, and is
                // stored on the document as its open path.
                folderpath = fileInfo.DirectoryName;
                // The duplicate check uses the dropped path. An already open file only produces a
                // message.
                if (FindDocumentExits(extractedfilePath))
                {
                    MessageBox.Show(PublicLanguage._FileOpened + extractedfilePath);
                }
                else
                {
                    LabelDoc doc;
                    doc = LoadDocument(extractedfilePath);
                    doc.OpentFilePath = folderpath;
                    // The new document becomes current and receives the selected printer, so later
                    // printing uses it.
                    currentDrawArea = doc.GetDrawArea();
                    currentDrawArea.CurrentPrinter = CurrentPrinter;// 信息交换
                    // SystemMdi documents become ordinary MDI children; every other style is
                    // hosted by the dock panel.
                    if (dockPanel.DocumentStyle == DocumentStyle.SystemMdi)
                    {
                        doc.MdiParent = this;
                        doc.Show();
                    }
                    else
                        doc.Show(dockPanel);
                    try
                    {
                        // Content is loaded only after the window is shown. On failure the window
                        // is closed and the error is shown over the main form.
                        docManager.OpenDocument(filepath);
                    }
                    catch (Exception ex)
                    {
                        doc.Close();
                        MessageBoxEx.Show(this, ex.Message);
                    }

                    // Fits the zoom of the new document to its window.
                    SetAdjustZoom(doc);
                }
            }
        }
        /// <summary>
        /// 文件拖动时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainForm_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Copy is offered only for file lists; other data leaves the effect as it was.
                e.Effect = DragDropEffects.Copy;
            }
        }
        /// <summary>
        /// 文件拖动到窗口时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            //With motion windows Cheng are pulled to the forefront
            base.Focus();
        }
        #endregion
        #region 字体
        /// <summary>
        /// 导出窗口字体
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="formName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetFontInformation(Control.ControlCollection controls, string formName)
        {
            // Walks the control tree depth-first. It logs type, name and font for each control and
            // repeats the form name on every nested entry.
            foreach (Control control in controls)
            {
                Font font = control.Font;
                SimpleLog.Log("\n    ***** " + formName);
                SimpleLog.Log("                       *** ******控件类型：" + control.GetType().Name);
                SimpleLog.Log("                       *** ******控件名称：" + control.Name);
                SimpleLog.Log("                       *** ******字体：" + font.Name);
                if (control.HasChildren)
                {
                    GetFontInformation(control.Controls, formName);
                }
            }
        }

        /// <summary>
        /// 获取窗体字体
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void getFonts()
        {
            //获取程序集
            Assembly m_Assembly = Assembly.GetExecutingAssembly();
            //遍历程序集中的所有类型
            Type[] types = m_Assembly.GetTypes();
            // Creates every Form-derived type in the executing assembly through its parameterless
            // constructor. Types that cannot be built that way throw and are skipped by the empty
            // catch.
            foreach (Type type in types)
            {
                //是否从Form类继承
                if (typeof(Form).IsAssignableFrom(type))
                {
                    string formName = type.Name;
                    try
                    {
                        //获得窗体的实例 
                        Form frm = Activator.CreateInstance(type) as Form;
                        //遍历frm的所有控件
                        GetFontInformation(frm.Controls, formName);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        #endregion
        #endregion

        #region HMark跳转和驱动下载

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolNorviTraJumpTo_Click(object sender, EventArgs e)
        {
            // Modal dialog centred on the main window, disposed when the using block ends.
            using (PublicTool.Forms.FormJumpTo formJumpTo = new PublicTool.Forms.FormJumpTo())
            {
                formJumpTo.StartPosition = FormStartPosition.CenterParent;
                if (formJumpTo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DriverDownload_Click(object sender, EventArgs e)
        {
            // Modal driver-download dialog, centred and disposed like the jump dialog.
            using (PublicTool.Forms.DriverDownload driverDownload = new PublicTool.Forms.DriverDownload())
            {
                driverDownload.StartPosition = FormStartPosition.CenterParent;
                driverDownload.ShowDialog();

            }
        }
        #endregion

        #region AI拆分标签识别
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AI_Click(object sender, EventArgs e)
        {
            // An empty cloud user id starts the sign-in flow first. The usage counts are then
            // fetched for whatever id is set afterwards.
            if (PublicTool.HeplerClass.Post.CloudUserid == string.Empty) btn_SignIn_Click(null, null);
            accountUseCount = NorviTra.Hepler.UploadTemplate.GetAccountUseCount(PublicTool.HeplerClass.Post.CloudUserid);
            // Passes membership status and the usage counts from the account query to the
            // recognition dialog.
            using (NorviTra.AidForm.AIRecognitionCheck advance = new NorviTra.AidForm.AIRecognitionCheck(isMember, accountUseCount.how_many,accountUseCount.not_member,accountUseCount.Member, PublicTool.HeplerClass.Post.CloudUserid)) {
                advance.StartPosition = FormStartPosition.CenterParent;
                advance.ShowDialog();
            }
        }
       #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on the explicit Dispose path, when disposing
            // is true. The base class is then left to clean up the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
