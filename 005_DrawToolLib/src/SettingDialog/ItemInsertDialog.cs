/*
 * A modal dialog for choosing one column to insert. The column can come from the most recently
 * used data connection or from an earlier Excel source passed to the constructor. The constructor
 * opens the last connection from ConnectionHistory and, for a cloud Excel source, downloads the
 * file to a local path. On load, the combo box lists the earlier source's columns as "(old)NN:"
 * entries first, then the current connection's columns as "NN:" entries, with one running counter
 * shared by both. Inx records how many "(old)" entries there are, so the OK handler can tell which
 * source the chosen index belongs to and fill ColumnName, QuerySql, ConnectionStr, TableName,
 * ExcelUrl and FirstValue from it.
 */
using DataSourceManager;
using DataSourceManager.Models;
using DataSourceManager.XML;
using FormBase;
using MultiLingual;
using PublicTool.HeplerClass;
using HttpDown = PublicTool.HeplerClass.HttpDown;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tools;

namespace DrawToolLib.SettingDialog
{
    public class ItemInsertDialog : FormBase.FormBase
    {
        /// <summary>
        /// Stays null when the history lookup throws; the Load and OK handlers then skip or cannot
        /// use the current connection.
        /// </summary>
        private BaseDataConnection conn;

        private DataSourceConnItem lastConnItem;

        private IContainer components = null;

        /// <summary>
        /// Assigned only when the constructor receives a dictionary whose Type is "1". The code
        /// reads its ConnectionStr, ExcelUrl, ColumnName, TableName and QuerySql keys.
        /// </summary>
        public Dictionary<string, string> DataSource;

        private ComboBox CboColName;

        private Button BtnOK;

        private Button BtnCancel;

        private Panel panel1;

        /// <summary>
        /// Static, so every dialog instance shares it; it holds the data last fetched from the
        /// current connection by the OK handler.
        /// </summary>
        public static DataTable dt = new DataTable();

        public string Contain
        {
            get
            {
                return this.contain;
            }
            set
            {
                this.contain = value;
            }
        }

        private string contain = "";

        /// <summary>
        /// Set to false when opening the last connection throws, which lets the caller check
        /// whether setup succeeded.
        /// </summary>
        public bool IsClose = true;

        /// <summary>
        /// Combo indexes below this value are "(old)" entries from DataSource; indexes from this
        /// value up belong to the current connection.
        /// </summary>
        public int Inx = 0;

        public string FirstValue { get; set; }

        public string ColumnName { get; set; }

        public string QuerySql { get; set; }

        public string ConnectionStr { get; set; }

        public string ExcelUrl { get; set; }

        public string InitialValue { get; set; }

        public string AddedValue { get; set; }

