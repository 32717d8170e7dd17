namespace SignInEmail.Forms
{
    partial class EmailFormResetPassword
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailFormResetPassword));
            this.BtnSure = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnReturn = new System.Windows.Forms.Button();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.TxtDuplicatepassword = new System.Windows.Forms.TextBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.TxtPassword = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.BtnGetVerificationCode = new System.Windows.Forms.Button();
            this.TxtVerificationCode = new System.Windows.Forms.TextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.TxtPhoneNumber = new System.Windows.Forms.TextBox();
            this.CloseWindow = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel10.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnSure
            // 
            this.BtnSure.BackColor = System.Drawing.Color.FromArgb(199, 0, 10);
            this.BtnSure.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.BtnSure, "BtnSure");
            this.BtnSure.ForeColor = System.Drawing.Color.White;
            this.BtnSure.Name = "BtnSure";
            this.BtnSure.UseVisualStyleBackColor = false;
            this.BtnSure.Click += new System.EventHandler(this.BtnRegister_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // BtnReturn
            // 
            this.BtnReturn.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnReturn.FlatAppearance.BorderSize = 0;
            this.BtnReturn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnReturn, "BtnReturn");
            this.BtnReturn.Name = "BtnReturn";
            this.BtnReturn.UseVisualStyleBackColor = true;
            this.BtnReturn.Click += new System.EventHandler(this.BtnReturn_Click);
            // 
            // panel10
            // 
            this.panel10.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_ComBg;
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Controls.Add(this.panel9);
            this.panel10.Controls.Add(this.TxtDuplicatepassword);
            this.panel10.Name = "panel10";
            // 
            // panel9
            // 
            this.panel9.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_Password;
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // TxtDuplicatepassword
            // 
            this.TxtDuplicatepassword.BackColor = System.Drawing.Color.White;
            this.TxtDuplicatepassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.TxtDuplicatepassword, "TxtDuplicatepassword");
            this.TxtDuplicatepassword.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.TxtDuplicatepassword.Name = "TxtDuplicatepassword";
            this.TxtDuplicatepassword.Click += new System.EventHandler(this.TxtDuplicatepassword_Click);
            this.TxtDuplicatepassword.TextChanged += new System.EventHandler(this.TxtDuplicatepassword_TextChanged);
            this.TxtDuplicatepassword.Enter += new System.EventHandler(this.Txt_Enter);
            this.TxtDuplicatepassword.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // panel8
            // 
            this.panel8.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_ComBg;
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.panel2);
            this.panel8.Controls.Add(this.TxtPassword);
            this.panel8.Name = "panel8";
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_Password;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // TxtPassword
            // 
            this.TxtPassword.BackColor = System.Drawing.Color.White;
            this.TxtPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.TxtPassword, "TxtPassword");
            this.TxtPassword.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.TxtPassword.Name = "TxtPassword";
            this.TxtPassword.Click += new System.EventHandler(this.TxtPassword_Click);
            this.TxtPassword.TextChanged += new System.EventHandler(this.TxtPassword_TextChanged);
            this.TxtPassword.Enter += new System.EventHandler(this.Txt_Enter);
            this.TxtPassword.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // panel6
            // 
            this.panel6.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_ComBg;
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Controls.Add(this.BtnGetVerificationCode);
            this.panel6.Controls.Add(this.TxtVerificationCode);
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Name = "panel6";
            // 
            // BtnGetVerificationCode
            // 
            this.BtnGetVerificationCode.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnGetVerificationCode.FlatAppearance.BorderSize = 0;
            this.BtnGetVerificationCode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnGetVerificationCode, "BtnGetVerificationCode");
            this.BtnGetVerificationCode.Name = "BtnGetVerificationCode";
            this.BtnGetVerificationCode.Tag = "true";
            this.BtnGetVerificationCode.UseVisualStyleBackColor = true;
            this.BtnGetVerificationCode.Click += new System.EventHandler(this.BtnGetVerificationCode_Click);
            // 
            // TxtVerificationCode
            // 
            this.TxtVerificationCode.BackColor = System.Drawing.Color.White;
            this.TxtVerificationCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.TxtVerificationCode, "TxtVerificationCode");
            this.TxtVerificationCode.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.TxtVerificationCode.Name = "TxtVerificationCode";
            this.TxtVerificationCode.Click += new System.EventHandler(this.TxtVerificationCode_Click);
            this.TxtVerificationCode.TextChanged += new System.EventHandler(this.TxtVerificationCode_TextChanged);
            this.TxtVerificationCode.Enter += new System.EventHandler(this.Txt_Enter);
            this.TxtVerificationCode.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // panel7
            // 
            this.panel7.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_VerificationCode;
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_ComBg;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.TxtPhoneNumber);
            this.panel3.Name = "panel3";
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_Phone;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // TxtPhoneNumber
            // 
            this.TxtPhoneNumber.BackColor = System.Drawing.Color.White;
            this.TxtPhoneNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.TxtPhoneNumber, "TxtPhoneNumber");
            this.TxtPhoneNumber.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.TxtPhoneNumber.Name = "TxtPhoneNumber";
            this.TxtPhoneNumber.Click += new System.EventHandler(this.TxtPhoneNumber_Click);
            this.TxtPhoneNumber.Enter += new System.EventHandler(this.Txt_Enter);
            this.TxtPhoneNumber.Leave += new System.EventHandler(this.Txt_Leave);
            // 
            // CloseWindow
            // 
            this.CloseWindow.BackgroundImage = global::NorviTra.Properties.Resources.SignIn_Close_n;
            resources.ApplyResources(this.CloseWindow, "CloseWindow");
            this.CloseWindow.Name = "CloseWindow";
            this.CloseWindow.Click += new System.EventHandler(this.CloseWindow_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BtnReturn);
            this.panel1.Controls.Add(this.CloseWindow);
            this.panel1.Controls.Add(this.BtnSure);
            this.panel1.Controls.Add(this.panel10);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel8);
            this.panel1.Controls.Add(this.panel6);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // EmailFormResetPassword
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(129, 146, 178);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "EmailFormResetPassword";
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel CloseWindow;
        private System.Windows.Forms.TextBox TxtPassword;
        private System.Windows.Forms.TextBox TxtPhoneNumber;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button BtnSure;
        private System.Windows.Forms.TextBox TxtDuplicatepassword;
        private System.Windows.Forms.Button BtnGetVerificationCode;
        private System.Windows.Forms.TextBox TxtVerificationCode;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnReturn;
        private System.Windows.Forms.Panel panel1;
    }
}
