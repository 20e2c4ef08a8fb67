/*
 * Shows live data sent by one user. A service thread passes each LogDesc to OnDebugData, which
 * drops other users' entries and appends the rest on the window thread.
 */
using System;
using System.Windows.Forms;
using NtripCaster.ServiceMain;

namespace NtripCaster
{
    /// <summary>
    /// 调试数据：实时显示某一用户发来的数据
    /// </summary>
    public partial class DebugData : Form
    {
        /// <summary>
        /// 显示此用户的数据
        /// </summary>
        private string userName;

        public DebugData(string userName)
        {
            InitializeComponent();
            this.userName = userName;
        }

        /// <summary>
        /// 服务线程调用，参数为LogDesc(用户名和数据)，只显示本用户的数据
        /// </summary>
        public void OnDebugData(object o)
        {
            LogDesc logDesc = o as LogDesc;
            // BeginInvoke needs a window handle, so data that arrives before the window is created
            // is dropped.
            if (logDesc == null || logDesc.userName != userName || !IsHandleCreated)
                return;
            try
            {
                // BeginInvoke queues the append and returns without waiting for the window thread.
                this.BeginInvoke(new MethodInvoker(delegate() { tbxDebugData.AppendText(logDesc.desc); }));
            }
            catch (InvalidOperationException)
            {
                //窗口已关闭
            }
        }
    }
}
