/*
 * A modal WinForms dialog that builds, tests and saves a data source connection described by the
 * tab the user is on. The shared item field collects the settings: it is filled from the active
 * tab's controls, from history lookups and from combo box selections. It is cleared whenever the
 * tab changes, and saved to the connection history when the user confirms. The test button must
 * succeed before the select button is enabled, and it also refills the database name lists. The
 * MySQL tab is tested directly with MySqlConnection; every other tab goes through the
 * BaseDataConnection returned by the connection history.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FormBase;
using DataSourceManager.Models;
using DataSourceManager.XML;
using Tools;
using MySql.Data.MySqlClient;
using PublicTool.HeplerClass;
using PublicTool.Forms;
using MultiLingual;

namespace DataSourceManager.UI
{
    using System.ComponentModel;


    /// <summary>
    /// 数据库连接的窗口类
    /// </summary>
    public class FrmDsconn : FormBase.FormBase
    {
        #region 私有字段
        /// <summary>
        /// 连接数据库
        /// </summary>
        private BaseDataConnection conn;

        /// <summary>
        /// 连接属性
        /// </summary>
        private DataSourceConnItem connectionItem;
        #endregion

        #region 公开构造方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmDsconn()
        {
            // Controls must exist before the language refresh walks the form, so
            // InitializeComponent runs first.
            this.InitializeComponent();
            Localization.RefreshFormLanguage(this);

            // The Access user and password group stays hidden, so the TxtaccId and TxtaccPsd
            // values read in BtnDsconn_Click are whatever those hidden boxes hold.
            this.GrpAccidentity.Visible = false;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Working connection settings shared by the event handlers. BtnDsconn_Click and the combo
        /// box handlers write into it, tabConn_SelectedIndexChanged clears it, and BtnSelect_Click
        /// saves it to history.
        /// </summary>
        private DataSourceConnItem item = new DataSourceConnItem();
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void FrmDsconn_Load(object sender, EventArgs e)
        {
            // The select button starts disabled and is enabled only by a successful test in
            // BtnDsconn_Click, so the user cannot confirm before testing.
            this.Title = PublicLanguage._DatabaseConnection;
            this.CbosqlDbname.Enabled = false;
            this.BtnSelect.Enabled = false;

            // Pages are removed from the highest index down so the lower indexes stay valid. With
            // the designer order Excel(0), Sql(1), Access(2), Oracle(3), Text(4), Dbf(5),
            // MySql(6), this removes Dbf, then Text, then Oracle, leaving Excel, Sql, Access and
            // MySql.
            this.tabControlConn.TabPages[5].Parent = null;
            this.tabControlConn.TabPages[4].Parent = null;
            this.tabControlConn.TabPages[3].Parent = null;

            // 下拉框加载本地连接历史
            List<DataSourceConnItem> connList = ConnectionHistory.GetInstance().ConnList;
            // With no history the method returns here, after the title and button states above are
            // already set, leaving the combo boxes empty.
            if (connList == null) return;
            foreach (DataSourceConnItem conIt in connList)
            {
                // History entries feed different combo boxes by type: SqlServer entries add both
                // server and database name, "ID" entries add a user name, ExcelFile entries add a
                // file path; other types are ignored.
                switch (conIt.Type)
                {
                    case "SqlServer":
                        this.CbosqlServer.Items.Add(conIt.Server);
                        this.CbosqlDbname.Items.Add(conIt.DatabaseName);
                        break;
                    case "ID":
                        this.CbosqlId.Items.Add(conIt.UserName);
                        break;
                    case "ExcelFile":
                        this.CboexcDsname.Items.Add(conIt.Excel);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// History entry for the SQL server last chosen in CbosqlServer, replaced by
        /// CbosqlServer_SelectedValueChanged and compared in BtnSelect_Click to see whether the
        /// database changed.
        /// </summary>
        private DataSourceConnItem _conn = new DataSourceConnItem();
        void BtnSelect_Click(object sender, EventArgs e)
        {
            // On the SQL Server tab the stored conn must still report a connection, otherwise the
            // click returns with no message.
            if (this.tabControlConn.SelectedTab == this.PageSql)
            {
                // 判断是否连接成功
                if (!conn.IsConnected())
                {
                    return;
                }

                // If the chosen database differs from the one in the server's history entry, the
                // table, condition and sort settings copied from history belong to another
                // database and are blanked. Example: history says "A", user picks "B", so all
                // three become "".
                if (item.DatabaseName != _conn.DatabaseName)
                {
                    item.Condition = "";
                    item.TableName = "";
                    item.OrderBy = "";
                }
            }

            if (this.tabControlConn.SelectedTab == this.PageAccess)
            {
            }

            if (this.tabControlConn.SelectedTab == this.PageOracle)
            {
                connectionItem.Type = "Orcale";
            }

            if (this.tabControlConn.SelectedTab == this.PageExcel)
            {

            }

            if (this.tabControlConn.SelectedTab == this.PageText)
            {

            }
            if (this.tabControlConn.SelectedTab == this.PageDbf)
            {

            }
            if (this.tabControlConn.SelectedTab == this.PageMySql)
            {
                // The MySQL tab requires a database picked from the list that a successful test
                // filled.
                if (this.CbomysqlDbname.Text.Length < 1)
                {
                    MessageBox.Show(PublicLanguage._Psadn);
                    return;
                }
            }
            // 保存历史连接记录
            this.connectionItem = item;
            ConnectionHistory.GetInstance().AddItem(connectionItem);
            ConnectionHistory.GetInstance().SaveConnHistory();
            this.DialogResult = DialogResult.OK;
            this.Close(); ;
        }

        /// <summary>
        /// 选择Access数据库路径
        /// </summary>
        void BtnaccBrower_Click(object sender, EventArgs e)
        {
            // The chosen full path goes into TxtaccDbname, which BtnDsconn_Click later copies into
            // item.DatabaseName.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Access database|*.mdb;*.accdb";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = openFileDialog.FileName.ToString();
                    this.TxtaccDbname.Text = filePath;
                }
            }
        }

        void BtnexcBrower_Click(object sender, EventArgs e)
        {
            // The full path is written to the combo box; BtnDsconn_Click reads it into item.Excel.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "EXCEL file|*.xlsx;*.xls";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = openFileDialog.FileName.ToString();
                    this.CboexcDsname.Text = filePath;
                }
            }
        }

        private void btnCloudData_Click(object sender, EventArgs e)
        {
            // A cloud user id is required; with none the user is only asked to log in.
            if (Post.CloudUserid != string.Empty)
            {
                using (CloudData cloudData = new CloudData(Post.CloudUserid))
                {
                    cloudData.StartPosition = FormStartPosition.CenterParent;
                    cloudData.Currentlang = Default._DefaultLanguage;
                    cloudData.FileType = 2;
                    if (cloudData.ShowDialog() == DialogResult.OK)
                    {
                        // The local path goes to the combo box while the HTTP path goes straight
                        // into item, so switching tabs afterwards clears ExcelUrl again.
                        string filePath = cloudData.ReturnFilePath;
                        this.CboexcDsname.Text = filePath;
                        item.ExcelUrl = cloudData.ReturnHttpFilePath;
                    }
                }
            }
            else
                MessageBox.Show(PublicLanguage._PleaseLogIn);
        }

        private void BtnCancelconn_Click(object sender, EventArgs e)
        {
            // For a dialog shown modally, setting DialogResult closes it; nothing is saved to
            // history on this path.
            this.DialogResult = DialogResult.Cancel;
        }

        private void BtntextBrower_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "text file|*.txt;*.doc;*.dat";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = openFileDialog.FileName.ToString();
                    // Only the file name after the last backslash is kept: "C:\data\a.txt" gives
                    // "a.txt". With no backslash LastIndexOf gives -1, so the substring starts at
                    // 0 and the whole string is kept.
                    string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                    this.TxttextDsname.Text = fileName;
                }
            }
        }

        private void BtndbfBrower_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "dbf file|*.dbf";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = openFileDialog.FileName.ToString();
                    // Same trimming as the text file picker: only the part after the last
                    // backslash reaches TxtdbfDsname.
                    string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                    this.TxtdbfDsname.Text = fileName;
                }
            }
        }
        /// <summary>
        /// 测试连接
        /// </summary>
        private void BtnDsconn_Click(object sender, EventArgs e)
        {

            // The SQL Server tab does not set item.DatabaseName here; that value comes only from
            // CbosqlDbname_SelectedValueChanged.
            if (this.tabControlConn.SelectedTab == this.PageSql)
            {
                item.Type = "SqlServer";
                item.Server = this.CbosqlServer.Text;
                item.UserName = this.CbosqlId.Text;
                item.Password = TxtsqlPsd.Text;
                item.IsWinLogin = ChkWinlogin.Checked;

            }

            if (this.tabControlConn.SelectedTab == this.PageAccess)
            {
                item.Type = "Access";
                item.DatabaseName = TxtaccDbname.Text; ;
                item.UserName = TxtaccId.Text;
                item.Password = TxtaccPsd.Text;
            }

            if (this.tabControlConn.SelectedTab == this.PageOracle)
            {

            }

            if (this.tabControlConn.SelectedTab == this.PageExcel)
            {
                item.Type = "ExcelFile";
                item.Excel = this.CboexcDsname.Text;
            }

            if (this.tabControlConn.SelectedTab == this.PageText)
            {

            }
            if (this.tabControlConn.SelectedTab == this.PageDbf)
            {

            }
            if (this.tabControlConn.SelectedTab == this.PageMySql)
            {
                // The connection is looked up with item as it stands before the fields below are
                // overwritten from the MySQL controls.
                conn = ConnectionHistory.GetInstance().GetConnection(item);
                item.Type = "MySql";
                item.Server = this.CboMySql.Text;
                item.UserName = this.CbomysqlId.Text;
                item.Password = TxtmysqlPsd.Text;
                item.DatabaseName = this.CbomysqlDbname.Text;
                item.Port = this.CboPost.Text;
                // The string names server, user, password and port but no database, so the
                // connection can list every database the account can see.
                string myConString = "server=" + this.item.Server + ";Uid=" + this.item.UserName + ";Pwd=" + this.item.Password + ";port=" + this.item.Port + ";charset='utf8';pooling=true;SSL Mode=None";
                using (MySqlConnection con = new MySqlConnection(myConString))
                {
                    try
                    {
                        // On any failure the error is logged, the user is told, and the method
                        // returns with BtnSelect left as it was.
                        con.Ping();
                        con.Open();
                    }
                    catch (Exception ex)
                    {//发生异常则记录错误日志
                        LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                        MessageBox.Show(PublicLanguage._Iuopusodn, PublicLanguage._Prompt);
                        return;
                    }
                    MySqlCommand command = new MySqlCommand("SHOW DATABASES", con);
                    // The list is cleared before each fill so repeated tests do not add duplicate
                    // names.
                    this.CbomysqlDbname.Items.Clear();
                    using (MySqlDataReader dr = command.ExecuteReader())//加载所有数据库名称
                    {
                        while (dr.Read())
                        {
                            this.CbomysqlDbname.Items.Add(dr.GetString(0));
                        }
                    }
                }
                BtnSelect.Enabled = true;
                MessageBox.Show(PublicLanguage._Connected, PublicLanguage._Prompt);
                LogHelper.eventLogUpdata("数据库连接测试", "连接成功");
            }
            else
            {
                // All tabs other than MySQL take this path, using whatever connection object the
                // history returns for item's current Type.
                conn = ConnectionHistory.GetInstance().GetConnection(item);
                //若连接成功加载该数据库服务器的示例
                if (conn != null && conn.Connection(item))
                {
                    MessageBox.Show(PublicLanguage._Connected, PublicLanguage._Prompt);
                    LogHelper.eventLogUpdata("数据库连接测试", "连接成功");
                    // The current selection is saved before the list is cleared and written back
                    // afterwards, so a name still present after the refresh stays selected.
                    string Cbotext = this.CbosqlDbname.Text.ToString();
                    this.CbosqlDbname.Items.Clear();
                    DataTable dtTable = conn.GetDataBases();
                    // With zero rows the database list stays empty and its enabled state is not
                    // changed, yet BtnSelect is still enabled below.
                    if (dtTable.Rows.Count > 0)
                    {
                        this.CbosqlDbname.Enabled = true;
                        for (int i = 0; i < dtTable.Rows.Count; i++)
                        {
                            string n = dtTable.Rows[i][0].ToString();
                            this.CbosqlDbname.Items.Add(dtTable.Rows[i][0]);
                        }
                        this.CbosqlDbname.Text = Cbotext;
                    }
                    BtnSelect.Enabled = true;
                }
                else
                {
                    MessageBox.Show(PublicLanguage._ConnectionFailed, PublicLanguage._Prompt);
                    LogHelper.eventLogUpdata("数据库连接测试", "连接失败");
                }
            }
        }

        /// <summary>
        /// 服务器验证方式：若为窗口验证登录，自动将账号，密码给置为空
        /// </summary>
        void ChkWinlogin_CheckedChanged(object sender, EventArgs e)
        {
            // With Windows login the SQL account fields are blanked and locked; unchecking
            // re-enables them but does not restore the old text.
            if (true == this.ChkWinlogin.Checked)
            {
                this.CbosqlId.Text = "";
                this.TxtsqlPsd.Text = "";
                this.CbosqlId.Enabled = false;
                this.TxtsqlPsd.Enabled = false;
            }
            else
            {
                this.CbosqlId.Enabled = true;
                this.TxtsqlPsd.Enabled = true;
            }
        }

        /// <summary>
        /// 用户下拉框选中表发生改变事件
        /// </summary>
        void CbosqlId_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 服务器下拉选中发生改变事件
        /// 下拉选中发生改变时，改变账户对应的密码
        /// </summary>
        void CbosqlServer_SelectedValueChanged(object sender, EventArgs e)
        {
            // The server text is used as the key into history; with no matching entry nothing on
            // the form changes.
            _conn = ConnectionHistory.GetInstance().GetSqlConnByServer(this.CbosqlServer.Text.ToString());
            if (_conn != null)
            {
                this.CbosqlId.Text = _conn.UserName;
                this.TxtsqlPsd.Text = _conn.Password;
                this.CbosqlDbname.Text = _conn.DatabaseName;
                // This is set after the user name and password, so when IsWinLogin is true the
                // CheckedChanged handler blanks the credentials just filled in.
                this.ChkWinlogin.Checked = _conn.IsWinLogin;
                // Table, condition and sort come from history into item; BtnSelect_Click clears
                // them again if the user then picks a different database.
                item.TableName = _conn.TableName;
                item.Condition = _conn.Condition;
                item.OrderBy = _conn.OrderBy;
                this.CbosqlDbname.Enabled = true;
            }
        }

        private void CboexcDsname_SelectedValueChanged(object sender, EventArgs e)
        {
            // This local _conn shadows the field of the same name, so the SQL Server comparison in
            // BtnSelect_Click is not affected.
            DataSourceConnItem _conn = ConnectionHistory.GetInstance().GetExcelConnByExcFileName(this.CboexcDsname.Text.ToString());
            if (_conn != null)
            {
                item.TableName = _conn.TableName;
                item.Condition = _conn.Condition;
                item.OrderBy = _conn.OrderBy;
            }
        }

        /// <summary>
        /// 点击标签页时，清空所有字段信息
        /// </summary>
        void tabConn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every tab switch discards everything gathered so far, including history values and
            // the cloud ExcelUrl; the user must test again on the new tab.
            item.clear();
        }

        private void CbosqlDbname_SelectedValueChanged(object sender, EventArgs e)
        {
            // The only place the SQL Server tab's database name reaches item.
            item.DatabaseName = this.CbosqlDbname.Text;
        }

        private void GrpAccidentity_Enter(object sender, EventArgs e)
        {

        }

        private void CbomysqlDbname_SelectedValueChanged(object sender, EventArgs e)
        {
            // Sets the name that BtnSelect_Click checks is non-empty on the MySQL tab.
            item.DatabaseName = this.CbomysqlDbname.Text;
        }
        #endregion

        #region 窗体设计器生成的代码
        private IContainer components = null;

        /// <summary>
        /// Standard designer disposal: components is released only on an explicit Dispose, then the
        /// base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order in which the pages are added to tabControlConn fixes the
        /// indexes that FrmDsconn_Load removes by number, so reordering them here changes which
        /// pages disappear.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmDsconn));
            this.tabControlConn = new TabControl();
            this.PageExcel = new TabPage();
            this.GrpexcDsname = new GroupBox();
            this.btnCloudData = new Button();
            this.CboexcDsname = new ComboBox();
            this.BtnexcBrower = new Button();
            this.LblexcDsname = new Label();
            this.PageSql = new TabPage();
            this.GrpSqlcata = new GroupBox();
            this.CbosqlDbname = new ComboBox();
            this.LblsqlDbname = new Label();
            this.GrpSqlidentity = new GroupBox();
            this.TxtsqlPsd = new TextBox();
            this.CbosqlId = new ComboBox();
            this.ChkWinlogin = new CheckBox();
            this.LblsqlPsd = new Label();
            this.LblsqlId = new Label();
            this.GrpSqlconn = new GroupBox();
            this.CbosqlServer = new ComboBox();
            this.LblsqlServer = new Label();
            this.PageAccess = new TabPage();
            this.GrpAccidentity = new GroupBox();
            this.TxtaccPsd = new TextBox();
            this.TxtaccId = new TextBox();
            this.LblaccPsd = new Label();
            this.LblaccId = new Label();
            this.GrpAccdsname = new GroupBox();
            this.BtnaccBrower = new Button();
            this.TxtaccDbname = new TextBox();
            this.LblaccDbname = new Label();
            this.PageOracle = new TabPage();
            this.GrporaIdentity = new GroupBox();
            this.Txtorapsd = new TextBox();
            this.TxtoraId = new TextBox();
            this.Lblorapsd = new Label();
            this.LbloraId = new Label();
            this.GrporaDsname = new GroupBox();
            this.TxtoraDsname = new TextBox();
            this.LbloraDsname = new Label();
            this.PageText = new TabPage();
            this.Grptextfcf = new GroupBox();
            this.BtntextTran = new Button();
            this.BtntextDfileBro = new Button();
            this.TxttextDfile = new TextBox();
            this.LbltextDfile = new Label();
            this.BtntextSfileBro = new Button();
            this.TxttextSfile = new TextBox();
            this.LbltextSfile = new Label();
            this.GrptextDsname = new GroupBox();
            this.BtntextBrower = new Button();
            this.TxttextDsname = new TextBox();
            this.LbltextDsname = new Label();
            this.PageDbf = new TabPage();
            this.GrpdbfDsname = new GroupBox();
            this.BtndbfBrower = new Button();
            this.TxtdbfDsname = new TextBox();
            this.LbldbfDsname = new Label();
            this.PageMySql = new TabPage();
            this.groupBox3 = new GroupBox();
            this.CbomysqlDbname = new ComboBox();
            this.label5 = new Label();
            this.groupBox2 = new GroupBox();
            this.TxtmysqlPsd = new TextBox();
            this.CbomysqlId = new ComboBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.groupBox1 = new GroupBox();
            this.CboPost = new ComboBox();
            this.label6 = new Label();
            this.CboMySql = new ComboBox();
            this.label2 = new Label();
            this.BtnDsconn = new Button();
            this.BtnSelect = new Button();
            this.BtnCancelconn = new Button();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.tabControlConn.SuspendLayout();
            this.PageExcel.SuspendLayout();
            this.GrpexcDsname.SuspendLayout();
            this.PageSql.SuspendLayout();
            this.GrpSqlcata.SuspendLayout();
            this.GrpSqlidentity.SuspendLayout();
            this.GrpSqlconn.SuspendLayout();
            this.PageAccess.SuspendLayout();
            this.GrpAccidentity.SuspendLayout();
            this.GrpAccdsname.SuspendLayout();
            this.PageOracle.SuspendLayout();
            this.GrporaIdentity.SuspendLayout();
            this.GrporaDsname.SuspendLayout();
            this.PageText.SuspendLayout();
            this.Grptextfcf.SuspendLayout();
            this.GrptextDsname.SuspendLayout();
            this.PageDbf.SuspendLayout();
            this.GrpdbfDsname.SuspendLayout();
            this.PageMySql.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlConn
            // 
            this.tabControlConn.Controls.Add(this.PageExcel);
            this.tabControlConn.Controls.Add(this.PageSql);
            this.tabControlConn.Controls.Add(this.PageAccess);
            this.tabControlConn.Controls.Add(this.PageOracle);
            this.tabControlConn.Controls.Add(this.PageText);
            this.tabControlConn.Controls.Add(this.PageDbf);
            this.tabControlConn.Controls.Add(this.PageMySql);
            resources.ApplyResources(this.tabControlConn, "tabControlConn");
            this.tabControlConn.Name = "tabControlConn";
            this.tabControlConn.SelectedIndex = 0;
            this.tabControlConn.SelectedIndexChanged += new EventHandler(this.tabConn_SelectedIndexChanged);
            // 
            // PageExcel
            // 
            this.PageExcel.BackColor = Color.White;
            this.PageExcel.Controls.Add(this.GrpexcDsname);
            resources.ApplyResources(this.PageExcel, "PageExcel");
            this.PageExcel.Name = "PageExcel";
            // 
            // GrpexcDsname
            // 
            this.GrpexcDsname.Controls.Add(this.btnCloudData);
            this.GrpexcDsname.Controls.Add(this.CboexcDsname);
            this.GrpexcDsname.Controls.Add(this.BtnexcBrower);
            this.GrpexcDsname.Controls.Add(this.LblexcDsname);
            resources.ApplyResources(this.GrpexcDsname, "GrpexcDsname");
            this.GrpexcDsname.Name = "GrpexcDsname";
            this.GrpexcDsname.TabStop = false;
            // 
            // btnCloudData
            // 
            resources.ApplyResources(this.btnCloudData, "btnCloudData");
            this.btnCloudData.Name = "btnCloudData";
            this.btnCloudData.UseVisualStyleBackColor = true;
            this.btnCloudData.Click += new EventHandler(this.btnCloudData_Click);
            // 
            // CboexcDsname
            // 
            this.CboexcDsname.FormattingEnabled = true;
            resources.ApplyResources(this.CboexcDsname, "CboexcDsname");
            this.CboexcDsname.Name = "CboexcDsname";
            this.CboexcDsname.SelectedValueChanged += new EventHandler(this.CboexcDsname_SelectedValueChanged);
            // 
            // BtnexcBrower
            // 
            resources.ApplyResources(this.BtnexcBrower, "BtnexcBrower");
            this.BtnexcBrower.Name = "BtnexcBrower";
            this.BtnexcBrower.UseVisualStyleBackColor = true;
            this.BtnexcBrower.Click += new EventHandler(this.BtnexcBrower_Click);
            // 
            // LblexcDsname
            // 
            resources.ApplyResources(this.LblexcDsname, "LblexcDsname");
            this.LblexcDsname.Name = "LblexcDsname";
            // 
            // PageSql
            // 
            this.PageSql.BackColor = Color.White;
            this.PageSql.Controls.Add(this.GrpSqlcata);
            this.PageSql.Controls.Add(this.GrpSqlidentity);
            this.PageSql.Controls.Add(this.GrpSqlconn);
            resources.ApplyResources(this.PageSql, "PageSql");
            this.PageSql.Name = "PageSql";
            // 
            // GrpSqlcata
            // 
            this.GrpSqlcata.BackColor = Color.White;
            this.GrpSqlcata.Controls.Add(this.CbosqlDbname);
            this.GrpSqlcata.Controls.Add(this.LblsqlDbname);
            resources.ApplyResources(this.GrpSqlcata, "GrpSqlcata");
            this.GrpSqlcata.Name = "GrpSqlcata";
            this.GrpSqlcata.TabStop = false;
            // 
            // CbosqlDbname
            // 
            this.CbosqlDbname.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CbosqlDbname.FormattingEnabled = true;
            resources.ApplyResources(this.CbosqlDbname, "CbosqlDbname");
            this.CbosqlDbname.Name = "CbosqlDbname";
            this.CbosqlDbname.SelectedValueChanged += new EventHandler(this.CbosqlDbname_SelectedValueChanged);
            // 
            // LblsqlDbname
            // 
            resources.ApplyResources(this.LblsqlDbname, "LblsqlDbname");
            this.LblsqlDbname.Name = "LblsqlDbname";
            // 
            // GrpSqlidentity
            // 
            this.GrpSqlidentity.BackColor = Color.White;
            this.GrpSqlidentity.Controls.Add(this.TxtsqlPsd);
            this.GrpSqlidentity.Controls.Add(this.CbosqlId);
            this.GrpSqlidentity.Controls.Add(this.ChkWinlogin);
            this.GrpSqlidentity.Controls.Add(this.LblsqlPsd);
            this.GrpSqlidentity.Controls.Add(this.LblsqlId);
            resources.ApplyResources(this.GrpSqlidentity, "GrpSqlidentity");
            this.GrpSqlidentity.Name = "GrpSqlidentity";
            this.GrpSqlidentity.TabStop = false;
            // 
            // TxtsqlPsd
            // 
            resources.ApplyResources(this.TxtsqlPsd, "TxtsqlPsd");
            this.TxtsqlPsd.Name = "TxtsqlPsd";
            // 
            // CbosqlId
            // 
            this.CbosqlId.FormattingEnabled = true;
            resources.ApplyResources(this.CbosqlId, "CbosqlId");
            this.CbosqlId.Name = "CbosqlId";
            this.CbosqlId.SelectedValueChanged += new EventHandler(this.CbosqlId_SelectedValueChanged);
            // 
            // ChkWinlogin
            // 
            resources.ApplyResources(this.ChkWinlogin, "ChkWinlogin");
            this.ChkWinlogin.Name = "ChkWinlogin";
            this.ChkWinlogin.UseVisualStyleBackColor = true;
            this.ChkWinlogin.CheckedChanged += new EventHandler(this.ChkWinlogin_CheckedChanged);
            // 
            // LblsqlPsd
            // 
            resources.ApplyResources(this.LblsqlPsd, "LblsqlPsd");
            this.LblsqlPsd.Name = "LblsqlPsd";
            // 
            // LblsqlId
            // 
            resources.ApplyResources(this.LblsqlId, "LblsqlId");
            this.LblsqlId.Name = "LblsqlId";
            // 
            // GrpSqlconn
            // 
            this.GrpSqlconn.BackColor = Color.White;
            this.GrpSqlconn.Controls.Add(this.CbosqlServer);
            this.GrpSqlconn.Controls.Add(this.LblsqlServer);
            resources.ApplyResources(this.GrpSqlconn, "GrpSqlconn");
            this.GrpSqlconn.Name = "GrpSqlconn";
            this.GrpSqlconn.TabStop = false;
            // 
            // CbosqlServer
            // 
            this.CbosqlServer.FormattingEnabled = true;
            resources.ApplyResources(this.CbosqlServer, "CbosqlServer");
            this.CbosqlServer.Name = "CbosqlServer";
            this.CbosqlServer.SelectedValueChanged += new EventHandler(this.CbosqlServer_SelectedValueChanged);
            // 
            // LblsqlServer
            // 
            resources.ApplyResources(this.LblsqlServer, "LblsqlServer");
            this.LblsqlServer.Name = "LblsqlServer";
            // 
            // PageAccess
            // 
            this.PageAccess.BackColor = Color.White;
            this.PageAccess.Controls.Add(this.GrpAccidentity);
            this.PageAccess.Controls.Add(this.GrpAccdsname);
            resources.ApplyResources(this.PageAccess, "PageAccess");
            this.PageAccess.Name = "PageAccess";
            // 
            // GrpAccidentity
            // 
            this.GrpAccidentity.Controls.Add(this.TxtaccPsd);
            this.GrpAccidentity.Controls.Add(this.TxtaccId);
            this.GrpAccidentity.Controls.Add(this.LblaccPsd);
            this.GrpAccidentity.Controls.Add(this.LblaccId);
            resources.ApplyResources(this.GrpAccidentity, "GrpAccidentity");
            this.GrpAccidentity.Name = "GrpAccidentity";
            this.GrpAccidentity.TabStop = false;
            this.GrpAccidentity.Enter += new EventHandler(this.GrpAccidentity_Enter);
            // 
            // TxtaccPsd
            // 
            resources.ApplyResources(this.TxtaccPsd, "TxtaccPsd");
            this.TxtaccPsd.Name = "TxtaccPsd";
            // 
            // TxtaccId
            // 
            resources.ApplyResources(this.TxtaccId, "TxtaccId");
            this.TxtaccId.Name = "TxtaccId";
            // 
            // LblaccPsd
            // 
            resources.ApplyResources(this.LblaccPsd, "LblaccPsd");
            this.LblaccPsd.Name = "LblaccPsd";
            // 
            // LblaccId
            // 
            resources.ApplyResources(this.LblaccId, "LblaccId");
            this.LblaccId.Name = "LblaccId";
            // 
            // GrpAccdsname
            // 
            this.GrpAccdsname.Controls.Add(this.BtnaccBrower);
            this.GrpAccdsname.Controls.Add(this.TxtaccDbname);
            this.GrpAccdsname.Controls.Add(this.LblaccDbname);
            resources.ApplyResources(this.GrpAccdsname, "GrpAccdsname");
            this.GrpAccdsname.Name = "GrpAccdsname";
            this.GrpAccdsname.TabStop = false;
            // 
            // BtnaccBrower
            // 
            resources.ApplyResources(this.BtnaccBrower, "BtnaccBrower");
            this.BtnaccBrower.Name = "BtnaccBrower";
            this.BtnaccBrower.UseVisualStyleBackColor = true;
            this.BtnaccBrower.Click += new EventHandler(this.BtnaccBrower_Click);
            // 
            // TxtaccDbname
            // 
            this.TxtaccDbname.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.TxtaccDbname.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.TxtaccDbname, "TxtaccDbname");
            this.TxtaccDbname.Name = "TxtaccDbname";
            // 
            // LblaccDbname
            // 
            resources.ApplyResources(this.LblaccDbname, "LblaccDbname");
            this.LblaccDbname.Name = "LblaccDbname";
            // 
            // PageOracle
            // 
            this.PageOracle.BackColor = Color.White;
            this.PageOracle.Controls.Add(this.GrporaIdentity);
            this.PageOracle.Controls.Add(this.GrporaDsname);
            resources.ApplyResources(this.PageOracle, "PageOracle");
            this.PageOracle.Name = "PageOracle";
            // 
            // GrporaIdentity
            // 
            this.GrporaIdentity.Controls.Add(this.Txtorapsd);
            this.GrporaIdentity.Controls.Add(this.TxtoraId);
            this.GrporaIdentity.Controls.Add(this.Lblorapsd);
            this.GrporaIdentity.Controls.Add(this.LbloraId);
            resources.ApplyResources(this.GrporaIdentity, "GrporaIdentity");
            this.GrporaIdentity.Name = "GrporaIdentity";
            this.GrporaIdentity.TabStop = false;
            // 
            // Txtorapsd
            // 
            resources.ApplyResources(this.Txtorapsd, "Txtorapsd");
            this.Txtorapsd.Name = "Txtorapsd";
            // 
            // TxtoraId
            // 
            resources.ApplyResources(this.TxtoraId, "TxtoraId");
            this.TxtoraId.Name = "TxtoraId";
            // 
            // Lblorapsd
            // 
            resources.ApplyResources(this.Lblorapsd, "Lblorapsd");
            this.Lblorapsd.Name = "Lblorapsd";
            // 
            // LbloraId
            // 
            resources.ApplyResources(this.LbloraId, "LbloraId");
            this.LbloraId.Name = "LbloraId";
            // 
            // GrporaDsname
            // 
            this.GrporaDsname.Controls.Add(this.TxtoraDsname);
            this.GrporaDsname.Controls.Add(this.LbloraDsname);
            resources.ApplyResources(this.GrporaDsname, "GrporaDsname");
            this.GrporaDsname.Name = "GrporaDsname";
            this.GrporaDsname.TabStop = false;
            // 
            // TxtoraDsname
            // 
            this.TxtoraDsname.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.TxtoraDsname.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.TxtoraDsname, "TxtoraDsname");
            this.TxtoraDsname.Name = "TxtoraDsname";
            // 
            // LbloraDsname
            // 
            resources.ApplyResources(this.LbloraDsname, "LbloraDsname");
            this.LbloraDsname.Name = "LbloraDsname";
            // 
            // PageText
            // 
            this.PageText.BackColor = Color.White;
            this.PageText.Controls.Add(this.Grptextfcf);
            this.PageText.Controls.Add(this.GrptextDsname);
            resources.ApplyResources(this.PageText, "PageText");
            this.PageText.Name = "PageText";
            // 
            // Grptextfcf
            // 
            this.Grptextfcf.Controls.Add(this.BtntextTran);
            this.Grptextfcf.Controls.Add(this.BtntextDfileBro);
            this.Grptextfcf.Controls.Add(this.TxttextDfile);
            this.Grptextfcf.Controls.Add(this.LbltextDfile);
            this.Grptextfcf.Controls.Add(this.BtntextSfileBro);
            this.Grptextfcf.Controls.Add(this.TxttextSfile);
            this.Grptextfcf.Controls.Add(this.LbltextSfile);
            resources.ApplyResources(this.Grptextfcf, "Grptextfcf");
            this.Grptextfcf.Name = "Grptextfcf";
            this.Grptextfcf.TabStop = false;
            // 
            // BtntextTran
            // 
            resources.ApplyResources(this.BtntextTran, "BtntextTran");
            this.BtntextTran.Name = "BtntextTran";
            this.BtntextTran.UseVisualStyleBackColor = true;
            // 
            // BtntextDfileBro
            // 
            resources.ApplyResources(this.BtntextDfileBro, "BtntextDfileBro");
            this.BtntextDfileBro.Name = "BtntextDfileBro";
            this.BtntextDfileBro.UseVisualStyleBackColor = true;
            // 
            // TxttextDfile
            // 
            resources.ApplyResources(this.TxttextDfile, "TxttextDfile");
            this.TxttextDfile.Name = "TxttextDfile";
            // 
            // LbltextDfile
            // 
            resources.ApplyResources(this.LbltextDfile, "LbltextDfile");
            this.LbltextDfile.Name = "LbltextDfile";
            // 
            // BtntextSfileBro
            // 
            resources.ApplyResources(this.BtntextSfileBro, "BtntextSfileBro");
            this.BtntextSfileBro.Name = "BtntextSfileBro";
            this.BtntextSfileBro.UseVisualStyleBackColor = true;
            // 
            // TxttextSfile
            // 
            resources.ApplyResources(this.TxttextSfile, "TxttextSfile");
            this.TxttextSfile.Name = "TxttextSfile";
            // 
            // LbltextSfile
            // 
            resources.ApplyResources(this.LbltextSfile, "LbltextSfile");
            this.LbltextSfile.Name = "LbltextSfile";
            // 
            // GrptextDsname
            // 
            this.GrptextDsname.Controls.Add(this.BtntextBrower);
            this.GrptextDsname.Controls.Add(this.TxttextDsname);
            this.GrptextDsname.Controls.Add(this.LbltextDsname);
            resources.ApplyResources(this.GrptextDsname, "GrptextDsname");
            this.GrptextDsname.Name = "GrptextDsname";
            this.GrptextDsname.TabStop = false;
            // 
            // BtntextBrower
            // 
            resources.ApplyResources(this.BtntextBrower, "BtntextBrower");
            this.BtntextBrower.Name = "BtntextBrower";
            this.BtntextBrower.UseVisualStyleBackColor = true;
            this.BtntextBrower.Click += new EventHandler(this.BtntextBrower_Click);
            // 
            // TxttextDsname
            // 
            this.TxttextDsname.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.TxttextDsname.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.TxttextDsname, "TxttextDsname");
            this.TxttextDsname.Name = "TxttextDsname";
            // 
            // LbltextDsname
            // 
            resources.ApplyResources(this.LbltextDsname, "LbltextDsname");
            this.LbltextDsname.Name = "LbltextDsname";
            // 
            // PageDbf
            // 
            this.PageDbf.BackColor = Color.White;
            this.PageDbf.Controls.Add(this.GrpdbfDsname);
            resources.ApplyResources(this.PageDbf, "PageDbf");
            this.PageDbf.Name = "PageDbf";
            // 
            // GrpdbfDsname
            // 
            this.GrpdbfDsname.Controls.Add(this.BtndbfBrower);
            this.GrpdbfDsname.Controls.Add(this.TxtdbfDsname);
            this.GrpdbfDsname.Controls.Add(this.LbldbfDsname);
            resources.ApplyResources(this.GrpdbfDsname, "GrpdbfDsname");
            this.GrpdbfDsname.Name = "GrpdbfDsname";
            this.GrpdbfDsname.TabStop = false;
            // 
            // BtndbfBrower
            // 
            resources.ApplyResources(this.BtndbfBrower, "BtndbfBrower");
            this.BtndbfBrower.Name = "BtndbfBrower";
            this.BtndbfBrower.UseVisualStyleBackColor = true;
            this.BtndbfBrower.Click += new EventHandler(this.BtndbfBrower_Click);
            // 
            // TxtdbfDsname
            // 
            this.TxtdbfDsname.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.TxtdbfDsname.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.TxtdbfDsname, "TxtdbfDsname");
            this.TxtdbfDsname.Name = "TxtdbfDsname";
            // 
            // LbldbfDsname
            // 
            resources.ApplyResources(this.LbldbfDsname, "LbldbfDsname");
            this.LbldbfDsname.Name = "LbldbfDsname";
            // 
            // PageMySql
            // 
            this.PageMySql.Controls.Add(this.groupBox3);
            this.PageMySql.Controls.Add(this.groupBox2);
            this.PageMySql.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.PageMySql, "PageMySql");
            this.PageMySql.Name = "PageMySql";
            this.PageMySql.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = Color.White;
            this.groupBox3.Controls.Add(this.CbomysqlDbname);
            this.groupBox3.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // CbomysqlDbname
            // 
            this.CbomysqlDbname.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CbomysqlDbname.FormattingEnabled = true;
            resources.ApplyResources(this.CbomysqlDbname, "CbomysqlDbname");
            this.CbomysqlDbname.Name = "CbomysqlDbname";
            this.CbomysqlDbname.SelectedValueChanged += new EventHandler(this.CbomysqlDbname_SelectedValueChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.White;
            this.groupBox2.Controls.Add(this.TxtmysqlPsd);
            this.groupBox2.Controls.Add(this.CbomysqlId);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // TxtmysqlPsd
            // 
            resources.ApplyResources(this.TxtmysqlPsd, "TxtmysqlPsd");
            this.TxtmysqlPsd.Name = "TxtmysqlPsd";
            // 
            // CbomysqlId
            // 
            this.CbomysqlId.FormattingEnabled = true;
            resources.ApplyResources(this.CbomysqlId, "CbomysqlId");
            this.CbomysqlId.Name = "CbomysqlId";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.White;
            this.groupBox1.Controls.Add(this.CboPost);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.CboMySql);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // CboPost
            // 
            this.CboPost.FormattingEnabled = true;
            resources.ApplyResources(this.CboPost, "CboPost");
            this.CboPost.Name = "CboPost";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // CboMySql
            // 
            this.CboMySql.FormattingEnabled = true;
            resources.ApplyResources(this.CboMySql, "CboMySql");
            this.CboMySql.Name = "CboMySql";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // BtnDsconn
            // 
            resources.ApplyResources(this.BtnDsconn, "BtnDsconn");
            this.BtnDsconn.ForeColor = Color.FromArgb(0, 53, 145);
            this.BtnDsconn.Name = "BtnDsconn";
            this.BtnDsconn.UseVisualStyleBackColor = true;
            this.BtnDsconn.Click += new EventHandler(this.BtnDsconn_Click);
            // 
            // BtnSelect
            // 
            this.BtnSelect.BackColor = Color.FromArgb(0, 53, 145);
            resources.ApplyResources(this.BtnSelect, "BtnSelect");
            this.BtnSelect.ForeColor = Color.White;
            this.BtnSelect.Name = "BtnSelect";
            this.BtnSelect.UseVisualStyleBackColor = false;
            this.BtnSelect.Click += new EventHandler(this.BtnSelect_Click);
            // 
            // BtnCancelconn
            // 
            resources.ApplyResources(this.BtnCancelconn, "BtnCancelconn");
            this.BtnCancelconn.ForeColor = Color.FromArgb(83, 93, 108);
            this.BtnCancelconn.Name = "BtnCancelconn";
            this.BtnCancelconn.UseVisualStyleBackColor = true;
            this.BtnCancelconn.Click += new EventHandler(this.BtnCancelconn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.tabControlConn);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BtnDsconn);
            this.panel1.Controls.Add(this.BtnCancelconn);
            this.panel1.Controls.Add(this.BtnSelect);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // FrmDsconn
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(129, 146, 178);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "FrmDsconn";
            this.Load += new EventHandler(this.FrmDsconn_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.tabControlConn.ResumeLayout(false);
            this.PageExcel.ResumeLayout(false);
            this.GrpexcDsname.ResumeLayout(false);
            this.GrpexcDsname.PerformLayout();
            this.PageSql.ResumeLayout(false);
            this.GrpSqlcata.ResumeLayout(false);
            this.GrpSqlcata.PerformLayout();
            this.GrpSqlidentity.ResumeLayout(false);
            this.GrpSqlidentity.PerformLayout();
            this.GrpSqlconn.ResumeLayout(false);
            this.GrpSqlconn.PerformLayout();
            this.PageAccess.ResumeLayout(false);
            this.GrpAccidentity.ResumeLayout(false);
            this.GrpAccidentity.PerformLayout();
            this.GrpAccdsname.ResumeLayout(false);
            this.GrpAccdsname.PerformLayout();
            this.PageOracle.ResumeLayout(false);
            this.GrporaIdentity.ResumeLayout(false);
            this.GrporaIdentity.PerformLayout();
            this.GrporaDsname.ResumeLayout(false);
            this.GrporaDsname.PerformLayout();
            this.PageText.ResumeLayout(false);
            this.Grptextfcf.ResumeLayout(false);
            this.Grptextfcf.PerformLayout();
            this.GrptextDsname.ResumeLayout(false);
            this.GrptextDsname.PerformLayout();
            this.PageDbf.ResumeLayout(false);
            this.GrpdbfDsname.ResumeLayout(false);
            this.GrpdbfDsname.PerformLayout();
            this.PageMySql.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Its SelectedIndexChanged event is wired to tabConn_SelectedIndexChanged, which clears
        /// item.
        /// </summary>
        public TabControl tabControlConn;
        public TabPage PageSql;
        private GroupBox GrpSqlcata;
        private Label LblsqlDbname;
        private GroupBox GrpSqlidentity;
        private Label LblsqlPsd;
        private Label LblsqlId;
        private GroupBox GrpSqlconn;
        private Label LblsqlServer;
        public TabPage PageAccess;
        public TabPage PageOracle;
        public TabPage PageExcel;
        public TabPage PageText;
        public TabPage PageDbf;
        /// <summary>
        /// Index 6 in the designer order, so it is one of the pages that survive the removals in
        /// FrmDsconn_Load.
        /// </summary>
        public TabPage PageMySql;
        private Button BtnDsconn;
        private Button BtnSelect;
        private Button BtnCancelconn;
        private GroupBox GrpAccidentity;
        private TextBox TxtaccPsd;
        private TextBox TxtaccId;
        private Label LblaccPsd;
        private Label LblaccId;
        private GroupBox GrpAccdsname;
        private TextBox TxtaccDbname;
        private Label LblaccDbname;
        private Button BtnaccBrower;
        private GroupBox GrporaIdentity;
        private TextBox Txtorapsd;
        private TextBox TxtoraId;
        private Label Lblorapsd;
        private Label LbloraId;
        private GroupBox GrporaDsname;
        private TextBox TxtoraDsname;
        private Label LbloraDsname;
        private GroupBox GrpexcDsname;
        private Button BtnexcBrower;
        private Label LblexcDsname;
        private GroupBox Grptextfcf;
        private Button BtntextTran;
        private Button BtntextDfileBro;
        private TextBox TxttextDfile;
        private Label LbltextDfile;
        private Button BtntextSfileBro;
        private TextBox TxttextSfile;
        private Label LbltextSfile;
        private GroupBox GrptextDsname;
        private Button BtntextBrower;
        private TextBox TxttextDsname;
        private Label LbltextDsname;
        private GroupBox GrpdbfDsname;
        private Button BtndbfBrower;
        private TextBox TxtdbfDsname;
        private Label LbldbfDsname;
        private CheckBox ChkWinlogin;
        private ComboBox CbosqlServer;
        /// <summary>
        /// A drop-down list only, so its value must come from the items that history or a
        /// successful test put in it; the non-MySQL test path fills it for any tab.
        /// </summary>
        private ComboBox CbosqlDbname;
        private ComboBox CbosqlId;
        private TextBox TxtsqlPsd;
        private ComboBox CboexcDsname;
        private Label label1;
        private Button btnCloudData;
        private Panel panel1;
        private GroupBox groupBox3;
        private Label label5;
        private GroupBox groupBox2;
        private TextBox TxtmysqlPsd;
        private ComboBox CbomysqlId;
        private Label label3;
        private Label label4;
        private GroupBox groupBox1;
        private ComboBox CboMySql;
        private Label label2;
        /// <summary>
        /// A drop-down list that only a successful MySQL test fills, from SHOW DATABASES.
        /// </summary>
        private ComboBox CbomysqlDbname;
        /// <summary>
        /// Its text is passed as the port in the MySQL connection string.
        /// </summary>
        private ComboBox CboPost;
        private Label label6;
        #endregion
    }
}
