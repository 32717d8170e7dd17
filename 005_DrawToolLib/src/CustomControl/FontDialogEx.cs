using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CustomControl
{
    /// <summary>
    /// 字体对话框: picks a font family (installed and downloaded), size and style, with a sample,
    /// in the given interface language ("en-US" English, otherwise Chinese).
    /// </summary>
    public class FontDialogEx : Form
    {
        private readonly ComboBox cmbFamily = new ComboBox();
        private readonly ComboBox cmbSize = new ComboBox();
        private readonly CheckBox chkBold = new CheckBox();
        private readonly CheckBox chkItalic = new CheckBox();
        private readonly CheckBox chkUnderline = new CheckBox();
        private readonly Label lblSample = new Label();

        public FontDialogEx(Font font, string lang)
        {
            // Any lang that starts with "en", in any case, gives English; null or anything else
            // gives Chinese.
            bool en = lang != null && lang.StartsWith("en", StringComparison.OrdinalIgnoreCase);
            // A null font falls back to the system default, so Font.Name, Size and style below
            // always have a font to read.
            Font = font ?? SystemFonts.DefaultFont;
            Text = en ? "Font" : "字体";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 230);

            Controls.Add(new Label { Text = en ? "Font:" : "字体：", Location = new Point(12, 15), AutoSize = true });
            cmbFamily.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFamily.SetBounds(80, 12, 268, 21);
            foreach (FontFamily family in new InstalledFontCollection().Families)
                cmbFamily.Items.Add(family.Name);
            // Downloaded families are added after the installed ones and skipped when the name is
            // already listed, so each name appears once.
            foreach (FontFamily family in DrawToolLib.Hepler.FontHelper.dicFontFamily)
            {
                if (!cmbFamily.Items.Contains(family.Name))
                    cmbFamily.Items.Add(family.Name);
            }
            // The given font's name is added when it is in neither list; without it SelectedItem
            // would stay null and UpdateFont would never build a font.
            if (!cmbFamily.Items.Contains(Font.Name))
                cmbFamily.Items.Add(Font.Name);
            cmbFamily.SelectedItem = Font.Name;

            Controls.Add(new Label { Text = en ? "Size:" : "大小：", Location = new Point(12, 48), AutoSize = true });
            cmbSize.SetBounds(80, 45, 80, 21);
            cmbSize.Items.AddRange(new object[] { "6", "7", "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" });
            // The size box is editable, so any text can arrive; UpdateFont ignores text that is
            // not a positive number and keeps the last font.
            cmbSize.Text = Font.Size.ToString();

            chkBold.Text = en ? "Bold" : "粗体";
            chkBold.SetBounds(12, 80, 100, 22);
            chkBold.Checked = Font.Bold;
            chkItalic.Text = en ? "Italic" : "斜体";
            chkItalic.SetBounds(122, 80, 100, 22);
            chkItalic.Checked = Font.Italic;
            chkUnderline.Text = en ? "Underline" : "下划线";
            chkUnderline.SetBounds(232, 80, 110, 22);
            chkUnderline.Checked = Font.Underline;

            lblSample.Text = "AaBbYyZz 123 字体";
            lblSample.BorderStyle = BorderStyle.FixedSingle;
            lblSample.TextAlign = ContentAlignment.MiddleCenter;
            lblSample.SetBounds(12, 110, 336, 70);

            Button btnOK = new Button { Text = en ? "OK" : "确定", DialogResult = DialogResult.OK };
            btnOK.SetBounds(186, 192, 75, 26);
            Button btnCancel = new Button { Text = en ? "Cancel" : "取消", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(273, 192, 75, 26);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { cmbFamily, cmbSize, chkBold, chkItalic, chkUnderline, lblSample, btnOK, btnCancel });

            // The handlers are attached only after the controls hold their first values; the one
            // direct call then builds the sample once.
            EventHandler changed = (s, e) => UpdateFont();
            cmbFamily.SelectedIndexChanged += changed;
            cmbSize.TextChanged += changed;
            chkBold.CheckedChanged += changed;
            chkItalic.CheckedChanged += changed;
            chkUnderline.CheckedChanged += changed;
            UpdateFont();
        }

        /// <summary>The font chosen; before OK, the font given.</summary>
        public new Font Font { get; private set; }

        private void UpdateFont()
        {
            float size;
            if (cmbFamily.SelectedItem == null || !float.TryParse(cmbSize.Text, out size) || size <= 0)
                return;
            FontStyle style = (chkBold.Checked ? FontStyle.Bold : 0) | (chkItalic.Checked ? FontStyle.Italic : 0) | (chkUnderline.Checked ? FontStyle.Underline : 0);
            // An installed family wins over a downloaded one of the same name; if neither matches,
            // the font is made from the name alone.
            FontFamily family = Array.Find(new InstalledFontCollection().Families, f => f.Name == (string)cmbFamily.SelectedItem)
                ?? DrawToolLib.Hepler.FontHelper.dicFontFamily.Find(f => f.Name == (string)cmbFamily.SelectedItem);
            Font = family != null ? new Font(family, size, style) : new Font((string)cmbFamily.SelectedItem, size, style);
            lblSample.Font = Font;
        }
    }
}
