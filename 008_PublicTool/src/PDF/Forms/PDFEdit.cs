using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MultiLingual;
using PublicTool.PDF.Hepler;

namespace PublicTool.PDF.Forms
{
    /// <summary>
    /// Document printing: opens a PDF, an Office or text file (converted to PDF by the service) or
    /// a picture, shows its pages through PDFHepler and prints them. The designer button returns to
    /// the main window (OK); closing the window ends the program. EventHandler is raised whenever
    /// the window closes, so the main window can show itself again.
    /// </summary>
    public class PDFEdit : Form
    {
        /// <summary>
        /// This event is raised on every close, whether through the designer button or not.
        /// </summary>
        public event Action EventHandler;

        private string path = string.Empty;
        private int pageCount;
        private int pageIndex;
        private int printIndex;
        private bool toDesigner;

        private ToolStrip toolStrip;
        private ToolStripButton btnOpen;
        private ToolStripButton btnPrevious;
        private ToolStripLabel lbPage;
        private ToolStripButton btnNext;
        private ToolStripButton btnPrint;
        private ToolStripButton btnDesigner;
        private PictureBox picPage;
        private PrintDocument printDocument;

        public PDFEdit()
        {
            InitializeComponent();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = PublicLanguage._OpenPdfTip;
                dialog.Filter = "*.pdf;*.bmp;*.jpg;*.jpeg;*.png;*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.txt|*.pdf;*.bmp;*.jpg;*.jpeg;*.png;*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.txt";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                path = dialog.FileName;
                pageCount = 0;
                ShowPage(0);
            }
        }

        /// <summary>Shows page index (from 0) of the open file.</summary>
        private void ShowPage(int index)
        {
            // path and pageCount go by ref, so GetPDFPage may change both, and later prints read
            // the new values.
            Bitmap page = PDFHepler.GetPDFPage(ref path, index, ref pageCount);
            // On null, the shown page, pageIndex and the label keep their old values.
            if (page == null)
            {
                return;
            }
            // The old image is disposed only after the PictureBox holds the new one, so a disposed
            // image is never painted.
            Image old = picPage.Image;
            picPage.Image = page;
            if (old != null)
            {
                old.Dispose();
            }
            pageIndex = index;
            lbPage.Text = string.Format("{0} / {1} {2}", pageIndex + 1, pageCount, PublicLanguage._Page);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (pageIndex > 0)
            {
                ShowPage(pageIndex - 1);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // With pageCount 0 (nothing loaded) this never moves.
            if (pageIndex + 1 < pageCount)
            {
                ShowPage(pageIndex + 1);
            }
        }

        /// <summary>Prints every page on the default printer.</summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // pageCount 0 means no file has been loaded.
            if (pageCount == 0)
            {
                MessageBox.Show(this, PublicLanguage._FileError, PublicLanguage._Prompt);
                return;
            }
            try
            {
                // printIndex restarts at 0 for each print, and PrintPage advances it.
                printIndex = 0;
                printDocument.DocumentName = System.IO.Path.GetFileName(path);
                // This prints straight to the default printer with no dialog. Errors are logged
                // and shown.
                printDocument.Print();
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("PDFEdit", ex.Message);
                MessageBox.Show(this, ex.Message, PublicLanguage._Prompt);
            }
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Black and white by threshold (processType 3 of Image_dll) at mid grey, white margins cut off.
            using (Bitmap page = PDFHepler.GetPrintImage(path, printIndex, 0, 3, 128))
            {
                if (page != null)
                {
                    Rectangle bounds = e.MarginBounds;
                    // The page is fitted inside the margins and keeps its aspect. Example: 650x900
                    // margins and a 1300x1700 page give scale 0.5, so the page is drawn 650x850 at
                    // the top left.
                    float scale = Math.Min((float)bounds.Width / page.Width, (float)bounds.Height / page.Height);
                    e.Graphics.DrawImage(page, bounds.X, bounds.Y, page.Width * scale, page.Height * scale);
                }
            }
            // The index advances even when the page is null, so that page comes out blank and
            // printing stops after pageCount pages.
            printIndex++;
            e.HasMorePages = printIndex < pageCount;
        }

        private void btnDesigner_Click(object sender, EventArgs e)
        {
            toDesigner = true;
            Close();
        }

        /// <summary>OK only through the designer button, also when the window is shown again.</summary>
        private void PDFEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing any other way gives Cancel. Resetting toDesigner stops a later plain close
            // from returning OK.
            DialogResult = toDesigner ? DialogResult.OK : DialogResult.Cancel;
            toDesigner = false;
        }

        private void PDFEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            EventHandler?.Invoke();
        }

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.btnPrevious = new System.Windows.Forms.ToolStripButton();
            this.lbPage = new System.Windows.Forms.ToolStripLabel();
            this.btnNext = new System.Windows.Forms.ToolStripButton();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.btnDesigner = new System.Windows.Forms.ToolStripButton();
            this.picPage = new System.Windows.Forms.PictureBox();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnOpen, this.btnPrevious, this.lbPage, this.btnNext, this.btnPrint, this.btnDesigner });
            this.toolStrip.Name = "toolStrip";
            this.btnOpen.Text = PublicLanguage._OpenPdfTip;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.btnPrevious.Text = "<";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            this.lbPage.Text = "0 / 0";
            this.btnNext.Text = ">";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnPrint.Text = PublicLanguage._DirectPrint;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnDesigner.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnDesigner.Text = MultiLingual.Default.CustomerCode;
            this.btnDesigner.Click += new System.EventHandler(this.btnDesigner_Click);
            // 
            // picPage
            // 
            this.picPage.BackColor = System.Drawing.Color.FromArgb(245, 248, 252);
            this.picPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPage.Name = "picPage";
            this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // PDFEdit
            // 
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.picPage);
            this.Controls.Add(this.toolStrip);
            this.Name = "PDFEdit";
            this.Text = PublicLanguage._Print;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PDFEdit_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PDFEdit_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
