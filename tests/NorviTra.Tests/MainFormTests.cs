using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DockForms;
using DrawToolLib;
using MultiLingual;
using PublicTool;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace NorviTra.Tests
{
    /// <summary>
    /// The main window as the program starts it: its toolbars, element buttons, dock panel and
    /// status bar, driven through its own handlers.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// The settings file is put back when the test ends, because a test here writes the chosen
        /// language into it.
        /// </summary>
        private readonly TestSupport.FileRestorer settings = new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "Lang", "Default.dll"));
        private readonly List<MainForm> windows = new List<MainForm>();
        private readonly MainForm main;

        public MainFormTests()
        {
            // Loads the English texts first, so the toolbar and message texts checked below are
            // English whatever language the settings file holds.
            PublicLanguage.GetXMLValue("en-US");
            // An empty path starts the window without opening a label; Start(second) below passes
            // a file instead.
            main = Start("");
        }

        public void Dispose()
        {
            // Dispose closes every window a test started, including the second one made by the
            // command-line test.
            foreach (MainForm window in windows)
            {
                // Closing a label asks only when it has unsaved edits; the window then closes
                // without asking and stops its background work.
                foreach (LabelDoc doc in Get<DockPanel>(window, "dockPanel").Documents.Cast<LabelDoc>().ToList())
                {
                    // With no unsaved edits, closing a label asks nothing, so the test does not
                    // block on a prompt.
                    doc.Dirty = false;
                    doc.Close();
                }
                window.Close();
                window.Dispose();
            }
            // Background reads of the settings started by the windows end before it is restored.
            Thread.Sleep(300);
            settings.Dispose();
        }

        /// <summary>
        /// Every window is recorded so that Dispose closes it, even when an assertion fails.
        /// </summary>
        private MainForm Start(string path)
        {
            MainForm window = new MainForm(path);
            windows.Add(window);
            window.Show();
            // The window is treated as started once its heartbeat timer is set; the handlers
            // called afterwards assume a fully started window.
            Pump(() => Get<System.Windows.Forms.Timer>(window, "_startupHeartbeatTimer") != null);
            return window;
        }

        private static void Pump(Func<bool> done)
        {
            // Waits at most 200 × 20 ms, about 4 s, while pumping messages. The last check runs
            // after one more DoEvents, so a condition met on the final round still passes.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Application.DoEvents();
            Assert.True(done());
        }

        private static T Get<T>(object owner, string field) => Script.Get<T>(owner, field);

        /// <summary>
        /// Public and non-public instance methods are both found. A misspelt name makes GetMethod
        /// return null and fails here, and an exception thrown by the handler comes back wrapped in
        /// a TargetInvocationException.
        /// </summary>
        private static object Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args);

        private LabelDoc Doc(MainForm window) => (LabelDoc)Get<DockPanel>(window, "dockPanel").ActiveDocument;

        /// <summary>New label: the page dialog gets the size and background given and OK.</summary>
        private LabelDoc NewLabel(decimal width, decimal height, Image background = null)
        {
            using (Script script = new Script())
            {
                // The answer is registered before the New handler runs, because that handler opens
                // the page dialog and waits on it.
                script.When<NorviTraPageDialog>(dialog =>
                {
                    Get<NumericUpDown>(dialog, "NudLabelWidth").Value = width;
                    Get<NumericUpDown>(dialog, "NudLabelHeight").Value = height;
                    dialog.image1 = background;
                    Script.Click(dialog, "btnSave_Click");
                });
                Call(main, "but_BarButtonNew_Click", null, EventArgs.Empty);
            }
            return Doc(main);
        }

        /// <summary>Draws with the active tool: press, drag and release at page points.</summary>
        private static DrawObject Draw(DrawArea area, int x1, int y1, int x2, int y2)
        {
            // Each page point goes through TrackMouse before it becomes a mouse event, so the
            // arguments are page coordinates, not control pixels.
            foreach (Tuple<string, int, int> step in new[] { Tuple.Create("Down", x1, y1), Tuple.Create("Move", x2, y2), Tuple.Create("Up", x2, y2) })
            {
                Point p = area.TrackMouse(new Point(step.Item2, step.Item3));
                // OnMouseDown, OnMouseMove and OnMouseUp are protected on Control. Invoking the
                // base method still runs DrawArea's override through the virtual call.
                typeof(Control).GetMethod("OnMouse" + step.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            }
            // The object just drawn is at index 0; the list holds the newest first.
            return area.GraphicsList[0];
        }

        /// <summary>A plain label file with a text and a barcode.</summary>
        private static string LabelFile(string name)
        {
            string path = Path.Combine(TestSupport.BaseDir, name + ".ntl");
            using (Form form = new Form())
            {
                DrawArea area = new DrawArea { Dock = DockStyle.Fill, eventManager = new EventManager() };
                form.Controls.Add(area);
                // The form is shown before AreaSizeChange so that ClientRectangle has its docked
                // size, not zero.
                area.Initialize();
                form.Show();
                area.AreaSizeChange(area.ClientRectangle);
                area.SetActiveTool("Text", "");
                // Press and release at the same point make a text of its default size.
                Draw(area, 10, 10, 10, 10);
                area.SetActiveTool("GeneralBarCode", "");
                Draw(area, 10, 40, 10, 40);
                using (FileStream file = File.Create(path))
                    area.Save2XML(file);
            }
            return path;
        }

        [Fact]
        public void StartsWithItsToolbarsAndTheExplorerAndPropertyWindowDockedTogether()
        {
            LabelExplorer explorer = Get<LabelExplorer>(main, "m_labelExplorer");
            PropertyWindow properties = Get<PropertyWindow>(main, "m_propertyWindow");
            Assert.Equal(DockState.DockRight, explorer.DockState);
            // Sharing one pane means the explorer and property window sit as tabs in the same dock
            // area.
            Assert.Same(explorer.Pane, properties.Pane);
            Assert.Equal("New", Get<ToolStripButton>(main, "toolBarButtonNew").Text);
            Assert.Equal("Undo", Get<ToolStripButton>(main, "toolBarButtonUndo").Text);
            Assert.Equal(Default.VersionNumber, Get<ToolStripButton>(main, "txtiDPRTHMark").Text);
            Assert.True(main.Visible);
        }

        [Fact]
        public void NewLabelTakesThePageSizeAndBackgroundChosenAndCancelMakesNone()
        {
            using (Script script = new Script())
            {
                script.When<NorviTraPageDialog>(dialog => Script.Click(dialog, "btnClose_Click"));
                // Cancelling the page dialog must leave no document behind.
                Call(main, "but_BarButtonNew_Click", null, EventArgs.Empty);
            }
            Assert.Equal(0, Get<DockPanel>(main, "dockPanel").DocumentsCount);

            Bitmap background = new Bitmap(40, 30);
            LabelDoc doc = NewLabel(100, 70, background);
            Application.DoEvents();
            DrawArea area = doc.GetDrawArea();
            Assert.Equal("Label1", doc.Text);
            // Sizes are in page units of Dpi / 8 a millimetre, so a 100 × 70 mm label is Dpi × 100
            // / 8 by Dpi × 70 / 8.
            Assert.Equal(new Size((int)(XmlDocumentHelper.Dpi * 100 / 8), (int)(XmlDocumentHelper.Dpi * 70 / 8)), area.PictureArea.AreaSize);
            Assert.Same(background, area.PictureArea.PageSetting.CanvasImage);
            Assert.Equal("140", Get<Control>(main, "statusStripZoomInOutBar").Tag);
            // A new label starts at 140 %, matching the "140" tag of the zoom bar.
            Assert.Equal(1.4f, area.Zoom);
            // The document fills the dock area left of the explorer.
            Assert.True(doc.Width > 300 && doc.Height > 200, doc.Size.ToString());
        }

        [Fact]
        public void ElementButtonsPickTheirToolAndOpenTheirListBesideThem()
        {
            DrawArea area = NewLabel(60, 40).GetDrawArea();
            Point origin = main.PointToScreen(Point.Empty);
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            foreach (string[] button in new[] { new[] { "WinText", "TextList", "Text", "133" }, new[] { "Line", "LineList", "Line", "402" }, new[] { "Rectangle", "ShapeList", "Rectangle", "471" } })
            {
                ContextMenuStrip list = Get<ContextMenuStrip>(main, button[1]);
                // Each button is pressed twice, so a second press after its list was closed must
                // again pick the tool and reopen the list.
                for (int twice = 0; twice < 2; twice++)
                {
                    Call(main, "control_MouseDown", Get<Button>(main, button[0]), press);
                    Assert.Equal((DrawToolType)Enum.Parse(typeof(DrawToolType), button[2]), area.ActiveTool);
                    Assert.True(list.Visible);
                    // The list opens 82 pixels right of the window's client origin, at a height
                    // fixed for each button.
                    Assert.Equal(new Point(origin.X + 82, origin.Y + int.Parse(button[3])), list.Location);
                    list.Close();
                }
                foreach (ToolStripItem item in list.Items)
                {
                    Call(main, "DrawToolTree1_Click", item, EventArgs.Empty);
                    Assert.Equal(item.Tag, area.ActiveTool.ToString());
                }
            }
            foreach (string button in new[] { "GeneralBarcode", "QRCode", "Table" })
            {
                Call(main, "DrawToolTree_Click", Get<Button>(main, button), EventArgs.Empty);
                // The comparison ignores case because a button's tag and the tool's name differ in
                // case, as with "GeneralBarcode" and GeneralBarCode.
                Assert.Equal(Get<Button>(main, button).Tag.ToString().ToLower(), area.ActiveTool.ToString().ToLower());
            }
        }

        [Fact]
        public void APlainLabelOpensFromTheDialogByDragAndDropAndFromTheCommandLine()
        {
            string first = LabelFile("open-first"), second = LabelFile("open-second");
            DockPanel dock = Get<DockPanel>(main, "dockPanel");
            using (Script script = new Script())
            {
                TemplatesTests.PickFile(script, first);
                Call(main, "but_BarButtonOpen_Click", null, EventArgs.Empty);
            }
            Assert.Equal("open-first", Doc(main).Text);
            Assert.Equal(2, Doc(main).GetDrawArea().GraphicsList.Count);

            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (Script script = new Script())
            {
                TemplatesTests.PickFile(script, first);
                // Opening a file that is already open only reports it, and the document count
                // stays 1.
                Call(main, "but_BarButtonOpen_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { PublicLanguage._FileOpened + first }, boxes.Texts);
            }
            Assert.Equal(1, dock.DocumentsCount);

            DataObject drop = new DataObject(DataFormats.FileDrop, new[] { second });
            Call(main, "MainForm_DragDrop", main, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            // The documents are counted only after the queued window messages have run.
            Application.DoEvents();
            Assert.Equal(2, dock.DocumentsCount);
            // The label last opened is the active one, and a tool goes to it.
            Assert.Equal("open-second", Doc(main).Text);
            Call(main, "DrawToolTree_Click", Get<Button>(main, "QRCode"), EventArgs.Empty);
            Assert.Equal(DrawToolType.QRCode, Doc(main).GetDrawArea().ActiveTool);
            LabelDoc firstDoc = dock.Documents.Cast<LabelDoc>().First(d => d.Text == "open-first");
            // A tool chosen while another label is active leaves this label on Pointer.
            Assert.Equal(DrawToolType.Pointer, firstDoc.GetDrawArea().ActiveTool);
            firstDoc.Pane.ActiveContent = firstDoc;
            Assert.Same(firstDoc, Doc(main));

            MainForm started = Start(second);
            Assert.Equal("open-second", Doc(started).Text);
            Assert.Equal(2, Doc(started).GetDrawArea().GraphicsList.Count);
        }

        [Fact]
        public void KeysAndToolbarSelectCopyPasteMoveAlignDeleteAndUndo()
        {
            DrawArea area = NewLabel(60, 40).GetDrawArea();
            area.SetActiveTool("Rectangle", "");
            Draw(area, 10, 10, 40, 30);
            area.SetActiveTool("Rectangle", "");
            Draw(area, 60, 50, 90, 70);
            Action<Keys> key = k => Call(main, "MainForm_KeyDown", main, new KeyEventArgs(k));

            // Control+A selects both rectangles, so the alignment acts on two objects.
            key(Keys.Control | Keys.A);
            Assert.Equal(2, area.GraphicsList.SelectionCount);
            Call(main, "but_BarButtonAlignLeft_Click", null, EventArgs.Empty);
            Assert.Equal(area.GraphicsList[0].GetBoundingBox().Left, area.GraphicsList[1].GetBoundingBox().Left);
            Call(main, "but_BarButtonUndo_Click", null, EventArgs.Empty);
            Assert.NotEqual(area.GraphicsList[0].GetBoundingBox().Left, area.GraphicsList[1].GetBoundingBox().Left);
            Call(main, "but_BarButtonRedo_Click", null, EventArgs.Empty);
            Assert.Equal(area.GraphicsList[0].GetBoundingBox().Left, area.GraphicsList[1].GetBoundingBox().Left);

            Rectangle before = area.GraphicsList[0].GetBoundingBox();
            Message message = new Message();
            // An empty Message is enough here; the arrow key moves the selection one page unit to
            // the right.
            main.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { message, Keys.Right });
            Assert.Equal(before.Left + 1, area.GraphicsList[0].GetBoundingBox().Left);

            key(Keys.Control | Keys.C);
            key(Keys.Control | Keys.V);
            // Pasting the two copied rectangles gives 2 + 2 = 4 objects.
            Assert.Equal(4, area.GraphicsList.Count);
            int selected = area.GraphicsList.SelectionCount;
            Assert.True(selected > 0);
            key(Keys.Delete);
            // Only the selected objects are deleted, so the count falls by however many are
            // selected after the paste.
            Assert.Equal(4 - selected, area.GraphicsList.Count);
            key(Keys.Control | Keys.Z);
            Assert.Equal(4, area.GraphicsList.Count);

            // Delete typed in a text box is the text's: the selection stays.
            TextBox box = new TextBox();
            main.Controls.Add(box);
            // The focus has to be in the text box before the key is sent, or Delete reaches the
            // canvas.
            box.Focus();
            Application.DoEvents();
            key(Keys.Delete);
            main.Controls.Remove(box);
            Assert.Equal(4, area.GraphicsList.Count);
        }

        [Fact]
        public void ZoomBarAndGridButtonChangeTheLabelShown()
        {
            DrawArea area = NewLabel(60, 40).GetDrawArea();
            StatusStrip zoom = Get<StatusStrip>(main, "statusStripZoomInOutBar");
            ((ToolStripButton)zoom.Items[2]).PerformClick();
            Assert.Equal(1.5f, area.Zoom, 3);
            ((ToolStripButton)zoom.Items[0]).PerformClick();
            ((ToolStripButton)zoom.Items[0]).PerformClick();
            Assert.Equal(1.3f, area.Zoom, 3);

            // The field is read as an object because a second click sets it back to null.
            FieldInfo grid = typeof(DrawArea).GetField("gridsWidth", BindingFlags.NonPublic | BindingFlags.Instance);
            Call(main, "toolStripDDBtnGrid_Click", null, EventArgs.Empty);
            Assert.Equal(16, grid.GetValue(area));
            Call(main, "toolStripDDBtnGrid_Click", null, EventArgs.Empty);
            Assert.Null(grid.GetValue(area));
        }

        [Fact]
        public void SaveAndPreviewStopAtTheHiddenStringsWithTheProgramsFailureMessage()
        {
            DrawArea area = NewLabel(60, 40).GetDrawArea();
            area.SetActiveTool("Text", "");
            Draw(area, 10, 10, 10, 10);
            string target = Path.Combine(TestSupport.BaseDir, "saved-label.ntl");
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (Script script = new Script())
            {
                TemplatesTests.PickFile(script, target, "Save");
                Call(main, "but_BarButtonSave_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { PublicLanguage._SaveFailed }, boxes.Texts);
            }
            // The label was written as the working copy; making the encrypted file needs the
            // obfuscator's strings, which this source doesn't hold.
            Assert.Contains("WinText", File.ReadAllText(Path.Combine(TestSupport.BaseDir, DocManager.Path, DocManager.RecordFileName + Default.Suffix)));
            // The failure is written to the log after the handler returns, so the log is polled,
            // not read once.
            Pump(() => File.ReadAllText(TestSupport.TodayLog).Contains("obfuscator's string table"));

            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (Script script = new Script())
            {
                TemplatesTests.PickFile(script, target, "Save");
                Call(main, "FileMenuItem_PrintView_Click", null, EventArgs.Empty);
                Assert.Single(boxes.Texts);
                Assert.StartsWith(PublicLanguage._PreviewFailed, boxes.Texts[0]);
            }
        }

        [Fact]
        public void TheLanguageChosenIsKeptForTheNextStart()
        {
            // The other of the two languages is chosen, so the saved setting really changes.
            string current = Get<string>(main, "CurrentLanguage"), other = current == "zh-CN" ? "en-US" : "zh-CN";
            string asked = null;
            using (Script script = new Script())
            {
                script.When<LanguageDialog>(dialog =>
                {
                    ComboBox languages = Get<ComboBox>(dialog, "cmbLang");
                    languages.SelectedItem = languages.Items.Cast<string>().First(l => l.EndsWith("[" + other + "]"));
                    Get<Button>(dialog, "btnSetup").PerformClick();
                });
                // The restart is offered; No leaves this run going.
                script.When<Form>(box =>
                {
                    asked = Get<string>(box, "msgbox_text");
                    // Ampersands are stripped because a button text may carry a mnemonic marker.
                    box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
                }, f => f.GetType().Name == "MessageBoxForm");
                Call(main, "menuItemLanguage_Click", null, EventArgs.Empty);
            }
            Assert.Equal(PublicLanguage._Restart, asked);
            Assert.Equal(other, Default.ReadDefaultLanguage());
            Assert.False(main.IsDisposed);
        }

        [Fact]
        public void TheStartUpProbeRunsBesideTheProgramAndEnds()
        {
            // Called with no arguments; params turns that into an empty array, and the probe runs
            // to its end before the log is read.
            Call(main, "RunStartupProbe");
            string log = File.ReadAllText(TestSupport.TodayLog);
            Assert.Contains("StartupProbe begin.", log);
            Assert.Contains("Startup probe exit code: 0", log);
            // After the probe exits, its Process field is cleared.
            Assert.Null(Get<System.Diagnostics.Process>(main, "_startupProbeProcess"));
        }
    }
}
