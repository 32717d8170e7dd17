using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DrawToolLib;
using PrinterManager.Model;
using WeifenLuo.WinFormsUI.Docking;

namespace DockForms
{
    /// <summary>
    /// One label open in the main window: a document tab holding a DrawArea. FileName is the label's
    /// name while it is new and its file once saved or opened; the tab shows the name, with "*"
    /// while there are unsaved edits.
    /// </summary>
    public class LabelDoc : DockContent
    {
        private readonly DrawArea drawArea;
        private bool dirty;

        public LabelDoc()
        {
            drawArea = new DrawArea();
            drawArea.Dock = DockStyle.Fill;
            Controls.Add(drawArea);
            DockAreas = DockAreas.Document | DockAreas.Float;
            FileName = string.Empty;
            OpentFilePath = string.Empty;
            IsNewDoc = true;
        }

        /// <summary>The label's name while new, else the path of its file.</summary>
        public string FileName { get; set; }

        /// <summary>The folder the label was opened from.</summary>
        public string OpentFilePath { get; set; }

        /// <summary>True until the label has a file (saved or opened).</summary>
        public bool IsNewDoc { get; private set; }

        public string DocName
        {
            get { return Name; }
        }

        public bool Dirty
        {
            get { return dirty; }
            set
            {
                dirty = value;
                Text = DocName + (dirty ? "*" : "");
            }
        }

        public DrawArea GetDrawArea()
        {
            return drawArea;
        }

        /// <summary>
        /// Gives the label its name (or file, when isNew is false) and the event manager that
        /// carries the canvas's events to the main window.
        /// </summary>
        public void Initialize(string name, EventManager eventManager, bool isNew, FormClosingEventHandler closing = null)
        {
            drawArea.eventManager = eventManager;
            drawArea.Initialize();
            if (closing != null)
                FormClosing += closing;
            SetFile(name);
            IsNewDoc = isNew;
        }

        /// <summary>The label was saved to fileName.</summary>
        public void UpdateFileName(string fileName)
        {
            SetFile(fileName);
            IsNewDoc = false;
        }

        private void SetFile(string fileName)
        {
            FileName = fileName;
            ToolTipText = fileName;
            Name = Path.GetFileNameWithoutExtension(fileName);
            Dirty = false;
        }

        /// <summary>
        /// Picks the canvas tool for a toolbar tag: a tool's name, or the kind of object it draws
        /// (WinText, BarCode). A tag alone is the path of an image to place.
        /// </summary>
        public void SetActiveTool(string tag, string type)
        {
            switch (tag)
            {
                case "WinText":
                    tag = DrawToolType.Text.ToString();
                    break;
                case "BarCode":
                    tag = DrawToolType.GeneralBarCode.ToString();
                    break;
            }
            drawArea.SetActiveTool(tag, type);
        }

        public void SetActiveTool(string imagePath)
        {
            drawArea.SetActiveTool(imagePath);
        }

        public void AdjustZoom(float zoom)
        {
            drawArea.Zoom = zoom;
            drawArea.Invalidate();
        }

        /// <summary>Edits the label's page (size, unit, layout, background) in the page dialog.</summary>
        public void LabelSetting()
        {
            using (NorviTraPageDialog dialog = new NorviTraPageDialog(drawArea, FileName))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                LabelPage page = dialog.LabelPage;
                // The dialog measures in mm or inches; the canvas in dots of Dpi per 8 mm.
                page.Note = page.Unit == "mm" ? 1 : dialog.inch;
                if (dialog.image1 != null)
                    page.CanvasImage = dialog.image1;
                drawArea.PictureArea.AreaSize = new Size(
                    (int)(XmlDocumentHelper.Dpi * page.LabelWidth * page.Note / 8),
                    (int)(XmlDocumentHelper.Dpi * page.LabelHeight * page.Note / 8));
                drawArea.PictureArea.PageSetting = page;
                drawArea.RulerUnit(page.Unit);
                drawArea.AreaSizeChange(ClientRectangle);
                Dirty = true;
                drawArea.Refresh();
            }
        }
    }
}
