/*
 * Shows the configuration from the `Setting` entity returned by `Setting.SingleSetting()` in the
 * form's controls, checks the IP text when the box is validated, and on OK copies the control
 * values back into that entity. The IP flag set during validation gates the OK handler.
 * `GetSettingData` then compares each field with the entity and records whether anything differed.
 * `ConfigBLL.UpdateSetting` is called only when a difference was found. Message texts come from
 * `XMLCulture` node paths under `/Document/Config`.
 */
using System;
using System.Windows.Forms;
using NtripCaster.DBEntitySQLite;
using NtripCaster.BLL;

namespace NtripCaster
{
    /// <summary>
    /// 参数配置
    /// </summary>
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// 标记IP格式是否正确，true为正确
        /// </summary>
        bool bFlgIPFormat = true;
        /// <summary>
        /// 标记设置消息是否改变
        /// </summary>
        bool isSetChange = false;
        /// <summary>
        /// 配置表的实体
        /// </summary>
        public Setting setting = Setting.SingleSetting();
        /// <summary>
        /// 配置界面使用语言
        /// </summary>
        protected XMLCulture xmlCulture;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConfigForm()
        {
            // Must run before `UpdateView`, which writes into the controls created here.
            InitializeComponent();
            UpdateView(setting);
            // Created after `UpdateView`, which doesn't need it; the handlers that use it only run
            // once the form is shown.
            xmlCulture = new XMLCulture();
        }
        /// <summary>
        /// 验证IP地址格式
        /// </summary>
        /// <param name="sender">触发事件对象</param>
        /// <param name="e">事件</param>
        private void mbIPAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MaskedTextBox txt = sender as MaskedTextBox;
            if (!System.Text.RegularExpressions.Regex.IsMatch(
                txt.Text.Trim(), @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$"))
            {
                lblIPFormat.Text = xmlCulture.getSingleNodeValue("/Document/Config/IpFormatError");
                // The OK handler reads this flag. It only changes when this event fires, which
                // happens as focus leaves the IP box.
                bFlgIPFormat = false;
            }
            else
            {
                lblIPFormat.Text = "";
                bFlgIPFormat = true;
            }
        }
        /// <summary>
        /// 取消按钮响应
        /// </summary>
        /// <param name="sender">触发事件对象</param>
        /// <param name="e">事件</param>
        private void btnConfigCancel_Click(object sender, EventArgs e)
        {
            var item = sender as Button;
            // The cast holds because the designer adds the buttons directly to the form's
            // `Controls`.
            var f = (ConfigForm)item.Parent;
            f.Close();
        }

        private void btnConfigOk_Click(object sender, EventArgs e)
        {
            // A bad IP stops the save before any control value is copied into `setting`.
            if (!bFlgIPFormat)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Config/IpFormatError"));
                return;
            }
            //将修改后的值赋给setting实体
            if (!GetSettingData())
            {
                // `GetSettingData` has already shown its own message, so the form stays open for
                // correction.
                return;
            }
            //如果setting实体改变，则更新数据库
            if (isSetChange)
            {
                // The database is written only when at least one compared field differed.
                ConfigBLL.UpdateSetting(setting);
            }
            //退出配置界面
            var item = sender as Button;
            var f = (ConfigForm)item.Parent;
            // The form closes whether or not anything was saved.
            f.Close();
        }
        /// <summary>
        /// 将配置界面值更新于Setting实体
        /// </summary>
        /// <returns>true为正常</returns>
        public bool GetSettingData()
        {
            // Reset on each call so the flag reflects only this call's comparisons.
            isSetChange = false;
            try
            {
                //用于标记端口是否越界，在写入共享的setting之前检查
                if (int.Parse(mbListenPort.Text) > 65535 || int.Parse(mbUPort.Text) > 65535 || int.Parse(mbWebPort.Text) > 65535)
                {
                    // Any port above 65535, for example 70000, stops here before `setting` is
                    // touched. Because the `||` chain parses all three boxes unless one is out of
                    // range, later parses in this block can't fail.
                    MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Config/PortOverRange"));
                    return false;
                }
                // An exact string comparison, so a change in the text alone marks the setting
                // changed.
                if (!setting.IP.Equals(mbIPAddress.Text))
                {
                    setting.IP = mbIPAddress.Text;
                    isSetChange = true;
                }
                if (setting.Port != int.Parse(mbListenPort.Text))
                {
                    setting.Port = int.Parse(mbListenPort.Text);
                    isSetChange = true;
                }
                if (setting.UPort != int.Parse(mbUPort.Text))
                {
                    setting.UPort = int.Parse(mbUPort.Text);
                    isSetChange = true;
                }
                if (setting.WebPort != int.Parse(mbWebPort.Text))
                {
                    setting.WebPort = int.Parse(mbWebPort.Text);
                    isSetChange = true;
                }
            }
            catch (Exception) 
            {
                // Empty or non-numeric port text (FormatException) or text beyond `int` range
                // (OverflowException) lands here. That can only come from the range check, so
                // `setting` is still unchanged.
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Config/CheckPort"));
                return false;
            }
           
            // Checkboxes map to 1 or 0. A stored value other than 1 shows as unchecked in
            // `UpdateView`; for example, a stored 2 left unchecked is rewritten to 0 here and
            // counts as a change.
            if (cbAutoStart.Checked)
            {
                if (setting.bAutoStart != 1)
                {
                    setting.bAutoStart = 1;
                    isSetChange = true;
                }
            }
            else
            {
                if (setting.bAutoStart != 0)
                {
                    setting.bAutoStart = 0;
                    isSetChange = true;
                }
            }
            if (cbBoot.Checked)
            {
                if (setting.bBoot != 1)
                {
                    setting.bBoot = 1;
                    isSetChange = true;
                }
            }
            else
            {
                if (setting.bBoot != 0)
                {
                    setting.bBoot = 0;
                    isSetChange = true;
                }
            }

            if (cbUseBasePassword.Checked)
            {
                if (setting.bUseBasePassWord != 1)
                {
                    setting.bUseBasePassWord = 1;
                    isSetChange = true;
                }
            }
            else
            {
                if (setting.bUseBasePassWord != 0)
                {
                    setting.bUseBasePassWord = 0;
                    isSetChange = true;
                }
            }
            // `cbStartAuthen` drives `bUseRoverPassWord`.
            if (cbStartAuthen.Checked)
            {
                if (setting.bUseRoverPassWord != 1)
                {
                    setting.bUseRoverPassWord = 1;
                    isSetChange = true;
                }
            }
            else
            {
                if (setting.bUseRoverPassWord != 0)
                {
                    setting.bUseRoverPassWord = 0;
                    isSetChange = true;
                }
            }
            try
            {
                // Empty or non-numeric timeout text throws during parsing and shows the timeout
                // message.
                if (setting.BaseTimeOut != int.Parse(mbBaseTimeOut.Text))
                {
                    setting.BaseTimeOut = int.Parse(mbBaseTimeOut.Text);
                    isSetChange = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Config/ServerOverTime"));
                return false;
            }
            // The password text is compared and stored even while `cbUseBasePassword` is
            // unchecked.
            if (!setting.BasePassword.Equals(mbBasePassword.Text))
            {
                setting.BasePassword = mbBasePassword.Text;
                isSetChange = true;
            }
            return true;
        }
        /// <summary>
        /// 更新配置界面
        /// </summary>
        /// <param name="setting">配置文件实体</param>
        public void UpdateView(Setting setting)
        {
            // The IP is trimmed for display.
            mbIPAddress.Text = setting.IP.Trim();
            mbListenPort.Text = setting.Port.ToString();
            mbUPort.Text = setting.UPort.ToString();
            mbWebPort.Text = setting.WebPort.ToString();

            if (setting.bAutoStart == 1)
            {
                cbAutoStart.Checked = true;
            }
            else
            {
                cbAutoStart.Checked = false;
            }

            if (setting.bBoot == 1)
            {
                cbBoot.Checked = true;
            }
            else
            {
                cbBoot.Checked = false;
            }

            if (setting.bUseBasePassWord == 1)
            {
                cbUseBasePassword.Checked = true;
            }
            else
            {
                cbUseBasePassword.Checked = false;
                // The true branch leaves `Enabled` alone: setting `Checked` raises
                // `cbUseBasePassword_CheckedChanged` when the value changes, and that handler sets
                // `Enabled`.
                mbBasePassword.Enabled = false;
            }
            if (setting.bUseRoverPassWord == 1)
            {
                cbStartAuthen.Checked = true;
            }
            else
            {
                cbStartAuthen.Checked = false;
            }

            mbBaseTimeOut.Text = setting.BaseTimeOut.ToString();
            // Filled even when the box is disabled, so the stored password is kept when the form
            // saves.
            mbBasePassword.Text = setting.BasePassword;
        }

        private void cbUseBasePassword_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the password box editable only while base password use is ticked.
            if (cbUseBasePassword.Checked)
            {
                mbBasePassword.Enabled = true;
            }
            else
            {
                mbBasePassword.Enabled = false;
            }
        }

    }
}
