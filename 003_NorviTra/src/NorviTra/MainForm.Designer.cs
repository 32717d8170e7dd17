namespace NorviTra
{
    partial class MainForm
    {
        // The control fields are declared in MainForm.Events.cs; these are the controls that only
        // the layout needs: the export and language items, the property window button and the
        // binding source of the design's data sources.
        private System.Windows.Forms.ToolStripMenuItem ExportTSPL;
        private System.Windows.Forms.ToolStripDropDownButton toolBarButtonExport;
        private System.Windows.Forms.ToolStripButton toolBarButtonPropertyWindow;
        private System.Windows.Forms.ToolStripButton menuItemLanguage;
        private System.Windows.Forms.BindingSource symeDexDesignBindingSource;

        #region Windows Form Designer generated code

        /// <summary>
        /// Borderless main window: the title bar (logo, website links, account, window buttons),
        /// the file and edit toolbars, the element buttons on the left, the dock panel with the
        /// labels, the explorer and the property window, the zoom bar and the status bar. The
        /// texts come from MainForm.resx through ChangeLang.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.paneltop = new System.Windows.Forms.Panel();
            this.tabdrag = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.txtiDPRTHMark = new System.Windows.Forms.ToolStripButton();
            this.ToolWebsite = new System.Windows.Forms.ToolStripButton();
            this.Administration = new System.Windows.Forms.ToolStripButton();
            this.toolDocumentsPrinting = new System.Windows.Forms.ToolStripButton();
            this.ToolNorviTraJumpTo = new System.Windows.Forms.ToolStripButton();
            this.DriverDownload = new System.Windows.Forms.ToolStripButton();
            this.AI = new System.Windows.Forms.ToolStripButton();
            this.menuItemLanguage = new System.Windows.Forms.ToolStripButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.plMember = new System.Windows.Forms.Panel();
            this.BtnUserSetting = new System.Windows.Forms.Button();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.btnzoomout = new System.Windows.Forms.Button();
            this.btnzoomin = new System.Windows.Forms.Button();
            this.btnclose = new System.Windows.Forms.Button();
            this.panel38 = new System.Windows.Forms.Panel();
            this.panel_top = new System.Windows.Forms.Panel();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarForm = new System.Windows.Forms.ToolStrip();
            this.toolBarButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonPreview = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonPageSetup = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSharedTemplates = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonCloudTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonCloudData = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonUploadTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.ExportOrdersList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ExportCPCL = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportTSPL = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolBarEdit = new System.Windows.Forms.ToolStrip();
            this.toolBarButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButtonAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonAlignVCenter = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonAlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonAlignTop = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonAlignHCenter = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButtonSameWidth = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSameHeight = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSpaceAcross = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSpaceDown = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonHorizontally = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonVerticalCentering = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonPropertyWindow = new System.Windows.Forms.ToolStripButton();
            this.panel37 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.panel_left = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.WinText = new System.Windows.Forms.Button();
            this.GeneralBarcode = new System.Windows.Forms.Button();
            this.QRCode = new System.Windows.Forms.Button();
            this.Image = new System.Windows.Forms.Button();
            this.Line = new System.Windows.Forms.Button();
            this.Rectangle = new System.Windows.Forms.Button();
            this.Table = new System.Windows.Forms.Button();
            this.panel36 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusStripZoomInOutBar = new CustomControls.StatusStripZoomInOut();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStuMousePointX = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStuMousePointY = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStuPrint = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel8 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDDBtnGrid = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDDBtnRule = new System.Windows.Forms.ToolStripDropDownButton();
            this.TextList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TSMText = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMTimeText = new System.Windows.Forms.ToolStripMenuItem();
            this.LineList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.horizontalLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShapeList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.roundRectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diamondToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ellipseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.triangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SolidRectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.symeDexDesignBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tabdrag.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.toolBarForm.SuspendLayout();
            this.toolBarEdit.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel37.SuspendLayout();
            this.statusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symeDexDesignBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1: the title bar, a separator line, the toolbars, the main area
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.paneltop, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel38, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel_top, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // paneltop: the title bar of the borderless window
            // 
            this.paneltop.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.paneltop.Controls.Add(this.tabdrag);
            this.paneltop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneltop.Margin = new System.Windows.Forms.Padding(0);
            this.paneltop.Name = "paneltop";
            // 
            // tabdrag: logo, website links, account, window buttons; dragging it moves the window
            // 
            this.tabdrag.ColumnCount = 6;
            this.tabdrag.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tabdrag.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabdrag.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tabdrag.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tabdrag.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tabdrag.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tabdrag.Controls.Add(this.panel4, 0, 0);
            this.tabdrag.Controls.Add(this.toolStrip1, 1, 0);
            this.tabdrag.Controls.Add(this.panel5, 2, 0);
            this.tabdrag.Controls.Add(this.btnzoomout, 3, 0);
            this.tabdrag.Controls.Add(this.btnzoomin, 4, 0);
            this.tabdrag.Controls.Add(this.btnclose, 5, 0);
            this.tabdrag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabdrag.Margin = new System.Windows.Forms.Padding(0);
            this.tabdrag.Name = "tabdrag";
            this.tabdrag.RowCount = 1;
            this.tabdrag.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabdrag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabdrag_MouseDown);
            // 
            // panel4: the logo (set in MainForm_Load)
            // 
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Margin = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.panel4.Name = "panel4";
            // 
            // toolStrip1: version and the website, administration, document printing, jump-to,
            // driver download, AI and language links
            // 
            this.toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ForeColor = System.Drawing.Color.White;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtiDPRTHMark,
            this.ToolWebsite,
            this.Administration,
            this.toolDocumentsPrinting,
            this.ToolNorviTraJumpTo,
            this.DriverDownload,
            this.AI,
            this.menuItemLanguage});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.txtiDPRTHMark.Name = "txtiDPRTHMark";
            this.ToolWebsite.Name = "ToolWebsite";
            this.ToolWebsite.Click += new System.EventHandler(this.ToolWebsite_Click);
            this.Administration.Name = "Administration";
            this.Administration.Click += new System.EventHandler(this.Administration_Click);
            this.toolDocumentsPrinting.Name = "toolDocumentsPrinting";
            this.toolDocumentsPrinting.Click += new System.EventHandler(this.PDFEdit_Click);
            this.ToolNorviTraJumpTo.Name = "ToolNorviTraJumpTo";
            this.ToolNorviTraJumpTo.Click += new System.EventHandler(this.ToolNorviTraJumpTo_Click);
            this.DriverDownload.Name = "DriverDownload";
            this.DriverDownload.Click += new System.EventHandler(this.DriverDownload_Click);
            this.AI.Name = "AI";
            this.AI.Click += new System.EventHandler(this.AI_Click);
            this.menuItemLanguage.Name = "menuItemLanguage";
            this.menuItemLanguage.Click += new System.EventHandler(this.menuItemLanguage_Click);
            foreach (System.Windows.Forms.ToolStripItem item in this.toolStrip1.Items)
                item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // 
            // panel5: the account area: the member badge and the account button, whose popup
            // holds sign-in, the member centre, help and the languages
            // 
            this.panel5.Controls.Add(this.BtnUserSetting);
            this.panel5.Controls.Add(this.plMember);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.plMember.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.plMember.Dock = System.Windows.Forms.DockStyle.Left;
            this.plMember.Name = "plMember";
            this.plMember.Size = new System.Drawing.Size(40, 40);
            this.plMember.Visible = false;
            this.BtnUserSetting.BackgroundImage = global::NorviTra.Properties.Resources.NorviTra_Unlogin;
            this.BtnUserSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnUserSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnUserSetting.FlatAppearance.BorderSize = 0;
            this.BtnUserSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnUserSetting.Name = "BtnUserSetting";
            this.BtnUserSetting.Tag = "TextList";
            this.BtnUserSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
            // 
            // btnzoomout, btnzoomin, btnclose: minimise, maximise, close
            // 
            foreach (System.Windows.Forms.Button button in new[] { this.btnzoomout, this.btnzoomin, this.btnclose })
            {
                button.Dock = System.Windows.Forms.DockStyle.Fill;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button.ForeColor = System.Drawing.Color.White;
                button.Margin = new System.Windows.Forms.Padding(0);
            }
            this.btnzoomout.Name = "btnzoomout";
            this.btnzoomout.Text = "—";
            this.btnzoomout.Click += new System.EventHandler(this.btnzoomout_Click);
            this.btnzoomin.Name = "btnzoomin";
            this.btnzoomin.Text = "□";
            this.btnzoomin.Click += new System.EventHandler(this.btnzoomin_Click);
            this.btnclose.Name = "btnclose";
            this.btnclose.Text = "✕";
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // panel38, panel36: separator lines
            // 
            foreach (System.Windows.Forms.Panel line in new[] { this.panel38, this.panel36 })
            {
                line.BackColor = System.Drawing.Color.Silver;
                line.Dock = System.Windows.Forms.DockStyle.Fill;
                line.Margin = new System.Windows.Forms.Padding(0);
            }
            this.panel38.Name = "panel38";
            this.panel36.Name = "panel36";
            // 
            // panel_top: the file toolbar above the edit toolbar
            // 
            this.panel_top.Controls.Add(this.tableLayoutPanel9);
            this.panel_top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_top.Margin = new System.Windows.Forms.Padding(0);
            this.panel_top.Name = "panel_top";
            this.tableLayoutPanel9.ColumnCount = 1;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Controls.Add(this.toolBarForm, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.toolBarEdit, 0, 1);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 2;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // toolBarForm: the file toolbar (New is item 2 and Preview item 3, as the guide
            // expects)
            // 
            this.toolBarForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarForm.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBarForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonOpen,
            this.toolBarButtonSave,
            this.toolBarButtonNew,
            this.toolBarButtonPreview,
            this.toolBarButtonPageSetup,
            this.toolBarButtonSharedTemplates,
            this.toolBarButtonCloudTemplate,
            this.toolBarButtonCloudData,
            this.toolBarButtonUploadTemplate,
            this.toolBarButtonExport});
            this.toolBarForm.Name = "toolBarForm";
            this.toolBarButtonOpen.Name = "toolBarButtonOpen";
            this.toolBarButtonOpen.Click += new System.EventHandler(this.but_BarButtonOpen_Click);
            this.toolBarButtonSave.Name = "toolBarButtonSave";
            this.toolBarButtonSave.Click += new System.EventHandler(this.but_BarButtonSave_Click);
            this.toolBarButtonNew.Name = "toolBarButtonNew";
            this.toolBarButtonNew.Click += new System.EventHandler(this.but_BarButtonNew_Click);
            this.toolBarButtonPreview.Name = "toolBarButtonPreview";
            this.toolBarButtonPreview.Click += new System.EventHandler(this.FileMenuItem_PrintView_Click);
            this.toolBarButtonPageSetup.Name = "toolBarButtonPageSetup";
            this.toolBarButtonPageSetup.Click += new System.EventHandler(this.but_MenuItemPageSetup_Click);
            this.toolBarButtonSharedTemplates.Name = "toolBarButtonSharedTemplates";
            this.toolBarButtonSharedTemplates.Click += new System.EventHandler(this.toolBarButtonSharedTemplates_Click);
            this.toolBarButtonCloudTemplate.Name = "toolBarButtonCloudTemplate";
            this.toolBarButtonCloudTemplate.Tag = "UploadTemplate";
            this.toolBarButtonCloudTemplate.Click += new System.EventHandler(this.Cloud_Click);
            this.toolBarButtonCloudData.Name = "toolBarButtonCloudData";
            this.toolBarButtonCloudData.Tag = "DownloadTemplate";
            this.toolBarButtonCloudData.Click += new System.EventHandler(this.Cloud_Click);
            this.toolBarButtonUploadTemplate.Name = "toolBarButtonUploadTemplate";
            this.toolBarButtonUploadTemplate.Click += new System.EventHandler(this.btn_UploadTemplate_Click);
            this.toolBarButtonExport.DropDown = this.ExportOrdersList;
            this.toolBarButtonExport.Name = "toolBarButtonExport";
            foreach (System.Windows.Forms.ToolStripItem item in this.toolBarForm.Items)
                item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // 
            // ExportOrdersList: printer command files
            // 
            this.ExportOrdersList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportCPCL,
            this.ExportTSPL});
            this.ExportOrdersList.Name = "ExportOrdersList";
            this.ExportCPCL.Name = "ExportCPCL";
            this.ExportCPCL.Click += new System.EventHandler(this.ExportCPCL_Click);
            this.ExportTSPL.Name = "ExportTSPL";
            this.ExportTSPL.Click += new System.EventHandler(this.ExportTSPL_Click);
            // 
            // toolBarEdit: undo, redo, align, same size, distribute, center, property window
            // 
            this.toolBarEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarEdit.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBarEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonUndo,
            this.toolBarButtonRedo,
            this.toolStripSeparator1,
            this.toolBarButtonAlignLeft,
            this.toolBarButtonAlignVCenter,
            this.toolBarButtonAlignRight,
            this.toolBarButtonAlignTop,
            this.toolBarButtonAlignHCenter,
            this.toolBarButtonAlignBottom,
            this.toolStripSeparator2,
            this.toolBarButtonSameWidth,
            this.toolBarButtonSameHeight,
            this.toolBarButtonSpaceAcross,
            this.toolBarButtonSpaceDown,
            this.toolBarButtonHorizontally,
            this.toolBarButtonVerticalCentering,
            this.toolBarButtonPropertyWindow});
            this.toolBarEdit.Name = "toolBarEdit";
            this.toolBarButtonUndo.Name = "toolBarButtonUndo";
            this.toolBarButtonUndo.Click += new System.EventHandler(this.but_BarButtonUndo_Click);
            this.toolBarButtonRedo.Name = "toolBarButtonRedo";
            this.toolBarButtonRedo.Click += new System.EventHandler(this.but_BarButtonRedo_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolBarButtonAlignLeft.Name = "toolBarButtonAlignLeft";
            this.toolBarButtonAlignLeft.Click += new System.EventHandler(this.but_BarButtonAlignLeft_Click);
            this.toolBarButtonAlignVCenter.Name = "toolBarButtonAlignVCenter";
            this.toolBarButtonAlignVCenter.Click += new System.EventHandler(this.but_BarButtonAlignVCenter_Click);
            this.toolBarButtonAlignRight.Name = "toolBarButtonAlignRight";
            this.toolBarButtonAlignRight.Click += new System.EventHandler(this.but_BarButtonAlignRight_Click);
            this.toolBarButtonAlignTop.Name = "toolBarButtonAlignTop";
            this.toolBarButtonAlignTop.Click += new System.EventHandler(this.but_BarButtonAlignTop_Click);
            this.toolBarButtonAlignHCenter.Name = "toolBarButtonAlignHCenter";
            this.toolBarButtonAlignHCenter.Click += new System.EventHandler(this.but_BarButtonAlignHCenter_Click);
            this.toolBarButtonAlignBottom.Name = "toolBarButtonAlignBottom";
            this.toolBarButtonAlignBottom.Click += new System.EventHandler(this.but_BarButtonAlignBottom_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolBarButtonSameWidth.Name = "toolBarButtonSameWidth";
            this.toolBarButtonSameWidth.Click += new System.EventHandler(this.but_BarButtonSameWidth_Click);
            this.toolBarButtonSameHeight.Name = "toolBarButtonSameHeight";
            this.toolBarButtonSameHeight.Click += new System.EventHandler(this.but_BarButtonSameHeight_Click);
            this.toolBarButtonSpaceAcross.Name = "toolBarButtonSpaceAcross";
            this.toolBarButtonSpaceAcross.Click += new System.EventHandler(this.but_BarButtonSpaceAcross_Click);
            this.toolBarButtonSpaceDown.Name = "toolBarButtonSpaceDown";
            this.toolBarButtonSpaceDown.Click += new System.EventHandler(this.but_BarButtonSpaceDown_Click);
            this.toolBarButtonHorizontally.Name = "toolBarButtonHorizontally";
            this.toolBarButtonHorizontally.Click += new System.EventHandler(this.but_BarButtonHorizontally_Click);
            this.toolBarButtonVerticalCentering.Name = "toolBarButtonVerticalCentering";
            this.toolBarButtonVerticalCentering.Click += new System.EventHandler(this.but_BarButtonVerticalCenter_Click);
            this.toolBarButtonPropertyWindow.Name = "toolBarButtonPropertyWindow";
            this.toolBarButtonPropertyWindow.Click += new System.EventHandler(this.but_BarButtonPropertyWindow_Click);
            foreach (System.Windows.Forms.ToolStripItem item in this.toolBarEdit.Items)
                item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // 
            // tableLayoutPanel4: the element buttons, a separator line, the dock area
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.panel_left, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel36, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel37, 2, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panel_left.Controls.Add(this.tableLayoutPanel2);
            this.panel_left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_left.Margin = new System.Windows.Forms.Padding(0);
            this.panel_left.Name = "panel_left";
            // 
            // tableLayoutPanel2: the element buttons, each in its own cell container, so that a
            // button's Location is 0,0 and its list opens beside it (control_MouseDown adds the
            // row's height). Each Tag names the tool; WinText, Image, Line and Rectangle also open
            // their list (text, icon library, lines, shapes).
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 7;
            this.tableLayoutPanel2.Size = new System.Drawing.Size(82, 476);
            System.Windows.Forms.Control[] cells = { this.tableLayoutPanel3, this.tableLayoutPanel5, this.tableLayoutPanel6, this.tableLayoutPanel7, this.panel1, this.panel2, this.panel3 };
            System.Windows.Forms.Button[] elements = { this.WinText, this.GeneralBarcode, this.QRCode, this.Image, this.Line, this.Rectangle, this.Table };
            for (int row = 0; row < cells.Length; row++)
            {
                this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
                this.tableLayoutPanel2.Controls.Add(cells[row], 0, row);
                cells[row].Dock = System.Windows.Forms.DockStyle.Fill;
                cells[row].Margin = new System.Windows.Forms.Padding(0);
                System.Windows.Forms.TableLayoutPanel table = cells[row] as System.Windows.Forms.TableLayoutPanel;
                if (table != null)
                {
                    table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                    table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                }
                cells[row].Controls.Add(elements[row]);
                elements[row].Dock = System.Windows.Forms.DockStyle.Fill;
                elements[row].FlatAppearance.BorderSize = 0;
                elements[row].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                elements[row].Margin = new System.Windows.Forms.Padding(0);
                elements[row].MouseHover += new System.EventHandler(this.Prompt_MouseHover);
            }
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.panel1.Name = "panel1";
            this.panel2.Name = "panel2";
            this.panel3.Name = "panel3";
            this.WinText.Name = "WinText";
            this.WinText.Tag = "WinText";
            this.WinText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
            this.GeneralBarcode.Name = "GeneralBarcode";
            this.GeneralBarcode.Tag = "GeneralBarCode";
            this.GeneralBarcode.Click += new System.EventHandler(this.DrawToolTree_Click);
            this.QRCode.Name = "QRCode";
            this.QRCode.Tag = "QRCode";
            this.QRCode.Click += new System.EventHandler(this.DrawToolTree_Click);
            this.Image.Name = "Image";
            this.Image.Tag = "Image";
            this.Image.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
            this.Line.Name = "Line";
            this.Line.Tag = "Line";
            this.Line.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
            this.Rectangle.Name = "Rectangle";
            this.Rectangle.Tag = "Rectangle";
            this.Rectangle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.control_MouseDown);
            this.Table.Name = "Table";
            this.Table.Tag = "Table";
            this.Table.Click += new System.EventHandler(this.DrawToolTree_Click);
            // 
            // button1: declared by the form, used by no code; not shown
            // 
            this.button1.Name = "button1";
            this.button1.Visible = false;
            // 
            // panel37: the dock panel above the zoom bar
            // 
            this.panel37.Controls.Add(this.dockPanel);
            this.panel37.Controls.Add(this.statusStripZoomInOutBar);
            this.panel37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel37.Margin = new System.Windows.Forms.Padding(0);
            this.panel37.Name = "panel37";
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Theme = new DockTheme.PlainTheme();
            this.dockPanel.ActiveDocumentChanged += new System.EventHandler(this.dockPanel_ActiveDocumentChanged);
            this.statusStripZoomInOutBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusStripZoomInOutBar.Name = "statusStripZoomInOutBar";
            this.statusStripZoomInOutBar.SizingGrip = false;
            this.statusStripZoomInOutBar.ZoomChanged += new System.EventHandler(this.statusStripZoomInOutBar_ZoomChanged);
            // 
            // statusBar: customer, mouse position, printer, grid and ruler
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.tsStuMousePointX,
            this.tsStuMousePointY,
            this.tsStuPrint,
            this.toolStripStatusLabel8,
            this.toolStripDDBtnGrid,
            this.toolStripDDBtnRule});
            this.statusBar.Name = "statusBar";
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Spring = true;
            this.tsStuMousePointX.Name = "tsStuMousePointX";
            this.tsStuMousePointY.Name = "tsStuMousePointY";
            this.tsStuPrint.Name = "tsStuPrint";
            this.toolStripStatusLabel8.Name = "toolStripStatusLabel8";
            this.toolStripDDBtnGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDDBtnGrid.Image = global::NorviTra.Properties.Resources.grid_Toggle_grayed;
            this.toolStripDDBtnGrid.Name = "toolStripDDBtnGrid";
            this.toolStripDDBtnGrid.ShowDropDownArrow = false;
            this.toolStripDDBtnGrid.Click += new System.EventHandler(this.toolStripDDBtnGrid_Click);
            this.toolStripDDBtnRule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDDBtnRule.Image = global::NorviTra.Properties.Resources.RulerHS;
            this.toolStripDDBtnRule.Name = "toolStripDDBtnRule";
            this.toolStripDDBtnRule.ShowDropDownArrow = false;
            this.toolStripDDBtnRule.Click += new System.EventHandler(this.toolStripDDBtnRule_Click);
            // 
            // TextList, LineList, ShapeList: the element lists; each Tag names a tool
            // 
            this.TextList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMText,
            this.TSMTimeText});
            this.TextList.Name = "TextList";
            this.TSMText.Name = "TSMText";
            this.TSMText.Tag = "Text";
            this.TSMTimeText.Name = "TSMTimeText";
            this.TSMTimeText.Tag = "TimeText";
            this.LineList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineToolStripMenuItem,
            this.lineVerticalToolStripMenuItem,
            this.horizontalLineToolStripMenuItem});
            this.LineList.Name = "LineList";
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Tag = "Line";
            this.lineVerticalToolStripMenuItem.Name = "lineVerticalToolStripMenuItem";
            this.lineVerticalToolStripMenuItem.Tag = "LineVertical";
            this.horizontalLineToolStripMenuItem.Name = "horizontalLineToolStripMenuItem";
            this.horizontalLineToolStripMenuItem.Tag = "LineHorizontal";
            this.ShapeList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rectangleToolStripMenuItem,
            this.roundRectangleToolStripMenuItem,
            this.SolidRectangleToolStripMenuItem,
            this.ellipseToolStripMenuItem,
            this.diamondToolStripMenuItem,
            this.triangleToolStripMenuItem});
            this.ShapeList.Name = "ShapeList";
            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Tag = "Rectangle";
            this.roundRectangleToolStripMenuItem.Name = "roundRectangleToolStripMenuItem";
            this.roundRectangleToolStripMenuItem.Tag = "RoundRectangle";
            this.SolidRectangleToolStripMenuItem.Name = "SolidRectangleToolStripMenuItem";
            this.SolidRectangleToolStripMenuItem.Tag = "SolidRectangle";
            this.ellipseToolStripMenuItem.Name = "ellipseToolStripMenuItem";
            this.ellipseToolStripMenuItem.Tag = "Ellipse";
            this.diamondToolStripMenuItem.Name = "diamondToolStripMenuItem";
            this.diamondToolStripMenuItem.Tag = "Diamond";
            this.triangleToolStripMenuItem.Name = "triangleToolStripMenuItem";
            this.triangleToolStripMenuItem.Tag = "Triangle";
            foreach (System.Windows.Forms.ContextMenuStrip list in new[] { this.TextList, this.LineList, this.ShapeList })
                foreach (System.Windows.Forms.ToolStripItem item in list.Items)
                    item.Click += new System.EventHandler(this.DrawToolTree1_Click);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1024, 640);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.MainForm_DragOver);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabdrag.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.toolBarForm.ResumeLayout(false);
            this.toolBarForm.PerformLayout();
            this.toolBarEdit.ResumeLayout(false);
            this.toolBarEdit.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel37.ResumeLayout(false);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symeDexDesignBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
