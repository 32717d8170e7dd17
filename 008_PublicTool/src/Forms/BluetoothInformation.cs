using System.Drawing;
using System.Windows.Forms;

namespace PublicTool.Forms
{
    /// <summary>
    /// One Bluetooth device in the device list: lblTitleOne is the device's name. A click on the
    /// name counts as a click on the item, and the name takes the item's colours.
    /// </summary>
    public class BluetoothInformation : UserControl
    {
        private readonly Label lblTitle = new Label();

        public BluetoothInformation()
        {
            Size = new Size(310, 40);
            Margin = new Padding(3, 3, 3, 0);
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.Font = new Font("Arial", 9F);
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.Padding = new Padding(10, 0, 0, 0);
            lblTitle.Click += (sender, e) => OnClick(e);
            Controls.Add(lblTitle);
        }

        public string lblTitleOne
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
    }
}
