using System;
using System.Timers;
using System.IO;
using NtripCaster.DBEntitySQLite;

namespace NtripCaster.BLL
{
    /// <summary>
    /// 数据库搬移
    /// </summary>
    public class DBTransfer
    {
        #region 线程编辑

        /// <summary>
        /// 用于搬移的线程
        /// </summary>
        System.Threading.Timer timer;
        /// <summary>
        /// 构造函数，按距离月末的天数启动搬移定时器
        /// </summary>
        public DBTransfer()
        {
            long interval;
            DateTime dwTime = DateTime.Now;
            // The remaining days of this month are converted to milliseconds; on the 28th of a
            // 30-day month that is 2 × 86,400,000 = 172,800,000. It fires at the current time of
            // day, and on the last day the interval is 0, so it fires at once.
            interval = (System.DateTime.DaysInMonth(dwTime.Year, DateTime.Now.Month) - DateTime.Now.Day) * 24L * 3600000L;
            timer = new System.Threading.Timer(transferDataByMonth, null, interval, interval);
        }
        /// <summary>
        /// 立刻开启备份线程
        /// </summary>
        public void startImmediate()
        {
            if (timer != null)
            {
                // Fires once after 150,000 ms (2.5 minutes); period -1 stops repeats, and the
                // callback reschedules itself.
                timer.Change(150000, -1);
            }
        }
        /// <summary>
        /// 每个1号触发备份线程
        /// </summary>
        /// <param name="o">传进来的参数</param>
        public void transferDataByMonth(object o)
        {
            try
            {
                // The shared SQLite event is held from here until the finally, covering the
                // backup copy, the reset and the vacuum.
                NtripCasterMain.autoEventSQlite.WaitOne();
                try
                {
                    if (File.Exists("NtripCaster.db"))
                    {
                        //在本地应用数据文件夹创建NtripCaster文件夹，然后在该路径下保存数据库文件备份
                        string dirNtripCaster = string.Format(@"{0}\NtripCaster", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                        if (!Directory.Exists(dirNtripCaster))
                        {
                            Directory.CreateDirectory(dirNtripCaster);
                        }
                        //在NtripCaster文件夹中保存每月的原始数据库
                        string FromFileName = string.Format(@"{0}\NtripCaster{1}.db", dirNtripCaster, System.DateTime.Now.ToString("yyyyMMddHHmmss"));
                        File.Copy("NtripCaster.db", FromFileName);
                        NtripCaster.DBEntitySQLite.DBUtils.InitialDB();
                        long interval = getSpanTime();
                        // The next run is at 00:00 on the 1st of next month; a 31-day month is at
                        // most 31 × 86,400,000 = 2,678,400,000 ms, which fits the Timer's long range.
                        timer.Change(interval, interval);
                        //对原始数据库压缩
                        VacuumDB(FromFileName);
                    }
                    else
                    {
                        long interval = getSpanTime();
                        timer.Change(interval, interval);
                    }
                }
                catch (Exception ex)
                {
                    // Rescheduling here keeps the monthly cycle alive after a failure.
                    long interval = getSpanTime();
                    timer.Change(interval, interval);
                    RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                }
            }
            finally
            {
                // Runs on every path; the wait above is the first step of the try.
                NtripCasterMain.autoEventSQlite.Set();
            }
        }
        /// <summary>
        /// 计算获取距离下月1号的毫秒数
        /// </summary>
        /// <returns>距离下月1号的毫秒数</returns>
        private long getSpanTime()
        {
            DateTime dwDateTime = System.DateTime.Now.AddMonths(1);
            long result = (long)(new DateTime(dwDateTime.Year, dwDateTime.Month, 1) - System.DateTime.Now).TotalMilliseconds;
            return result;
        }
        /// <summary>
        /// 停止线程
        /// </summary>
        public void stopTransfer()
        {
            // Disables the timer without disposing it, so startImmediate can still restart it.
            timer.Change(-1, -1);
        }
        /// <summary>
        /// 资源清理
        /// </summary>
        ~DBTransfer()
        {
            timer.Dispose();
        }
        /// <summary>
        /// 压缩数据表空间
        /// </summary>
        /// <param name="dbFilePath">数据库文件路径</param>
        private void VacuumDB(string dbFilePath)
        {
            NtripCaster.DBEntitySQLite.DBUtils.VacuumDB(dbFilePath);
        }
        #endregion
    }
}
