/*
 * Lets the user pick an interface language. The caller sets currentlang before showing the dialog.
 * On load the combo box is filled from the language list and the entry for that code is
 * preselected. Confirming pulls the bracketed code from the chosen text back into currentlang and
 * closes with OK; closing returns No.
 */
using MultiLingual;
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PublicTool
{
    public partial class LanguageDialog : iDPRTForm.iDPRTFormBase
    {
        public LanguageDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LanguageDialog_Load(object sender, EventArgs e)
        {
            ArrayList listLanguage = (ArrayList)MultiLingual.Default.GetLanguageList(currentlang);
            var s = "";
            foreach (string language in listLanguage)
            {
                cmbLang.Items.Add(language);
                // IndexOf > 0 needs the code after the first character, e.g. "zh-CN" sits at index
                // 3 in "中文[zh-CN]". currentlang must be non-null or IndexOf throws, and with
                // several matches the last one wins.
                if (language.IndexOf(currentlang) > 0)
                {
                    // Any Chinese code other than zh-TW is shown as the fixed simplified-Chinese
                    // entry.
                    if (currentlang.Contains("zh"))
                    {
                        if (currentlang.Contains("zh-TW"))
                        {
                            s = language;
                        }
                        else
                            s = "中文[zh-CN]";
                    }
                    else
                        s = language;
                }
            }
            cmbLang.Text = s;
            btnSetup.BackColor = this.BtnBackgroundColor;
            btnClose.BackColor = this.BtnBackgroundColor;
            this.SetTitle();
        }
        public string currentlang { get; set; }
        /// <summary>
        /// btn关闭处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        private void btnSetup_Click(object sender, EventArgs e)
        {
            string value = cmbLang.Text.ToString();
            // The greedy bracket pattern turns "English[en-US]" into "en-US"; text without
            // brackets leaves currentlang empty.
            Regex r = new Regex("\\[(.*)\\]");
            Match mc = r.Match(value);
            currentlang = mc.Groups[1].Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        //更新title
        private void SetTitle()
        {
            this.Title = PublicLanguage._Language;
        }
    }
}
