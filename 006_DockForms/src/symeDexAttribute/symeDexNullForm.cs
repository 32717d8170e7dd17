#region using

using MultiLingual;
using PublicTool.Forms;
using PublicTool.HeplerClass;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DockForms.symeDexAttribute
{
    /// <summary>
    /// Side panel shown when no element or several are selected: the page itself, its background
    /// picture and its URL number. Edits are raised through FontEventHandler under the keys of
    /// PropertyKeys, which the main window applies to the page.
    /// </summary>
    public class symeDexNullForm : Form
    {
        public delegate void WindowsFontEventHandler(string Key, object Value);
        public event WindowsFontEventHandler FontEventHandler;

        private FlowLayoutPanel flowLayoutPanel1;
        private Label labelName;
        private Panel panel1;
        private Panel panelCanvas;
        private Label labelCanvas;
        private Label txtCanvas;
        private PictureBox picCanvas;
        private Button btnAddLocalPictures;
        private Button btnAddCloudImage;
        private Button btnClearImage;
        private Panel panel2;
        private Panel panelUrl;
        private Label labelUrlNumber;
        private NumericUpDown nudUrlNumber;

        private System.ComponentModel.IContainer components = null;

        public symeDexNullForm()
        {
            // Set before InitializeComponent so that ApplyResources loads the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            Localization.RefreshFormLanguage(this);
        }

        /// <summary>Shows the page's background: where it came from and the picture.</summary>
        public void SetProperty(string canvas, Image canvasImage)
        {
            // Filling these controls raises nothing back to the page.
            txtCanvas.Text = canvas;
            picCanvas.Image = canvasImage;
        }

        /// <summary>
        /// Edits are dropped when nothing is subscribed.
        /// </summary>
        private void Send(string key, object value)
        {
            if (FontEventHandler != null)
                FontEventHandler(key, value);
        }

        /// <summary>
        /// The preview and the page get the same Bitmap instance. Null clears both, which is how
        /// btnClearImage removes the background.
        /// </summary>
        private void SetCanvasImage(Bitmap bitmap)
        {
            picCanvas.Image = bitmap;
            Send(PropertyKeys.CanvasImage, bitmap);
        }

        private void btnAddLocalPictures_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = PublicLanguage._SelectPicture;
                ofd.Filter = PublicLanguage._AllSupportedImage;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        SetCanvasImage(new Bitmap(ofd.FileName));
                    }
                    catch (Exception)
                    {
                        // A file that is not a picture changes nothing.
                    }
                }
            }
        }

        private void btnAddCloudImage_Click(object sender, EventArgs e)
        {
            // The cloud picker opens only when CloudUserid is not empty; otherwise the user is
            // asked to log in.
            if (Post.CloudUserid != string.Empty)
            {
                using (CloudData dialog = new CloudData(Post.CloudUserid))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    dialog.Currentlang = Default._DefaultLanguage;
                    dialog.FileType = 1;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // As with a local file, a path that does not load as a picture leaves
                            // the preview and the page unchanged.
                            SetCanvasImage(new Bitmap(dialog.ReturnFilePath));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(PublicLanguage._PleaseLogIn);
            }
        }

        private void btnClearImage_Click(object sender, EventArgs e)
        {
            SetCanvasImage(null);
        }

        private void nudUrlNumber_ValueChanged(object sender, EventArgs e)
        {
            // Sent as a whole-number string between 0 and 9999, the control's range; for example,
            // 42 is sent as "42". SetProperty never sets this control, so no loading guard is kept
            // here.
            Send(PropertyKeys.UrlNumber, ((int)nudUrlNumber.Value).ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symeDexNullForm));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.labelName = new Label();
            this.panel1 = new Panel();
            this.panelCanvas = new Panel();
            this.labelCanvas = new Label();
            this.txtCanvas = new Label();
            this.picCanvas = new PictureBox();
            this.btnAddLocalPictures = new Button();
            this.btnAddCloudImage = new Button();
            this.btnClearImage = new Button();
            this.panel2 = new Panel();
            this.panelUrl = new Panel();
            this.labelUrlNumber = new Label();
            this.nudUrlNumber = new NumericUpDown();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelCanvas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCanvas)).BeginInit();
            this.panelUrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUrlNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.Controls.Add(this.labelName);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelCanvas);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelUrl);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // labelName
            // 
            this.labelName.BackColor = Color.White;
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelName.Name = "labelName";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(214, 220, 230);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelCanvas
            // 
            this.panelCanvas.BackColor = Color.White;
            resources.ApplyResources(this.panelCanvas, "panelCanvas");
            this.panelCanvas.Controls.Add(this.labelCanvas);
            this.panelCanvas.Controls.Add(this.txtCanvas);
            this.panelCanvas.Controls.Add(this.picCanvas);
            this.panelCanvas.Controls.Add(this.btnAddLocalPictures);
            this.panelCanvas.Controls.Add(this.btnAddCloudImage);
            this.panelCanvas.Controls.Add(this.btnClearImage);
            this.panelCanvas.Name = "panelCanvas";
            // 
            // labelCanvas
            // 
            resources.ApplyResources(this.labelCanvas, "labelCanvas");
            this.labelCanvas.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelCanvas.Name = "labelCanvas";
            // 
            // txtCanvas
            // 
            resources.ApplyResources(this.txtCanvas, "txtCanvas");
            this.txtCanvas.ForeColor = Color.FromArgb(123, 137, 161);
            this.txtCanvas.Name = "txtCanvas";
            // 
            // picCanvas
            // 
            this.picCanvas.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.picCanvas, "picCanvas");
            this.picCanvas.Name = "picCanvas";
            this.picCanvas.SizeMode = PictureBoxSizeMode.Zoom;
            this.picCanvas.TabStop = false;
            // 
            // btnAddLocalPictures
            // 
            this.btnAddLocalPictures.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnAddLocalPictures, "btnAddLocalPictures");
            this.btnAddLocalPictures.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnAddLocalPictures.Name = "btnAddLocalPictures";
            this.btnAddLocalPictures.UseVisualStyleBackColor = true;
            this.btnAddLocalPictures.Click += new EventHandler(this.btnAddLocalPictures_Click);
            // 
            // btnAddCloudImage
            // 
            this.btnAddCloudImage.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnAddCloudImage, "btnAddCloudImage");
            this.btnAddCloudImage.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnAddCloudImage.Name = "btnAddCloudImage";
            this.btnAddCloudImage.UseVisualStyleBackColor = true;
            this.btnAddCloudImage.Click += new EventHandler(this.btnAddCloudImage_Click);
            // 
            // btnClearImage
            // 
            this.btnClearImage.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnClearImage, "btnClearImage");
            this.btnClearImage.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.UseVisualStyleBackColor = true;
            this.btnClearImage.Click += new EventHandler(this.btnClearImage_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(214, 220, 230);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelUrl
            // 
            this.panelUrl.BackColor = Color.White;
            resources.ApplyResources(this.panelUrl, "panelUrl");
            this.panelUrl.Controls.Add(this.labelUrlNumber);
            this.panelUrl.Controls.Add(this.nudUrlNumber);
            this.panelUrl.Name = "panelUrl";
            // 
            // labelUrlNumber
            // 
            resources.ApplyResources(this.labelUrlNumber, "labelUrlNumber");
            this.labelUrlNumber.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelUrlNumber.Name = "labelUrlNumber";
            // 
            // nudUrlNumber
            // 
            resources.ApplyResources(this.nudUrlNumber, "nudUrlNumber");
            this.nudUrlNumber.Maximum = 9999;
            this.nudUrlNumber.Name = "nudUrlNumber";
            this.nudUrlNumber.ValueChanged += new EventHandler(this.nudUrlNumber_ValueChanged);
            // 
            // symeDexNullForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "symeDexNullForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelCanvas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picCanvas)).EndInit();
            this.panelUrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudUrlNumber)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
