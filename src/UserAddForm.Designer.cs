namespace NtripCaster
{
    partial class UserAddForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAddForm));
            this.label1 = new System.Windows.Forms.Label();
            this.tbxUserName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxUserPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxCompany = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxContact = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxTelephone = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dtpLimitTime = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbxUserName
            // 
            resources.ApplyResources(this.tbxUserName, "tbxUserName");
            this.tbxUserName.Name = "tbxUserName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbxUserPassword
            // 
            resources.ApplyResources(this.tbxUserPassword, "tbxUserPassword");
            this.tbxUserPassword.Name = "tbxUserPassword";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbxCompany
            // 
            resources.ApplyResources(this.tbxCompany, "tbxCompany");
            this.tbxCompany.Name = "tbxCompany";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbxContact
            // 
            resources.ApplyResources(this.tbxContact, "tbxContact");
            this.tbxContact.Name = "tbxContact";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tbxTelephone
            // 
            resources.ApplyResources(this.tbxTelephone, "tbxTelephone");
            this.tbxTelephone.Name = "tbxTelephone";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // dtpLimitTime
            // 
            resources.ApplyResources(this.dtpLimitTime, "dtpLimitTime");
            this.dtpLimitTime.Name = "dtpLimitTime";
            this.dtpLimitTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // UserAddForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dtpLimitTime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbxTelephone);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbxContact);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbxCompany);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxUserPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxUserName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserAddForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxUserName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxUserPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxCompany;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxContact;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxTelephone;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dtpLimitTime;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
