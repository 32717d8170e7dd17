/*
 * Shows a dialog that either takes a typed folder name or lets the user pick a target folder from
 * a combo box, depending on IsShowCombobox. Callers set FormText, folders, CurFolderGuid,
 * IsShowCombobox and IsCreate before the dialog loads, because Load reads them once. On Load the
 * combo is filled with the folders whose ids are positive and differ from the current one. In
 * create mode the name box is prefilled with a default name not yet taken. After OK the caller
 * reads txtfoldername or SelectFolderItem.
 */
using FormBase;
using MultiLingual;
using static PublicTool.HeplerClass.Post;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControls.CYK;
using System.Text.RegularExpressions;

namespace PublicTool.Forms
{
    public class FCloudCreateEditII : FormBase.FormBase
    {
        private Panel pl_content;
        private Button btnClose;
        private Button btnSetup;
        private ComboBox cbb_folders;
        private PanelEx pl_newname;
        private TextBox txt_newname;

        public string txtfoldername
        {
            get { return txt_newname.Text; }
            set { txt_newname.Text = value; }
        }

        /// <summary>
        /// Supplied by the caller; it must be non-null when the combo is shown, because Load
        /// filters it with LINQ, while name generation checks it for null.
        /// </summary>
        public List<FolderClass> folders { get; set; }

        public string FormText { get; set; }

        public bool IsShowCombobox { get; set; }

        /// <summary>
        /// 是否是新建文件夹
        /// </summary>
        public bool IsCreate { get; set; }

        /// <summary>
        /// Id of the current folder; that folder is left out of the combo list.
        /// </summary>
        public int CurFolderGuid { get; set; }

        /// <summary>
        /// Returns null when nothing is selected.
        /// </summary>
        public FolderClass SelectFolderItem
        {
            get
            {
                return cbb_folders.SelectedItem as FolderClass;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public FCloudCreateEditII()
        {
            InitializeComponent();
            ChangeLang();
        }
        #region 绑定数据
        /// <summary>
        /// key and value are property names of T, used for the combo's value member and display
        /// member respectively.
        /// </summary>
        private void BindDataCoboBox<T>(ComboBox comboBox, List<T> list, string key, string value)
        {
            BindingSource bindingSource = new BindingSource();
            bindingSource.DataSource = list;
            comboBox.DataSource = bindingSource;
            comboBox.ValueMember = key;
            comboBox.DisplayMember = value;
        }
        #endregion
        private void FCloudCreateEditII_Load(object sender, EventArgs e)
        {
            this.Title = FormText;
            cbb_folders.Visible = IsShowCombobox;
            pl_newname.Visible = txt_newname.Visible = !IsShowCombobox;
            // Puts the combo exactly where the name panel sits, so whichever one is visible
            // occupies the same spot.
            cbb_folders.Location = pl_newname.Location;

            if (IsShowCombobox)
            {
                // Example: folders with FGuid 0, 3 and 5 and CurFolderGuid 3 leave only folder 5
                // in the list.
                this.BindDataCoboBox(cbb_folders,
                    folders.Where(o => o.FGuid > 0 && o.FGuid != CurFolderGuid).ToList(),
                    "FGuid", "FName");
                var item = folders.Where(o => o.FGuid == CurFolderGuid).FirstOrDefault();
                // When no folder has CurFolderGuid, the first entry is selected, or index -1 if
                // the list is empty.
                if (item == null)
                    cbb_folders.SelectedIndex = cbb_folders.Items.Count > 0 ? 0 : -1;
                else
                    cbb_folders.SelectedItem = item;
            }
            if (IsCreate)
            {
                // Starts from the localized base name plus "1"; while an existing folder has
                // exactly that name, the trailing number is incremented: if "X1" is taken, "X2" is
                // tried, then "X3". The loop stops if the name has no trailing digits.
                string foldername = PublicLanguage._CloudTemplatesNewCreateFolder + "1";
                while (folders != null && folders.Count(o => o.FName == foldername) > 0)
                {
                    // Captures the run of digits at the end of the name, for example "9" in "X9",
                    // which is parsed and incremented to give "X10".
                    Regex regex = new Regex(@"(\d+)$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
                    Match match = regex.Match(foldername);
                    if (!match.Success)  //若字符串中不存在数字
                    {
                        break;
                    }
                    foldername = foldername.Replace(match.Groups[0].Value, "");
                    int orginnum;
                    int.TryParse(match.Groups[0].Value, out orginnum);
                    foldername = string.Format("{0}{1}", foldername, ++orginnum);
                }
                this.txt_newname.Text = foldername;
            }
        }
        private void btnSetup_Click(object sender, EventArgs e)
        {
            string foldername = txt_newname.Text;
            // An empty name is rejected only in text mode; in combo mode the dialog closes with OK
            // whatever the text is.
            if (string.IsNullOrEmpty(foldername) && !IsShowCombobox)
            {
                // The dialog stays open so the user can enter a name.
                MessageBox.Show(this.Parent, PublicLanguage._CloudTemplatesAddFolderConfirmation);
            }
            else
                this.DialogResult = DialogResult.OK;
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // On a modal dialog, setting DialogResult closes it and returns Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        #region 修改语言
        /// <summary>
        /// 修改语言
        /// </summary>
        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);//刷新窗体语言
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCloudCreateEditII));
            this.pl_content = new System.Windows.Forms.Panel();
            this.cbb_folders = new System.Windows.Forms.ComboBox();
            this.pl_newname = new CustomControls.CYK.PanelEx();
            this.txt_newname = new System.Windows.Forms.TextBox();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pl_content.SuspendLayout();
            this.pl_newname.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl_content
            // 
            this.pl_content.BackColor = System.Drawing.Color.White;
            this.pl_content.Controls.Add(this.cbb_folders);
            this.pl_content.Controls.Add(this.pl_newname);
            this.pl_content.Controls.Add(this.btnSetup);
            resources.ApplyResources(this.pl_content, "pl_content");
            this.pl_content.Name = "pl_content";
            // 
            // cbb_folders
            // 
            this.cbb_folders.BackColor = System.Drawing.SystemColors.Control;
            this.cbb_folders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbb_folders, "cbb_folders");
            this.cbb_folders.FormattingEnabled = true;
            this.cbb_folders.Name = "cbb_folders";
            // 
            // pl_newname
            // 
            this.pl_newname.BorderColor = System.Drawing.Color.Silver;
            this.pl_newname.Controls.Add(this.txt_newname);
            resources.ApplyResources(this.pl_newname, "pl_newname");
            this.pl_newname.Name = "pl_newname";
            this.pl_newname.Radius = 20;
            this.pl_newname.RoundeStyle = CustomControls.CYK.PanelEx.RoundStyle.All;
            // 
            // txt_newname
            // 
            this.txt_newname.BackColor = System.Drawing.Color.White;
            this.txt_newname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txt_newname, "txt_newname");
            this.txt_newname.Name = "txt_newname";
            // 
            // btnSetup
            // 
            this.btnSetup.BackColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.btnSetup.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnSetup, "btnSetup");
            this.btnSetup.ForeColor = System.Drawing.Color.White;
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.UseVisualStyleBackColor = false;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FCloudCreateEditII
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pl_content);
            this.Name = "FCloudCreateEditII";
            this.Load += new System.EventHandler(this.FCloudCreateEditII_Load);
            this.Controls.SetChildIndex(this.pl_content, 0);
            this.pl_content.ResumeLayout(false);
            this.pl_newname.ResumeLayout(false);
            this.pl_newname.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
