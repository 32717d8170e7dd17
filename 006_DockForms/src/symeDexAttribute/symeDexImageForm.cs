/*
 * Shows and edits one DrawImage's position, size, source file, rotation, display mode and
 * definition level from a borderless side panel. SetProperty must be called first. It copies the
 * image's values into the controls and stores the canvas size, detaching the text-box handlers
 * while it writes so that loading values is not mistaken for user edits. After that, each
 * control's handler reports a change through NorviTraProperty, usually under the property name
 * held in the sending control's Tag. Image loading, from a local file or from the cloud dialog,
 * resizes the width and height boxes to the new bitmap and then sends Rectangle, Image and
 * ImageFilePath in that order.
 */
#region using

using DrawToolLib;
using DockForms.Hepler;
using PublicTool;
using PublicTool.Forms;
using MultiLingual;
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Threading;
using BarcodeLib;


#endregion

namespace DockForms.symeDexAttribute
{
    /// <summary>
    /// Side panel for one DrawImage. Every edit goes back through NorviTraProperty.delegat as a
    /// property name plus a value. The form keeps no image state of its own except the canvas size.
    /// </summary>
    public class symeDexImageForm : Form
    {
        /// <summary>
        /// Canvas size taken from the last SetProperty call; Btn_FitCanvasSize_Click reads it.
        /// </summary>
        Size DrawAreaSize;
        /// <summary>
        /// Receives every edit made in this form, through delegat or SetRotationAngle, and supplies
        /// the button colours.
        /// </summary>
        NorviTraProperty NorviTraProperty;
        bool type;//文字或者图片类型 true为图片
        private Label Text;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panelDatabaseData;
        private Button btnAddLocalPictures;
        private Panel panelStyle;
        private Label txtImagePath;
        private Panel panelPosition;
        private TextBox txtWide;
        private Label labelwide;
        private TextBox txtLong;
        private Label labellong;
        private TextBox txtY;
        private Label labelY;
        private TextBox txtX;
        private Label labelX;
        private Button Btn_FitCanvasSize;
        private CheckBox cheKeepProportion;
        private Label txtRotationAngle;
        private ComboBox cmbRotationAngle;
        private Button btnAddCloudImage;
        private Panel panel1;
        private Panel panel2;
        private Label label8;
        private Label label10;
        private Button BtnBlackAndWhite;
        private Button BtnDefault;
        private Label label13;
        private CustomControls.ProgressBar proDefinition;
        private TextBox cmbPicturePath;
        /// <summary>
        /// Setting this restyles BtnDefault as selected when true, or unselected when false.
        /// </summary>
        bool Type
        {
            set
            {
                type = value;
                if (type == true)
                {
                    //默认样式
                    Switch(BtnDefault, NorviTraProperty.btnBacks, NorviTraProperty.btnBackn, 1);
                }
                else
                {
                    //默认样式
                    Switch(BtnDefault, NorviTraProperty.btnBacks, NorviTraProperty.btnFontBacks, 1);
                }
            }
            get { return type; }
        }

        private System.ComponentModel.IContainer components = null;

        public symeDexImageForm(NorviTraProperty tmpNorviTraProperty)
        {
            // The UI culture is set before InitializeComponent so that ApplyResources loads
            // strings for the configured language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            NorviTraProperty = tmpNorviTraProperty;
            ChangeLang();
        }

