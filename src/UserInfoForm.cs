/*
 * Shows the user table in a list view and sends add, edit, delete and prefix-search requests to
 * UserInfoBLL. Results do not come back as return values. UserInfoBLL raises static events, and
 * this form's handlers rebuild, append, update or remove rows, first re-invoking themselves on the
 * UI thread when called from another thread. Each row's Name holds the user ID as text, and the
 * update and delete handlers match rows on that key. Adding and editing open a UserAddForm owned
 * by this form. The handlers are attached in the constructor and detached in OnClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NtripCaster.BLL;
using NtripCaster.Interface;
using NtripCaster.DBEntitySQLite;

namespace NtripCaster
{
    /// <summary>
    /// Client information managering form.
    /// Feature include: 
    /// 1. Add/Edit/Delete Single User.
    /// 2. Delete user by checking checkbox.
    /// 3. Searching users by prefix.
    /// </summary>
    public partial class UserInfoForm : Form
    {
        /// <summary>
        /// Looks up the user-facing message texts by XPath, such as /Document/UserInfo/OneUser.
        /// </summary>
        protected XMLCulture xmlCulture;

        /// <summary>
        /// Has the same signature as the four event handlers, so each handler can wrap itself and
        /// be run again through Invoke on the UI thread.
        /// </summary>
        public delegate void UpdateUserInfoDetails(object o);

        public UserInfoForm()
        {
            InitializeComponent();

            //add event handle when render view data.
            InitialEventHandler();

            // The handlers are attached first, so a result raised for SelectAllUser reaches
            // UserSearchedUpdate and fills the list.
            InitialViewData();

            // A click on any column selects the whole row, so a double-click anywhere in a row
            // opens it for editing.
            lvUserInfoDetails.FullRowSelect = true;

            xmlCulture = new XMLCulture();
        }

		public void InitialEventHandler()
		{
            // The handlers are static events, so every form instance adds itself and OnClosing
            // removes it again.
            UserInfoBLL.AllSearchedHandler += new UserInfoBLL.UserSearched(UserSearchedUpdate);
			UserInfoBLL.InsertedHandler += new UserInfoBLL.UserInserted(UserInsertedUpdate);
			UserInfoBLL.UpdatedHandler += new UserInfoBLL.UserUpdated(UserUpdated);
			UserInfoBLL.DeletedHandler += new UserInfoBLL.UserDeleted(UserDeleteUpdate);
		}

		/// <summary>
		/// User load the UserManager form, list all user immediately.
		/// </summary>
		public void InitialViewData()
		{
			UserInfoBLL userInfoBLL = new UserInfoBLL();
			userInfoBLL.SelectAllUser();
		}

		/// <summary>
		/// Update ListView data when updated user information.
		/// </summary>
		/// <param name="o"></param>
		public void UserUpdated(object o)
		{
			// The argument is expected to be a List<UserInfo>. After the Invoke below, the cast is
			// done again on the UI thread.
			List<DBEntitySQLite.UserInfo> list = o as List<DBEntitySQLite.UserInfo>;

			//when call from the otherthread
			if (lvUserInfoDetails.InvokeRequired)
			{
				UpdateUserInfoDetails uUserInfoDetails = new UpdateUserInfoDetails(UserUpdated);
				// Invoke blocks the calling thread until the UI thread has run this method with
				// the same argument. The return keeps the off-thread call from touching the
				// control.
				this.Invoke(uUserInfoDetails, o);
				return;
			}

			// Every updated user is compared against every row by its ID key, so the cost grows
			// with rows times users. The user-name column (index 1) keeps its old text.
			foreach (DBEntitySQLite.UserInfo userInfo in list)
			{
				foreach (ListViewItem item in this.lvUserInfoDetails.Items)
				{
					if (item.Name.Equals(userInfo.ID.ToString()))
					{
						item.SubItems[0].Text = userInfo.ID.ToString();
						item.SubItems[2].Text = userInfo.UserPassword;
						item.SubItems[3].Text = userInfo.Company;
						item.SubItems[4].Text = userInfo.Contact;
						item.SubItems[5].Text = userInfo.Telephone;
						item.SubItems[6].Text = userInfo.LimitTime.ToString();
					}
				}
			}
		}

        /// <summary>
        /// searched user ListView Update
        /// </summary>
        /// <param name="o"></param>
        public void UserSearchedUpdate(object o)
        {
            List<DBEntitySQLite.UserInfo> list = o as List<DBEntitySQLite.UserInfo>;
            if (lvUserInfoDetails.InvokeRequired)
            {
                UpdateUserInfoDetails uUserInfoDetails = new UpdateUserInfoDetails(UserSearchedUpdate);
                this.Invoke(uUserInfoDetails, o);
                return;
            }
            // A search result replaces the whole list, so the rows show only the latest search.
            this.lvUserInfoDetails.Items.Clear();
            foreach (DBEntitySQLite.UserInfo userInfo in list)
            {
                // This column order must match the designer's columns and the indices that
                // GetUserInfo and UserUpdated read: ID, name, password, company, contact,
                // telephone, limit time.
                ListViewItem item = new ListViewItem(new string[] {userInfo.ID.ToString(),
                    userInfo.UserName,userInfo.UserPassword,
                    userInfo.Company,userInfo.Contact,userInfo.Telephone,userInfo.LimitTime.ToString()});
                item.Name = userInfo.ID.ToString();
                this.lvUserInfoDetails.Items.Add(item);
            }
        }
        /// <summary>
        /// Update ListView data when insert user information complete.
        /// </summary>
        /// <param name="o"></param>
        public void UserInsertedUpdate(object o)
        {
            List<DBEntitySQLite.UserInfo> list = o as List<DBEntitySQLite.UserInfo>;

            //when call from the otherthread
            if (lvUserInfoDetails.InvokeRequired)
            {
                UpdateUserInfoDetails uUserInfoDetails = new UpdateUserInfoDetails(UserInsertedUpdate);
                this.Invoke(uUserInfoDetails, o);
                return;
            }

            // Inserted users are appended, and the rows already shown are kept.
            foreach (DBEntitySQLite.UserInfo userInfo in list)
            {
                ListViewItem item = new ListViewItem(new string[] {userInfo.ID.ToString(),
                    userInfo.UserName,userInfo.UserPassword,
                    userInfo.Company,userInfo.Contact,userInfo.Telephone,userInfo.LimitTime.ToString()});
                item.Name = userInfo.ID.ToString();
                this.lvUserInfoDetails.Items.Add(item);
            }
        }

        /// <summary>
        /// Update ListView data after deleted some users.
        /// </summary>
        /// <param name="o"></param>
        public void UserDeleteUpdate(object o)
        {
            List<IDBGetWriteStr> list = o as List<IDBGetWriteStr>;

            //when call from the otherthread
            if (lvUserInfoDetails.InvokeRequired)
            {
                UpdateUserInfoDetails uUserInfoDetails = new UpdateUserInfoDetails(UserDeleteUpdate);
                this.Invoke(uUserInfoDetails, o);
                return;
            }

            // Each element is cast to UserInfo, and only its ID is read to find the row by key.
            foreach (DBEntitySQLite.UserInfo userInfo in list)
            {
                this.lvUserInfoDetails.Items.RemoveByKey(userInfo.ID.ToString());
            }
        }

        private void btnAddUser_Click(object sender, EventArgs e)
        {
            // The form opens modeless, so this list stays usable while it is open.
            UserAddForm FrmUser = new UserAddForm();
            FrmUser.Owner = this;
            FrmUser.Show();
        }

        /// <summary>
        /// Get selected user.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private UserInfo GetUserInfo(ListViewItem item)
        {
            // Rebuilds the user from the row's text. LimitTime was written with DateTime.ToString
            // and is read back with DateTime.Parse, both in the current culture. The ID column
            // must hold an integer string, as the row builders write it.
            return new UserInfo()
            {
                ID = int.Parse(item.SubItems[0].Text),
                UserName = item.SubItems[1].Text,
                UserPassword = item.SubItems[2].Text,
                Company = item.SubItems[3].Text,
                Contact = item.SubItems[4].Text,
                Telephone = item.SubItems[5].Text,
                LimitTime = DateTime.Parse(item.SubItems[6].Text)
            };

        }


        /// <summary>
        /// Updaate user Information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditUserInfo_Click(object sender, EventArgs e)
        {
            // Editing follows the check boxes, not the selection, and exactly one row must be
            // checked. With three rows checked, the message is shown on reaching the second and no
            // edit form opens.
            int nCheckedCount = 0;
            UserInfo user = null;
            foreach (ListViewItem item in lvUserInfoDetails.Items)
            {
                if (item.Checked)
                {
                    nCheckedCount++;
                    if (nCheckedCount > 1)
                    {
                        MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/UserInfo/OneUser"));
                        return;
                    }
                    else
                    {
                        user = GetUserInfo(item);
                    }
                }
            }

            if (nCheckedCount == 0)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/UserInfo/SelectUsers"));
                return;
            }

            UserAddForm FrmUser = new UserAddForm(user);
            FrmUser.Owner = this;
            FrmUser.Show(this);
        }

        /// <summary>
        /// Delete selected users.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            // Only the ID of each checked row is set, and the ID is all that UserDeleteUpdate
            // reads back.
            List<IDBGetWriteStr> userIDList = new List<IDBGetWriteStr>();
            foreach (ListViewItem item in lvUserInfoDetails.Items)
            {
                if (item.Checked)
                {
                    UserInfo user = new UserInfo();
                    user.ID = int.Parse(item.SubItems[0].Text);
                    userIDList.Add(user);
                }
            }

            if (userIDList.Count == 0)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/UserInfo/SelectDelUsers"));
                return;
            }

            UserInfoBLL userInfoBLL = new UserInfoBLL();
            // Rows are not removed here. They disappear when UserInfoBLL raises DeletedHandler and
            // UserDeleteUpdate runs.
            userInfoBLL.DeleMutiUserById(userIDList);
        }

        private void btnExitUserManage_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Detaches the static UserInfoBLL handlers, so a closed form is no longer called.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Removing with a new delegate works because delegates compare equal by target and
            // method, so the handler added in InitialEventHandler is the one removed.
            UserInfoBLL.AllSearchedHandler -= new UserInfoBLL.UserSearched(UserSearchedUpdate);
            UserInfoBLL.InsertedHandler -= new UserInfoBLL.UserInserted(UserInsertedUpdate);
            UserInfoBLL.UpdatedHandler -= new UserInfoBLL.UserUpdated(UserUpdated);
            UserInfoBLL.DeletedHandler -= new UserInfoBLL.UserDeleted(UserDeleteUpdate);
        }

        /// <summary>
        /// Opens the single selected row for editing. Zero selected rows and several selected rows
        /// give the same OneItem message.
        /// </summary>
        private void lvUserInfoDetails_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //Change UserInfo
           if (lvUserInfoDetails.SelectedItems.Count == 1)
            {
                UserInfo user = GetUserInfo(lvUserInfoDetails.SelectedItems[0]);
                UserAddForm FrmUser = new UserAddForm(user);
                FrmUser.Owner = this;
                FrmUser.Show(this);
            }
            else if (lvUserInfoDetails.SelectedItems.Count == 0)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/UserInfo/OneItem"));
                return;
            }
            else
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/UserInfo/OneItem"));
                return;
            }
        }

        private void tbxUserIndex_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change of the text box, so each keystroke starts a new prefix search.
            // The list changes only when UserInfoBLL raises an event this form handles.
            string userInfo = tbxUserIndex.Text;
            UserInfoBLL userInfoBLL = new UserInfoBLL();
            userInfoBLL.SelectUserByPerfix(userInfo);
        }
    }
}
