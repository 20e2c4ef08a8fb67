/*
 * A dialog that either creates a user or edits an existing one. The parameterless constructor sets
 * up an empty form for a new user. The UserInfo constructor runs it first, then fills the boxes
 * from that user and locks the name. On OK a fresh UserInfo is built from the boxes and passed to
 * UserInfoBLL: as an insert when no user was given, or as an update that carries over the old ID.
 * Both buttons close the form.
 */
using System;
using System.Windows.Forms;
using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;

namespace NtripCaster
{
    /// <summary>
    /// 新增或修改一个用户；保存后由UserInfoBLL的事件更新用户列表。
    /// </summary>
    public partial class UserAddForm : Form
    {
        /// <summary>
        /// 修改的用户，新增时为null
        /// </summary>
        private UserInfo user;

        protected XMLCulture xmlCulture;

        /// <summary>
        /// 新增用户
        /// </summary>
        public UserAddForm()
        {
            InitializeComponent();
            xmlCulture = new XMLCulture();
        }

        /// <summary>
        /// 修改用户
        /// </summary>
        public UserAddForm(UserInfo user) : this()
        {
            this.user = user;
            tbxUserName.Text = user.UserName;
            // The list's update handler leaves the user name column as it is, so the name is not
            // edited here.
            tbxUserName.ReadOnly = true;
            tbxUserPassword.Text = user.UserPassword;
            tbxCompany.Text = user.Company;
            tbxContact.Text = user.Contact;
            tbxTelephone.Text = user.Telephone;
            dtpLimitTime.Value = user.LimitTime;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only an empty or all-blank name is refused. The name is stored untrimmed, so " ann "
            // keeps its spaces.
            if (tbxUserName.Text.Trim().Length == 0)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/UserInfo/UserNameEmpty"));
                return;
            }
            UserInfo userInfo = new UserInfo()
            {
                UserName = tbxUserName.Text,
                UserPassword = tbxUserPassword.Text,
                Company = tbxCompany.Text,
                Contact = tbxContact.Text,
                Telephone = tbxTelephone.Text,
                LimitTime = dtpLimitTime.Value
            };
            UserInfoBLL userInfoBLL = new UserInfoBLL();
            if (user == null)
            {
                userInfoBLL.InsertSingleUser(userInfo);
            }
            else
            {
                // The new object holds only the form's values, so the edited user's ID has to be
                // copied over for the update.
                userInfo.ID = user.ID;
                userInfoBLL.UpdateUserInfo(userInfo);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
