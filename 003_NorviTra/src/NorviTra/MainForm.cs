/*
 * Manages the label documents shown in the main window's dock panel: creating them through a page
 * dialog, opening files, finding open documents, saving, and sending keyboard, zoom, grid, ruler
 * and property events to the active drawing area. The field currentDrawArea holds the drawing area
 * of the active document. It is set when a document is created, opened or activated, and set to
 * null when no document is active. Many handlers do nothing when it is null. The load and save
 * events read and write that area as XML, and a failure is shown to the user and flagged on the
 * event arguments. New and opened documents get their pixel size from the same Dpi-based formula.
 */
using System.Windows.Forms;
using System.Drawing;

using DrawToolLib;
using DockForms;
using WeifenLuo.WinFormsUI.Docking;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using System.Globalization;
using NorviTra.Hepler;
using PublicTool.HeplerClass;
using MultiLingual;
using Newtonsoft.Json;
using System.Xml.Linq;
using PrinterManager.Model;
using PrinterManager;
using Tools;
using PublicTool;

namespace NorviTra
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Creates a document with a generated name and lets the user set the page in
        /// NorviTraPageDialog. The document is shown in the dock panel only when the dialog returns
        /// OK. On cancel, currentDrawArea goes back to the area that was active before, so the rest
        /// of the form keeps working on the previous document.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void FormCreateNewDoc()
        {
            // Kept so that a cancelled dialog can restore it.
            DrawArea oldDrawArea = currentDrawArea;

            LabelDoc _labelDoc = CreateNewDocument();
            currentDrawArea = _labelDoc.GetDrawArea();

            // The dialog starts from the current picture area size. The size is recomputed from
            // the dialog's label page after OK.
            Size area = new Size(
                currentDrawArea.PictureArea.Width,
                currentDrawArea.PictureArea.Height);


            using (NorviTraPageDialog frmLabelPage = new NorviTraPageDialog(area, _labelDoc.FileName))
            {
                frmLabelPage.StartPosition = FormStartPosition.CenterParent;
                if (frmLabelPage.ShowDialog() == DialogResult.OK)
                {
                    currentDrawArea.CurrentPrinter = CurrentPrinter;

                    // Note scales the label dimensions. It takes the dialog's inch value when the
                    // page unit is BaseSetting.HUNDRED, and 1 otherwise.
                    if (frmLabelPage.LabelPage.Unit == BaseSetting.HUNDRED)
                    {
                        frmLabelPage.LabelPage.Note = frmLabelPage.inch;
                    }
                    else
                    {
                        frmLabelPage.LabelPage.Note = 1;
                    }

                    // Pixel size is Dpi × label dimension × Note / 8, and the int cast drops any
                    // fraction. For example, Dpi 200, width 40 and Note 1 give 200*40*1/8 = 1000.
                    // SetAdjustZoom uses the same formula for opened files.
                    area.Width = (int)(XmlDocumentHelper.Dpi * frmLabelPage.LabelPage.LabelWidth * frmLabelPage.LabelPage.Note / 8);
                    area.Height = (int)(XmlDocumentHelper.Dpi * frmLabelPage.LabelPage.LabelHeight * frmLabelPage.LabelPage.Note / 8);
                    currentDrawArea.PictureArea.AreaSize = area;
                    // The background picture chosen in the dialog is kept by the dialog, not by
                    // its LabelPage.
                    if (frmLabelPage.image1 != null)
                        frmLabelPage.LabelPage.CanvasImage = frmLabelPage.image1;
                    // The page setting is assigned after the background image has been copied into
                    // it, so the canvas receives the image together with the page.
                    currentDrawArea.PictureArea.PageSetting = frmLabelPage.LabelPage;
                    currentDrawArea.RulerUnit(frmLabelPage.LabelPage.Unit);
                    // Initialize runs a second time, now with the name entered in the dialog.
                    // CreateNewDocument already initialised the document with the generated name
                    // and the close callback.
                    _labelDoc.Initialize(frmLabelPage._LabelName, eventManager, true);
                    // The status bar and the document zoom both start at 1.4, the same default
                    // that SetAdjustZoom uses when no zoom has been chosen yet.
                    statusStripZoomInOutBar.Setvalue(1.4f);
                }
                else
                {
                    currentDrawArea = oldDrawArea;
                    return;
                }
            }
            // In SystemMdi style the document becomes an MDI child of this form; otherwise the
            // dock panel hosts it. The open handler makes the same choice.
            if (dockPanel.DocumentStyle == DocumentStyle.SystemMdi)
            {
                _labelDoc.MdiParent = this;
                _labelDoc.Show();
            }
            else
                _labelDoc.Show(dockPanel);

            _labelDoc.AdjustZoom((float)1.4);
            // AddNavigation is posted with BeginInvoke so it runs after the current message, once
            // the new document is shown. It is skipped when the window handle does not exist yet,
            // and any exception from posting it is ignored.
            if (MultiLingual.Default.AddElement)
            {
                try
                {
                    Action action = new Action(AddNavigation);
                    if (IsHandleCreated)
                        BeginInvoke(action);
                }
                catch (Exception ex)
                {

                }
            }
        }

        #region Private Member
        /// <summary>
        /// Finds an open document by caption. It searches MdiChildren in SystemMdi style and
        /// dockPanel.Documents otherwise, and returns null when nothing matches.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private IDockContent FindDocument(string text)
        {
            if (dockPanel.DocumentStyle == DocumentStyle.SystemMdi)
            {
                foreach (Form form in this.MdiChildren)
                {
                    string styledText = form.Text;

                    // One trailing asterisk is dropped before comparing, the same dirty marker
                    // SetCaption appends, so "Label2*" matches "Label2".
                    if (styledText.EndsWith("*"))
                        styledText = styledText.Substring(0, styledText.Length - 1);

                    // String equality here is ordinal and case-sensitive.
                    if (styledText == text)
                        return form as IDockContent;
                }
                return null;
            }
            else
            {
                foreach (IDockContent content in dockPanel.Documents)
                {
                    // In dock style the tab text is compared, not the form Text used in MDI style.
                    string styledText = content.DockHandler.TabText;

                    if (styledText.EndsWith("*"))
                        styledText = styledText.Substring(0, styledText.Length - 1);

                    if (styledText == text)
                        return content;
                }
                return null;
            }
        }

        /// <summary>
        /// Reports whether a path is already open by comparing it with each document's tooltip
        /// text. Paths must match character for character. Only dockPanel.Documents is searched.
        /// Any exception is logged and treated as not found.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool FindDocumentExits(string filePath)
        {
            try
            {
                foreach (IDockContent content in dockPanel.Documents)
                {
                    if (filePath == content.DockHandler.ToolTipText)
                        return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("图像处理错误:新建图签失败!", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Builds a LabelDoc with the first free generated name. The counter starts at 1 and rises
        /// while FindDocument finds a document with that name, so if the prefix plus 1 and the
        /// prefix plus 2 are open, the new one gets 3.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private LabelDoc CreateNewDocument()
        {
            LabelDoc _labelDoc = new LabelDoc();
            int count = 1;
            string labelName = PublicLanguage._label + count.ToString();

            while (FindDocument(labelName) != null)
            {
                count++;
                labelName = PublicLanguage._label + count.ToString();
            }
            // The mouse-move handler is wired before Initialize. LoadDocument wires the same
            // handler and close callback and differs only in the third Initialize argument (true
            // here, false there).
            _labelDoc.GetDrawArea().MouseMove += new MouseEventHandler(DrawAreaMouseMove);
            _labelDoc.Initialize(labelName, eventManager, true, FormDocClose);
            return _labelDoc;
        }

        /// <summary>
        /// Creates the document shell for a file being opened. The file's content is read
        /// afterwards through docManager.OpenDocument in the open handler.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private LabelDoc LoadDocument(string text)
        {
            LabelDoc _labelDoc = new LabelDoc();
            _labelDoc.GetDrawArea().MouseMove += new MouseEventHandler(DrawAreaMouseMove);
            _labelDoc.Initialize(text, eventManager, false, FormDocClose);
            return _labelDoc;
        }

        /// <summary>
        /// Saves the active document only when it is dirty, and a new document goes through Save As
        /// so a path is chosen. The file name is passed by ref; on success the document takes the
        /// returned name and the explorer is rebuilt. ActiveDocument is cast directly, so it must
        /// be a LabelDoc.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SaveFile()
        {
            LabelDoc _labelDoc = (LabelDoc)dockPanel.ActiveDocument;
            if (_labelDoc.Dirty)
            {
                string _fileName = _labelDoc.FileName;

                bool success = docManager.SaveDocument((_labelDoc.IsNewDoc) ? SaveType.SaveAs : SaveType.Save, ref _fileName);
                if (success)
                {
                    _labelDoc.UpdateFileName(_fileName);
                    SetExplorerForm();
                }
            }
        }

        /// <summary>
        /// Turns a persisted dock-content string back into content. The explorer and property
        /// windows match by full type name and return the existing instances. Any other string must
        /// split on commas into exactly three parts (LabelDoc type name, file name, caption), or
        /// null is returned. A file name containing a comma gives more than three parts and so
        /// yields null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private IDockContent GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(LabelExplorer).ToString())
                return m_labelExplorer;
            else if (persistString == typeof(PropertyWindow).ToString())
                return m_propertyWindow;
            else
            {
                string[] parsedStrings = persistString.Split(new char[] { ',' });
                if (parsedStrings.Length != 3)
                    return null;

                if (parsedStrings[0] != typeof(LabelDoc).ToString())
                    return null;

                LabelDoc _labelDoc = new LabelDoc();
                // An empty part leaves the new document's default file name or caption unchanged.
                if (parsedStrings[1] != string.Empty)
                    _labelDoc.FileName = parsedStrings[1];
                if (parsedStrings[2] != string.Empty)
                    _labelDoc.Text = parsedStrings[2];

                return _labelDoc;
            }
        }

        /// <summary>
        /// Refreshes the grid and ruler button images from the gridsVisible and rulerVisible
        /// fields.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SetStateOfControls()
        {
            bool docDirty = false;
            if (dockPanel.DocumentsCount > 0 && currentDoc != null)
                docDirty = currentDoc.Dirty;

            bool docActive = true;
            bool undoActive = true;
            bool redoActive = true;
            bool alignActive = true;

            if (currentDrawArea == null)
            {
                docActive = false;
                undoActive = false;
                redoActive = false;
                alignActive = false;
            }
            else
            {
                undoActive = currentDrawArea.CanUndo;
                redoActive = currentDrawArea.CanRedo;
                alignActive = currentDrawArea.CanAlign;
            }
            SetDDBtnGrid(gridsVisible);
            SetDDBtnRule(rulerVisible);
        }

        /// <summary>
        /// The caption is the customer code, a dash, and the file name without its directory, with
        /// a trailing asterisk while the document is dirty. For example, a path ending in b.xml
        /// shows as "b.xml". Formatting uses the invariant culture.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetCaption(LabelDoc labledoc)
        {
            this.Text = string.Format(CultureInfo.InvariantCulture, "{0} - {1}{2}", MultiLingual.Default.CustomerCode, Path.GetFileName(labledoc.FileName), labledoc.Dirty ? "*" : "");
        }

        /// <summary>
        /// Sets the zoom on the current area and repaints it. Control state is refreshed even when
        /// no area is active.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AdjustZoom(float _amount)
        {
            if (currentDrawArea != null)
            {
                currentDrawArea.Zoom = _amount;
                currentDrawArea.Invalidate();
            }
            SetStateOfControls();
        }
        #endregion

        #region Events
        /// <summary>
        /// The sender's Tag must be present and parse as an integer. That integer is the object
        /// index passed to ChangeSelection. Nothing happens otherwise, or when no area is active.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ExplorerNodeClickEvent(object sender, TreeViewEventArgs e)
        {
            System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
            int index = 0;
            if (ctrl.Tag == null)
                return;

            if (int.TryParse(ctrl.Tag.ToString(), out index))
                if (currentDrawArea != null)
                    currentDrawArea.ChangeSelection(index);
        }

        /// <summary>
        /// Tag only has to parse as an integer for the move to happen. The positions ZmoveObject
        /// receives come from the event's SourceIndex and DestIndex.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ExplorerNodeMoveEvent(object sender, NodeMoveEventArgs e)
        {
            System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
            int index = 0;
            if (ctrl.Tag == null)
                return;

            if (int.TryParse(ctrl.Tag.ToString(), out index))
                if (currentDrawArea != null)
                    currentDrawArea.ZmoveObject(e.SourceIndex, e.DestIndex);
        }

        /// <summary>
        /// With no active area the explorer is reset for currentDocName; otherwise it is rebuilt
        /// from the area's contents.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetExplorerForm()
        {
            if (currentDrawArea == null)
            {
                m_labelExplorer.ResetExplorer(currentDocName);
            }
            else
            {
                m_labelExplorer.RefreshExplorer(currentDocName, currentDrawArea);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetPropertyForm()
        {
            // currentDrawArea is passed as it is, which is null when no document is active.
            m_propertyWindow.SetProperty(currentDrawArea);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DrawAreaMouseMove(object sender, MouseEventArgs e)
        {

        }

        #region 保存与加载
        /// <summary>
        /// Reads the serialized stream into currentDrawArea, so the open handler sets that field
        /// before calling OpenDocument. Only null-argument, serialization and security exceptions
        /// are caught. Each is logged, shown to the user and flagged through e.Error; other
        /// exceptions pass to the caller.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void docManager_LoadEvent(object sender, SerializationEventArgs e)
        {
            try
            {
                currentDrawArea.LoadFromXML(e.SerializationStream);
            }
            catch (ArgumentNullException nullex)
            {
                SimpleLog.Log(nullex);
                HandleLoadException(nullex, e);
            }
            catch (System.Runtime.Serialization.SerializationException serex)
            {
                SimpleLog.Log(serex);
                HandleLoadException(serex, e);
            }
            catch (System.Security.SecurityException secex)
            {
                SimpleLog.Log(secex);
                HandleLoadException(secex, e);
            }
        }

        /// <summary>
        /// Writes the active area to the stream as XML. The same three exception types become a
        /// message and e.Error, but unlike loading they are not logged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void docManager_SaveEvent(object sender, SerializationEventArgs e)
        {
            try
            {
                DrawDataSerialization jsondata = new DrawDataSerialization();
                jsondata.Area = currentDrawArea.PictureArea;
                jsondata.List = currentDrawArea.GraphicsList;
                currentDrawArea.Save2XML(e.SerializationStream);
            }
            catch (ArgumentNullException nullex)
            {
                HandleSaveException(nullex, e);
            }
            catch (System.Runtime.Serialization.SerializationException serex)
            {
                HandleSaveException(serex, e);
            }
            catch (System.Security.SecurityException secex)
            {
                HandleSaveException(secex, e);
            }
        }

        /// <summary>
        /// After a document change the area is repainted and its undo history is cleared, so undo
        /// cannot step back past the loaded content. Then the explorer and property panes are
        /// rebuilt.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void docManager_DocChange(object sender, EventArgs e)
        {
            currentDrawArea.Refresh();
            currentDrawArea.ClearHistory();
            SetExplorerForm();
            SetPropertyForm();
        }
        #endregion

        /// <summary>
        /// The property grid always follows the event's area. The property window itself is shown
        /// only when the event comes from the right-click menu.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void eventManager_SetPropertyEvent(object sender, PropertyEventArgs e)
        {
            m_propertyWindow.SetPropertyGrid(e.DrawArea);
            if (e.IsRightMenu)
                m_propertyWindow.Show();
        }

        /// <summary>
        /// Applies one property to the active area and marks the document dirty. The repaint is
        /// posted with BeginInvoke so it runs after this handler returns. Failures while applying
        /// are ignored.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void eventManager_ApplyPropertyEvent(string Key, Object Value)
        {
            try
            {
                currentDrawArea.ApplyProperties(Key, Value);
                SetDocumentDirty();
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() => currentDrawArea.Refresh()));
                }
            }
            catch (Exception)
            {
            }
            // This runs outside the try, so the explorer refresh for RefreshExplorerKey happens
            // even when applying the value threw.
            if (Key.Equals(PropertyKeys.RefreshExplorerKey))
                m_labelExplorer.RefreshExplorer(currentDoc.Name, currentDrawArea);
        }

        /// <summary>
        /// Only the change from clean to dirty updates the caption, so repeated edits do not
        /// rewrite the title each time.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetDocumentDirty()
        {
            if (currentDoc != null && !currentDoc.Dirty)
            {
                currentDoc.Dirty = true;
                SetCaption(currentDoc);
            }
        }

        /// <summary>
        /// Handles page-level keys only. UrlNumber is parsed from the value's text, and CanvasImage
        /// must be a Bitmap and triggers a repaint. Other keys are ignored, and any parse or cast
        /// error is swallowed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void Canvas_ApplyPropertyEvent(string Key, Object Value)
        {
            try
            {
                switch (Key)
                {
                    case PropertyKeys.UrlNumber:
                        currentDrawArea.pictureArea.PageSetting.URLNumber = int.Parse(Value.ToString());
                        break;
                    case PropertyKeys.CanvasImage:
                        currentDrawArea.pictureArea.PageSetting.CanvasImage = (Bitmap)Value;
                        currentDrawArea.Refresh();
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Keeps the explorer and property panes in step when a document's content changes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void eventManager_DocDirtyEvent(object sender, EventArgs e)
        {
            SetExplorerForm();
            SetPropertyForm();
        }

        /// <summary>
        /// Makes the activated document's area current, reapplies the form's grid setting to it
        /// (grid width when on, null when off), and updates the caption. With no active document
        /// the area becomes null. The panes are refreshed in both cases.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            if (dockPanel.DocumentsCount > 0 && dockPanel.ActiveDocument != null)
            {
                LabelDoc _labelDoc = (LabelDoc)dockPanel.ActiveDocument;
                currentDrawArea = _labelDoc.GetDrawArea();
                currentDrawArea.GridsVisible = gridsVisible ? (int?)gridsWidth : null;
                SetCaption(_labelDoc);
            }
            else
                currentDrawArea = null;

            SetExplorerForm();
            SetPropertyForm();
        }

        /// <summary>
        /// The failure messages read "Open failed: file" or "Save failed: file", then the reason
        /// on the next line.
        /// </summary>
        private string LoadFailed
        {
            get { return PublicLanguage._OpenFailed + ": "; }
        }

        private string SaveFailed
        {
            get { return PublicLanguage._SaveFailed + ": "; }
        }

        /// <summary>
        /// The line break between the file name and the reason. Both the load and the save messages
        /// use it.
        /// </summary>
        private string LoadFailedReason
        {
            get { return "\r\n"; }
        }

        /// <summary>
        /// Setting e.Error after the message is closed lets the code that raised the event see that
        /// the load failed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void HandleLoadException(Exception ex, SerializationEventArgs e)
        {
            MessageBoxEx.Show(this, this.LoadFailed + e.FileName + this.LoadFailedReason + ex.Message, Application.ProductName);
            e.Error = true;
        }

        /// <summary>
        /// The save counterpart of the load handler, reusing the same separator between the file
        /// name and the reason.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void HandleSaveException(Exception ex, SerializationEventArgs e)
        {
            MessageBoxEx.Show(this, this.SaveFailed + e.FileName + this.LoadFailedReason + ex.Message, Application.ProductName);
            e.Error = true;
        }

        /// <summary>
        /// Tag holds a percentage, so a Tag of "140" gives a zoom of 1.4. float.Parse uses the
        /// current culture and throws on text that is not a number. The zoom goes to currentDoc
        /// rather than straight to the area.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void statusStripZoomInOutBar_ZoomChanged(object sender, EventArgs e)
        {
            if (statusStripZoomInOutBar.Tag == null)
                return;

            float amount = float.Parse(statusStripZoomInOutBar.Tag.ToString()) / 100;

            if (currentDoc != null)
                currentDoc.AdjustZoom(amount);
        }

        /// <summary>
        /// Flips the field before passing it on. The active area gets gridsWidth when grids are on
        /// and null to hide them. Other documents pick up the setting when they are activated.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void toolStripDDBtnGrid_Click(object sender, EventArgs e)
        {
            SetDDBtnGrid(gridsVisible = !gridsVisible);

            if (currentDrawArea != null)
                currentDrawArea.GridsVisible = gridsVisible ? (int?)gridsWidth : null;
        }

        /// <summary>
        /// Flips the ruler field; here only the button image changes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void toolStripDDBtnRule_Click(object sender, EventArgs e)
        {
            SetDDBtnRule(rulerVisible = !rulerVisible);
        }

        /// <summary>
        /// The image is chosen from the rulerVisible field, which callers have already set.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetDDBtnRule(bool _rulerVisible)
        {
            if (rulerVisible)
            {
                this.toolStripDDBtnRule.Image = global::NorviTra.Properties.Resources.RulerHS;
            }
            else
                this.toolStripDDBtnRule.Image = global::NorviTra.Properties.Resources.RulerHS_Grayed;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetDDBtnGrid(bool _gridsVisible)
        {
            if (gridsVisible)
            {
                this.toolStripDDBtnGrid.Image = global::NorviTra.Properties.Resources.grid_Toggle;
            }
            else
            {
                this.toolStripDDBtnGrid.Image = global::NorviTra.Properties.Resources.grid_Toggle_grayed;
            }

        }
        #endregion

        #region Form Events

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void MainForm_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+O is checked before the null test, so a file can be opened when no document is
        /// active.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.O)
                but_BarButtonOpen_Click(null, null);

            if (currentDrawArea == null)
                return;

            // The Control branch applies only when Control is the sole modifier. Any other
            // combination falls through to the key-code switch below.
            switch (e.Modifiers)
            {
                case Keys.Control:
                    switch (e.KeyCode)
                    {
                        case Keys.A:
                            currentDrawArea.SelectAll();
                            break;
                        case Keys.X:
                            currentDrawArea.CutSelection();
                            break;
                        case Keys.C:
                            currentDrawArea.CopySelection();
                            break;
                        case Keys.V:
                            currentDrawArea.PasteSelection();
                            break;
                        case Keys.Z:
                            currentDrawArea.Undo();
                            break;
                        case Keys.Y:
                            currentDrawArea.Redo();
                            break;
                        case Keys.H:
                            // The help dialog opens modally, centred on this form, and is disposed
                            // when it closes.
                            using (HelpDialog dlg = new HelpDialog())
                            {
                                dlg.StartPosition = FormStartPosition.CenterParent;
                                dlg.ShowDialog();
                            }
                            break;
                        case Keys.S:
                            but_BarButtonSave_Click(null, null);
                            break;
                        case Keys.P:
                            FileMenuItem_PrintView_Click(null, null);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    switch (e.KeyCode)
                    {
                        case Keys.Delete:
                            try
                            {
                                System.Windows.Forms.Control focusedControl = GetFocusedControl();
                                if (focusedControl != null)
                                {
                                    TextBox textBox = (TextBox)focusedControl;
                                    if (textBox != null)
                                        break;
                                    currentDrawArea.DeleteSelection();
                                }
                                currentDrawArea.DeleteSelection();
                            }
                            catch (Exception)
                            {
                                currentDrawArea.DeleteSelection();
                            }
                            break;
                        // Set while Control is held down. Any key release clears it in
                        // MainForm_KeyUp.
                        case Keys.ControlKey:
                            _controlKey = true;
                            break;
                        case Keys.Escape:
                            currentDrawArea.CancelTool();
                            break;
                        default:
                            break;
                    }
                    break;
            }
            // Control state is refreshed after every key that reaches this point.
            SetStateOfControls();
        }

        /// <summary>
        /// Arrow keys nudge the selection by one unit and refresh the property grid so its position
        /// fields follow, and Escape clears the selection. Every key is still passed to
        /// base.ProcessCmdKey, so normal command-key handling continues. The other listed keys do
        /// nothing here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (currentDrawArea == null)
                return base.ProcessCmdKey(ref msg, keyData);

            switch (keyData)
            {
                case Keys.Right:
                    currentDrawArea.MoveObject(1, 0);
                    m_propertyWindow.SetPropertyGrid(currentDrawArea);
                    break;
                case Keys.Left:
                    currentDrawArea.MoveObject(-1, 0);
                    m_propertyWindow.SetPropertyGrid(currentDrawArea);
                    break;
                case Keys.Up:
                    currentDrawArea.MoveObject(0, -1);
                    m_propertyWindow.SetPropertyGrid(currentDrawArea);
                    break;
                case Keys.Down:
                    currentDrawArea.MoveObject(0, 1);
                    m_propertyWindow.SetPropertyGrid(currentDrawArea);
                    break;
                case Keys.Space:
                    break;
                case Keys.Escape:
                    currentDrawArea.ClearSelection();
                    break;
                case Keys.PageUp:
                    break;
                case Keys.PageDown:                    
                    break;
                case Keys.End:
                    break;
                case Keys.Home:
                    break;
                default:
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            _controlKey = false;
        }
        #endregion
        #region 聚焦
        /// <summary>
        /// Maps the native focus handle to the owning WinForms control with FromChildHandle.
        /// Returns null when nothing has focus.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        System.Windows.Forms.Control GetFocusedControl()
        {
            System.Windows.Forms.Control focusedControl = null;
            IntPtr focusedHandle = GetFocus();
            if (focusedHandle != IntPtr.Zero)
                focusedControl = System.Windows.Forms.Control.FromChildHandle(focusedHandle);
            return focusedControl;
        }
        #endregion
        /// <summary>
        /// Turns a key code into short text. D0 to D9 (0x30 is Keys.D0) drop the leading D, so D5
        /// gives "5". NumPad0 to NumPad9 drop "NumPad", so NumPad7 gives "7". Any other key keeps
        /// its enum name, such as "F1".
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private string KeyCodeToString(Keys KeyCode)
        {
            if (((int)KeyCode >= 0x30) && (((int)KeyCode) <= (int)Keys.D9))
            {
                return KeyCode.ToString().Remove(0, 1);
            }
            if ((((int)KeyCode) >= (int)Keys.NumPad0) && ((int)KeyCode) <= (int)Keys.NumPad9)
            {
                return KeyCode.ToString().Replace("NumPad", "");
            }
            return KeyCode.ToString();
        }
        /// <summary>
        /// A null printer is replaced with a new Printer, so CurrentPrinter is never null after
        /// this call. The active area receives it at once.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SetCurrentPrinter(Printer cprinter)
        {
            if (cprinter == null)
            {
                cprinter = new Printer();
            }
            CurrentPrinter = cprinter;
            if (currentDrawArea != null)
                currentDrawArea.CurrentPrinter = CurrentPrinter;
        }
        
        #region 菜单栏
        /// <summary>
        /// Any failure while creating a document is swallowed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void but_BarButtonNew_Click(object sender, EventArgs e)
        {
            try
            {
                FormCreateNewDoc();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void but_BarButtonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // RestoreDirectory is true, so the process's current directory is put back after
                // the dialog closes.
                ofd.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
                ofd.Filter = DocManager.FileDialogFilterNorviTraI;
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    // mingwenFile starts as the chosen path and is passed by ref to the decryption
                    // helper, so afterwards it may name a different file. filename stays the
                    // chosen path and is used for the duplicate check and the document's name.
                    string mingwenFile = ofd.FileName;
                    string filename = ofd.FileName;
                    try
                    {
                        //第一次尝试判断为明文
                        XmlDocument checkdata = new XmlDocument();
                        // The file is first loaded as plain XML with no resolver, so no external
                        // resources are fetched. If that throws, the file is treated as encrypted;
                        // if decryption also fails, a message is shown and nothing opens.
                        checkdata.XmlResolver = null;
                        checkdata.Load(filename);
                    }
                    catch (Exception)
                    {
                        try
                        {
                            EncryptionAssistant.GetDecryptFile(ref mingwenFile);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(MultiLingual.PublicLanguage._FEOFC);
                            return;
                        }
                    }

                    // OpentFilePath is the directory of the file actually read, which may differ
                    // from the chosen file's directory after decryption.
                    string fullDirectoryName = new FileInfo(mingwenFile).DirectoryName;
                    if (FindDocumentExits(filename))
                    {
                        MessageBox.Show(MultiLingual.PublicLanguage._FileOpened + filename);
                        return;
                    }
                    LabelDoc _labelDoc = LoadDocument(filename);
                    _labelDoc.OpentFilePath = fullDirectoryName;
                    // currentDrawArea must point at the new document before OpenDocument, because
                    // the load event reads into currentDrawArea.
                    currentDrawArea = _labelDoc.GetDrawArea();
                    currentDrawArea.CurrentPrinter = CurrentPrinter;

                    if (dockPanel.DocumentStyle == DocumentStyle.SystemMdi)
                    {
                        _labelDoc.MdiParent = this;
                        _labelDoc.Show();
                    }
                    else
                        _labelDoc.Show(dockPanel);
                    try
                    {
                        docManager.OpenDocument(mingwenFile);
                    }
                    catch (Exception ex)
                    {
                        // If reading fails, the document that was just shown is closed and the
                        // zoom step below is skipped.
                        _labelDoc.Close();
                        MessageBoxEx.Show(this, ex.Message);
                        return;
                    }
                    
                    // Size and zoom are applied only after a successful load, since both depend on
                    // the page setting read from the file.
                    SetAdjustZoom(_labelDoc);
                }
            }
        }

        /// <summary>
        /// Recomputes the area's pixel size from the loaded page setting with the same formula as a
        /// new document and fits it to the document's client rectangle. It then zooms to 1.4 when
        /// the status bar has no Tag yet, also setting the bar, and otherwise to Tag/100.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetAdjustZoom(LabelDoc labelDoc)
        {
            currentDrawArea = labelDoc.GetDrawArea();
            if (currentDrawArea != null)
            {
                LabelPage labelPage = currentDrawArea.pictureArea.PageSetting;
                decimal Note = labelPage.Unit == BaseSetting.HUNDRED ? labelPage.Note : 1;
                currentDrawArea.pictureArea.AreaSize = new Size(
                    (int)(XmlDocumentHelper.Dpi * labelPage.LabelWidth * Note / 8),
                    (int)(XmlDocumentHelper.Dpi * labelPage.LabelHeight * Note / 8));
                currentDrawArea.AreaSizeChange(labelDoc.ClientRectangle);
                float ZoomValue = 40;
                if (statusStripZoomInOutBar.Tag == null)
                {
                    statusStripZoomInOutBar.Setvalue(1.4f);
                    labelDoc.AdjustZoom((float)(1.4));
                }
                else
                {
                    float.TryParse(statusStripZoomInOutBar.Tag.ToString(), out ZoomValue);
                    // For example, a Tag of "140" gives 140 / 100 = 1.4.
                    float amount = ZoomValue / 100;
                    labelDoc.AdjustZoom(amount);
                }
            }
        }
        #endregion
    }
}
