using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CustomControls.CloudControls;
using DockForms;
using DrawToolLib;
using MultiLingual;
using Newtonsoft.Json.Linq;
using NorviTra.AidForm;
using PublicTool.Forms;
using PublicTool.HeplerClass;
using Xunit;

namespace NorviTra.Tests
{
    /// <summary>The shared templates, the user's cloud templates and the icon library, against the stand-in server.</summary>
    public class TemplatesTests
    {
        public TemplatesTests()
        {
            // The message box texts asserted below are the en-US ones.
            PublicLanguage.GetXMLValue("en-US");
            Localization.Load("en-US");
            // The value of Url is unused; only the read of the property matters here.
            string server = OnlineServer.Url;
        }

        private static List<string> Tiles(SharedTemplates form)
        {
            // Each tile's Tag is its list item; names come in panel order.
            return Script.Get<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Control>().Select(c => ((Post.SharedCidTempListItem)c.Tag).name).ToList();
        }

        internal static object Invoke(object owner, string method, params object[] args)
        {
            // Static members are included as well as instance ones; an overloaded name throws
            // AmbiguousMatchException, and a missing one throws NullReferenceException.
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(owner, args);
        }

        /// <summary>
        /// Runs a job in the main window that MainFormTests starts (its helpers are called on it);
        /// the window closes and the settings come back afterwards.
        /// </summary>
        internal static void InMainWindow(Action<MainFormTests, MainForm> job)
        {
            using (MainFormTests window = new MainFormTests())
                job(window, Script.Get<MainForm>(window, "main"));
        }

        internal static LabelDoc Doc(MainFormTests window, MainForm main)
        {
            return (LabelDoc)Invoke(window, "Doc", main);
        }

        /// <summary>Opens the category entry (a ucSharedTemplateItems) as its click does.</summary>
        private static void OpenCategory(SharedTemplates form, int id)
        {
            // Looked up by control name, e.g. "ucshare2"; an unknown id passes null to the
            // handler.
            Invoke(form, "openItems", Script.Get<FlowLayoutPanel>(form, "flpTitleItems").Controls["ucshare" + id], EventArgs.Empty);
        }

        private static void ChooseSubCategory(SharedTemplates form, int id, string name)
        {
            ((Button)Script.Get<FlowLayoutPanel>(form, "flpTitleItems").Controls["btn" + id + "||" + name]).PerformClick();
        }

