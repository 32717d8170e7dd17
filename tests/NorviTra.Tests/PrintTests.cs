/*
 * Tests the print preview, printing and printer-language exports of one label drawn on a live
 * canvas. The constructor draws a text, a barcode, a QR code and a line, binds the first three to
 * columns of a three-row workbook, and points the printer's output at a spool folder through
 * NORVITRA_SPOOL_DIR. OpenPreview writes the print file that DBdata reads, loads the bound rows
 * and shows the preview; each test then sets its rows, copies and printer through private fields
 * and handlers reached by reflection. Jobs reads the spooled jobs back in name order, and Dispose
 * removes the folder and the variable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DrawToolLib;
using MultiLingual;
using NorviTra.AidForm;
using NorviTra.Hepler;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace NorviTra.Tests
{
    /// <summary>
    /// The print preview of a label with text, a barcode, a QR code and a line, the first three bound
    /// to a column of a three-row workbook; the printer's jobs land in a spool folder of the test.
    /// </summary>
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test instance, so jobs from one test never count in another.
        /// </summary>
        private readonly string spool = Path.Combine(Path.GetTempPath(), "norvitra-print-" + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form { ClientSize = new Size(500, 400) };
        private readonly DrawArea area = new DrawArea { Dock = DockStyle.Fill, eventManager = new EventManager() };
        /// <summary>
        /// Set once in the constructor, in drawing order; OpenPreview writes their IDs into the
        /// print file.
        /// </summary>
        private readonly DrawObject text, code, qr, line;
        /// <summary>
        /// The workbook whose sheet Goods gives the three rows: one preview page each.
        /// </summary>
        private readonly string book = DataSourceManagerTests.MakeWorkbook(".xlsx");

        public PrintTests()
        {
            PublicLanguage.GetXMLValue("en-US");
            // Set before any preview opens, so that every job written while the test runs lands in
            // this instance's spool folder.
            Environment.SetEnvironmentVariable("NORVITRA_SPOOL_DIR", spool);
            // Removes any saved PrintWidthWarningIgnore file, so the width test's warning is not
            // skipped.
            File.Delete(Path.Combine(TestSupport.BaseDir, "Config", "PrintWidthWarningIgnore.txt"));
            form.Controls.Add(area);
            area.Initialize();
            form.Show();
            // A 53 x 30 mm label: Dpi / 8 page units a millimetre.
            area.PictureArea.AreaSize = new Size(210, 119);
            // The canvas is laid out for the new size before anything is drawn, so the page points
            // below fall on the page.
            area.AreaSizeChange(area.ClientRectangle);

            text = Bind(Draw("Text", 10, 10, 10, 10), "name", "Apple");
            code = Bind(Draw("GeneralBarCode", 10, 40, 10, 40), "code", "A001");
            qr = Bind(Draw("QRCode", 150, 10, 150, 10), "code", "A001");
            // The line is left unbound, so it is the same on every row.
            line = Draw("LineHorizontal", 10, 105, 190, 105);
        }

        /// <summary>Draws with a tool of the canvas: press, drag and release at page points.</summary>
        private DrawObject Draw(string tool, int x1, int y1, int x2, int y2)
        {
            // The second argument is left empty.
            area.SetActiveTool(tool, "");
            foreach (Tuple<string, int, int> step in new[] { Tuple.Create("Down", x1, y1), Tuple.Create("Move", x2, y2), Tuple.Create("Up", x2, y2) })
            {
                // TrackMouse turns a page point into the control point the mouse handlers expect,
                // so the drawn object ends up at the page coordinates given.
                Point p = area.TrackMouse(new Point(step.Item2, step.Item3));
                // The three steps call the protected OnMouseDown, OnMouseMove and OnMouseUp
                // directly, in that order, with the left button held.
                typeof(Control).GetMethod("OnMouse" + step.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            }
            // GraphicsList[0] is taken as the object just drawn and is still selected, which Bind
            // relies on.
            return area.GraphicsList[0];
        }

        public void Dispose()
        {
            form.Dispose();
            Environment.SetEnvironmentVariable("NORVITRA_SPOOL_DIR", null);
            if (Directory.Exists(spool))
                Directory.Delete(spool, true);
        }

        /// <summary>Binds the (selected) object to a column of the sheet Goods, as its property page does.</summary>
        private DrawObject Bind(DrawObject o, string column, string first)
        {
            // ApplyProperties acts on the selection, so Bind must follow the Draw that made o.
            // QuerySql joins the workbook path and the column with a comma.
            area.ApplyProperties("DataSourceList", new List<Dictionary<string, string>>
            {
                new Dictionary<string, string>
                {
                    { "Type", "1" }, { "FirstValue", first }, { "ColumnName", column }, { "QuerySql", book + "," + column },
                    { "ConnectionStr", book }, { "TableName", "Goods" }, { "ExcelUrl", "" }
                }
            });
            return o;
        }

        /// <summary>
        /// The preview as the main window opens it, past Preview.Save (whose encryption is not
        /// part of this source): the print file it reads is written here and read by DBdata.
        /// </summary>
        private PrintPreview OpenPreview()
        {
            // The Font element is written as escaped text, so the attribute markup does not become
            // child elements of the print file.
            string font = "&lt;Font FontFamily=\"DejaVu Sans\" FontSize=\"9\" FontStyle=\"Regular\" /&gt;";
            string printFile = Path.Combine(TestSupport.BaseDir, "print-test.xml");
            // Each ZD entry carries the ID of a canvas object, which is how the print file's
            // values are matched to the objects when they are drawn. The line has no entry and
            // prints as drawn.
            File.WriteAllText(printFile, "<RPTS>"
                + "<ZD><ZDNM>Text</ZDNM><TYPE>68</TYPE><Id>" + text.ID + "</Id><Data>Apple</Data><StartX>10</StartX><StartY>10</StartY><Font>" + font + "</Font><AngleRound>0</AngleRound></ZD>"
                + "<ZD><ZDNM>Barcode</ZDNM><TYPE>6C</TYPE><Type>GeneralBarcode</Type><Id>" + code.ID + "</Id><Data>A001</Data><StartX>10</StartX><StartY>40</StartY>"
                + "<Width>120</Width><Height>50</Height><BarcodeType>CODE128</BarcodeType><Zoom>3</Zoom><HasLabel>True</HasLabel><DisplaPosition>2</DisplaPosition><Font>" + font + "</Font><AngleRound>0</AngleRound></ZD>"
                + "<ZD><ZDNM>QR</ZDNM><TYPE>7C</TYPE><Type>QRCode</Type><Id>" + qr.ID + "</Id><Data>A001</Data><StartX>150</StartX><StartY>10</StartY>"
                + "<BarcodeType>QR_CODE</BarcodeType><ECLevelBits>M</ECLevelBits><Zoom>2</Zoom><HasLabel>0</HasLabel><Font>" + font + "</Font></ZD>"
                + "</RPTS>");
            // Must run before the data is loaded, as the preview draws from what DBdata has read.
            DBdata.ReadPrt(printFile);

            DrawToolLib.Hepler.UtilsHelper.EnsureDataSourceList1(area.GraphicsList);
            List<GraphicsMar> objects = area.GraphicsList;
            // LoadDataList fills the data list for each object, and loadGraphicsDatas turns it
            // into one record per row. GraphicsMar.DataVolume then holds the row count, 3 here.
            DrawToolLib.Hepler.UtilsHelper.LoadDataList(objects);
            List<Dictionary<string, string>> records = DrawToolLib.Hepler.LoadData.loadGraphicsDatas(objects, "");
            PrintPreview preview = new PrintPreview(area, "goods.ntl")
            {
                tmpallDatas = records,
                dataVolume = GraphicsMar.DataVolume,
                DrawCount = GraphicsMar.DataVolume
            };
            preview.Show(form);
            // Lets the preview finish laying out and paint before the test reads its controls.
            Application.DoEvents();
            return preview;
        }

        private static T Get<T>(PrintPreview preview, string name)
        {
            // Reads a private control of the preview. A wrong name throws NullReferenceException,
            // because GetField returns null.
            return (T)typeof(PrintPreview).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview);
        }

        /// <summary>Runs a button's handler as its click does.</summary>
        private static void Click(PrintPreview preview, string handler)
        {
            typeof(PrintPreview).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, new object[] { null, EventArgs.Empty });
        }

        /// <summary>The PDF that CUPS's PDF printer has written into folder since before, once it is whole.</summary>
        internal static string PrintedPdf(string folder, string[] before)
        {
            string pdf = null;
            // Polls every 100 ms, up to 300 times (about 30 s), for a file that is new against
            // before. The extra 500 ms wait then gives the printer time to finish writing it.
            for (int i = 0; i < 300 && pdf == null; i++)
            {
                Thread.Sleep(100);
                pdf = Directory.Exists(folder) ? Directory.GetFiles(folder).Except(before).FirstOrDefault() : null;
            }
            Assert.NotNull(pdf);
            Thread.Sleep(500);
            return pdf;
        }

        private static bool Same(Bitmap a, Bitmap b)
        {
            // Compares every pixel, after the size. A different size is never the same.
            if (a.Size != b.Size)
                return false;
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        private string[] Jobs()
        {
            // Ordinal order by name gives the jobs in the order the test counts them. A missing
            // folder means no jobs.
            return Directory.Exists(spool) ? Directory.GetFiles(spool).OrderBy(f => f, StringComparer.Ordinal).Select(File.ReadAllText).ToArray() : new string[0];
        }

        [Fact]
        public void ThePreviewShowsALabelARowAndPrintsTheChosenRowsAndCopies()
        {
            using (PrintPreview preview = OpenPreview())
            {
                // One page for each of the workbook's three rows, as the "1-3" rows box shows.
                Assert.Equal(3, preview.PageCount);
                Assert.Equal("1-3", Get<TextBox>(preview, "txtRows").Text);
                Assert.Equal("1 / 3 " + PublicLanguage._Page, Get<Label>(preview, "lblPage").Text);
                // Each row gives a different label, which shows the bound values change from page
                // to page.
                Bitmap[] labels = Enumerable.Range(0, 3).Select(p => preview.RenderPage(p, 1, true)).ToArray();
                Assert.False(Same(labels[0], labels[1]));
                Assert.False(Same(labels[1], labels[2]));
                // The print file's values stand in the canvas' objects only while drawn.
                Assert.Equal(new Point(10, 10), text.GetBoundingBox().Location);

                // Rows and copies in the data table: the second row left out, the third twice.
                using (Timer timer = new Timer { Interval = 100 })
                {
                    // The data dialog is modal, so this timer's ticks run inside its message loop.
                    // They untick row 2, set row 3 to 2 copies and confirm, which closes the
                    // dialog and lets the click return.
                    timer.Tick += (s, e) =>
                    {
                        foreach (SelectData dialog in Application.OpenForms.OfType<SelectData>().ToList())
                        {
                            DataGridView grid = (DataGridView)typeof(SelectData).GetField("DgvTableContain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                            grid.Rows[1].Cells["CheckBoxColumn"].Value = false;
                            grid.Rows[2].Cells["CopyColumn"].Value = "2";
                            typeof(SelectData).GetMethod("BtnConfirm_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                        }
                    };
                    timer.Start();
                    // The timer is disposed after the click returns, so it cannot act on a later
                    // dialog.
                    Click(preview, "btnSelectData_Click");
                }
                Assert.Equal("1,3", Get<TextBox>(preview, "txtRows").Text);
                // Still 3 pages: row 1, then row 3 twice. The third page matches the earlier
                // render of row 3.
                Assert.Equal(3, preview.PageCount);
                Assert.True(Same(labels[2], preview.RenderPage(2, 1, true)));

                Get<TextBox>(preview, "txtRows").Text = "1-2";
                Get<NumericUpDown>(preview, "nudCopies").Value = 2;
                Get<ComboBox>(preview, "cboPrinter").Text = "ZDesigner GK888t";
                Click(preview, "btnPrint_Click");
                // Rows 1-2 with 2 copies each: 2 × 2 = 4 labels to draw.
                Assert.Equal(4, preview.DrawCount);
                Assert.Equal(DialogResult.OK, preview.DialogResult);
            }

            // One ZPL graphic a label, 53 mm at 203 dpi: 53 bytes a row.
            string[] jobs = Jobs();
            Assert.Equal(4, jobs.Length);
            // The same number appears as the total and the byte count. 53 mm × 203 / 25.4 ≈ 424
            // dots, and 424 / 8 = 53 bytes a row.
            Assert.All(jobs, j => Assert.Matches(@"^\^XA\^PON\^FO0,0\^GFA,(\d+),\1,53,[0-9A-F]+\^FS\^XZ$", j));
            // Copies come out next to each other: row 1 twice, then row 2 twice.
            Assert.Equal(jobs[0], jobs[1]);
            Assert.Equal(jobs[2], jobs[3]);
            Assert.NotEqual(jobs[0], jobs[2]);
            Assert.Equal("ZDesigner GK888t", area.CurrentPrinter.Name);
        }

        [Fact]
        public void TheRowsBoxKeepsARunThatEndsBeforeTheLastRow()
        {
            // Rows 1 and 2 on and row 3 off give the run "1-2", not an open-ended range.
            Assert.Equal("1-2", PrintDataSelectionHelper.FormatRowScope(new[] { true, true, false }));
        }

        [Fact]
        public void APrintersSettingsChangedTwiceAreReadBackAsLastSaved()
        {
            // Two writes under one printer name; only the second is read back.
            PrinterSettingsStore.Write("Settings test printer", "first");
            PrinterSettingsStore.Write("Settings test printer", "second");
            Assert.Equal("second", PrinterSettingsStore.Read("Settings test printer"));
        }

        [Fact]
        public void AnRfidLabelIsPrintedWithTheWriteOfItsTagAfterTheTagSetup()
        {
            // Adds a fourth object, bound to the code column, before the preview is opened.
            Bind(Draw("RFID", 120, 60, 150, 80), "code", "A001");
            using (PrintPreview preview = OpenPreview())
            {
                Get<TextBox>(preview, "txtRows").Text = "3";
                Get<ComboBox>(preview, "cboPrinter").Text = "ZDesigner GK888t";
                Click(preview, "btnPrint_Click");
            }
            // The RFID setup, the print width, then the label's graphic with the row's EPC (hex).
            string[] jobs = Jobs();
            // Row 3 only: one setup job, one print-width job (424 dots, as above) and one label.
            Assert.Equal(3, jobs.Length);
            Assert.StartsWith("^XA^RS8,", jobs[0]);
            Assert.Equal("^XA^PW424^XZ", jobs[1]);
            // The tag write comes after the graphic and before ^XZ, in the same job. The hex data
            // is row 3's value.
            Assert.Matches(@"^\^XA\^PON\^FO0,0\^GFA,[^\^]+\^FS\^RFW,H,2,2,1\^FDC003\^FS\^XZ$", jobs[2]);
        }

        [Fact]
        public void APageWiderThanThePrinterHeadPrintsOnlyWhenTheUserGoesOn()
        {
            // 80 mm across; the TP805's head is 576 dots at 203 dpi, 72 mm.
            area.PictureArea.PageSetting.LabelWidth = 80;
            // 80 mm × 3.96 ≈ 317 units across, wider than the 72 mm head (576 / 203 × 25.4 ≈ 72).
            area.PictureArea.AreaSize = new Size(317, 119);
            // The dialog is found by its title. If the language has no title text, the hard-coded
            // fallback title is used instead.
            string title = string.IsNullOrWhiteSpace(PublicLanguage._PrintWidthWarningTitle) ? "打印宽度提示" : PublicLanguage._PrintWidthWarningTitle;
            // The same print runs twice: Cancel must print nothing, Yes one label.
            foreach (DialogResult answer in new[] { DialogResult.Cancel, DialogResult.Yes })
            {
                List<string> asked = new List<string>();
                using (PrintPreview preview = OpenPreview())
                using (Timer timer = new Timer { Interval = 100 })
                {
                    // The warning is modal; the timer records its message and answers it by
                    // setting DialogResult, which closes it.
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Text == title).ToList())
                        {
                            asked.Add(dialog.Controls.OfType<Label>().Single().Text);
                            dialog.DialogResult = answer;
                        }
                    };
                    timer.Start();
                    // Row 2 alone, so one label is printed when the user goes on.
                    Get<TextBox>(preview, "txtRows").Text = "2";
                    Get<ComboBox>(preview, "cboPrinter").Text = "TP805";
                    Click(preview, "btnPrint_Click");
                }
                // The warning is asked once per print, and its text names the 72 mm head width.
                Assert.Single(asked);
                Assert.Contains("72", asked[0]);
                Assert.Equal(answer == DialogResult.Yes ? 1 : 0, Jobs().Length);
            }
        }

        [Fact]
        public void AnotherPrinterGetsThePagesThroughThePrintSystem()
        {
            // The printer "PDF" of CUPS (cups-pdf, set up by .ci/cups) writes into ~/PDF.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Files already there are remembered, so only the new PDF is taken.
            string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            using (PrintPreview preview = OpenPreview())
            {
                Get<TextBox>(preview, "txtRows").Text = "1,3";
                Get<ComboBox>(preview, "cboPrinter").Text = "PDF";
                Click(preview, "btnPrint_Click");
                Assert.Equal(DialogResult.OK, preview.DialogResult);
            }
            string pdf = PrintedPdf(folder, before);
            // Rows 1 and 3 make two PDF pages, counted by their /Type /Page entries read as
            // Latin-1 bytes.
            Assert.Equal(2, Regex.Matches(File.ReadAllText(pdf, Encoding.GetEncoding("iso-8859-1")), @"/Type\s*/Page\b").Count);
            // A printer reached through the print system writes nothing to the spool folder.
            Assert.Empty(Jobs());
            File.Delete(pdf);
        }

        [Fact]
        public void TsplAndCpclExportsWriteACommandForEachObject()
        {
            // Worked size: the ellipse spans 13 × 10 page units. At 203 / 25.4 ÷ 3.96 ≈ 2.02 dots
            // a unit, that is about 26 × 20 dots, and 26 dots take 4 bytes a row.
            Draw("Ellipse", 100, 60, 113, 70);
            DrawToolLib.Hepler.UtilsHelper.EnsureDataSourceList1(area.GraphicsList);
            DocManager docManager = new DocManager(form);
            // SaveDocumen writes the canvas through this handler, which Save2XML serves.
            docManager.SaveEvent += (s, e) => area.Save2XML(e.SerializationStream);

            // As ExportTSPL_Click and ExportCPCL_Click, once the file is chosen.
            string tspl = Path.Combine(spool, "goods.txt");
            // The spool folder may not exist yet; the saved files go there.
            Directory.CreateDirectory(spool);
            Assert.True(docManager.SaveDocumen(SaveType.Save, ref tspl, "", ".txt"));
            Assert.True(ConvertTOTSPL.TXT(tspl, area.PictureArea.rotion));
            // ConvertTOTSPL writes beside the program; under the test that is the test host's folder.
            string written = Application.StartupPath + @"\temp\goods.txt";
            string[] commands = File.ReadAllLines(written, Encoding.GetEncoding("gb2312"));
            // The ellipse, 26 by 20 dots, goes as a picture: BITMAP with its width in bytes and its
            // height, then its rows as raw bytes, 0 bits printed.
            string raw = Encoding.GetEncoding("iso-8859-1").GetString(File.ReadAllBytes(written));
            // The arguments after the position are 4 bytes wide, 20 rows high and mode 0, then the
            // raw bits.
            Match bitmap = Regex.Match(raw, @"BITMAP \d+,\d+,4,20,0,");
            Assert.True(bitmap.Success);
            // 4 × 20 = 80 bytes of picture. At least one byte is not 0xFF, so the ellipse prints
            // some dots.
            string rows = raw.Substring(bitmap.Index + bitmap.Length, 4 * 20);
            Assert.Contains(rows, c => c != '\xff');
            // The raw bytes end exactly where the next line begins, which shows the stated size
            // matches the bytes written.
            Assert.StartsWith(Environment.NewLine, raw.Substring(bitmap.Index + bitmap.Length + 4 * 20));
            File.Delete(written);
            Assert.Equal("SIZE 53 mm,30 mm", commands[0]);
            Assert.Equal("GAP 0 mm,0 mm", commands[1]);
            // The same ≈2.02 dots a unit: the line at y 105 goes to 212, and its 180 units across
            // give 363 dots.
            Assert.Contains(commands, c => c.StartsWith("TEXT 22, 20,") && c.EndsWith(",\"Apple\""));
            Assert.Contains(commands, c => c.StartsWith("BARCODE 20, 81, \"128 (Subset B)\",") && c.EndsWith("\"A001\""));
            Assert.Contains(commands, c => Regex.IsMatch(c, @"^QRCODE 303,20,[LMQH],\d+,[AM],0,M[12],S[0-8],""A001""$"));
            Assert.Contains("BAR 20,212,363,2", commands);

            string cpcl = Path.Combine(spool, "goods.hpj");
            Assert.True(docManager.SaveDocumen(SaveType.Save, ref cpcl, "", ".hpj"));
            ConvertTOCPCL.TOTxt(cpcl);
            commands = File.ReadAllLines(cpcl);
            // The CPCL size line keeps a trailing space, so the comparison includes it.
            Assert.Equal("SIZE 53 mm,30 mm ", commands[0]);
            Assert.Equal("CLS", commands[1]);
            Assert.Contains(commands, c => c.StartsWith("B A5 ") && c.EndsWith(" 20 81 A001"));
            Assert.Contains(commands, c => c.StartsWith("21 303 20 1;") && c.EndsWith(";A001"));
            // The line ends at x 20 + 363 = 383, the same dots as the TSPL bar.
            Assert.Contains("GW 20,212,383,212,2", commands);
            // The CPCL file ends with the print command.
            Assert.Equal("PRINT 1,1", commands.Last());
        }
    }
}