        /// <summary>
        /// The -= then += pairs keep each text box at most one TextChanged subscription, however
        /// often this runs.
        /// </summary>
        public void SetProperty(DrawToolLib.DrawImage dgb, Size drawAreaSize)
        {
            Text.Text = dgb.Name;
            DrawAreaSize = drawAreaSize;
            txtX.TextChanged -= Image_TextChanged;
            txtY.TextChanged -= Image_TextChanged;
            txtLong.TextChanged -= Image_TextChanged;
            txtWide.TextChanged -= Image_TextChanged;
            txtX.Text = dgb.Rectangle.X.ToString();
            txtY.Text = dgb.Rectangle.Y.ToString();
            txtLong.Text = dgb.Rectangle.Height.ToString();
            txtX.TextChanged += Image_TextChanged;
            txtY.TextChanged += Image_TextChanged;
            // When the image is locked, width and height handlers stay detached, so editing those
            // boxes sends nothing until an unlocked image is loaded.
            if (!dgb.Lock)
            {
                txtLong.TextChanged += Image_TextChanged;
                txtWide.TextChanged += Image_TextChanged;
            }
            // Width is assigned after the handlers are reattached, so for an unlocked image this
            // raises Image_TextChanged and sends the rectangle back through delegat.
            txtWide.Text = dgb.Rectangle.Width.ToString();
            cmbPicturePath.Text = dgb.ImageFilePath;
            // Angles map to list positions in steps of 90, e.g. 270 gives index 3; this raises
            // SelectedIndexChanged and so SetRotationAngle.
            cmbRotationAngle.SelectedIndex = dgb.AngleRound / 90;
            cheKeepProportion.Checked = dgb.KeepProportion;
            //显示模式
            if (dgb.ImageDisplayMode == 0)
            {
                // Calling the click handler with the button as sender restyles both buttons,
                // resizes panelStyle and also sends ImageDisplayMode back through delegat.
                Switch_Click(BtnDefault, null);
            }
            else
                Switch_Click(BtnBlackAndWhite, null);
            //清晰度
            proDefinition.SetMaxMinValue(255, 0);
            // Definition is shown on a 0 to 255 scale.
            proDefinition.Setvalue(dgb.Definition);
        }

        /// <summary>
        ///  按钮切换
        /// </summary>
        /// <param name="button"></param>
        /// <param name="back">背景颜色</param>
        /// <param name="fontBack">字体颜色</param>
        /// <param name="BorderSize">边框宽度</param>
        private void Switch(Button button, Color back, Color fontBack, int BorderSize)
        {
            button.BackColor = back;
            button.ForeColor = fontBack;
            button.FlatAppearance.BorderSize = BorderSize;
        }


        /// <summary>
        /// Tag "0" is the default mode with a 286-high style panel and Tag "1" is black and white
        /// with a 361-high panel; the tag's number is then sent as ImageDisplayMode.
        /// </summary>
        private void Switch_Click(object sender, EventArgs e)
        {
            Button button = (System.Windows.Forms.Button)sender;
            string tag = button.Tag.ToString();
            switch (tag)
            {
                case "0":
                    Switch(BtnDefault, NorviTraProperty.btnBacks, NorviTraProperty.btnBackn, 1);
                    Switch(BtnBlackAndWhite, NorviTraProperty.btnBacks, NorviTraProperty.btnFontBacks, 1);
                    panelStyle.Size = new System.Drawing.Size(234, 286);
                    break;
                case "1":
                    Switch(BtnBlackAndWhite, NorviTraProperty.btnBacks, NorviTraProperty.btnBackn, 1);
                    Switch(BtnDefault, NorviTraProperty.btnBacks, NorviTraProperty.btnFontBacks, 1);
                    panelStyle.Size = new System.Drawing.Size(234, 361);
                    break;
                default:
                    break;
            }
            if (tag != null) NorviTraProperty.delegat("ImageDisplayMode", int.Parse(tag));
        }
        /// <summary>
        /// Does nothing while any of the four boxes is empty, so clearing a box to retype it sends
        /// no update. Otherwise it builds x, y, width, height from all four boxes; e.g. 10, 20,
        /// 300, 150 gives Rectangle(10, 20, 300, 150), sent under the sender's Tag.
        /// </summary>
        private void Image_TextChanged(object sender, EventArgs e)
        {
            if (txtX.Text.Length < 1 || txtY.Text.Length < 1 || txtWide.Text.Length < 1 || txtLong.Text.Length < 1)
            {
                return;
            }
            else
            {
                int x = int.Parse(txtX.Text);
                int y = int.Parse(txtY.Text);
                int wide = int.Parse(txtWide.Text);
                int height = int.Parse(txtLong.Text);
                Rectangle rectangle = new Rectangle(x, y, wide, height);

                NorviTraProperty.delegat(((TextBox)sender).Tag.ToString(), rectangle);
            }
        }

      private void cmb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every key press as handled so typed characters never reach the control.
            e.Handled = true;  
        }

