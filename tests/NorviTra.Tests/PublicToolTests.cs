using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Administration.Forms;
using ICSharpCode.SharpZipLib.Zip;
using MultiLingual;
using PublicTool;
using PublicTool.Forms;
using PublicTool.HeplerClass;
using PublicTool.PDF.Hepler;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace NorviTra.Tests
{
    public class PublicToolTests
    {
        public PublicToolTests()
        {
            // Each test starts from the English strings, so literal texts such as "Help" and the
            // PublicLanguage values compared below hold English wording.
            PublicLanguage.GetXMLValue("en-US");
        }

        private static T Get<T>(object owner, string name)
        {
            // Reads a private instance field by name. A wrong name fails with a
            // NullReferenceException, because GetField returns null. A wrong T fails with an
            // InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls up to 200 × 50 ms, about 10 s, pumping messages so that timers and UI
            // callbacks on this thread keep running while it waits.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        /// <summary>Shows the dialog modally, as the program does, and acts in it once it is up.</summary>
        private static DialogResult ShowDialog(Form dialog, Action whileOpen)
        {
            // Anything thrown in the Tick handler would surface inside the modal loop. It is kept,
            // the dialog is closed so ShowDialog returns, and then it is rethrown with its
            // original stack.
            Exception error = null;
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The first tick can come before the dialog is on screen. It is skipped then,
                    // and the next tick tries again.
                    if (!dialog.Visible)
                        return;
                    // Stopped before acting, so whileOpen runs once even if it pumps messages, for
                    // example through a message box.
                    timer.Stop();
                    try { whileOpen(); }
                    catch (Exception ex) { error = ex; dialog.Close(); }
                };
                timer.Start();
                DialogResult result = dialog.ShowDialog();
                if (error != null)
                    ExceptionDispatchInfo.Capture(error).Throw();
                return result;
            }
        }

        /// <summary>A PDF of the pages given (one unless told), each width × height points with a black rectangle at (x, y, w, h).</summary>
        internal static string MakePdf(int width, int height, int x, int y, int w, int h, int pages = 1)
        {
            string content = string.Format("0 0 0 rg {0} {1} {2} {3} re f", x, y, w, h);
            // Objects are numbered by list position: 1 catalog, 2 page tree, 3 the shared content
            // stream, 4 onward the pages. With pages = 2, Kids is [4 0 R 5 0 R] and /Size is 6.
            List<string> objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(4, pages).Select(i => i + " 0 R")) + "] /Count " + pages + " >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream"
            };
            for (int i = 0; i < pages; i++)
                objects.Add(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Contents 3 0 R >>", width, height));
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                // Offsets are byte positions of each "n 0 obj". StringBuilder length is a byte
                // count only for ASCII text.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // The xref table counts object 0, the free head entry, so it holds objects.Count + 1
            // entries.
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            string path = Path.Combine(Path.GetTempPath(), "norvitra-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        [Fact]
        public void ProgramShowsForm1()
        {
            bool shown = false;
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form1 = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Form1);
                    if (form1 != null && form1.Visible)
                    {
                        shown = true;
                        form1.Close();
                    }
                };
                timer.Start();
                // Runs Main, which blocks until Form1 closes. The timer on this thread fires
                // inside that message loop.
                typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
            }
            Assert.True(shown);
        }

        [Fact]
        public void HelpDialogShowsThePrerequisitesUnderItsTitleAndClosesWithOk()
        {
            using (HelpDialog dialog = new HelpDialog())
            {
                DialogResult result = ShowDialog(dialog, () =>
                {
                    Assert.Equal("Help", dialog.Title);
                    Assert.True(Get<LinkLabel>(dialog, "InstallNETFramework").Visible);
                    Get<Button>(dialog, "buttonOK").PerformClick();
                });
                // The OK button closes the dialog without setting OK, so it reports Cancel.
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void LanguageDialogListsTheLanguagesOfTheFileAndReturnsTheChosenCode()
        {
            using (LanguageDialog dialog = new LanguageDialog { currentlang = "en-US" })
            {
                DialogResult result = ShowDialog(dialog, () =>
                {
                    ComboBox languages = Get<ComboBox>(dialog, "cmbLang");
                    Assert.Equal(((ArrayList)Default.GetLanguageList("en-US")).Cast<string>(), languages.Items.Cast<string>());
                    Assert.Contains("中文[zh-CN]", languages.Items.Cast<string>());
                    Assert.Equal("English[en-US]", languages.Text);
                    Assert.Equal(PublicLanguage._Language, dialog.Title);
                    languages.SelectedItem = "中文[zh-CN]";
                    Get<Button>(dialog, "btnSetup").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("zh-CN", dialog.currentlang);
            }
        }

        [Fact]
        public void MemberPopupShowsTheUserAndMembershipAndReturnsTheClickedItemsTag()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            List<string> received = new List<string>();
            try
            {
                Post.CloudUserid = "7";
                // An 11-character name is cut to its first 7 plus "...". 10.5 days left shows as
                // "10" in the member text.
                frmMenbro member = new frmMenbro("en-US", "abcdefghijk", true, DateTime.Now.AddDays(10.5), "");
                member.OnReceived += tag => received.Add(tag);
                member.Show();
                Assert.Equal("abcdefg...", Get<Label>(member, "lblUserName").Text);
                Assert.Contains(PublicLanguage._MemberInfo.Replace("%d", "10"), Get<Label>(member, "lblMemberInfo").Text);
                Assert.True(Get<Panel>(member, "plMemberTime").Visible);
                Assert.False(Get<Panel>(member, "plOpenMember").Visible);
                Assert.False(Get<Button>(member, "BtnLogIn").Visible);
                // The popup reacts to mouse-down, not Click, and Button has no public way to raise
                // it. The renew action disposes the popup.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Get<Button>(member, "BtnRenew"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Assert.True(member.IsDisposed);

                Post.CloudUserid = string.Empty;
                frmMenbro visitor = new frmMenbro("zh-CN", "", false, DateTime.Now, "");
                visitor.OnReceived += tag => received.Add(tag);
                visitor.Show();
                Assert.True(Get<Panel>(visitor, "plOpenMember").Visible);
                Assert.False(Get<Button>(visitor, "BtnLogOut").Visible);
                Assert.Equal("登录", Get<Button>(visitor, "BtnLogIn").Text);
                Get<ToolStripMenuItem>(visitor, "enToolStripMenuItem").PerformClick();

                // The order matters: first the member's renew tag, then the language the visitor
                // picked.
                Assert.Equal(new[] { "Renew", "en-US" }, received);
            }
            finally
            {
                Post.CloudUserid = string.Empty;
                // Restored so that later tests keep the UI culture they started with.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void WaitingOverlayStaysOverTheWindowWhileTheWorkRuns()
        {
            using (Form window = new Form { Size = new Size(640, 480) })
            {
                window.Show();
                bool overlaid = false;
                bool? result = null;
                using (Timer timer = new Timer { Interval = 100 })
                {
                    // Checked every 100 ms while FWaitingMethod blocks. Once the overlay has been
                    // seen, |= keeps the flag true.
                    timer.Tick += (s, e) => overlaid |= Application.OpenForms.OfType<FWaiting>().Any(f => f.Visible && f.Size == window.Size && f.BackgroundImage != null);
                    timer.Start();
                    // The 1000 ms of work leaves the 100 ms timer several ticks. The callback must
                    // call EndInvoke on the same delegate to get the work's return value.
                    PDFHepler.FWaitingMethod(window, () => { Thread.Sleep(1000); return true; },
                        ar => result = ((Func<bool>)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar), window.Handle);
                }
                Assert.True(overlaid);
                Assert.True(result);
                // The overlay is gone by the time FWaitingMethod returns.
                Assert.Empty(Application.OpenForms.OfType<FWaiting>());
            }
        }

        [Fact]
        public void CloudFolderDialogOffersTheNextFreeNameAndReturnsTheNameTyped()
        {
            List<Post.FolderClass> folders = new List<Post.FolderClass>
            {
                new Post.FolderClass { FGuid = 1, FName = PublicLanguage._CloudTemplatesNewCreateFolder + "1" },
                new Post.FolderClass { FGuid = 2, FName = PublicLanguage._CloudTemplatesNewCreateFolder + "2" }
            };
            using (FCloudCreateEditII dialog = new FCloudCreateEditII { FormText = "New folder", IsCreate = true, folders = folders })
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            {
                DialogResult result = ShowDialog(dialog, () =>
                {
                    // Names ending in 1 and 2 already exist, so 3 is offered.
                    Assert.Equal(PublicLanguage._CloudTemplatesNewCreateFolder + "3", dialog.txtfoldername);
                    Assert.Equal("New folder", dialog.Title);
                    // An empty name is refused.
                    dialog.txtfoldername = "";
                    Get<Button>(dialog, "btnSetup").PerformClick();
                    Assert.True(dialog.Visible);
                    dialog.txtfoldername = "Labels";
                    Get<Button>(dialog, "btnSetup").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("Labels", dialog.txtfoldername);
                // The confirmation box can come after ShowDialog returns, so it is polled for.
                WaitFor(() => boxes.Texts.Count == 1);
                Assert.Equal(PublicLanguage._CloudTemplatesAddFolderConfirmation, boxes.Texts[0]);
            }
        }

        [Fact]
        public void BluetoothDialogListsTheRadiosDevicesOrClosesWithoutARadio()
        {
            try
            {
                // Descriptors are separated by '|' and fields by ','. The first field is the name
                // that gets listed.
                Environment.SetEnvironmentVariable("NORVITRA_BT_DEVICES", "HM-A300-EEFF,001122AAEEFF|N43BT-1234,0011223A1234,0000");
                using (FormSelectBluetooth dialog = new FormSelectBluetooth())
                {
                    dialog.Show();
                    FlowLayoutPanel list = Get<FlowLayoutPanel>(dialog, "flowLayoutPanel1");
                    // A Waiting placeholder is shown while the devices are being found.
                    Assert.IsType<Waiting>(list.Controls[0]);
                    WaitFor(() => list.Controls.OfType<BluetoothInformation>().Any());
                    Assert.Equal(new[] { "HM-A300-EEFF", "N43BT-1234" }, list.Controls.OfType<BluetoothInformation>().Select(d => d.lblTitleOne));
                }

                Environment.SetEnvironmentVariable("NORVITRA_BT_DEVICES", null);
                using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
                using (FormSelectBluetooth dialog = new FormSelectBluetooth())
                {
                    // Without a radio, the dialog shows its message and closes by itself, so
                    // nothing is done while it is open.
                    ShowDialog(dialog, () => { });
                    Assert.Equal(new[] { "请确认电脑是否支持蓝牙连接" }, boxes.Texts);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("NORVITRA_BT_DEVICES", null);
            }
        }

        [Fact]
        public void DriverDownloadOpensAndLogsThatTheCatalogueCantBeReached()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // Straight to the catalogue's own address, which can't be reached from here.
                WebRequest.DefaultWebProxy = null;
                // Counting the lines already logged means only this test's entries are checked.
                int logged = File.Exists(TestSupport.TodayLog) ? File.ReadAllLines(TestSupport.TodayLog).Length : 0;
                using (DriverDownload dialog = new DriverDownload())
                {
                    dialog.Show();
                    Assert.Empty(Get<ComboBox>(dialog, "CmbModelList").Items);
                    Assert.Equal(PublicLanguage._InstalledEquipmentModelName, Get<FlowLayoutPanel>(dialog, "FlpWasInstalled").Controls.OfType<CustomControls.Title>().Single().Model);
                    Assert.Empty(Get<FlowLayoutPanel>(dialog, "FlpNotInstalled").Controls);
                }
                Assert.True(File.ReadAllLines(TestSupport.TodayLog).Skip(logged).Count(line => line.Contains("Exception -->")) >= 2);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void DriverDownloadOffersAndInstallsTheDriverOfTheUsbPrinterWhenItOpens()
        {
            string server = OnlineServer.Url;
            try
            {
                // A model that shares its catalogue entry (and package) with another.
                Environment.SetEnvironmentVariable("NORVITRA_USB_PRINTERS", "TP806,USB001");
                using (DriverDownload dialog = new DriverDownload())
                {
                    dialog.Show();
                    CustomControls.PrinterManagement_Download row = Get<FlowLayoutPanel>(dialog, "FlpNotInstalled").Controls.OfType<CustomControls.PrinterManagement_Download>().Single();
                    Assert.Equal("TP806", row.Model);
                    Assert.Equal(server + "/files/drivers/tp805-driver.zip", row.Url);
                    // The install starts by itself; the package holds no installer that runs here.
                    WaitFor(() => row.State != PublicLanguage._Installing);
                    Assert.Equal(PublicLanguage._InstallationFailed, row.State);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("NORVITRA_USB_PRINTERS", null);
            }
        }

        [Fact]
        public void PdfPageOneRendersAt600Dpi()
        {
            // 72 × 144 points at 600 dpi (72 points per inch) gives 600 × 1200 pixels. The
            // rectangle from y = 72 up to 144, x 0 to 36, maps to pixels 0–300 across and 0–600
            // down.
            string pdf = MakePdf(72, 144, 0, 72, 36, 72);
            try
            {
                string path = pdf;
                int pageCount = 0;
                using (Bitmap page = PDFHepler.GetPDFPage(ref path, 0, ref pageCount))
                {
                    Assert.Equal(1, pageCount);
                    Assert.Equal(new Size(600, 1200), page.Size);
                    // The rectangle fills the top left quarter (PDF counts up from the bottom).
                    Assert.Equal(Color.Black.ToArgb(), page.GetPixel(100, 100).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), page.GetPixel(500, 100).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), page.GetPixel(100, 1000).ToArgb());
                }
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void ImageProcessColorTurnsAColourPictureBlackAndWhite()
        {
            string dir = Path.Combine(TestSupport.BaseDir, "temp");
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "colour.png");
            string result = Path.Combine(dir, "colour-bw.png");
            using (Bitmap colour = new Bitmap(20, 10))
            using (Graphics g = Graphics.FromImage(colour))
            {
                // Dark red on the left and yellow on the right. Against threshold 128 they become
                // black and white, sampled at (2, 5) and (15, 5).
                g.FillRectangle(Brushes.DarkRed, 0, 0, 10, 10);
                g.FillRectangle(Brushes.Yellow, 10, 0, 10, 10);
                colour.Save(source, ImageFormat.Png);
            }

            Assert.Equal(0, Image_dll.ImageProcessColor(source, result, 128));
            using (Bitmap bw = new Bitmap(result))
            {
                Assert.Equal(Color.Black.ToArgb(), bw.GetPixel(2, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bw.GetPixel(15, 5).ToArgb());
            }
        }

        [Fact]
        public void RequestSignatureIsTheSha1OfTheMd5OfIdTimeAndKey()
        {
            string timeStamp = Post.GettimeStamp(DateTime.Now);
            // Compared in tens of seconds; the stamp is Unix seconds.
            Assert.Equal(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 10, long.Parse(timeStamp) / 10);

            // Lowercase hex. The SHA-1 is taken over the ASCII of that hex string, not over the
            // raw MD5 bytes.
            string md5 = string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(Post.appID + "1700000000" + Post.appKey)).Select(b => b.ToString("x2")));
            string sha1 = string.Concat(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(md5)).Select(b => b.ToString("x2")));
            Assert.Equal(md5, Post.GetStringMd5(Post.appID, "1700000000", Post.appKey));
            Assert.Equal(sha1, Post.SHA(Post.GetStringMd5(Post.appID, "1700000000", Post.appKey)));
        }

        [Fact]
        public void DriverPackagesUnzipWithTheirPasswordAndNotWithout()
        {
            string dir = Path.Combine(TestSupport.BaseDir, "Test");
            string zip = Path.Combine(Path.GetTempPath(), "norvitra-" + Guid.NewGuid().ToString("N") + ".zip");
            // The password encrypts every entry written to the stream.
            using (ZipOutputStream output = new ZipOutputStream(File.Create(zip)) { Password = "123" })
            {
                foreach (string name in new[] { "installSilent.bat", "Driver/DriverSetup.exe" })
                {
                    output.PutNextEntry(new ZipEntry(name));
                    byte[] data = Encoding.ASCII.GetBytes("contents of " + name);
                    output.Write(data, 0, data.Length);
                }
            }
            try
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
                // A wrong password is reported as false, not thrown.
                Assert.False(FileOperation.UPZipFile(zip, dir, "321"));

                // Clears whatever the failed attempt left behind before unzipping again.
                FileOperation.DelectDir(dir);
                Assert.True(FileOperation.UPZipFile(zip, dir, "123"));
                Assert.Equal("contents of installSilent.bat", File.ReadAllText(Path.Combine(dir, "installSilent.bat")));
                // Folders named in entry paths are created during extraction.
                Assert.Equal("contents of Driver/DriverSetup.exe", File.ReadAllText(Path.Combine(dir, "Driver", "DriverSetup.exe")));
            }
            finally
            {
                File.Delete(zip);
            }
        }

        [Fact]
        public void FirstUsbPrinterIsTheFirstFieldOfTheFirstDescriptor()
        {
            try
            {
                // Spaces around the name are trimmed.
                Environment.SetEnvironmentVariable("NORVITRA_USB_PRINTERS", " HPRT TP805 ,USB001|PRT X,USB002");
                Assert.Equal("HPRT TP805", PrintDriverHelp.GetPrinterName());
                Environment.SetEnvironmentVariable("NORVITRA_USB_PRINTERS", "|PRT X,USB002");
                // An empty first descriptor gives an empty name, even though a later descriptor is
                // filled.
                Assert.Equal("", PrintDriverHelp.GetPrinterName());
                Environment.SetEnvironmentVariable("NORVITRA_USB_PRINTERS", null);
                // With no variable at all, the result is false and the name comes back as "".
                Assert.False(PrintDriverHelp.TryGetFirstUsbPrinterName(out string none));
                Assert.Equal("", none);
            }
            finally
            {
                Environment.SetEnvironmentVariable("NORVITRA_USB_PRINTERS", null);
            }
        }
    }
}
