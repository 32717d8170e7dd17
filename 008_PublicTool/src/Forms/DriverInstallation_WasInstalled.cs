/*
 * Displays one installed printer driver as a row: its model, state, version and description, with
 * buttons to update it from a download and to uninstall it through a native library. Each of the
 * four display properties stores its value in a backing field and copies it into a label. Update
 * and uninstall run on a background Task and use Invoke to send label and button changes back to
 * the UI thread. Each one disables its button until it has finished. Before uninstalling, the code
 * checks the model name against the installed printers reported by System.Drawing.Printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PublicTool.HeplerClass;
using CustomControls.CYK;


namespace PublicTool.Forms
{
    public class DriverInstallation_WasInstalled : UserControl
    {
        /// <summary>
        /// Besides being displayed, this is the printer name passed to UnInstallDriver and matched
        /// against the installed printer names.
        /// </summary>
        private string model;

        public string Model
        {
            get { return model; }
            set { model = value; TxtModel.Text = model; }
        }

        private string state;

        public string State
        {
            get { return state; }
            set { state = value; TxtState.Text = state; }
        }

        private string version;

        public string Version
        {
            get { return version; }
            set { version = value;TxtVersion.Text = version; }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set { description = value;TxtDescription.Text = description; }
        }

        /// <summary>
        /// Download address; its last three characters decide whether DownloadInstall uses the zip
        /// path or the executable path.
        /// </summary>
        public string Url;

        public string SilentUrl;

        /// <summary>
        /// Native export taking a printer name; Unload treats a return of 0 as success, and any
        /// other value triggers a recheck of the installed printers.
        /// </summary>
        [DllImport("DriverUninstall.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UnInstallDriver(String printername);
        private Button BtnRenew;
        private Panel panel3;
        private Label TxtModel;
        private Label TxtState;
        private Label TxtVersion;
        private Label TxtDescription;
        private Button BtnUnload;

        private System.ComponentModel.IContainer components = null;

        public DriverInstallation_WasInstalled()
        {
            InitializeComponent();
            MultiLingual.Localization.RefreshFormLanguage(this);//刷新窗体语言
        }

        /// <summary>
        /// Proceeds only when the sender's Tag converts to boolean true, which the designer sets as
        /// "true"; a null or non-boolean Tag throws into the empty catch.
        /// </summary>
        private void BtnInstall_Click(object sender, EventArgs e)
        {
            BtnRenew.Enabled = false;
            Button but = sender as Button;
            try
            {
                if (Convert.ToBoolean(but.Tag.ToString()))
                {
                    TxtState.Text = MultiLingual.PublicLanguage._Installing;
                    // DownloadInstall runs off the UI thread, so every control change inside it
                    // has to go through Invoke.
                    Task thr = new Task(() => DownloadInstall(but));
                    thr.Start();
                }
            }
            catch
            {
                
            }
        }

        private void DownloadInstall(Button but)
        {
            try
            {
                bool bo;
                // Compares the last three characters case-sensitively: "driver.zip" goes to
                // HttpDownload, while anything else, including "ZIP", goes to HttpDownloadExe. A
                // null Url, or one shorter than three characters, throws into the catch, which
                // shows failure.
                if (Url.Substring(Url.Length - 3,3) == "zip") {
                    bo = PublicTool.HeplerClass.HttpDown.HttpDownload(Url);
                } else
                    bo = PublicTool.HeplerClass.HttpDown.HttpDownloadExe(Url);
                Action<string> ac = (x) =>
                {
                    if (!bo)
                    {
                        TxtState.Text = MultiLingual.PublicLanguage._InstallationFailed;
                    }
                    else
                    {
                        TxtState.Text = MultiLingual.PublicLanguage._InstallationSuccessful;
                    }
                };
                Invoke(ac, "");
            }
            catch
            {
                Invoke((Action)(() => TxtState.Text = MultiLingual.PublicLanguage._InstallationFailed));
            }
            // Runs after both the success path and the catch, so the update button is re-enabled
            // whatever the outcome.
            Invoke((Action)(() => BtnRenew.Enabled = true));
        }

        private void BtnUnload_Click(object sender, EventArgs e)
        {
            // List.Contains uses exact, case-sensitive string equality, so the model must match an
            // installed printer name character for character or the click does nothing.
            List<String> localPrinters = InitLocalprinter();
            if (!localPrinters.Contains(model))
            {
                return;
            }

            BtnUnload.Enabled = false;
            TxtState.Text = MultiLingual.PublicLanguage._Uninstalling;
            Task thr = new Task(() => Unload());
            thr.Start();
        }

        private void Unload()
        {
            try
            {
                // On the task thread InvokeRequired is true once the control's handle exists, so
                // the native call runs there and only the label update is marshalled back.
                if (BtnUnload.InvokeRequired) {
                    int Result = UnInstallDriver(model);
                    Action<string>ac = (x) =>
                    {
                        if (Result == 0)
                        {
                            TxtState.Text = MultiLingual.PublicLanguage._UninstallSuccessful;
                        }
                        else
                        {
                            // For a nonzero result, the final text depends on re-reading the
                            // printer list; if the model is still present, the failure text is
                            // shown and the lambda returns early.
                            TxtState.Text = MultiLingual.PublicLanguage._UninstallSuccessful;
                            List<String> localPrinters = InitLocalprinter();
                            foreach (String _s in localPrinters)
                            {
                                if (_s == model)
                                {
                                    TxtState.Text = MultiLingual.PublicLanguage._UninstallFailed;
                                    return;
                                }
                                TxtState.Text = MultiLingual.PublicLanguage._Uninstalled;
                            }
                        }
                    };
                    Invoke(ac, "");
                }
                else
                {
                    TxtState.Text = MultiLingual.PublicLanguage._Uninstalled;
                }
            }
            catch
            {
                Invoke((Action)(() => TxtState.Text = MultiLingual.PublicLanguage._UninstallFailed));
            }
            // Re-enables the uninstall button after every outcome, including an exception.
            Invoke((Action)(() => BtnUnload.Enabled = true));
        }

        /// <summary>
        /// Returns the fresh list built by GetLocalPrinters.
        /// </summary>
        public static List<string> InitLocalprinter()
        {
            List<string> localPrinters = GetLocalPrinters();
            return localPrinters;
        }

        /// <summary>
        /// 获取本机打印机列表
        /// </summary>
        public static List<string> GetLocalPrinters()
        {
            // A new list is built on each call by enumerating installed printer names; it is empty
            // if no printers are installed.
            List<string> printers = new List<string>();
            foreach (string _s in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                printers.Add(_s);
            }
            return printers;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnRenew = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.TxtModel = new System.Windows.Forms.Label();
            this.TxtState = new System.Windows.Forms.Label();
            this.TxtVersion = new System.Windows.Forms.Label();
            this.TxtDescription = new System.Windows.Forms.Label();
            this.BtnUnload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnRenew
            // 
            this.BtnRenew.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.BtnRenew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnRenew.ForeColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.BtnRenew.Location = new System.Drawing.Point(568, 13);
            this.BtnRenew.Name = "BtnRenew";
            this.BtnRenew.Size = new System.Drawing.Size(60, 25);
            this.BtnRenew.TabIndex = 10;
            this.BtnRenew.Tag = "true";
            this.BtnRenew.Text = "更新";
            this.BtnRenew.UseVisualStyleBackColor = true;
            this.BtnRenew.Click += new System.EventHandler(this.BtnInstall_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(151, 151, 151);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(714, 1);
            this.panel3.TabIndex = 6;
            // 
            // TxtModel
            // 
            this.TxtModel.Font = new System.Drawing.Font("Arial", 9F);
            this.TxtModel.Location = new System.Drawing.Point(10, 0);
            this.TxtModel.Name = "TxtModel";
            this.TxtModel.Size = new System.Drawing.Size(150, 50);
            this.TxtModel.TabIndex = 1;
            this.TxtModel.Text = "HM-A300";
            this.TxtModel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtState
            // 
            this.TxtState.Font = new System.Drawing.Font("Arial", 9F);
            this.TxtState.Location = new System.Drawing.Point(181, 0);
            this.TxtState.Name = "TxtState";
            this.TxtState.Size = new System.Drawing.Size(90, 48);
            this.TxtState.TabIndex = 13;
            this.TxtState.Text = "安装中......";
            this.TxtState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtVersion
            // 
            this.TxtVersion.Font = new System.Drawing.Font("Arial", 9F);
            this.TxtVersion.Location = new System.Drawing.Point(277, 14);
            this.TxtVersion.Name = "TxtVersion";
            this.TxtVersion.Size = new System.Drawing.Size(140, 23);
            this.TxtVersion.TabIndex = 14;
            this.TxtVersion.Text = "V01.00.01";
            this.TxtVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtDescription
            // 
            this.TxtDescription.Font = new System.Drawing.Font("Arial", 9F);
            this.TxtDescription.Location = new System.Drawing.Point(417, 0);
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.Size = new System.Drawing.Size(150, 48);
            this.TxtDescription.TabIndex = 15;
            this.TxtDescription.Text = "描述信息";
            this.TxtDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnUnload
            // 
            this.BtnUnload.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(129, 146, 178);
            this.BtnUnload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnUnload.ForeColor = System.Drawing.Color.FromArgb(0, 53, 145);
            this.BtnUnload.Location = new System.Drawing.Point(638, 13);
            this.BtnUnload.Name = "BtnUnload";
            this.BtnUnload.Size = new System.Drawing.Size(60, 25);
            this.BtnUnload.TabIndex = 16;
            this.BtnUnload.Tag = "true";
            this.BtnUnload.Text = "卸载";
            this.BtnUnload.UseVisualStyleBackColor = true;
            this.BtnUnload.Click += new System.EventHandler(this.BtnUnload_Click);
            // 
            // DriverInstallation_WasInstalled
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.BtnUnload);
            this.Controls.Add(this.TxtDescription);
            this.Controls.Add(this.TxtVersion);
            this.Controls.Add(this.TxtState);
            this.Controls.Add(this.BtnRenew);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.TxtModel);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DriverInstallation_WasInstalled";
            this.Size = new System.Drawing.Size(714, 50);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