        /// <summary>Picks the file in the open-file (or, with "Save", the save-file) dialog that the program shows.</summary>
        internal static void PickFile(Script script, string file, string button = "Open")
        {
            // Matched by the type's name, "DialogForm", because the type is checked through the
            // readiness test rather than a type argument.
            script.When<Form>(dialog =>
            {
                List<Control> all = new List<Control>();
                Action<Control> walk = null;
                walk = c => { foreach (Control child in c.Controls) { all.Add(child); walk(child); } };
                walk(dialog);
                // The editable combo box is the file name box.
                all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                // Mono's dialog makes the folder's picture thumbnails on a thread that holds a lock
                // while it calls this thread; closing then waits for that lock. Holding it first
                // (and letting the calls in meanwhile) lets the dialog close.
                Control view = all.First(c => c.GetType().Name == "MWFFileView");
                object creator = view.GetType().GetField("thumbCreator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                // With no thumbnail creator, a new object is locked instead, and that succeeds at
                // once.
                object thumbnails = creator?.GetType().GetField("lockobject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(creator) ?? new object();
                // Tries for 20 ms at a time; DoEvents in between lets the thumbnail thread's calls
                // through.
                while (!System.Threading.Monitor.TryEnter(thumbnails, 20))
                    Application.DoEvents();
                // '&' is removed because mnemonic markers are part of button text.
                try { all.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick(); }
                finally { System.Threading.Monitor.Exit(thumbnails); }
            }, f => f.GetType().Name == "DialogForm");
        }

        [Fact]
        public void SharedTemplatesListByCategorySearchAndDownloadTheChosenOne()
        {
            SharedTemplates form = new SharedTemplates { Currentlang = "en" };
            using (Script script = new Script())
            {
                // Each step waits until the tile count left by the step before has shown up, so it
                // never acts on the old list.
                script.When<SharedTemplates>(f =>
                {
                    List<string> categories = Script.Get<FlowLayoutPanel>(f, "flpTitleItems").Controls.OfType<ucSharedTemplateItems>().Select(c => c.ButtonText).ToList();
                    Assert.Equal(new[] { "All", "Retail", "Logistics" }, categories);
                    Assert.Equal(new[] { "Price tag", "Shipping label", "Asset tag" }, Tiles(f));
                    OpenCategory(f, 2);
                    ChooseSubCategory(f, 21, "Shipping");
                }, f => Tiles(f).Count == 3)
                .When<SharedTemplates>(f =>
                {
                    Assert.Equal(new[] { "Shipping label" }, Tiles(f));
                    Script.Get<CustomControls.CYK.TextBoxEx2>(f, "txt_search").TextBoxText = "tag";
                    // '\r' is Enter, which starts the search.
                    Invoke(f, "txt_search_TextBoxKeyPress", null, new KeyPressEventArgs('\r'));
                }, f => Tiles(f).Count == 1)
                .When<SharedTemplates>(f =>
                {
                    Assert.Equal(new[] { "Price tag", "Asset tag" }, Tiles(f));
                    // Index 1 is "Asset tag", the second of the two tiles asserted above.
                    Control tile = Script.Get<FlowLayoutPanel>(f, "flowLayoutPanel1").Controls[1];
                    Invoke(f, "Download_MouseDoubleClick", tile, new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
                }, f => Tiles(f).Count == 2);
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }

            // Saved under Template/shared with the template's name.
            Assert.Equal(Path.Combine(TestSupport.BaseDir, "Template", "shared", "Asset tag.xml"), form.Path);
            Assert.Equal(File.ReadAllText(Path.Combine(OnlineServer.DataDir, "files", "templates", "asset-tag.xml")), File.ReadAllText(form.Path));
        }

        [Fact]
        public void TemplateListIsPagedEightToAPage()
        {
            string catalogue = Path.Combine(OnlineServer.DataDir, "catalogue.json");
            // The catalogue is rewritten below and restored afterwards.
            using (new TestSupport.FileRestorer(catalogue))
            {
                JObject json = JObject.Parse(File.ReadAllText(catalogue));
                JArray templates = (JArray)json["templates"];
                // 17 copies in category 22, ids 1001 to 1017 and sort 101 to 117, so they list
                // after the seed's template.
                for (int i = 1; i <= 17; i++)
                {
                    JObject copy = (JObject)templates[0].DeepClone();
                    copy["id"] = 1000 + i;
                    copy["name"] = "Page tag " + i;
                    copy["parent_id"] = 22;
                    copy["sort"] = 100 + i;
                    templates.Add(copy);
                }
                File.WriteAllText(catalogue, json.ToString());

                SharedTemplates form = new SharedTemplates { Currentlang = "en" };
                ucPageControl pages = Script.Get<ucPageControl>(form, "myPageControl");
                // Each page button carries its page number in Tag.
                Func<int, Button> page = n => pages.Controls[0].Controls.Cast<Button>().First(b => (int)b.Tag == n);
                using (Script script = new Script())
                {
                    script.When<SharedTemplates>(f => { OpenCategory(f, 2); ChooseSubCategory(f, 22, "Assets"); }, f => Tiles(f).Count > 0)
                        .When<SharedTemplates>(f =>
                        {
                            // 18 templates (the seed's asset tag and 17 more): 3 pages.
                            Assert.Equal(3, pages.Controls[0].Controls.Count);
                            page(3).PerformClick();
                        }, f => Tiles(f).Contains("Page tag 7"))
                        .When<SharedTemplates>(f =>
                        {
                            // Page 3 holds what is left after 2 × 8: tags 16 and 17.
                            Assert.Equal(new[] { "Page tag 16", "Page tag 17" }, Tiles(f));
                            Assert.Same(page(3), pages.selectButton);
                            page(2).PerformClick();
                        }, f => Tiles(f).Count == 2)
                        .When<SharedTemplates>(f => f.Close(), f => Tiles(f).Count == 8 && Tiles(f)[0] == "Page tag 8");
                    form.ShowDialog();
                }
            }
        }

        [Fact]
        public void FilterOfSizeAndLabelCategoryNarrowsTheList()
        {
            SharedTemplates form = new SharedTemplates { Currentlang = "en" };
            using (Script script = new Script())
            {
                // Three tiles mean the unfiltered list has loaded.
                script.When<SharedTemplates>(f => Script.Click(f, "btnSelectInfo_Click"), f => Tiles(f).Count == 3)
                    .When<FormSelectSharedTemplate>(f =>
                    {
                        Control content = Script.Get<FlowLayoutPanel>(f, "flpContent");
                        content.Controls.OfType<RadioButton>().First(r => r.Text == "Size 50×25").Checked = true;
                        content.Controls.OfType<CheckBox>().First(c => c.Text == "Paper").Checked = true;
                        Script.Click(f, "btnOK_Click");
                    })
                    .When<SharedTemplates>(f => f.Close(), f => Tiles(f).Count == 1 && Tiles(f)[0] == "Asset tag");
                form.ShowDialog();
            }
            Assert.Equal(new[] { "Size 50×25", "3" }, Script.Get<List<string>>(form, "selectInfo"));
        }

        [Fact]
        public void CanvasBackgroundIsFilledOnlyWhereTheTemplateLeavesItBlank()
        {
            string folder = Path.Combine(TestSupport.BaseDir, "Template", "shared");
            Directory.CreateDirectory(folder);
            string blank = Path.Combine(folder, "blank.xml"), set = Path.Combine(folder, "set.xml"), none = Path.Combine(folder, "none.xml");
            // Three cases: an empty element, a filled one, and none at all.
            File.WriteAllText(blank, "<RootData><Canvas_Background></Canvas_Background></RootData>");
            File.WriteAllText(set, "<RootData><Canvas_Background>own.png</Canvas_Background></RootData>");
            File.WriteAllText(none, "<RootData><Width>40</Width></RootData>");
            MethodInfo patch = typeof(SharedTemplates).GetMethod("PatchCanvasBackground", BindingFlags.NonPublic | BindingFlags.Instance);
            using (SharedTemplates form = new SharedTemplates())
            {
                // The same path comes back in every case; only the file's content differs.
                Assert.Equal(blank, patch.Invoke(form, new object[] { blank, "http://host/bg.png" }));
                Assert.Equal(set, patch.Invoke(form, new object[] { set, "http://host/bg.png" }));
                Assert.Equal(none, patch.Invoke(form, new object[] { none, "http://host/bg.png" }));
                // Run after blank was filled; the check below shows an empty address leaves the
                // filled value as it is.
                Assert.Equal(blank, patch.Invoke(form, new object[] { blank, "" }));
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(blank);
            Assert.Equal("http://host/bg.png", doc.SelectSingleNode("RootData/Canvas_Background").InnerText);
            doc.Load(set);
            Assert.Equal("own.png", doc.SelectSingleNode("RootData/Canvas_Background").InnerText);
            // The file without the element stays exactly as written.
            Assert.Equal("<RootData><Width>40</Width></RootData>", File.ReadAllText(none));
        }

        [Fact]
        public void CloudTemplatesTakeANewFolderAndAnUploadAndReturnTheOpenedTemplate()
        {
            string userId = SignInTests.NewUser();
            // Suffix is the label file's extension; the list shows the name without it.
            string label = Path.Combine(TestSupport.BaseDir, "cloud-label" + MultiLingual.Default.Suffix);
            File.WriteAllText(label, "<RootData><Canvas_Background /></RootData>");
            CloudShareTemplates form = new CloudShareTemplates(userId) { Currentlang = "en" };
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            using (Script script = new Script())
            {
                script.When<CloudShareTemplates>(f => Script.Click(f, "btnNewFolder_Click"))
                    .When<FCloudCreateEditII>(f => Script.Click(f, "btnSetup_Click"))
                    .When<CloudShareTemplates>(f =>
                    {
                        // The count in brackets is the number of templates in the folder.
                        Assert.Equal(new[] { "New Folder1 (0)" }, Script.Get<ListBox>(f, "lstFolders").Items.Cast<string>());
                        Script.Click(f, "btnUpload_Click");
                    }, f => Script.Get<ListBox>(f, "lstFolders").Items.Count > 0);
                // Queued between the two steps, so the file dialog is handled in the order it
                // comes up.
                PickFile(script, label);
                script.When<CloudShareTemplates>(f =>
                {
                    ListView list = Script.Get<ListView>(f, "lvTemplates");
                    Assert.Equal("New Folder1 (1)", Script.Get<ListBox>(f, "lstFolders").Items[0]);
                    Assert.Equal("cloud-label", list.Items[0].Text);
                    list.Items[0].Selected = true;
                    Script.Click(f, "btnOpen_Click");
                }, f => Script.Get<ListView>(f, "lvTemplates").Items.Count == 1);
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(new[] { "Operation succeeded", "Upload succeeded" }, boxes.Texts);
            }
            // The opened copy has the uploaded file's content.
            Assert.Equal(File.ReadAllText(label), File.ReadAllText(form.Path));
        }

        [Fact]
        public void IconLibraryHandsOnTheChosenIconsFile()
        {
            string chosen = null;
            FCommonIconsII form = new FCommonIconsII { CurrentLanguage = "en" };
            // CloseEvent hands on the path of the chosen icon's file.
            form.CloseEvent += tag => chosen = tag;
            form.Show();
            FlowLayoutPanel icons = Script.Get<FlowLayoutPanel>(form, "flpIcons");
            // Waits at most 100 × 50 ms = 5 s for the three icons.
            for (int i = 0; i < 100 && icons.Controls.Count < 3; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(new[] { "Shapes" }, Script.Get<TreeView>(form, "tvClasses").Nodes.Cast<TreeNode>().Select(n => n.Text));

            ((Button)icons.Controls[2]).PerformClick();

            // The click closes and disposes the library.
            Assert.True(form.IsDisposed);
            Assert.Equal(File.ReadAllBytes(Path.Combine(OnlineServer.DataDir, "files", "icons", "star.png")), File.ReadAllBytes(chosen));
        }

        [Fact]
        public void ASharedTemplateChosenOpensAsALabelInTheMainWindow()
        {
            InMainWindow((window, main) =>
            {
                using (Script script = new Script())
                {
                    // Tile 2 of the unfiltered list is "Asset tag".
                    script.When<SharedTemplates>(f => Invoke(f, "Download_MouseDoubleClick", Script.Get<FlowLayoutPanel>(f, "flowLayoutPanel1").Controls[2], new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0)), f => Tiles(f).Count == 3);
                    // Opens SharedTemplates modally; the script acts in it meanwhile.
                    Invoke(main, "toolBarButtonSharedTemplates_Click", null, EventArgs.Empty);
                }
                LabelDoc doc = Doc(window, main);
                Assert.Equal("Asset tag", doc.Text);
                // 50 × 25, the asset tag's size.
                Assert.Equal(50, doc.GetDrawArea().PictureArea.PageSetting.LabelWidth);
                Assert.Equal(25, doc.GetDrawArea().PictureArea.PageSetting.LabelHeight);
            });
        }

        [Fact]
        public void ACloudTemplateOpenedOpensAsALabelInTheMainWindow()
        {
            InMainWindow((window, main) =>
            {
                string label = (string)Invoke(window, "LabelFile", "cloud-open");
                Post.CloudUserid = SignInTests.NewUser();
                try
                {
                    WebClient client = new WebClient();
                    // The folder is made directly on the server; the reply's data is the new
                    // folder's id.
                    string folder = JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(Post.urlCloudTemplateAddFolder, new NameValueCollection { { "user_id", Post.CloudUserid }, { "name", "Shop" } })))["data"].ToString();
                    // Uploaded directly, so the cloud window lists exactly one template.
                    client.UploadFile(Post.urlCloudTemplateAddFile + "?user_id=" + Post.CloudUserid + "&class_id=" + folder, label);
                    using (Script script = new Script())
                    {
                        script.When<CloudShareTemplates>(f =>
                        {
                            Script.Get<ListView>(f, "lvTemplates").Items[0].Selected = true;
                            Script.Click(f, "btnOpen_Click");
                        }, f => Script.Get<ListView>(f, "lvTemplates").Items.Count == 1);
                        Invoke(main, "Cloud_Click", Script.Get<ToolStripButton>(main, "toolBarButtonCloudTemplate"), EventArgs.Empty);
                    }
                }
                finally
                {
                    Post.CloudUserid = string.Empty;
                }
                Assert.Equal("cloud-open", Doc(window, main).Text);
                Assert.Equal(2, Doc(window, main).GetDrawArea().GraphicsList.Count);
            });
        }

        [Fact]
        public void TheOpenLabelIsUploadedAsTheUsersCloudTemplate()
        {
            InMainWindow((window, main) =>
            {
                DrawArea area = ((LabelDoc)Invoke(window, "NewLabel", 60m, 40m, null)).GetDrawArea();
                area.SetActiveTool("Text", "");
                Invoke(window, "Draw", area, 10, 10, 10, 10);
                // Kept to be put back in finally.
                Tools.Versionenumeration edition = Tools.VersionSwitching.Version;
                // The settings' edition takes its upload token from a fixed https address, which
                // fails offline; the test edition's plain http one reaches the stand-in server.
                Tools.VersionSwitching.Version = Tools.Versionenumeration.TestVersionzh;
                Post.CloudUserid = SignInTests.NewUser();
                try
                {
                    using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
                    {
                        Invoke(main, "btn_UploadTemplate_Click", null, EventArgs.Empty);
                        // The upload reports by message box, so the test waits until one has come
                        // up.
                        Invoke(window, "Pump", (Func<bool>)(() => boxes.Texts.Count > 0));
                        Assert.Equal(new[] { PublicLanguage._UploadSucceeded }, boxes.Texts);
                    }
                    WebClient client = new WebClient();
                    // Read straight from the server, not from the window.
                    JToken template = JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(Post.urlCloudTemplateList, new NameValueCollection { { "user_id", Post.CloudUserid } }))).SelectToken("data.list[0]");
                    Assert.Equal("Label1", (string)template["name"]);
                    // 60 is the width NewLabel was given.
                    Assert.Equal("60", (string)template["width"]);
                    // The uploaded file holds the text drawn above.
                    Assert.Contains("WinText", client.DownloadString((string)template["file_pc"]));
                }
                finally
                {
                    Tools.VersionSwitching.Version = edition;
                    Post.CloudUserid = string.Empty;
                }
            });
        }

        [Fact]
        public void TheIconChosenInTheLibraryIsDrawnAsAnImageOnTheLabel()
        {
            InMainWindow((window, main) =>
            {
                DrawArea area = ((LabelDoc)Invoke(window, "NewLabel", 60m, 40m, null)).GetDrawArea();
                // A press on the Image button opens the icon library as the window's frm field.
                Invoke(main, "control_MouseDown", Script.Get<Button>(main, "Image"), new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                FlowLayoutPanel icons = Script.Get<FlowLayoutPanel>(Script.Get<FCommonIconsII>(main, "frm"), "flpIcons");
                // Waits for the three icons before choosing one.
                Invoke(window, "Pump", (Func<bool>)(() => icons.Controls.Count == 3));
                ((Button)icons.Controls[2]).PerformClick();

                // With an icon chosen, the next drawing makes an image from that icon's file.
                DrawImage image = Assert.IsType<DrawImage>(Invoke(window, "Draw", area, 10, 10, 10, 10));
                Assert.Equal(File.ReadAllBytes(Path.Combine(OnlineServer.DataDir, "files", "icons", "star.png")), File.ReadAllBytes(image.ImageFilePath));
            });
        }
    }
}
