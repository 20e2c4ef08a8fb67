/*
 * Shows SplashScreen, which must be set before start is called, on its own STA thread with its own
 * message loop. A WinForms timer created on that thread closes the form after the given number of
 * seconds. The end callback then runs on that same thread.
 */
using System.Threading;
using System.Windows.Forms;

namespace NtripCaster
{
    /// <summary>
    /// 在单独的界面线程上显示启动画面，到时关闭后回调结束函数
    /// </summary>
    public class Splash
    {
        public delegate void EndSplash();

        /// <summary>
        /// 启动画面窗体
        /// </summary>
        public Form SplashScreen { get; set; }

        /// <summary>
        /// 显示启动画面
        /// </summary>
        /// <param name="seconds">显示的秒数</param>
        /// <param name="end">启动画面关闭后调用</param>
        public void start(int seconds, EndSplash end)
        {
            Thread splashThread = new Thread(delegate()
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = seconds * 1000;
                // The timer is stopped first so Tick closes the form only once, and closing the
                // form ends Application.Run.
                timer.Tick += delegate { timer.Stop(); SplashScreen.Close(); };
                timer.Start();
                Application.Run(SplashScreen);
                timer.Dispose();
                // end runs on the splash thread, not on the caller's. It is reached as well when
                // the user closes the form before the timer fires.
                end();
            });
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.IsBackground = true;
            splashThread.Start();
        }
    }
}
