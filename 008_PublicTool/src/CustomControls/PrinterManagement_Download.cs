using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using MultiLingual;
using PublicTool.HeplerClass;

namespace CustomControls
{
    /// <summary>
    /// Row of the driver download window for a model whose driver is not installed: model, state,
    /// version and description, and an Install button. Install downloads the driver package from
    /// Url (a .zip is unpacked and its installer run silently, anything else is run as the
    /// installer) on a worker task; EventHandler is raised on the window's thread once the driver
    /// is installed, so the window can list it among the installed ones.
    /// </summary>
    public class PrinterManagement_Download : UserControl
    {
        private readonly Label TxtModel = new Label();
        private readonly Label TxtState = new Label();
        private readonly Label TxtVersion = new Label();
        private readonly Label TxtDescription = new Label();
        private readonly Button BtnInstall = new Button();

        public event Action EventHandler;

        public string Url;

        public string SilentUrl;

        public PrinterManagement_Download()
        {
            Size = new Size(714, 50);
            Margin = new Padding(0);
            BackColor = Color.White;
            Font = new Font("Arial", 9F);
            AddLabel(TxtModel, 10, 150);
            AddLabel(TxtState, 181, 90);
            AddLabel(TxtVersion, 277, 140);
            AddLabel(TxtDescription, 417, 150);
            BtnInstall.FlatStyle = FlatStyle.Flat;
            BtnInstall.FlatAppearance.BorderColor = Color.FromArgb(0, 53, 145);
            BtnInstall.ForeColor = Color.FromArgb(0, 53, 145);
            BtnInstall.Location = new Point(603, 13);
            BtnInstall.Size = new Size(95, 25);
            BtnInstall.Text = PublicLanguage._Install;
            BtnInstall.Click += (sender, e) => Install();
            Controls.Add(BtnInstall);
        }

        private void AddLabel(Label label, int x, int width)
        {
            label.Location = new Point(x, 0);
            label.Size = new Size(width, 50);
            label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label);
        }

        public string Model
        {
            get { return TxtModel.Text; }
            set { TxtModel.Text = value; }
        }

        public string State
        {
            get { return TxtState.Text; }
            set { TxtState.Text = value; }
        }

        public string Version
        {
            get { return TxtVersion.Text; }
            set { TxtVersion.Text = value; }
        }

        /// <summary>The model's description.</summary>
        public string SN
        {
            get { return TxtDescription.Text; }
            set { TxtDescription.Text = value; }
        }

        public void Install()
        {
            if (string.IsNullOrEmpty(Url))
                return;
            BtnInstall.Enabled = false;
            State = PublicLanguage._Installing;
            Task.Factory.StartNew(() => Url.EndsWith("zip", StringComparison.OrdinalIgnoreCase) ? HttpDown.HttpDownload(Url) : HttpDown.HttpDownloadExe(Url))
                .ContinueWith(task =>
                {
                    bool installed = !task.IsFaulted && task.Result;
                    State = installed ? PublicLanguage._InstallationSuccessful : PublicLanguage._InstallationFailed;
                    BtnInstall.Enabled = true;
                    if (installed)
                        EventHandler?.Invoke();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
