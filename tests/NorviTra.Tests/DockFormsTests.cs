using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DockForms;
using DrawToolLib;
using MultiLingual;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace NorviTra.Tests
{
    /// <summary>
    /// The dock windows as the main window joins them: a label document beside the label explorer
    /// and the property window, their events wired the way MainForm wires them.
    /// </summary>
    public class DockFormsTests : IDisposable
    {
        private readonly Form host;
        private readonly DockPanel dockPanel;
        private readonly LabelDoc doc;
        private readonly LabelExplorer explorer;
        private readonly PropertyWindow properties;
        private readonly DrawArea area;

        public DockFormsTests()
        {
            // The language is set before any window is built, because the default texts asserted
            // below, such as "Label Designer", are the English ones.
            PublicLanguage.GetXMLValue("en-US");
            host = new Form { ClientSize = new Size(1000, 700) };
            dockPanel = new DockPanel { Dock = DockStyle.Fill, Theme = new DockTheme.PlainTheme() };
            host.Controls.Add(dockPanel);
            host.Show();

            EventManager eventManager = new EventManager();
            explorer = new LabelExplorer();
            properties = new PropertyWindow();
            doc = new LabelDoc();
            area = doc.GetDrawArea();
            // These handlers stand in for MainForm's own. Each test reaches the draw area only
            // through these handlers or through direct calls.
            properties.PropertyChangeEvent += (key, value) => area.ApplyProperties(key, value);
            properties.CanvasPropertyChangeEvent += (key, value) =>
            {
                // Only the two canvas keys the tests edit are passed on, and any other key is
                // dropped. The URL number arrives as text or a boxed number, and int.Parse throws
                // on anything else.
                if (key == PropertyKeys.UrlNumber)
                    area.pictureArea.PageSetting.URLNumber = int.Parse(value.ToString());
                else if (key == PropertyKeys.CanvasImage)
                    area.pictureArea.PageSetting.CanvasImage = (Bitmap)value;
            };
            // An empty handler, so the property window always has a subscriber when it raises
            // navigation.
            properties.OnNavigation += () => { };
            // The sender's Tag carries the object's ID. A Tag that is not an integer makes
            // int.Parse throw.
            explorer.TreeNodeClickEvent += (s, e) => area.ChangeSelection(int.Parse(((Control)s).Tag.ToString()));
            explorer.TreeNodeMoveEvent += (s, e) => area.ZmoveObject(e.SourceIndex, e.DestIndex);
            // The grid is rebuilt for the area named in the event, not for the test's area field.
            eventManager.SetPropertyEvent += (s, e) => properties.SetPropertyGrid(e.DrawArea);
            eventManager.DocDirtyEvent += (s, e) => properties.SetProperty(area);

            // The explorer is docked first because its Pane exists only after Show. The property
            // window then joins that pane as a second tab.
            explorer.Show(dockPanel, DockState.DockRight);
            properties.Show(explorer.Pane, explorer);
            // Initialized before it is shown, so the tab carries "Label1" from the start.
            doc.Initialize("Label1", eventManager, true);
            doc.Show(dockPanel);
            // Runs once the document is docked, so the page is laid out for the area's final size.
            // TrackMouse's mapping of page points depends on that layout.
            area.AreaSizeChange(area.ClientRectangle);
            // Lets the pending layout and paint messages run before any test sends mouse events.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // xUnit builds a new instance for each test, so every test starts with a fresh host
            // and an empty label.
            host.Dispose();
        }

        /// <summary>Picks a tool by toolbar tag and drags it out on the page, as a user does.</summary>
        private DrawObject Draw(string tag, int x1, int y1, int x2, int y2)
        {
            doc.SetActiveTool(tag, "");
            Drag(x1, y1, x2, y2);
            // A new object goes in at index 0, the top of the list.
            return area.GraphicsList[0];
        }

        private void Drag(int x1, int y1, int x2, int y2)
        {
            // Move is sent with a click count of 0, and Down and Up with 1. A drag to the same
            // point is a plain click.
            foreach (var step in new[] { ("Down", x1, y1), ("Move", x2, y2), ("Up", x2, y2) })
            {
                // The page point is turned into the control point that DrawArea maps back.
                Point p = area.TrackMouse(new Point(step.Item2, step.Item3));
                // The mouse handlers are protected on Control, so they are called by reflection
                // instead of through real input.
                typeof(Control).GetMethod("OnMouse" + step.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, step.Item1 == "Move" ? 0 : 1, p.X, p.Y, 0) });
            }
        }

        /// <summary>Places a 30 x 20 picture with a click of the picture tool.</summary>
        private DrawImage PlacePicture(string name, int x, int y)
        {
            // The file is rewritten on each call, so a leftover file of the same name does no
            // harm.
            string picture = Path.Combine(Path.GetTempPath(), name);
            using (Bitmap b = new Bitmap(30, 20))
                b.Save(picture);
            // With one argument the tool is the picture file path, not a toolbar tag.
            doc.SetActiveTool(picture);
            Point p = area.TrackMouse(new Point(x, y));
            // A click with no move: the picture takes its own 30 x 20 size.
            foreach (string what in new[] { "Down", "Up" })
                typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            return (DrawImage)area.GraphicsList[0];
        }

        private Form Page()
        {
            // The property window shows exactly one page form inside this panel. Single throws if
            // there are none or several.
            Panel container = (Panel)typeof(PropertyWindow).GetField("panelContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(properties);
            return (Form)container.Controls.Cast<Control>().Single();
        }

        private static T Field<T>(object page, string name)
        {
            // A wrong field name makes GetField return null, and the test then fails on GetValue.
            return (T)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        private void Select(DrawObject o)
        {
            area.ChangeSelection(o.ID);
            // The grid is rebuilt directly so the page matches the new selection.
            properties.SetPropertyGrid(area);
        }

        [Fact]
        public void TheLabelShowsAsADocumentBesideTheExplorerAndThePropertyWindow()
        {
            Assert.Same(doc, dockPanel.ActiveDocument);
            Assert.Equal(DockState.Document, doc.DockState);
            Assert.Equal(DockState.DockRight, explorer.DockState);
            Assert.Same(explorer.Pane, properties.Pane);
            Assert.Equal("Label1", doc.DockHandler.TabText);
        }

        [Fact]
        public void EachToolbarTagDrawsItsKindOfObjectAndSelectingItShowsItsPage()
        {
            // Several tags share one key name and one page: "Text" draws a WinText, and
            // "GeneralBarCode" draws a BarCode.
            var cases = new (string tag, string keyName, string page)[]
            {
                ("WinText", "WinText", "symeDexWindowsFont"), ("Text", "WinText", "symeDexWindowsFont"),
                ("TimeText", "TimeText", "symeDexTimeForm"), ("BarCode", "BarCode", "symeDexBarcodeForm"),
                ("GeneralBarCode", "BarCode", "symeDexBarcodeForm"), ("QRCode", "QRCode", "iDPRTQRCodeForm"),
                ("Rectangle", "Rectangle", "symeDexShapeForm"),
                ("Ellipse", "Ellipse", "symeDexShapeForm"), ("LineHorizontal", "LineHorizontal", "symeDexShapeForm"),
                ("RFID", "RFID", "iDPRTRFIDForm"),
            };
            // Each object is 30 high and the rows are 40 apart, so no two drawn objects overlap.
            int y = 5;
            foreach (var c in cases)
            {
                DrawObject o = Draw(c.tag, 5, y, 60, y + 30);
                y += 40;
                Assert.Equal(c.keyName, o.KeyName);
                Select(o);
                Assert.Equal(c.page, Page().GetType().Name);
            }

            Select(PlacePicture("dockforms-test.png", 200, 5));
            Assert.Equal("symeDexImageForm", Page().GetType().Name);

            // With nothing selected the window shows the canvas page, here named symeDexNullForm.
            area.GraphicsList.UnselectAll();
            properties.SetPropertyGrid(area);
            Assert.Equal("symeDexNullForm", Page().GetType().Name);
            // An unknown tag throws instead of falling back to a default tool.
            Assert.Throws<ArgumentException>(() => doc.SetActiveTool("NoSuchTool", ""));
        }

        [Fact]
        public void AnEditOnEachPageChangesTheSelectedObject()
        {
            DrawWinText text = (DrawWinText)Draw("WinText", 5, 5, 60, 30);
            Select(text);
            Field<Button>(Page(), "btnMirrorImage").PerformClick();
            Assert.True(text.MirrorImage);

            DrawTimeText time = (DrawTimeText)Draw("TimeText", 5, 50, 60, 80);
            Select(time);
            Field<ComboBox>(Page(), "cmbTimeFormat").Text = "HH:mm";
            Field<NumericUpDown>(Page(), "nudDayOffset").Value = 2;
            Assert.Equal("HH:mm", time.TimeFormat);
            Assert.Equal(2, time.DayOffset);

            DrawLibrary barcode = (DrawLibrary)Draw("GeneralBarCode", 5, 100, 100, 150);
            Select(barcode);
            // The page's text lands in the first data source entry as FirstValue.
            Field<TextBox>(Page(), "txtText").Text = "87654321";
            Assert.Equal("87654321", barcode.DataSourceList[0]["FirstValue"]);

            DrawQRCode qr = (DrawQRCode)Draw("QRCode", 150, 5, 200, 60);
            Select(qr);
            Form qrPage = Page();
            // Index 3 of the error correction list is asserted below to be "High".
            Field<ComboBox>(qrPage, "cmbECLevel").SelectedIndex = 3;
            Field<TextBox>(qrPage, "txtText").Text = "https://example.org/label";
            Field<ComboBox>(qrPage, "cmbCaption").SelectedIndex = 1;
            Assert.Equal("High", qr.ECLevel);
            Assert.Equal("https://example.org/label", qr.DataSourceList[0]["FirstValue"]);
            Assert.Equal(1, qr.Chkgenerate);

            DrawObject shape = Draw("Rectangle", 150, 100, 220, 160);
            Select(shape);
            Field<NumericUpDown>(Page(), "nudPenWidth").Value = 4;
            Field<ComboBox>(Page(), "cmbDashStyle").SelectedIndex = 1;
            Field<TextBox>(Page(), "txtX").Text = "30";
            Assert.Equal(4, shape.PenWidth);
            Assert.Equal(1, shape.DashStyle);
            Assert.Equal(30, ((DrawRectangle)shape).Rectangle.X);

            // A line shows the shape page with its position panel disabled.
            DrawObject line = Draw("Line", 250, 5, 300, 40);
            Select(line);
            Assert.False(Field<Panel>(Page(), "panelPosition").Enabled);

            // With nothing selected, these edits go through the canvas handler wired in the
            // constructor.
            area.GraphicsList.UnselectAll();
            properties.SetPropertyGrid(area);
            Field<NumericUpDown>(Page(), "nudUrlNumber").Value = 3;
            Assert.Equal(3, area.pictureArea.PageSetting.URLNumber);
            // Set directly so the clear button has an image to remove.
            area.pictureArea.PageSetting.CanvasImage = new Bitmap(4, 4);
            Field<Button>(Page(), "btnClearImage").PerformClick();
            Assert.Null(area.pictureArea.PageSetting.CanvasImage);
        }

        /// <summary>A pick from a drop-down list raises SelectedIndexChanged (Mono raises no TextChanged then).</summary>
        private static void Pick(Form page, string combo, string item)
        {
            ComboBox box = Field<ComboBox>(page, combo);
            // An item that is not in the list gives -1, which clears the pick instead of throwing.
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        [Fact]
        public void APickFromAPagesDropDownListReachesTheObject()
        {
            DrawLibrary barcode = (DrawLibrary)Draw("GeneralBarCode", 5, 5, 100, 50);
            // No Select is needed, because drawing leaves the new barcode selected with its page
            // shown.
            Pick(Page(), "cmbBarcodeType", "EAN13");
            // "Hidden" turns Chkgenerate off.
            Pick(Page(), "cmbDataLocation", "Hidden");
            Pick(Page(), "cmbRotationAngle", "90");
            Assert.Equal(BarcodeLib.TYPE.EAN13, barcode.Type);
            Assert.False(barcode.Chkgenerate);
            Assert.Equal(90, ((DrawRectangle)barcode).AngleRound);

            DrawWinText text = (DrawWinText)Draw("WinText", 5, 100, 60, 130);
            Field<CheckBox>(Page(), "cheAutoFontSize").Checked = false;
            Pick(Page(), "cmbTextPosition", "Right");
            Pick(Page(), "cmbRotationAngle", "270");
            // "Right" is stored as 2.
            Assert.Equal(2, text.TextAlign);
            Assert.Equal(270, text.AngleRound);

            DrawImage image = PlacePicture("dockforms-rotate.png", 200, 100);
            Pick(Page(), "cmbRotationAngle", "180");
            Assert.Equal(180, image.AngleRound);
        }

        [Fact]
        public void APageReloadedAfterAnUndoAddsNoStepSoRedoStaysOpen()
        {
            Point start = Draw("WinText", 5, 5, 60, 30).GetBoundingBox().Location;
            // Drags the selected text 20 right and 30 down.
            Drag(10, 10, 30, 40);
            // Undo reloads the selected object's page. If that reload were recorded as an edit,
            // the redo step would be dropped and CanRedo would be false.
            area.Undo();
            Assert.Equal(start, area.GraphicsList[0].GetBoundingBox().Location);
            Assert.True(area.CanRedo);
            area.Redo();
            Assert.Equal(new Point(start.X + 20, start.Y + 30), area.GraphicsList[0].GetBoundingBox().Location);
        }

        [Fact]
        public void ANewTextsPageShowsTheTextAsTheToolFinishedIt()
        {
            DrawWinText text = (DrawWinText)Draw("WinText", 5, 5, 60, 30);
            Form page = Page();
            Assert.Equal("Label Designer", Field<TextBox>(page, "txtText").Text);
            Assert.Equal(200, Field<NumericUpDown>(page, "updnAutoWrap").Value);
            // The page holds the object's own list instance, not a copy.
            Assert.Same(text.DataSourceList, page.GetType().GetField("DataSourceList", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(page));
        }

        [Fact]
        public void TheImagePageSwitchesTheImageToBlackAndWhite()
        {
            DrawImage image = PlacePicture("dockforms-image.png", 20, 20);
            Select(image);
            Field<Button>(Page(), "BtnBlackAndWhite").PerformClick();
            Assert.Equal(1, image.ImageDisplayMode);
        }

        [Fact]
        public void TheExplorerListsTheObjectsAndMovingANodeReordersThem()
        {
            DrawObject first = Draw("Rectangle", 5, 5, 40, 40);
            DrawObject second = Draw("Ellipse", 50, 5, 90, 40);
            DrawObject third = Draw("Text", 100, 5, 140, 40);
            // The tree is not rebuilt on its own after drawing, so it is refreshed here.
            explorer.RefreshExplorer(doc.DocName, area);
            TreeView tree = Field<TreeView>(explorer, "tvLabelExplorer");
            TreeNode root = tree.Nodes[0];
            Assert.Equal("Label1", root.Text);
            // Nodes run from the top of the list, so the newest object comes first.
            Assert.Equal(new[] { third.ID, second.ID, first.ID }, root.Nodes.Cast<TreeNode>().Select(n => (int)n.Tag));

            // Selecting the node selects its object through the click handler wired in the
            // constructor.
            tree.SelectedNode = root.Nodes[0];
            Assert.True(third.Selected);
            // Down moves the top object one place lower, from index 0 to 1.
            Field<ToolStripButton>(explorer, "toolStripDown").PerformClick();
            explorer.RefreshExplorer(doc.DocName, area);
            Assert.Equal(new[] { second.ID, third.ID, first.ID }, area.GraphicsList.ToList().Select(o => o.ID));
            Assert.Equal(new[] { second.ID, third.ID, first.ID }, root.Nodes.Cast<TreeNode>().Select(n => (int)n.Tag));

            tree.SelectedNode = root.Nodes[2];
            // Up moves the bottom object one place higher, from index 2 to 1.
            Field<ToolStripButton>(explorer, "toolStripUp").PerformClick();
            Assert.Equal(new[] { second.ID, first.ID, third.ID }, area.GraphicsList.ToList().Select(o => o.ID));
        }

        [Fact]
        public void TheTabMarksUnsavedEditsAndTakesTheFileNameOnceSaved()
        {
            Assert.True(doc.IsNewDoc);
            Assert.Equal("Label1", doc.FileName);
            // A dirty document shows "*" after its name on the tab.
            doc.Dirty = true;
            Assert.Equal("Label1*", doc.DockHandler.TabText);
            string file = Path.Combine(Path.GetTempPath(), "Shelf.hpj");
            // Saving under a name clears Dirty and IsNewDoc. The tab and DocName take the file
            // name without its extension, and the tooltip takes the full path.
            doc.UpdateFileName(file);
            Assert.False(doc.IsNewDoc);
            Assert.False(doc.Dirty);
            Assert.Equal("Shelf", doc.DockHandler.TabText);
            Assert.Equal("Shelf", doc.DocName);
            Assert.Equal(file, doc.FileName);
            Assert.Equal(file, doc.ToolTipText);
        }
    }
}