        public string EndValue { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// Reads lastConnItem directly, so it needs the history lookup in the constructor to have
        /// succeeded.
        /// </summary>
        public string ConnectType
        {
            get
            {
                return this.lastConnItem.Type;
            }
        }

        public ItemInsertDialog(Dictionary<string, string> dic = null)
        {
            // The UI culture is set before InitializeComponent so that the localized resources
            // load in the default language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            this.InitializeComponent();
            Localization.RefreshFormLanguage(this);
            base.Title = PublicLanguage._InsertColumn;
            base.StartPosition = FormStartPosition.CenterParent;
            try
            {
                this.lastConnItem = ConnectionHistory.GetInstance().GetLastConn();
                this.conn = ConnectionHistory.GetInstance().GetConnection(this.lastConnItem);
                this.conn.Connection(this.lastConnItem);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                this.IsClose = false;
            }
            // The indexer requires dic to contain Type, and for Type "1" also ConnectionStr and
            // ExcelUrl.
            if (dic != null && dic["Type"] == "1")
            {
                this.DataSource = dic;
                if (dic["ConnectionStr"] == "" && dic["ExcelUrl"] != "")
                {
                    // With no local path but a URL, the file is downloaded into
                    // PrinterSetting\Thumbnails\Cloud\Test under the application folder, keeping
                    // its file name. On success ConnectionStr points at that copy and QuerySql is
                    // rebuilt as "path,column".
                    string text = AppDomain.CurrentDomain.BaseDirectory + "PrinterSetting\\Thumbnails\\Cloud\\Test\\" + Path.GetFileName(dic["ExcelUrl"]);
                    if (HttpDown.HttpDownload(this.DataSource["ExcelUrl"], text))
                    {
                        this.DataSource["ConnectionStr"] = text;
                        this.DataSource["QuerySql"] = this.DataSource["ConnectionStr"] + "," + this.DataSource["ColumnName"];
                    }
                }
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void ItemInsertDialog_Load(object sender, EventArgs e)
        {
            try
            {
                int num = 0;
                // The earlier Excel source is listed only when its ConnectionStr is non-empty and
                // differs from the current connection's Excel path.
                if (this.DataSource != null && ((((this.lastConnItem == null) ? "" : this.lastConnItem.Excel) != this.DataSource["ConnectionStr"] && this.DataSource["ConnectionStr"] != "") ? true : false) && this.DataSource["ConnectionStr"] != null)
                {
                    try
                    {
                        NPoiExcelDataConnection nPoiExcelDataConnection = new NPoiExcelDataConnection();
                        Dictionary<string, string> excelSchemaNewI = nPoiExcelDataConnection.GetExcelSchemaNewI(this.DataSource["ConnectionStr"]);
                        foreach (KeyValuePair<string, string> item in excelSchemaNewI)
                        {
                            if (item.Key == this.DataSource["TableName"])
                            {
                                // The schema maps each sheet name to a comma-separated column
                                // list; only the sheet named by TableName is expanded. For
                                // example, "Name,Code" adds "(old)00:Name" and "(old)01:Code".
                                string[] array = item.Value.Split(new char[1]
                                {
                                    ','
                                }).ToArray();
                                for (int num2 = 0; num2 < array.Length; num2++)
                                {
                                    this.CboColName.Items.Add((object)("(old)" + num.ToString("D2") + ":" + array[num2]));
                                    num++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                    }
                }
                // Numbering of the current connection's columns continues from here, so after the
                // two old entries above its first column shows as "02:...".
                this.Inx = num;
                if (this.conn != null)
                {
                    string empty = string.Empty;
                    List<TableColumn> columns = this.conn.GetColumns();
                    if (columns != null)
                    {
                        foreach (TableColumn item2 in columns)
                        {
                            this.CboColName.Items.Add(num.ToString("D2") + ":" + item2.Name);
                            // The entry whose name equals ColumnName is remembered and passed to
                            // SelectedText after the loop.
                            if (item2.Name.Equals(this.ColumnName))
                            {
                                empty = num.ToString("D2") + ":" + item2.Name;
                            }
                            num++;
                        }
                    }
                    if (empty.Length > 0)
                    {
                        this.CboColName.SelectedText = empty;
                    }
                }
            }
            catch (Exception ex2)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex2.Message);
            }
        }

        /// <summary>
        /// Nothing happens while the combo text is empty, so the dialog stays open. ColumnName is
        /// everything after the first colon: "(old)01:Code" gives "Code" and "02:a:b" gives "a:b".
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            if (this.CboColName.Text.Length >= 1)
            {
                this.ColumnName = this.CboColName.Text.Substring(this.CboColName.Text.IndexOf(":") + 1);
                if (this.CboColName.SelectedIndex < this.Inx)
                {
                    this.ConnectionStr = this.DataSource["ConnectionStr"];
                    this.QuerySql = this.ConnectionStr + "," + this.ColumnName;
                    this.ExcelUrl = this.DataSource["ExcelUrl"];
                    this.TableName = this.DataSource["TableName"];
                    // The old source is read back from the Excel file with NPOI, using the stored
                    // sheet name.
                    DataTable sheetDataFromNew = new NPoiExcelDataConnection().GetSheetDataFromNew(this.ConnectionStr, this.TableName, 0);
                    // Takes the first row of the chosen column as a preview; empty when the sheet
                    // has no data rows.
                    this.FirstValue = sheetDataFromNew.AsEnumerable().Select((Func<DataRow, string>)((DataRow r) => r.Field<string>(this.ColumnName))).DefaultIfEmpty("").First();
                }
                else
                {
                    DataTable data = new DataTable();
                    this.TableName = this.conn.ConnectionItem.TableName;
                    // The query text is built according to the connection type. Access data is
                    // then fetched with that query, while the other types pass the bare column
                    // name to GetData.
                    switch (this.lastConnItem.Type)
                    {
                        default:
                            this.QuerySql = this.conn.GetQuerySql(this.ColumnName);
                            break;
                        case "ExcelFile":
                            this.QuerySql = this.conn.GetQueryParam(this.ColumnName);
                            break;
                        case "Access":
                            this.QuerySql = this.conn.GetQueryAcces(this.ColumnName);
                            break;
                    }
                    if (this.lastConnItem.Type == "Access")
                    {
                        ItemInsertDialog.dt = this.conn.GetData(this.QuerySql);
                    }
                    else
                    {
                        ItemInsertDialog.dt = this.conn.GetData(this.ColumnName);
                    }
                    // FirstValue keeps any earlier value when the fetch returns null or no rows.
                    if (ItemInsertDialog.dt != null && ItemInsertDialog.dt.Rows.Count > 0)
                    {
                        this.FirstValue = ItemInsertDialog.dt.Rows[0][0].ToString();
                    }
                    this.ConnectionStr = this.conn.GetConnectionStr(this.lastConnItem);
                    this.ExcelUrl = this.lastConnItem.ExcelUrl;
                }
                // Setting DialogResult to OK closes the modal dialog and returns to the caller.
                base.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sizes and text come from the form's resources. The panel holding the
        /// combo box and both buttons is moved to child index 0 at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ItemInsertDialog));
            this.CboColName = new ComboBox();
            this.BtnOK = new Button();
            this.BtnCancel = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.CboColName.DropDownStyle = ComboBoxStyle.DropDownList;
            componentResourceManager.ApplyResources(this.CboColName, "CboColName");
            this.CboColName.FormattingEnabled = true;
            this.CboColName.Name = "CboColName";
            this.BtnOK.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            componentResourceManager.ApplyResources(this.BtnOK, "BtnOK");
            this.BtnOK.ForeColor = System.Drawing.Color.White;
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.UseVisualStyleBackColor = false;
            this.BtnOK.Click += new EventHandler(BtnOK_Click);
            this.BtnCancel.BackColor = System.Drawing.Color.White;
            componentResourceManager.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.UseVisualStyleBackColor = false;
            this.BtnCancel.Click += new EventHandler(BtnCancel_Click);
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.BtnCancel);
            this.panel1.Controls.Add(this.CboColName);
            this.panel1.Controls.Add(this.BtnOK);
            componentResourceManager.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            componentResourceManager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.panel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.Name = "ItemInsertDialog";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.Load += new EventHandler(ItemInsertDialog_Load);
            base.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
