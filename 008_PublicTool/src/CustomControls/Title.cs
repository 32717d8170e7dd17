/*
 * Sets up a fixed 714-by-40 row whose single bold label fills it, and Model reads and writes that
 * label's text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Heading row of a list in the driver download window: Model is the heading's text.
    /// </summary>
    public class Title : UserControl
    {
        private readonly Label lblModel = new Label();

        public Title()
        {
            Size = new Size(714, 40);
            Margin = new Padding(0);
            BackColor = Color.FromArgb(237, 242, 247);
            // Docked to fill the row, the label's 10-pixel left padding gives the inset, and
            // MiddleLeft centres the text vertically in the 40-pixel height.
            lblModel.Dock = DockStyle.Fill;
            lblModel.Font = new Font("Arial", 10.5F, FontStyle.Bold);
            lblModel.ForeColor = Color.FromArgb(0, 53, 145);
            lblModel.TextAlign = ContentAlignment.MiddleLeft;
            lblModel.Padding = new Padding(10, 0, 0, 0);
            Controls.Add(lblModel);
        }

        /// <summary>
        /// The label's Text is the only storage, so there is no separate field.
        /// </summary>
        public string Model
        {
            get { return lblModel.Text; }
            set { lblModel.Text = value; }
        }
    }
}
