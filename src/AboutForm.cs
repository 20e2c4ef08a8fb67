/*
 * Dialog showing the program name and the running assembly's version; the OK button closes it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace NtripCaster
{
    /// <summary>
    /// 关于窗口：程序名称和版本号
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            // The label's resource text is used as the format string, so its {0} receives a
            // version such as 1.2.0.0.
            lblVersion.Text = string.Format(lblVersion.Text, Assembly.GetExecutingAssembly().GetName().Version);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
