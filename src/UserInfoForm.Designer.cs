namespace NtripCaster
{
    partial class UserInfoForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfoForm));
            this.label1 = new System.Windows.Forms.Label();
            this.lvUserInfoDetails = new System.Windows.Forms.ListView();
            this.lvsUserOrder = new System.Windows.Forms.ColumnHeader();
            this.lvsUserName = new System.Windows.Forms.ColumnHeader();
            this.lvsUserPassword = new System.Windows.Forms.ColumnHeader();
            this.lvsUserPartment = new System.Windows.Forms.ColumnHeader();
            this.lvsUserContact = new System.Windows.Forms.ColumnHeader();
            this.lvsUserCatNumber = new System.Windows.Forms.ColumnHeader();
            this.lvsUserEndTime = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxUserIndex = new System.Windows.Forms.TextBox();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.btnEditUserInfo = new System.Windows.Forms.Button();
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.btnExitUserManage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lvUserInfoDetails
            // 
            this.lvUserInfoDetails.CheckBoxes = true;
            this.lvUserInfoDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvsUserOrder,
            this.lvsUserName,
            this.lvsUserPassword,
            this.lvsUserPartment,
            this.lvsUserContact,
            this.lvsUserCatNumber,
            this.lvsUserEndTime});
            this.lvUserInfoDetails.GridLines = true;
            resources.ApplyResources(this.lvUserInfoDetails, "lvUserInfoDetails");
            this.lvUserInfoDetails.Name = "lvUserInfoDetails";
            this.lvUserInfoDetails.UseCompatibleStateImageBehavior = false;
            this.lvUserInfoDetails.View = System.Windows.Forms.View.Details;
            this.lvUserInfoDetails.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvUserInfoDetails_MouseDoubleClick);
            // 
            // lvsUserOrder
            // 
            resources.ApplyResources(this.lvsUserOrder, "lvsUserOrder");
            // 
            // lvsUserName
            // 
            resources.ApplyResources(this.lvsUserName, "lvsUserName");
            // 
            // lvsUserPassword
            // 
            resources.ApplyResources(this.lvsUserPassword, "lvsUserPassword");
            // 
            // lvsUserPartment
            // 
            resources.ApplyResources(this.lvsUserPartment, "lvsUserPartment");
            // 
            // lvsUserContact
            // 
            resources.ApplyResources(this.lvsUserContact, "lvsUserContact");
            // 
            // lvsUserCatNumber
            // 
            resources.ApplyResources(this.lvsUserCatNumber, "lvsUserCatNumber");
            // 
            // lvsUserEndTime
            // 
            resources.ApplyResources(this.lvsUserEndTime, "lvsUserEndTime");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbxUserIndex
            // 
            resources.ApplyResources(this.tbxUserIndex, "tbxUserIndex");
            this.tbxUserIndex.Name = "tbxUserIndex";
            this.tbxUserIndex.TextChanged += new System.EventHandler(this.tbxUserIndex_TextChanged);
            // 
            // btnAddUser
            // 
            resources.ApplyResources(this.btnAddUser, "btnAddUser");
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // btnEditUserInfo
            // 
            resources.ApplyResources(this.btnEditUserInfo, "btnEditUserInfo");
            this.btnEditUserInfo.Name = "btnEditUserInfo";
            this.btnEditUserInfo.UseVisualStyleBackColor = true;
            this.btnEditUserInfo.Click += new System.EventHandler(this.btnEditUserInfo_Click);
            // 
            // btnDeleteUser
            // 
            resources.ApplyResources(this.btnDeleteUser, "btnDeleteUser");
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.UseVisualStyleBackColor = true;
            this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // btnExitUserManage
            // 
            resources.ApplyResources(this.btnExitUserManage, "btnExitUserManage");
            this.btnExitUserManage.Name = "btnExitUserManage";
            this.btnExitUserManage.UseVisualStyleBackColor = true;
            this.btnExitUserManage.Click += new System.EventHandler(this.btnExitUserManage_Click);
            // 
            // UserInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExitUserManage);
            this.Controls.Add(this.btnDeleteUser);
            this.Controls.Add(this.btnEditUserInfo);
            this.Controls.Add(this.btnAddUser);
            this.Controls.Add(this.tbxUserIndex);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvUserInfoDetails);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserInfoForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvUserInfoDetails;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxUserIndex;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.Button btnEditUserInfo;
        private System.Windows.Forms.Button btnDeleteUser;
        private System.Windows.Forms.Button btnExitUserManage;
        private System.Windows.Forms.ColumnHeader lvsUserOrder;
        private System.Windows.Forms.ColumnHeader lvsUserName;
        private System.Windows.Forms.ColumnHeader lvsUserPassword;
        private System.Windows.Forms.ColumnHeader lvsUserPartment;
        private System.Windows.Forms.ColumnHeader lvsUserContact;
        private System.Windows.Forms.ColumnHeader lvsUserCatNumber;
        private System.Windows.Forms.ColumnHeader lvsUserEndTime;
    }
}
