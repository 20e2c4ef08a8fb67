/*
 * Appends one timestamped line per call to NtripCaster.log in the application base directory.
 */
using System;
using System.IO;

namespace NtripCaster
{
    /// <summary>
    /// 把异常等信息加上时间写入程序目录下的日志文件
    /// </summary>
    public class RecvToFile
    {
        /// <summary>
        /// One lock shared by every caller, so appends from different threads in this process never
        /// run at the same time.
        /// </summary>
        private static readonly object fileLock = new object();

        /// <summary>
        /// 追加一条带时间的日志
        /// </summary>
        /// <param name="strMessage">日志内容</param>
        public static void writeLogFile(string strMessage)
        {
            lock (fileLock)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NtripCaster.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strMessage + Environment.NewLine);
            }
        }
    }
}
