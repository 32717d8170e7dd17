using System.Drawing;
using System.Windows.Forms;

namespace PublicTool.Forms
{
    /// <summary>
    /// Waiting notice shown in a list while it is being filled: the text (value) above a running
    /// busy indicator.
    /// </summary>
    public class Waiting : UserControl
    {
        private readonly Label lblValue = new Label();
        private readonly MetroProgressBar.Progressbar progressbar = new MetroProgressBar.Progressbar();

        public Waiting()
        {
            Size = new Size(252, 207);
            Margin = new Padding(40, 40, 30, 30);
            Font = new Font("Arial", 9F);
            lblValue.Location = new Point(0, 0);
            lblValue.Size = new Size(252, 82);
            lblValue.TextAlign = ContentAlignment.BottomCenter;
            progressbar.BackColor = Color.Transparent;
            progressbar.Location = new Point(3, 117);
            progressbar.Size = new Size(246, 13);
            Controls.Add(lblValue);
            Controls.Add(progressbar);
        }

        public string value
        {
            get { return lblValue.Text; }
            set { lblValue.Text = value; }
        }
    }
}
