using System;
using System.Drawing;
using System.Windows.Forms;
using MultiLingual;

namespace PublicTool.Forms
{
    /// <summary>
    /// Asks for a Bluetooth device's pairing password; OK leaves it in Password.
    /// </summary>
    public class FormEnterPassword : FormBase.FormBase
    {
        private readonly TextBox txtPassword = new TextBox();

        public FormEnterPassword()
        {
            BackColor = Color.FromArgb(200, 200, 200);
            ClientSize = new Size(302, 171);
            Title = PublicLanguage._Password;
            Panel content = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            Label label = new Label { Text = PublicLanguage._Password, Location = new Point(20, 25), AutoSize = true };
            txtPassword.Location = new Point(20, 48);
            txtPassword.Width = 260;
            txtPassword.UseSystemPasswordChar = true;
            // Showing the form modally, this DialogResult closes it with OK, after which Password
            // can be read.
            Button ok = new Button { Text = "OK", Location = new Point(110, 85), Size = new Size(80, 30), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = PublicLanguage._Cancel, Location = new Point(200, 85), Size = new Size(80, 30), DialogResult = DialogResult.Cancel };
            content.Controls.AddRange(new Control[] { label, txtPassword, ok, cancel });
            Controls.Add(content);
            // Index 0 is docked last, so the Fill panel takes only the space left by the form's
            // other docked controls instead of lying under them.
            Controls.SetChildIndex(content, 0);
            // Enter confirms and Esc cancels.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }
    }
}
