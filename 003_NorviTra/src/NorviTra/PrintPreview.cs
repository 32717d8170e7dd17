using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DrawToolLib;
using DrawToolLib.Hepler;
using MultiLingual;
using NorviTra.AidForm;
using NorviTra.Hepler;
using PrinterManager;
using PrinterManager.Model;
using PublicTool.HeplerClass;
using Tools;
using PrinterSettings = System.Drawing.Printing.PrinterSettings;

namespace NorviTra
{
    /// <summary>
    /// 打印预览
    /// The labels of a document with their data: one label a record of tmpallDatas (object ID to
    /// value), each chosen row as many times as its copies, laid out Rows x Columns on a page as the
    /// page settings say. Objects that the print file (DBdata.dicprt) describes are drawn from it
    /// with the record's value (TallenixHelper); the others draw themselves. Printing goes to the
    /// printer named in the box: a label printer of Config\printDeviceKeyNew.json gets each page
    /// as a ZPL graphic at its own resolution (with the tag written first when the label holds
    /// RFID), any other printer gets the pages through PrintDocument with its kept settings.
    /// </summary>
    public partial class PrintPreview : FormBase.FormBase
    {
        /// <summary>The records of the labels, one a data row.</summary>
        public List<Dictionary<string, string>> tmpallDatas;

        /// <summary>The number of data rows.</summary>
        public int dataVolume;

        /// <summary>The number of labels drawn (the chosen rows times their copies).</summary>
        public int DrawCount;

        private readonly DrawArea drawArea;
        private readonly string fileName;
        private readonly DriverOs driverOs = new DriverOs();

        /// <summary>The bound columns (Preview.GetPrintData), shown when rows and copies are chosen.</summary>
        private List<AllData> allDatas = new List<AllData>();
        private bool[] checkList;
        private List<int> repeatCopies;

        /// <summary>The data row of each label, in print order.</summary>
        private readonly List<int> labelRows = new List<int>();
        private int pageIndex;

        /// <summary>Screen pixels a page unit in the preview.</summary>
        private const float PreviewZoom = 2f;

