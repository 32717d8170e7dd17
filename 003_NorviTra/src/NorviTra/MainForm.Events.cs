/*
 * Starts up the label designer's main window, keeps its toolbars in step with the open document,
 * and stops background work at exit. The constructor applies the UI culture, builds the controls
 * and creates the explorer and property windows. MainForm_Load creates the document and event
 * managers, docks those windows and may open a template, then posts CompleteStartupAfterUiReady so
 * it runs after Load returns. That method closes the splash, runs queued UI actions, and starts a
 * 2-second heartbeat timer and a background loop that refreshes data sources every 3 seconds.
 * PerformApplicationShutdownCleanup sets the volatile flags that end the loop and stops the timers
 * and probe process, and it does this only once.
 */
using NorviTra.Hepler;
using NorviTra.Properties;
using NorviTra.SplashScreen;
using PrinterManager;
using PublicLanguage = MultiLingual.PublicLanguage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using CustomControls;
using DockForms;
using DockForms.Properties;
using DrawToolLib;
using FormBase;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PublicTool;
using PublicTool.HeplerClass;
using PublicTool.Forms;
using PublicTool.PDF.Forms;
using Tools;
using WeifenLuo.WinFormsUI.Docking;

namespace NorviTra
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created on the first PDF click and kept, so later clicks reuse the same editor and its
        /// event subscription.
        /// </summary>
        private PublicTool.PDF.Forms.PDFEdit m_PDFEdit;
        /// <summary>
        /// Set in MainForm_Load only when no template path was given; CompleteStartupAfterUiReady
        /// reads it to decide whether to post DeferredCreateNavigation.
        /// </summary>
        private bool _deferredCreateNavigation;
        /// <summary>
        /// StopStartupTimers stops, disposes and clears this timer if it is set.
        /// </summary>
        private System.Windows.Forms.Timer _startupUpdateTimer;
        /// <summary>
        /// Replaced on each StartStartupHeartbeat call; the old instance is stopped and disposed
        /// first.
        /// </summary>
        private System.Windows.Forms.Timer _startupHeartbeatTimer;
        /// <summary>
        /// Built in the constructor around GetContentFromPersistString, the DockPanel Suite
        /// callback that maps a saved persist string back to a dock content.
        /// </summary>
        private DeserializeDockContent m_deserializeDockContent;
        private DockForms.LabelExplorer m_labelExplorer;
        private DockForms.PropertyWindow m_propertyWindow;
        private DocManager docManager;
        private DrawToolLib.EventManager eventManager;
        /// <summary>
        /// Passed to the draw area of each template opened through OpenTheFile.
        /// </summary>
        public PrinterManager.Printer CurrentPrinter;
        private NorviTra.Hepler.AccountUseCount accountUseCount;
        /// <summary>
        /// Read from settings in the constructor; ApplyStartupCulture replaces it with "ZH-CN" when
        /// the stored culture name cannot be used.
        /// </summary>
        private string CurrentLanguage;
        /// <summary>
        /// Draw area of the template last opened by OpenTheFile. While it is null,
        /// SetStateOfControl disables undo, redo and alignment. The background refresh loop also
        /// reads it.
        /// </summary>
        private DrawToolLib.DrawArea currentDrawArea;
        /// <summary>
        /// Volatile because the refresh loop reads it on a worker thread while the UI thread sets
        /// it.
        /// </summary>
        private volatile bool _stopDataSourceRefreshLoop;
        /// <summary>
        /// Volatile for the same reason; once true, the refresh loop, RunOnUiThread and
        /// Application_Idle all stop doing work.
        /// </summary>
        private volatile bool _isApplicationShuttingDown;
        /// <summary>
        /// Makes PerformApplicationShutdownCleanup run its body once, even if it is called more
        /// than once.
        /// </summary>
        private bool _shutdownCleanupPerformed;
        /// <summary>
        /// Read and cleared only under _startupProbeLock, so only one caller ever gets the process
        /// to kill and dispose.
        /// </summary>
        private System.Diagnostics.Process _startupProbeProcess;
        private readonly object _startupProbeLock = new object();
        private bool isMember = false;
        private System.DateTime memberDays;
        private string userName = "";
        private string phone = "";
        private string email = "";
        private string token = "";
        private string head_pic = "";
        private PublicTool.HeplerClass.Post.PostStruct postStruct;
        private string _path = "";
        private bool rulerVisible = true;
        private bool gridsVisible;
        private int gridsWidth = 16;
        private bool _controlKey = false;
        private System.Drawing.Size tmpSize;
        private System.Drawing.Point tmpLocation;
        private PublicTool.Forms.frmMenbro frmMenbro;
        private string page = "";
        private string url = string.Empty;
        private string host = MultiLingual.Default.WebURL;
        private System.Threading.Tasks.Task task;
        private PublicTool.Forms.FCommonIconsII frm;
        private Dictionary<string, System.Windows.Forms.ToolTip> dicCtls = new Dictionary<string, System.Windows.Forms.ToolTip>();
        private System.ComponentModel.IContainer components = null;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel tsStuMousePointY;
        private System.Windows.Forms.ToolStripStatusLabel tsStuPrint;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDDBtnGrid;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDDBtnRule;
        private System.Windows.Forms.ToolStripStatusLabel tsStuMousePointX;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel paneltop;
        private System.Windows.Forms.Panel panel_left;
        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.Panel panel38;
        private System.Windows.Forms.Panel panel37;
        private System.Windows.Forms.Panel panel36;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel8;
        private System.Windows.Forms.StatusStrip statusBar;
        private CustomControls.StatusStripZoomInOut statusStripZoomInOutBar;
        private System.Windows.Forms.TableLayoutPanel tabdrag;
        private System.Windows.Forms.Button btnzoomout;
        private System.Windows.Forms.Button btnzoomin;
        private System.Windows.Forms.Button btnclose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ContextMenuStrip ShapeList;
        private System.Windows.Forms.ToolStripMenuItem rectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem roundRectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diamondToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ellipseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem triangleToolStripMenuItem;
        private System.Windows.Forms.Button WinText;
        private System.Windows.Forms.Button GeneralBarcode;
        private System.Windows.Forms.Button Image;
        private System.Windows.Forms.Button QRCode;
        private System.Windows.Forms.Button Rectangle;
        private System.Windows.Forms.Button Line;
        private System.Windows.Forms.ContextMenuStrip LineList;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem horizontalLineToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ExportOrdersList;
        private System.Windows.Forms.ToolStripMenuItem ExportCPCL;
        private System.Windows.Forms.ContextMenuStrip TextList;
        private System.Windows.Forms.ToolStripMenuItem TSMText;
        private System.Windows.Forms.ToolStripMenuItem TSMTimeText;
        private System.Windows.Forms.ToolStripMenuItem SolidRectangleToolStripMenuItem;
        private System.Windows.Forms.Button Table;
        private System.Windows.Forms.ToolStrip toolBarForm;
        private System.Windows.Forms.ToolStripButton toolBarButtonNew;
        private System.Windows.Forms.ToolStripButton toolBarButtonOpen;
        private System.Windows.Forms.ToolStripButton toolBarButtonSave;
        private System.Windows.Forms.ToolStripButton toolBarButtonPreview;
        private System.Windows.Forms.ToolStripButton toolBarButtonPageSetup;
        private System.Windows.Forms.ToolStripButton toolBarButtonSharedTemplates;
        private System.Windows.Forms.ToolStripButton toolBarButtonCloudTemplate;
        private System.Windows.Forms.ToolStripButton toolBarButtonCloudData;
        private System.Windows.Forms.ToolStripButton toolBarButtonUploadTemplate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.ToolStrip toolBarEdit;
        private System.Windows.Forms.ToolStripButton toolBarButtonUndo;
        private System.Windows.Forms.ToolStripButton toolBarButtonRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolBarButtonAlignLeft;
        private System.Windows.Forms.ToolStripButton toolBarButtonAlignVCenter;
        private System.Windows.Forms.ToolStripButton toolBarButtonAlignRight;
        private System.Windows.Forms.ToolStripButton toolBarButtonAlignTop;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStripButton toolBarButtonAlignHCenter;
        private System.Windows.Forms.ToolStripButton toolBarButtonAlignBottom;
        private System.Windows.Forms.ToolStripButton toolBarButtonSameWidth;
        private System.Windows.Forms.ToolStripButton toolBarButtonSameHeight;
        private System.Windows.Forms.ToolStripButton toolBarButtonSpaceAcross;
        private System.Windows.Forms.ToolStripButton toolBarButtonSpaceDown;
        private System.Windows.Forms.ToolStripButton toolBarButtonHorizontally;
        private System.Windows.Forms.ToolStripButton toolBarButtonVerticalCentering;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button BtnUserSetting;
        private System.Windows.Forms.Panel plMember;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton txtiDPRTHMark;
        private System.Windows.Forms.ToolStripButton ToolWebsite;
        private System.Windows.Forms.ToolStripButton Administration;
        private System.Windows.Forms.ToolStripButton toolDocumentsPrinting;
        private System.Windows.Forms.ToolStripButton ToolNorviTraJumpTo;
        private System.Windows.Forms.ToolStripButton DriverDownload;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripButton AI;
        /// <summary>
        /// Guards both the queue and the flushed flag, so adding an action and flushing the queue
        /// cannot interleave.
        /// </summary>
        private readonly object _pendingUiActionsLock = new object();
        /// <summary>
        /// Actions posted by RunOnUiThread before startup completes; FlushPendingUiActions runs
        /// them, and shutdown cleanup drops them.
        /// </summary>
        private readonly List<Action> _pendingUiActions = new List<Action>();
        /// <summary>
        /// Once true it never goes back, and RunOnUiThread then runs or posts each action directly.
        /// </summary>
        private bool _pendingUiActionsFlushed;

        /// <summary>
        /// 文件>PDF
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PDFEdit_Click(object sender, EventArgs e)
        {
            // The handler is attached only when the editor is created, so repeated clicks do not
            // stack subscriptions.
            if (m_PDFEdit == null)
            {
                m_PDFEdit = new PublicTool.PDF.Forms.PDFEdit();
                m_PDFEdit.EventHandler += propertyGrid_PropertyValueChanged;
            }
            // Places the editor over the main window with the same position and size.
            m_PDFEdit.StartPosition = FormStartPosition.Manual;
            m_PDFEdit.Location = this.Location;
            m_PDFEdit.Owner = this;
            m_PDFEdit.Size = this.Size;
            // The main window stays hidden after this point. It becomes visible again only when
            // the editor raises EventHandler, which calls propertyGrid_PropertyValueChanged.
            this.Visible = false;
            // ShowDialog blocks until the editor closes. OK copies the editor's position back to
            // the main window; any other result closes the main window.
            if (m_PDFEdit.ShowDialog() == DialogResult.OK)
            {
                this.Location = m_PDFEdit.Location;
            }
            else
            {
                this.Close();
            }
        }
        /// <summary>
        /// 预览结束时,重新显示主窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void propertyGrid_PropertyValueChanged()
        {
            // The call can arrive from another thread after the form is gone, so a disposed form
            // is left alone.
            if (this.IsDisposed)
                return;
            // Calls from other threads are posted back to this same method on the UI thread. A
            // form disposed between the check and the post raises ObjectDisposedException, which
            // is ignored.
            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new Action(() => propertyGrid_PropertyValueChanged()));
                }
                catch (ObjectDisposedException)
                {
                }
                return;
            }
            this.Visible = true;
        }


        /// <summary>
        /// Gets the current document.
        /// </summary>
        /// <value>The current document.</value>
        private LabelDoc currentDoc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With no documents this returns null without touching ActiveDocument. Otherwise
                // the active document is cast to LabelDoc.
                LabelDoc labelDoc = null;
                if (dockPanel.DocumentsCount > 0)
                    labelDoc = (LabelDoc)dockPanel.ActiveDocument;
                return labelDoc;
            }
        }

        /// <summary>
        /// Gets the name of the current document.
        /// </summary>
        /// <value>The name of the current document.</value>
        private string currentDocName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Each use of currentDoc queries the dock panel again. With no active document the
                // name is an empty string.
                if (currentDoc == null) return "";
                else return currentDoc.DocName; }
        }
        
        /// <summary>
        /// Standard Win32 value for the system-command window message.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
     
        /// <summary>
        /// Standard Win32 system-command value for a move; HTCAPTION is the hit-test value for a
        /// title bar.
        /// </summary>
        public const int SC_MOVE = 0xF010; 
        public const int HTCAPTION = 0x0002;
        
        /// <summary>
        /// user32 GetFocus returns the handle of the window with keyboard focus in the calling
        /// thread's message queue.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        // 定义外部函数
        internal static extern System.IntPtr GetFocus();
        [DllImport("user32.dll")]   // 定义外部函数
        public static extern bool ReleaseCapture();  
        
        /// <summary>
        /// user32 SendMessage, declared here with int wParam and lParam.
        /// </summary>
        [DllImport("user32.dll")]   // 定义外部函数
        public static extern bool SendMessage(
          IntPtr hwnd,
          int wMsg, // 消息名称
          int wParam, // 命令名称
          int lParam); // 菜单显示坐标   

        private bool m_bSaveLayout = true;

        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="path"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainForm(string path)
        {
            // The language has to be read and applied before InitializeComponent, so resources
            // load in that culture.
            LogStartupStage(MultiLingual.PublicLanguage._TakeTheLanguageFirst);
            CurrentLanguage = MultiLingual.Default.ReadDefaultLanguage();
            // The upload token address and bucket are those of the edition in the settings.
            global::Tools.VersionSwitching.Version = (global::Tools.Versionenumeration)MultiLingual.Default.Version;
            // Sets the thread's UI culture, falling back if the stored name is not a valid
            // culture.
            ApplyStartupCulture(CurrentLanguage);
            InitializeComponent();
            // FormClosed is subscribed right after the controls exist.
            this.FormClosed += MainForm_FormClosed;
            LoadLanguage();

            // Kept for MainForm_Load, where an empty value means no template is opened.
            _path = path;
            Splasher.Status = MultiLingual.PublicLanguage._Loading;

            
            // The saved printer is set before any document opens, because OpenTheFile hands
            // CurrentPrinter to each draw area.
            SetCurrentPrinter(PrinterSet.GetSavePrinter());
            this.MouseWheel += MainForm_MouseWheel;
            // Creates the explorer and property windows. This must come before the m_labelExplorer
            // line below, which would otherwise see a null field.
            CreateStandardControls();

         
     
            this.ChangeLang();//语言转换
            // In WinForms, RightToLeftLayout only mirrors the form when RightToLeft is Yes.
            this.RightToLeftLayout = true;

            this.m_labelExplorer.RightToLeftLayout = this.RightToLeftLayout;
            this.m_deserializeDockContent = new DeserializeDockContent(this.GetContentFromPersistString);//配置文件
            Splasher.Status = MultiLingual.PublicLanguage._InitializationComplete;
            LogStartupStage(MultiLingual.PublicLanguage._InitializationComplete);
           
        }

        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Load runs on the UI thread after the handle exists, so the BeginInvoke calls below
            // have a window to post to.
            LogStartupStage(MultiLingual.PublicLanguage._StartupLoad);
            try
            {
                LogStartupStage(MultiLingual.PublicLanguage._SetDockFileAndLayout);
                // The managers are created here, not in the constructor, so OpenTheFile below and
                // the docking step can use them.
                InitializeHelperObjects();
                LogStartupStage(MultiLingual.PublicLanguage._DockingLayoutCompleted);
                // Docks the explorer and property windows that the constructor created.
                FormLayoutByCode();

             
                
                LogHelper.AppVersion = MultiLingual.Default.VersionNumber;//记录日志的软件版本号
                // The handler stays on Application.Idle after this, so SetStateOfControl runs each
                // time the message loop goes idle.
                Application.Idle += Application_Idle;//Application.Idle 事件.
                this.Controls.Add(statusBar);//状态栏
                txtiDPRTHMark.Text = MultiLingual.Default.VersionNumber;//HMark软件版本号
                toolStripStatusLabel1.Text += MultiLingual.Default.CustomerCode;
                Task.Factory.StartNew(() => CreateLineTable());
                Task.Factory.StartNew(() => CreateBarCodeTable());
                
                this.Text = MultiLingual.Default.CustomerCode;
                // A Logo setting of 0 picks NorviTra_Logo; any other value picks the alternate
                // logo.
                this.panel4.BackgroundImage = (MultiLingual.Default.Logo == 0 ? NorviTra.Properties.Resources.NorviTra_Logo : NorviTra.Properties.Resources.NorviTra_Logo_symeDex);//HMark软件logo
                // The shared scale is reset to 1.0 before any template is laid out.
                MultiLingual.Default.Scale = 1.0f;

                // An empty path means no template was passed, and the Create setting then decides
                // whether navigation opens after startup.
                if (_path != "")
                {
                    LogStartupStage(MultiLingual.PublicLanguage._OpenTemplateFile);
                    OpenTheFile(_path);//打开模版
                    if (MultiLingual.Default.AddElement)
                    {
                        try
                        {
                            Action a = (() =>
                            {
                            });
                            if (this.IsHandleCreated) this.BeginInvoke(a);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._exception, ex.Message);
                        }
                    }
                }
                else
                {
                    // Only copied here; DeferredCreateNavigation runs later through
                    // CompleteStartupAfterUiReady.
                    _deferredCreateNavigation = MultiLingual.Default.Create;
                }
                // Only logs when a file is missing; startup continues either way.
                this.VerifyStartupProbeDeployment();
                
            }
            catch (Exception ex)
            {
                // Any startup failure is logged and shown as a warning. A failure to show the box
                // is ignored, and startup still goes on.
                LogStartupStage(MultiLingual.PublicLanguage._StartupException + ex.Message);
                LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._exception, ex.Message);
                try
                {
                    MessageBox.Show(MultiLingual.PublicLanguage._DockingLayoutException + ex.Message, MultiLingual.Default.CustomerCode, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                }
            }

            // Posted outside the try, so it is queued even after an exception. Because it goes
            // through the message queue, it runs only after Load returns.
            this.BeginInvoke(new Action(CompleteStartupAfterUiReady));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompleteStartupAfterUiReady()
        {
            try
            {
                // The form is shown, activated and brought to the front before the splash screen
                // closes.
                this.Show();
                this.Activate();
                this.BringToFront();
                LogStartupStage(MultiLingual.PublicLanguage._StartupCompleted);
                LogStartupStage(MultiLingual.PublicLanguage._CancelTheShade);
                SplashScreen.Splasher.Close();//关闭启动遮幕
                LogStartupStage(MultiLingual.PublicLanguage._NavigationInitializationCompleted);

                LogStartupStage(MultiLingual.PublicLanguage._StartingCacheData);
                VisitorLogin();//访客登录
                LogStartupStage(MultiLingual.PublicLanguage._IntervalTier);
                BuryingPoint();//数据埋点
                
                AutomaticDetection();//自动检测
                SilentInstallation();

                // Runs the actions that RunOnUiThread queued up to this point, here on the UI
                // thread. From now on such actions are posted or run as they come. The refresh
                // loop starts after this, so its actions are never queued.
                this.FlushPendingUiActions();
                LogStartupStage(MultiLingual.PublicLanguage._ProceduresForCachingShadingSTP);
                // The heartbeat and the refresh loop start only if every step above succeeded; an
                // exception skips them.
                this.StartStartupHeartbeat();
                this.StartDataSourceRefreshLoop();
                if (_deferredCreateNavigation)
                {
                    // Posted again so that navigation is built after this method returns and the
                    // window is already on screen.
                    this.BeginInvoke(new Action(this.DeferredCreateNavigation));
                }
            }
            catch (Exception ex)
            {
                // On failure the splash is closed here too, so it does not stay over the main
                // window.
                LogStartupStage(MultiLingual.PublicLanguage._StartupCompletionException + ex.Message);
                LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._exception, ex.Message);
                try
                {
                    SplashScreen.Splasher.Close();
                }
                catch
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartStartupHeartbeat()
        {
            // Stops and disposes any earlier timer before a new one replaces it, so only one
            // heartbeat ticks.
            if (_startupHeartbeatTimer != null)
            {
                _startupHeartbeatTimer.Stop();
                _startupHeartbeatTimer.Dispose();
            }

            // Captured by the Tick lambda and reset on each call; for example, 6 seconds after
            // start the timer has logged ticks 1, 2 and 3.
            int tick = 0;
            _startupHeartbeatTimer = new System.Windows.Forms.Timer();
            _startupHeartbeatTimer.Interval = 2000;
            // A WinForms timer raises Tick on the UI thread. Each tick logs the count and the
            // difference between the launch end and start times held in PostStruct.
            _startupHeartbeatTimer.Tick += (sender, e) =>
            {
                tick++;
                LogStartupStage(MultiLingual.PublicLanguage._PerformPost + tick + MultiLingual.PublicLanguage._CountdownTimer2 + (PublicTool.HeplerClass.Post.PostStruct.LaunchEndTime - PublicTool.HeplerClass.Post.PostStruct.launchStartTime));
            };
            _startupHeartbeatTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeferredCreateNavigation()
        {
            LogStartupStage(MultiLingual.PublicLanguage._DelayTasks);
            try
            {
                // If navigation fails, the Create setting is written as false. On the next start
                // MainForm_Load then copies false into _deferredCreateNavigation and skips
                // navigation.
                CreateNavigation();
                LogStartupStage(MultiLingual.PublicLanguage._DelayTasksCompleted);
            }
            catch (Exception ex)
            {
                LogStartupStage("导航创建异常: " + ex.Message);
                LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._OpenNavigationExceptionSetParameters, ex.Message);
                try
                {
                    MultiLingual.Default.WriteNodeValue("Create", false);
                }
                catch
                {
                }
            }
        }

        //设置控件状态
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetStateOfControl()
        {
            bool state = false;
            // The document-dependent buttons are enabled only when the dock panel holds a document
            // and the active one is a LabelDoc.
            if (dockPanel.DocumentsCount > 0 && currentDoc != null) state = true;
		
		    toolBarButtonSave.Enabled = state;
		    toolBarButtonPreview.Enabled = state;
		    toolBarButtonPageSetup.Enabled = state;
		
		    WinText.Enabled = state;
		    GeneralBarcode.Enabled = state;
		    QRCode.Enabled = state;
		    Image.Enabled = state;
		    Line.Enabled = state;
		    Rectangle.Enabled = state;
            Table.Enabled = state;
            toolBarButtonUploadTemplate.Enabled = state;

            bool can_undo = true,
                can_redo = true,
                can_align = true,
                can_align1 = true;
            // With no draw area all four flags are false. Otherwise each flag comes straight from
            // the draw area's own CanUndo, CanRedo, CanAlign and CanAlign1.
            if (currentDrawArea == null)
            {
                can_undo = can_redo = can_align = can_align1 = false;
            }
            else
            {
                can_undo = currentDrawArea.CanUndo;
                can_redo = currentDrawArea.CanRedo;
                can_align = currentDrawArea.CanAlign;
                can_align1 = currentDrawArea.CanAlign1;
            }

		    toolBarButtonUndo.Enabled = can_undo;
            toolBarButtonRedo.Enabled = can_redo;
            
            // CanAlign controls the six edge and center alignment buttons as well as same-size and
            // even-spacing.
            toolBarButtonAlignBottom.Enabled = can_align;
		    toolBarButtonAlignTop.Enabled = can_align;
		    toolBarButtonAlignHCenter.Enabled = can_align;
		    toolBarButtonAlignLeft.Enabled = can_align;
		    toolBarButtonAlignRight.Enabled = can_align;
		    toolBarButtonAlignVCenter.Enabled = can_align;
		    
		    toolBarButtonSameWidth.Enabled = can_align;
		    toolBarButtonSameHeight.Enabled = can_align;
		    toolBarButtonSpaceAcross.Enabled = can_align;
		    toolBarButtonSpaceDown.Enabled = can_align;
		    
		    // CanAlign1 is used only for the two centering buttons.
		    toolBarButtonHorizontally.Enabled = can_align1;
		    toolBarButtonVerticalCentering.Enabled = can_align1;
        }

        /// <summary>
        /// 记录启动阶段
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogStartupStage(string stage)
        {
            // Any logging error is swallowed, so a broken log cannot stop startup or shutdown.
            try
            {
                SimpleLog.Log(stage, "StartupStage");
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyStartupCulture(string language)
        {
            try
            {
                // The CultureInfo constructor throws for a name it does not know. The fallback
                // tries "ZH-CN" and, if that also fails, the invariant culture. For example, an
                // unknown stored name leaves CurrentLanguage as "ZH-CN".
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._ApplyLanguageSettingsException, ex.Message);
                try
                {
                    CurrentLanguage = "ZH-CN";
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(CurrentLanguage);
                }
                catch
                {
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartDataSourceRefreshLoop()
        {
            // Cleared at each start; only PerformApplicationShutdownCleanup sets it back to true.
            _stopDataSourceRefreshLoop = false;
            Task refreshTask = new Task(() =>
            {
                // Each pass refreshes, checks both flags again, then sleeps 3000 ms. A stop
                // request therefore ends the loop within about 3 seconds plus one refresh.
                while (!_stopDataSourceRefreshLoop && !_isApplicationShuttingDown)
                {
                    // Runs on the task's thread, not the UI thread. RefreshDesignSourceList posts
                    // its UI work back through RunOnUiThread.
                    RefreshDesignSourceList(this.symeDexDesignBindingSource);
                    if (_stopDataSourceRefreshLoop || _isApplicationShuttingDown) break;
                    Thread.Sleep(3000);
                }
            });
            refreshTask.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopStartupTimers()
        {
            // Each field is cleared after disposal, so a second call finds nothing to stop.
            if (_startupUpdateTimer != null)
            {
                _startupUpdateTimer.Stop();
                _startupUpdateTimer.Dispose();
                _startupUpdateTimer = null;
            }
            if (_startupHeartbeatTimer != null)
            {
                _startupHeartbeatTimer.Stop();
                _startupHeartbeatTimer.Dispose();
                _startupHeartbeatTimer = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopStartupProbe()
        {
            Process probeProcess;
            // The field is taken and cleared under the lock, so two concurrent callers cannot both
            // kill and dispose the same process.
            lock (_startupProbeLock)
            {
                probeProcess = _startupProbeProcess;
                _startupProbeProcess = null;
            }
            if (probeProcess == null) return;
            try
            {
                // Kill waits at most 2 seconds for exit. Errors are swallowed, such as the process
                // ending between the HasExited check and Kill, and the handle is disposed in
                // finally either way.
                if (!probeProcess.HasExited)
                {
                    probeProcess.Kill();
                    probeProcess.WaitForExit(2000);
                }
            }
            catch
            {
            }
            finally
            {
                try
                {
                    probeProcess.Dispose();
                }
                catch
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PerformApplicationShutdownCleanup()
        {
            if (_shutdownCleanupPerformed) return;
            // Both volatile flags are set before anything is stopped. The refresh loop and
            // RunOnUiThread then stop taking work while cleanup is still running.
            _shutdownCleanupPerformed = true;
            _isApplicationShuttingDown = true;
            _stopDataSourceRefreshLoop = true;
            LogStartupStage(MultiLingual.PublicLanguage._CleanFormRelatedResources);
            this.StopStartupTimers();
            this.StopStartupProbe();
            try
            {
                SplashScreen.Splasher.Close();
            }
            catch
            {
            }
            // Queued UI actions that were never flushed are dropped rather than run after shutdown
            // began.
            lock (_pendingUiActionsLock)
            {
                _pendingUiActions.Clear();
            }
            try
            {
                // Failures while stopping the shared log timer are ignored, so the final log entry
                // is still written.
                global::Tools.Struct.stopLogTimer();
            }
            catch
            {
            }
            LogStartupStage(MultiLingual.PublicLanguage._ExitCleanUp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshCurrentDrawAreaDataSourceSafe()
        {
            try
            {
                // Called from the refresh loop's thread. Before the handle exists, after disposal,
                // or once a stop is requested, it does nothing.
                if (_stopDataSourceRefreshLoop || _isApplicationShuttingDown || this.IsDisposed || !this.IsHandleCreated)
                    return;
                // The field is read once here; if it is null, nothing is refreshed.
                if (currentDrawArea == null) return;
                currentDrawArea.RefreshDataSourceList();
            }
            catch (Exception ex)
            {
                // Errors are logged and not thrown again, so one failed refresh does not end the
                // loop.
                LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._RefreshDataSourceManager, ex.Message);
            }
        }

        /// <summary>
        /// 空闲时刷新按钮状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Application_Idle(object sender, EventArgs e)
        {
            // The handler stays on Application.Idle after the form closes, so a closed form is
            // left alone.
            if (this.IsDisposed || _isApplicationShuttingDown) return;
            SetStateOfControl();
        }

        /// <summary>
        /// Runs an action on the UI thread. Until startup is complete the action is queued, and
        /// FlushPendingUiActions runs it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunOnUiThread(Action action)
        {
            // Actions arriving after shutdown starts or after disposal are dropped silently.
            if (_isApplicationShuttingDown || this.IsDisposed) return;
            lock (_pendingUiActionsLock)
            {
                // The flag is checked and the action queued under the same lock that
                // FlushPendingUiActions uses. An action therefore cannot slip in after the queue
                // was copied and be lost.
                if (!_pendingUiActionsFlushed)
                {
                    _pendingUiActions.Add(action);
                    return;
                }
            }
            try
            {
                // Off the UI thread the action is posted and this returns at once; on the UI
                // thread it runs inline. Exceptions from a destroyed or missing handle are
                // ignored.
                if (this.InvokeRequired)
                    this.BeginInvoke(action);
                else
                    action();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Runs the UI actions queued during startup; later ones run as they come.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushPendingUiActions()
        {
            List<Action> actions;
            lock (_pendingUiActionsLock)
            {
                // The flag is set and the queue copied under the lock. The actions then run
                // outside it, so threads calling RunOnUiThread meanwhile are not blocked and go
                // straight through.
                _pendingUiActionsFlushed = true;
                actions = new List<Action>(_pendingUiActions);
                _pendingUiActions.Clear();
            }
            foreach (Action action in actions)
            {
                // Each action is guarded on its own; a failure is logged and the remaining actions
                // still run.
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    LogHelper.eventErrorLogUpdata(MultiLingual.PublicLanguage._exception, ex.Message);
                }
            }
        }

        /// <summary>
        /// 刷新设计数据源: the values of the current label's Excel columns are read again, then the
        /// binding source and the label show them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshDesignSourceList(BindingSource designSource)
        {
            // The draw area's data refresh runs on the calling thread, which is the refresh loop's
            // worker thread.
            RefreshCurrentDrawAreaDataSourceSafe();
            // Only the binding reset and repaint are sent to the UI thread. ResetBindings(false)
            // refreshes the values while keeping the schema.
            RunOnUiThread(delegate
            {
                designSource.ResetBindings(false);
                // The draw area is checked again inside the delegate, since it can change between
                // posting and running.
                if (currentDrawArea != null)
                    currentDrawArea.Invalidate();
            });
        }

        /// <summary>
        /// Started at load on thread-pool threads. No table of lines or barcodes is kept or read
        /// anywhere in this program, so there is nothing to build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateLineTable()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateBarCodeTable()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyStartupProbeDeployment()
        {
            // Looks for the restart script next to the executable, in the application base
            // directory.
            var tempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RestartNorvitra.bat");
            if (!File.Exists(tempPath)) LogStartupStage(MultiLingual.PublicLanguage._MissingDeployedFile + tempPath);
        }

        /// <summary>
        /// 打开模板
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenTheFile(string path)
        {
            // The original path is kept separately, because decryption below may replace file with
            // another path.
            string file = path;

            //文件夹路径赋值
            string dir = new System.IO.FileInfo(file).DirectoryName;

            //无法按XML读取时解密
               try {

                // The XmlDocument only serves to test whether the file parses; any failure sends
                // the path through GetDecryptFile, which can change file by ref.
                XmlDocument nNode = new XmlDocument();
                nNode.Load(file);
                   
               }
               catch (Exception)
               {
                   NorviTra.Hepler.EncryptionAssistant.GetDecryptFile(ref file);
               }

         
            // The document loads from the path that may have been replaced, not from the caller's
            // path.
            LabelDoc labelDoc = this.LoadDocument(file);

            labelDoc.OpentFilePath = dir;
            // Becomes the draw area used by SetStateOfControl and the refresh loop, and it gets
            // the current printer.
            currentDrawArea = labelDoc.GetDrawArea();
            currentDrawArea.CurrentPrinter = CurrentPrinter;
            // In system MDI style the document becomes an MDI child of this form; otherwise it is
            // shown in the dock panel.
            if (this.dockPanel.DocumentStyle == DocumentStyle.SystemMdi)
            {
                labelDoc.MdiParent = this;
                labelDoc.Show();
            }
            else labelDoc.Show(this.dockPanel);

            // If the document manager cannot open the file, the shown document is closed and the
            // error is shown. The zoom step below still runs.
            try
            {
                docManager.OpenDocument(file);
            }
            catch (Exception ex)
            {
                labelDoc.Close();
                PublicTool.HeplerClass.MessageBoxEx.Show(this, ex.Message);
            }

            SetAdjustZoom(labelDoc);
        }

        /// <summary>
        /// 标准控件属性事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateStandardControls()
        {
            //初始化
            this.m_labelExplorer = new LabelExplorer();
            // Tree-node clicks and moves in the explorer are routed to this form's handlers.
            this.m_labelExplorer.TreeNodeClickEvent += this.ExplorerNodeClickEvent;
            this.m_labelExplorer.TreeNodeMoveEvent += this.ExplorerNodeMoveEvent;

            // Property edits for elements and for the canvas go to separate handlers; navigation
            // requests go to OnNavigation.
            this.m_propertyWindow = new PropertyWindow();
            this.m_propertyWindow.PropertyChangeEvent += this.eventManager_ApplyPropertyEvent;
            this.m_propertyWindow.CanvasPropertyChangeEvent += this.Canvas_ApplyPropertyEvent;
            this.m_propertyWindow.OnNavigation += this.OnNavigation;
        }

        /// <summary>
        /// DocManager 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeHelperObjects()
        {
            //docManager
            docManager = new DocManager(this);
            // The document manager is given this form, and its save, load and change events are
            // handled here.
            docManager.SaveEvent += docManager_SaveEvent;
            docManager.LoadEvent += docManager_LoadEvent;
            docManager.DocChangedEvent += docManager_DocChange;

            //eventManager
            eventManager = new DrawToolLib.EventManager();
            eventManager.SetPropertyEvent += this.eventManager_SetPropertyEvent;
            eventManager.DocDirtyEvent += this.eventManager_DocDirtyEvent;
        }

        /// <summary>
        /// 停靠窗口布局
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormLayoutByCode()
        {
            // The explorer docks to the right. With the DockPanel Suite Show(pane, beforeContent),
            // the property window joins the explorer's pane and is placed before the explorer in
            // it.
            this.m_labelExplorer.Show(this.dockPanel, DockState.DockRight);
            this.m_propertyWindow.Show(this.m_labelExplorer.Pane, this.m_labelExplorer);
        } 
    }
}
