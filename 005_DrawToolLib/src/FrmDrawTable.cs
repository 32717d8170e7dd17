using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MultiLingual;

namespace DrawToolLib
{
    /// <summary>插入表格: asks how many rows (R) and columns (C) a new table has.</summary>
    public class FrmDrawTable : Form
    {
        private readonly NumericUpDown nudRows = new NumericUpDown { Minimum = 1, Maximum = 50, Value = 3 };
        private readonly NumericUpDown nudColumns = new NumericUpDown { Minimum = 1, Maximum = 50, Value = 3 };

        public FrmDrawTable()
        {
            bool zh = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
            Text = PublicLanguage._Table;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(240, 120);
            Controls.Add(new Label { Text = zh ? "行数：" : "Rows:", Location = new Point(12, 15), AutoSize = true });
            nudRows.SetBounds(100, 12, 128, 21);
            Controls.Add(new Label { Text = zh ? "列数：" : "Columns:", Location = new Point(12, 47), AutoSize = true });
            nudColumns.SetBounds(100, 44, 128, 21);
            Button btnOK = new Button { Text = zh ? "确定" : "OK", DialogResult = DialogResult.OK };
            btnOK.SetBounds(66, 82, 75, 26);
            Button btnCancel = new Button { Text = PublicLanguage._Cancel, DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(153, 82, 75, 26);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { nudRows, nudColumns, btnOK, btnCancel });
        }

        /// <summary>Rows.</summary>
        public int R
        {
            get { return (int)nudRows.Value; }
        }

        /// <summary>Columns.</summary>
        public int C
        {
            get { return (int)nudColumns.Value; }
        }
    }
}
