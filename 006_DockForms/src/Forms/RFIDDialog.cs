#region using

using DrawToolLib.Componet;
using MultiLingual;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DockForms.Forms
{
    /// <summary>
    /// Edits the access settings of an RFID element: whether protocol control applies and, if so,
    /// whether the protocol control word is written with the EPC. The dialog works on a copy;
    /// RFID holds the edited settings after OK.
    /// </summary>
    public class RFIDDialog : Form
    {
        private CheckBox cheProtocolControl;
        private Label labelProtocolControl;
        private ComboBox cmbProtocolControl;
        private Button btnOK;
        private Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        public RFIDDialog(ComRFID rfid)
        {
            // Set before InitializeComponent so that ApplyResources loads the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            Localization.RefreshFormLanguage(this);
            // The dialog edits a new object, so Cancel leaves the caller's rfid as it was.
            RFID = new ComRFID();
            // With a null rfid the dialog shows a new ComRFID's defaults.
            if (rfid != null)
            {
                RFID.CheProtocolControl = rfid.CheProtocolControl;
                RFID.ProtocolControl = rfid.ProtocolControl;
                // DataPosition is not edited here; it only passes through to RFID.
                RFID.DataPosition = rfid.DataPosition;
            }
            cheProtocolControl.Checked = RFID.CheProtocolControl;
            // Item 0 writes the protocol control word (ProtocolControl 0), item 1 leaves it.
            cmbProtocolControl.SelectedIndex = RFID.ProtocolControl == 0 ? 0 : 1;
            // The choice can only be edited while protocol control is checked.
            cmbProtocolControl.Enabled = cheProtocolControl.Checked;
        }

        public ComRFID RFID { get; private set; }

        private void cheProtocolControl_CheckedChanged(object sender, EventArgs e)
        {
            cmbProtocolControl.Enabled = cheProtocolControl.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RFID.CheProtocolControl = cheProtocolControl.Checked;
            // The item index is stored as the value. A stored value other than 0 shows as item 1
            // and is saved as 1 on OK.
            RFID.ProtocolControl = cmbProtocolControl.SelectedIndex;
            DialogResult = DialogResult.OK;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RFIDDialog));
            this.cheProtocolControl = new CheckBox();
            this.labelProtocolControl = new Label();
            this.cmbProtocolControl = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cheProtocolControl
            // 
            resources.ApplyResources(this.cheProtocolControl, "cheProtocolControl");
            this.cheProtocolControl.ForeColor = Color.FromArgb(83, 93, 108);
            this.cheProtocolControl.Name = "cheProtocolControl";
            this.cheProtocolControl.UseVisualStyleBackColor = true;
            this.cheProtocolControl.CheckedChanged += new EventHandler(this.cheProtocolControl_CheckedChanged);
            // 
            // labelProtocolControl
            // 
            resources.ApplyResources(this.labelProtocolControl, "labelProtocolControl");
            this.labelProtocolControl.ForeColor = Color.FromArgb(83, 93, 108);
            this.labelProtocolControl.Name = "labelProtocolControl";
            // 
            // cmbProtocolControl
            // 
            this.cmbProtocolControl.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbProtocolControl, "cmbProtocolControl");
            this.cmbProtocolControl.FormattingEnabled = true;
            this.cmbProtocolControl.Items.AddRange(new object[] {
            resources.GetString("cmbProtocolControl.Items"),
            resources.GetString("cmbProtocolControl.Items1")});
            this.cmbProtocolControl.Name = "cmbProtocolControl";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RFIDDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.White;
            this.Controls.Add(this.cheProtocolControl);
            this.Controls.Add(this.labelProtocolControl);
            this.Controls.Add(this.cmbProtocolControl);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RFIDDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
