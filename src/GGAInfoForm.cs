/************************************
 * 描述：用于显示GGAInfo数据库里面的 数据，并导出
 * ***********************************/

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;
namespace NtripCaster
{
    /// <summary>
    /// 程序中的GGA信息显示窗体
    /// </summary>
    public class GGAInfoForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label1;
        private Label label2;
        private Label label3;
        private DateTimePicker dtpBeginTime;
        private DateTimePicker dtpEndTime;
        private TextBox tbxUserName;
        /// <summary>
        /// Chooses prefix or exact user-name matching; it is enabled only while tbxUserName holds
        /// text, and each search locks it again.
        /// </summary>
        private CheckBox cbxPrefixSearch;
        /// <summary>
        /// The column order OrderNum, UserName, ReceiveTime, GGAData matches the rows built in
        /// DisplayGGAInfo and the header array passed to the export.
        /// </summary>
        private ListView lvGGAInfo;
        private ColumnHeader OrderNum;
        private ColumnHeader UserName;
        private ColumnHeader ReceiveTime;
        private ColumnHeader GGAData;
        private Button btnFormerPage;
        private Button btnNextPage;
        /// <summary>
        /// Shows the page as 1-based while nPageIndex is 0-based, so index 0 displays as 1.
        /// </summary>
        private TextBox tbxPageNumber;
        private Button btnGo;
        /// <summary>
        /// 总页数
        /// </summary>
        private Label lblTotalPages;
        private ProgressBar pgbExport;
        private Button btnOK;
        private Button btnExport;
        private Button btnCancel;
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// 当前页数
        /// </summary>
        private int nPageIndex;
        /// <summary>
        /// 总页数
        /// </summary>
        private int nPages;
        /// <summary>
        /// 系统语言类
        /// </summary>
        private XMLCulture xmlCulture;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GGAInfoForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxPrefixSearch = new System.Windows.Forms.CheckBox();
            this.tbxUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpBeginTime = new System.Windows.Forms.DateTimePicker();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvGGAInfo = new System.Windows.Forms.ListView();
            this.OrderNum = new System.Windows.Forms.ColumnHeader();
            this.UserName = new System.Windows.Forms.ColumnHeader();
            this.ReceiveTime = new System.Windows.Forms.ColumnHeader();
            this.GGAData = new System.Windows.Forms.ColumnHeader();
            this.btnFormerPage = new System.Windows.Forms.Button();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.tbxPageNumber = new System.Windows.Forms.TextBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.lblTotalPages = new System.Windows.Forms.Label();
            this.pgbExport = new System.Windows.Forms.ProgressBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbxUserName);
            this.groupBox1.Controls.Add(this.cbxPrefixSearch);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtpBeginTime);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dtpEndTime);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbxUserName
            // 
            resources.ApplyResources(this.tbxUserName, "tbxUserName");
            this.tbxUserName.Name = "tbxUserName";
            this.tbxUserName.TextChanged += new System.EventHandler(this.tbxUserName_TextChanged);
            // 
            // cbxPrefixSearch
            // 
            resources.ApplyResources(this.cbxPrefixSearch, "cbxPrefixSearch");
            this.cbxPrefixSearch.Name = "cbxPrefixSearch";
            this.cbxPrefixSearch.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dtpBeginTime
            // 
            resources.ApplyResources(this.dtpBeginTime, "dtpBeginTime");
            this.dtpBeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBeginTime.Name = "dtpBeginTime";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dtpEndTime
            // 
            resources.ApplyResources(this.dtpEndTime, "dtpEndTime");
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndTime.Name = "dtpEndTime";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.lvGGAInfo);
            this.groupBox2.Controls.Add(this.btnFormerPage);
            this.groupBox2.Controls.Add(this.btnNextPage);
            this.groupBox2.Controls.Add(this.tbxPageNumber);
            this.groupBox2.Controls.Add(this.btnGo);
            this.groupBox2.Controls.Add(this.lblTotalPages);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lvGGAInfo
            // 
            resources.ApplyResources(this.lvGGAInfo, "lvGGAInfo");
            this.lvGGAInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OrderNum,
            this.UserName,
            this.ReceiveTime,
            this.GGAData});
            this.lvGGAInfo.FullRowSelect = true;
            this.lvGGAInfo.GridLines = true;
            this.lvGGAInfo.Name = "lvGGAInfo";
            this.lvGGAInfo.UseCompatibleStateImageBehavior = false;
            this.lvGGAInfo.View = System.Windows.Forms.View.Details;
            // 
            // OrderNum
            // 
            resources.ApplyResources(this.OrderNum, "OrderNum");
            // 
            // UserName
            // 
            resources.ApplyResources(this.UserName, "UserName");
            // 
            // ReceiveTime
            // 
            resources.ApplyResources(this.ReceiveTime, "ReceiveTime");
            // 
            // GGAData
            // 
            resources.ApplyResources(this.GGAData, "GGAData");
            // 
            // btnFormerPage
            // 
            resources.ApplyResources(this.btnFormerPage, "btnFormerPage");
            this.btnFormerPage.Name = "btnFormerPage";
            this.btnFormerPage.UseVisualStyleBackColor = true;
            this.btnFormerPage.Click += new System.EventHandler(this.btnFormerPage_Click);
            // 
            // btnNextPage
            // 
            resources.ApplyResources(this.btnNextPage, "btnNextPage");
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // tbxPageNumber
            // 
            resources.ApplyResources(this.tbxPageNumber, "tbxPageNumber");
            this.tbxPageNumber.Name = "tbxPageNumber";
            // 
            // btnGo
            // 
            resources.ApplyResources(this.btnGo, "btnGo");
            this.btnGo.Name = "btnGo";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // lblTotalPages
            // 
            resources.ApplyResources(this.lblTotalPages, "lblTotalPages");
            this.lblTotalPages.Name = "lblTotalPages";
            // 
            // pgbExport
            // 
            resources.ApplyResources(this.pgbExport, "pgbExport");
            this.pgbExport.Name = "pgbExport";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // GGAInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.pgbExport);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GGAInfoForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// GGAInfoBLL的事件是静态的，关闭窗口时要在OnClosing中注销
        /// </summary>
        public GGAInfoForm()
        {
            // The controls must exist before the handlers and the Enabled settings below touch
            // them.
            InitializeComponent();
            xmlCulture = new XMLCulture();
            // The events are static, so these handlers belong to the type rather than to any
            // GGAInfoBLL instance the form creates, and they keep this form referenced until
            // OnClosing removes them.
            GGAInfoBLL.SearchResultHandler += new GGAInfoBLL.DisplayGGAInfo(DisplayGGAInfo);
            GGAInfoBLL.SetPagesNumberHandler += new GGAInfoBLL.SetPagesNumber(setTotalPages);
            GGAInfoBLL.SetPgbMaxValueHandler += new GGAInfoBLL.SetPgbMaxValue(setPgbMaxValue);
            GGAInfoBLL.SetPgbValueHandler += new GGAInfoBLL.SetProgressBarValue(setPgbValue);
            //首/尾页按钮
            btnFormerPage.Enabled = false;
            // Paging stays off until a search has reported nPages.
            btnNextPage.Enabled = false;
            btnGo.Enabled = false;
            cbxPrefixSearch.Enabled = false;
        }

        /// <summary>
        /// 重写关闭窗口的函数
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Removing a newly built delegate works because delegates compare equal by target and
            // method, so this removes the one added in the constructor.
            GGAInfoBLL.SearchResultHandler -= new GGAInfoBLL.DisplayGGAInfo(DisplayGGAInfo);
            GGAInfoBLL.SetPagesNumberHandler -= new GGAInfoBLL.SetPagesNumber(setTotalPages);
            GGAInfoBLL.SetPgbMaxValueHandler -= new GGAInfoBLL.SetPgbMaxValue(setPgbMaxValue);
            GGAInfoBLL.SetPgbValueHandler -= new GGAInfoBLL.SetProgressBarValue(setPgbValue);
        }

        /// <summary>
        /// 按查询条件取第nPageIndex页：无用户名按时间，有用户名按前缀或全名
        /// </summary>
        private void SelectPage()
        {
            // The query values are read again from the controls on every call, so paging uses
            // whatever the pickers show now.
            string userName = this.tbxUserName.Text;
            DateTime beginTime;
            // The result of TryParse is ignored; text that does not parse leaves beginTime at
            // DateTime.MinValue.
            DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
            DateTime endTime;
            DateTime.TryParse(this.dtpEndTime.Text, out endTime);
            GGAInfoBLL ggaInfoBLL = new GGAInfoBLL();
            // An empty name searches by time only; otherwise the checkbox picks prefix or exact
            // matching.
            if (!userName.Equals(""))
            {
                if (cbxPrefixSearch.Checked)
                    ggaInfoBLL.SelectByUPrefixDateTimeOnPageIndex(userName, beginTime, endTime, nPageIndex);
                else
                    ggaInfoBLL.SelectByUNameDateTimeOnPageIndex(userName, beginTime, endTime, nPageIndex);
            }
            else
            {
                ggaInfoBLL.SelectByDateTimeOnPageIndex(beginTime, endTime, nPageIndex);
            }
        }

        /// <summary>
        /// 查找：先取总页数，再显示第一页
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            nPageIndex = 0;
            string userName = this.tbxUserName.Text;
            DateTime beginTime;
            DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
            DateTime endTime;
            DateTime.TryParse(this.dtpEndTime.Text, out endTime);
            GGAInfoBLL ggaInfoBLL = new GGAInfoBLL();
            // The page count is requested with the same three-way choice as SelectPage, so both
            // queries apply the same filter.
            if (userName.Equals(""))
                ggaInfoBLL.SelectPageCount(beginTime, endTime);
            else if (this.cbxPrefixSearch.Checked)
                ggaInfoBLL.SelectPageCountOnPrefix(userName, beginTime, endTime);
            else
                ggaInfoBLL.SelectPageCount(userName, beginTime, endTime);
            SelectPage();
            tbxPageNumber.Text = (nPageIndex + 1).ToString();
            btnFormerPage.Enabled = false;
            // Next stays enabled even when there is only one page; btnNextPage_Click then finds no
            // further page and undoes the step.
            btnNextPage.Enabled = true;
            btnGo.Enabled = true;
            // The search mode stays fixed for paging until the user name is edited again.
            cbxPrefixSearch.Enabled = false;
        }

        /// <summary>
        /// 委托方法，显示搜索到的GGA数据
        /// </summary>
        public void DisplayGGAInfo(object o)
        {
            lvGGAInfo.Items.Clear();
            List<GGAInfo> results = o as List<GGAInfo>;
            foreach (GGAInfo result in results)
            {
                // Each row shows the ID, the user name, the time in the current culture's format
                // and the GGAData text.
                lvGGAInfo.Items.Add(new ListViewItem(new string[] { result.ID.ToString(), result.UserName, result.ReceiveTime.ToString(), result.GGAData }));
            }
        }

        /// <summary>
        /// 下页
        /// </summary>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            // Pre-increment, then a range check. With nPages 3 and index 2, the index becomes 3,
            // which is not below 3, so it goes back to 2. From index 1 it becomes 2, the last
            // page, and Next is disabled.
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
            SelectPage();
        }

        /// <summary>
        /// 上页
        /// </summary>
        private void btnFormerPage_Click(object sender, EventArgs e)
        {
            // Mirrors Next: from index 0 the decrement gives -1, which is undone; from index 1 it
            // gives 0, and Previous is disabled.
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
            SelectPage();
        }

        /// <summary>
        /// 每页的跳转
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            // int.Parse throws before the assignment, so bad text leaves nPageIndex untouched; the
            // backup only restores an out-of-range number.
            int nBackupPageIndex = nPageIndex;//先备份好数据，防止异常
            try
            {
                nPageIndex = int.Parse(tbxPageNumber.Text) - 1;
                // With nPages 4, entering 5 gives index 4, which is out of range, so the message
                // shows and the previous page is reloaded.
                if (nPageIndex < 0 || nPageIndex >= nPages)
                {
                    MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Pages/ErrorPageindex"));
                    nPageIndex = nBackupPageIndex;
                }
                // The buttons follow the index, so with a single page both end up disabled.
                btnFormerPage.Enabled = nPageIndex != 0;
                btnNextPage.Enabled = nPageIndex != nPages - 1;
                SelectPage();
            }
            catch (Exception)
            {
                // Reached for non-numeric or overflowing text, and also for any exception thrown
                // by SelectPage.
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Pages/ErrorInput"));
            }
        }

        /// <summary>
        /// 委托函数设置页数
        /// </summary>
        private void setTotalPages(int nPages)
        {
            this.nPages = nPages;
            // The trimmed localized label text is followed directly by the number, with no
            // separator.
            lblTotalPages.Text = xmlCulture.getSingleNodeValue("/Document/Pages/TotalPages").Trim() + nPages;
        }

        /// <summary>
        /// 导出：选择.kml/.xls/.xlsx文件后在另一线程中导出当前查询条件的数据
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            // Control values are copied here on the window thread; the export thread only sees
            // these locals.
            string userName = this.tbxUserName.Text;
            string filePath = saveFileDialog.FileName;
            bool bPrefixSearch = cbxPrefixSearch.Checked;
            string[] columnsName = new string[] { OrderNum.Text, UserName.Text, ReceiveTime.Text, GGAData.Text };
            DateTime beginTime;
            DateTime.TryParse(this.dtpBeginTime.Text, out beginTime);
            DateTime endTime;
            DateTime.TryParse(this.dtpEndTime.Text, out endTime);
            // A new Thread is a foreground thread by default, so the process keeps running until
            // the export finishes.
            Thread exportThread = new Thread(delegate()
            {
                new GGAInfoBLL().ExportGGAInfo(userName, beginTime, endTime, filePath, columnsName, bPrefixSearch);
            });
            exportThread.Start();
        }

        /// <summary>
        /// 导出线程发来的进度，转到窗口线程
        /// </summary>
        private void setPgbMaxValue(int nMax)
        {
            // When called off the window thread, Invoke reruns the setter on the window thread and
            // blocks the caller until the control is updated, which keeps updates in order.
            if (InvokeRequired)
            {
                Invoke(new GGAInfoBLL.SetPgbMaxValue(setPgbMaxValue), nMax);
                return;
            }
            pgbExport.Maximum = nMax;
        }

        private void setPgbValue(int nCurValue)
        {
            if (InvokeRequired)
            {
                Invoke(new GGAInfoBLL.SetProgressBarValue(setPgbValue), nCurValue);
                return;
            }
            // ProgressBar throws ArgumentOutOfRangeException for a value outside Minimum..Maximum,
            // so the maximum has to be set before values arrive.
            pgbExport.Value = nCurValue;
        }

        /// <summary>
        /// 关闭窗口按键
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close runs OnClosing, which detaches the static handlers.
            this.Close();
        }

        /// <summary>
        /// 改变用户名时翻页按钮不可用，需重新查找
        /// </summary>
        private void tbxUserName_TextChanged(object sender, EventArgs e)
        {
            // nPages belongs to the previous search, so paging stays blocked until OK runs a new
            // one.
            btnFormerPage.Enabled = false;
            btnNextPage.Enabled = false;
            btnGo.Enabled = false;
            if (!this.tbxUserName.Text.Equals(""))
            {
                cbxPrefixSearch.Enabled = true;
            }
            else
            {
                cbxPrefixSearch.Enabled = false;
                // Unchecked so that the next name typed starts with exact matching.
                cbxPrefixSearch.Checked = false;
            }
        }
    }
}
