using System;
using System.IO;
using System.Windows.Forms;
using MultiLingual;

namespace DrawToolLib
{
    /// <summary>How a document is saved: under its name, under a name asked for, as a new file, or as it is when closing.</summary>
    public enum SaveType
    {
        Save,
        SaveAs,
        SaveNew,
        SaveExist
    }

    /// <summary>
    /// 文档管理
    /// Opens and saves label documents: asks for the file, opens the stream, and has the owner
    /// read or write it through LoadEvent and SaveEvent (the owner's canvas writes the label XML).
    /// </summary>
    public partial class DocManager
    {
        public delegate void SaveEventHandler(object sender, SerializationEventArgs e);

        public delegate void LoadEventHandler(object sender, SerializationEventArgs e);

        public event SaveEventHandler SaveEvent;

        public event LoadEventHandler LoadEvent;

        /// <summary>Raised after a document was opened.</summary>
        public event EventHandler DocChangedEvent;

        /// <summary>The working folder of saved and exported documents, under the program's folder.</summary>
        public static string Path = @"XmlInfo\SaveCache\";

        /// <summary>The name of the working copy written there (the extension follows the format).</summary>
        public static string RecordFileName = "Record";

        private readonly Form owner;

        public DocManager(Form owner)
        {
            this.owner = owner;
        }

        /// <summary>The open/save dialog filter of label files (the current and the older extension).</summary>
        public static string FileDialogFilterNorviTraI
        {
            get
            {
                string ext = "*" + Default.Suffix + ";*" + Default.OldSuffix;
                return PublicLanguage._label + " (" + ext + ")|" + ext;
            }
        }

        /// <summary>Opens a label file (asks for one when fileName is empty) and has the owner read it.</summary>
        public bool OpenDocument(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = FileDialogFilterNorviTraI;
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                        return false;
                    fileName = dialog.FileName;
                }
            }
            SerializationEventArgs args;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                args = new SerializationEventArgs(fileName, stream);
                if (LoadEvent != null)
                    LoadEvent(this, args);
            }
            if (args.Error)
                return false;
            if (DocChangedEvent != null)
                DocChangedEvent(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Saves the document in fileName; SaveAs and SaveNew first ask for the name (fileName
        /// gets it). False when the user cancelled or writing failed.
        /// </summary>
        public bool SaveDocument(SaveType type, ref string fileName)
        {
            if (type == SaveType.SaveAs || type == SaveType.SaveNew || string.IsNullOrEmpty(fileName))
            {
                if (!AskFileName(ref fileName, "", Default.Suffix))
                    return false;
            }
            return Write(fileName);
        }

        /// <summary>
        /// Writes the document as the working copy Path + RecordFileName + extension, which the
        /// caller turns into the file it exports, and for ".txt" and ".hpj" the printer-command
        /// template of fileName that the TSPL or CPCL converter reads. With SaveNew the user first
        /// picks the target file (fileName gets it; openPath is the folder offered). False when
        /// cancelled or failed.
        /// </summary>
        public bool SaveDocumen(SaveType type, ref string fileName, string openPath, string extension)
        {
            if (type == SaveType.SaveNew && !AskFileName(ref fileName, openPath, extension))
                return false;
            string folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path);
            Directory.CreateDirectory(folder);
            string record = System.IO.Path.Combine(folder, RecordFileName + extension);
            if (!Write(record))
                return false;
            string template = CommandTemplatePath(extension, fileName);
            if (template != null)
                WriteCommandTemplate(record, template, extension == ".txt");
            return true;
        }

        /// <summary>
        /// Asks whether to save a changed document that is being closed: "0" cancel, "1" save,
        /// "2" close without saving.
        /// </summary>
        public string CloseDocument(Form document, SaveType type, string fileName)
        {
            return AskSave(document, fileName);
        }

        /// <summary>The same question for one document among several.</summary>
        public string CloseDocument1(Form document, SaveType type, string fileName)
        {
            return AskSave(document, fileName);
        }

        private string AskSave(Form document, string fileName)
        {
            string name = string.IsNullOrEmpty(fileName) ? document.Text : System.IO.Path.GetFileName(fileName);
            switch (MessageBox.Show(owner, name + "\r\n" + PublicLanguage._IsSave, PublicLanguage._Prompt, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return "1";
                case DialogResult.No:
                    return "2";
                default:
                    return "0";
            }
        }

        private bool AskFileName(ref string fileName, string openPath, string extension)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "*" + extension + "|*" + extension;
                dialog.DefaultExt = extension;
                dialog.FileName = System.IO.Path.GetFileNameWithoutExtension(fileName ?? "");
                if (!string.IsNullOrEmpty(openPath) && Directory.Exists(System.IO.Path.GetDirectoryName(openPath) ?? ""))
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(openPath);
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                fileName = dialog.FileName;
                return true;
            }
        }

        private bool Write(string fileName)
        {
            SerializationEventArgs args;
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                args = new SerializationEventArgs(fileName, stream);
                if (SaveEvent != null)
                    SaveEvent(this, args);
            }
            return !args.Error;
        }
    }
}
