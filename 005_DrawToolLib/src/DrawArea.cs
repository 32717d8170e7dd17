/*
 * Hosts a label drawing canvas: a scrollable control that paints a page with its drawing objects
 * and turns mouse input into edits. Mouse handlers convert client points to model coordinates with
 * BackTrackMouse, whose matrix mirrors the one set in DrawArea_Paint, and pass the events to the
 * tool chosen by ActiveTool from the tools array. The GraphicsList holds the objects and reports
 * changes back through IsDirty. Edits are wrapped in Command objects and pushed to the
 * UndoManager, while SetDirty, ReleaseTool and mouse-up notify eventManager. Initialize must run
 * and eventManager must be set before use; the document is written and read as XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections;

using DrawToolLib.Hepler;

using MultiLingual;
using ExpandMethod;
using DataSourceManager.Models;
using MeasureUnit = Tools.MeasureUnit;
using MeasuringUtility = Tools.MeasuringHelper;


namespace DrawToolLib
{
    public partial class DrawArea : UserControl, DocumentDirtyObserver
    {
        //显示和标尺测量单位同步
        public RefreshLabelDelegate LabelDelegate;

        /// <summary>
        /// Signature of LabelDelegate: one SizeF argument, so non-integer sizes can be passed.
        /// </summary>
        public delegate void RefreshLabelDelegate(SizeF size);


        public int LabelWidth = 249;

        public int LabelHeight = 237;

        //画布背景
        public PictureArea pictureArea = new PictureArea(new Size(250, 238));

        // 目前使用PrtLable来作为RootName,为了让以后的版本兼容旧版本。
        private const string XmlRootName = "PrtLable";

        /// <summary>
        /// Holds every drawing object; assign through the GraphicsList property so the observer
        /// hookup and the repaint happen.
        /// </summary>
        private GraphicsList graphicsList;

        /// <summary>
        /// Selects which entry of tools receives mouse events; Initialize sets it to Pointer.
        /// </summary>
        private DrawToolType activeTool;

        /// <summary>
        /// Scale factor used by the paint and mouse transforms; at 1.4 one model unit is drawn as
        /// 1.4 pixels.
        /// </summary>
        private float _zoom = 1.4f;

        private float _rotation = 0f;

        /// <summary>
        /// Tool instances indexed by the integer value of DrawToolType; created in Initialize.
        /// </summary>
        private ToolBase[] tools;

        //编辑器类型 具体(物理标签与逻辑标签)
        private string type;

        //文件信息(从标签数据模型里取的)
        public FileInfo fileInfo = new FileInfo();

        //右键菜单
        private ContextMenuStrip m_ContextMenu;

        //操作历史管理
        private UndoManager undoManager;

        //文件是否改变
        public bool Dirty { get; set; }

        //标尺是否显示
        private bool rulerVisible = true;

        //标尺单位变量
        private MeasureUnit rulerUnit = MeasureUnit.Mm;
        // horizontal ruler bitmap
        private Bitmap horizontalRuler;
        // vertical ruler bitmap
        private Bitmap verticalRuler;
        // origin coordinate of ruler coordinate system
        private Pen rulerOriginPen = new Pen(Color.Red, 1.7f);
        // dots per inch of designed surface pixel distance measured on X axis
        public float? dpiX;
        // dots per inch of designed surface pixel distance measured on Y axis
        public float? dpiY;

        //是否初始化
        private bool initialized;

        //上一次鼠标位置
        private Point lastPoint;

        //File Image Path


        public string ImageFilePath = string.Empty;


        /// <summary>
        /// 网格大小
        /// </summary>

        private int? gridsWidth;


        /// <summary>
        /// Top-left pixel of the page inside the client area, recomputed by AreaSizeChange and
        /// copied into pictureArea.StartX/StartY.
        /// </summary>
        public Point OriginCoordinate { get; set; }

        /// <summary>
        /// Set by a Ctrl+left click on a DrawTable; while true, MouseMove and MouseUp skip the
        /// active tool until the next MouseDown clears it.
        /// </summary>
        public bool IsRecordClick = false;

        /// <summary>
        /// DataFormats.GetFormat registers the name if it is not yet known, so this yields a
        /// process-wide clipboard format id.
        /// </summary>
        public DataFormats.Format ClipDataFormat = DataFormats.GetFormat("DrawObjectFormat");

        public PrinterManager.Printer CurrentPrinter { get; set; }

        /// <summary>
        /// Only builds the designer controls and localizes the menu; the tools, the object list and
        /// the undo manager are created later in Initialize, so most members fail until then.
        /// </summary>
        public DrawArea()
        {

            InitializeComponent();

            // Translates the context menu item texts to the current language.
            Localization.RefreshToolbarLanguage(rightClickMenu);

            initialized = false;

            Control.CheckForIllegalCrossThreadCalls = false;

        }

        /// <summary>
        /// 初始化操作
        /// </summary>

        public void Initialize()
        {
            // The guard makes Initialize idempotent: a second call keeps the existing list,
            // history and tools.
            if (initialized) return;

            //双重缓存
            SetStyle(ControlStyles.UserPaint |
                        ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.OptimizedDoubleBuffer,
                        true);

            //是否调整过？
            this.Dirty = false;

            // Pointer is the default tool, and CancelTool returns to it.
            activeTool = DrawToolType.Pointer;

            //初始化图层
            GraphicsList = new GraphicsList();

            //初始化历史记录管理
            undoManager = new UndoManager(GraphicsList);

            //初始化工具类
            tools = new ToolBase[19];

            // Each slot index equals the tool's DrawToolType value; an ActiveTool whose slot stays
            // null, or whose value is 19 or more, would fail in the mouse handlers.
            tools[(int)DrawToolType.Pointer] = new ToolPointer();

            tools[(int)DrawToolType.Line] = new ToolLine();

            tools[(int)DrawToolType.Rectangle] = new ToolRectangle();

            tools[(int)DrawToolType.SolidRectangle] = new ToolSolidRectangle();

            tools[(int)DrawToolType.RoundRectangle] = new ToolRoundRectangle();

            tools[(int)DrawToolType.Ellipse] = new ToolEllipse();

            tools[(int)DrawToolType.Diamond] = new ToolDiamond();

            tools[(int)DrawToolType.LineHorizontal] = new ToolLineHorizontal();

            tools[(int)DrawToolType.LineVertical] = new ToolLineVertical();

            tools[(int)DrawToolType.Polygon] = new ToolPolygon();

            tools[(int)DrawToolType.Image] = new ToolImage();

            // The Text type is served by the ToolWinText class.
            tools[(int)DrawToolType.Text] = new ToolWinText();

            tools[(int)DrawToolType.QRCode] = new ToolQRCode();

            tools[(int)DrawToolType.GeneralBarCode] = new ToolGeneralBarCode();

            tools[(int)DrawToolType.Triangle] = new ToolTriangle();

            tools[(int)DrawToolType.TimeText] = new ToolTimeText();

            tools[(int)DrawToolType.RFID] = new ToolRFID();

            tools[(int)DrawToolType.Table] = new ToolTable();

            // Set last, so the MouseMove guard only lets events through once every tool exists.
            initialized = true;

        }

        /// <summary>
        /// 与编辑器界面双向绑定
        /// </summary>

        public DrawToolType ActiveTool
        {
            get { return activeTool; }
            set { activeTool = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public GraphicsList GraphicsList
        {
            get { return graphicsList; }
            // Assigning null stores null but skips the repaint and the observer registration; a
            // non-null list gets this control as observer, so its IsDirty calls trigger repaints.
            set
            {
                graphicsList = value;
                if (graphicsList != null)
                {
                    AdjustRendering();
                    graphicsList.AddObserver(this);
                }

            }

        }

        /// <summary>
        /// The setter copies only AreaSize into the existing pictureArea; the passed object itself
        /// is not kept, so its other settings such as StartX or PageSetting are not taken over.
        /// </summary>
        public PictureArea PictureArea
        {
            get { return pictureArea; }

            set { pictureArea.AreaSize = value.AreaSize; }
        }


        /// <summary>
        /// Returns false instead of throwing when Initialize has not yet created the undo manager.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                if (undoManager != null)
                {
                    return undoManager.CanUndo;
                }
                else
                    return false;

            }
        }


        public bool CanRedo
        {
            get
            {

                if (undoManager != null)
                {
                    return undoManager.CanRedo;
                }
                else
                    return false;

            }
        }

        /// <summary>
        /// True only for two or more selected objects; graphicsList is read directly, so this needs
        /// Initialize to have run.
        /// </summary>
        public bool CanAlign
        {
            get
            {
                if (graphicsList.SelectionCount > 1)
                {
                    return true;
                }
                else
                    return false;

            }
        }

        /// <summary>
        /// True only for exactly one selected object, the case the page-centering methods accept.
        /// </summary>
        public bool CanAlign1
        {
            get
            {
                if (graphicsList.SelectionCount == 1)
                {
                    return true;
                }
                else
                    return false;

            }
        }

        /// <summary>
        /// Swaps in a new object list and resets the undo manager onto it.
        /// </summary>
        public void ResetGraphicsList(GraphicsList graphicsList)
        {
            this.GraphicsList = graphicsList;
            undoManager.ResetManager(this.GraphicsList);
        }


        /// <summary>
        /// Same as ResetGraphicsList, then copies the page size from picturearea through the
        /// PictureArea setter.
        /// </summary>
        public void ResetData(GraphicsList graphicsList, PictureArea picturearea)
        {
            this.GraphicsList = graphicsList;
            undoManager.ResetManager(this.GraphicsList);
            this.PictureArea = picturearea;
        }

        public float Zoom
        {
            get { return _zoom; }
            // Recenters the page for the new scale through AreaSizeChange before the RFID controls
            // are rescaled; e.g. going from 1.4 to 2.0 turns a page 250 wide into 500 drawn
            // pixels.
            set
            {
                _zoom = value;
                AreaSizeChange(this.ClientRectangle);

                this.GraphicsList.RefreshRFIDControl(Zoom);
            }
        }

        public float Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        /// <summary>
        /// 网格透明度设定
        /// </summary>

        public int? GridsVisible
        {
            // Only null versus non-null matters to DrawArea_Paint: any value turns the grid on and
            // null turns it off, while the spacing comes from Zoom in drawGrids.
            set
            {
                gridsWidth = value;
                Invalidate();
            }

        }

        /// <summary>
        /// 设置工作区需要的绘图工具
        /// </summary>

        public void SetActiveTool(string toolname, string type)
        {

            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a DrawToolType member.
            this.ActiveTool = (DrawToolType)Enum.Parse(typeof(DrawToolType), toolname);

            this.Type = type;

            // Clears any path left behind by the image overload.
            this.ImageFilePath = String.Empty;

        }

        /// <summary>
        /// Selects the Image tool and stores the path; Type keeps its previous value.
        /// </summary>
        public void SetActiveTool(string imagepath)
        {
            this.ActiveTool = (DrawToolType)Enum.Parse(typeof(DrawToolType), "Image");

            this.ImageFilePath = imagepath;

        }

        public System.Drawing.Size GetPictureSize()
        {
            // The result is the larger of page size and content size on each axis, with one extra
            // pixel on the width; e.g. a 250x238 page with 300x200 content gives 301x238.
            int w = pictureArea.Width;
            int h = pictureArea.Height;

            if (graphicsList != null)
            {
                Size size = graphicsList.GetSize();
                if (size.Width > pictureArea.Width)
                    w = size.Width;
                if (size.Height > pictureArea.Height)
                    h = size.Height;
            }
            return new System.Drawing.Size(w + 1, h);
        }

        /// <summary>
        /// 添加操作历史
        /// </summary>
        /// <param name="command">Command对象</param>
        /// 
        public void AddCommandToHistory(Command command)
        {
            // Requires Initialize, since undoManager is created there.
            undoManager.AddCommandToHistory(command);
        }

        /// <summary>
        /// 
        /// 清除操作历史入口
        /// </summary>
        public void ClearHistory()
        {
            undoManager.ClearHistory();
        }

        /// <summary>
        /// 
        /// 撤消
        /// </summary>

        public void Undo()
        {
            // Marks the document dirty and repaints at once with Refresh rather than waiting for
            // an Invalidate.
            undoManager.Undo();
            SetDirty();
            this.Refresh();
        }

        /// <summary>
        /// 
        /// 重做
        /// 
        /// </summary>

        public void Redo()
        {
            undoManager.Redo();
            SetDirty();
            this.Refresh();
        }
        
        #region DocumentDirtyObserver 成员

        /// <summary>
        /// Observer callback from the list; it only schedules a repaint and does not set Dirty.
        /// </summary>
        public void IsDirty(GraphicsList gList)
        {
            AdjustRendering();
        }

        /// <summary>
        /// eventManager must be assigned before any edit, because it is used here directly.
        /// </summary>
        public void SetDirty()
        {
            this.Dirty = true;
            eventManager.DocDirty(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Picks the first object in list order whose HitTest returns 0. If that object is already
        /// selected, the multi-selection is kept and the object only becomes first-selected;
        /// otherwise everything else is unselected. A miss clears the selection.
        /// </summary>
        private void ChangeSelection(System.Drawing.Point point)
        {

            int nCount = this.GraphicsList.Count;
            DrawObject objHit = null;
            for (int i = 0; i < nCount; i++)
            {

                if (this.graphicsList[i].HitTest(point) == 0)
                {
                    objHit = this.graphicsList[i];
                    break;
                }
            }
            if (objHit != null)
            {
                if (!objHit.Selected)
                    this.GraphicsList.UnselectAll();

                objHit.SetFirstSelected(true);
            }
            else
            {
                this.GraphicsList.UnselectAll();
            }
            this.Refresh();
        }


        /// <summary>
        /// 选中元素(图层管理中鼠标左键被调用)
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>

        public DrawObject ChangeSelection(int objectId)
        {

            // Unlike the point overload, this always clears the selection first and leaves only
            // the object with the given ID; when no ID matches it returns null with nothing
            // selected.
            int nCount = this.GraphicsList.Count;
            DrawObject objHit = null;
            for (int i = 0; i < nCount; i++)
            {

                if (this.graphicsList[i].ID == objectId)
                {
                    objHit = this.graphicsList[i];
                    break;
                }
            }
            if (objHit != null)
            {

                this.GraphicsList.UnselectAll();

                objHit.SetFirstSelected(true);
            }
            else
            {
                this.GraphicsList.UnselectAll();
            }
            this.Refresh();

            return objHit;
        }


        /// <summary>
        /// 刷新数据源
        /// </summary>

        public void RefreshDataSourceList()
        {
            // Walks every data-source entry of every object; each entry is read by string keys
            // such as Type, ConnectionStr, TableName and ColumnName.
            for (int i = 0; i < graphicsList.Count; i++)
            {
                for (int j = 0; j < graphicsList[i].DataSourceList.Count; j++)
                {

                    // Only entries of type "1" are refreshed, and only when their file still
                    // exists. FirstValue becomes the named column's value in the first data row,
                    // or empty when the sheet has no data rows.
                    if (graphicsList[i].DataSourceList[j]["Type"] == "1")
                    {
                        if (System.IO.File.Exists(graphicsList[i].DataSourceList[j]["ConnectionStr"]))
                        {
                            NPoiExcelDataConnection NPoiExcel = new NPoiExcelDataConnection();

                            DataTable excelData = NPoiExcel.GetSheetDataFromNew(graphicsList[i].DataSourceList[j]["ConnectionStr"], graphicsList[i].DataSourceList[j]["TableName"], 0);
                            graphicsList[i].DataSourceList[j]["FirstValue"] = excelData.AsEnumerable().Select(c => c.Field<string>(graphicsList[i].DataSourceList[j]["ColumnName"])).DefaultIfEmpty("").First();
                        }
                    }
                }
            }
        }



        #region 图层管理与绘图区的联系接口

        /// <summary>
        /// The direction is passed straight to the list; the change is marked dirty, but no undo
        /// command is recorded here.
        /// </summary>
        public void MoveSelection(int direction)
        {
            this.GraphicsList.MoveSelection(direction);
            SetDirty();
            this.Refresh();
        }


        /// <summary>
        /// Moves one object from sourceIndex to destIndex within the list, then marks dirty and
        /// repaints.
        /// </summary>
        public void ZmoveObject(int sourceIndex, int destIndex)
        {
            this.GraphicsList.MoveObject(sourceIndex, destIndex);
            SetDirty();
            this.Refresh();
        }

        /// <summary>
        /// Shifts by the given deltas in model units and repaints, without setting Dirty or adding
        /// a history entry.
        /// </summary>
        public void MoveObject(int deltaX, int deltaY)
        {
            this.GraphicsList.Move(deltaX, deltaY);
            this.Refresh();

        }


        public void DeleteSelection()
        {


            // The command is built before the deletion, while the selected objects are still in
            // the list, and is recorded only if the list reports that something was deleted.
            CommandDelete command = new CommandDelete(this.GraphicsList);

            if (this.GraphicsList.DeleteSelection())
            {

                // RFID controls are refreshed after the deletion with the current zoom.
                this.GraphicsList.RefreshRFIDControl(Zoom);

                SetDirty();
                this.Refresh();

                AddCommandToHistory(command);
            }



        }

        /// <summary>
        /// 清除选中区域
        /// </summary>
        public void ClearSelection()
        {
            this.GraphicsList.UnselectAll();
            this.Refresh();
        }

        /// <summary>
        /// 取消绘图时鼠标的状态
        /// 将绘图状态由ActiveTool修改为DrawToolType.Pointer
        /// </summary>
        public void CancelTool()
        {
            // Acts only when a drawing tool is active; ReleaseTool raises AfterDraw so listeners
            // learn that drawing has ended.
            if (activeTool != DrawToolType.Pointer)
            {
                this.ReleaseTool();
                this.activeTool = DrawToolType.Pointer;
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 坐标变换

        /// <summary>
        /// 
        /// 还原恢复坐标变换
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>

        public Point BackTrackMouse(Point p)
        {
            // Builds the same matrix as DrawArea_Paint and inverts it, turning a client point into
            // model coordinates. E.g. zoom 2, no scroll, page start (10,20): screen (20,30) minus
            // (10,20) gives (10,10), and dividing by 2 gives (5,5). The three matrices in this
            // class must stay identical, or hit tests drift away from what is drawn.
            Point[] points = { p };
            Matrix m = new Matrix();

            // Half the scroll offset is applied before the scaling and the full offset after it;
            // both steps belong to the mapping and must be mirrored in the other two copies.
            m.Translate(AutoScrollPosition.X / 2f,
                            AutoScrollPosition.Y / 2f, MatrixOrder.Append);

            m.Scale(_zoom, _zoom, MatrixOrder.Append);

            m.Translate(AutoScrollPosition.X + pictureArea.StartX,
                AutoScrollPosition.Y + pictureArea.StartY, MatrixOrder.Append);

            m.Invert();
            m.TransformPoints(points);
            return points[0];
        }

        /// <summary>
        /// 
        /// 坐标变换
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>

        public Point TrackMouse(Point p)
        {
            // Forward mapping from model to client coordinates, e.g. (5,5) at zoom 2 with page
            // start (10,20) and no scroll becomes (20,30). The points are integers, so fractions
            // are lost.
            Point[] points = { p };
            Matrix m = new Matrix();

            m.Translate(AutoScrollPosition.X / 2f,
                            AutoScrollPosition.Y / 2f, MatrixOrder.Append);

            m.Scale(_zoom, _zoom, MatrixOrder.Append);

            m.Translate(AutoScrollPosition.X + pictureArea.StartX,
                AutoScrollPosition.Y + pictureArea.StartY, MatrixOrder.Append);

            m.TransformPoints(points);

            return points[0];
        }
        #endregion

        #region 基础控件的事件处理
        public event EventHandler DirtyEvent;

        /// <summary>
        /// 
        /// 绘图工作区绘图事件处理
        /// 每次刷新
        /// 坐标变换传到图元一级
        /// </summary> 
        /// 
        private void DrawArea_Paint(object sender, PaintEventArgs e)
        {
            // Same transform as TrackMouse; setting it on the Graphics lets every object draw in
            // model units, with zoom and scroll applied once here.
            Matrix m = new Matrix();

            m.Translate(AutoScrollPosition.X / 2f,
                            AutoScrollPosition.Y / 2f, MatrixOrder.Append);

            m.Scale(_zoom, _zoom, MatrixOrder.Append);

            m.Translate(AutoScrollPosition.X + pictureArea.StartX,
                AutoScrollPosition.Y + pictureArea.StartY, MatrixOrder.Append);

            e.Graphics.Transform = m;

            Brush b;

            // A Transparent BackColor leaves the page unfilled; otherwise the page is white.
            if (this.BackColor == Color.Transparent)
                b = Brushes.Transparent;
            else
                b = Brushes.White;

            // Page background by shape: an ellipse fill, a rectangle or the canvas image, or a
            // rounded outline drawn by DrawRoundRect without the brush b.
            switch (pictureArea.PageShape)
            {
                case PrinterManager.Model.LabelShape.Ellipse:
                    e.Graphics.FillEllipse(b, pictureArea.RelativeRectange);
                    break;
                case PrinterManager.Model.LabelShape.Normal:

                    if (pictureArea.PageSetting.CanvasImage != null)
                    {
                        e.Graphics.DrawImage(pictureArea.PageSetting.CanvasImage, pictureArea.RelativeRectange);
                    }
                    else
                        e.Graphics.FillRectangle(b, pictureArea.RelativeRectange);

                    break;
                case PrinterManager.Model.LabelShape.RoundRect:

                    GraphicsText.DrawRoundRect(e.Graphics, pictureArea.RelativeRectange);

                    break;

            }

            if (graphicsList != null)
            {
                //消除矢量对象锯齿（线条除外）
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // Anti-aliasing is on only for the objects and is reset afterwards, so the grid
                // below is drawn with default smoothing.
                graphicsList.Draw(e.Graphics);

                e.Graphics.SmoothingMode = SmoothingMode.Default;
            }
            // The grid is drawn after the objects, so it lies on top of them.
            if (gridsWidth.HasValue)
                drawGrids(e.Graphics);

            //绘图板比例与标尺比例同步
            if (dpiX == null)
            {
                dpiX = e.Graphics.DpiX;

                dpiY = e.Graphics.DpiY;
            }


        }

        private void DrawArea_MouseDown(object sender, MouseEventArgs e)
        {


            // lastPoint is stored in model coordinates.
            lastPoint = this.BackTrackMouse(e.Location);

            // Each press clears the table-click flag, ending any earlier table click.
            IsRecordClick = false;

            if (e.Button == MouseButtons.Left)
            {
                // Only the first hit object counts. Its exact type must be DrawTable, so
                // subclasses go to the tool; a table gets RecordClick and sets IsRecordClick,
                // anything else goes to the active tool. When nothing is hit, the press is
                // ignored.
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    Point p = this.BackTrackMouse(new System.Drawing.Point(e.X, e.Y));

                    int nCount = this.GraphicsList.Count;
                    DrawObject objHit = null;
                    for (int i = 0; i < nCount; i++)
                    {

                        if (this.graphicsList[i].HitTest(p) == 0)
                        {


                            if (this.graphicsList[i].GetType() == typeof(DrawTable))
                            {

                                IsRecordClick = true;

                                objHit = this.graphicsList[i];

                                ((DrawTable)(objHit)).RecordClick(this, p);

                            }
                            else
                            {
                                tools[(int)activeTool].OnMouseDown(this, e);
                            }

                            break;


                        }

                    }

                }
                else
                {

                    // Without Ctrl, every left press goes to the active tool.
                    tools[(int)activeTool].OnMouseDown(this, e);
                }


            }
            else if (e.Button == MouseButtons.Right)
                OnContextMenu(e);
        }

        private void DrawArea_MouseMove(object sender, MouseEventArgs e)
        {

            // Events before Initialize are dropped because tools does not exist yet.
            if (!initialized) return;

            Point currentPoint = this.BackTrackMouse(e.Location);
            // Moves with no button pressed are forwarded too, so the tool sees hovering as well as
            // dragging; other buttons only reset the cursor.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.None)
            {

                if (IsRecordClick)
                    return;
                tools[(int)activeTool].OnMouseMove(this, e);
            }
            else
                Cursor = Cursors.Default;

            lastPoint = this.BackTrackMouse(e.Location);

        }



        private void DrawArea_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                if (IsRecordClick)
                    return;

                // After the tool finishes, SetProperty is raised with a false flag, while the
                // Properties menu item raises it with true.
                tools[(int)activeTool].OnMouseUp(this, e);


                PropertyEventArgs pe = new PropertyEventArgs(this, false);

                eventManager.SetProperty(sender, pe);
            }

        }

        private void DrawArea_DoubleClick(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 画布大小变动
        /// </summary>

        private void DrawArea_SizeChanged(object sender, EventArgs e)
        {//重绘区域标尺
            // Recenters the page for the new client size and repaints.
            AreaSizeChange(this.ClientRectangle);

            AdjustRendering();
        }



        private void DrawArea_Scroll(object sender, ScrollEventArgs e)
        {

        }

        #endregion

        #region 绘图区的显示图层的刷新设置
        /// <summary>
        /// 刷新绘图区域
        /// </summary>
        private void AdjustRendering()
        {
            // Invalidate queues a repaint, so several changes in one pass are drawn once.
            Invalidate();
        }

        /// <summary>
        /// 设置绘图区域的大小
        /// </summary>
        /// <param name="rect"></param>

        public void SetSize(Rectangle rect)
        {
            // Grows the control to at least GetPictureSize on each axis; e.g. rect 200x400 with a
            // 301x238 picture gives Size 301x400.
            int w = rect.Width;
            int h = rect.Height;
            Size size = GetPictureSize();
            if (size.Width > rect.Width)
            {
                w = size.Width;
            }
            if (size.Height > rect.Height)
            {
                h = size.Height;
            }
            Size = new Size(w, h);
        }


        public void AreaSizeChange(Rectangle rect)
        {


            int startX, startY, w, h;
            bool b = false;
            startX = 0; startY = 0; w = rect.Width; h = rect.Height;

            // The page is centered only when the client area exceeds the scaled page on both axes;
            // otherwise it sits at (0,0). E.g. client 800x600 and page 250x238 at zoom 1.4: the
            // scaled page is 350x333, so the start is (225,133).
            if (w > pictureArea.Width * _zoom && h > pictureArea.Height * _zoom)
            {

                startX = (w - (int)(pictureArea.Width * _zoom)) / 2;
                startY = (h - (int)(pictureArea.Height * _zoom)) / 2;
            }

            OriginCoordinate = new Point(startX, startY);

            // These start values feed the last translation in all three transforms.
            pictureArea.StartX = OriginCoordinate.X;
            pictureArea.StartY = OriginCoordinate.Y;





        }


        /// <summary>
        /// Same computation as the Rectangle overload, using the current client rectangle.
        /// </summary>
        public void AreaSizeChange()
        {


            Rectangle rect = this.ClientRectangle;
            int startX, startY, w, h;

            startX = 0; startY = 0; w = rect.Width; h = rect.Height;

            if (w > pictureArea.Width * _zoom && h > pictureArea.Height * _zoom)
            {

                startX = (w - (int)(pictureArea.Width * _zoom)) / 2;
                startY = (h - (int)(pictureArea.Height * _zoom)) / 2;
            }

            OriginCoordinate = new Point(startX, startY);

            pictureArea.StartX = OriginCoordinate.X;
            pictureArea.StartY = OriginCoordinate.Y;





        }

        #endregion




        private void DrawArea_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // Searches only the selected objects and accepts any HitTest result of 0 or above,
            // unlike the single-click search that needs exactly 0; the first match becomes the
            // sole selection and receives the double click.
            Point p = this.BackTrackMouse(new Point(e.X, e.Y));
            DrawObject objHit = null;
            foreach (DrawObject o in graphicsList.Selection)
            {

                int x = o.HitTest(p);

                if (x >= 0)
                {
                    objHit = o;
                    break;

                }

            }
            if (objHit != null)
            {
                graphicsList.UnselectAll();
                objHit.SetFirstSelected(true);
                objHit.OnDoubleClick(this, e);
            }


        }

        #region 左对齐
        public void AlignLeft()
        {
            // CommandChangeState is created before any move so it holds the old positions;
            // NewState then captures the new ones for undo.
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            int leftX = firstObject.GetBoundingBox().X;


            // When FirstSelectedType is set, the target is the leftmost X among all selected
            // objects; otherwise all of them align to the first-selected object's left edge.
            // Locked objects keep their place.
            if (firstObject.FirstSelectedType)
            {
                foreach (DrawObject o in graphicsList.Selection)
                {
                    leftX = leftX < o.GetBoundingBox().X ? leftX : o.GetBoundingBox().X;
                }
            }

            foreach (DrawObject o in graphicsList.Selection)
            {
                int currentX = leftX - o.GetBoundingBox().X;
                if (!o.Lock)
                    o.Move(currentX, 0);
            }

            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 右对齐
        public void AlignRight()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            // The anchor is the object with the greatest left X (the first one on ties), and every
            // right edge moves to that anchor's right edge. E.g. A at x 10 width 50 and B at x 20
            // width 10: the target is 30, so A moves by -30.
            int rightX = firstObject.GetBoundingBox().X;
            int width = firstObject.GetBoundingBox().Width;

            if (firstObject.FirstSelectedType)
            {
                foreach (DrawObject o in graphicsList.Selection)
                {
                    if (rightX < o.GetBoundingBox().X)
                    {
                        rightX = o.GetBoundingBox().X;
                        width = o.GetBoundingBox().Width;
                    }
                }
            }


            foreach (DrawObject o in graphicsList.Selection)
            {
                int currentX = rightX + width - (o.GetBoundingBox().X + o.GetBoundingBox().Width);
                if (!o.Lock)
                    o.Move(currentX, 0);
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);

            this.Invalidate();
        }
        #endregion

        #region 底对齐
        public void AlignBottom()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            // The anchor is the object with the greatest top Y, and every bottom moves to its
            // bottom; e.g. A at y 0 height 100 and B at y 40 height 20: the target is 60, so A
            // moves by -40.
            int bottomY = firstObject.GetBoundingBox().Y;
            int height = firstObject.GetBoundingBox().Height;

            if (firstObject.FirstSelectedType)
            {

                foreach (DrawObject o in graphicsList.Selection)
                {
                    if (bottomY < o.GetBoundingBox().Y)
                    {
                        bottomY = o.GetBoundingBox().Y;
                        height = o.GetBoundingBox().Height;
                    }
                }
            }

            foreach (DrawObject o in graphicsList.Selection)
            {
                int currentY = bottomY + height - (o.GetBoundingBox().Y + o.GetBoundingBox().Height);
                if (!o.Lock)
                    o.Move(0, currentY);
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 顶对齐
        public void AlignTop()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;


            // The target is the smallest top Y when FirstSelectedType is set, otherwise the
            // first-selected object's top.
            int topY = firstObject.GetBoundingBox().Y;

            if (firstObject.FirstSelectedType)
            {
                foreach (DrawObject o in graphicsList.Selection)
                {
                    if (topY > o.GetBoundingBox().Y)
                    {
                        topY = o.GetBoundingBox().Y;
                    }
                }
            }

            foreach (DrawObject o in graphicsList.Selection)
            {
                int currentY = topY - o.GetBoundingBox().Y;
                if (!o.Lock)
                    o.Move(0, currentY);
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 垂直中心
        public void AlignVCenter()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            // Moves the other objects horizontally so their center X matches the first-selected
            // one's, with integer halves truncated. E.g. first at x 10 width 40 has center 30;
            // another at x 50 width 20 (center 60) moves by -30.
            Rectangle firstRect = firstObject.GetBoundingBox();
            int centerX = firstRect.X + firstRect.Width / 2;

            foreach (DrawObject o in graphicsList.Selection)
            {
                if (!o.FirstSelected)
                {
                    Rectangle currentRect = o.GetBoundingBox();
                    int currentX = centerX - (currentRect.X + currentRect.Width / 2);
                    if (!o.Lock) o.Move(currentX, 0);

                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 水平中心
        public void AlignHCenter()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            // Moves the other objects vertically to match the first-selected object's center Y;
            // the first-selected object stays put.
            Rectangle firstRect = firstObject.GetBoundingBox();
            int centerY = firstRect.Y + firstRect.Height / 2;

            foreach (DrawObject o in graphicsList.Selection)
            {
                if (!o.FirstSelected)
                {
                    Rectangle currentRect = o.GetBoundingBox();
                    int currentY = centerY - (currentRect.Y + currentRect.Height / 2);
                    if (!o.Lock) o.Move(0, currentY);

                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 选中文本框水平居中
        public void AlignHorizontally()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            bool istrue = firstObject.FirstSelected;

            // Works only on a single selection; with more, it shows a message and records nothing.
            if (graphicsList.SelectionList.Count > 1)
            {
                MessageBox.Show(PublicLanguage._PleaseUseInRadioMode);
            }
            else
            {
                int currentX = firstObject.GetBoundingBox().X;

                int width = firstObject.GetBoundingBox().Width;

                if (!firstObject.Lock)
                {
                    // Centers on the page width: page 250 and object width 50 at x 20 give
                    // (250-50)/2-20 = 80, so the object ends at x 100. A locked object is not
                    // moved, but a history entry is still recorded.
                    int tmpX = (pictureArea.Width - width) / 2 - currentX;

                    firstObject.Move(tmpX, 0);
                }

                changeState.NewState(this.GraphicsList);
                AddCommandToHistory(changeState);
                this.Invalidate();
            }

        }
        #endregion

        #region 选中文本框垂直居中
        public void AlignVerticalCenter()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;

            if (graphicsList.SelectionList.Count > 1)
            {
                MessageBox.Show(PublicLanguage._PleaseUseInRadioMode);
            }
            else
            {
                int currentY = firstObject.GetBoundingBox().Y;
                int height = firstObject.GetBoundingBox().Height;

                if (!firstObject.Lock)
                {
                    // Same centering on the page height, e.g. page 238 with an object of height 38
                    // at y 0 moves it by 100.
                    int tmpY = (pictureArea.Height - height) / 2 - currentY;
                    firstObject.Move(0, tmpY);
                }

                changeState.NewState(this.GraphicsList);
                AddCommandToHistory(changeState);
                this.Invalidate();
            }
        }
        #endregion

        #region 相同宽度
        public void SameWidth()
        {
            // Each non-first selected object gets the first-selected object's width and keeps its
            // own height; unlike the align methods there is no Lock check here.
            CommandChangeState changeState = new CommandChangeState(graphicsList);
            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;
            Rectangle firstRect = firstObject.GetBoundingBox();

            foreach (DrawObject o in graphicsList.Selection)
            {
                if (!o.FirstSelected)
                {
                    Rectangle currentRect = o.GetBoundingBox();
                    o.SizeRectangle(firstRect.Width, currentRect.Height);
                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 相同高度
        public void SameHeight()
        {
            // Each non-first selected object gets the first-selected object's height and keeps its
            // own width.
            CommandChangeState changeState = new CommandChangeState(graphicsList);
            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;
            Rectangle firstRect = firstObject.GetBoundingBox();

            foreach (DrawObject o in graphicsList.Selection)
            {
                if (!o.FirstSelected)
                {
                    Rectangle currentRect = o.GetBoundingBox();

                    o.SizeRectangle(currentRect.Width, firstRect.Height);
                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 同样大小
        public void SameBoth()
        {
            // Each non-first selected object takes both the width and the height of the
            // first-selected object.
            CommandChangeState changeState = new CommandChangeState(graphicsList);
            DrawObject firstObject = graphicsList.GetFirstSelected();
            if (firstObject == null) return;
            Rectangle firstRect = firstObject.GetBoundingBox();

            foreach (DrawObject o in graphicsList.Selection)
            {
                if (!o.FirstSelected)
                {
                    Rectangle currentRect = o.GetBoundingBox();
                    o.SizeRectangle(firstRect.Width, firstRect.Height);
                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();
        }
        #endregion

        #region 横向等距
        public void SpaceAcross()
        {
            CommandChangeState changeState = new CommandChangeState(graphicsList);

            // Keys are "X_ID" strings sorted by PositionComparer, so the list orders objects left
            // to right with the key text as tie-break, and the values hold each left X. A second
            // object producing the same key would make Add throw.
            SortedList list = new SortedList(new PositionComparer());
            int totalWidth = 0;
            List<int> widthList = new List<int>();
            int lastX = 0;
            int lastWidth = 0;

            foreach (DrawObject o in graphicsList.Selection)
            {
                Rectangle currentRect = o.GetBoundingBox();

                list.Add(currentRect.X + "_" + o.ID, currentRect.X);
                totalWidth += currentRect.Width;
                widthList.Add(currentRect.Width);

                // Tracks the object with the greatest left X to get the rightmost width; lastX
                // starts at 0, so when every X is 0 or below, lastWidth stays 0.
                if (currentRect.X > lastX)
                {
                    lastX = currentRect.X;
                    lastWidth = currentRect.Width;
                }
            }

            int i = 0;

            int[] tmp = new int[widthList.Count];

            // Maps each width to its sorted position; this relies on Selection yielding the
            // objects in the same order as in the first loop.
            foreach (DrawObject o in graphicsList.Selection)
            {
                string key = o.GetBoundingBox().X + "_" + o.ID;
                int index = list.IndexOfKey(key);
                tmp[index] = widthList[i];
                i++;
            }


            if (list.Count > 1)
            {

                // Gap = (span from the first left edge to the last right edge, minus all widths) /
                // (count - 1). E.g. X 0, 30, 100 with widths 10, 10, 20: (100-0-40+20)/2 = 40, so
                // the middle object moves from 30 to 50 and both ends stay.
                int space = ((int)list.GetByIndex(list.Count - 1) - (int)list.GetByIndex(0) - totalWidth + lastWidth) / (list.Count - 1);

                int rightX = (int)list.GetByIndex(0);
                for (int j = 0; j < list.Count - 1; j++)
                {
                    rightX += tmp[j] + space;

                }
                rightX += tmp[list.Count - 1];

                // Writes back the last object's left X, recomputed as first X plus widths and
                // gaps; it equals the original value only when the gap division is exact.
                list.SetByIndex(list.Count - 1, rightX - tmp[list.Count - 1]);

                int currentX = (int)list.GetByIndex(0);

                for (int j = 1; j < list.Count - 1; j++)
                {
                    currentX += tmp[j - 1] + space;
                    list.SetByIndex(j, currentX);
                }

                foreach (DrawObject o in graphicsList.Selection)
                {
                    Rectangle currentRec = o.GetBoundingBox();
                    string key = currentRec.X + "_" + o.ID;
                    int index = list.IndexOfKey(key);
                    // Index 0, the leftmost object, is never moved.
                    if (index > 0)
                    {
                        int rightIndex = (int)list.GetByIndex(index);
                        o.Move(rightIndex - currentRec.X, 0);
                    }
                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();

        }
        #endregion

        #region 垂直等距
        public void SpaceDown()
        {
            // Same algorithm as SpaceAcross on the Y axis; here totalWidth and widthList hold
            // heights, and firstY is tracked explicitly.
            CommandChangeState changeState = new CommandChangeState(graphicsList);
            SortedList list = new SortedList(new PositionComparer());
            int totalWidth = 0;
            List<int> widthList = new List<int>();
            int lastY = 0;
            int lastHeight = 0;
            int firstY = 0;

            foreach (DrawObject o in graphicsList.Selection)
            {
                Rectangle currentRect = o.GetBoundingBox();

                list.Add(currentRect.Y + "_" + o.ID, currentRect.Y);
                totalWidth += currentRect.Height;
                widthList.Add(currentRect.Height);

                if (currentRect.Y > lastY)
                {
                    lastY = currentRect.Y;
                    lastHeight = currentRect.Height;
                }

                // The first object sets firstY; later ones keep the smallest top edge.
                if (list.Count == 1)
                    firstY = currentRect.Y;
                else if (firstY > currentRect.Y)
                    firstY = currentRect.Y;
            }

            int i = 0;

            int[] tmp = new int[widthList.Count];

            foreach (DrawObject o in graphicsList.Selection)
            {
                string key = o.GetBoundingBox().Y + "_" + o.ID;
                int index = list.IndexOfKey(key);
                tmp[index] = widthList[i];
                i++;
            }


            if (list.Count > 1)
            {

                // E.g. Y 0, 50, 200 with heights 20, 20, 40: (200-0-80+40)/2 = 80, so the middle
                // object moves from 50 to 100 and the last stays at 200.
                int space = (lastY - firstY - totalWidth + lastHeight) / (list.Count - 1);

                int rightY = firstY;
                for (int j = 0; j < list.Count - 1; j++)
                {
                    rightY += tmp[j] + space;

                }
                rightY += tmp[list.Count - 1];

                list.SetByIndex(list.Count - 1, rightY - tmp[list.Count - 1]);

                int currentY = firstY;

                for (int j = 1; j < list.Count - 1; j++)
                {
                    currentY += tmp[j - 1] + space;
                    list.SetByIndex(j, currentY);
                }

                foreach (DrawObject o in graphicsList.Selection)
                {
                    Rectangle currentRec = o.GetBoundingBox();
                    string key = currentRec.Y + "_" + o.ID;
                    int index = list.IndexOfKey(key);
                    if (index > 0)
                    {
                        int rightIndex = (int)list.GetByIndex(index);
                        o.Move(0, rightIndex - currentRec.Y);
                    }
                }
            }
            changeState.NewState(this.GraphicsList);
            AddCommandToHistory(changeState);
            this.Invalidate();

        }
        #endregion

        #region PositionComparer

        /// <summary>
        /// Compares "X_ID" keys numerically on the part before '_', so "100_1" sorts after "30_2";
        /// equal numbers fall back to an ordinal comparison of the whole key. A non-numeric prefix
        /// makes int.Parse throw.
        /// </summary>
        private class PositionComparer : IComparer
        {
            public int Compare(object x, object y)
            {

                int result = 2;

                string[] xParts = ((string)x).Split(new char[] { '_' });
                string[] yParts = ((string)y).Split(new char[] { '_' });
                int a = int.Parse(xParts[0]);
                int b = int.Parse(yParts[0]);

                if (a > b)
                {
                    result = 1;
                }
                else if (a == b)
                {
                    result = string.CompareOrdinal((string)x, (string)y);
                }
                else if (a < b)
                {
                    result = -1;
                }


                return result;


            }
        }

        #endregion

        #region 标尺
        private void btnRulerUnit_Click(object sender, EventArgs e)
        {

            // Passes null, which matches no case in RulerUnit, so the unit stays as it is.
            RulerUnit(null);
        }

        /// <summary>
        /// 标尺单位修改
        /// </summary>
        /// <param name="unit"></param>

        public void RulerUnit(string unit)
        {

            // Only "mm" and "inch" change the field: "mm" selects Inch and "inch" selects Dot; any
            // other text, null included, keeps the current unit.
            switch (unit)
            {

                case "mm":
                    rulerUnit = MeasureUnit.Inch;
                    break;
                case "inch":
                    rulerUnit = MeasureUnit.Dot;
                    break;

            }



            Array values = Enum.GetValues(typeof(MeasureUnit));

            for (int i = 0; i < values.Length; i++)
            {
                if ((MeasureUnit)values.GetValue(i) == rulerUnit)
                {

                    return;
                }
            }
        }



        /// <summary>
        /// 处理选择合适的标刻值
        /// </summary>
        /// <param name="dpi"></param>
        /// <param name="zoom"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        private double evaluateStepDots(double dpi, double zoom, out double step)
        {
            // Finds a tick step whose pixel length is at least 35, starting from the length of one
            // unit. If that is too long, the step shrinks through 0.5, 0.1, 0.05, 0.01 until it is
            // 35 or less; if too short, it grows through 2, 10, 20, 100, testing 5 and 50 in
            // between, and returns the first candidate reaching 35 with its step in step.
            double dots = MeasuringUtility.UnitToDot(1, rulerUnit, dpi, zoom);
            bool inflate = true;
            double stepTmp = 1;

            if (dots >= 35)
            {
                while (dots > 35)
                {
                    if (inflate)
                        stepTmp *= 0.5;
                    else
                        stepTmp *= 0.2;

                    dots = MeasuringUtility.UnitToDot(stepTmp, rulerUnit, dpi, zoom);
                    inflate = !inflate;
                }

                inflate = !inflate;
            }

            while (dots < 35)
            {
                if (inflate)
                    stepTmp *= 2;
                else
                    stepTmp *= 5;

                dots = MeasuringUtility.UnitToDot(stepTmp, rulerUnit, dpi, zoom);
                if (inflate && dots < 35)
                {
                    double tmpDots;
                    // After a doubling to 2s, 5 * 2s * 0.5 tests 5s, filling in the 5 of the 1-2-5
                    // series before the next multiplication by 5.
                    double stepTmp2 = 5 * stepTmp * 0.5;
                    tmpDots = MeasuringUtility.UnitToDot(stepTmp2, rulerUnit, dpi, zoom);

                    if (tmpDots >= 35)
                    {
                        step = stepTmp2;
                        return tmpDots;
                    }

                }

                inflate = !inflate;
            }
            step = stepTmp;
            return dots;
        }

        #endregion
     
        #region 绘制网格

        /// <summary>
        /// 绘制网格
        /// </summary>
        /// <param name="g">图形设备</param>

        private void drawGrids(Graphics g)
        {
            // Spacing in model units chosen by zoom: above 1.5 it is 12, above 1.0 it is 24, above
            // 0.5 it is 36, otherwise 45. The Graphics is already scaled, so at zoom 1.4 a spacing
            // of 24 shows as about 34 pixels.
            int width= 12;

            if (Zoom>1.5f)
            {
                width = 12;
            }
            else if (Zoom> 1.0f)
            {
                width = 24;
            }
            else if(Zoom>0.5f)
            {
                width = 36;
            }
            else
            {
                width = 45;
            }

            

            Rectangle screen = pictureArea.RelativeRectange;

            Point point = pictureArea.RelativeRectange.Location;

            Pen pen = new Pen(Color.FromArgb(-1065320320));
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            //width(网格间隔)
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
          
            // Lines start one spacing in from the page's left and top edges and stop before its
            // right and bottom edges.
            for (int i = width + point.X; i < screen.Right; i += width)
            {

                g.DrawLine(pen, i, point.Y, i, screen.Bottom);
            }

            for (int i = width + point.Y; i < screen.Bottom; i += width)
            {
                g.DrawLine(pen, point.X, i, screen.Right, i);
            }

            // The pen is created per paint, so it is disposed here.
            pen.Dispose();
        }

     

        #endregion

        //弹出右键菜单

        private void OnContextMenu(MouseEventArgs e)
        {
            Point selPoint = this.BackTrackMouse(new Point(e.X, e.Y));
            // The menu position adds the absolute scroll offset to the click point.
            Point menuPoint = new Point(Math.Abs(this.AutoScrollPosition.X) + e.X,
                Math.Abs(this.AutoScrollPosition.Y) + e.Y);

            // A right click first selects whatever lies under the cursor, so the item states below
            // reflect that selection.
            ChangeSelection(selPoint);

            selPoint.X += this.Left;
            selPoint.Y += this.Top;
            bool hasSelection = this.GraphicsList.SelectionCount > 0;

            //启用灰度
            DeleteToolStripMenuItem.Enabled = hasSelection;
            cutToolStripMenuItem.Enabled = hasSelection;
            copyToolStripMenuItem.Enabled = hasSelection;
            Move2DownToolStripMenuItem.Enabled = hasSelection;
            Move2UpToolStripMenuItem.Enabled = hasSelection;
            propertiesToolStripMenuItem.Enabled = hasSelection;
            LockToolStripMenuItem.Enabled = hasSelection;
            // Paste is enabled from the clipboard contents, independent of the selection.
            pasteToolStripMenuItem.Enabled = Obdedor.AdvancedClipboard.ClipboardHelper.ClipboardContainsData();



            // The lock item text follows LockState, offering unlock or lock.
            if (this.GraphicsList.LockState())
                LockToolStripMenuItem.Text = MultiLingual.PublicLanguage._Unlock;
            else
                LockToolStripMenuItem.Text = MultiLingual.PublicLanguage._Locking;


            rightClickMenu.Show(this, menuPoint);

        }
        #region 右键菜单 之选择所有
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GraphicsList.SelectAll();
            this.Refresh();
        }
        #endregion

        #region 右键菜单 之置顶
        private void Move2UpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Marks dirty and repaints only when the list reports a change; these reorders add no
            // undo entry.
            if (this.GraphicsList.MoveSelectionToFront())
            {

                SetDirty();
                this.Refresh();
            }
        }
        #endregion 
       
        #region 右键菜单  之置底
       
        private void Move2DownToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (this.GraphicsList.MoveSelectionToBack())
            {
                SetDirty();

                this.Refresh();
            }
        }
        #endregion

        #region 右键菜单 之删除

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteSelection();
        }
        #endregion

        #region 右键菜单 之锁定
        private void LockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles locking of the selection; marks dirty and repaints only when the list
            // reports a change.
            if (this.GraphicsList.Locking())
            {
                SetDirty();

                this.Refresh();
            }
        }
        #endregion

        #region 剪切板 
        /// <summary>
        /// Public entry points reuse the menu handlers, so callers and the menu share one path.
        /// </summary>
        public void CutSelection()
        {
            this.cutToolStripMenuItem_Click(this, new EventArgs());
        }
        public void CopySelection()
        {
            this.copyToolStripMenuItem_Click(this, new EventArgs());
        }

        public void PasteSelection()
        {
            this.pasteToolStripMenuItem_Click(this, new EventArgs());
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clipboard is filled before DeleteSelection, which records the undo entry for the
            // removal.
            Obdedor.AdvancedClipboard.ClipboardHelper.SetClipboard(graphicsList.SelectionList);
            this.DeleteSelection();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Obdedor.AdvancedClipboard.ClipboardHelper.SetClipboard(graphicsList.SelectionList);
        }
        /// <summary>
        /// 粘贴操作
        /// 1、将剪切板中的object取出
        /// 2、添加到GraphicsList中
        /// 3、刷新并记录操作历史
        /// 
        /// </summary>
        /// 

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (Obdedor.AdvancedClipboard.ClipboardHelper.ClipboardContainsData())
            {

                // The clipboard content is read back as a GraphicsList, and a null result is
                // ignored. The added objects become one CommandAddList entry, recorded only when
                // AddList reports success.
                GraphicsList gList = Obdedor.AdvancedClipboard.ClipboardHelper.GetClipboardObject<GraphicsList>();

                if (gList != null)
                {

                    List<DrawObject> gListCopy = gList.ToList();
                    if (graphicsList.AddList(gListCopy))
                    {
                        CommandAddList commandAddList = new CommandAddList(gListCopy);
                        SetDirty();
                        this.Refresh();

                        AddCommandToHistory(commandAddList);


                    }
                }
            }
        }

        /// <summary>
        /// 保存剪切板数据
        /// </summary>
        private byte[] SaveClipboard(GraphicsList _glist)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();

            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(stream, _glist);

            return stream.GetBuffer();
        }
        #endregion

        #region 右键菜单 之属性
        /// <summary>
        /// 显示属性
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GraphicsProperties g = this.GraphicsList.GetProperties();
            PropertyEventArgs pe = new PropertyEventArgs(this, true);
            eventManager.SetProperty(sender, pe);

            //触发右侧属性icePropertyGrid
        }

        /// <summary>
        /// 属性修改 调取入口接口
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="objValue"></param>

        public void ApplyProperties(string strKey, object objValue)
        {

            // The snapshot is taken before the values are applied, so undo can return to the old
            // values.
            CommandChangeState changeState = new CommandChangeState(graphicsList);


            // The state is recorded only when something changed.
            if (this.GraphicsList.ApplyProperties(strKey, objValue))
            {
                changeState.NewState(this.GraphicsList);
                AddCommandToHistory(changeState);
                this.Invalidate();
            }
        }
        #endregion

        #region 工具接口预留
        public void ReleaseTool()
        {
            // Requires eventManager to be set.
            eventManager.AfterDraw(this, new EventArgs());

        }

        /// <summary>
        /// 选中工作区所有图层
        /// </summary>
        /// 

        public void SelectAll()
        {
            this.GraphicsList.SelectAll();

            this.Refresh();
        }

        //调整缩放比
        public void AdjustZoom(float _amount)
        {
            // Goes through the Zoom setter, so the page is recentered as well; e.g. 1.4 plus 0.2
            // gives 1.6.
            Zoom += _amount;
        }

        /// <summary>
        /// 添加由copy对象到工作区中
        /// </summary>
        /// <param name="glist"></param>

        public void AddObjectList(GraphicsList glist)
        {
            // Same add path as paste, using the list passed in.
            if (glist != null)
            {

                List<DrawObject> gListCopy = glist.ToList();
                if (graphicsList.AddList(gListCopy))
                {
                    CommandAddList commandAddList = new CommandAddList(gListCopy);
                    SetDirty();
                    this.Refresh();

                    AddCommandToHistory(commandAddList);


                }
            }

        }

        public void AddTextObject(string text)
        {
            // Empty text adds nothing; a null string would throw on Length.
            if (text.Length == 0)
                return;
            // The object starts at 0,0 with zero size and is added to the list before the
            // CommandAdd is recorded.
            DrawWinText drawText = new DrawWinText(0, 0, 0, 0);
            drawText.Data = text;
            graphicsList.Add(drawText);

            CommandAdd cadd = new CommandAdd(drawText);
            SetDirty();
            this.Refresh();
            AddCommandToHistory(cadd);
        }
        #endregion

        #region 写数据XML

        //输出文件模型数据
        public void Save2XML(System.IO.Stream xmlstream)
        {

            // Writes the declaration, a root element named XmlRootName, then the file info, the
            // page settings and the objects in that order; the objects also receive the page size.
            XmlDocument xDoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xDoc.AppendChild(xmldecl);
            XmlElement rootNode = xDoc.CreateElement(XmlRootName);
            xDoc.AppendChild(rootNode);
            this.fileInfo.SaveToXml(rootNode);
            this.pictureArea.SaveToXML(rootNode);
            this.graphicsList.SaveToXML(rootNode, pictureArea.AreaSize);


           

            xDoc.Save(xmlstream);
        }

        #endregion

        #region 读数据XML
        public void LoadFromXML(System.IO.Stream xmlstream)
        {
            XmlDocument xDoc = new XmlDocument();
            // The root element is used without checking its name. Requires Initialize, since
            // graphicsList and undoManager are used below.
            xDoc.Load(xmlstream);



            XmlElement rootNode = null;
            rootNode = xDoc.DocumentElement;

            // Page settings load first, so the ruler unit can follow the page unit.
            pictureArea.LoadFromXml(rootNode);

            //加载标尺单位

            switch (pictureArea.PageSetting.Unit)
            {
                // Only "Mm" and "Inch" change rulerUnit; any other value keeps the previous unit.
                case "Mm":
                    rulerUnit = MeasureUnit.Mm;

                    break;
                case "Inch":
                    rulerUnit = MeasureUnit.Inch;
                    break;

            }

            // Objects load into the existing list, this control is passed along, and the undo
            // manager is then reset onto the list.
            this.graphicsList.LoadFromXML(rootNode, this);

            undoManager.ResetManager(this.GraphicsList);
        }
        #endregion
    }
}