        public PrintPreview(DrawArea drawArea, string fileName)
        {
            InitializeComponent();
            Controls.SetChildIndex(panelMain, 0);
            this.drawArea = drawArea;
            this.fileName = fileName ?? "";
            ChangeLang();
        }

        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);
            Title = PublicLanguage._Preview + "  " + Path.GetFileName(fileName);
            lblDataSource.Text = PublicLanguage._DataSource;
            btnPrint.Text = PublicLanguage._Print;
            btnClose.Text = PublicLanguage._Cancel;
        }

        private void PrintPreview_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (string name in PrinterSettings.InstalledPrinters)
                    cboPrinter.Items.Add(name);
            }
            catch (Exception ex)
            {
                SimpleLog.Log("打印机列表读取失败: " + ex.Message);
            }
            // The printer chosen last (at start the saved one) is offered; a printer the system
            // doesn't list can be typed in.
            if (drawArea.CurrentPrinter != null)
                cboPrinter.Text = drawArea.CurrentPrinter.Name;
            else if (cboPrinter.Items.Count > 0)
                cboPrinter.SelectedIndex = 0;

            try
            {
                int pages = 1;
                allDatas = Preview.GetPrintData(drawArea.GraphicsList, ref pages);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("打印预览", ex.Message);
            }

            int rows = Math.Max(1, dataVolume);
            checkList = PrintDataSelectionHelper.CreateAllSelectedCheckList(rows);
            repeatCopies = PrintDataSelectionHelper.EnsureRepeatCopies(null, rows);
            txtRows.Text = PrintDataSelectionHelper.FormatRowScope(checkList);
            RefreshPages();
        }

        #region 页面

        /// <summary>The labels on a page: Rows across, Columns down.</summary>
        private int LabelsPerPage
        {
            get
            {
                LabelPage ps = drawArea.PictureArea.PageSetting;
                return Math.Max(1, ps.Rows) * Math.Max(1, ps.Columns);
            }
        }

        internal int PageCount
        {
            get { return Math.Max(1, (labelRows.Count + LabelsPerPage - 1) / LabelsPerPage); }
        }

        /// <summary>Page units a page unit of the settings (mm or inch): Dpi / 8 a millimetre.</summary>
        private decimal UnitsPerPageUnit
        {
            get { return XmlDocumentHelper.Dpi * drawArea.PictureArea.PageSetting.Note / 8; }
        }

        /// <summary>The page (margins, labels and the spacing between them) in page units.</summary>
        internal Size PageSize
        {
            get
            {
                LabelPage ps = drawArea.PictureArea.PageSetting;
                Size label = drawArea.PictureArea.AreaSize;
                int across = Math.Max(1, ps.Rows), down = Math.Max(1, ps.Columns);
                return new Size(
                    (int)((ps.LeftMargin + ps.RightMargin + ps.RowSpacing * (across - 1)) * UnitsPerPageUnit) + across * label.Width,
                    (int)((ps.UpperMargin + ps.LowerMargin + ps.ColumnSpacing * (down - 1)) * UnitsPerPageUnit) + down * label.Height);
            }
        }

        /// <summary>Lists the labels again after the rows or copies changed, and shows the first page.</summary>
        private void RefreshPages()
        {
            labelRows.Clear();
            for (int row = 0; row < checkList.Length; row++)
            {
                if (!checkList[row])
                    continue;
                for (int c = 0; c < repeatCopies[row]; c++)
                    labelRows.Add(row);
            }
            DrawCount = labelRows.Count;
            pageIndex = 0;
            ShowPage();
        }

        private void ShowPage()
        {
            Image old = pictureBoxPage.Image;
            pictureBoxPage.Image = RenderPage(pageIndex, PreviewZoom, false);
            if (old != null)
                old.Dispose();
            lblPage.Text = string.Format("{0} / {1} {2}", pageIndex + 1, PageCount, PublicLanguage._Page);
            btnPrev.Enabled = pageIndex > 0;
            btnNext.Enabled = pageIndex < PageCount - 1;
        }

        /// <summary>A page drawn scale pixels a page unit on white; the preview outlines each label.</summary>
        internal Bitmap RenderPage(int page, double scale, bool print)
        {
            Size size = PageSize;
            Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(size.Width * scale)), Math.Max(1, (int)Math.Ceiling(size.Height * scale)));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.ScaleTransform((float)scale, (float)scale);
                DrawPage(g, page, print);
            }
            return bitmap;
        }

        private void DrawPage(Graphics g, int page, bool print)
        {
            LabelPage ps = drawArea.PictureArea.PageSetting;
            Size label = drawArea.PictureArea.AreaSize;
            int across = Math.Max(1, ps.Rows);
            for (int k = 0; k < LabelsPerPage; k++)
            {
                int n = page * LabelsPerPage + k;
                if (n >= labelRows.Count)
                    break;
                int r = k % across, c = k / across;
                Point at = new Point(
                    (int)((ps.LeftMargin + ps.RowSpacing * r) * UnitsPerPageUnit) + r * label.Width,
                    (int)((ps.UpperMargin + ps.ColumnSpacing * c) * UnitsPerPageUnit) + c * label.Height);
                if (!print)
                    g.DrawRectangle(Pens.LightGray, at.X, at.Y, label.Width - 1, label.Height - 1);
                DrawLabel(g, labelRows[n], at, print);
            }
        }

        /// <summary>One label of data row at the point: bottom object first, as the canvas draws them.</summary>
        private void DrawLabel(Graphics g, int row, Point at, bool print)
        {
            Dictionary<string, string> record = tmpallDatas != null && row < tmpallDatas.Count ? tmpallDatas[row] : new Dictionary<string, string>();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = drawArea.GraphicsList.Count - 1; i >= 0; i--)
            {
                DrawObject o = drawArea.GraphicsList[i];
                // The RFID mark stands for the tag, which the printer writes; it isn't printed.
                if (print && o is DrawRFID)
                    continue;
                string id = o.ID.ToString();
                string data;
                record.TryGetValue(id, out data);
                bool drawn = false;
                // Drawing from the print file moves and re-renders the object itself: it is put back.
                DrawRectangle shape = o as DrawRectangle;
                Rectangle box = shape != null ? shape.Rectangle : Rectangle.Empty;
                Bitmap image = o is DrawBarcode ? ((DrawBarcode)o).Image : null;
                GraphicsState state = g.Save();
                try
                {
                    if (o is DrawLibrary)
                        drawn = TallenixHelper.DrawBarCode(DBdata.dicprt, (DrawLibrary)o, g, data, id, at);
                    else if (o is DrawQRCode)
                        drawn = TallenixHelper.DrawQRCode(DBdata.dicprt, (DrawQRCode)o, g, data, id, at);
                    else if (o is DrawTimeText)
                        drawn = TallenixHelper.DrawTimeTexte(DBdata.dicprt, g, data, id, at);
                    else if (o is DrawWinText)
                        drawn = TallenixHelper.DrawWinTexte(DBdata.dicprt, (DrawWinText)o, g, data, id, at);
                    else if (o is DrawTable)
                        drawn = TallenixHelper.DrawTable(DBdata.dicprt, g, TableData(o.ID, row), id, at);
                }
                catch (Exception ex)
                {
                    SimpleLog.Log("打印预览绘制 " + o.Name + " 失败: " + ex.Message);
                }
                finally
                {
                    g.Restore(state);
                    if (shape != null)
                        shape.Rectangle = box;
                    if (o is DrawBarcode)
                        ((DrawBarcode)o).Image = image;
                }
                if (!drawn)
                    o.NorviTraDraw(g, at);
            }
        }

        /// <summary>The values of a table's bound cells for a data row.</summary>
        private List<string> TableData(int id, int row)
        {
            List<string> data = new List<string>();
            AllData table = allDatas.FirstOrDefault(d => d.Id == id);
            if (table != null)
            {
                foreach (List<string> column in table.Datalist)
                    data.Add(column.Count == 1 ? column[0] : row < column.Count ? column[row] : "");
            }
            return data;
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (pageIndex > 0)
            {
                pageIndex--;
                ShowPage();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (pageIndex < PageCount - 1)
            {
                pageIndex++;
                ShowPage();
            }
        }

        #endregion

        #region 行与份数

        /// <summary>Takes the rows typed in ("1,3,5-8"); a wrong range is told and the last good one kept.</summary>
        private bool ApplyRowScope()
        {
            bool[] rows;
            string error;
            if (!PrintDataSelectionHelper.TryParseRowScope(txtRows.Text, checkList.Length, out rows, out error))
            {
                MessageBoxEx.Show(this, error);
                txtRows.Text = PrintDataSelectionHelper.FormatRowScope(checkList);
                return false;
            }
            if (!rows.SequenceEqual(checkList))
            {
                checkList = rows;
                RefreshPages();
            }
            return true;
        }

        private void txtRows_Leave(object sender, EventArgs e)
        {
            ApplyRowScope();
        }

        private void txtRows_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                ApplyRowScope();
        }

        /// <summary>The copies of every row.</summary>
        private void nudCopies_ValueChanged(object sender, EventArgs e)
        {
            repeatCopies = Enumerable.Repeat((int)nudCopies.Value, checkList.Length).ToList();
            RefreshPages();
        }

        /// <summary>Rows and the copies of each in the data table (SelectData).</summary>
        private void btnSelectData_Click(object sender, EventArgs e)
        {
            // SelectData writes its ticks into the list it is given even when cancelled: it gets copies.
            using (SelectData dialog = new SelectData(allDatas, checkList.Length, (bool[])checkList.Clone(), new List<int>(repeatCopies)))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                checkList = dialog.CheckList;
                repeatCopies = PrintDataSelectionHelper.EnsureRepeatCopies(dialog.tmpRepeatCopies, checkList.Length);
            }
            txtRows.Text = PrintDataSelectionHelper.FormatRowScope(checkList);
            RefreshPages();
        }

        #endregion

        #region 打印

        /// <summary>Edits the chosen printer's settings, kept for it (PrinterSettingsStore).</summary>
        private void btnPrinterSetting_Click(object sender, EventArgs e)
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.PrinterSettings = SavedSettings(cboPrinter.Text.Trim());
                dialog.UseEXDialog = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                cboPrinter.Text = dialog.PrinterSettings.PrinterName;
                try
                {
                    PrinterSettingsStore.Write(dialog.PrinterSettings.PrinterName, DriverOs.SettingToString(dialog.PrinterSettings));
                }
                catch (Exception ex)
                {
                    SimpleLog.Log("打印机参数保存失败: " + ex.Message);
                }
            }
        }

        /// <summary>The settings kept for the printer, or the printer's defaults.</summary>
        private static PrinterSettings SavedSettings(string printerName)
        {
            PrinterSettings settings = DriverOs.SettingFromString(PrinterSettingsStore.Read(printerName));
            if (!string.IsNullOrEmpty(printerName))
                settings.PrinterName = printerName;
            return settings;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!ApplyRowScope())
                return;
            string printer = cboPrinter.Text.Trim();
            if (printer == "")
            {
                MessageBoxEx.Show(this, PublicLanguage._ExecFailure + ": " + lblPrinter.Text);
                cboPrinter.Focus();
                return;
            }
            // The chosen printer stays the document's printer.
            drawArea.CurrentPrinter = new Printer { Name = printer, Dpi = DriverOs.ResolveLabelPrinterDpi(printer) };
            if (!PrinterWidthConfig.ConfirmPrintWidthOrCancel(this, printer, drawArea.PictureArea.PageSetting, drawArea.PictureArea.rotion))
                return;

            bool printed;
            try
            {
                decimal headWidth;
                string model;
                bool rfid = drawArea.GraphicsList.ToList().Any(o => o is DrawRFID);
                if (rfid || PrinterWidthConfig.TryGetPrintWidthMm(printer, out headWidth, out model))
                    printed = PrintCommands(printer, rfid);
                else
                    printed = PrintPages(printer);
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("打印", ex.Message);
                MessageBoxEx.Show(this, PublicLanguage._ExecFailure + "\n" + ex.Message);
                return;
            }
            if (!printed)
            {
                MessageBoxEx.Show(this, PublicLanguage._ExecFailure);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Each page as one ZPL graphic in the printer's dots (DriverOs), sent raw; a label with RFID
        /// goes with the write of its (first) tag in the RFID sequence.
        /// </summary>
        private bool PrintCommands(string printer, bool rfid)
        {
            int dpi = drawArea.CurrentPrinter.Dpi;
            // The canvas has Dpi / 8 units a millimetre whatever the page's unit, so its note is 1.
            double scale = DriverOs.ComputeRfidDesignScale(dpi, 1m);
            bool ok = true;
            for (int page = 0; page < PageCount; page++)
            {
                using (Bitmap bitmap = RenderPage(page, scale, true))
                {
                    byte[] graphic = driverOs.ZPLCommand3(bitmap, 0, 0);
                    if (!rfid)
                    {
                        ok &= driverOs.SendBuff(graphic, printer);
                        continue;
                    }
                    DrawRFID tag = drawArea.GraphicsList.ToList().OfType<DrawRFID>().First();
                    string front = Encoding.ASCII.GetString(graphic);
                    front = front.Substring(0, front.Length - RFIDStrings.StrZplCommand6.Length);
                    byte[] job = RfidJob(tag, labelRows[page * LabelsPerPage], front);
                    driverOs.SendRfidPrintSequence(bitmap.Width, tag.Retry, job, printer, 1);
                }
            }
            return ok;
        }

        /// <summary>The label's graphic (front) with the tag's write (^RF, ^FD hex) before its end.</summary>
        private byte[] RfidJob(DrawRFID tag, int row, string front)
        {
            string data;
            if (tmpallDatas == null || row >= tmpallDatas.Count || !tmpallDatas[row].TryGetValue(tag.ID.ToString(), out data))
                data = UtilsHelper.GetFirstValue(tag.DataSourceList);
            string format, hex;
            int bytes;
            RfidPayloadHelper.PrepareRfidWriteCommandPayload(data, tag.DataType, tag.RFID.DataPosition, tag.RFID, out format, out hex, out bytes);
            int start = RfidPayloadHelper.GetDataStartWord(tag.RFID.DataPosition);
            if (RfidPayloadHelper.IsEpcDataPosition(tag.RFID.DataPosition) && RfidPayloadHelper.WritesProtocolControlAlways(tag.RFID))
            {
                // The protocol control word (before the EPC) is written with it.
                hex = RfidPayloadHelper.BuildProtocolControlPcFdHex(bytes) + hex;
                bytes += 2;
                start = RfidPayloadHelper.EpcPcStartWord;
            }
            string rf = string.Format("W,{0},{1},{2},{3}", format, start, bytes, RfidPayloadHelper.GetGen2MemoryBank(tag.RFID.DataPosition));
            return driverOs.ZPLCommand5(rf, hex, front, RFIDStrings.StrZplCommand6);
        }

        /// <summary>The pages through PrintDocument on the printer's kept settings, page size as the label's.</summary>
        private bool PrintPages(string printer)
        {
            Size size = PageSize;
            // Hundredths of an inch a page unit.
            float hundredths = 800f / (25.4f * (float)XmlDocumentHelper.Dpi);
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = SavedSettings(printer);
                if (!document.PrinterSettings.IsValid)
                    return false;
                document.DocumentName = Path.GetFileNameWithoutExtension(fileName);
                document.DefaultPageSettings.PaperSize = new PaperSize("Label", (int)Math.Ceiling(size.Width * hundredths), (int)Math.Ceiling(size.Height * hundredths));
                document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                int page = 0;
                document.PrintPage += (s, e) =>
                {
                    e.Graphics.ScaleTransform(hundredths, hundredths);
                    DrawPage(e.Graphics, page, true);
                    e.HasMorePages = ++page < PageCount;
                };
                document.Print();
            }
            return true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
