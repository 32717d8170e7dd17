/*
 * Tests for the data source connections. `MakeWorkbook` writes a "Notes" then "Goods" workbook, as
 * .xlsx through EPPlus or .xls through NPOI, and the MySQL tests use the local MariaDB database
 * from `MariaDb`. Each test reaches a connection through the `ConnectionHistory` singleton and
 * checks sheet, table and column listing and the reads that the label and the print make. The form
 * tests drive FrmDsconn, FrmSelect and CloudData through their private fields and `OnClick` by
 * reflection. `Restart` drops the singleton so the history is read from DataConnCofig.xml again,
 * and `FileRestorer` puts that file back. Modal boxes and dialogs are handled by WinForms timers
 * that tick inside their message loops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DataSourceManager.Models;
using DataSourceManager.UI;
using DataSourceManager.XML;
using MultiLingual;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using OfficeOpenXml;
using PublicTool.Forms;
using PublicTool.HeplerClass;
using Xunit;

namespace NorviTra.Tests
{
    public class DataSourceManagerTests
    {
        /// <summary>The database that .ci/mariadb creates.</summary>
        internal static DataSourceConnItem MariaDb(string password = "norvitra")
        {
            // The default password is the one the database accepts;
            // `MySqlWrongPasswordIsRefusedWithAMessage` passes "wrong" to get a refused login.
            return new DataSourceConnItem { Type = ConnectionHistory.MySql, Server = "127.0.0.1", Port = "3306", UserName = "norvitra", Password = password, DatabaseName = "norvitra_test" };
        }

        /// <summary>
        /// Row 0 is the header row. Every cell is a string, so prices are written as text and read
        /// back exactly ("12", not a number). The non-ASCII name checks that such text survives
        /// both file formats and MySQL.
        /// </summary>
        private static readonly string[][] Goods =
        {
            new[] { "code", "name", "price" },
            new[] { "A001", "Apple", "3.5" },
            new[] { "B002", "香蕉", "2.2" },
            new[] { "C003", "Cherry", "12" },
        };

        /// <summary>A workbook with a sheet "Notes" and then the sheet "Goods".</summary>
        internal static string MakeWorkbook(string extension, string[][] goods = null)
        {
            // A null table means the shared `Goods` rows.
            goods = goods ?? Goods;
            // The name depends only on the extension, so a later call with the same extension
            // rewrites the same file; the tests use this to change a workbook they already
            // connected to.
            string path = Path.Combine(TestSupport.BaseDir, "goods" + extension);
            // Deleting first matters for .xlsx: an `ExcelPackage` on an existing file loads its
            // sheets, and adding "Notes" again would clash with the loaded sheet.
            File.Delete(path);
            if (extension == ".xlsx")
            {
                using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
                {
                    package.Workbook.Worksheets.Add("Notes").Cells[1, 1].Value = "memo";
                    ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Goods");
                    // EPPlus cells are 1-based, hence r + 1 and c + 1; the NPOI branch below is
                    // 0-based.
                    for (int r = 0; r < goods.Length; r++)
                        for (int c = 0; c < goods[r].Length; c++)
                            sheet.Cells[r + 1, c + 1].Value = goods[r][c];
                    package.Save();
                }
            }
            else
            {
                // Any extension other than ".xlsx" gets the binary .xls format.
                HSSFWorkbook book = new HSSFWorkbook();
                book.CreateSheet("Notes").CreateRow(0).CreateCell(0).SetCellValue("memo");
                ISheet sheet = book.CreateSheet("Goods");
                for (int r = 0; r < goods.Length; r++)
                {
                    IRow row = sheet.CreateRow(r);
                    for (int c = 0; c < goods[r].Length; c++)
                        row.CreateCell(c).SetCellValue(goods[r][c]);
                }
                // File.Create truncates, so the delete above is not needed for this branch.
                using (FileStream fs = File.Create(path))
                    book.Write(fs);
            }
            return path;
        }

        /// <summary>
        /// Takes the first column of every row as text, which fits the one-column tables from
        /// `GetTables` and `GetData(column)`.
        /// </summary>
        private static string[] Column(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void ExcelSheetIsListedAndItsColumnReadForTheLabelAndThePrint(string extension)
        {
            string path = MakeWorkbook(extension);
            DataSourceConnItem item = new DataSourceConnItem { Type = ConnectionHistory.ExcelFile, Excel = path };

            // As FrmSelect and ItemInsertDialog do.
            BaseDataConnection conn = ConnectionHistory.GetInstance().GetConnection(item);
            // `Connection` returns false on failure; the rest of the test needs it to succeed.
            Assert.True(conn.Connection(item));
            Assert.Equal(new[] { "Notes", "Goods" }, Column(conn.GetTables()));
            item.TableName = "Goods";
            Assert.Equal(new[] { "code", "name", "price" }, conn.GetColumns().Select(c => c.Name));
            // For an Excel source the query parameter is the file path and the column name joined
            // by a comma.
            Assert.Equal(path + ",name", conn.GetQueryParam("name"));
            Assert.Equal(new[] { "Apple", "香蕉", "Cherry" }, Column(conn.GetData("name")));
            // For Excel the connection string is the bare file path.
            Assert.Equal(path, conn.GetConnectionStr(item));

            // As the print does (Preview.GetPrintData): EPPlus's cache for .xlsx, NPOI for .xls.
            NPoiExcelDataConnection.ClearSheetColumnCache();
            // The cache is cleared first so values cached by an earlier test of the same path
            // cannot answer this read.
            Assert.Equal(new[] { "3.5", "2.2", "12" }, new NPoiExcelDataConnection().GetColumnValuesCached(path, "Goods", "price"));

            // The label's refresh of a column whose sheet holds only its header gives an empty value.
            MakeWorkbook(extension, new[] { new[] { "code", "name" } });
            // `Initialize` runs before any graphic is added, as the other label code here relies
            // on it.
            using (DrawToolLib.DrawArea area = new DrawToolLib.DrawArea())
            {
                area.Initialize();
                DrawToolLib.DrawRectangle bound = new DrawToolLib.DrawRectangle();
                // The entry names the workbook, sheet and column, with the stale first value
                // "Apple"; after the rewrite above the sheet has no data row, so the refresh must
                // replace it with "".
                bound.DataSourceList.Add(new Dictionary<string, string> { { "Type", "1" }, { "ConnectionStr", path }, { "TableName", "Goods" }, { "ColumnName", "name" }, { "FirstValue", "Apple" } });
                area.GraphicsList.Add(bound);
                area.RefreshDataSourceList();
                Assert.Equal("", bound.DataSourceList[0]["FirstValue"]);
            }
        }

        [Fact]
        public void TwoExcelFilesConnectedInTheSameRunEachListTheirOwnColumns()
        {
            // The two workbooks have different paths and different headers, which shows whether
            // connections from the same singleton keep each their own sheet state.
            string[] paths = { MakeWorkbook(".xlsx"), MakeWorkbook(".xls", new[] { new[] { "sku", "title" }, new[] { "A001", "Apple" } }) };
            BaseDataConnection[] conns = paths.Select(path =>
            {
                DataSourceConnItem item = new DataSourceConnItem { Type = ConnectionHistory.ExcelFile, Excel = path, TableName = "Goods" };
                BaseDataConnection conn = ConnectionHistory.GetInstance().GetConnection(item);
                Assert.True(conn.Connection(item));
                return conn;
            }).ToArray();
            Assert.Equal(new[] { "code", "name", "price" }, conns[0].GetColumns().Select(c => c.Name));
            Assert.Equal(new[] { "sku", "title" }, conns[1].GetColumns().Select(c => c.Name));
        }

        [Fact]
        public void XlsxColumnCacheFollowsTheFileAndFindsSheetsAndColumnsByLooseNames()
        {
            // The second header is blank and the third has a trailing space, to exercise the loose
            // matching asserted below.
            string[][] goods = { new[] { "code", "", "price " }, new[] { "A001", "x", "1" }, new[] { "B002", "y", "2" } };
            string path = MakeWorkbook(".xlsx", goods);
            NPoiExcelDataConnection conn = new NPoiExcelDataConnection();

            // "Goods$" is the sheet Goods; a blank header is col_<index>; headers are trimmed.
            Assert.Equal(new[] { "x", "y" }, conn.GetColumnValuesCached(path, "Goods$", "col_1"));
            Assert.Equal(new[] { "1", "2" }, conn.GetColumnValuesCached(path, "Goods$", "price"));
            // An unknown column is an `ArgumentException`, not an empty list.
            Assert.Throws<ArgumentException>(() => conn.GetColumnValuesCached(path, "Goods$", "weight"));

            // A saved file is read again; the old values are not served from the cache.
            goods[1][2] = "10";
            MakeWorkbook(".xlsx", goods);
            // The write time is moved a minute ahead so the rewritten file shows a later time than
            // the cached read, even when both fall within the same timestamp tick.
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(1));
            Assert.Equal(new[] { "10", "2" }, conn.GetColumnValuesCached(path, "Goods$", "price"));
        }

        [Fact]
        public void MySqlTableIsListedAndItsColumnReadForTheLabelAndThePrint()
        {
            DataSourceConnItem item = MariaDb();
            BaseDataConnection conn = ConnectionHistory.GetInstance().GetConnection(item);
            // Failure here most often means the database is not running, hence the message.
            Assert.True(conn.Connection(item), "MariaDB is not running: start it with .ci/mariadb");
            Assert.Equal(new[] { "goods" }, Column(conn.GetTables()));
            item.TableName = "goods";
            Assert.Equal(new[] { "code", "name", "price" }, conn.GetColumns().Select(c => c.Name));
            Assert.Equal(new[] { "Apple", "香蕉", "Cherry" }, Column(conn.GetData("name")));
            // `GetData` with no column returns every row: the three goods.
            Assert.Equal(3, conn.GetData().Rows.Count);

            // The label keeps the connection string and the query; ComDataSource reads them back.
            string querySql = conn.GetQuerySql("name");
            // The print path gets a connection by type alone and connects it with the saved
            // connection string, so this checks that the string and query kept on a label are
            // enough.
            BaseDataConnection print = ConnectionHistory.GetInstance().GetConnection(ConnectionHistory.MySql);
            Assert.True(print.Connection(conn.GetConnectionStr(item)));
            Assert.Equal(new[] { "Apple", "香蕉", "Cherry" }, print.GetDataList(querySql));

            // The print preview reads the column of the label's entry, as the column page makes it.
            Dictionary<string, string> entry = new Dictionary<string, string> { { "Type", "1" }, { "FirstValue", "Apple" }, { "ColumnName", "name" }, { "QuerySql", querySql }, { "ConnectionStr", conn.GetConnectionStr(item) }, { "TableName", "goods" }, { "ExcelUrl", "" } };
            // The list at index 1 is filled in place, so the assertion below reads it from the
            // same array after the call.
            object[] args = { entry, new List<string>(), null, 1, null };
            // The method is private and static, so it is found by name and invoked with a null
            // target.
            typeof(NorviTra.Hepler.Preview).GetMethod("ParseDataSourceList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            Assert.Equal(new[] { "Apple", "香蕉", "Cherry" }, (List<string>)args[1]);
        }

        [Fact]
        public void MySqlWrongPasswordIsRefusedWithAMessage()
        {
            // Loads the English texts, so the `PublicLanguage` fields compared below hold known
            // values.
            PublicLanguage.GetXMLValue("en-US");
            // The catcher is started before any call that shows a box: a box blocks this thread,
            // and only the timer ticking in the box's own loop closes it.
            using (MessageBoxCatcher boxes = new MessageBoxCatcher())
            {
                DataSourceConnItem item = MariaDb("wrong");
                Assert.False(ConnectionHistory.GetInstance().GetConnection(item).Connection(item));
                // The refused login shows exactly one box, with the server's error text in it.
                string text = Assert.Single(boxes.Texts);
                Assert.StartsWith("连接失败 , ", text);
                Assert.Contains("Access denied", text);

                // FrmDsconn's test button: the database list stays empty and Select stays off.
                using (FrmDsconn dialog = OpenMySqlTab(item))
                {
                    Click(dialog, "BtnDsconn");
                    // The dialog's own test button reports through a second box, the last one
                    // caught.
                    Assert.Equal(PublicLanguage._Iuopusodn, boxes.Texts.Last());
                    Assert.Empty(Get<ComboBox>(dialog, "CbomysqlDbname").Items);
                    Assert.False(Get<Button>(dialog, "BtnSelect").Enabled);
                }
            }
        }

        [Fact]
        public void DialogsCreateMySqlAndExcelConnectionsAndTheChoiceOutlivesARestart()
        {
            PublicLanguage.GetXMLValue("en-US");
            string xlsx = MakeWorkbook(".xlsx");
            // The restorer puts the real history file back after the test, whatever happens
            // inside.
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "DataConnCofig.xml")))
            using (MessageBoxCatcher boxes = new MessageBoxCatcher())
            {
                // With the file gone and the singleton dropped, the history starts empty, so the
                // tree order asserted below depends only on this test.
                File.Delete(Path.Combine(TestSupport.BaseDir, "DataConnCofig.xml"));
                Restart();

                // FrmDsconn, MySQL: test lists the databases, one is chosen and selected.
                using (FrmDsconn dialog = OpenMySqlTab(MariaDb()))
                {
                    Click(dialog, "BtnDsconn");
                    // A successful test shows the "connected" text; only then does the database
                    // list fill.
                    Assert.Equal(PublicLanguage._Connected, boxes.Texts.Last());
                    ComboBox databases = Get<ComboBox>(dialog, "CbomysqlDbname");
                    Assert.Contains("norvitra_test", databases.Items.Cast<string>());
                    databases.SelectedItem = "norvitra_test";
                    Click(dialog, "BtnSelect");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // FrmDsconn, Excel.
                using (FrmDsconn dialog = new FrmDsconn())
                {
                    dialog.Show();
                    Get<ComboBox>(dialog, "CboexcDsname").Text = xlsx;
                    Click(dialog, "BtnDsconn");
                    Assert.Equal(PublicLanguage._Connected, boxes.Texts.Last());
                    Click(dialog, "BtnSelect");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Restart();

                // FrmSelect lists the history, newest first, and shows the rows of a chosen table.
                using (FrmSelect select = new FrmSelect())
                {
                    select.Show();
                    TreeView tree = Get<TreeView>(select, "tvConnectionItem");
                    // Newest first: the Excel connection was added after the MySQL one.
                    Assert.Equal(new[] { "ExcelFile_goods", "MySql_127.0.0.1_norvitra_test" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    DataGridView grid = Get<DataGridView>(select, "DgvTableContain");
                    // FrmSelect loads on a connection thread, so the grid is awaited. The first
                    // Excel sheet is Notes, whose one header is "memo".
                    WaitFor(select, () => grid.DataSource != null && ((DataTable)grid.DataSource).Columns.Contains("memo"));

                    ComboBox tables = Get<ComboBox>(select, "cboTable");
                    Assert.Equal(new[] { "Notes", "Goods" }, tables.Items.Cast<object>().Select(o => o.ToString()));
                    tables.SelectedItem = "Goods";
                    // Setting `SelectedItem` in code does not raise `SelectionChangeCommitted`,
                    // which WinForms raises only for a user's choice, so the handler is invoked
                    // directly.
                    typeof(FrmSelect).GetMethod("cboTable_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(select, new object[] { tables, EventArgs.Empty });
                    WaitFor(select, () => ((DataTable)grid.DataSource).Columns.Contains("price"));
                    Assert.Equal(new[] { "Apple", "香蕉", "Cherry" }, ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => r["name"].ToString()));

                    tree.SelectedNode = tree.Nodes[1];
                    // Choosing the MySQL node loads its "goods" table: three rows, and the table
                    // box shows the table's name.
                    WaitFor(select, () => ((DataTable)grid.DataSource).Columns.Contains("code") && ((DataTable)grid.DataSource).Rows.Count == 3 && tables.Text == "goods");
                    select.Close();
                }
                // Restarting checks what FrmSelect wrote to the file, not what stayed in memory.
                Restart();

                // The table chosen last is the connection that ItemInsertDialog binds a label to.
                DataSourceConnItem last = ConnectionHistory.GetInstance().GetLastConn();
                Assert.Equal("MySql_127.0.0.1_norvitra_test", last.GetName());
                Assert.Equal("goods", last.TableName);
                // The Excel entry keeps "Goods", the sheet chosen for it earlier in the test.
                Assert.Equal("ExcelFile_goods", ConnectionHistory.GetInstance().ConnList[0].GetName());
                Assert.Equal("Goods", ConnectionHistory.GetInstance().ConnList[0].TableName);
                BaseDataConnection conn = ConnectionHistory.GetInstance().GetConnection(last);
                Assert.True(conn.Connection(last));
                Assert.Equal(new[] { "code", "name", "price" }, conn.GetColumns().Select(c => c.Name));
            }
        }

        [Fact]
        public void ExcelChosenFromTheCloudIsDownloadedAndItsAddressKept()
        {
            // The kept Excel address must start with this base address.
            string server = OnlineServer.Url;
            PublicLanguage.GetXMLValue("en-US");
            string xlsx = MakeWorkbook(".xlsx");
            string notes = Path.Combine(TestSupport.BaseDir, "notes.txt");
            File.WriteAllText(notes, "memo");
            using (WebClient client = new WebClient())
            {
                client.UploadFile(Post.CloudDataAddFile + "?user_id=excel-user", xlsx);
                // A text file is uploaded too, so the list asserted below shows that only Excel
                // files are offered.
                client.UploadFile(Post.CloudDataAddFile + "?user_id=excel-user", notes);
            }
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "DataConnCofig.xml")))
            using (MessageBoxCatcher boxes = new MessageBoxCatcher())
            using (FrmDsconn dialog = new FrmDsconn())
            {
                dialog.Show();
                Click(dialog, "btnCloudData");
                // With no user signed in, the cloud button only asks the user to log in.
                Assert.Equal(PublicLanguage._PleaseLogIn, boxes.Texts.Last());

                // The signed-in user's Excel files are listed; the chosen one is downloaded.
                string[] listed = null;
                // Registered before the click, because the click opens CloudData modally and does
                // not return until it closes; the timer runs the handler inside that dialog's
                // loop.
                WhenShown<CloudData>(cloud =>
                {
                    ListView files = Get<ListView>(cloud, "lvFiles");
                    listed = files.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    files.Items[0].Selected = true;
                    Click(cloud, "btnOK");
                });
                // Signs the test user in, and the finally block signs it out again so no other
                // test sees a signed-in state.
                Post.CloudUserid = "excel-user";
                try
                {
                    Click(dialog, "btnCloudData");
                }
                finally
                {
                    Post.CloudUserid = string.Empty;
                }
                Assert.Equal(new[] { "goods.xlsx" }, listed);
                // The combo box holds the path of the downloaded copy, whose bytes must match the
                // uploaded workbook.
                Assert.Equal(File.ReadAllBytes(xlsx), File.ReadAllBytes(Get<ComboBox>(dialog, "CboexcDsname").Text));

                Restart();
                Click(dialog, "BtnDsconn");
                Click(dialog, "BtnSelect");
                // The history keeps the cloud address of the workbook, not just the local path.
                Assert.StartsWith(server + "/", ConnectionHistory.GetInstance().ConnList[0].ExcelUrl);
            }
        }

        /// <summary>Runs action on the form of type T as soon as it is open (in its modal loop).</summary>
        private static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A WinForms timer ticks on the UI thread, including in nested modal loops, which is
            // what lets this act on a dialog opened by a blocking call.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null)
                    return;
                // Disposed before the action runs, so it fires once even if the action opens
                // another loop in which the timer could tick again.
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        private static FrmDsconn OpenMySqlTab(DataSourceConnItem item)
        {
            FrmDsconn dialog = new FrmDsconn();
            dialog.Show();
            // These two members are used directly, not through `Get`, unlike the private controls
            // below.
            dialog.tabControlConn.SelectedTab = dialog.PageMySql;
            Get<ComboBox>(dialog, "CboMySql").Text = item.Server;
            Get<ComboBox>(dialog, "CboPost").Text = item.Port;
            Get<ComboBox>(dialog, "CbomysqlId").Text = item.UserName;
            Get<TextBox>(dialog, "TxtmysqlPsd").Text = item.Password;
            return dialog;
        }

        /// <summary>A new process would read the history file again.</summary>
        private static void Restart()
        {
            // Clears the private static instance, so the next `GetInstance` builds a new history
            // from the file.
            typeof(ConnectionHistory).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static T Get<T>(Form form, string name)
        {
            // Reads a private instance field by name; a wrong name gives a null `FieldInfo` and a
            // `NullReferenceException` here.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(Form form, string button)
        {
            // Calls the protected `OnClick` by reflection, which raises the button's Click
            // handlers as a user's click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Button>(form, button), new object[] { EventArgs.Empty });
        }

        /// <summary>Runs the form's messages (the connection thread reports through Invoke) until done.</summary>
        private static void WaitFor(Form form, Func<bool> done)
        {
            // At most 300 rounds of 50 ms, about fifteen seconds. `DoEvents` runs the `Invoke`
            // calls with which the connection thread reports back.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // On timeout the form's status text goes into the failure message.
            Assert.True(done(), "status: " + Get<Label>(form, "lblStatus").Text);
        }

        [Fact]
        public void ConnectionHistoryKeepsTheTwentyNewestOnceEachAndTheSelectedOneIsTheLast()
        {
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "DataConnCofig.xml")))
            {
                ConnectionHistory history = new ConnectionHistory();
                // Starts from an empty list; the restorer puts the real history back afterwards.
                history.Clear();
                // With no connection there is nothing to change.
                Assert.False(history.UpdateTableName("Sheet1"));
                Assert.False(history.UpdateCondition("", ""));
                // Worked example: file0 to file21, then MySQL, then file10 again, give 23 distinct
                // items, newest first: file10, MySQL, file21 down to file11, then file9 down to
                // file0. Capped at 20, the list ends at file3.
                for (int i = 0; i < 22; i++)
                    history.AddItem(new DataSourceConnItem { Type = ConnectionHistory.ExcelFile, Excel = "file" + i + ".xlsx" });
                history.AddItem(new DataSourceConnItem { Type = ConnectionHistory.MySql, Server = "127.0.0.1" });
                // The same file again moves to the front instead of standing twice.
                history.AddItem(new DataSourceConnItem { Type = ConnectionHistory.ExcelFile, Excel = "file10.xlsx", TableName = "Goods" });

                Assert.Equal(20, history.ConnList.Count);
                // The MySQL entry has an empty Excel path, which is why "" stands second.
                Assert.Equal(new[] { "file10.xlsx", "", "file21.xlsx", "file20.xlsx" }, history.ConnList.Take(4).Select(c => c.Excel));
                Assert.Single(history.ConnList, c => c.Excel == "file10.xlsx");
                Assert.Equal("file3.xlsx", history.ConnList.Last().Excel);
                // With nothing selected, the last connection is the newest, the first in the list.
                Assert.Same(history.ConnList[0], history.GetLastConn());

                history.ConnList[3].IsSelected = true;
                // The table name goes to the first entry (asserted after the restart), not to the
                // selected one.
                history.UpdateTableName("Sheet2");
                history.SaveConnHistory();

                // After a restart the file gives the same list, and the selected item is the last connection.
                ConnectionHistory restarted = new ConnectionHistory();
                Assert.Equal(history.ConnList.Select(c => c.GetName()), restarted.ConnList.Select(c => c.GetName()));
                Assert.Equal("Sheet2", restarted.ConnList[0].TableName);
                // Once an item is selected, it is the last connection, here file20 at index 3.
                Assert.Equal("file20.xlsx", restarted.GetLastConn().Excel);
            }
        }

        /// <summary>
        /// Closes the message boxes that the code under test shows on this thread and keeps their
        /// texts (Mono's message box form holds its text in msgbox_text).
        /// </summary>
        internal sealed class MessageBoxCatcher : IDisposable
        {
            /// <summary>
            /// Texts are kept in the order the boxes were closed.
            /// </summary>
            public readonly List<string> Texts = new List<string>();
            private readonly Timer timer = new Timer { Interval = 100 };

            public MessageBoxCatcher()
            {
                timer.Tick += (s, e) =>
                {
                    // Boxes are found by type name. The matches are copied to a list first,
                    // because closing a form changes `OpenForms` during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The text comes from the box form's private field, read by reflection.
                        Texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.Close();
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                // Stops the timer, so later boxes stay open.
                timer.Dispose();
            }
        }
    }
}
