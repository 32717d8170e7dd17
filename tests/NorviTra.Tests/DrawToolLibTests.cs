/*
 * Drives a label canvas the way its user does and checks the result in GraphicsList, its selection
 * and the undo history. Each test builds a DrawArea docked in a shown form, picks a tool with
 * SetActiveTool and feeds presses, moves and releases straight into the protected OnMouse
 * handlers. Each new object is inserted at index 0 of GraphicsList, so helpers read the object
 * just made from there, and earlier objects move to higher indexes. Ctrl is held by writing the
 * platform keyboard state, and modal dialogs such as the table dialog are answered by a timer that
 * polls the open forms. Later tests cover XML round trips, drawing into bitmaps, ZPL output,
 * preview records and the raw print spool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BarcodeLib;
using DrawToolLib;
using MultiLingual;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace NorviTra.Tests
{
    /// <summary>
    /// The label canvas driven as a user drives it: mouse presses, moves and releases on a
    /// DrawArea in a form, with each tool, the pointer and Ctrl.
    /// </summary>
    public class DrawToolLibTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test starts with its own empty form
        /// and area.
        /// </summary>
        private readonly Form form;
        private readonly DrawArea area;

        public DrawToolLibTests()
        {
            // English strings are loaded first, since message texts compared later, such as
            // PublicLanguage._TSDDNMTBCR, come from the loaded language.
            PublicLanguage.GetXMLValue("en-US");
            form = new Form { ClientSize = new Size(700, 600) };
            area = NewArea(form);
        }

        public void Dispose()
        {
            // Ctrl is released here even when a test failed between SetCtrl(true) and
            // SetCtrl(false), so a held key does not carry into later tests that read the same
            // keyboard state.
            SetCtrl(false);
            form.Dispose();
        }

        private static DrawArea NewArea(Form owner)
        {
            // The area is added to the form, initialised and shown before AreaSizeChange, so the
            // size change gets the client rectangle that docking gives it in the 700 by 600 form;
            // DoEvents then lets pending layout and paint messages run before the test starts.
            DrawArea drawArea = new DrawArea { Dock = DockStyle.Fill, eventManager = new EventManager() };
            owner.Controls.Add(drawArea);
            drawArea.Initialize();
            owner.Show();
            drawArea.AreaSizeChange(drawArea.ClientRectangle);
            Application.DoEvents();
            return drawArea;
        }

        /// <summary>Sends a mouse event at a page point (DrawArea turns the control point back into it).</summary>
        private void Mouse(string what, Point page, MouseButtons button = MouseButtons.Left)
        {
            // TrackMouse turns the page point into a control point and the area's handler maps it
            // back, so tests work in page coordinates throughout. Control's protected OnMouseDown,
            // OnMouseMove or OnMouseUp is called by reflection with a click count of 0 for a move
            // and 1 otherwise, so no real input events are needed.
            Point p = area.TrackMouse(page);
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(area, new object[] { new MouseEventArgs(button, what == "Move" ? 0 : 1, p.X, p.Y, 0) });
        }

        private void Drag(int x1, int y1, int x2, int y2)
        {
            // A drag whose start and end are the same point acts as a plain click, which is how
            // the tests select objects.
            Mouse("Down", new Point(x1, y1));
            Mouse("Move", new Point(x2, y2));
            Mouse("Up", new Point(x2, y2));
        }

        private DrawObject Draw(string tool, int x1, int y1, int x2, int y2)
        {
            // The empty second argument picks the tool with no extra setting. After the release
            // the area goes back to the pointer, so every Draw call chooses its tool again.
            area.SetActiveTool(tool, "");
            Drag(x1, y1, x2, y2);
            // The object just drawn sits at index 0, ahead of everything drawn before it.
            return area.GraphicsList[0];
        }

        /// <summary>Holds Ctrl down as Mono's X11 keyboard state sees it.</summary>
        private static void SetCtrl(bool down)
        {
            // Walks by reflection from the private static driver to its Keyboard object and then
            // to its key state table. In such a table the high bit 0x80 marks a key as pressed,
            // and writing 0 releases it.
            object driver = Type.GetType("System.Windows.Forms.XplatUI, System.Windows.Forms").GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(driver);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            keys[0x11] = (byte)(down ? 0x80 : 0);
        }

        /// <summary>Answers the dialog of type T that the code opens modally with OK, after fill.</summary>
        private static Timer AnswerOK<T>(Action<T> fill = null) where T : Form
        {
            // The timer ticks on the UI thread, and a modal dialog's own message loop keeps it
            // ticking, so the dialog is found while ShowDialog is still waiting. Setting
            // DialogResult ends that modal loop with OK. Disposing the returned timer in a using
            // block stops the answering.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied with ToList before the loop, because setting
                // DialogResult can change Application.OpenForms.
                foreach (T dialog in Application.OpenForms.OfType<T>().ToList())
                {
                    fill?.Invoke(dialog);
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The order matters: tests find the objects made by DrawOneOfEach by their position here,
        /// for example 12 for the barcode, 14 for Image and 16 for Table.
        /// </summary>
        private static readonly string[] Tools =
        {
            "Rectangle", "SolidRectangle", "Ellipse", "Diamond", "Line", "LineHorizontal", "LineVertical", "Polygon",
            "RoundRectangle", "Triangle", "Text", "TimeText", "GeneralBarCode", "QRCode", "Image", "RFID", "Table"
        };

        /// <summary>Draws one object with every tool, each in its own place.</summary>
        private List<DrawObject> DrawOneOfEach()
        {
            // A small picture with a dark ellipse is saved to the temp folder so the Image tool
            // has a file to place. The picture object takes the picture's 30 by 20 size, whatever
            // the drag.
            string picture = Path.Combine(Path.GetTempPath(), "drawtoollib-test.png");
            using (Bitmap b = new Bitmap(30, 20))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.FillEllipse(Brushes.Black, 5, 2, 20, 16);
                b.Save(picture);
            }
            List<DrawObject> made = new List<DrawObject>();
            // The Table tool opens FrmDrawTable modally, so the whole loop runs under an answerer
            // that accepts the default table.
            using (AnswerOK<FrmDrawTable>())
            {
                for (int i = 0; i < Tools.Length; i++)
                {
                    // Places the tools four to a row, 60 apart across and 45 down, so boxes of 40
                    // by 30 don't overlap. Tool 14 (Image) lands at (125, 140) and the last tool,
                    // 16, at (5, 185).
                    int x = 5 + (i % 4) * 60, y = 5 + (i / 4) * 45;
                    // The Image tool is chosen by the picture's path instead of by a tool name.
                    if (Tools[i] == "Image")
                        area.SetActiveTool(picture);
                    else
                        area.SetActiveTool(Tools[i], "");
                    Drag(x, y, x + 40, y + 30);
                    // The object is read at index 0 right after its drag, because each new object
                    // goes to the front.
                    made.Add(area.GraphicsList[0]);
                }
            }
            return made;
        }

        [Fact]
        public void EachToolCreatesItsObjectSelectedAndReturnsToThePointer()
        {
            string[] kinds =
            {
                "DrawRectangle", "DrawSolidRectangle", "DrawEllipse", "DrawDiamond", "DrawLine", "DrawLineHorizontal", "DrawLineVertical", "DrawPolygon",
                "DrawRoundRectangle", "DrawTriangle", "DrawWinText", "DrawTimeText", "DrawLibrary", "DrawQRCode", "DrawImage", "DrawRFID", "DrawTable"
            };
            List<DrawObject> made = DrawOneOfEach();

            // kinds lines up with Tools one to one, so a mismatch shows which tool made the wrong
            // class.
            Assert.Equal(kinds, made.Select(o => o.GetType().Name));
            Assert.Equal(Tools.Length, area.GraphicsList.Count);
            Assert.Equal(DrawToolType.Pointer, area.ActiveTool);
            // Only the last object made stays selected, because each creation replaces the
            // selection.
            Assert.Equal(new[] { made.Last() }, area.GraphicsList.Selection);
            // A box tool's drag sets the size; text, codes and pictures size themselves.
            Assert.Equal(new Rectangle(5, 5, 40, 30), made[0].GetBoundingBox());
            // made[14] is the picture object, which keeps the picture's 30 by 20 size instead of
            // the 40 by 30 drag.
            Assert.Equal(new Size(30, 20), made[14].GetBoundingBox().Size);
            Assert.Equal("Image", made[14].KeyName);
            // The barcode (12) and the QR code (13) take their own widths, here wider than 40 and
            // 20 page units.
            Assert.True(made[12].GetBoundingBox().Width > 40 && made[13].GetBoundingBox().Width > 20);
            // The table dialog was accepted unchanged, which gives three rows.
            Assert.Equal(3, ((DrawTable)made[16]).Rows);
            Assert.True(area.CanUndo);
        }

        [Fact]
        public void PointerSelectsMovesAndResizesByAHandleAndUndoRedoesEachStep()
        {
            DrawObject rect = Draw("Rectangle", 10, 10, 60, 40);
            DrawObject text = Draw("Text", 100, 100, 100, 100);

            // The press at (30, 20) is inside the rectangle and not on the text at (100, 100), so
            // only the rectangle is selected.
            Mouse("Down", new Point(30, 20));
            Assert.True(rect.Selected && rect.FirstSelected && !text.Selected);
            Mouse("Move", new Point(45, 35));
            Mouse("Up", new Point(45, 35));
            // The move from (30, 20) to (45, 35) shifts the rectangle by 15 each way, so (10, 10,
            // 50, 30) becomes (25, 25, 50, 30).
            Assert.Equal(new Rectangle(25, 25, 50, 30), rect.GetBoundingBox());

            // Handle 5, the bottom-right corner, dragged out.
            Drag(75, 55, 95, 70);
            // The corner at (75, 55) goes to (95, 70), which adds 20 to the width and 15 to the
            // height, so 50 by 30 becomes 70 by 45. The rectangle is at index 1 because the text
            // was drawn after it.
            Assert.Equal(new Rectangle(25, 25, 70, 45), area.GraphicsList[1].GetBoundingBox());

            // A press on empty page clears the selection.
            Mouse("Down", new Point(200, 200));
            Mouse("Up", new Point(200, 200));
            Assert.Equal(0, area.GraphicsList.SelectionCount);

            // Three undo steps take back the resize, the move and then the text's creation.
            // Clearing the selection did not add a step.
            area.Undo();
            Assert.Equal(new Rectangle(25, 25, 50, 30), area.GraphicsList[1].GetBoundingBox());
            area.Undo();
            Assert.Equal(new Rectangle(10, 10, 50, 30), area.GraphicsList[1].GetBoundingBox());
            area.Undo();
            Assert.Equal(1, area.GraphicsList.Count);
            // The two redos bring back the text and replay the move, but not the resize.
            area.Redo();
            area.Redo();
            Assert.Equal(2, area.GraphicsList.Count);
            Assert.Equal(new Rectangle(25, 25, 50, 30), area.GraphicsList[1].GetBoundingBox());
            // The object restored by redo carries the rectangle's ID, which is how it is matched
            // to the one drawn.
            Assert.Equal(rect.ID, area.GraphicsList[1].ID);
        }

        [Fact]
        public void CtrlClickAddsToTheSelectionAndTheRubberBandSelectsWhatItTouches()
        {
            // After the three draws the list holds c, b, a in that order, since each new object
            // goes to index 0.
            DrawObject a = Draw("Rectangle", 10, 10, 40, 30);
            DrawObject b = Draw("Ellipse", 60, 10, 90, 30);
            DrawObject c = Draw("Rectangle", 10, 100, 40, 130);

            // A plain click on a at (20, 20) selects it alone. The Ctrl click on b at (75, 20)
            // then adds b without dropping a.
            Drag(20, 20, 20, 20);
            SetCtrl(true);
            Drag(75, 20, 75, 20);
            SetCtrl(false);
            // Selection lists objects in list order, b before a, while GetFirstSelected still
            // returns a, the one picked first.
            Assert.Equal(new[] { b, a }, area.GraphicsList.Selection);
            Assert.Same(a, area.GraphicsList.GetFirstSelected());
            // A click without Ctrl on one of them keeps the selection, for moving it together.
            Drag(20, 20, 25, 25);
            // The 5 by 5 drag moved both selected objects: b from (60, 10) to (65, 15) and a from
            // (10, 10) to (15, 15).
            Assert.Equal(new Point(65, 15), area.GraphicsList[1].GetBoundingBox().Location);
            Assert.Equal(new Point(15, 15), area.GraphicsList[2].GetBoundingBox().Location);

            // The band from (0, 90) to (50, 110) touches only c, which spans y 100 to 130, and
            // replaces the earlier selection.
            Drag(0, 90, 50, 110);
            Assert.Equal(new[] { area.GraphicsList[0] }, area.GraphicsList.Selection);
            Assert.Equal(c.ID, area.GraphicsList.GetFirstSelected().ID);
        }

        [Fact]
        public void AlignLeftAndSameWidthFollowTheFirstSelectedObject()
        {
            // The first rectangle is (30, 10, 60, 30) and the second is (10, 60, 20, 20). The
            // first is clicked and the second is then Ctrl-clicked, so the first becomes the
            // reference for alignment.
            DrawObject first = Draw("Rectangle", 30, 10, 90, 40);
            Draw("Rectangle", 10, 60, 30, 80);
            Drag(50, 20, 50, 20);
            SetCtrl(true);
            Drag(20, 70, 20, 70);
            SetCtrl(false);

            area.AlignLeft();
            // AlignLeft moves the second rectangle's left edge from 10 to 30. SameWidth then gives
            // it the first rectangle's width of 60, and the first rectangle itself doesn't change.
            Assert.Equal(new Rectangle(30, 60, 20, 20), area.GraphicsList[0].GetBoundingBox());
            area.SameWidth();
            Assert.Equal(new Rectangle(30, 60, 60, 20), area.GraphicsList[0].GetBoundingBox());
            Assert.Equal(new Rectangle(30, 10, 60, 30), first.GetBoundingBox());

            // Each alignment command is one undo step, so two undos restore (10, 60, 20, 20).
            area.Undo();
            area.Undo();
            Assert.Equal(new Rectangle(10, 60, 20, 20), area.GraphicsList[0].GetBoundingBox());

            // Equal vertical spacing from a top edge at 0: heights 10, 30 and 20 over 0 to 80
            // leave gaps of 10, so the middle one starts at 20.
            Draw("Rectangle", 100, 0, 120, 10);
            area.SelectAll();
            area.SpaceDown();
            // After SelectAll the list holds the new rectangle, then the second and then the
            // first, so index 2 is the first rectangle, which is 30 high.
            Assert.Equal(new Rectangle(30, 20, 60, 30), area.GraphicsList[2].GetBoundingBox());
        }

        [Fact]
        public void DeleteAndAPropertyChangeAreUndoneAndRedone()
        {
            DrawObject text = Draw("Text", 10, 10, 10, 10);
            Draw("Rectangle", 10, 60, 40, 80);
            // The click at (20, 70) selects only the rectangle, so deleting leaves the text in
            // place.
            Drag(20, 70, 20, 70);
            area.DeleteSelection();
            // The IDs of all listed objects are collected, so the check covers both what was
            // removed and what stayed.
            Assert.Equal(new[] { text.ID }, Enumerable.Range(0, area.GraphicsList.Count).Select(i => area.GraphicsList[i].ID));

            area.Undo();
            Assert.Equal(2, area.GraphicsList.Count);
            // Undo puts the rectangle back at index 0 with its box (10, 60, 30, 20) unchanged.
            Assert.Equal(new Rectangle(10, 60, 30, 20), area.GraphicsList[0].GetBoundingBox());
            area.Redo();
            Assert.Equal(1, area.GraphicsList.Count);

            // The property window sends each change as a key and a value.
            Drag(15, 12, 15, 12);
            // The text is clicked first so the property changes go to it, and its width before the
            // change is kept for comparison.
            int width = area.GraphicsList[0].GetBoundingBox().Width;
            // Each ApplyProperties call is its own undo step: one replaces the data source list
            // with a single fixed value, the other sets a 14 point font. Together they widen the
            // text's box.
            area.ApplyProperties("DataSourceList", new List<Dictionary<string, string>> { new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", "A much longer line of text" } } });
            area.ApplyProperties("Font", new Font("Arial", 14f));
            Assert.True(area.GraphicsList[0].GetBoundingBox().Width > width);
            area.Undo();
            area.Undo();
            // After both undos the text has its starting content and its original width again.
            Assert.Equal("Label Designer", DrawToolLib.Hepler.UtilsHelper.GetFirstValue(area.GraphicsList[0].DataSourceList));
            Assert.Equal(width, area.GraphicsList[0].GetBoundingBox().Width);
            // One redo replays only the data change, not the font.
            area.Redo();
            Assert.Equal("A much longer line of text", DrawToolLib.Hepler.UtilsHelper.GetFirstValue(area.GraphicsList[0].DataSourceList));
        }

        [Fact]
        public void AnAutoWrappedTextBreaksBeforeALineGetsWiderThanTheWrapWidth()
        {
            using (Bitmap page = new Bitmap(300, 200))
            using (Graphics g = Graphics.FromImage(page))
            using (Font font = new Font(FontFamily.GenericSansSerif, 20))
            {
                g.Clear(Color.White);
                // Draws the 26 letters at 20 points with wrapping turned on and 100 as the wrap
                // width; the other arguments are zero or false.
                new DrawWinText().DrawPackage(g, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", font, 0, 0, 0, true, 100, 0, 0, 0, false, false);
                // Finds the rightmost column that holds any dark pixel (red below 128). The ink
                // must stop by x 100 and still reach past 50, which shows that text was drawn and
                // then wrapped.
                int inkRight = Enumerable.Range(0, page.Width).Last(x => Enumerable.Range(0, page.Height).Any(y => page.GetPixel(x, y).R < 128));
                Assert.InRange(inkRight, 50, 100);
            }
        }

        [Fact]
        public void ATableOfOneRowOrOneColumnKeepsItsCellsInsideItsRectangle()
        {
            // Every shape is drawn in the same area, so later tables land at index 0 over earlier
            // ones. Each table is therefore taken from Draw's result.
            foreach (var shape in new[] { (rows: 1, columns: 3), (rows: 3, columns: 1), (rows: 1, columns: 1) })
            {
                DrawTable table;
                using (AnswerOK<FrmDrawTable>(dialog =>
                {
                    // Sets the dialog's private row and column counters before the answerer
                    // accepts it.
                    foreach (var count in new[] { ("nudRows", shape.rows), ("nudColumns", shape.columns) })
                        ((NumericUpDown)typeof(FrmDrawTable).GetField(count.Item1, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Value = count.Item2;
                }))
                    table = (DrawTable)Draw("Table", 10, 10, 130, 50);
                // There is one cell entry for each row and column: 3 entries for 1 by 3, 3 for 3
                // by 1 and 1 for 1 by 1.
                Assert.Equal(shape.rows * shape.columns, table.dicTabInfo.Count);
                foreach (DrawToolLib.Hepler.TableInfo cell in table.dicTabInfo.Values)
                {
                    // Cell rectangles are relative to the table, so their right and bottom edges
                    // are compared with the table's width and height. A lone row must span the
                    // full height, and a lone column the full width.
                    Assert.True(cell.Rec.Right <= table.Rectangle.Width && cell.Rec.Bottom <= table.Rectangle.Height, cell.Rec.ToString());
                    if (shape.rows == 1) Assert.Equal(table.Rectangle.Height, cell.Rec.Height);
                    if (shape.columns == 1) Assert.Equal(table.Rectangle.Width, cell.Rec.Width);
                }
                // Deleting the only row or the only column is refused.
                table.RecordClick(area, new Point(15, 15));
                // RecordClick picks the cell under (15, 15), and assigning OperationType carries
                // out the operation on it. The count checked right after therefore shows that
                // nothing was removed.
                table.OperationType = shape.rows == 1 ? 4 : 5;
                Assert.Equal(shape.rows * shape.columns, table.dicTabInfo.Count);
            }
        }

        [Fact]
        public void TableCellsMergeOverAMergedCellAndItsLinesScaleWithIt()
        {
            // The default table has three rows and three columns over (10, 10, 130, 70), so its
            // cells are 40 wide and 20 high.
            DrawTable table;
            using (AnswerOK<FrmDrawTable>())
                table = (DrawTable)Draw("Table", 10, 10, 130, 70);
            // The top row's first two cells merged, then a cell below picked before the merged one.
            table.RecordClick(area, new Point(20, 15));
            table.RecordClick(area, new Point(60, 15));
            // The clicks at (20, 15) and (60, 15) picked the first two top cells. Setting
            // OperationType to 0 merges them, which leaves 8 entries.
            table.OperationType = 0;
            table.RecordClick(area, new Point(20, 35));
            table.RecordClick(area, new Point(20, 15));
            table.OperationType = 0;
            // Merging the cell at (20, 35) with the two-wide merged cell covers a 2 by 2 block.
            // Four cells become one entry, so 9 − 4 + 1 = 6 remain, and the largest key counts 4
            // cells.
            Assert.Equal(6, table.dicTabInfo.Count);
            Assert.Equal(4, table.dicTabInfo.Keys.Max(k => k.Count));

            // Twice as wide: the column lines at 40 and 80 go to 80 and 160.
            table.MoveHandleTo(new Point(250, 70), 5);
            Assert.Equal(new[] { 80f, 160f }, table.dicLineLocW.Keys.OrderBy(k => k));

            // A turned table that is deleted comes back turned on Undo.
            table.AngleRound = 90;
            area.SelectAll();
            area.DeleteSelection();
            area.Undo();
            Assert.Equal(90, ((DrawTable)area.GraphicsList[0]).AngleRound);
        }

        [Fact]
        public void CopiedObjectsPasteOnTopAsNewObjectsAndPasteIsUndone()
        {
            Draw("Rectangle", 10, 10, 40, 30);
            DrawObject code = Draw("GeneralBarCode", 60, 60, 60, 60);
            area.SelectAll();
            // Copy and paste work on the whole selection. The pasted objects go to the front of
            // the list and become the new selection.
            area.CopySelection();
            area.PasteSelection();

            Assert.Equal(4, area.GraphicsList.Count);
            // Index 0 holds the barcode's copy and index 1 the rectangle's copy, so the pasted
            // pair keeps its stacking above the originals.
            DrawObject pasted = area.GraphicsList[0];
            Assert.IsType<DrawLibrary>(pasted);
            Assert.NotEqual(code.ID, pasted.ID);
            Assert.Equal(code.GetBoundingBox(), pasted.GetBoundingBox());
            // 123456789 is the data a new barcode starts with, so this shows the copy carried the
            // data over.
            Assert.Equal("123456789", ((DrawLibrary)pasted).GetData());
            Assert.Equal(2, area.GraphicsList.SelectionCount);
            Assert.IsType<DrawRectangle>(area.GraphicsList[1]);
            // A single undo removes both pasted objects together.
            area.Undo();
            Assert.Equal(2, area.GraphicsList.Count);

            // Two tables copied together each paste with their own cells.
            DrawTable[] tables = new DrawTable[2];
            using (AnswerOK<FrmDrawTable>())
                for (int i = 0; i < 2; i++)
                {
                    tables[i] = (DrawTable)Draw("Table", 10, 100 + i * 60, 130, 140 + i * 60);
                    // Each table's first cell gets its own text, so every copy can be matched to
                    // its source.
                    tables[i].dicTabInfo.Values.First().Text = "table " + i;
                }
            area.SelectAll();
            area.CopySelection();
            area.PasteSelection();
            foreach (DrawTable original in tables)
            {
                // A copy is identified as the only other table with the same bounding box, since
                // paste puts copies in the same place; Single fails if two tables match.
                DrawTable copy = (DrawTable)Enumerable.Range(0, area.GraphicsList.Count).Select(i => area.GraphicsList[i])
                    .Single(o => o is DrawTable && o.ID != original.ID && o.GetBoundingBox() == original.GetBoundingBox());
                Assert.Equal(original.dicTabInfo.Values.First().Text, copy.dicTabInfo.Values.First().Text);
                // NotSame shows that each copy owns its own cell dictionary, so editing one
                // table's cells leaves the other's alone.
                Assert.NotSame(original.dicTabInfo, copy.dicTabInfo);
            }
        }

        [Fact]
        public void LockedObjectsStayWhereTheyAre()
        {
            DrawObject rect = Draw("Rectangle", 10, 10, 40, 30);
            // The lock command is a private context menu item of DrawArea. PerformClick toggles
            // Lock on the selected rectangle.
            ToolStripMenuItem lockItem = (ToolStripMenuItem)typeof(DrawArea).GetField("LockToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(area);
            lockItem.PerformClick();
            Assert.True(rect.Lock);

            // A drag from inside the rectangle, a 5 by 5 MoveObject and a drag on the resize
            // handle all leave the locked box at (10, 10, 30, 20).
            Drag(20, 20, 50, 50);
            area.MoveObject(5, 5);
            // On the resize handle, inside the rectangle.
            Drag(39, 29, 80, 80);
            Assert.Equal(new Rectangle(10, 10, 30, 20), rect.GetBoundingBox());

            // A second click unlocks the rectangle, after which the same MoveObject call moves it.
            lockItem.PerformClick();
            area.MoveObject(5, 5);
            Assert.Equal(new Rectangle(15, 15, 30, 20), rect.GetBoundingBox());
        }

        private static string Xml(DrawArea drawArea)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                drawArea.Save2XML(stream);
                // The save time differs from one save to the next, so it is cut out before two
                // documents are compared as text.
                return Regex.Replace(Encoding.UTF8.GetString(stream.ToArray()), "<SaveTime>.*?</SaveTime>", "");
            }
        }

        [Fact]
        public void ALabelOfEveryKindSavedAsXmlLoadsBackTheSame()
        {
            DrawOneOfEach();
            // The page unit is switched to inches before saving, so the unit setting is saved and
            // loaded as well.
            area.pictureArea.PageSetting.Unit = "Inch";
            area.Refresh();
            string saved = Xml(area);

            using (Form other = new Form { ClientSize = new Size(700, 600) })
            {
                // The second area has its own form, so loading starts from an empty canvas that
                // shares nothing with the first.
                DrawArea loaded = NewArea(other);
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(saved)))
                    loaded.LoadFromXML(stream);
                loaded.Refresh();
                Assert.Equal(Tools.Length, loaded.GraphicsList.Count);
                // Saving the loaded label must give exactly the saved text, which checks every
                // object kind and its settings at once.
                Assert.Equal(saved, Xml(loaded));
                // Loading a file adds no undo steps.
                Assert.False(loaded.CanUndo);
            }
        }

        [Fact]
        public void EveryObjectDrawsItselfIntoABitmap()
        {
            List<DrawObject> made = DrawOneOfEach();
            // The selection is cleared first, so selection handles don't account for the dark
            // pixels.
            area.GraphicsList.UnselectAll();
            foreach (DrawObject o in made)
            {
                Rectangle box = o.GetBoundingBox();
                using (Bitmap bitmap = new Bitmap(300, 300))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        o.Draw(g, 0);
                    }
                    int dark = 0;
                    // Scans the box grown by one pixel at the left and top and taken inclusively
                    // at the right and bottom, clipped to the 300 by 300 bitmap. It counts pixels
                    // whose brightness is under 0.6.
                    for (int x = Math.Max(0, box.Left - 1); x <= box.Right && x < 300; x++)
                        for (int y = Math.Max(0, box.Top - 1); y <= box.Bottom && y < 300; y++)
                            if (bitmap.GetPixel(x, y).GetBrightness() < 0.6f)
                                dark++;
                    Assert.True(dark > 0, o.GetType().Name + " drew nothing in " + box);
                }
            }
        }

        [Fact]
        public void ABarcodeThatCantHoldItsDataShowsTheErrorMarkAndAQRCodeReportsIt()
        {
            // A click places a barcode with its starting data. Switching it to EAN-13 gives it
            // data that type cannot encode.
            DrawLibrary barcode = (DrawLibrary)Draw("GeneralBarCode", 10, 10, 10, 10);
            area.ApplyProperties("Type", TYPE.EAN13);
            using (Bitmap picture = new Bitmap(300, 300))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    barcode.Draw(g, 0);
                Rectangle box = barcode.GetBoundingBox();
                bool red = false;
                // The error mark is found as any strongly red pixel inside the barcode's box: red
                // over 200 and green under 80.
                for (int x = box.Left; x < box.Right; x++)
                    for (int y = box.Top; y < box.Bottom; y++)
                        red |= picture.GetPixel(x, y).R > 200 && picture.GetPixel(x, y).G < 80;
                Assert.True(red);
            }

            DrawQRCode qrCode = (DrawQRCode)Draw("QRCode", 150, 10, 150, 10);
            // The old image is kept so the test can check that the failed change still replaced
            // the QR code's image.
            Bitmap before = qrCode.Image;
            // The catcher collects message box texts instead of showing them. A 4000-digit text in
            // a Data Matrix is reported with _TSDDNMTBCR.
            using (DataSourceManagerTests.MessageBoxCatcher messages = new DataSourceManagerTests.MessageBoxCatcher())
            {
                area.ApplyProperties("QRCodeType", "DATA_MATRIX");
                area.ApplyProperties("DataSourceList", new List<Dictionary<string, string>> { new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", new string('7', 4000) } } });
                Assert.Contains(PublicLanguage._TSDDNMTBCR, messages.Texts);
            }
            Assert.NotSame(before, qrCode.Image);
            // The bounding box takes the new image's size.
            Assert.Equal(qrCode.Image.Size, qrCode.GetBoundingBox().Size);
        }

        [Fact]
        public void ALineAndABarcodeBecomeZplInPrinterDots()
        {
            DrawObject line = Draw("LineHorizontal", 10, 20, 110, 20);
            DrawObject code = Draw("GeneralBarCode", 40, 40, 40, 40);
            // 31.7 / 8 page units a millimetre; 203 dots an inch is 8 dots a millimetre.
            Assert.Equal("^FO20,40^GB202,2,2^FS", line.Translate2ZPL(203));
            Assert.Equal("^FO81,81^BY2^BCN,91,Y,N,N^FD123456789^FS", code.Translate2ZPL(203));
            // For a PDF417 symbol only the form of the command is checked: a field origin, a
            // module width, the B7 command and some field data.
            DrawQRCode symbol = (DrawQRCode)Draw("QRCode", 40, 100, 40, 100);
            symbol.QRCodeType = "PDF_417";
            Assert.Matches(@"^\^FO\d+,\d+\^BY\d+\^B7N\^FD.+\^FS$", symbol.Translate2ZPL(203));
        }

        [Fact]
        public void APreviewLoadsOneRecordPerSerialNumberWithTheFixedTextInEach()
        {
            DrawObject serial = Draw("Text", 10, 10, 10, 10);
            // The text's data is a fixed prefix followed by a serial that starts at 008, steps by
            // 2 and runs for 3 labels.
            area.ApplyProperties("DataSourceList", new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", "No." } },
                new Dictionary<string, string> { { "Type", "2" }, { "FirstValue", "008" }, { "AddedValue", "2" }, { "Quantity", "3" } }
            });
            DrawObject fixedText = Draw("Text", 10, 60, 10, 60);
            // Runs over the whole list, including the second text, which still has its starting
            // data.
            DrawToolLib.Hepler.UtilsHelper.EnsureDataSourceList1(area.GraphicsList);

            // As the main window's preview loads them.
            List<GraphicsMar> objects = area.GraphicsList;
            DrawToolLib.Hepler.UtilsHelper.LoadDataList(objects);
            // Each record maps an object's ID, as a string, to its text for one label. The serial
            // text joins both of its sources, giving No.008, No.010 and No.012.
            List<Dictionary<string, string>> records = DrawToolLib.Hepler.LoadData.loadGraphicsDatas(objects, "");

            // The record count follows the serial's quantity of 3, and the fixed text repeats in
            // every record.
            Assert.Equal(3, GraphicsMar.DataVolume);
            Assert.Equal(new[] { "No.008", "No.010", "No.012" }, records.Select(r => r[serial.ID.ToString()]));
            Assert.All(records, r => Assert.Equal("Label Designer", r[fixedText.ID.ToString()]));
        }

        [Fact]
        public void RawBytesSentToAPrinterLandInTheSpoolFolder()
        {
            string spool = Path.Combine(Path.GetTempPath(), "drawtoollib-spool-" + Guid.NewGuid().ToString("N"));
            // NORVITRA_SPOOL_DIR points printing at a fresh temp folder. The finally block clears
            // the variable so later tests print as before.
            Environment.SetEnvironmentVariable("NORVITRA_SPOOL_DIR", spool);
            try
            {
                // The bytes only need to be recognisable, so the current object count is wrapped
                // in ZPL start and end commands.
                byte[] zpl = Encoding.ASCII.GetBytes("^XA" + area.GraphicsList.Count + "^XZ");
                Assert.True(PrinterManager.ZebraPrintHelper.SendBytesToPrinter("ZDesigner GK888t", zpl));
                string job = Assert.Single(Directory.GetFiles(spool));
                // The job file is named after the printer, with its space turned into an
                // underscore and more text after it, and it holds the bytes unchanged.
                Assert.StartsWith("ZDesigner_GK888t_", Path.GetFileName(job));
                Assert.Equal(zpl, File.ReadAllBytes(job));
            }
            finally
            {
                Environment.SetEnvironmentVariable("NORVITRA_SPOOL_DIR", null);
            }
        }
    }
}
