/************************************
 * 描述：用于显示UserLog数据库里面的 数据
 * ***********************************/

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using NtripCaster.DBEntitySQLite;
namespace NtripCaster
{
    /// <summary>
    /// 程序中的user信息显示窗体
    /// </summary>
    public class UserLogFrom : System.Windows.Forms.Form
    {
        private IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.DateTimePicker dtpBeginTime;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private TextBox tbxUserName;
        private Label label3;
        /// <summary>
        /// Rows hold the ID, user name, time and event text of each UserLog, in the order of the
        /// four column headers.
        /// </summary>
        private ListView lvUserLogInfo;
        private ColumnHeader UserName;
        private ColumnHeader RealTime;
        private ColumnHeader LogInfo;
        private ColumnHeader OrderNum;
        private Button btnNextPage;
        private Button btnFormerPage;
        /// <summary>
        /// Shows the current page one-based, and is also where the user types the page that btnGo
        /// jumps to.
        /// </summary>
        private TextBox tbxPageNumber;
        /// <summary>
        /// 总页数
        /// </summary>
        private Label lblTotalPages;            
        /// <summary>
        /// Enabled only after a search, because the jump relies on nPages from that search.
        /// </summary>
        private Button btnGo;
        /// <summary>
        /// When checked and a user name is given, searches match names by prefix instead of
        /// exactly. It is enabled only while the name box is non-empty and no search has just run.
        /// </summary>
        private CheckBox cbxPrefixSearch;
        /// <summary>
        /// 当前页数
        /// </summary>
        private int nPageIndex ;
        /// <summary>
        /// 总页数
        /// </summary>
        private int nPages;
        /// <summary>
        /// 系统语言类
        /// </summary>
        private XMLCulture xmlCulture;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserLogFrom));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxPrefixSearch = new System.Windows.Forms.CheckBox();
            this.tbxUserName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtpBeginTime = new System.Windows.Forms.DateTimePicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.lblTotalPages = new System.Windows.Forms.Label();
            this.tbxPageNumber = new System.Windows.Forms.TextBox();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnFormerPage = new System.Windows.Forms.Button();
            this.lvUserLogInfo = new System.Windows.Forms.ListView();
            this.OrderNum = new System.Windows.Forms.ColumnHeader();
            this.UserName = new System.Windows.Forms.ColumnHeader();
            this.RealTime = new System.Windows.Forms.ColumnHeader();
            this.LogInfo = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.cbxPrefixSearch);
            this.groupBox1.Controls.Add(this.tbxUserName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtpEndTime);
            this.groupBox1.Controls.Add(this.dtpBeginTime);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbxPrefixSearch
            // 
            this.cbxPrefixSearch.AccessibleDescription = null;
            this.cbxPrefixSearch.AccessibleName = null;
            resources.ApplyResources(this.cbxPrefixSearch, "cbxPrefixSearch");
            this.cbxPrefixSearch.BackgroundImage = null;
            this.cbxPrefixSearch.Font = null;
            this.cbxPrefixSearch.Name = "cbxPrefixSearch";
            this.cbxPrefixSearch.UseVisualStyleBackColor = true;
            // 
            // tbxUserName
            // 
            this.tbxUserName.AccessibleDescription = null;
            this.tbxUserName.AccessibleName = null;
            resources.ApplyResources(this.tbxUserName, "tbxUserName");
            this.tbxUserName.BackgroundImage = null;
            this.tbxUserName.Font = null;
            this.tbxUserName.Name = "tbxUserName";
            this.tbxUserName.TextChanged += new System.EventHandler(this.tbxUserName_TextChanged);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.AccessibleDescription = null;
            this.dtpEndTime.AccessibleName = null;
            resources.ApplyResources(this.dtpEndTime, "dtpEndTime");
            this.dtpEndTime.BackgroundImage = null;
            this.dtpEndTime.CalendarFont = null;
            this.dtpEndTime.Font = null;
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.ValueChanged += new System.EventHandler(this.tbxUserName_TextChanged);
            // 
            // dtpBeginTime
            // 
            this.dtpBeginTime.AccessibleDescription = null;
            this.dtpBeginTime.AccessibleName = null;
            resources.ApplyResources(this.dtpBeginTime, "dtpBeginTime");
            this.dtpBeginTime.BackgroundImage = null;
            this.dtpBeginTime.CalendarFont = null;
            this.dtpBeginTime.Font = null;
            this.dtpBeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBeginTime.Name = "dtpBeginTime";
            this.dtpBeginTime.ValueChanged += new System.EventHandler(this.tbxUserName_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.btnGo);
            this.groupBox2.Controls.Add(this.lblTotalPages);
            this.groupBox2.Controls.Add(this.tbxPageNumber);
            this.groupBox2.Controls.Add(this.btnNextPage);
            this.groupBox2.Controls.Add(this.btnFormerPage);
            this.groupBox2.Controls.Add(this.lvUserLogInfo);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnGo
            // 
            this.btnGo.AccessibleDescription = null;
            this.btnGo.AccessibleName = null;
            resources.ApplyResources(this.btnGo, "btnGo");
            this.btnGo.BackgroundImage = null;
            this.btnGo.Font = null;
            this.btnGo.Name = "btnGo";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // lblTotalPages
            // 
            this.lblTotalPages.AccessibleDescription = null;
            this.lblTotalPages.AccessibleName = null;
            resources.ApplyResources(this.lblTotalPages, "lblTotalPages");
            this.lblTotalPages.Font = null;
            this.lblTotalPages.Name = "lblTotalPages";
            // 
            // tbxPageNumber
            // 
            this.tbxPageNumber.AccessibleDescription = null;
            this.tbxPageNumber.AccessibleName = null;
            resources.ApplyResources(this.tbxPageNumber, "tbxPageNumber");
            this.tbxPageNumber.BackgroundImage = null;
            this.tbxPageNumber.Font = null;
            this.tbxPageNumber.Name = "tbxPageNumber";
            // 
            // btnNextPage
            // 
            this.btnNextPage.AccessibleDescription = null;
            this.btnNextPage.AccessibleName = null;
            resources.ApplyResources(this.btnNextPage, "btnNextPage");
            this.btnNextPage.BackgroundImage = null;
            this.btnNextPage.Font = null;
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnFormerPage
            // 
            this.btnFormerPage.AccessibleDescription = null;
            this.btnFormerPage.AccessibleName = null;
            resources.ApplyResources(this.btnFormerPage, "btnFormerPage");
            this.btnFormerPage.BackgroundImage = null;
            this.btnFormerPage.Font = null;
            this.btnFormerPage.Name = "btnFormerPage";
            this.btnFormerPage.UseVisualStyleBackColor = true;
            this.btnFormerPage.Click += new System.EventHandler(this.btnFormerPage_Click);
            // 
            // lvUserLogInfo
            // 
            this.lvUserLogInfo.AccessibleDescription = null;
            this.lvUserLogInfo.AccessibleName = null;
            resources.ApplyResources(this.lvUserLogInfo, "lvUserLogInfo");
            this.lvUserLogInfo.BackgroundImage = null;
            this.lvUserLogInfo.CheckBoxes = true;
            this.lvUserLogInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OrderNum,
            this.UserName,
            this.RealTime,
            this.LogInfo});
            this.lvUserLogInfo.Font = null;
            this.lvUserLogInfo.GridLines = true;
            this.lvUserLogInfo.Name = "lvUserLogInfo";
            this.lvUserLogInfo.UseCompatibleStateImageBehavior = false;
            this.lvUserLogInfo.View = System.Windows.Forms.View.Details;
            // 
            // OrderNum
            // 
            resources.ApplyResources(this.OrderNum, "OrderNum");
            // 
            // UserName
            // 
            resources.ApplyResources(this.UserName, "UserName");
            // 
            // RealTime
            // 
            resources.ApplyResources(this.RealTime, "RealTime");
            // 
            // LogInfo
            // 
            resources.ApplyResources(this.LogInfo, "LogInfo");
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // UserLogFrom
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserLogFrom";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Subscribes to UserLogBLL's static result and page-count events; OnClosing removes the
        /// same handlers, so a closed form stops receiving results. The paging, jump and prefix
        /// controls start disabled because no page count exists yet.
        /// </summary>
        public UserLogFrom()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            xmlCulture = new XMLCulture();
            UserLogBLL.SearchResultHandler += new UserLogBLL.DisPlayUserLogInfo(DisplayUserLogInfo);
            UserLogBLL.SetPagesNumberHandler += new UserLogBLL.SetPagesNumber(setTotalPages);
            //首/尾页按钮
            btnFormerPage.Enabled = false;
            btnNextPage.Enabled = false;
            btnGo.Enabled = false;
            cbxPrefixSearch.Enabled = false;
        }
        /// <summary>
        /// 执行查找查找操作
        /// 分两种情况的查找，
        ///1 没有输入用户名，查询日期内的数据
        ///2 有用户名，则根据用户名与查询时间查找
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // A new search always starts at the first page, index 0.
            nPageIndex = 0;
            string userName = this.tbxUserName.Text;
            DateTime beginTime;
            // TryParse leaves DateTime.MinValue in the out variable if the picker text cannot be
            // parsed.
            DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
            DateTime endTime;
            DateTime.TryParse(this.dtpEndTime.Text, out endTime);
            UserLogBLL userLogBLL = new UserLogBLL();
            
            // There are three search modes: by date range only, by user name prefix and date
            // range, or by exact user name and date range. Each mode requests the page count
            // before fetching page 0. The paging handlers later repeat the same choice using the
            // current box values.
            if (userName.Equals(""))
            {
                userLogBLL.SelectPageCount(beginTime, endTime);
                userLogBLL.SelectByDateTimeOnPageIndex(beginTime, endTime, nPageIndex);
            }
            else
            {
                if (this.cbxPrefixSearch.Checked)
                {
                    userLogBLL.SelectPageCountOnPrefix(userName, beginTime, endTime);
                    userLogBLL.SelectByUPrefixDateTimeOnPageIndex(userName, beginTime, endTime, nPageIndex);
                }
                else
                {
                    userLogBLL.SelectPageCount(userName, beginTime, endTime);
                    userLogBLL.SelectByUNameDateTimeOnPageIndex(userName, beginTime, endTime, nPageIndex);
                }   
            }
            // The box is one-based, so index 0 shows as 1.
            tbxPageNumber.Text = (nPageIndex + 1).ToString();            
            // Next is enabled even when there is only one page, because btnNextPage_Click checks
            // against nPages before moving. Former stays disabled on the first page.
            btnNextPage.Enabled = true;
            btnGo.Enabled = true;
            // Locking the checkbox keeps later page requests in the same match mode as the count
            // that set nPages.
            cbxPrefixSearch.Enabled = false;
        }
        
        /// <summary>
        /// 委托方法，调用此方法来显示搜索到的用户数据
        /// </summary>
        /// <param name="o"></param>
        public void DisplayUserLogInfo(object o)
        {
            // Old rows are removed first so the list shows only the page just delivered by
            // UserLogBLL.
            lvUserLogInfo.Items.Clear();
            List<UserLog> results = o as List<UserLog>;
            //设置数据
            ListViewItem lvi;
            foreach (UserLog result in results)
            {
                lvi = new ListViewItem(new string[] { result.ID.ToString(), result.UserName, result.RealTime.ToString(), result.Event });
                lvUserLogInfo.Items.Add(lvi);
            }
        }

        /// <summary>
        /// 关闭窗口按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 重写关闭窗口的函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The events are static, so the handlers must be removed here. Removing a new delegate
            // with the same target and method detaches the one added in the constructor.
            UserLogBLL.SearchResultHandler -= new UserLogBLL.DisPlayUserLogInfo(DisplayUserLogInfo);
            UserLogBLL.SetPagesNumberHandler -= new UserLogBLL.SetPagesNumber(setTotalPages);
        }
        /// <summary>
        /// 下页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            // Steps forward and undoes the step if it passes the last page. For example, with
            // nPages = 3, index 1 becomes 2, which equals nPages - 1, so Next is disabled and the
            // box shows 3.
            if (++nPageIndex >= nPages)
            {
                nPageIndex--;
                return;
            }
            if (nPageIndex == nPages - 1)
            {
                btnNextPage.Enabled = false;
            }
            tbxPageNumber.Text = (nPageIndex + 1).ToString();
            btnFormerPage.Enabled = true;
            // The query reads the current name, dates and checkbox, so they must still match the
            // search that produced nPages; tbxUserName_TextChanged disables paging whenever they
            // change.
            string userName = this.tbxUserName.Text;
            DateTime beginTime;
            DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
            DateTime endTime;
            DateTime.TryParse(this.dtpEndTime.Text, out endTime);
            UserLogBLL userLogBLL = new UserLogBLL();
            if (!userName.Equals(""))
            {
                if (cbxPrefixSearch.Checked)
                    userLogBLL.SelectByUPrefixDateTimeOnPageIndex(userName, beginTime, endTime, this.nPageIndex);
                else
                    userLogBLL.SelectByUNameDateTimeOnPageIndex(userName, beginTime, endTime, this.nPageIndex);
            }
            else
            {
                userLogBLL.SelectByDateTimeOnPageIndex(beginTime, endTime, nPageIndex);
            }   
        }
        /// <summary>
        /// 每页的跳转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGo_Click(object sender, EventArgs e)
        {
            // Kept so that an out-of-range entry can fall back to the page shown before.
            int nBackupPageIndex = nPageIndex;//先备份好数据，防止异常
            try
            {
                // The typed number is one-based. With nPages = 5, "5" gives index 4, while "0"
                // gives -1, which is out of range, so the message is shown and the previous index
                // restored. Non-numeric text throws before the assignment, leaving nPageIndex
                // unchanged, and the catch shows the input error.
                nPageIndex = int.Parse(tbxPageNumber.Text) - 1;
                if (nPageIndex < 0 || nPageIndex >= nPages)
                {
                    MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Pages/ErrorPageindex"));
                    nPageIndex = nBackupPageIndex;
                }
                // Both buttons are re-enabled, then switched off again at the first or last page.
                btnFormerPage.Enabled = true;
                btnNextPage.Enabled = true;
                if (nPageIndex == 0)
                {
                    btnFormerPage.Enabled = false;
                }
                if (nPageIndex == nPages - 1)
                {
                    btnNextPage.Enabled = false;
                }
                string userName = this.tbxUserName.Text;
                DateTime beginTime;
                DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
                DateTime endTime;
                DateTime.TryParse(this.dtpEndTime.Text, out endTime);
                UserLogBLL userLogBLL = new UserLogBLL();
                if (!userName.Equals(""))
                {
                    if (cbxPrefixSearch.Checked)
                        userLogBLL.SelectByUPrefixDateTimeOnPageIndex(userName, beginTime, endTime, this.nPageIndex);
                    else
                        userLogBLL.SelectByUNameDateTimeOnPageIndex(userName, beginTime, endTime, this.nPageIndex);
                }
                else
                {
                    userLogBLL.SelectByDateTimeOnPageIndex(beginTime, endTime, nPageIndex);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Pages/ErrorInput"));
            }
        }
        /// <summary>
        /// /上页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFormerPage_Click(object sender, EventArgs e)
        {
            // Steps back and undoes the step if it goes below index 0. Reaching index 0 disables
            // Former, and Next is enabled because a later page now exists.
            if (--nPageIndex < 0)
            {
                nPageIndex++;
                return;
            }
            if (nPageIndex == 0)
            {
                btnFormerPage.Enabled = false;
            }
            btnNextPage.Enabled = true;
            tbxPageNumber.Text = (nPageIndex + 1).ToString();
            string userName = this.tbxUserName.Text;
            DateTime beginTime;
            DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
            DateTime endTime;
            DateTime.TryParse(this.dtpEndTime.Text, out endTime);
            UserLogBLL userLogBLL = new UserLogBLL();
            if (!userName.Equals(""))
            {
                if (cbxPrefixSearch.Checked)
                    userLogBLL.SelectByUPrefixDateTimeOnPageIndex(userName, beginTime, endTime, this.nPageIndex);
                else
                    userLogBLL.SelectByUNameDateTimeOnPageIndex(userName, beginTime, endTime, this.nPageIndex);
            }
            else
            {
                userLogBLL.SelectByDateTimeOnPageIndex(beginTime, endTime, nPageIndex);
            }
        }
        /// <summary>
        /// 委托函数设置页数
        /// </summary>
        /// <param name="nPages"></param>
        private void setTotalPages(int nPages)
        {
            this.nPages = nPages;
            // The label text is the trimmed localized prefix from XMLCulture with the page count
            // appended directly, with no separator.
            lblTotalPages.Text = xmlCulture.getSingleNodeValue("/Document/Pages/TotalPages").Trim() + nPages;
        }
        /// <summary>
        /// Any name or date change disables paging because nPages belongs to the previous query;
        /// the user must search again.
        /// </summary>
        private void tbxUserName_TextChanged(object sender, EventArgs e)
        {
            // This handler is also wired to both date pickers' ValueChanged events, so a date
            // change disables paging as well.
            btnFormerPage.Enabled = false;
            btnNextPage.Enabled = false;
            btnGo.Enabled = false;
            if (!this.tbxUserName.Text.Equals(""))//当改变用户时，左/右 翻页button设置为不可选
            {
                cbxPrefixSearch.Enabled = true;//当改变用户时，模糊匹配 可选
            }
            else
            {
                // Without a name btnOK searches by date only, so the prefix option is cleared and
                // locked.
                cbxPrefixSearch.Enabled = false;
                cbxPrefixSearch.Checked = false;
            }
                
        }
    }

}
