/*
 * Application entry point: sets up Windows Forms, picks a Chinese or English UI culture, and
 * routes unhandled exceptions from the UI thread and from other threads to RecvToFile's log. It
 * starts the main form only after the splash screen signals its end. Splash hands run to the
 * splash object as its end callback; run sets bSplashEnd, which Main polls before calling
 * Application.Run.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Threading;
using System.Globalization;

namespace NtripCaster
{
	static class Program
	{
        /// <summary>
        /// 保存命令行中传进来的参数
        /// </summary>
        private static String[] arguments;

        /// <summary>
        /// 用于判断是否现实完启动界面
        /// </summary>
        private static bool bSplashEnd = false;

        /// <summary>
		/// 标准的异常捕获 用Application代替Thread 主线程
		/// </summary>
		/// <param name="args"></param>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);		
			// Any Chinese UI culture maps to zh-CHS; every other language falls back to en-Us.
			if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("zh"))
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
			else
				 Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-Us");
            Application.ThreadException +=
				new ThreadExceptionEventHandler(UIThreadException);
			// This mode must be set before any form or control is created, which is why it comes
			// ahead of Splash and Application.Run.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			// Catch exceptions from all threads in the AppDomain.捕获自己应用程序空间所有线程的异常
			//捕获不了主线程的异常，全部丢给Application.ThreadException
			AppDomain.CurrentDomain.UnhandledException +=new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            //先播放启动界面
            Splash();
            try
            {
                // Keeps the executable's directory with its trailing backslash, e.g.
                // C:\App\Caster.exe gives C:\App\, and hands it to ConfigFile before the main form
                // is built.
                String tempDataPath = Application.ExecutablePath.Substring(0,
                Application.ExecutablePath.LastIndexOf(@"\") + 1); 
                ConfigFile.ResetDataConString(tempDataPath);          
                // Waits in 200 ms steps until run has set bSplashEnd, so the main form does not
                // open while the splash is still running.
                while (!bSplashEnd)
                {
                    Thread.Sleep(200);
                }
                Application.Run(new NtripCasterMain(args));

               
            }
            catch (Exception ee)
            {
                RecvToFile.writeLogFile(ee.Message + ":" + ee.GetType().ToString() + "\n" + ee.StackTrace);
            }
            // Reached only after Application.Run returns or startup has failed and been logged.
            arguments = args;
            
		}
		private static void UIThreadException(object sender, ThreadExceptionEventArgs e)
		{

			try
			{
				Exception x = e.Exception;
				RecvToFile.writeLogFile(x.Message + ":" + x.GetType().ToString() + "\n" + x.StackTrace);//写Exception日志

		}
			catch
			{
			}
		}

		/// <summary>
		/// 这个更加能够捕获异常，关键是他的e中包含的信息更能够显示程序出错的位置等信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void CurrentDomain_UnhandledException(object sender,UnhandledExceptionEventArgs e)
		{
			try
			{

				Exception ex = (Exception)e.ExceptionObject;
				RecvToFile.writeLogFile(ex.Message+":Exception without catching in the thread:" + ex.GetType().ToString() + "\n" + ex.StackTrace);//写Exception日志
			}
			catch (Exception )
			{
				// If even writing the log fails, the application is shut down.
				Application.Exit();
			}

		}

        /// <summary>
        /// 启动界面
        /// </summary>
        private static void Splash()
        {
            SplashScreen mySplashScreen = new SplashScreen();
            Splash mySplash = new Splash();
            mySplash.SplashScreen = mySplashScreen;
            mySplash.start(3, new Splash.EndSplash(run));
        }

        /// <summary>
        /// 启动界面的
        /// </summary>
        private static void run()
        {
            bSplashEnd = true;
        }
	}
}
