namespace NtripCaster
{
    partial class ConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.mbUPort = new System.Windows.Forms.MaskedTextBox();
            this.mbWebPort = new System.Windows.Forms.MaskedTextBox();
            this.mbListenPort = new System.Windows.Forms.MaskedTextBox();
            this.lblIPFormat = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.mbIPAddress = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbStartAuthen = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.cbBoot = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.mbBaseTimeOut = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mbBasePassword = new System.Windows.Forms.MaskedTextBox();
            this.cbUseBasePassword = new System.Windows.Forms.CheckBox();
            this.btnConfigOk = new System.Windows.Forms.Button();
            this.btnConfigCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.mbUPort);
            this.groupBox1.Controls.Add(this.mbWebPort);
            this.groupBox1.Controls.Add(this.mbListenPort);
            this.groupBox1.Controls.Add(this.lblIPFormat);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.mbIPAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // mbUPort
            // 
            resources.ApplyResources(this.mbUPort, "mbUPort");
            this.mbUPort.Name = "mbUPort";
            // 
            // mbWebPort
            // 
            resources.ApplyResources(this.mbWebPort, "mbWebPort");
            this.mbWebPort.Name = "mbWebPort";
            // 
            // mbListenPort
            // 
            resources.ApplyResources(this.mbListenPort, "mbListenPort");
            this.mbListenPort.Name = "mbListenPort";
            // 
            // lblIPFormat
            // 
            resources.ApplyResources(this.lblIPFormat, "lblIPFormat");
            this.lblIPFormat.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.lblIPFormat.Name = "lblIPFormat";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // mbIPAddress
            // 
            resources.ApplyResources(this.mbIPAddress, "mbIPAddress");
            this.mbIPAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mbIPAddress.Name = "mbIPAddress";
            this.mbIPAddress.Validating += new System.ComponentModel.CancelEventHandler(this.mbIPAddress_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cbStartAuthen);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbStartAuthen
            // 
            resources.ApplyResources(this.cbStartAuthen, "cbStartAuthen");
            this.cbStartAuthen.Name = "cbStartAuthen";
            this.cbStartAuthen.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.cbAutoStart);
            this.groupBox4.Controls.Add(this.cbBoot);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // cbAutoStart
            // 
            resources.ApplyResources(this.cbAutoStart, "cbAutoStart");
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.UseVisualStyleBackColor = true;
            // 
            // cbBoot
            // 
            resources.ApplyResources(this.cbBoot, "cbBoot");
            this.cbBoot.Name = "cbBoot";
            this.cbBoot.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.mbBaseTimeOut);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.mbBasePassword);
            this.groupBox5.Controls.Add(this.cbUseBasePassword);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // mbBaseTimeOut
            // 
            resources.ApplyResources(this.mbBaseTimeOut, "mbBaseTimeOut");
            this.mbBaseTimeOut.Name = "mbBaseTimeOut";
            this.mbBaseTimeOut.ValidatingType = typeof(int);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // mbBasePassword
            // 
            resources.ApplyResources(this.mbBasePassword, "mbBasePassword");
            this.mbBasePassword.Name = "mbBasePassword";
            // 
            // cbUseBasePassword
            // 
            resources.ApplyResources(this.cbUseBasePassword, "cbUseBasePassword");
            this.cbUseBasePassword.Name = "cbUseBasePassword";
            this.cbUseBasePassword.UseVisualStyleBackColor = true;
            this.cbUseBasePassword.CheckedChanged += new System.EventHandler(this.cbUseBasePassword_CheckedChanged);
            // 
            // btnConfigOk
            // 
            resources.ApplyResources(this.btnConfigOk, "btnConfigOk");
            this.btnConfigOk.Name = "btnConfigOk";
            this.btnConfigOk.UseVisualStyleBackColor = true;
            this.btnConfigOk.Click += new System.EventHandler(this.btnConfigOk_Click);
            // 
            // btnConfigCancel
            // 
            resources.ApplyResources(this.btnConfigCancel, "btnConfigCancel");
            this.btnConfigCancel.Name = "btnConfigCancel";
            this.btnConfigCancel.UseVisualStyleBackColor = true;
            this.btnConfigCancel.Click += new System.EventHandler(this.btnConfigCancel_Click);
            // 
            // ConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnConfigCancel);
            this.Controls.Add(this.btnConfigOk);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox mbIPAddress;
        private System.Windows.Forms.CheckBox cbAutoStart;
        private System.Windows.Forms.CheckBox cbBoot;
        private System.Windows.Forms.CheckBox cbStartAuthen;
        private System.Windows.Forms.CheckBox cbUseBasePassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MaskedTextBox mbBasePassword;
        private System.Windows.Forms.Button btnConfigOk;
        private System.Windows.Forms.Button btnConfigCancel;
        private System.Windows.Forms.Label lblIPFormat;
        private System.Windows.Forms.MaskedTextBox mbBaseTimeOut;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox mbUPort;
        private System.Windows.Forms.MaskedTextBox mbWebPort;
        private System.Windows.Forms.MaskedTextBox mbListenPort;

    }
}
