/*
 * Shows the saved connections as a tree, connects to the chosen one on a background thread and
 * shows its tables and data. Selecting a node, picking a table, re-querying or adding a connection
 * all go through ResetConnectionItem or StartConnect. StartConnect builds a new conn for
 * lastConnItem and runs Connect on a worker thread. Connect hands its result back to the UI thread
 * through Invoke, where ConnectResult fills the table list and grid through GetData. The fields
 * conn, lastConnItem and Sheet are shared by these steps. On close the tree, with its selected
 * node, is written back to the connection history file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using DataSourceManager.XML;
using DataSourceManager.Models;
using Tools;

namespace DataSourceManager.UI
{
    public partial class FrmSelect : FormBase.FormBase
    {
        /// <summary>
        /// Connection object for lastConnItem, replaced by a new one on each StartConnect and read
        /// by the worker thread when Connect runs.
        /// </summary>
        private BaseDataConnection conn;
        /// <summary>
        /// Connection item being connected and shown; ConnectResult compares its name with each
        /// finished result and ignores any that differ.
        /// </summary>
        private DataSourceConnItem lastConnItem;
        /// <summary>
        /// Holds only the most recently started worker; earlier workers keep running, and their
        /// results are filtered out in ConnectResult.
        /// </summary>
        private Thread threadConnect;
        /// <summary>
        /// Name of the table currently chosen; an empty value makes GetData pick the first table
        /// and reconnect.
        /// </summary>
        private string Sheet = "";
        /// <summary>
        /// Preview message built by GetData and shown by ConnectResult in place of the plain
        /// success text; empty when the data is not a preview.
        /// </summary>
        private string _lastExcelPreviewStatus = "";

        #region 界面事件

        public FrmSelect()
        {
            // The UI culture is set before InitializeComponent so that the ApplyResources calls
            // there load the texts for the chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(MultiLingual.Default._DefaultLanguage);
            InitializeComponent();
            MultiLingual.Localization.RefreshFormLanguage(this);
        }

        private void FrmSelect_Load(object sender, EventArgs e)
        {
            //设置窗体标题
            this.Title = MultiLingual.PublicLanguage._DataSource;
            // InitTree selects a node, which raises AfterSelect and so starts the first connection
            // as the form loads.
            InitTree();
            lblStatus.Text = MultiLingual.PublicLanguage._Initializer;
        }
        #region 主窗体关闭事件
        private void FrmSelect_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The history is emptied and rebuilt from the tree so that it matches the tree,
            // including nodes removed by BtnCancelsel.
            ConnectionHistory.GetInstance().Clear();
            // AddItem inserts at the front, so walking the nodes from last to first leaves node 0
            // first in the history, in tree order.
            for (int i = tvConnectionItem.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode node = tvConnectionItem.Nodes[i];
                DataSourceConnItem _item = (DataSourceConnItem)node.Tag;
                if (node.IsSelected)
                    _item.IsSelected = true;
                else
                    _item.IsSelected = false;
                // AddItem drops an existing entry with the same type and server or file, and keeps
                // at most 20 entries.
                ConnectionHistory.GetInstance().AddItem(_item);
            }

            // Clear and AddItem mark the history dirty, so this always writes the file, even an
            // empty list.
            ConnectionHistory.GetInstance().SaveConnHistory();
        }
        #endregion

        #region 设置ui
        /// <summary>
        /// Only the two database types and Excel files get a label; Access and text sources fall
        /// into the default and leave the label empty.
        /// </summary>
        private void SetUI(string type)
        {
            switch (type)
            {
                case ConnectionHistory.SqlServer:
                    lblDataSource.Text = " Server：[" + lastConnItem.Server + "] Database：[" + lastConnItem.DatabaseName + "]";
                    break;
                case ConnectionHistory.ExcelFile:
                    lblDataSource.Text = lastConnItem.Excel;
                    break;
                case ConnectionHistory.MySql:
                    lblDataSource.Text = " Server：[" + lastConnItem.Server + "] Database：[" + lastConnItem.DatabaseName + "]";

                    break;
                default:
                    lblDataSource.Text = "";
                    break;
            }
        }

        private void ClearUI()
        {
            SetUI("");
        }
        /// <summary>
        /// When IsTabChange is set, this call clears the flag and returns without updating the
        /// label.
        /// </summary>
        private void SetUI()
        {
            if(IsTabChange)
            {
                IsTabChange = false;
                return;
            }
            
            SetUI(lastConnItem.Type);
            List<TableColumn> Columns = conn.GetColumns();
        }

        #endregion

        #region 连接历史记录树

        /// <summary>
        /// 初始化树节点
        /// </summary>
        private void InitTree()
        {
            // Reads the XML file on each call rather than the cached ConnList, so the tree shows
            // what was last saved.
            List<DataSourceConnItem> connHistoryList = ConnectionHistory.GetInstance().GetConnHistoryList();
            // With no saved connections the existing nodes and status text are left as they are.
            if (connHistoryList.Count == 0)
                return;

            tvConnectionItem.Nodes.Clear();
            // Index of the last item marked selected; stays 0 when none is, so the first node is
            // chosen.
            int selects = 0;
            for (int i = 0; i < connHistoryList.Count; i++)
            {
                DataSourceConnItem item = connHistoryList[i];
                TreeNode Node = new TreeNode(item.GetName());
                Node.Tag = item;
                tvConnectionItem.Nodes.Add(Node);

                if (item.IsSelected)
                    selects = i;
            }
            tvConnectionItem.SelectedNode = tvConnectionItem.Nodes[selects];
            lblStatus.Text = MultiLingual.PublicLanguage._UpdateConnectioNode;
        }

        /// <summary>
        /// 设置选中节点
        /// </summary>
        private void SetSelectNode()
        {
            // Writes the combo's table name into the selected node's item and clears its filter
            // and sort.
            lastConnItem = (DataSourceConnItem)tvConnectionItem.SelectedNode.Tag;
            lastConnItem.TableName = cboTable.Text;
            lastConnItem.Condition = "";
            lastConnItem.OrderBy = "";
            tvConnectionItem.SelectedNode.Tag = lastConnItem;
        }

        /// <summary>
        /// 历史列表选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvConnectionItem_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode Node = tvConnectionItem.SelectedNode;
            // Every selection change, whether from a click or from InitTree, starts a new
            // connection.
            ResetConnectionItem((DataSourceConnItem)Node.Tag, true);
        }

        /// <summary>
        /// 重置连接
        /// </summary>
        /// <param name="Item"></param>
        /// <param name="All"></param>
        private void ResetConnectionItem(DataSourceConnItem Item, bool All)
        {
            // Must be set before StartConnect, since SetConnection and Connect both read
            // lastConnItem.
            lastConnItem = Item;

            ClearUI();

            StartConnect();
        }

        /// <summary>
        /// 重新查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // If no node is selected this throws before StartConnect, and the error is only
                // logged.
                tvConnectionItem.SelectedNode.Tag = lastConnItem;
                StartConnect();
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }


        #endregion

        #region 数据库连接方式
        /// <summary>
        /// 按钮连接数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReConn_Click(object sender, EventArgs e)
        {
            lblStatus.Text = MultiLingual.PublicLanguage._ReconnectDataSource;

            FrmDsconn f = new FrmDsconn();
            f.StartPosition = FormStartPosition.CenterParent;
            // On OK the tree is reloaded from the file and a connection is started for
            // lastConnItem.
            if (f.ShowDialog() == DialogResult.OK)
            {
                InitTree();

                StartConnect();
            }
        }


        #endregion

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // base is needed because the button field named Close hides Form.Close; closing raises
            // FormClosed, which saves the history.
            base.Close();
        }



        /// <summary>
        /// 清空选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancelsel_Click(object sender, EventArgs e)
        {
            try
            {
                // Empties the in-memory history and marks it dirty; together with the cleared
                // tree, closing then saves an empty list.
                ConnectionHistory.GetInstance().Clear();
                tvConnectionItem.Nodes.Clear();
                lblStatus.Text = MultiLingual.PublicLanguage._CTCDS;
                lblDataSource.Text = "";
                cboTable.Items.Clear();
                DgvTableContain.DataSource = null;
                lastConnItem = null;
                ClearUI();
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                SimpleLog.Log(ex.Message);
            }
        }



        /// <summary>
        /// 下拉选择数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboTable_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted is raised only when the user changes the choice, so setting
            // cboTable in GetData does not come back here.
            DataSourceConnItem item = (DataSourceConnItem)tvConnectionItem.SelectedNode.Tag;
            item.TableName = cboTable.Text;
            item.Condition = "";
            item.OrderBy = "";
            tvConnectionItem.SelectedNode.Tag = item;

            lblStatus.Text = MultiLingual.PublicLanguage._ReselectTheTable;

            ResetConnectionItem(item, false);

            // Set after ResetConnectionItem, but before the worker's result reaches GetData, since
            // that result is handled on this same UI thread.
            Sheet = cboTable.Text;
        }


        #endregion

        #region 获取数据

        #region 连接数据源
        /// <summary>
        /// Runs on the UI thread; the status text is set before the worker starts, and
        /// ConnectResult replaces it.
        /// </summary>
        private void StartConnect()
        {
            lblStatus.Text = MultiLingual.PublicLanguage._ConnectDataSources;

            SetConnection();
            // A new thread on each call; nothing stops an earlier one.
            threadConnect = new Thread(Connect);
            threadConnect.Name = MultiLingual.PublicLanguage._ConnectionThread;
            threadConnect.Start();
        }


        private void SetConnection()
        {
            conn = ConnectionHistory.GetInstance().GetConnection(lastConnItem);
        }

        private void Connect()
        {
            // Status starts false, so an exception in Connection still reports a failed
            // connection; Value carries the item's name for matching.
            ThreadData conRet = new ThreadData(false, lastConnItem.GetName());
            try
            {

                conRet.Status = conn.Connection(lastConnItem);
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            finally
            {
                // Runs in finally so that a result reaches the UI on success, failure and
                // exception alike.
                SetConnectResult(conRet);
            }
        }

        /// <summary>
        /// Result passed from the worker thread to the UI thread: whether the connection worked and
        /// the name of the item it was for.
        /// </summary>
        public class ThreadData
        {
            public bool Status { set; get; }

            public string Value { set; get; }

            public ThreadData(bool status, string value)
            {
                this.Status = status;
                this.Value = value;
            }
        }

        private delegate void ConnectResultDelegate(object entry);
        private void ConnectResult(object _ret)
        {
            ThreadData threadData = (ThreadData)_ret;
            // Drops results for an item that is no longer current, e.g. "SqlServer_srv1_Sales"
            // arriving after the user chose another node or cleared the list; two items with the
            // same name are not told apart.
            if (lastConnItem==null || !threadData.Value.Equals(lastConnItem.GetName()))//自动中断上一个不匹配的操作
                return;

            // Order: GetData fills the combo and grid, then SetUI sets the label, then the status
            // shows the preview text if GetData built one.
            if (threadData.Status)
            {
                if (GetData())
                {
                    SetUI();
                    if (!string.IsNullOrEmpty(_lastExcelPreviewStatus))
                        lblStatus.Text = _lastExcelPreviewStatus;
                    else
                        lblStatus.Text = MultiLingual.PublicLanguage._DataQueryQuccessful;
                }
                else
                {
                    lblStatus.Text = MultiLingual.PublicLanguage._DataQueryFailed;
                }
            }
            else
            {
                lblStatus.Text = MultiLingual.PublicLanguage._DSCF;
            }
        }

        private void SetConnectResult(object _ret)
        {
            try
            {
                // Invoke blocks the worker until ConnectResult has run on the UI thread; if the
                // form is already closed the call throws and is logged.
                Invoke(new ConnectResultDelegate(ConnectResult), _ret);
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }
        /// <summary>
        /// 获取数据
        /// 数据库和文本文件
        /// </summary>
        /// <returns>是否有数据</returns>

        bool IsTabChange = false;
        /// <summary>
        /// Returns true only when a DataTable was loaded and bound; a table with zero rows still
        /// counts and is shown empty.
        /// </summary>
        private bool GetData()
        {
            DataTable dt = null;
            DataTable BackDt = new DataTable();

            if (!conn.IsConnected())
            {
                return false;
            }
            SetUI(lastConnItem.Type);
            DataTable Tables = conn.GetTables();
            // Each table's name is taken from the first column of each row GetTables returns.
            if (Tables != null && Tables.Rows.Count > 0)
            {
                // The table name held by the connection's item decides which table is loaded.
                Sheet = conn.ConnectionItem.TableName;
                cboTable.Items.Clear();
                for (int i = 0; i < Tables.Rows.Count; i++)
                {
                    cboTable.Items.Add(Tables.Rows[i][0]);
                }

                // When no table has been chosen yet, the first one is chosen and a new connection
                // starts for it. That new connection loads the data, so this pass stops here.
                if (Sheet == "")
                {
                    cboTable.SelectedIndex = 0;

                    DataSourceConnItem item = (DataSourceConnItem)tvConnectionItem.SelectedNode.Tag;
                    item.TableName = Tables.Rows[0][0].ToString();
                    item.Condition = "";
                    item.OrderBy = "";
                    tvConnectionItem.SelectedNode.Tag = item;

                    lblStatus.Text = MultiLingual.PublicLanguage._ReselectTheTable;

                    ResetConnectionItem(item, false);

                    Sheet = cboTable.Text;
                    return false;
                }
                else
                    cboTable.Text = Sheet;

                try
                {
                    // Excel loads the named sheet through GetDat, while the database types use
                    // GetData; any other type leaves dt null, so the grid is cleared and false is
                    // returned.
                    switch (conn.ConnectionItem.Type)
                    {
                        case ConnectionHistory.ExcelFile:
                            dt = conn.GetDat(conn.ConnectionItem.TableName);
                            break;
                        case ConnectionHistory.SqlServer:
                            dt = conn.GetData();
                            break;
                        case ConnectionHistory.Access:
                            dt = conn.GetData();
                            break;
                        case ConnectionHistory.MySql:
                            dt = conn.GetData();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                }
            }
            else
            {
                // With no tables the combo is disabled and dt stays null, so the method returns
                // false.
                cboTable.Enabled = false;
            }
            // Cleared on each pass so that a preview message from an earlier table is not shown
            // for this one.
            _lastExcelPreviewStatus = "";
            if (dt != null && dt.Rows.Count >= 0)
            {
                DgvTableContain.DataSource = dt;
                // 检查是否为预览模式
                var isPreview = dt.ExtendedProperties.ContainsKey("IsPreview") ? dt.ExtendedProperties["IsPreview"] : null;
                // A preview is marked by a bool IsPreview and a TotalDataRows count in the table's
                // extended properties, e.g. 100 loaded of 5000 gives "<success text> (预览 100/5000
                // 行)".
                if (isPreview is bool && (bool)isPreview && dt.ExtendedProperties.ContainsKey("TotalDataRows"))
                {
                    int total = Convert.ToInt32(dt.ExtendedProperties["TotalDataRows"]);
                    _lastExcelPreviewStatus = string.Format("{0} (预览 {1}/{2} 行)",
                        MultiLingual.PublicLanguage._DataQueryQuccessful, dt.Rows.Count, total);
                }
                return true;
            }
            else
            {
                DgvTableContain.DataSource = null;
                return false;
            }
        }

        #endregion



        #endregion


    }
}
