/*
 * Tests the main window's dialogs from start to finish: the update check against a local
 * update.json, AI picture recognition and its use count, the splash screen, preview data parsing
 * and CPCL export. It also covers document printing of pictures, text and PDF files, the title bar
 * buttons and the jump-to list. Modal dialogs are driven by Script, whose When steps act on the
 * next shown form of a type, in the order they are queued, optionally once a condition holds;
 * PickFile answers a file dialog the same way. MessageBoxCatcher collects message box texts, and
 * FileRestorer puts back files that a test rewrites, such as update.json and the language file
 * that holds the version number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DockForms;
using DrawToolLib;
using MultiLingual;
using NorviTra.AidForm;
using NorviTra.Hepler;
using NorviTra.SplashScreen;
using PublicTool.Forms;
using PublicTool.PDF.Forms;
using PublicTool.HeplerClass;
using Xunit;

namespace NorviTra.Tests
{
    /// <summary>The update check, AI recognition, splash screen and the helpers of preview and export.</summary>
    public class MainDialogsTests
    {
        public MainDialogsTests()
        {
            // The English strings and localisation are loaded so the exact dialog texts asserted
            // below match.
            PublicLanguage.GetXMLValue("en-US");
            Localization.Load("en-US");
            // Only the read of OnlineServer.Url matters here; the value it returns is discarded.
            string server = OnlineServer.Url;
        }

        private static void Newest(string version, bool force)
        {
            // Writes update.json with the given version and with is_force as lower-case true or
            // false, plus a fixed download path and change text.
            File.WriteAllText(Path.Combine(OnlineServer.DataDir, "update.json"), "{ \"version\": \"" + version + "\", \"is_force\": \"" + force.ToString().ToLower() + "\", \"url\": \"files/update/setup.exe\", \"content\": \"What changed\" }");
        }

        [Fact]
        public void UpdateDialogShowsTheServersVersionAndWhetherItIsForced()
        {
            using (new TestSupport.FileRestorer(Path.Combine(OnlineServer.DataDir, "update.json")))
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "Lang", "Default.dll")))
            {
                UpdateJson.ReturnUpdateJson info;
                // Sets the installed version in the language file to V1.0.9, the base that every
                // newest version below is compared with.
                XmlHelper<object>.Update(Path.Combine(TestSupport.BaseDir, "Lang", "Default.dll"), "Default", "VersionNumber", "V1.0.9");

                Newest("V1.0.9", false);
                // Equal versions mean there is no update, so GetVersionNoUID answers false.
                Assert.False(Update.GetVersionNoUID("en", out info));
                using (UpdateDialog latest = new UpdateDialog("en", true))
                {
                    // Opened with true, the dialog still shows itself to say the version is
                    // current; opened with false, it does not show.
                    Assert.True(latest.ShouldDisplay);
                    Assert.Equal("You are already using the latest version. (Latest version: V1.0.9)", Script.Get<Label>(latest, "lbVersion").Text);
                }
                using (UpdateDialog quiet = new UpdateDialog("en", false))
                    Assert.False(quiet.ShouldDisplay);

                // Versions compare part by part as numbers: 1.0.10 is newer than 1.0.9.
                Newest("V1.0.10", false);
                Assert.True(Update.GetVersionNoUID("en", out info));
                // An optional update shows the skip button, and pressing it ends the dialog with
                // Cancel.
                using (UpdateDialog optional = new UpdateDialog("en", true))
                using (Script script = new Script())
                {
                    script.When<UpdateDialog>(f =>
                    {
                        Assert.Equal("New version found: V1.0.10", Script.Get<Label>(f, "lbVersion").Text);
                        Assert.True(Script.Get<Button>(f, "btnNotUpdated").Visible);
                        Script.Click(f, "btnNotUpdated_Click");
                    });
                    Assert.Equal(DialogResult.Cancel, optional.ShowDialog());
                }

                Newest("V1.0.10", true);
                using (UpdateDialog forced = new UpdateDialog("en", true))
                using (Script script = new Script())
                {
                    // A forced update hides the skip button, and Close doesn't end the dialog: the
                    // form stays visible until DialogResult is set to OK.
                    script.When<UpdateDialog>(f =>
                    {
                        Assert.False(Script.Get<Button>(f, "btnNotUpdated").Visible);
                        f.Close();
                        Assert.True(f.Visible);
                        f.DialogResult = DialogResult.OK;
                    });
                    Assert.Equal(DialogResult.OK, forced.ShowDialog());
                }
            }
        }

        [Fact]
        public void AtStartAForcedUpdateComesUpOverTheMainWindowAndAnOptionalOneWaitsForTheUser()
        {
            using (new TestSupport.FileRestorer(Path.Combine(OnlineServer.DataDir, "update.json")))
            using (MainFormTests window = new MainFormTests())
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // main is a private field of the test window, read through Script.Get.
                MainForm main = Script.Get<MainForm>(window, "main");
                List<string> shown = new List<string>();
                // The timer answers every visible UpdateDialog with OK and records its version
                // text, adding ", forced" when the skip button is hidden.
                answer.Tick += (s, e) =>
                {
                    foreach (UpdateDialog dialog in Application.OpenForms.OfType<UpdateDialog>().Where(f => f.Visible).ToList())
                    {
                        shown.Add(Script.Get<Label>(dialog, "lbVersion").Text + (Script.Get<Button>(dialog, "btnNotUpdated").Visible ? "" : ", forced"));
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                answer.Start();
                // As the timer that AutomaticDetection sets at start ticks.
                Newest("V9.0.0", false);
                // StartupUpdateTimer_Tick is called directly. With an optional V9.0.0 no dialog
                // comes up, and with a forced one exactly one does.
                Script.Click(main, "StartupUpdateTimer_Tick");
                Assert.Empty(shown);
                Newest("V9.0.0", true);
                Script.Click(main, "StartupUpdateTimer_Tick");
                Assert.Equal(new[] { "New version found: V9.0.0, forced" }, shown);
            }
        }

        [Fact]
        public void AiRecognitionMakesALabelFromAPictureUntilTheUsesRunOut()
        {
            // A freshly created account starts with no recognitions used.
            string userId = SignInTests.NewUser();
            string picture = Path.Combine(TestSupport.BaseDir, "ai-picture.png");
            // A blank 320 by 240 picture is enough for recognition to produce a label.
            using (Bitmap bitmap = new Bitmap(320, 240))
                bitmap.Save(picture, ImageFormat.Png);
            AccountUseCount count = UploadTemplate.GetAccountUseCount(userId);
            Assert.Equal(0, count.how_many);

            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (AIRecognitionCheck dialog = new AIRecognitionCheck(false, count.how_many, count.not_member, count.Member, userId))
            using (Script script = new Script())
            {
                // The steps queue in order: press recognise, answer the file dialog with the
                // picture, then close once the first message box has appeared.
                script.When<AIRecognitionCheck>(f => Script.Click(f, "btnRecognition_Click"));
                TemplatesTests.PickFile(script, picture);
                script.When<AIRecognitionCheck>(f => f.Close(), f => boxes.Texts.Count == 1);
                dialog.ShowDialog();

                // The message's second line is the saved label's path: the picture's name with _1
                // added, in the Template\AI folder.
                string saved = boxes.Texts[0].Split('\n')[1];
                Assert.StartsWith("Download successful", boxes.Texts[0]);
                Assert.Equal(Path.Combine(TestSupport.BaseDir, "Template\\AI\\ai-picture_1.xml"), saved);
                Assert.Contains("<LabelWidth>40</LabelWidth>", File.ReadAllText(saved));
                // The dialog's counter and the stored account count both go from 0 to 1.
                Assert.Equal("Free user uses: 1/" + count.not_member, Script.Get<Label>(dialog, "lbUserCount").Text);
            }
            Assert.Equal(1, UploadTemplate.GetAccountUseCount(userId).how_many);

            // Opening the dialog with the used count equal to the free limit makes recognition
            // refuse with _NoCount as the only message.
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (AIRecognitionCheck dialog = new AIRecognitionCheck(false, count.not_member, count.not_member, count.Member, userId))
            using (Script script = new Script())
            {
                script.When<AIRecognitionCheck>(f => { Script.Click(f, "btnRecognition_Click"); f.Close(); });
                dialog.ShowDialog();
                Assert.Equal(new[] { PublicLanguage._NoCount }, boxes.Texts);
            }
        }

        [Fact]
        public void TheMainWindowsAiRecognitionRefusesAFileThatIsNoPictureAndItsLabelOpens()
        {
            string picture = Path.Combine(TestSupport.BaseDir, "ai-main.png"), notes = Path.Combine(TestSupport.BaseDir, "ai-notes.png");
            using (Bitmap bitmap = new Bitmap(240, 160))
                bitmap.Save(picture, ImageFormat.Png);
            File.WriteAllText(notes, "not a picture");
            TemplatesTests.InMainWindow((window, main) =>
            {
                // Signed up before the catcher: the sign-up's own catcher could take this one's boxes.
                Post.CloudUserid = SignInTests.NewUser();
                using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
                {
                    try
                    {
                        using (Script script = new Script())
                        {
                            // The first pick is a text file with a .png name, which is refused
                            // with a message. Once that message is in, the second pick is the real
                            // picture, whose saved path arrives as the second message.
                            script.When<AIRecognitionCheck>(f => Script.Click(f, "btnRecognition_Click"));
                            TemplatesTests.PickFile(script, notes);
                            script.When<AIRecognitionCheck>(f =>
                            {
                                Assert.Equal("Free user uses: 0/3", Script.Get<Label>(f, "lbUserCount").Text);
                                Script.Click(f, "btnRecognition_Click");
                            }, f => boxes.Texts.Count == 1);
                            TemplatesTests.PickFile(script, picture);
                            script.When<AIRecognitionCheck>(f => f.Close(), f => boxes.Texts.Count == 2);
                            // AI_Click is invoked directly, and the queued steps answer everything
                            // it opens.
                            TemplatesTests.Invoke(main, "AI_Click", null, EventArgs.Empty);
                        }
                    }
                    finally
                    {
                        // The cloud user is cleared in finally, so later tests don't run signed
                        // in.
                        Post.CloudUserid = string.Empty;
                    }
                    Assert.Equal("The file is not a picture", boxes.Texts[0]);
                    // The label made from the picture opens in the main window, where its page
                    // width and its single image object are checked.
                    main.OpenTheFile(boxes.Texts[1].Split('\n')[1]);
                }
                DrawArea area = TemplatesTests.Doc(window, main).GetDrawArea();
                Assert.Equal(30, area.PictureArea.PageSetting.LabelWidth);
                Assert.IsType<DrawImage>(area.GraphicsList[0]);
            });
        }

        [Fact]
        public void SplashShowsTheStartUpStatusUntilClosed()
        {
            Splasher.Show(typeof(Yaowi.SplashScreen));
            // The splash updates apart from the test, so the test waits up to 8 seconds for it to
            // be ready. It then polls the status label, and later the disposal, up to 50 times at
            // 50 ms intervals.
            Assert.True(Splasher.WaitUntilReady(8000));
            Splasher.Status = PublicLanguage._Loading;
            // splashForm is Splasher's private static form, read here so its status label can be
            // inspected.
            Form splash = (Form)typeof(Splasher).GetField("splashForm", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            for (int i = 0; i < 50 && splash.Controls["lbStatus"].Text != PublicLanguage._Loading; i++)
                Thread.Sleep(50);
            Assert.Equal(PublicLanguage._Loading, splash.Controls["lbStatus"].Text);

            Splasher.Close();
            for (int i = 0; i < 50 && !splash.IsDisposed; i++)
                Thread.Sleep(50);
            Assert.True(splash.IsDisposed);
        }

        [Fact]
        public void PreviewExpandsFixedValuesAndSerialNumbers()
        {
            // ParseDataSourceList is private and static, so it is called by reflection.
            MethodInfo parse = typeof(Preview).GetMethod("ParseDataSourceList", BindingFlags.NonPublic | BindingFlags.Static);
            Func<Dictionary<string, string>, List<string>> values = source =>
            {
                // args[1] is the list that receives the values, and that same list object is read
                // back after the call. The other arguments are passed as null and 1.
                object[] args = { source, new List<string>(), null, 1, null };
                parse.Invoke(null, args);
                return (List<string>)args[1];
            };

            Assert.Equal(new[] { "Price" }, values(new Dictionary<string, string> { { "Type", "0" }, { "FirstValue", "Price" } }));
            // A serial that starts at 007 with step 3 and quantity 3 yields 007, 010 and 013,
            // keeping the three-digit width.
            Assert.Equal(new[] { "007", "010", "013" }, values(new Dictionary<string, string> { { "Type", "2" }, { "FirstValue", "007" }, { "AddedValue", "3" }, { "Quantity", "3" } }));
        }

        [Fact]
        public void CpclExportWritesEachElementWithItsOwnType()
        {
            // The source template is read from PrintTemplant under the current directory, while
            // the output goes to the path passed to TOTxt.
            string folder = Path.Combine(Environment.CurrentDirectory, "PrintTemplant");
            Directory.CreateDirectory(folder);
            // There are two nodes: the first gives both corners directly, the second gives one
            // corner plus a width and height.
            File.WriteAllText(Path.Combine(folder, "label-cpcl.hpj"),
                "<NorviTraEditForm><SetPageForm><PageSize Height=\"30\" Width=\"40\" /></SetPageForm><Data>"
                + "<Node><__type__>矩形</__type__><x>10</x><y>20</y><final_x>110</final_x><final_y>80</final_y><Thickness>2</Thickness></Node>"
                + "<Node><__type__>圆形</__type__><x>5</x><y>5</y><width>40</width><height>20</height><Thickness>1</Thickness></Node>"
                + "</Data></NorviTraEditForm>");
            string output = Path.Combine(TestSupport.BaseDir, "label-cpcl.hpj");

            ConvertTOCPCL.TOTxt(output);

            string[] lines = File.ReadAllLines(output);
            // The first output line isn't checked. CLS follows it, and PRINT 1,1 ends the file.
            Assert.Equal("CLS", lines[1]);
            Assert.Equal("GW 10,20,110,80,2", lines[2]);
            // The second node's far corner is computed as 5 + 40 = 45 and 5 + 20 = 25, while the
            // first node keeps its 110 and 80.
            Assert.Equal("GW 5,5,45,25,1", lines[3]);
            Assert.Equal("PRINT 1,1", lines[lines.Length - 1]);
        }

        [Fact]
        public void DocumentPrintingShowsTheOpenedPictureAndGoesBackToTheDesigner()
        {
            string picture = Path.Combine(TestSupport.BaseDir, "document.png");
            using (Bitmap bitmap = new Bitmap(200, 100))
            {
                // The left 50 pixels are filled black, so the shown page must be black at (10,
                // 50).
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.FillRectangle(Brushes.Black, 0, 0, 50, 100);
                bitmap.Save(picture, ImageFormat.Png);
            }
            int shownAgain = 0;
            PDFEdit edit = new PDFEdit();
            // EventHandler fires when the window hands control back, and the counter shows that it
            // runs for both ways of leaving.
            edit.EventHandler += () => shownAgain++;
            using (Script script = new Script())
            {
                script.When<PDFEdit>(f => Script.Click(f, "btnOpen_Click"));
                TemplatesTests.PickFile(script, picture);
                script.When<PDFEdit>(f =>
                {
                    Assert.Equal("1 / 1 Page", Script.Get<ToolStripLabel>(f, "lbPage").Text);
                    Bitmap page = (Bitmap)Script.Get<PictureBox>(f, "picPage").Image;
                    Assert.Equal(new Size(200, 100), page.Size);
                    Assert.Equal(Color.Black.ToArgb(), page.GetPixel(10, 50).ToArgb());
                    // btnDesigner_Click ends the dialog with OK.
                    Script.Click(f, "btnDesigner_Click");
                }, f => Script.Get<PictureBox>(f, "picPage").Image != null);
                Assert.Equal(DialogResult.OK, edit.ShowDialog());
            }
            Assert.Equal(1, shownAgain);

            // Closing the window instead answers Cancel, on which the main window ends the program.
            using (Script script = new Script())
            {
                script.When<PDFEdit>(f => f.Close());
                Assert.Equal(DialogResult.Cancel, edit.ShowDialog());
            }
            Assert.Equal(2, shownAgain);
        }

        [Fact]
        public void DocumentPrintingPrintsAPicturesDarkPartsBlackAndItsLightPartsWhite()
        {
            string picture = Path.Combine(TestSupport.BaseDir, "colour.png");
            using (Bitmap bitmap = new Bitmap(200, 100))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Yellow);
                    // Dark blue bands 40 pixels wide sit at both edges around a yellow middle.
                    g.FillRectangle(Brushes.DarkBlue, 0, 0, 40, 100);
                    g.FillRectangle(Brushes.DarkBlue, 160, 0, 40, 100);
                }
                bitmap.Save(picture, ImageFormat.Png);
            }
            using (Bitmap paper = new Bitmap(400, 200))
            using (PDFEdit edit = new PDFEdit())
            using (Script script = new Script())
            {
                script.When<PDFEdit>(f => Script.Click(f, "btnOpen_Click"));
                TemplatesTests.PickFile(script, picture);
                script.When<PDFEdit>(f => f.Close(), f => Script.Get<PictureBox>(f, "picPage").Image != null);
                edit.ShowDialog();
                // The page as the print document hands it to the printer.
                using (Graphics g = Graphics.FromImage(paper))
                {
                    var print = new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(0, 0, 400, 200), new Rectangle(0, 0, 400, 200), new System.Drawing.Printing.PageSettings());
                    // printDocument_PrintPage is called directly with a 400 by 200 page on the
                    // bitmap's graphics, so the printed page is drawn into paper.
                    typeof(PDFEdit).GetMethod("printDocument_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { null, print });
                }
                // With the picture filling a page twice its size, x 20 falls in the left band
                // (picture x 10) and x 200 in the yellow middle (picture x 100). The dark part
                // therefore prints black and the light part white.
                Assert.Equal(Color.Black.ToArgb(), paper.GetPixel(20, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), paper.GetPixel(200, 100).ToArgb());
            }
        }

        [Fact]
        public void DocumentPrintingShowsAConvertedTextAndPrintsEachPageOfAPdfOnTheDefaultPrinter()
        {
            // The default printer is CUPS's "PDF" (cups-pdf, set up by .ci/cups), which writes into ~/PDF.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // The files already in the folder are noted so PrintedPdf can find the new one.
            string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            // MakePdf builds the two-page PDF used for the second pick.
            string document = PublicToolTests.MakePdf(144, 144, 0, 0, 72, 72, 2), text = Path.Combine(TestSupport.BaseDir, "document.txt");
            File.WriteAllText(text, "Shipping list");
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (PDFEdit edit = new PDFEdit())
            using (Script script = new Script())
            {
                // Nothing opened yet: nothing to print.
                script.When<PDFEdit>(f => { Script.Click(f, "btnPrint_Click"); Script.Click(f, "btnOpen_Click"); });
                // A text file is shown as the PDF that the conversion service makes of it.
                TemplatesTests.PickFile(script, text);
                // The next open waits until the converted text shows as one page, and printing
                // waits for the PDF's two pages.
                script.When<PDFEdit>(f => Script.Click(f, "btnOpen_Click"), f => Script.Get<ToolStripLabel>(f, "lbPage").Text == "1 / 1 Page");
                TemplatesTests.PickFile(script, document);
                script.When<PDFEdit>(f => { Script.Click(f, "btnPrint_Click"); f.Close(); }, f => Script.Get<ToolStripLabel>(f, "lbPage").Text == "1 / 2 Page");
                edit.ShowDialog();
                // Only the print attempted with nothing opened produced a message.
                Assert.Equal(new[] { PublicLanguage._FileError }, boxes.Texts);
            }
            File.Delete(document);
            string pdf = PrintTests.PrintedPdf(folder, before);
            // Counts the page objects in the printed PDF. \b keeps /Pages from matching, and
            // ISO-8859-1 maps each byte to one character.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(pdf, System.Text.Encoding.GetEncoding("iso-8859-1")), @"/Type\s*/Page\b").Count);
            File.Delete(pdf);
        }

        [Fact]
        public void TitleBarButtonsMaximiseRestoreAndCloseAfterAskingToSave()
        {
            using (MainFormTests window = new MainFormTests())
            {
                MainForm main = Script.Get<MainForm>(window, "main");
                Size size = main.Size;
                // btnzoomin_Click switches between the working area size and the previous size.
                Script.Click(main, "btnzoomin_Click");
                Assert.Equal(SystemInformation.WorkingArea.Size, main.Size);
                Script.Click(main, "btnzoomin_Click");
                Assert.Equal(size, main.Size);
                // Minimising (btnzoomout_Click) needs a window manager, which Xvfb alone lacks.

                string label = ((Form)typeof(MainFormTests).GetMethod("NewLabel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { 40m, 30m, null })).Text;
                // NewLabel, private to the test window, opens a 40 by 30 label whose title appears
                // in the save question. Cancel comes first because it keeps the window open; No
                // then closes it without saving, after which main is disposed.
                foreach (string answer in new[] { "Cancel", "No" })
                {
                    string asked = null;
                    using (Script script = new Script())
                    {
                        script.When<Form>(box =>
                        {
                            asked = Script.Get<string>(box, "msgbox_text");
                            // The button is matched by its text with the mnemonic ampersand
                            // removed.
                            box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick();
                        }, f => f.GetType().Name == "MessageBoxForm");
                        Script.Click(main, "btnclose_Click");
                    }
                    // The question is the label's title and the save prompt, on separate lines.
                    Assert.Equal(label + "\r\n" + PublicLanguage._IsSave, asked);
                    Assert.Equal(answer == "No", main.IsDisposed);
                }
            }
        }

        [Fact]
        public void JumpToListsTheToolWebsitesInTheInterfaceLanguage()
        {
            using (FormJumpTo form = new FormJumpTo())
            {
                form.Show();
                // Each entry is a site name followed by two spaces and more text. Only the names
                // are compared, and the English interface lists one site.
                Assert.Equal(new[] { "Help centre" }, Script.Get<ListBox>(form, "lstSites").Items.Cast<string>().Select(s => s.Split(new[] { "  " }, StringSplitOptions.None)[0]));
            }
        }
    }
}
