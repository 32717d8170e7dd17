/*
 * Handles the main window's command buttons and menu items: saving and exporting the active label,
 * choosing draw tools, aligning, sizing and spacing shapes, undo and redo, print preview, page
 * setup, language change, and the window's own drag, minimise, resize and close controls. Most
 * handlers act on currentDrawArea or currentDoc, and they either do nothing or show a prompt when
 * no document is open. Saving and exporting follow one pattern: clear a working folder under the
 * program's base directory, let docManager ask for a target path, then build the target file from
 * what was written into a working folder. Closing runs docManager's save prompt before shutdown
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using DockForms;
using NorviTra.Hepler;
using DrawToolLib;
using PublicTool.Forms;
using PublicTool;
using PublicTool.HeplerClass;
using Tools;
using System.Management;
using NorviTra.AidForm;
using DrawToolLib.Hepler;
using System.Linq;

namespace NorviTra
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Saves the active label to a user-chosen path. The document is first written into a
        /// working folder, and the chosen file is then produced by GetEncryptFile from the record
        /// file in that folder, so the target is never the raw saved document.
        /// </summary>
        private void but_BarButtonSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The working folder sits under the program's base directory; CreateDirectory does
                // nothing if it already exists, and DelectDir then empties it so no earlier record
                // file is picked up.
                string path = System.AppDomain.CurrentDomain.BaseDirectory + DocManager.Path;
                System.IO.Directory.CreateDirectory(path);
                Hepler.Preview.DelectDir(path);
                LabelDoc doc = (LabelDoc)this.dockPanel.ActiveDocument;
                string FileName = doc.FileName;
                string OpentFilePath = doc.OpentFilePath;

                // FileName is passed by ref and comes back as the path the user chose; a false
                // result ends the handler with no message.
                bool result = this.docManager.SaveDocumen(SaveType.SaveNew, ref FileName, "", MultiLingual.Default.Suffix);
                if (result)
                {

                    // The document tab and the explorer pane are updated to the new name before
                    // the file itself is written.
                    doc.UpdateFileName(FileName);
                    SetExplorerForm();
                    // Any existing file at the chosen path is removed so the encrypted output
                    // replaces it.
                    if (File.Exists(FileName))
                    {
                        File.Delete(FileName);
                    }
                    // The record file in the working folder is the source and the chosen path is
                    // the destination; a false return is logged and reported, and SaveFile is
                    // skipped.
                    if (!EncryptionAssistant.GetEncryptFile(path + DocManager.RecordFileName + MultiLingual.Default.Suffix, FileName, true))
                    {
                        SimpleLog.Log("文件保存异常！", "文件保存异常");
                        MessageBoxEx.Show(this, MultiLingual.PublicLanguage._SaveFailed);
                        return;
                    }
                }
                else
                {
                    return;
                }

                // SaveFile runs only after the encrypted file was written successfully.
                this.SaveFile();

                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._SaveSuccessful);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("MainForm", ex.Message);
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._SaveFailed);
            }
        }



        /// <summary>
        /// Exports printer command text. The chosen .txt path ends up holding the TSPL commands that
        /// ConvertTOTSPL wrote into the temp folder beside the program.
        /// </summary>
        private void ExportTSPL_Click(object sender, System.EventArgs e)
        {
            try
            {
                string path = System.AppDomain.CurrentDomain.BaseDirectory + DocManager.Path;
                System.IO.Directory.CreateDirectory(path);
                Hepler.Preview.DelectDir(path);
                LabelDoc doc = (LabelDoc)this.dockPanel.ActiveDocument;
                string FileName = doc.FileName;
                string OpentFilePath = doc.OpentFilePath;

                // Same save dialog flow as the normal save, but with a .txt suffix; FileName
                // returns as the chosen path.
                bool result = this.docManager.SaveDocumen(SaveType.SaveNew, ref FileName, "", ".txt");

                if (result)
                {
                    // The picture area's rotation is passed along so the generated commands match
                    // the label's orientation; a false return stops before any file is touched.
                    if (!ConvertTOTSPL.TXT(FileName, currentDrawArea.PictureArea.rotion))
                    {
                        MessageBoxEx.Show(this, MultiLingual.PublicLanguage._SaveFailed);
                        return;
                    }
                    // File.Copy without overwrite throws when the target exists, so the old file
                    // is deleted first.
                    if (File.Exists(FileName))
                    {
                        File.Delete(FileName);
                    }

                    // The generated file is looked up in the temp folder by the chosen file's name
                    // only, e.g. choosing D:\out\label.txt copies StartupPath\temp\label.txt.
                    File.Copy(Application.StartupPath + @"\temp\" + Path.GetFileName(FileName), FileName);
                    // The suffixed record file is removed after the copy.
                    File.Delete(path + DocManager.RecordFileName + MultiLingual.Default.Suffix);
                }
                else
                {
                    return;
                }

                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._SaveSuccessful);
            }
            catch (Exception)
            {
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._SaveFailed);
            }

        }


        /// <summary>
        /// Selects a draw tool named by the clicked control's Tag. A missing Tag, a non-Control
        /// sender or no open document all raise an exception, which is turned into the prompt to
        /// create a task first.
        /// </summary>
        private void DrawToolTree_Click(object sender, System.EventArgs e)
        {
            try
            {
                string tagName = (sender as Control).Tag.ToString();
                currentDoc.SetActiveTool(tagName, "");
            }
            catch (Exception)
            {
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._CreateTheTaskFirst);
            }
        }

        /// <summary>
        /// Menu-item variant of the tool selection; a sender that is not a ToolStripMenuItem
        /// becomes null and fails in the same catch, which here also logs the error.
        /// </summary>
        private void DrawToolTree1_Click(object sender, System.EventArgs e)
        {
            try
            {
                string tagName = (sender as ToolStripMenuItem).Tag.ToString();
                currentDoc.SetActiveTool(tagName, "");
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("MainForm", ex.Message);
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._CreateTheTaskFirst);
            }
        }


        /// <summary>
        /// The six alignment handlers do nothing when no drawing area is active and let exceptions
        /// propagate.
        /// </summary>
        private void but_BarButtonAlignLeft_Click(object sender, System.EventArgs e)
        {
            if (currentDrawArea != null)
                this.currentDrawArea.AlignLeft();
        }


        private void but_BarButtonAlignVCenter_Click(object sender, System.EventArgs e)
        {
            if (currentDrawArea != null)
                this.currentDrawArea.AlignVCenter();
        }


        private void but_BarButtonAlignRight_Click(object sender, System.EventArgs e)
        {
            if (currentDrawArea != null)
                this.currentDrawArea.AlignRight();
        }


        private void but_BarButtonAlignTop_Click(object sender, System.EventArgs e)
        {
            if (currentDrawArea != null)
                this.currentDrawArea.AlignTop();
        }


        private void but_BarButtonAlignHCenter_Click(object sender, System.EventArgs e)
        {
            if (currentDrawArea != null)
                this.currentDrawArea.AlignHCenter();
        }


        private void but_BarButtonAlignBottom_Click(object sender, System.EventArgs e)
        {
            if (currentDrawArea != null)
                this.currentDrawArea.AlignBottom();
        }

        /// <summary>
        /// Undo, redo and the sizing and spacing handlers below silently swallow any exception, so
        /// a failure leaves the drawing unchanged with no message.
        /// </summary>
        private void but_BarButtonUndo_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.Undo();
            }
            catch (Exception){}
        }

        private void but_BarButtonRedo_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.Redo();
            }
            catch (Exception){}
        }

        private void but_BarButtonSameWidth_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.SameWidth();
            }
            catch (Exception){}
        }

        private void but_BarButtonSameHeight_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.SameHeight();
            }
            catch (Exception){}
        }

        private void but_BarButtonSpaceAcross_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.SpaceAcross();
            }
            catch (Exception){}
        }

        private void but_BarButtonSpaceDown_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.SpaceDown();
            }
            catch (Exception){}
        }

        private void but_BarButtonHorizontally_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.AlignHorizontally();
            }
            catch (Exception){}
        }

        private void but_BarButtonVerticalCenter_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                    this.currentDrawArea.AlignVerticalCenter();
            }
            catch (Exception){}
        }

        /// <summary>
        /// Opens the print preview. The document is saved for preview first, then images and data
        /// sources are loaded on a background worker behind a loading indicator, and only if that
        /// load succeeds is the preview dialog shown with the loaded rows.
        /// </summary>
        protected void FileMenuItem_PrintView_Click(object sender, System.EventArgs e)
        {
            try
            {
                // These locals are filled inside the background delegate and read afterwards, so
                // they must be declared outside it.
                List<GraphicsMar> graphicsList = null;
                System.Exception loadException = null;
                string loadExceptionMessage = "";
                List<Dictionary<string, string>> loadedData = null;
                int loadedVolume = 1;

                // Prepares the data source list of the graphics before saving; a null drawing area
                // throws here and reaches the outer catch.
                DrawToolLib.Hepler.UtilsHelper.EnsureDataSourceList1(currentDrawArea.GraphicsList);
                LabelDoc doc = (LabelDoc)dockPanel.ActiveDocument;
                if (!NorviTra.Hepler.Preview.Save(docManager, doc.FileName, doc.OpentFilePath, doc))
                {
                    SimpleLog.Log("预览文件保存失败！");
                    MessageBoxEx.Show(this, MultiLingual.PublicLanguage._PreviewFailed);
                    return;
                }

                // The list is captured into a local so the delegate works on the same list that
                // was just saved.
                graphicsList = currentDrawArea.GraphicsList;

                try
                { 
                    // Failures inside the delegate surface here as exceptions; the inner
                    // exception's message is preferred when it has text, because it usually
                    // carries the real cause.
                    NorviTra.Hepler.UiLoadingHelper.RunBackgroundWithLoadingDelayed(
                        this,
                        delegate
                        {
                            // Order matters: image sizes are reset and data lists loaded before
                            // loadGraphicsDatas reads the graphics.
                            DrawToolLib.Hepler.UtilsHelper.ResetImagesActualSize(graphicsList);

                            DrawToolLib.Hepler.UtilsHelper.LoadDataList(graphicsList);

                            loadedData = DrawToolLib.Hepler.LoadData.loadGraphicsDatas(graphicsList, "");
                            // The record count is clamped to at least one, e.g. a DataVolume of 0
                            // gives 1 page and 25 gives 25.
                            loadedVolume = Math.Max(1, DrawToolLib.GraphicsMar.DataVolume);
                        },
                        string.IsNullOrEmpty(MultiLingual.PublicLanguage._Loading) ? 
                        "正在加载，请稍候..." : 
                        MultiLingual.PublicLanguage._Loading,
                        300);
                }
                catch (System.Exception ex)
                {
                    loadException = ex;
                    loadExceptionMessage = ex.Message;
                    if (ex.InnerException != null && !String.IsNullOrEmpty(ex.InnerException.Message))
                        loadExceptionMessage = ex.InnerException.Message;
                }

                // A null result without an exception is also treated as a failed load.
                if (loadException != null || loadedData == null)
                {
                    SimpleLog.Log("预览数据加载异常");
                    MessageBoxEx.Show(this, MultiLingual.PublicLanguage._PreviewFailed + "！\n" + loadExceptionMessage);
                    return;
                }

                using (PrintPreview previewForm = new PrintPreview(currentDrawArea, doc.FileName))
                {
                    previewForm.StartPosition = FormStartPosition.CenterParent;
                    // The same clamped count feeds both dataVolume and DrawCount of the preview.
                    previewForm.tmpallDatas = loadedData;
                    previewForm.dataVolume = loadedVolume;
                    previewForm.DrawCount = loadedVolume;
                    previewForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("MainForm", ex.Message);
                MessageBoxEx.Show(this, MultiLingual.PublicLanguage._PreviewFailed + "：\n" + ex.Message);
            }
        }


        /// <summary>
        /// Opens label settings when a drawing area exists; errors are only logged, with no message
        /// to the user.
        /// </summary>
        private void but_MenuItemPageSetup_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (currentDrawArea != null)
                {
                    currentDoc.LabelSetting();
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("MainForm", ex.Message);
            }
        }


        private void but_BarButtonPropertyWindow_Click(object sender, System.EventArgs e)
        {
            m_propertyWindow.Show();
        }

        /// <summary>
        /// Shows the language dialog. The choice is written as the default language only when it
        /// differs from the current one, and the application restarts only if the user answers Yes.
        /// </summary>
        private void menuItemLanguage_Click(object sender, System.EventArgs e)
        {
            using (PublicTool.LanguageDialog setlanguage = new PublicTool.LanguageDialog())
            {
                setlanguage.StartPosition = FormStartPosition.CenterParent;
                setlanguage.currentlang = CurrentLanguage;
                if (setlanguage.ShowDialog() == DialogResult.OK)
                {
                    if (!CurrentLanguage.Equals(setlanguage.currentlang))
                    {
                        MultiLingual.Default.WriteDefaultLanguage(setlanguage.currentlang);
                        if (MessageBoxEx.Show(this, MultiLingual.PublicLanguage._Restart, MultiLingual.PublicLanguage._Prompt, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Program.RestartApplication();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user drag the borderless window by this control: mouse capture is released,
        /// then a system move command with the caption hit-test is sent so Windows moves the form
        /// as if its title bar were dragged.
        /// </summary>
        private void tabdrag_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }


        private void btnclose_Click(object sender, System.EventArgs e)
        {
            LogHelper.eventLogUpdata(MultiLingual.PublicLanguage._Exit, "");
            this.Close();
        }

        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Asks about saving when the user closes the window. CloseDocument's "0" cancels the
        /// close; "1" closes the open documents; other results fall through to cleanup.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            LogStartupStage("主窗体开始关闭 CloseReason=" + e.CloseReason.ToString());
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                if (currentDoc != null)
                {
                    string result = this.docManager.CloseDocument(currentDoc, (currentDoc.IsNewDoc) ? SaveType.SaveNew : SaveType.SaveExist, currentDoc.FileName);
                    if (result == "0")
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (result == "1")
                    {
                        // The count is taken once, and each pass closes whatever document is
                        // active at that moment.
                        for (int i = 0, count = dockPanel.DocumentsCount; i < count; i++)
                        {
                            LabelDoc doc = (LabelDoc)dockPanel.ActiveDocument;
                            doc.Close();
                        }
                    }
                }
            }
            // Cleanup runs only when the close was not cancelled; FormClosed calls it again, so it
            // runs twice on a normal close.
            if (!e.Cancel)
                PerformApplicationShutdownCleanup();
        }

        /// <summary>
        /// Only dirty documents closed by the user get a prompt. "0" keeps the document open, and
        /// "1" saves it through the save handler before it closes.
        /// </summary>
        private void FormDocClose(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            LabelDoc doc = (LabelDoc)sender;
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {

                if (doc.Dirty)
                {
                    // CloseDocument1 gets the document's own state: new documents are offered a
                    // save-as, existing ones a save to their current file name.
                    string result = this.docManager.CloseDocument1(doc, (doc.IsNewDoc) ? SaveType.SaveNew : SaveType.SaveExist, doc.FileName);
                    if (result == "0")
                    {
                        e.Cancel = true;
                    }
                    else if (result == "1")
                    {
                        // The save handler ignores its arguments and acts on the dock panel's
                        // active document.
                        but_BarButtonSave_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Runs shutdown cleanup and, if the message loop is still running, ends it so the process
        /// exits.
        /// </summary>
        private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            LogStartupStage("主窗体已关闭 CloseReason=" + e.CloseReason.ToString());
            PerformApplicationShutdownCleanup();
            if (System.Windows.Forms.Application.MessageLoop)
                System.Windows.Forms.Application.Exit();
        }

        private void btnzoomout_Click(object sender, System.EventArgs e)
        {
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }

        /// <summary>
        /// Toggles between the working area and the last normal bounds. When the size equals the
        /// working area, e.g. 1920x1040, the stored size and location are restored; otherwise they
        /// are stored and the form fills the working area at (0,0).
        /// </summary>
        private void btnzoomin_Click(object sender, System.EventArgs e)
        {

            if (this.Size == new System.Drawing.Size(System.Windows.Forms.SystemInformation.WorkingArea.Width, System.Windows.Forms.SystemInformation.WorkingArea.Height))
            {
                this.Size = tmpSize;
                this.Location = tmpLocation;
            }
            else
            {
                tmpSize = this.Size;
                tmpLocation = this.Location;
                this.Size = new System.Drawing.Size(System.Windows.Forms.SystemInformation.WorkingArea.Width, System.Windows.Forms.SystemInformation.WorkingArea.Height);
                this.Location = new System.Drawing.Point(0, 0);
                // The zoom bar handler is called with null arguments only on the enlarging step,
                // to refit the view.
                statusStripZoomInOutBar_ZoomChanged(null, null);
            }
        }

        /// <summary>
        /// Dispatches the side buttons by their Tag; each case positions its popup relative to the
        /// pressed button's screen point.
        /// </summary>
        private void control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point point;

            string strTagName = ((Button)sender).Tag.ToString();
            switch (strTagName)
            {
                case "TextList":
                    // Member status is refreshed only for a logged-in cloud user, so the popup
                    // shows current values.
                    if (!string.IsNullOrEmpty(PublicTool.HeplerClass.Post.CloudUserid))
                    {
                        GetMemberStatus(this.CurrentLanguage);
                    }
                    // Closing a shown modeless form disposes it, so the check below normally
                    // builds a fresh popup on every press.
                    frmMenbro?.Close();
                    if (frmMenbro == null || (frmMenbro != null && frmMenbro.IsDisposed))
                    {

                        point = this.PointToScreen(BtnUserSetting.Location);
                        var size = this.Size;
                        // The popup is placed 214 pixels in from the form's right edge and 73
                        // below the settings button.
                        frmMenbro = new frmMenbro(CurrentLanguage, userName, isMember, memberDays, SignInHelper.Public.head_pic)
                        {
                            StartPosition = FormStartPosition.Manual,
                            Location = new System.Drawing.Point(point.X + this.Size.Width - 214, point.Y + 73),
                            TopLevel = true
                        };
                        // MenbroReturn receives the popup's results.
                        frmMenbro.OnReceived += new PublicTool.Forms.frmMenbro.ReceivedEventHandler(this.MenbroReturn);
                        frmMenbro.CurrentLanguage = this.CurrentLanguage;
                        if (frmMenbro != null && !frmMenbro.IsDisposed)
                            frmMenbro.Show(this);
                    }
                    break;
                // Each element button's tag names its tool, which is chosen first; the button then
                // opens its list. Each list is offset 82 to the right and by a fixed height below
                // its anchor button.
                case "WinText":
                    DrawToolTree_Click(sender, e);
                    this.TextList.Show();
                    point = this.PointToScreen(WinText.Location);
                    this.TextList.Location = new System.Drawing.Point(point.X + 82, point.Y + 133);
                    break;
                case "Line":
                    DrawToolTree_Click(sender, e);
                    this.LineList.Show();
                    point = this.PointToScreen(Line.Location);
                    this.LineList.Location = new System.Drawing.Point(point.X + 82, point.Y + 402);
                    break;
                case "Rectangle":
                    DrawToolTree_Click(sender, e);
                    this.ShapeList.Show();
                    point = this.PointToScreen(Rectangle.Location);
                    this.ShapeList.Location = new System.Drawing.Point(point.X + 82, point.Y + 471);
                    break;
                case "Image":
                    DrawToolTree_Click(sender, e);
                    // The icon picker follows the same close-and-rebuild pattern as the member
                    // popup.
                    frm?.Close();
                    if (frm == null || (frm != null && frm.IsDisposed))
                    {
                        point = this.PointToScreen(Image.Location);
                        frm = new PublicTool.Forms.FCommonIconsII()
                        {
                            StartPosition = FormStartPosition.Manual,
                            Location = new System.Drawing.Point(point.X + 82, point.Y + 334),
                            TopLevel = true
                        };
                        // Only the first two characters of the language code are passed, e.g.
                        // "zh-CN" becomes "zh"; a code shorter than two characters throws here.
                        frm.CurrentLanguage = this.CurrentLanguage.Substring(0, 2);
                        // CloseReturn runs when the icon picker raises its close event.
                        frm.CloseEvent += new PublicTool.Forms.FCommonIconsII.CloseEventdl(this.CloseReturn);
                        if (frm != null && !frm.IsDisposed)
                            frm.Show(this);
                    }
                    break;
            }
        }
    }
}
