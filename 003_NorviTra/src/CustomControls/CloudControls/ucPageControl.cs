using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls.CloudControls
{
    /// <summary>
    /// A row of page buttons (1 to the page count). Clicking one makes it selectButton, whose Tag
    /// is its page number, and raises pageSelect.
    /// </summary>
    public class ucPageControl : UserControl
    {
        public delegate void pageSelectEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised only by a user click. setPageCount chooses page 1 without raising it.
        /// </summary>
        public event pageSelectEventHandler pageSelect;

        private readonly FlowLayoutPanel flpPages = new FlowLayoutPanel();

        public ucPageControl()
        {
            Size = new Size(600, 34);
            flpPages.Dock = DockStyle.Fill;
            flpPages.WrapContents = false;
            Controls.Add(flpPages);
        }

        /// <summary>The page button clicked last (page 1 after setPageCount).</summary>
        public Button selectButton { get; private set; }

        /// <summary>Shows one button a page, page 1 chosen.</summary>
        public void setPageCount(int pageCount)
        {
            // Calls from another thread are marshalled to the UI thread. Invoke waits until the
            // buttons are built.
            if (InvokeRequired)
            {
                Invoke(new Action<int>(setPageCount), pageCount);
                return;
            }
            flpPages.Controls.Clear();
            // This is reset so that Choose does not restyle a button that has been removed.
            selectButton = null;
            // A pageCount of zero or less shows no buttons and leaves selectButton null.
            for (int page = 1; page <= pageCount; page++)
            {
                Button button = new Button();
                button.Size = new Size(30, 28);
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderColor = Color.FromArgb(214, 220, 230);
                button.Text = page.ToString();
                // Tag holds the page as a boxed int, so readers must cast it to int rather than to
                // string.
                button.Tag = page;
                button.Click += Page_Click;
                flpPages.Controls.Add(button);
                if (page == 1)
                {
                    Choose(button);
                }
            }
        }

        private void Page_Click(object sender, EventArgs e)
        {
            // The button is chosen before the event is raised, so handlers read the new
            // selectButton.
            Choose((Button)sender);
            pageSelect?.Invoke(this, e);
        }

        private void Choose(Button button)
        {
            // The previous button goes back to the unselected colours.
            if (selectButton != null)
            {
                selectButton.BackColor = Color.White;
                selectButton.ForeColor = Color.FromArgb(26, 29, 33);
            }
            selectButton = button;
            button.BackColor = Color.FromArgb(0, 53, 145);
            button.ForeColor = Color.White;
        }
    }
}
