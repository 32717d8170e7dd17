/*
 * Builds a driver-download form that matches printer models against a remote catalogue of Windows
 * driver packages. On load it fetches the catalogue's product names and its driver entries, fills
 * the model combo box, lists installed printers that match an entry, and may start an automatic
 * install for the model named by PrintDriverHelp. Searching, refreshing or the Bluetooth dialog
 * reuse the same dictionary, DicModelInfo. Download controls call back through Pmd_EventHandler to
 * rebuild the installed list. Every method that touches controls runs on the UI thread, so the
 * Invoke calls there run synchronously.
 */
using CustomControls;
using MultiLingual;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace PublicTool.Forms
{
    public partial class DriverDownload : Form
    {
        
        [DllImport("hprtio_api", EntryPoint = "WriteData", CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteData(byte[] buf, int buflen);

        public DriverDownload()
        {
            // Controls must exist before the localisation pass can relabel them.
            InitializeComponent();
            ChangeLang();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {            
            Close();
        }

        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);
        }

        /// <summary>
        /// Driver entries keyed by product_name; a key may hold several model names joined by '、'.
        /// It is replaced in Load and can become null if the catalogue request fails.
        /// </summary>
        private Dictionary<string, Data> DicModelInfo = new Dictionary<string, Data>();
        /// <summary>
        /// Product names from the product list request; the combo box falls back to this list when
        /// a filter matches nothing.
        /// </summary>
        private List<string> ModelList = new List<string>();
        /// <summary>
        /// Master list the combo filter searches. It starts as a copy of ModelList; if that is
        /// empty, DriverInstallationInit fills it from DicModelInfo keys instead.
        /// </summary>
        private List<string> allModelNames = new List<string>();
        /// <summary>
        /// Scratch buffer reused by each filter pass.
        /// </summary>
        private List<string> listNew = new List<string>();

        /// <summary>
        /// Load order matters: both network lookups run before any matching, because
        /// DriverInstallationInit and OneClickInstall both read DicModelInfo.
        /// </summary>
        private void DriverDownload_Load(object sender, EventArgs e)
        {
            ModelList = GetModelList() ?? new List<string>();
            DicModelInfo = GetModelInfo();
            foreach (string item in ModelList)
                allModelNames.Add(item);
            CmbModelList.Items.AddRange(allModelNames.ToArray());

            // Turning AutoScroll off before zeroing the scroll maxima lets the values be set;
            // turning it back on makes the panel recompute its scroll bars from its content.
            FlpWasInstalled.AutoScroll = false;
            FlpWasInstalled.HorizontalScroll.Maximum = 0;
            FlpWasInstalled.VerticalScroll.Maximum = 0;
            FlpWasInstalled.AutoScroll = true;

            FlpNotInstalled.AutoScroll = false;
            FlpNotInstalled.HorizontalScroll.Maximum = 0;
            FlpNotInstalled.VerticalScroll.Maximum = 0;
            FlpNotInstalled.AutoScroll = true;

            DriverInstallationInit();
            OneClickInstall();
        }

        /// <summary>
        /// Rebuilds the drop-down as a case-insensitive substring filter on each keystroke, e.g.
        /// typed "ab" keeps "XAB1" and "ab-2". Any error leaves the list as it was.
        /// </summary>
        private void CmbModelList_TextUpdate(object sender, EventArgs e)
        {
            try
            {               
                CmbModelList.Items.Clear();
                listNew.Clear();
                foreach (var item in allModelNames)
                {
                    if (item != null)
                    {
                        if (item.ToUpper().Contains(CmbModelList.Text.ToUpper()))
                        {                           
                            listNew.Add(item);
                        }
                    }
                }
                CmbModelList.Items.AddRange(listNew.ToArray());
                // Puts the caret back after the typed text, so typing continues at the end.
                CmbModelList.SelectionStart = CmbModelList.Text.Length;
                this.Cursor = Cursors.Default;
                CmbModelList.DroppedDown = true;
                // With no match, the full product list is shown rather than an empty drop-down.
                if (CmbModelList.Items.Count == 0)
                {
                    CmbModelList.Items.AddRange(ModelList.ToArray());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resolves the typed model to a driver entry and shows it as a single download control in
        /// the not-installed panel. Nothing changes when no entry is found.
        /// </summary>
        private void BtnSearchFor_Click(object sender, EventArgs e)
        {
            try
            {
                // An exact key match is tried first; GetData then searches the combined keys.
                DicModelInfo.TryGetValue(CmbModelList.Text, out Data value);

                if (value == null)
                {
                    value = GetData(CmbModelList.Text);
                }

                if (value != null)
                {
                    // Clears earlier results, so the panel only ever holds one title and one
                    // download control.
                    DeleteControl(FlpNotInstalled);

                    Title ttitle = new Title();
                    ttitle.Model = PublicLanguage._NotInstalled;
                    ttitle.Parent = FlpNotInstalled;
                    Invoke(new MethodInvoker(() => { ttitle.Parent = FlpNotInstalled; }));

                    PrinterManagement_Download pmd = new PrinterManagement_Download
                    {
                        Model = CmbModelList.Text,
                        State = "",
                        SN = value.cn_desc,
                        Version = value.cn_version,
                        Url = value.cn_annex_url,
                        SilentUrl = value.silent_annex_url,
                        Parent = FlpNotInstalled
                    };
                    // When the download control raises its event, the installed list is rebuilt so
                    // a newly installed printer appears there.
                    pmd.EventHandler += Pmd_EventHandler;

                    Invoke(new MethodInvoker(() => { pmd.Parent = FlpNotInstalled; }));
                }
            }
            catch (Exception)
            {
            }
        }

        private void Pmd_EventHandler()
        {
            this.DriverInstallationInit();
        }

        /// <summary>
        /// Only keys containing '、' are split here, since plain keys were already tried by exact
        /// lookup. Each part must equal the model exactly: key "A、B" with model "B" returns that
        /// entry. The first match in enumeration order wins; null means no entry.
        /// </summary>
        private Data GetData(string model)
        {
            foreach (var item in DicModelInfo)
            {
                if (item.Key.Contains("、"))
                {
                    var aa = item.Key.Split('、').ToArray();
                    for (int i = 0; i < aa.Length; i++)
                    {
                        if (aa[i] == model)
                        {
                            return item.Value;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For each installed printer, finds the first catalogue entry whose model part appears in
        /// the printer name and adds one control for it. Printers with no match get no control.
        /// </summary>
        private void DriverInstallationInit()
        {
            try
            {
                DeleteControl(FlpWasInstalled);

                Title ttitle = new Title();
                ttitle.Model = PublicLanguage._InstalledEquipmentModelName;
                ttitle.Location = new System.Drawing.Point(4, 12);
                Invoke(new MethodInvoker(() => { ttitle.Parent = FlpWasInstalled; }));
                // Printer names are read fresh on every call, so Refresh and the callbacks pick up
                // newly installed printers.
                var lp = InitLocalprinter();

                for (int i = 0; i < lp.Count; i++)
                {
                    bool flag = false;

                    foreach (var item in DicModelInfo)
                    {
                        var aa = item.Key.Split('、').ToArray();
                        for (int j = 0; j < aa.Length; j++)
                        {
                            // Both sides have spaces and two fixed substrings removed before a
                            // containment test: printer "X 100 Series" normalises to "X100Series",
                            // which contains part "X100". A key without '、' splits into a single
                            // part.
                            if (lp[i].Replace(" ", "").Replace("DALNERIX", "").Replace("symeDex", "").Contains(aa[j].Replace(" ", "").Replace("DALNERIX", "").Replace("symeDex", "")))
                            {
                                var PMS = new DriverInstallation_WasInstalled();
                                PMS.Model = lp[i];
                                PMS.State = "";
                                PMS.Version = item.Value.cn_version;
                                PMS.Url = item.Value.cn_annex_url;
                                PMS.SilentUrl = item.Value.silent_annex_url;
                                PMS.Description = item.Value.cn_desc;
                                Invoke(new MethodInvoker(() => { PMS.Parent = FlpWasInstalled; }));
                                // The flag ends both loops, so a printer matching several entries
                                // is shown once, with the first entry found.
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            break;
                        }
                    }
                }

                // Fills the combo box from catalogue keys only when the product list produced
                // nothing, so names are not added twice on later calls.
                if (allModelNames.Count == 0)
                {
                    foreach (var item in DicModelInfo)
                        allModelNames.Add(item.Key);
                    CmbModelList.Items.AddRange(allModelNames.ToArray());
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Disposing a child detaches it from fp, which changes the collection being walked, so a
        /// pass can skip items. The outer loop repeats until a pass finds no children left.
        /// </summary>
        private void DeleteControl(Control fp)
        {
            bool flag = true;
            while (flag)
            {
                flag = false;
                foreach (Control item in fp.Controls)
                {
                    flag = true;
                    this.Controls.Remove(item);
                    item.Dispose();
                }
            }
        }

        /// <summary>
        /// 获取型号名称信息
        /// </summary>
        /// <returns></returns>
        public static List<string> GetModelList()
        {
            // Posts the request object's public fields as form values and returns the product
            // names when the reply's code is 200. Any other code, or any exception (logged),
            // returns null; Load then uses an empty list.
            try
            {
                GetModelLis mo = new GetModelLis();
                mo.brand_name = "";


                IDictionary<string, string> iddd = new SortedDictionary<string, string>();
                // Each public field becomes a form field by reflection; a null field value would
                // throw in ToString, which is why every field is set first.
                foreach (var item in mo.GetType().GetFields())
                {
                    iddd.Add(item.Name, item.GetValue(mo).ToString());
                }

                System.Collections.Specialized.NameValueCollection nameValue = new System.Collections.Specialized.NameValueCollection();
                foreach (var item in mo.GetType().GetFields())
                {
                    nameValue.Add(item.Name, item.GetValue(mo).ToString());
                }

                System.Net.WebClient myWebClient = new System.Net.WebClient();

                byte[] postData = myWebClient.UploadValues("http://api.printer-updates.example//api/annex.product/getProduct", "POST", nameValue);
                string resultString = System.Text.Encoding.UTF8.GetString(postData);

                var aa = JsonConvert.DeserializeObject<GetModelLisRoot>(resultString);

                // A code other than 200 falls through to return null without logging.
                if (aa.code == 200)
                {
                    List<string> list = new List<string>();
                    for (int i = 0; i < aa.data.Count; i++)
                    {
                        list.Add(aa.data[i].product_name);
                    }

                    return list;
                }
            }
            catch (Exception ee)
            {
                SimpleLog.Log(ee.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取详细信息
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, Data> GetModelInfo()
        {
            // Same form-post pattern as GetModelList, filtered to driver entries for Windows.
            // Returns null on a non-200 code or on a logged exception.
            try
            {
                GetAnnex mo = new GetAnnex();
                mo.product_name = "";
                mo.cn_name = "驱动";
                mo.system_name = "Windows";
                mo.brand_name = "";
                mo.version = "";

                IDictionary<string, string> iddd = new SortedDictionary<string, string>();
                foreach (var item in mo.GetType().GetFields())
                {
                    iddd.Add(item.Name, item.GetValue(mo).ToString());
                }

                System.Collections.Specialized.NameValueCollection nameValue = new System.Collections.Specialized.NameValueCollection();
                foreach (var item in mo.GetType().GetFields())
                {
                    nameValue.Add(item.Name, item.GetValue(mo).ToString());
                }

                System.Net.WebClient myWebClient = new System.Net.WebClient();

                byte[] postData = myWebClient.UploadValues("http://api.printer-updates.example/api/annex.product/getAnnex", "POST", nameValue);
                string resultString = System.Text.Encoding.UTF8.GetString(postData);

                var aa = JsonConvert.DeserializeObject<GetAnnexRoot>(resultString);

                if (aa.code == 200)
                {
                    Dictionary<string, Data> dic = new Dictionary<string, Data>();
                    for (int i = 0; i < aa.data.Count; i++)
                    {
                        // Duplicate product names keep the first entry in the reply's order.
                        if (!dic.ContainsKey(aa.data[i].product_name))
                            dic.Add(aa.data[i].product_name, aa.data[i]);
                    }
                    return dic;
                }
            }
            catch (Exception ee)
            {
                SimpleLog.Log(ee.Message);
            }
            return null;
        }




        /// <summary>
        /// 获取本地驱动列表
        /// </summary>
        private List<string> InitLocalprinter()
        {
            //获取已安装驱动
            var listLocalPrinter = GetLocalPrinters();
            return listLocalPrinter;
        }

        /// <summary>
        /// 获取本地驱动列表
        /// </summary>
        /// <returns>本地驱动列表</returns>
        private List<string> GetLocalPrinters()
        {
            List<string> listLocalPrintName = new List<string>();
            // Returns an empty list when no printers are installed, so the matching loops simply
            // do nothing.
            foreach (string strPrinterName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                listLocalPrintName.Add(strPrinterName);
            }
            return listLocalPrintName;

        }

        private void Refresh_Click(object sender, EventArgs e)
        {
            DriverInstallationInit();
        }

        /// <summary>
        /// The dialog receives the shared dictionary itself, not a copy, and the installed list is
        /// rebuilt only when it closes with OK.
        /// </summary>
        private void BtnBluetoothDetection_Click(object sender, EventArgs e)
        {
            using (FormSelectBluetooth form = new FormSelectBluetooth())
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ModelInfoMap = DicModelInfo;
                var res = form.ShowDialog();
                if (res == DialogResult.OK)
                {
                    DriverInstallationInit();
                }
            }
        }

        /// <summary>
        /// 一键安装驱动
        /// </summary>
        private void OneClickInstall()
        {
            // Installs the driver for the model named by PrintDriverHelp without user input,
            // unless it is blank or already installed. Failures are swallowed.
            try
            {
                string modelName = PublicTool.HeplerClass.PrintDriverHelp.GetPrinterName();
                if (string.IsNullOrWhiteSpace(modelName))
                {
                    return;
                }

                var lp = InitLocalprinter();
                for (int i = 0; i < lp.Count; i++)
                {
                    // Uses the same normalisation as DriverInstallationInit, so any installed
                    // printer whose name contains the model stops the install.
                    if (lp[i].Replace(" ", "").Replace("DALNERIX", "").Replace("symeDex", "").Contains(modelName.Replace(" ", "").Replace("DALNERIX", "").Replace("symeDex", "")))
                    {
                        return;
                    }
                }

                // Entry lookup mirrors BtnSearchFor: exact key first, then the combined keys.
                DicModelInfo.TryGetValue(modelName, out Data value);
                if (value == null)
                {
                    value = GetData(modelName);
                }

                if (value != null)
                {
                    DeleteControl(FlpNotInstalled);

                    Title ttitle = new Title();
                    ttitle.Model = PublicLanguage._NotInstalled;
                    ttitle.Parent = FlpNotInstalled;
                    Invoke(new MethodInvoker(() => { ttitle.Parent = FlpNotInstalled; }));

                    PrinterManagement_Download pmd = new PrinterManagement_Download
                    {
                        Model = modelName,
                        State = "",
                        SN = value.cn_desc,
                        Version = value.cn_version,
                        Url = value.cn_annex_url,
                        SilentUrl = value.silent_annex_url,
                        Parent = FlpNotInstalled
                    };
                    pmd.EventHandler += Pmd_EventHandler;

                    Invoke(new MethodInvoker(() => { pmd.Parent = FlpNotInstalled; }));

                    // Unlike a search, the install starts at once; its completion event rebuilds
                    // the installed list through Pmd_EventHandler.
                    pmd.Install();
                }
            }
            catch (Exception)
            {
            }
        }      

    }

}
