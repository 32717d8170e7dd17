using System.Drawing;
using System.Windows.Forms;

namespace iDPRTForm
{
    /// <summary>
    /// The branded twin of FormBase: a 40-pixel title bar with no border around the content and
    /// an icon before the title. Buttons take the form's colour (BtnBackgroundColor).
    /// </summary>
    public class iDPRTFormBase : FormBase.FormBase
    {
        private readonly PictureBox titleIcon = new PictureBox();

        public iDPRTFormBase()
        {
            Padding = new Padding(0);
            TitleBar.Height = 40;
            titleIcon.Dock = DockStyle.Left;
            titleIcon.Width = 40;
            titleIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            titleIcon.Visible = false;
            TitleBar.Controls.Add(titleIcon);
        }

        public Bitmap TitleIcon
        {
            get { return (Bitmap)titleIcon.Image; }
            set
            {
                titleIcon.Image = value;
                titleIcon.Visible = value != null;
            }
        }

        public Color BtnBackgroundColor
        {
            get { return BackColor; }
        }
    }
}