        /// <summary>
        /// Lets through only backspace and the digits 0 to 9.
        /// </summary>
        private void text_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                {
                    e.Handled = true;
                }
            }
        }
        private void btnAddLocalPictures_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = PublicLanguage._SelectPicture;
            ofd.Filter = PublicLanguage._AllSupportedImage;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    try
                    {
                        // The new size is written to the boxes before the explicit Rectangle call.
                        // Those writes may raise Image_TextChanged first, with only part of the
                        // size updated at that point.
                        Bitmap bm = new Bitmap(ofd.FileName);
                        int x = int.Parse(txtX.Text);
                        int y = int.Parse(txtY.Text);
                        txtWide.Text = bm.Width.ToString();
                        txtLong.Text = bm.Height.ToString();
                        Rectangle rectangle = new Rectangle(x, y, bm.Width, bm.Height);

                        NorviTraProperty.delegat("Rectangle", rectangle);
                        NorviTraProperty.delegat("Image", bm);
                        NorviTraProperty.delegat("ImageFilePath", ofd.FileName);
                    }
                    catch (Exception)
                    {
                        // Any failure while loading or parsing ends the handler without a message.
                        return;
                    }
                }
                catch (FileNotFoundException)
                {
                }
            }
        }
        private void Btn_FitCanvasSize_Click(object sender, EventArgs e)
        {
            // Places the image at the origin with the canvas size; a 400 by 300 canvas gives
            // Rectangle(0, 0, 400, 300).
            Rectangle rectangle = new Rectangle(0, 0, DrawAreaSize.Width, DrawAreaSize.Height);
            NorviTraProperty.delegat(((Button)sender).Tag.ToString(), rectangle);
        }

        private void cheKeepProportion_CheckedChanged(object sender, EventArgs e)
        {
            NorviTraProperty.delegat(cheKeepProportion.Tag.ToString(), cheKeepProportion.Checked);
            // While proportions are kept, the width and height boxes are disabled.
            txtWide.Enabled = txtLong.Enabled = !cheKeepProportion.Checked;
        }

        private void cmbRotationAngle_TextChanged(object sender, EventArgs e)
        {
            NorviTraProperty.SetRotationAngle(sender);
        }

        private void btnAddCloudImage_Click(object sender, EventArgs e)
        {
            // An empty cloud user id shows the log-in message instead of opening the dialog.
            if (PublicTool.HeplerClass.Post.CloudUserid != string.Empty)
            {
                using (CloudData dialog = new CloudData(PublicTool.HeplerClass.Post.CloudUserid))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;

                    dialog.Currentlang = Default._DefaultLanguage;
                    dialog.FileType = 1;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // A null from FileToBitmap makes bm.Width throw, and the catch below
                            // turns that into a silent return.
                            Bitmap bm = FileToBitmap(dialog.ReturnFilePath);
                            int x = int.Parse(txtX.Text);
                            int y = int.Parse(txtY.Text);
                            txtWide.Text = bm.Width.ToString();
                            txtLong.Text = bm.Height.ToString();
                            Rectangle rectangle = new Rectangle(x, y, bm.Width, bm.Height);

                            NorviTraProperty.delegat("Rectangle", rectangle);
                            NorviTraProperty.delegat("Image", bm);
                            NorviTraProperty.delegat("ImageFilePath", dialog.ReturnFilePath);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(PublicLanguage._PleaseLogIn);
            }
        }

        /// <summary>
        /// Reads the whole file into memory and closes the file before decoding. It then builds a
        /// second Bitmap from the decoded one, so the returned image no longer needs the stream
        /// disposed in finally. Returns null when the bytes cannot be decoded as an image.
        /// </summary>
        private Bitmap FileToBitmap(string fileName)
        {
            FileStream FS = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] Bytes = new byte[FS.Length];
            FS.Read(Bytes, 0, Bytes.Length);
            FS.Close();
            
            Stream stream = new MemoryStream(Bytes);
            stream.Read(Bytes, 0, Bytes.Length);
            // 设置当前流的位置为流的开始   
            stream.Seek(0, SeekOrigin.Begin);
            
            MemoryStream memstream = null;
            try
            {
                memstream = new MemoryStream(Bytes);
                return new Bitmap(new Bitmap(stream));
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            finally
            {
                stream?.Dispose();
                stream?.Close();
                memstream?.Dispose();
                memstream?.Close();
                FS?.Dispose();
                FS?.Close();
            }
        }

        /// <summary>
        /// 刷新语言
        /// </summary>
        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);
        }

        private void proDefinition_ZoomValueChanged(object sender, System.EventArgs e)
        {
            // The level is read from the control's Tag, which InitializeComponent sets to "128",
            // rather than from a value property.
            NorviTraProperty.delegat("Definition", int.Parse(proDefinition.Tag.ToString()));
        }

        /// <summary>
        /// Disposes the designer component container when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel's controls. Several Tags are the property names sent through delegat,
        /// such as Rectangle, KeepProportion and AngleRound, and the two display-mode buttons carry
        /// "0" and "1". txtX and txtY get only KeyPress here; their TextChanged handlers are
        /// attached in SetProperty.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symeDexImageForm));
            this.Text = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.panel1 = new Panel();
            this.panelDatabaseData = new Panel();
            this.btnAddCloudImage = new Button();
            this.btnAddLocalPictures = new Button();
            this.panelStyle = new Panel();
            this.cmbPicturePath = new TextBox();
            this.label13 = new Label();
            this.proDefinition = new CustomControls.ProgressBar();
            this.BtnBlackAndWhite = new Button();
            this.BtnDefault = new Button();
            this.label10 = new Label();
            this.cmbRotationAngle = new ComboBox();
            this.txtRotationAngle = new Label();
            this.cheKeepProportion = new CheckBox();
            this.Btn_FitCanvasSize = new Button();
            this.txtImagePath = new Label();
            this.panel2 = new Panel();
            this.panelPosition = new Panel();
            this.label8 = new Label();
            this.txtWide = new TextBox();
            this.labelwide = new Label();
            this.txtLong = new TextBox();
            this.labellong = new Label();
            this.txtY = new TextBox();
            this.labelY = new Label();
            this.txtX = new TextBox();
            this.labelX = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelDatabaseData.SuspendLayout();
            this.panelStyle.SuspendLayout();
            this.panelPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // Text
            // 
            this.Text.BackColor = Color.White;
            resources.ApplyResources(this.Text, "Text");
            this.Text.ForeColor = Color.FromArgb(83, 93, 108);
            this.Text.Name = "Text";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.Controls.Add(this.Text);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelDatabaseData);
            this.flowLayoutPanel1.Controls.Add(this.panelStyle);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelPosition);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(214, 220, 230);
            this.panel1.ForeColor = Color.FromArgb(228, 235, 243);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelDatabaseData
            // 
            this.panelDatabaseData.BackColor = Color.White;
            resources.ApplyResources(this.panelDatabaseData, "panelDatabaseData");
            this.panelDatabaseData.Controls.Add(this.btnAddCloudImage);
            this.panelDatabaseData.Controls.Add(this.btnAddLocalPictures);
            this.panelDatabaseData.Name = "panelDatabaseData";
            this.panelDatabaseData.Tag = "DatabaseData";
            // 
            // btnAddCloudImage
            // 
            this.btnAddCloudImage.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnAddCloudImage, "btnAddCloudImage");
            this.btnAddCloudImage.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnAddCloudImage.Name = "btnAddCloudImage";
            this.btnAddCloudImage.Tag = "Image";
            this.btnAddCloudImage.UseVisualStyleBackColor = true;
            this.btnAddCloudImage.Click += new EventHandler(this.btnAddCloudImage_Click);
            // 
            // btnAddLocalPictures
            // 
            this.btnAddLocalPictures.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnAddLocalPictures, "btnAddLocalPictures");
            this.btnAddLocalPictures.ForeColor = Color.FromArgb(26, 29, 33);
            this.btnAddLocalPictures.Name = "btnAddLocalPictures";
            this.btnAddLocalPictures.Tag = "Image";
            this.btnAddLocalPictures.UseVisualStyleBackColor = true;
            this.btnAddLocalPictures.Click += new EventHandler(this.btnAddLocalPictures_Click);
            // 
            // panelStyle
            // 
            this.panelStyle.BackColor = Color.White;
            resources.ApplyResources(this.panelStyle, "panelStyle");
            this.panelStyle.Controls.Add(this.cmbPicturePath);
            this.panelStyle.Controls.Add(this.label13);
            this.panelStyle.Controls.Add(this.proDefinition);
            this.panelStyle.Controls.Add(this.BtnBlackAndWhite);
            this.panelStyle.Controls.Add(this.BtnDefault);
            this.panelStyle.Controls.Add(this.label10);
            this.panelStyle.Controls.Add(this.cmbRotationAngle);
            this.panelStyle.Controls.Add(this.txtRotationAngle);
            this.panelStyle.Controls.Add(this.cheKeepProportion);
            this.panelStyle.Controls.Add(this.Btn_FitCanvasSize);
            this.panelStyle.Controls.Add(this.txtImagePath);
            this.panelStyle.Name = "panelStyle";
            // 
            // cmbPicturePath
            // 
            resources.ApplyResources(this.cmbPicturePath, "cmbPicturePath");
            this.cmbPicturePath.ForeColor = Color.FromArgb(26, 29, 33);
            this.cmbPicturePath.Name = "cmbPicturePath";
            this.cmbPicturePath.Tag = "Rectangle";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = Color.FromArgb(83, 93, 108);
            this.label13.Name = "label13";
            // 
            // proDefinition
            // 
            resources.ApplyResources(this.proDefinition, "proDefinition");
            this.proDefinition.ForeColor = Color.Black;
            this.proDefinition.Name = "proDefinition";
            this.proDefinition.Tag = "128";
            this.proDefinition.ZoomValueChanged += new CustomControls.ProgressBar.ZoomValueChangedEventHandler(this.proDefinition_ZoomValueChanged);
            // 
            // BtnBlackAndWhite
            // 
            this.BtnBlackAndWhite.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.BtnBlackAndWhite, "BtnBlackAndWhite");
            this.BtnBlackAndWhite.ForeColor = Color.FromArgb(83, 93, 108);
            this.BtnBlackAndWhite.Name = "BtnBlackAndWhite";
            this.BtnBlackAndWhite.Tag = "1";
            this.BtnBlackAndWhite.UseVisualStyleBackColor = false;
            this.BtnBlackAndWhite.Click += new EventHandler(this.Switch_Click);
            // 
            // BtnDefault
            // 
            this.BtnDefault.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.BtnDefault, "BtnDefault");
            this.BtnDefault.ForeColor = Color.FromArgb(83, 93, 108);
            this.BtnDefault.Name = "BtnDefault";
            this.BtnDefault.Tag = "0";
            this.BtnDefault.UseVisualStyleBackColor = false;
            this.BtnDefault.Click += new EventHandler(this.Switch_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = Color.FromArgb(83, 93, 108);
            this.label10.Name = "label10";
            // 
            // cmbRotationAngle
            // 
            this.cmbRotationAngle.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbRotationAngle, "cmbRotationAngle");
            this.cmbRotationAngle.ForeColor = Color.Black;
            this.cmbRotationAngle.FormattingEnabled = true;
            this.cmbRotationAngle.Items.AddRange(new object[] {
            resources.GetString("cmbRotationAngle.Items"),
            resources.GetString("cmbRotationAngle.Items1"),
            resources.GetString("cmbRotationAngle.Items2"),
            resources.GetString("cmbRotationAngle.Items3")});
            this.cmbRotationAngle.Name = "cmbRotationAngle";
            this.cmbRotationAngle.Tag = "AngleRound";
            this.cmbRotationAngle.SelectedIndexChanged += new EventHandler(this.cmbRotationAngle_TextChanged);
            // 
            // txtRotationAngle
            // 
            resources.ApplyResources(this.txtRotationAngle, "txtRotationAngle");
            this.txtRotationAngle.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtRotationAngle.Name = "txtRotationAngle";
            // 
            // cheKeepProportion
            // 
            resources.ApplyResources(this.cheKeepProportion, "cheKeepProportion");
            this.cheKeepProportion.ForeColor = Color.FromArgb(83, 93, 108);
            this.cheKeepProportion.Name = "cheKeepProportion";
            this.cheKeepProportion.Tag = "KeepProportion";
            this.cheKeepProportion.UseVisualStyleBackColor = true;
            this.cheKeepProportion.CheckedChanged += new EventHandler(this.cheKeepProportion_CheckedChanged);
            // 
            // Btn_FitCanvasSize
            // 
            this.Btn_FitCanvasSize.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.Btn_FitCanvasSize, "Btn_FitCanvasSize");
            this.Btn_FitCanvasSize.ForeColor = Color.FromArgb(26, 29, 33);
            this.Btn_FitCanvasSize.Name = "Btn_FitCanvasSize";
            this.Btn_FitCanvasSize.Tag = "Rectangle";
            this.Btn_FitCanvasSize.UseVisualStyleBackColor = false;
            this.Btn_FitCanvasSize.Click += new EventHandler(this.Btn_FitCanvasSize_Click);
            // 
            // txtImagePath
            // 
            resources.ApplyResources(this.txtImagePath, "txtImagePath");
            this.txtImagePath.ForeColor = Color.FromArgb(83, 93, 108);
            this.txtImagePath.Name = "txtImagePath";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(214, 220, 230);
            this.panel2.ForeColor = Color.FromArgb(228, 235, 243);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelPosition
            // 
            this.panelPosition.BackColor = Color.White;
            resources.ApplyResources(this.panelPosition, "panelPosition");
            this.panelPosition.Controls.Add(this.label8);
            this.panelPosition.Controls.Add(this.txtWide);
            this.panelPosition.Controls.Add(this.labelwide);
            this.panelPosition.Controls.Add(this.txtLong);
            this.panelPosition.Controls.Add(this.labellong);
            this.panelPosition.Controls.Add(this.txtY);
            this.panelPosition.Controls.Add(this.labelY);
            this.panelPosition.Controls.Add(this.txtX);
            this.panelPosition.Controls.Add(this.labelX);
            this.panelPosition.Name = "panelPosition";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = Color.FromArgb(83, 93, 108);
            this.label8.Name = "label8";
            // 
            // txtWide
            // 
            resources.ApplyResources(this.txtWide, "txtWide");
            this.txtWide.ForeColor = Color.FromArgb(26, 29, 33);
            this.txtWide.Name = "txtWide";
            this.txtWide.Tag = "Rectangle";
            this.txtWide.TextChanged += new EventHandler(this.Image_TextChanged);
            this.txtWide.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labelwide
            // 
            resources.ApplyResources(this.labelwide, "labelwide");
            this.labelwide.ForeColor = Color.FromArgb(123, 137, 161);
            this.labelwide.Name = "labelwide";
            // 
            // txtLong
            // 
            resources.ApplyResources(this.txtLong, "txtLong");
            this.txtLong.ForeColor = Color.FromArgb(26, 29, 33);
            this.txtLong.Name = "txtLong";
            this.txtLong.Tag = "Rectangle";
            this.txtLong.TextChanged += new EventHandler(this.Image_TextChanged);
            this.txtLong.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labellong
            // 
            resources.ApplyResources(this.labellong, "labellong");
            this.labellong.ForeColor = Color.FromArgb(123, 137, 161);
            this.labellong.Name = "labellong";
            // 
            // txtY
            // 
            resources.ApplyResources(this.txtY, "txtY");
            this.txtY.ForeColor = Color.FromArgb(26, 29, 33);
            this.txtY.Name = "txtY";
            this.txtY.Tag = "Rectangle";
            this.txtY.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labelY
            // 
            resources.ApplyResources(this.labelY, "labelY");
            this.labelY.ForeColor = Color.FromArgb(123, 137, 161);
            this.labelY.Name = "labelY";
            // 
            // txtX
            // 
            resources.ApplyResources(this.txtX, "txtX");
            this.txtX.ForeColor = Color.FromArgb(26, 29, 33);
            this.txtX.Name = "txtX";
            this.txtX.Tag = "Rectangle";
            this.txtX.KeyPress += new KeyPressEventHandler(this.text_KeyPress);
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.ForeColor = Color.FromArgb(123, 137, 161);
            this.labelX.Name = "labelX";
            // 
            // symeDexImageForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "symeDexImageForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelDatabaseData.ResumeLayout(false);
            this.panelStyle.ResumeLayout(false);
            this.panelStyle.PerformLayout();
            this.panelPosition.ResumeLayout(false);
            this.panelPosition.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
