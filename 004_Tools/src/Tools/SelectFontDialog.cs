/*
 * Shows a borderless, top-most dialog for picking one installed font family by name. The
 * constructor reads the configured language code and applies it as the thread's UI culture. It
 * then builds the controls, relabels them for that language and fills the combo box with every
 * installed family name. Confirming stores the chosen text in the public FontName field and sets
 * DialogResult.OK, and both close buttons share one handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tools
{
    public class SelectFontDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labFontName;
        private System.Windows.Forms.ComboBox cbbAddFont;
        private System.Windows.Forms.Button btnAddConfrim;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnClose1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Set only on a confirmed choice; it stays empty when the dialog is cancelled.
        /// </summary>
        public string FontName = "";
        private System.ComponentModel.IContainer components = null;

        public SelectFontDialog()
        {
            // The language code read here drives both the UI culture and ChangeLang, and the
            // confirm handler repeats the same lookup to pick its error message.
            string text = XmlHelper<object>.Read(System.Windows.Forms.Application.StartupPath.ToString() + "\\Lang\\Default.dll", "Default//DefaultLanguage", "");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(text);
            // InitializeComponent must run before ChangeLang, because it creates the label and
            // buttons that ChangeLang relabels.
            this.InitializeComponent();
            this.ChangeLang(text);
            System.Drawing.Text.InstalledFontCollection installedFontCollection = new System.Drawing.Text.InstalledFontCollection();
            object[] array = new object[installedFontCollection.Families.Length];
            // Items are family names as strings, in the order InstalledFontCollection returns
            // them.
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = installedFontCollection.Families[i].Name;
            }
            this.cbbAddFont.Items.AddRange(array);
        }

        /// <summary>
        /// Binds list through a BindingSource, using the property named key as each item's value
        /// and the property named value as its display text, with suggest-and-append completion
        /// over the items.
        /// </summary>
        private void BindDataCoboBox<T>(System.Windows.Forms.ComboBox comboBox, List<T> list, string key, string value)
        {
            System.Windows.Forms.BindingSource bindingSource = new System.Windows.Forms.BindingSource();
            bindingSource.DataSource = list;
            comboBox.DataSource = bindingSource;
            comboBox.ValueMember = key;
            comboBox.DisplayMember = value;
            comboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            comboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        }

        private void AddFontDialogEx_Activated(object sender, System.EventArgs e)
        {
            this.labFontName.Focus();
        }

        /// <summary>
        /// In the drop-down menu, click OK to save the parameters to the public variable FontName
        /// </summary>
        private void btnAddConfrim_Click(object sender, System.EventArgs e)
        {
            string language = XmlHelper<object>.Read(System.Windows.Forms.Application.StartupPath.ToString() + "\\Lang\\Default.dll", "Default//DefaultLanguage", "");
            string xpath = "Languge//" + language + "//FileError";
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "Lang\\Languge.xml";
            string text = XmlHelper<object>.Read(path, xpath, "");
            // SelectedIndex is -1 when no list item is selected. In that case the localized error
            // text is shown and the dialog stays open.
            if (this.cbbAddFont.SelectedIndex == -1)
            {
                MessageBox.Show(text);
                return;
            }
            this.FontName = this.cbbAddFont.Text;
            // Setting DialogResult on a form shown with ShowDialog ends the modal loop, so no
            // explicit Close is needed here.
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// In the drop-down menu, click Close to cancel the dialog box
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Both btnClose and the small top-right btnClose1 are wired to this handler.
            this.Close();
            base.DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Hover styles: Enter gives the filled blue look that btnAddConfrim starts with, and Leave
        /// restores the white outlined look that btnClose starts with.
        /// </summary>
        private void btnClose_MouseEnter(object sender, System.EventArgs e)
        {
            this.btnClose.BackColor = Color.FromArgb(0, 53, 145);
            this.btnClose.ForeColor = Color.FromArgb(255, 255, 255);
        }

        private void btnClose_MouseLeave(object sender, System.EventArgs e)
        {
            this.btnClose.BackColor = Color.FromArgb(255, 255, 255);
            this.btnClose.ForeColor = Color.FromArgb(83, 93, 108);
        }

        private void btnAddConfrim_MouseLeave(object sender, System.EventArgs e)
        {
            this.btnAddConfrim.BackColor = Color.FromArgb(255, 255, 255);
            this.btnAddConfrim.ForeColor = Color.FromArgb(83, 93, 108);
        }

        private void btnAddConfrim_MouseEnter(object sender, System.EventArgs e)
        {
            this.btnAddConfrim.BackColor = Color.FromArgb(0, 53, 145);
            this.btnAddConfrim.ForeColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Replace language according to language type
        /// </summary>
        private void ChangeLang(string languag)
        {
            // Any code not listed, including an empty one, falls back to the English texts, the
            // same as en-US.
            switch (languag)
            {
                case "zh-CN":
                    this.labFontName.Text = "添加字体";
                    this.btnAddConfrim.Text = "确定";
                    this.btnClose.Text = "取 消";
                    break;
                case "ru-RU":
                    this.labFontName.Text = "Добавить шрифт";
                    this.btnAddConfrim.Text = "Подтвердить";
                    this.btnClose.Text = "Отмен";
                    break;
                case "pt-PT":
                    this.labFontName.Text = "Adicionar fonte";
                    this.btnAddConfrim.Text = "Confirmar";
                    this.btnClose.Text = "Fechar";
                    break;
                case "ko-KR":
                    this.labFontName.Text = "글꼴 추가";
                    this.btnAddConfrim.Text = "확인";
                    this.btnClose.Text = "취소";
                    break;
                case "en-US":
                    this.labFontName.Text = "Add font";
                    this.btnAddConfrim.Text = "OK";
                    this.btnClose.Text = "Cancel";
                    break;
                default:
                    this.labFontName.Text = "Add font";
                    this.btnAddConfrim.Text = "OK";
                    this.btnClose.Text = "Cancel";
                    break;
            }
        }

        /// <summary>
        /// Close form cleanup
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer texts are Chinese defaults that ChangeLang then overwrites. The white panel
        /// at (3,3), sized 373x194, sits in a 379x200 client area. That leaves a 3-pixel band of
        /// the slate-blue form background visible on every side as a border, since the form itself
        /// has none.
        /// </summary>
        private void InitializeComponent()
        {
            this.labFontName = new System.Windows.Forms.Label();
            this.cbbAddFont = new System.Windows.Forms.ComboBox();
            this.btnAddConfrim = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnClose1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            labFontName.AutoSize = true;
            labFontName.Font = new Font("Microsoft YaHei UI", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            labFontName.Location = new Point(22, 16);
            labFontName.Name = "labFontName";
            labFontName.Size = new Size(75, 36);
            labFontName.TabIndex = 0;
            labFontName.Text = "添加字体";
            cbbAddFont.AutoCompleteMode = AutoCompleteMode.Append;
            cbbAddFont.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbbAddFont.Font = new Font("微软雅黑", 9f);
            cbbAddFont.FormattingEnabled = true;
            cbbAddFont.Location = new Point(19, 78);
            cbbAddFont.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            cbbAddFont.Name = "cbbAddFont";
            cbbAddFont.Size = new Size(293, 37);
            cbbAddFont.TabIndex = 14;
            btnAddConfrim.BackColor = Color.FromArgb(0, 53, 145);
            btnAddConfrim.FlatAppearance.BorderColor = Color.FromArgb(214, 220, 230);
            btnAddConfrim.FlatAppearance.BorderSize = 0;
            btnAddConfrim.Font = new Font("微软雅黑", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnAddConfrim.ForeColor = Color.White;
            btnAddConfrim.Location = new Point(22, 131);
            btnAddConfrim.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            btnAddConfrim.Name = "btnAddConfrim";
            btnAddConfrim.Size = new Size(137, 52);
            btnAddConfrim.TabIndex = 17;
            btnAddConfrim.Tag = "0";
            btnAddConfrim.Text = "确定";
            btnAddConfrim.UseVisualStyleBackColor = false;
            btnAddConfrim.Click += new System.EventHandler(btnAddConfrim_Click);
            btnClose.Font = new Font("微软雅黑", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnClose.FlatAppearance.BorderColor = Color.FromArgb(214, 220, 230);
            btnClose.ForeColor = Color.FromArgb(83, 93, 108);
            btnClose.Location = new Point(160, 131);
            btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(138, 52);
            btnClose.TabIndex = 18;
            btnClose.Text = "取 消";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            btnClose1.FlatAppearance.BorderSize = 0;
            btnClose1.Location = new Point(339, 5);
            btnClose1.Name = "btnClose1";
            btnClose1.Size = new Size(33, 32);
            btnClose1.TabIndex = 19;
            btnClose1.UseVisualStyleBackColor = true;
            btnClose1.Click += new System.EventHandler(btnClose_Click);
            panel1.BackColor = Color.White;
            panel1.Controls.Add(labFontName);
            panel1.Controls.Add(btnClose1);
            panel1.Controls.Add(btnAddConfrim);
            panel1.Controls.Add(btnClose);
            panel1.Controls.Add(cbbAddFont);
            panel1.Location = new Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new Size(373, 194);
            panel1.TabIndex = 19;
            base.AutoScaleDimensions = new SizeF(9f, 20f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.BackColor = Color.FromArgb(129, 146, 178);
            base.ClientSize = new Size(379, 200);
            base.Controls.Add(panel1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AddFontDialogEx";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            Activated += new System.EventHandler(AddFontDialogEx_Activated);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
