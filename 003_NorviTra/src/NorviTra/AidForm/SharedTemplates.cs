/*
 * Shows a dialog for browsing shared templates from a web service, filtering and paging them, and
 * downloading the one the user double-clicks. Loading starts on a background Task. RefreshUI
 * fetches the category tree and GenerateButton turns it into category items plus hidden child
 * buttons, while RefreshPrinterList fills the printer-series combo box and two parallel lookups.
 * Leaf-category clicks, paging, sort order, series changes and the filter dialog all lead to
 * GeneratePreviewTemplate, which posts a signed request and fills the result panel with cards from
 * GetControl. Last, lastUcShared, CurPage, order and selectInfo are the state these handlers
 * share. A double-clicked card is downloaded into Template\shared, its canvas background is filled
 * in, its path is stored in Path, and the form closes with OK.
 */
namespace NorviTra.AidForm
{
    using CustomControls.CloudControls;
    using CustomControls.CYK;
    using Hepler;
    using MultiLingual;
    using static MultiLingual.StructHelper;
    using Newtonsoft.Json;
    using PublicTool.HeplerClass;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml;
    using Tools;

    public class SharedTemplates : FormBase.FormBase, IMessageFilter
    {
        /// <summary>
        /// Last category-tree response from RefreshUI; GenerateButton builds its items from the
        /// response's data list.
        /// </summary>
        private Post.SharedClass rb;
        /// <summary>
        /// Last printer-series response; btnSelectInfo_Click looks up the selected series' size,
        /// recommended-size and label lists in it by model_series text.
        /// </summary>
        private Post.SearchList searchListAll;
        private int _Type = 0;
        private object[] typeid;
        private object[] typename;
        /// <summary>
        /// Request header fields reused by every call: time_stamp, appid and signature are
        /// rewritten just before each request, and every public field is then copied by reflection
        /// into the form parameters.
        /// </summary>
        private Post.PostStruct postStruct;
        /// <summary>
        /// Filter choices returned by FormSelectSharedTemplate; an entry that is first and contains
        /// the localized size word becomes size_id, and the other non-empty entries become
        /// label_id.
        /// </summary>
        private List<string> selectInfo = new List<string>();
        private ucPageControl myPageControl = new ucPageControl();
        /// <summary>
        /// Cleared by pageChange so that the next preview load keeps the page control's buttons
        /// instead of resetting the page count; each successful load sets it back to true.
        /// </summary>
        private bool refreshpageControl = true;
        /// <summary>
        /// Keyed by model_series, filled in the same order as the combo box items and
        /// listSeries_id.
        /// </summary>
        private Dictionary<string, SearchListItem> printerInfoList = new Dictionary<string, SearchListItem>();
        /// <summary>
        /// Series ids in combo-box order, so cbxPrinterList.SelectedIndex indexes this list
        /// directly.
        /// </summary>
        private List<string> listSeries_id = new List<string>();
        /// <summary>
        /// Category id mapped to the child buttons shown under that category; a category without
        /// children maps to an empty list.
        /// </summary>
        private Dictionary<int, List<Button>> dicShareItemList = new Dictionary<int, List<Button>>();
        /// <summary>
        /// Currently highlighted child button, or null when a leaf top-level item (such as the All
        /// item) is the active source; its Tag is the data book id sent with each request.
        /// </summary>
        private Button Last = null;
        /// <summary>
        /// Most recently opened top-level item; refalshTemplate uses its Tag when no child button
        /// is active, and AddFlowlayoutpanel opens the first item automatically only while this is
        /// null.
        /// </summary>
        private ucSharedTemplateItems lastUcShared = null;
        /// <summary>
        /// True once an item with children has been toggled; refalshTemplate then does nothing
        /// unless a child button is also active.
        /// </summary>
        private bool isShowChilrenItem = false;
        private string path = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Holds the item count from the server's count field, not a page count; flp_OnScrollToEnd
        /// divides it by pagesize.
        /// </summary>
        private int TotalPage = 1;
        /// <summary>
        /// Page used by scroll, refresh and category loads; reset to 1 whenever the source or
        /// filter changes.
        /// </summary>
        private int CurPage = 1;
        private int pagesize = 8;
        /// <summary>
        /// Number of pages, rounded up from the item count; the page control and btnLastData use
        /// it.
        /// </summary>
        private int TotalNum = 1;
        /// <summary>
        /// Sort key sent as the sort parameter, taken from the chosen context-menu item's Tag;
        /// empty for the default order.
        /// </summary>
        private string order = "";
        /// <summary>
        /// Page used by the first/previous/next/last buttons; CurrentNum keeps the page it had
        /// before the click so that a reload happens only when the page changes.
        /// </summary>
        private int num = 1;
        private int CurrentNum = 1;

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel pl_Top_Buttom;
        private ToolTip toolTip;
        private TextBoxEx2 txt_search;
        private FlowLayoutPanel flowLayoutPanel1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ItemDefault;
        private ToolStripMenuItem ItemCodeToLow;
        private ToolStripMenuItem ItemCodeToHight;
        private ToolStripMenuItem ItemSizeToSmall;
        private ToolStripMenuItem ItemSizeToBig;
        private Panel panel5;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label6;
        private Label label5;
        private ComboBox cbxPrinterList;
        private FlowLayoutPanel flpTitleItems;
        private Button btnSelectInfo;
        private FlowLayoutPanel flowLayoutPanel2;

