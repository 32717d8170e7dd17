using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormBase
{
    /// <summary>
    /// Base of the suite's dialogs. The form has no system frame and draws its own: the form's
    /// BackColor shows as a one-pixel border and as the title bar, which carries Title (the form's
    /// Text until Title is set), moves the window when dragged and closes it with its × button.
    /// A derived form docks its content panel in the rest (it calls
    /// Controls.SetChildIndex(panel, 0) so that the bar docks first).
    /// </summary>
    public class FormBase : Form
    {
        protected readonly Panel TitleBar = new Panel();
        private readonly Label titleLabel = new Label();
        private readonly Button closeButton = new Button();
        private Point dragStart;

        public FormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(1);
            BackColor = Color.FromArgb(129, 146, 178);

            TitleBar.Dock = DockStyle.Top;
            TitleBar.Height = 45;
            TitleBar.BackColor = Color.Transparent;

            closeButton.Dock = DockStyle.Right;
            closeButton.Width = 45;
            closeButton.FlatStyle = FlatStyle.Flat;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.ForeColor = Color.White;
            closeButton.Font = new Font("Arial", 12F);
            closeButton.Text = "×";
            closeButton.TabStop = false;
            closeButton.Click += (sender, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };

            titleLabel.Dock = DockStyle.Fill;
            titleLabel.ForeColor = Color.White;
            titleLabel.Font = new Font("Arial", 10.5F, FontStyle.Bold);
            titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            titleLabel.Padding = new Padding(12, 0, 0, 0);
            titleLabel.MouseDown += (sender, e) => dragStart = e.Location;
            titleLabel.MouseMove += (sender, e) =>
            {
                if (e.Button == MouseButtons.Left)
                    Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
            };

            TitleBar.Controls.Add(titleLabel);
            TitleBar.Controls.Add(closeButton);
            Controls.Add(TitleBar);
        }

        private string title;

        public string Title
        {
            get { return title ?? Text; }
            set
            {
                title = value;
                titleLabel.Text = Title;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            titleLabel.Text = Title;
        }
    }
}
