/*
 * Bare main window started by Program; it only builds its layout.
 */
using System.Windows.Forms;

namespace PublicTool
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