        /// <summary>
        /// Application-wide filter installed in Init, so it sees clicks anywhere in the
        /// application, not only in the search box.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // 0x201 is the Win32 left-button-down message.
            if (m.Msg == 0x201)
            {
                Point point = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                Point point2 = base.PointToClient(point);
                // Runs only if a keyword search is active and the box has since been emptied or
                // shows its placeholder, and the click lands outside the search box; the list then
                // returns to the category view on page 1.
                if (!base.IsDisposed && !this.txt_search.ClientRectangle.Contains(this.txt_search.PointToClient(point)) && (this.IsSearch && ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))))
                {
                    this.CurPage = 1;
                    if (this.Last != null)
                    {
                        this.GeneratePreviewTemplate(this.Last.Tag.ToString(), this.CurPage, this.order);
                    }
                    else
                    {
                        this.RefreshUI();
                    }
                    this.IsSearch = false;
                }
            }
            // Returning false lets the click continue to its target control.
            return false;
        }

        /// <summary>
        /// Adds the WS_EX_COMPOSITED extended style, so the window and its children are painted
        /// double-buffered while panels are cleared and refilled.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x02000000;
                return createParams;
            }
        }

        public string Currentlang { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Language refresh runs after InitializeComponent because it walks the controls and the
        /// context menu that InitializeComponent creates.
        /// </summary>
        public SharedTemplates()
        {
            this.InitializeComponent();
            this.ChangeLang();
        }

        private void SharedTemplates_Load(object sender, EventArgs e)
        {
            // Sets both the placeholder and the current text to the localized prompt; the search
            // handlers compare these two values to tell an empty search apart.
            this.txt_search.TextBoxDefaultText = this.txt_search.TextBoxText = PublicLanguage._CloudTemplatesSearch;
            this.Title = PublicLanguage._SharedTemplates;
            Control[] collection = new Control[] { this.myPageControl };
            // The page control sits alone in the bottom flow panel, and its pageSelect event
            // drives pageChange.
            this.AddFlowlayoutpanels(flowLayoutPanel2, collection.ToArray<Control>());
            this.myPageControl.pageSelect += new ucPageControl.pageSelectEventHandler(this.pageChange);
            // Network loading runs on a Task so that the form can appear before the web calls
            // finish.
            Task task = new Task(new Action(Init));
            task.Start();
            this.Text = MultiLingual.Default.CustomerCode;
        }
        /// <summary>
        /// Runs on the Load task. The category tree loads first and the printer list second, and
        /// the message filter is registered on the UI thread through Invoke.
        /// </summary>
        void Init()
        {
            this.RefreshUI();
            this.RefreshPrinterList();
            // Scrolling the result panel to its end loads the next page through flp_OnScrollToEnd.
            FlowLayoutPanelEx.RegistScrollToEndEvent(this.flowLayoutPanel1, new EventHandler(this.flp_OnScrollToEnd));
            base.Invoke(new MethodInvoker(delegate
            {
                System.Windows.Forms.Application.AddMessageFilter(this);
            }));
        }

        /// <summary>
        /// Undoes the AddMessageFilter from Init so that the application stops routing clicks to a
        /// closing form.
        /// </summary>
        private void SharedTemplates_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Windows.Forms.Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// The page control keeps the selected page number in its selected button's Tag.
        /// </summary>
        private void pageChange(object sender, EventArgs e)
        {
            Button selectButton = this.myPageControl.selectButton;
            // Without this flag the load would call setPageCount again and rebuild the page
            // buttons the user just clicked.
            this.refreshpageControl = false;
            this.refalshTemplate(int.Parse(selectButton.Tag.ToString()));
        }

        /// <summary>
        /// Fetches up to 100 categories (page 1) and rebuilds the category list. If a child button
        /// is still active, it also reloads that button's templates at CurPage. Any exception is
        /// logged and the old list stays.
        /// </summary>
        private void RefreshUI()
        {
            try
            {
                string url = Post.urlGetSharedClass;
                Post.Type type = new Post.Type();
                type.language = this.Currentlang;
                NameValueCollection parameters = new NameValueCollection();
                this.postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                this.postStruct.appid = Post.appID;
                new SortedDictionary<string, string>();
                // The signature is computed through Post.GetStringMd5 and Post.SHA from the appid,
                // the fresh timestamp and the app key, so each request carries a new timestamp and
                // signature.
                this.postStruct.signature = Post.SHA(Post.GetStringMd5(this.postStruct.appid, this.postStruct.time_stamp, Post.appKey));
                // Copies every public field of postStruct into the form body, including the
                // signature set above.
                foreach (FieldInfo info in this.postStruct.GetType().GetFields())
                {
                    parameters.Add(info.Name, info.GetValue(this.postStruct).ToString());
                }
                WebClient client = new WebClient();
                client.Headers.Add("language", this.Currentlang);
                parameters["size"] = "100";
                parameters["page"] = "1";
                byte[] bytes = client.UploadValues(url, "POST", parameters);
                string json = Encoding.UTF8.GetString(bytes);
                this.rb = JsonConvert.DeserializeObject<Post.SharedClass>(json);
                if (((this.rb != null) && (this.rb.data != null)) && (this.rb.data.Count > 0))
                {
                    this.GenerateButton(this.rb.data);
                    // GenerateButton builds its controls on a pool thread, so this short pause
                    // comes before the preview reload that reads Last.
                    Thread.Sleep(50);
                    if (this.Last != null)
                    {
                        this.GeneratePreviewTemplate(this.Last.Tag.ToString(), this.CurPage, this.order);
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.eventErrorLogUpdata("搜索", exception.Message);
            }
        }

        /// <summary>
        /// Rebuilds the series combo box and its two parallel lookups from one request. All three
        /// are filled in the same order, so a combo index maps to the same series in each.
        /// </summary>
        private void RefreshPrinterList()
        {
            try
            {
                // The combo box is changed on the UI thread, since this runs on the Load task on
                // first use.
                base.Invoke(new MethodInvoker(delegate { this.cbxPrinterList.Items.Clear(); }));
                // Clearing the lookups together with the combo items keeps the indexes aligned on
                // a reload.
                this.listSeries_id.Clear();
                this.printerInfoList.Clear();
                string url = Post.urlSearchList;
                Post.Type type = new Post.Type();
                type.language = this.Currentlang;
                NameValueCollection parameters = new NameValueCollection();
                this.postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                this.postStruct.appid = Post.appID;
                new SortedDictionary<string, string>();
                this.postStruct.signature = Post.SHA(Post.GetStringMd5(this.postStruct.appid, this.postStruct.time_stamp, Post.appKey));
                foreach (FieldInfo info in this.postStruct.GetType().GetFields())
                {
                    parameters.Add(info.Name, info.GetValue(this.postStruct).ToString());
                }
                WebClient client = new WebClient();
                client.Headers.Add("language", this.Currentlang);
                parameters["size"] = "100";
                parameters["page"] = "1";
                byte[] bytes = client.UploadValues(url, "POST", parameters);
                string json = Encoding.UTF8.GetString(bytes);
                this.searchListAll = JsonConvert.DeserializeObject<Post.SearchList>(json);
                if (((this.searchListAll != null) && (this.searchListAll.data != null)) && (this.searchListAll.data.Count > 0))
                {
                    // A repeated model_series makes Dictionary.Add throw; the catch below logs it
                    // and leaves the lists filled up to that entry.
                    foreach (SearchListItem item in this.searchListAll.data)
                    {
                        base.Invoke(new MethodInvoker(delegate { this.cbxPrinterList.Items.Add(item.model_series); }));
                        this.listSeries_id.Add(item.series_id.ToString());
                        this.printerInfoList.Add(item.model_series, item);
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.eventErrorLogUpdata("搜索", exception.Message);
            }
        }

        /// <summary>
        /// Replaces the category panel with a flat list of controls: an All item first, then each
        /// category item followed directly by its child buttons, which start hidden. Because they
        /// sit in place right after their parent, showing them expands the list under that parent.
        /// </summary>
        private void GenerateButton(List<Post.SharedClassDataItems> datas)
        {
            this.ClearFlowLayoutPanel(this.flpTitleItems);
            this.dicShareItemList.Clear();
            // The controls are built on a pool thread, and AddFlowlayoutpanel then adds them on
            // the UI thread through Invoke.
            ThreadPool.QueueUserWorkItem(delegate (object a)
            {
                List<Control> list = new List<Control>();
                ucSharedTemplateItems items = new ucSharedTemplateItems();
                items.Size = new Size(this.flpTitleItems.Size.Width - 20, 40);
                items.Dock = DockStyle.Top;
                items.TabIndex = 0;
                items.Name = "ucshare_all";
                items.Margin = new Padding(0, 0, 0, 0);
                items.ButtonText = PublicLanguage._All;
                // An empty Tag makes openItems load with an empty data_book_id, which is how the
                // All item is requested.
                items.Tag = "";
                items.OpenClick += new ucSharedTemplateItems.OpenFileClickEventHandler(this.openItems);
                items.HasChilren = false;
                items.BackColor = Color.Transparent;
                list.Add(items);
                foreach (Post.SharedClassDataItems items2 in datas)
                {
                    items = new ucSharedTemplateItems();
                    items.Size = new Size(this.flpTitleItems.Size.Width - 20, 40);
                    items.Dock = DockStyle.Top;
                    items.TabIndex = 0;
                    items.Name = string.Format("ucshare{0}", items2.id);
                    items.Margin = new Padding(0, 0, 0, 0);
                    items.ButtonText = items2.name;
                    items.Tag = items2.id;
                    items.OpenClick += new ucSharedTemplateItems.OpenFileClickEventHandler(this.openItems);
                    items.BackColor = Color.Transparent;
                    list.Add(items);
                    List<Button> list2 = new List<Button>();
                    if (items2.children != null)
                    {
                        foreach (Post.SharedClassDataItem item in items2.children)
                        {
                            Button button = new Button();
                            button.Size = new Size(this.flpTitleItems.Size.Width - 20, 40);
                            button.Dock = DockStyle.Top;
                            button.TabIndex = 0;
                            button.FlatStyle = FlatStyle.Flat;
                            button.Name = string.Format("btn{0}||{1}", item.id, item.name);
                            button.Margin = new Padding(0, 0, 0, 0);
                            button.Padding = new Padding(0, 0, 0, 0);
                            button.Text = item.name;
                            button.Tag = item.id;
                            button.Click += new EventHandler(this.CategorySwitch_Click);
                            button.BackColor = Color.Transparent;
                            button.FlatAppearance.BorderSize = 0;
                            button.FlatAppearance.MouseOverBackColor = Color.White;
                            list2.Add(button);
                            // Child buttons stay hidden until openItems toggles their parent open.
                            button.Visible = false;
                            list.Add(button);
                        }
                    }
                    else
                    {
                        items.HasChilren = false;
                    }
                    // The key is the category id, which openItems matches against the item's Tag
                    // to find the buttons to show or hide.
                    this.dicShareItemList.Add(items2.id, list2);
                }
                // The first control in this list is the All item, which AddFlowlayoutpanel opens
                // on first load.
                this.AddFlowlayoutpanel(this.flpTitleItems, list.ToArray());
            });
        }

        /// <summary>
        /// Loads one page of templates for a category (tag), adding the selected series, the filter
        /// choices and the sort key, then refills the result panel with cards. It updates the page
        /// count unless pageChange suppressed that. An empty response leaves the panel cleared.
        /// </summary>
        private void GeneratePreviewTemplate(string tag, int page = 1, string order = "")
        {
            this.ClearFlowLayoutPanel(this.flowLayoutPanel1);
            WebClient client = new WebClient();
            client.Headers.Add("language", this.Currentlang);
            NameValueCollection parameters = new NameValueCollection();
            parameters["size"] = string.Format("{0}", this.pagesize);
            parameters["page"] = string.Format("{0}", page);
            // A null tag is sent as an empty id, the same as the All item.
            parameters["data_book_id"] = tag ?? "";
            parameters["sort"] = order;
            // With no series chosen, series_id is left out of the request.
            if (this.cbxPrinterList.SelectedIndex != -1)
            {
                parameters["series_id"] = this.listSeries_id[this.cbxPrinterList.SelectedIndex];
            }
            if (this.selectInfo.Count > 0)
            {
                int startIndex = 0;
                // The size choice, when present, is expected as the first entry; startIndex 1 then
                // keeps it out of the label list.
                if (this.selectInfo[0].Contains(PublicLanguage._Size))
                {
                    startIndex = 1;
                    // The × sign is sent as an asterisk.
                    string str2 = this.selectInfo[0].Replace('×', '*');
                    if (!string.IsNullOrEmpty(str2))
                    {
                        parameters["size_id"] = str2;
                    }
                }
                string str3 = "";
                // Joins the non-empty entries with commas; for example {"A", "", "B"} with no size
                // entry gives label_id "A,B".
                for (int i = startIndex; i < this.selectInfo.Count; i++)
                {
                    if (!string.IsNullOrEmpty(this.selectInfo[i]))
                    {
                        if (string.IsNullOrEmpty(str3))
                        {
                            str3 = this.selectInfo[i];
                        }
                        else
                        {
                            str3 = str3 + "," + this.selectInfo[i];
                        }
                    }
                }
                if (!string.IsNullOrEmpty(str3))
                {
                    parameters["label_id"] = str3;
                }
            }
            this.postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            this.postStruct.appid = Post.appID;
            new SortedDictionary<string, string>();
            this.postStruct.signature = Post.SHA(Post.GetStringMd5(this.postStruct.appid, this.postStruct.time_stamp, Post.appKey));
            foreach (FieldInfo info in this.postStruct.GetType().GetFields())
            {
                parameters.Add(info.Name, info.GetValue(this.postStruct).ToString());
            }
            byte[] bytes = client.UploadValues(Post.urlGetCidTempList, "POST", parameters);
            string json = Encoding.UTF8.GetString(bytes);
            Post.SharedCidTempList rb = JsonConvert.DeserializeObject<Post.SharedCidTempList>(json);
            if (((rb != null) && (rb.data != null)) && (rb.data.Count > 0))
            {
                this.TotalPage = rb.count;
                // Rounds up to whole pages: 17 items at a page size of 8 gives 17 % 8 = 1, so 17 /
                // 8 + 1 = 3 pages; 16 items gives exactly 2.
                this.TotalNum = (this.TotalPage % this.pagesize) == 0 ? (this.TotalPage / this.pagesize) : ((this.TotalPage / this.pagesize) + 1);
                if (this.refreshpageControl)
                {
                    this.myPageControl.setPageCount(this.TotalNum);
                }
                this.refreshpageControl = true;
                // Cards are built on a pool thread; each one starts its own thumbnail download,
                // and the finished set is added through Invoke.
                ThreadPool.QueueUserWorkItem(delegate (object a)
                {
                    List<Control> list = new List<Control>();
                    foreach (Post.SharedCidTempListItem item in rb.data)
                    {
                        Control control = this.GetControl(item);
                        list.Add(control);
                    }
                    this.AddFlowlayoutpanel(this.flowLayoutPanel1, list.ToArray());
                });
            }
        }

        /// <summary>
        /// Keyword search over all templates: it sends the search box text as q with the page size
        /// and page. It fills the panel the same way as the category load, and any error is
        /// ignored.
        /// </summary>
        private void GeneratePreviewTemplate(int page = 1)
        {
            try
            {
                this.ClearFlowLayoutPanel(this.flowLayoutPanel1);
                WebClient client = new WebClient();
                client.Headers.Add("language", this.Currentlang);
                NameValueCollection parameters = new NameValueCollection();
                parameters["size"] = string.Format("{0}", this.pagesize);
                parameters["page"] = string.Format("{0}", page);
                // This overload sends no category, series, label or sort filters.
                parameters["q"] = this.txt_search.TextBoxText ?? "";
                this.postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                this.postStruct.appid = Post.appID;
                new SortedDictionary<string, string>();
                this.postStruct.signature = Post.SHA(Post.GetStringMd5(this.postStruct.appid, this.postStruct.time_stamp, Post.appKey));
                foreach (FieldInfo info in this.postStruct.GetType().GetFields())
                {
                    parameters.Add(info.Name, info.GetValue(this.postStruct).ToString());
                }
                byte[] bytes = client.UploadValues(Post.urlTemplateSearchData, "POST", parameters);
                string json = Encoding.UTF8.GetString(bytes);
                Post.SharedCidTempList rb = JsonConvert.DeserializeObject<Post.SharedCidTempList>(json);
                if (((rb != null) && (rb.data != null)) && (rb.data.Count > 0))
                {
                    this.TotalPage = rb.count;
                    this.TotalNum = (this.TotalPage % this.pagesize) == 0 ? (this.TotalPage / this.pagesize) : ((this.TotalPage / this.pagesize) + 1);
                    if (this.refreshpageControl)
                    {
                        this.myPageControl.setPageCount(this.TotalNum);
                    }
                    this.refreshpageControl = true;
                    ThreadPool.QueueUserWorkItem(delegate (object a)
                    {
                        List<Control> list = new List<Control>();
                        foreach (Post.SharedCidTempListItem item in rb.data)
                        {
                            Control control = this.GetControl(item);
                            list.Add(control);
                        }
                        this.AddFlowlayoutpanel(this.flowLayoutPanel1, list.ToArray());
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes and disposes every control. The outer loop repeats until the collection is
        /// empty, because removing controls during the foreach can skip some of them.
        /// </summary>
        private void ClearFlowLayoutPanel(FlowLayoutPanel flp)
        {
            while (flp.Controls.Count > 0)
            {
                foreach (Control control in flp.Controls)
                {
                    flp.Controls.Remove(control);
                    control.Dispose();
                }
            }
        }

        /// <summary>
        /// Click on a child category button: it swaps the highlight colour from the previous button
        /// to this one, makes it the active source, and loads page 1.
        /// </summary>
        private void CategorySwitch_Click(object sender, EventArgs e)
        {
            this.num = 1;
            Button button = (Button)sender;
            if (this.Last != null)
            {
                this.Last.ForeColor = Color.FromArgb(0x7b, 0x89, 0xa1);
            }
            button.ForeColor = Color.FromArgb(0, 0x35, 0x91);
            this.Last = button;
            // reset_flp sets CurPage to 1 before the load, so a new category always starts at its
            // first page.
            this.reset_flp(this.flowLayoutPanel1);
            this.GeneratePreviewTemplate(button.Tag.ToString(), this.CurPage, this.order);
            // The Tag holds the category id and is unboxed as an int.
            this._Type = (int)button.Tag;
        }

        /// <summary>
        /// Click on a top-level item. An item with children toggles open or closed and shows or
        /// hides its child buttons. An item without children becomes the active source: it drops
        /// any child highlight and loads its templates at CurPage.
        /// </summary>
        private void openItems(object sender, EventArgs e)
        {
            ucSharedTemplateItems items = (ucSharedTemplateItems)sender;
            // On the first click this item is remembered; later, the previously opened leaf item
            // is deselected when another item is clicked.
            if (this.lastUcShared == null)
            {
                this.lastUcShared = items;
            }
            else if ((this.lastUcShared != items) && !this.lastUcShared.HasChilren)
            {
                this.lastUcShared.ItemSelect = false;
            }
            this.lastUcShared = items;
            if (items.HasChilren)
            {
                items.ItemSelect = !items.ItemSelect;
                foreach (KeyValuePair<int, List<Button>> pair in this.dicShareItemList)
                {
                    this.isShowChilrenItem = true;
                    // An empty Tag (the All item) has no entry in dicShareItemList, so the search
                    // stops.
                    if (string.IsNullOrEmpty(items.Tag.ToString()))
                    {
                        break;
                    }
                    if (pair.Key == ((int)items.Tag))
                    {
                        foreach (Button button in pair.Value)
                        {
                            button.Visible = items.ItemSelect;
                        }
                        break;
                    }
                }
            }
            else
            {
                // Setting Last to null makes refalshTemplate, refresh and scroll fall back to this
                // item.
                items.ItemSelect = true;
                if (this.Last != null)
                {
                    this.Last.ForeColor = Color.FromArgb(0x7b, 0x89, 0xa1);
                }
                this.isShowChilrenItem = false;
                this.Last = null;
                this.GeneratePreviewTemplate(items.Tag.ToString(), this.CurPage, this.order);
            }
        }

        private void Button_MouseEnter(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            button.ForeColor = Color.FromArgb(0, 0x35, 0x91);
        }

        /// <summary>
        /// Double-click on a card or its thumbnail. It downloads the template file under the
        /// template's name plus the extension of its URL, adds the first canvas image as the
        /// background, stores the resulting path in Path and closes the form with OK. On failure it
        /// shows an error and the form stays open.
        /// </summary>
        private void Download_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string str3;
            Panel panel = (Panel)sender;
            // Cards carry the list item in Tag. Otherwise the Tag string is split on commas, the
            // first part is used as the file URL and the last part as the name.
            Post.SharedCidTempListItem tag = panel.Tag as Post.SharedCidTempListItem;
            if (tag == null)
            {
                string[] strArray = panel.Tag.ToString().Split(new char[] { ',' });
                tag = new Post.SharedCidTempListItem
                {
                    file_pc = strArray[0],
                    name = strArray[strArray.Length - 1]
                };
            }
            string file_pc = tag.file_pc;
            string str2 = tag.name;
            string str = "";
            // Only the first canvas image is used; with none, the background patch is skipped.
            if (tag.canvas_img.Count > 0)
            {
                str = tag.canvas_img.FirstOrDefault<string>();
            }
            // The extension comes from the download URL and the base name from the template name;
            // for example, name "Box" and a URL ending in ".xml" give "Box.xml".
            string extension = System.IO.Path.GetExtension(file_pc);
            string fileName = str2 + extension;
            string sharedFolder = System.IO.Path.Combine(this.path, "Template", "shared");
            string destFileName = System.IO.Path.Combine(sharedFolder, fileName);
            // The template name can contain path segments, so a destination that resolves outside
            // Template\shared is rejected before anything is deleted or written.
            if (!IsInsideFolder(sharedFolder, destFileName))
            {
                MessageBox.Show(PublicLanguage._DownloadFail, PublicLanguage._DownloadFail_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // An older download with the same name is replaced.
            if (File.Exists(destFileName))
            {
                File.Delete(destFileName);
            }
            bool flag = PublicTool.HeplerClass.HttpDown.HttpDownload(file_pc, destFileName);
            if (!flag)
            {
                MessageBox.Show(PublicLanguage._DownloadFail, PublicLanguage._DownloadFail_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // Path may differ from destFileName if the file had to be decrypted in
                // PatchCanvasBackground.
                this.Path = str3 = this.PatchCanvasBackground(destFileName, str);
                this.DialogResult = DialogResult.OK;
                this.Close();

            }
        }

        /// <summary>
        /// Tells whether filePath, once fully resolved, lies under baseFolder. For example, base
        /// "C:\App\Template\shared" becomes "C:\App\Template\shared\", and "..\x.xml" resolves to
        /// "C:\App\Template\x.xml", so the answer is false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string filePath)
        {
            // Trimming and then adding one separator stops a sibling such as "sharedX" from
            // passing as a prefix match.
            string basePath = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(filePath);
            // The comparison ignores case, matching how Windows paths compare.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes canvas_img into RootData/Canvas_Background only when that node exists and is
        /// blank, and returns the path of the file it loaded. It returns templatePath unchanged
        /// when there is no image or when any step fails.
        /// </summary>
        private string PatchCanvasBackground(string templatePath, string canvas_img)
        {
            if (string.IsNullOrEmpty(canvas_img))
            {
                return templatePath;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                string path = templatePath;
                try
                {
                    // A plain XML file loads directly; a parse failure is taken to mean the file
                    // needs EncryptionAssistant.GetDecryptFile, which may change path through ref.
                    document.Load(path);
                }
                catch (XmlException)
                {
                    EncryptionAssistant.GetDecryptFile(ref path);
                    document.Load(path);
                }
                XmlNode node = document.SelectSingleNode("RootData/Canvas_Background");
                if (node == null)
                {
                    return path;
                }
                string innerText = node.InnerText ?? string.Empty;
                // An existing background is never overwritten.
                if (!string.IsNullOrWhiteSpace(innerText))
                {
                    return path;
                }
                node.InnerText = canvas_img;
                document.Save(path);
                return path;
            }
            catch (Exception exception)
            {
                LogHelper.eventErrorLogUpdata("showfoot ", exception.Message);
                // On error the caller still receives the downloaded file's path, without the
                // background patch.
                return templatePath;
            }
        }

        /// <summary>
        /// Reloads from page 1 with the current sort. An empty or placeholder search box reloads
        /// the active child category, or the whole category tree when none is active; otherwise it
        /// reruns the keyword search.
        /// </summary>
        private void Btn_Refresh_Click(object sender, EventArgs e)
        {
            this.CurPage = 1;
            if ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))
            {
                if (this.Last != null)
                {
                    this.GeneratePreviewTemplate(this.Last.Tag.ToString(), this.CurPage, this.order);
                }
                else
                {
                    this.RefreshUI();
                }
            }
            else
            {
                this.GeneratePreviewTemplate(this.CurPage);
            }
        }

        /// <summary>
        /// Downloads a card's thumbnail into Template\shared\&lt;id&gt;\&lt;name&gt; and draws it,
        /// scaled, into the panel's background. Invoke runs the whole delegate on the UI thread, so
        /// the calling Task only waits for it. Errors are logged.
        /// </summary>
        private void DownloadThumbnails(Post.SharedCidTempListItem item, Panel panel)
        {
            try
            {
                // this.path is the application base directory, which ends with a separator, so the
                // folder is joined by plain string formatting.
                Action<string> method = delegate (string x)
                {
                    string path = string.Format(@"{0}Template\shared\{1}", this.path, item.id);
                    string destFileName = string.Format(@"{0}Template\shared\{1}\{2}", this.path, item.id, item.name);
                    string sharedFolder = string.Format(@"{0}Template\shared", this.path);
                    // Both the per-item folder and the file inside it must resolve within the
                    // shared folder; otherwise nothing is downloaded.
                    if (!IsInsideFolder(sharedFolder, path) || !IsInsideFolder(path, destFileName))
                    {
                        return;
                    }
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    bool flag = PublicTool.HeplerClass.HttpDown.HttpDownload(item.image_address, destFileName);
                    if (!flag)
                    {
                        // A failed download's file is deleted so that no partial image is left
                        // behind.
                        File.Delete(destFileName);
                    }
                    if (flag)
                    {
                        // A 138×140 canvas filled with a light background colour; the image is
                        // centred on it.
                        Bitmap image = new Bitmap(138, 140);
                        using (Graphics graphics = Graphics.FromImage(image))
                        {
                            graphics.FillRectangle(new SolidBrush(Color.FromArgb(0xf5, 0xf8, 0xfc)), 0, 0, image.Width, image.Height);
                            Bitmap iamge2 = PublicTool.HeplerClass.HttpDown.ReadImageFile(destFileName);
                            // Only images whose longer side is at least the canvas width are
                            // scaled down; smaller ones are drawn at full size.
                            int length = (iamge2.Width >= iamge2.Height) ? iamge2.Width : iamge2.Height;
                            // For example, a 276×200 image has a longer side of 276, so the factor
                            // is round(138 / 276, 2) = 0.5, and it is drawn at 138×100 at (0, 20).
                            // A 100×80 image keeps factor 1 and is drawn at (19, 30).
                            float num2 = (length >= image.Width) ? ((float)Math.Round((double)(((float)image.Width) / ((float)length)), 2)) : 1f;
                            int num3 = (int)(iamge2.Width * num2);
                            int num4 = (int)(iamge2.Height * num2);
                            graphics.DrawImage(iamge2, (image.Width - num3) / 2, (image.Height - num4) / 2, num3, num4);
                            iamge2.Dispose();
                        }
                        // The panel gets a copy, so disposing the working bitmap does not affect
                        // what the panel shows.
                        panel.BackgroundImage = (Bitmap)image.Clone();
                        image.Dispose();
                    }
                };
                base.Invoke(method, new object[] { "" });
            }
            catch (Exception exception)
            {
                LogHelper.eventErrorLogUpdata("搜索", exception.Message);
            }
        }

        /// <summary>
        /// Opens the upload dialog modally, centred on this form, and disposes it when it closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (Upload upload = new Upload(typeid, typename))
            {
                upload.StartPosition = FormStartPosition.CenterParent;
                upload.ShowDialog();
            }
        }

        /// <summary>
        /// Loads the next page when the result panel is scrolled to its end, but only while a child
        /// category is active. CurPage is raised before the load.
        /// </summary>
        private void flp_OnScrollToEnd(object sender, EventArgs e)
        {
            // TotalPage holds the item count here: with 17 items, 17 / 8 + 1 = 3, so pages keep
            // loading until CurPage reaches 3.
            if ((this.TotalPage / this.pagesize) + 1 > this.CurPage)
            {
                if (this.Last != null)
                {
                    this.CurPage++;
                    if ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))
                    {
                        this.GeneratePreviewTemplate(this.Last.Tag.ToString(), this.CurPage, this.order);
                    }
                    else
                    {
                        this.GeneratePreviewTemplate(this.CurPage);
                    }
                    this._Type = (int)this.Last.Tag;
                }
            }
        }

        /// <summary>
        /// Loads pageNum from the active source. A child button comes first; otherwise, if no item
        /// was toggled open, the last opened top-level item is used. The search box decides between
        /// the category load and the keyword search. When only a toggled parent is active, nothing
        /// loads.
        /// </summary>
        private void refalshTemplate(int pageNum)
        {
            if (this.Last != null)
            {
                if ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))
                {
                    this.GeneratePreviewTemplate(this.Last.Tag.ToString(), pageNum, this.order);
                }
                else
                {
                    this.GeneratePreviewTemplate(pageNum);
                }
                if (!string.IsNullOrEmpty(this.Last.Tag.ToString()))
                {
                    this._Type = (int)this.Last.Tag;
                }
            }
            else if (!this.isShowChilrenItem)
            {
                // This branch reads lastUcShared.Tag, so at least one top-level item must have
                // been opened, as the automatic open of the All item does on first load.
                if ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))
                {
                    this.GeneratePreviewTemplate(this.lastUcShared.Tag.ToString(), pageNum, this.order);
                }
                else
                {
                    this.GeneratePreviewTemplate(pageNum);
                }
                if (!string.IsNullOrEmpty(this.lastUcShared.Tag.ToString()))
                {
                    this._Type = (int)this.lastUcShared.Tag;
                }
            }
        }

        /// <summary>
        /// Returns to page 1 and resets the vertical scroll range of the result panel to 100 with a
        /// large change of 10, ready for the next list.
        /// </summary>
        private void reset_flp(FlowLayoutPanel flp)
        {
            this.CurPage = 1;
            flp.VerticalScroll.Maximum = 0x64;
            flp.VerticalScroll.LargeChange = 10;
        }

        /// <summary>
        /// Builds a 160×210 result card: a 140×140 thumbnail panel, a name label and a "width *
        /// height" label. Both panels carry the list item in Tag and handle double-clicks, so
        /// clicking either one downloads the template.
        /// </summary>
        private Control GetControl(Post.SharedCidTempListItem item)
        {
            Panel panel = new Panel
            {
                Name = "panel_item",
                Size = new Size(160, 210),
                TabIndex = 10,
                Margin = new Padding(2, 5, 0, 2),
                BorderStyle = BorderStyle.FixedSingle,
                Tag = item
            };
            Panel panel1 = new Panel
            {
                Location = new Point(10, 10),
                Name = "panel1",
                Size = new Size(140, 140),
                TabIndex = 0,
                Tag = item
            };
            panel.Controls.Add(panel1);
            string image_str = item.image_address;
            string name = item.name;
            // The thumbnail is fetched on its own Task; DownloadThumbnails then does its drawing
            // on the UI thread.
            Task task = new Task(delegate
            {
                this.DownloadThumbnails(item, panel1);
            });
            task.Start();
            Label label = new Label
            {
                Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0),
                Location = new Point(10, 160),
                Size = new Size(140, 20),
                TabIndex = 1,
                Text = item.name,
                ForeColor = Color.FromArgb(0x1a, 0x1d, 0x21),
                TextAlign = ContentAlignment.MiddleLeft
            };
            panel.Controls.Add(label);
            Label label2 = new Label
            {
                Location = new Point(10, 0xb8),
                Size = new Size(140, 15),
                TabIndex = 1,
                ForeColor = Color.FromArgb(0x53, 0x5d, 0x6c),
                Text = string.Format("{0} * {1}", item.width, item.height)
            };
            panel.Controls.Add(label2);
            panel.MouseDoubleClick += new MouseEventHandler(this.Download_MouseDoubleClick);
            panel1.MouseDoubleClick += new MouseEventHandler(this.Download_MouseDoubleClick);
            return panel;
        }

        /// <summary>
        /// Builds a prefix of strInfo one character at a time until its measured width exceeds
        /// lengh minus 22 pixels, then appends "...". For example, with lengh 100 the cut-off is 78
        /// pixels. A string that never passes the limit is returned whole without the ellipsis.
        /// </summary>
        private string stringFormat(Control cl, string strInfo, int lengh)
        {
            bool flag = false;
            int length = strInfo.Length;
            string str = "";
            for (int i = 1; i <= length; i++)
            {
                // The width of the previous prefix is checked before the next character is added,
                // so the prefix returned is the first one to pass the limit.
                if (GetMaxTextLength(cl, str) > (lengh - 0x16))
                {
                    flag = true;
                    break;
                }
                str = strInfo.Substring(0, i);
            }
            if (flag)
            {
                str = str + "...";
            }
            return str;
        }

        /// <summary>
        /// Returns the pixel width of the text when drawn in the control's font, as measured by
        /// TextRenderer.
        /// </summary>
        public static int GetMaxTextLength(Control cl, string strMax)
        {
            int width = TextRenderer.MeasureText(strMax, cl.Font).Width;
            return width;
        }

        /// <summary>
        /// Replaces the panel's children on the UI thread, with layout suspended during the swap.
        /// If no top-level item has been opened yet, it opens controls[0], which in the category
        /// list is the All item, so the first load shows all templates.
        /// </summary>
        private void AddFlowlayoutpanel(FlowLayoutPanel flp, Control[] controls)
        {
            try
            {
                base.Invoke(new MethodInvoker(delegate
                {
                    flp.SuspendLayout();
                    flp.Controls.Clear();
                    flp.Controls.AddRange(controls);
                    flp.ResumeLayout(true);
                    if (this.lastUcShared == null)
                    {
                        this.openItems(controls[0], null);
                    }
                }));
            }
            catch (Exception exception)
            {
                LogHelper.eventErrorLogUpdata("搜索", exception.Message);
            }
        }

        /// <summary>
        /// Same UI-thread swap as AddFlowlayoutpanel, without the automatic open; it is used for
        /// the page-control panel.
        /// </summary>
        private void AddFlowlayoutpanels(FlowLayoutPanel flp, Control[] controls)
        {
            try
            {
                base.Invoke(new MethodInvoker(delegate
                {
                    flp.SuspendLayout();
                    flp.Controls.Clear();
                    flp.Controls.AddRange(controls);
                    flp.ResumeLayout(true);
                }));
            }
            catch (Exception exception)
            {
                LogHelper.eventErrorLogUpdata("搜索", exception.Message);
            }
        }

        /// <summary>
        /// True after a keyword search starts; PreFilterMessage uses it to return to the category
        /// view once the box is emptied.
        /// </summary>
        private bool IsSearch { get; set; }

        /// <summary>
        /// Enter in the search box: an empty or placeholder box reloads the category view, and any
        /// other text runs the keyword search from page 1 and marks a search as active.
        /// </summary>
        private void txt_search_TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // 判断有效性
                if ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))
                {
                    this.txt_search.IsEnter = false;
                    this.CurPage = 1;
                    if (this.Last != null)
                    {
                        this.GeneratePreviewTemplate(this.Last.Tag.ToString(), this.CurPage, this.order);
                    }
                    else
                    {
                        this.RefreshUI();
                    }
                }
                else
                {
                    this.txt_search.IsEnter = true;
                    this.CurPage = 1;
                    this.GeneratePreviewTemplate(1);
                    this.IsSearch = true;
                }
            }
        }

        /// <summary>
        /// Clear button of the search box: the same choice as Enter, except that the empty case
        /// always reloads the whole category tree, even when a child button is active.
        /// </summary>
        private void txt_search_ClearButtonClick(object sender, EventArgs e)
        {
            // 判断有效性
            if ((this.txt_search.TextBoxText == this.txt_search.TextBoxDefaultText) || string.IsNullOrEmpty(this.txt_search.TextBoxText))
            {
                this.txt_search.IsEnter = false;
                this.CurPage = 1;
                this.RefreshUI();
            }
            else
            {
                this.txt_search.IsEnter = true;
                this.CurPage = 1;
                this.GeneratePreviewTemplate(1);
                this.IsSearch = true;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the sort menu at the mouse pointer's screen position.
        /// </summary>
        private void button2_MouseClick(object sender, MouseEventArgs e)
        {
            Point mousePosition = Control.MousePosition;
            this.contextMenuStrip1.Show(mousePosition);
        }

        /// <summary>
        /// Marks only the clicked sort option as checked, stores its Tag as the sort key and
        /// reloads from page 1.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every item in this menu is a ToolStripMenuItem, so the foreach cast holds.
            foreach (ToolStripMenuItem item in this.contextMenuStrip1.Items)
            {
                if (item.Name == e.ClickedItem.Name)
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
            // The default option's Tag is never sent; it maps to an empty sort key.
            if (e.ClickedItem.Name == "ItemDefault")
            {
                this.order = "";
            }
            else
            {
                this.order = e.ClickedItem.Tag.ToString();
            }
            this.Btn_Refresh_Click(null, null);
        }

        /// <summary>
        /// Goes one page back, stopping at page 1; for example, num 1 stays 1 and nothing reloads.
        /// </summary>
        private void btnAboveData_Click(object sender, EventArgs e)
        {
            this.CurrentNum = this.num;
            this.num = (this.num > 1) ? (this.num - 1) : 1;
            if (this.CurrentNum != this.num)
            {
                this.refalshTemplate(this.num);
            }
        }

        /// <summary>
        /// Goes one page forward, capped at TotalNum.
        /// </summary>
        private void btnNextData_Click(object sender, EventArgs e)
        {
            this.CurrentNum = this.num;
            this.num++;
            // With 3 pages: num 1 becomes 2, since 2 + 1 > 3 is false; num 2 becomes 3, since 3 +
            // 1 > 3 sets it to TotalNum.
            this.num = (this.num + 1) > this.TotalNum ? this.TotalNum : this.num;
            if (this.CurrentNum != this.num)
            {
                this.refalshTemplate(this.num);
            }
        }

        /// <summary>
        /// Jumps to page 1, reloading only if another page was showing.
        /// </summary>
        private void btnFrontData_Click(object sender, EventArgs e)
        {
            this.CurrentNum = this.num;
            this.num = 1;
            if (this.CurrentNum != this.num)
            {
                this.refalshTemplate(this.num);
            }
        }

        /// <summary>
        /// Jumps to the last page, reloading only if another page was showing.
        /// </summary>
        private void btnLastData_Click(object sender, EventArgs e)
        {
            this.CurrentNum = this.num;
            this.num = this.TotalNum;
            if (this.CurrentNum != this.num)
            {
                this.refalshTemplate(this.num);
            }
        }

        /// <summary>
        /// Applies the current language to the form's controls and to the sort menu's items.
        /// </summary>
        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);
            Localization.RefreshToolbarLanguage(this.contextMenuStrip1);
        }

        /// <summary>
        /// Opens the filter dialog with size, recommended-size and label lists. With no series
        /// chosen they come from two global requests; otherwise they come from the chosen series'
        /// entry in searchListAll. On OK it stores the choices and reloads page 1. Any error, from
        /// a request or the dialog, drops the action silently.
        /// </summary>
        private void btnSelectInfo_Click(object sender, EventArgs e)
        {
            List<Size_listItem> sizeList = new List<Size_listItem>();
            List<Label_listItem> listItem = new List<Label_listItem>();
            List<Rec_sizeItem> rec_sizeItem = new List<Rec_sizeItem>();
            try
            {
                if (this.cbxPrinterList.SelectedIndex == -1)
                {
                    sizeList = this.getSizeList();
                    listItem = this.getListItem();
                }
                else
                {
                    // The series is found by its displayed text, which matches because the combo
                    // items were added from model_series.
                    foreach (SearchListItem items in this.searchListAll.data)
                    {
                        if (this.cbxPrinterList.Text == items.model_series)
                        {
                            sizeList = items.size_list;
                            rec_sizeItem = items.rec_size;
                            listItem = items.label_list;
                            break;
                        }
                    }
                }
                using (FormSelectSharedTemplate template = new FormSelectSharedTemplate(sizeList, rec_sizeItem, listItem))
                {
                    template.StartPosition = FormStartPosition.CenterParent;
                    // The dialog receives the current choices so that it can show them; on OK, its
                    // own list replaces them.
                    template.selectInfo = this.selectInfo;
                    if (template.ShowDialog() == DialogResult.OK)
                    {
                        this.selectInfo = template.selectInfo;
                        this.CurrentNum = 1;
                        this.refalshTemplate(this.CurrentNum);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fetches the global size list without a series filter; the response's data must not be
        /// null.
        /// </summary>
        private List<Size_listItem> getSizeList()
        {
            string url = Post.urlSearchSize;
            Post.Type type = new Post.Type();
            type.language = this.Currentlang;
            NameValueCollection parameters = new NameValueCollection();
            this.postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            this.postStruct.appid = Post.appID;
            new SortedDictionary<string, string>();
            this.postStruct.signature = Post.SHA(Post.GetStringMd5(this.postStruct.appid, this.postStruct.time_stamp, Post.appKey));
            foreach (FieldInfo info in this.postStruct.GetType().GetFields())
            {
                parameters.Add(info.Name, info.GetValue(this.postStruct).ToString());
            }
            WebClient client = new WebClient();
            client.Headers.Add("language", this.Currentlang);
            // Both values are set after the reflected fields, so appid here replaces the value
            // that was copied from postStruct.
            parameters["series_id"] = "";
            parameters["appid"] = "1";
            byte[] bytes = client.UploadValues(url, "POST", parameters);
            string json = Encoding.UTF8.GetString(bytes);
            GetSizeList list2 = JsonConvert.DeserializeObject<GetSizeList>(json);
            // An empty or failed response throws here, and btnSelectInfo_Click's catch then skips
            // the dialog.
            return list2.data.size_list;
        }

        /// <summary>
        /// Fetches the global label list (up to 100 entries, page 1) and returns the response's
        /// data list.
        /// </summary>
        private List<Label_listItem> getListItem()
        {
            string url = Post.urlLabelList;
            Post.Type type = new Post.Type();
            type.language = this.Currentlang;
            NameValueCollection parameters = new NameValueCollection();
            this.postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            this.postStruct.appid = Post.appID;
            new SortedDictionary<string, string>();
            this.postStruct.signature = Post.SHA(Post.GetStringMd5(this.postStruct.appid, this.postStruct.time_stamp, Post.appKey));
            foreach (FieldInfo info in this.postStruct.GetType().GetFields())
            {
                parameters.Add(info.Name, info.GetValue(this.postStruct).ToString());
            }
            WebClient client = new WebClient();
            client.Headers.Add("language", this.Currentlang);
            parameters["size"] = "100";
            parameters["page"] = "1";
            byte[] bytes = client.UploadValues(url, "POST", parameters);
            string json = Encoding.UTF8.GetString(bytes);
            GetListItem item = JsonConvert.DeserializeObject<GetListItem>(json);
            return item.data;
        }

        /// <summary>
        /// Filters chosen for one series do not apply to another, so they are cleared before
        /// reloading the current paging-button page.
        /// </summary>
        private void cbxPrinterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.selectInfo.Clear();
            this.refalshTemplate(this.CurrentNum);
        }

        /// <summary>
        /// Disposes the designer components container (context menu and tooltip) before the base
        /// form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top bar with search, series and filter controls, a two-column body
        /// with the category list and the result cards, and a bottom panel for the page control.
        /// Each sort-menu item's Tag is the key sent as sort, except the default item's. The search
        /// box's "Search" text is replaced by the localized prompt in SharedTemplates_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharedTemplates));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flpTitleItems = new System.Windows.Forms.FlowLayoutPanel();
            this.pl_Top_Buttom = new System.Windows.Forms.Panel();
            this.btnSelectInfo = new System.Windows.Forms.Button();
            this.cbxPrinterList = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_search = new CustomControls.CYK.TextBoxEx2();
            this.panel5 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemCodeToLow = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemCodeToHight = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSizeToBig = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSizeToSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pl_Top_Buttom.SuspendLayout();
            this.panel5.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.pl_Top_Buttom, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel5, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.flpTitleItems, 0, 0);
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.FromArgb(0x7b, 0x89, 0xa1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flpTitleItems
            // 
            resources.ApplyResources(this.flpTitleItems, "flpTitleItems");
            this.flpTitleItems.Name = "flpTitleItems";
            // 
            // pl_Top_Buttom
            // 
            this.pl_Top_Buttom.BackColor = System.Drawing.Color.White;
            this.pl_Top_Buttom.Controls.Add(this.btnSelectInfo);
            this.pl_Top_Buttom.Controls.Add(this.cbxPrinterList);
            this.pl_Top_Buttom.Controls.Add(this.label6);
            this.pl_Top_Buttom.Controls.Add(this.label5);
            this.pl_Top_Buttom.Controls.Add(this.txt_search);
            resources.ApplyResources(this.pl_Top_Buttom, "pl_Top_Buttom");
            this.pl_Top_Buttom.Name = "pl_Top_Buttom";
            // 
            // btnSelectInfo
            // 
            this.btnSelectInfo.BackColor = System.Drawing.Color.White;
            this.btnSelectInfo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0x35, 0x91);
            this.btnSelectInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnSelectInfo, "btnSelectInfo");
            this.btnSelectInfo.ForeColor = System.Drawing.Color.FromArgb(0, 0x35, 0x91);
            this.btnSelectInfo.Name = "btnSelectInfo";
            this.btnSelectInfo.UseVisualStyleBackColor = false;
            this.btnSelectInfo.Click += new System.EventHandler(this.btnSelectInfo_Click);
            // 
            // cbxPrinterList
            // 
            this.cbxPrinterList.FormattingEnabled = true;
            resources.ApplyResources(this.cbxPrinterList, "cbxPrinterList");
            this.cbxPrinterList.Name = "cbxPrinterList";
            this.cbxPrinterList.SelectedIndexChanged += new System.EventHandler(this.cbxPrinterList_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.label5.Name = "label5";
            // 
            // txt_search
            // 
            this.txt_search.BackColor = System.Drawing.Color.White;
            this.txt_search.BackColors = System.Drawing.Color.White;
            resources.ApplyResources(this.txt_search, "txt_search");
            this.txt_search.ForeColor = System.Drawing.Color.FromArgb(0x7b, 0x89, 0xa1);
            this.txt_search.IsAutoClear = true;
            this.txt_search.IsEnter = false;
            this.txt_search.Name = "txt_search";
            this.txt_search.PanelPadding = new System.Windows.Forms.Padding(10, 9, 0x13, 2);
            this.txt_search.TextBoxDefaultText = "Search";
            this.txt_search.TextBoxReadOnly = false;
            this.txt_search.TextBoxText = "Search";
            this.txt_search.ClearButtonClick += new CustomControls.CYK.TextBoxEx2.ClearButtonClickEventHandler(this.txt_search_ClearButtonClick);
            this.txt_search.TextBoxKeyPress += new CustomControls.CYK.TextBoxEx2.TextBoxKeyPressEventHandler(this.txt_search_TextBoxKeyPress);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.flowLayoutPanel2);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemDefault,
            this.ItemCodeToLow,
            this.ItemCodeToHight,
            this.ItemSizeToBig,
            this.ItemSizeToSmall});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Tag = "CloudMenu";
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // ItemDefault
            // 
            resources.ApplyResources(this.ItemDefault, "ItemDefault");
            this.ItemDefault.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.ItemDefault.Name = "ItemDefault";
            this.ItemDefault.Tag = "cannot_modify";
            // 
            // ItemCodeToLow
            // 
            resources.ApplyResources(this.ItemCodeToLow, "ItemCodeToLow");
            this.ItemCodeToLow.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.ItemCodeToLow.Name = "ItemCodeToLow";
            this.ItemCodeToLow.Tag = "time_up";
            // 
            // ItemCodeToHight
            // 
            resources.ApplyResources(this.ItemCodeToHight, "ItemCodeToHight");
            this.ItemCodeToHight.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.ItemCodeToHight.Name = "ItemCodeToHight";
            this.ItemCodeToHight.Tag = "time_down";
            // 
            // ItemSizeToBig
            // 
            resources.ApplyResources(this.ItemSizeToBig, "ItemSizeToBig");
            this.ItemSizeToBig.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.ItemSizeToBig.Name = "ItemSizeToBig";
            this.ItemSizeToBig.Tag = "size_up";
            // 
            // ItemSizeToSmall
            // 
            resources.ApplyResources(this.ItemSizeToSmall, "ItemSizeToSmall");
            this.ItemSizeToSmall.ForeColor = System.Drawing.Color.FromArgb(0x53, 0x5d, 0x6c);
            this.ItemSizeToSmall.Name = "ItemSizeToSmall";
            this.ItemSizeToSmall.Tag = "size_down";
            // 
            // SharedTemplates
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "SharedTemplates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SharedTemplates_FormClosing);
            this.Load += new System.EventHandler(this.SharedTemplates_Load);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pl_Top_Buttom.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
