using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MultiLingual;
using static MultiLingual.StructHelper;

namespace NorviTra.AidForm
{
    /// <summary>
    /// The filter of the shared templates: one label size and any number of label categories.
    /// selectInfo holds the choice as SharedTemplates reads it: first, when a size is chosen,
    /// "&lt;Size&gt; W×H", then the cat_id of each chosen category.
    /// </summary>
    public class FormSelectSharedTemplate : Form
    {
        private readonly List<RadioButton> sizeButtons = new List<RadioButton>();
        private readonly List<CheckBox> labelBoxes = new List<CheckBox>();

        private FlowLayoutPanel flpContent;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>The sizes of the printer series (recommended sizes first), and its label categories.</summary>
        public FormSelectSharedTemplate(List<Size_listItem> sizeList, List<Rec_sizeItem> recSize, List<Label_listItem> labelList)
        {
            InitializeComponent();
            AddTitle(PublicLanguage._TemplateSize);
            // "All" has a null Tag, so choosing it adds no size to selectInfo.
            AddSize(PublicLanguage._All, null);
            foreach (Rec_sizeItem size in recSize ?? new List<Rec_sizeItem>())
            {
                // Recommended sizes come first. The Tag is the shown text, for example "<Size>
                // 40×30", which is the string selectInfo holds, so a saved choice matches only in
                // the same language.
                AddSize(SizeText(size.width, size.height), SizeText(size.width, size.height));
            }
            foreach (Size_listItem size in sizeList ?? new List<Size_listItem>())
            {
                // A listed size already shown as a recommended size gets no second button.
                if (!sizeButtons.Exists(b => (string)b.Tag == SizeText(size.width, size.height)))
                {
                    AddSize(SizeText(size.width, size.height), SizeText(size.width, size.height));
                }
            }
            // "All" is checked by default. Radio buttons in one panel are exclusive, so the Load
            // handler checking a stored size unchecks it.
            sizeButtons[0].Checked = true;
            foreach (Label_listItem group in labelList ?? new List<Label_listItem>())
            {
                AddTitle(group.cat_name);
                foreach (ChildrenItem item in group.children ?? new List<ChildrenItem>())
                {
                    // The cat_id is stored as a string so that it compares with the entries in
                    // selectInfo.
                    CheckBox box = new CheckBox { Text = item.cat_name, Tag = item.cat_id.ToString(), AutoSize = true };
                    labelBoxes.Add(box);
                    flpContent.Controls.Add(box);
                }
            }
            // The choice is applied on Load, so a selectInfo set after construction and before
            // ShowDialog is honoured.
            Load += FormSelectSharedTemplate_Load;
        }

        /// <summary>The chosen filter; set it before showing the dialog to start from a choice.</summary>
        public List<string> selectInfo { get; set; }

        private static string SizeText(double width, double height)
        {
            return PublicLanguage._Size + " " + width + "×" + height;
        }

        private void AddTitle(string text)
        {
            Label title = new Label { Text = text, AutoSize = false, Width = flpContent.Width - 30, Height = 26, TextAlign = ContentAlignment.BottomLeft, ForeColor = Color.FromArgb(83, 93, 108) };
            // The flow break starts the items after each title on a new row.
            flpContent.SetFlowBreak(title, true);
            flpContent.Controls.Add(title);
        }

        private void AddSize(string text, string tag)
        {
            RadioButton button = new RadioButton { Text = text, Tag = tag, AutoSize = true };
            sizeButtons.Add(button);
            flpContent.Controls.Add(button);
        }

        private void FormSelectSharedTemplate_Load(object sender, EventArgs e)
        {
            // A null selectInfo is treated as no choice.
            if (selectInfo == null)
            {
                selectInfo = new List<string>();
            }
            foreach (RadioButton button in sizeButtons)
            {
                // If several size tags match, the last one stays checked.
                if (button.Tag != null && selectInfo.Contains((string)button.Tag))
                {
                    button.Checked = true;
                }
            }
            foreach (CheckBox box in labelBoxes)
            {
                // Boxes whose cat_id is not in selectInfo are unchecked.
                box.Checked = selectInfo.Contains((string)box.Tag);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> choice = new List<string>();
            RadioButton size = sizeButtons.Find(b => b.Checked);
            if (size != null && size.Tag != null)
            {
                // The size goes first, then the categories, which is the order SharedTemplates
                // reads.
                choice.Add((string)size.Tag);
            }
            foreach (CheckBox box in labelBoxes)
            {
                if (box.Checked)
                {
                    choice.Add((string)box.Tag);
                }
            }
            // selectInfo changes only on OK. Cancel keeps the value set before the dialog was
            // shown.
            selectInfo = choice;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.flpContent = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // flpContent
            // 
            this.flpContent.AutoScroll = true;
            this.flpContent.Location = new System.Drawing.Point(12, 12);
            this.flpContent.Name = "flpContent";
            this.flpContent.Size = new System.Drawing.Size(456, 300);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(242, 324);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 30);
            this.btnOK.Text = PublicLanguage._TemplateFilter;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(358, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 30);
            this.btnCancel.Text = PublicLanguage._Cancel;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormSelectSharedTemplate
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(480, 366);
            this.Controls.Add(this.flpContent);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectSharedTemplate";
            this.ShowInTaskbar = false;
            this.Text = PublicLanguage._TemplateFilter;
            this.ResumeLayout(false);
        }
    }
}
