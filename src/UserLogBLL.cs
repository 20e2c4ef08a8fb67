/*
 * Runs user-log queries and inserts through the UserLog entity and reports results only through
 * static events. SearchResultHandler receives each result list, SetPagesNumberHandler receives a
 * page count, and InsertMutiCompHandler signals that a batch insert has ended. Paged queries and
 * page counts share a page size of ten rows. Batch inserts run on a background thread and wait on
 * NtripCasterMain.autoEventSQlite before touching the database, then set it again when done.
 * Events are raised on whatever thread did the work, so UI subscribers must marshal to their own
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NtripCaster.Interface;
using NtripCaster.DBEntitySQLite;

namespace NtripCaster
{
    /// <summary>
    ///  用户事件的逻辑处理
    /// </summary>
    class UserLogBLL
    {
        //搜索到结果时的事件
        public delegate void DisPlayUserLogInfo(object o);
        /// <summary>
        /// The event is static, so every subscriber receives every instance's search results,
        /// whichever caller started the search.
        /// </summary>
        public static event DisPlayUserLogInfo SearchResultHandler;

        // 多线程执行添加数据库完成后
        public delegate void InsertMutiCompleted();
        public static event InsertMutiCompleted InsertMutiCompHandler;

        // 查询到总页数后
        public delegate void SetPagesNumber(int nPages);
        public static event SetPagesNumber SetPagesNumberHandler;

        //每页的记录数
        int nPageCount = 10;

        /// <summary>
        /// 按照用户名搜索
        /// </summary>
        /// <param name="userName">用户名</param>
        public void SelectByUserName(string userName)
        {
            UserLog userLog = new UserLog();
            List<UserLog> list = userLog.SelectByUserName(userName);
            BroadcastSearchResult(list);
        }

        /// <summary>
        /// 按照时间段搜索
        /// </summary>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        public void SelectByDateTime(string beginTime, string endTime)
        {
            UserLog userLog = new UserLog();
            DateTime sqlBeginTime,sqlEndTime;
            // TryParse leaves DateTime.MinValue when the text does not parse, so the query then
            // runs with MinValue for that bound instead of failing.
            DateTime.TryParse(beginTime, out sqlBeginTime);
            DateTime.TryParse(endTime, out sqlEndTime);
            List<UserLog> list = userLog.SelectByDateTime(sqlBeginTime,sqlEndTime);
            BroadcastSearchResult(list);
        }

        /// <summary>
        /// 按照用户名和时间搜索
        /// </summary>
        /// <param name="userName"></param>
        public void SelectByUNameAndDTime(string userName, string beginTime,string endTime)
        {
            UserLog userLog = new UserLog();
            DateTime sqlBeginTime, sqlEndTime;
            DateTime.TryParse(beginTime, out sqlBeginTime);
            DateTime.TryParse(endTime, out sqlEndTime);
            List<UserLog> list = userLog.SelectByUNameAndDTime(userName,sqlBeginTime,sqlEndTime);
            BroadcastSearchResult(list);
        }

        /// <summary>
        /// Works like SelectByUNameAndDTime but calls UserLog's prefix query. Unparsable times
        /// become DateTime.MinValue here too.
        /// </summary>
        public void SelectByUPrefixAndDTime(string userName, string beginTime, string endTime)
        {
            UserLog userLog = new UserLog();
            DateTime sqlBeginTime, sqlEndTime;
            DateTime.TryParse(beginTime, out sqlBeginTime);
            DateTime.TryParse(endTime, out sqlEndTime);
            List<UserLog> list = userLog.SelectByUPrefixAndDTime(userName, sqlBeginTime, sqlEndTime);
            BroadcastSearchResult(list);
        }
        
        /// <summary>
        /// 插入单条用户日志信息
        /// </summary>
        /// <param name="userLog">用户日志</param>
        public void InsertSingle(UserLog userLog)
        {
            // Runs on the calling thread and does not wait on autoEventSQlite, unlike InsertMuti.
            userLog.InsertSingleInfo();
        }

        /// <summary>
        /// 在后台线程插入多条用户日志信息
        /// </summary>
        /// <param name="list">日志队列（多条）</param>
        public void InsertMutiOnBackGround(List<IDBGetWriteStr> list)
        {
            // A background thread does not keep the process alive; closing the main window waits
            // for the insert started by stopping the service.
            Thread thread = new Thread(new ParameterizedThreadStart(InsertMuti));
            thread.IsBackground = true;
            thread.Start(list);
            
        }

        public void InsertMuti(object o)
        {
            List<IDBGetWriteStr> list = o as List<IDBGetWriteStr>;
            //日志中的记录为空
            if (list.Count == 0)
            {
                // An empty list raises completion at once without waiting on the database handle,
                // so listeners still receive the completion event.
                BrodcasetInsertMutiComp();
                return;
            }

            // WaitOne blocks this thread until the handle is signalled. The Set in finally runs
            // after success, a false result or an exception, so the next waiter is released.
            try
            {
                //访问数据库资源
                NtripCasterMain.autoEventSQlite.WaitOne();
                
                UserLog UserLog = new UserLog();
                // A false result is logged with the row count, for example "10 rows not written."
                // for a list of ten.
                if (!UserLog.InsertMutiInfo(list))
                    RecvToFile.writeLogFile("UserLog batch insert failed, " + list.Count + " rows not written.");
            }
            catch (Exception ex)
            {
                // The log entry records the message, the exception type and the stack trace, and
                // nothing is rethrown.
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            finally
            {
                NtripCasterMain.autoEventSQlite.Set();
            }
            // The completion event is raised after a failure too; the failure is in the log.
            BrodcasetInsertMutiComp();
        }

        #region 广播消息
        /// <summary>
        /// Subscribers run synchronously on the calling thread. With no subscriber, the result is
        /// dropped.
        /// </summary>
        public void BroadcastSearchResult(List<UserLog> list)
        {
            if(SearchResultHandler != null)
            {
                SearchResultHandler(list);
            }
        }

        //通知插入完成
        public void BrodcasetInsertMutiComp()
        {
            if (InsertMutiCompHandler != null)
            {
                // When called from InsertMuti, this runs on the background thread.
                InsertMutiCompHandler();
            }
        }

        //通知广播页数
        public void BroadcastnPages(int nPages)
        {
            if (SetPagesNumberHandler != null)
            {
                SetPagesNumberHandler(nPages);
            }
        }
        #endregion

        /// <summary>
        /// 按照时间段分页搜索
        /// </summary>
        /// <param name="dtBeginTime">开始时间</param>
        /// <param name="dtEndTime">结束时间</param>
        /// <param name="nPageIndex">页码</param>
        public void SelectByDateTimeOnPageIndex(DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex)
        {
            UserLog userLog = new UserLog();
            // The page index and the page size of ten are passed unchanged, and UserLog decides
            // which rows make up a page.
            List<UserLog> list = userLog.selectByTimeOnPageIndex(dtBeginTime, dtEndTime, nPageIndex, nPageCount);
            BroadcastSearchResult(list);
        }

        public void SelectByUNameDateTimeOnPageIndex(string username, DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex)
        {
            UserLog userLog = new UserLog();
            List<UserLog> list = userLog.selectByNameAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, nPageIndex, nPageCount);
            BroadcastSearchResult(list);
        }

        public void SelectByUPrefixDateTimeOnPageIndex(string username, DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex)
        {
            UserLog userLog = new UserLog();
            List<UserLog> list = userLog.selectByUPrefixAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, nPageIndex, nPageCount);
            BroadcastSearchResult(list);
        }

        public void SelectPageCount(DateTime dtBeginTime, DateTime dtEndTime)
        {
            int nPages = 0;
            UserLog userLog = new UserLog();
            int nCounts = userLog.setlectPageCountByTime(dtBeginTime, dtEndTime);
            // A count of -1 from the query means no count was read, and 0 pages is broadcast.
            // Otherwise the count is rounded up to whole pages: 25 rows gives 25 / 10 = 2 plus 1
            // for the remainder 5, so 3 pages. 20 rows gives exactly 2, and 0 rows gives 0.
            if (nCounts != -1)
            {
                if (nCounts % nPageCount == 0)
                {
                    nPages = nCounts / nPageCount;
                }
                else
                {
                    nPages = nCounts / nPageCount + 1;
                }
            }
            BroadcastnPages(nPages);
        }

        /// <summary>
        /// Uses the same rounding, but the count comes from UserLog's query by user name and time
        /// range.
        /// </summary>
        public void SelectPageCount(string username, DateTime dtBeginTime, DateTime dtEndTime)
        {
            int nPages = 0;
            UserLog userLog = new UserLog();
            int nCounts = userLog.setlectPageCountByNameAndTime(username, dtBeginTime, dtEndTime);
            if (nCounts != -1)
            {
                if (nCounts % nPageCount == 0)
                {
                    nPages = nCounts / nPageCount;
                }
                else
                {
                    nPages = nCounts / nPageCount + 1;
                }
            }
            BroadcastnPages(nPages);
        }

        /// <summary>
        /// Uses the same rounding, with the count taken from UserLog's prefix-and-time query.
        /// </summary>
        public void SelectPageCountOnPrefix(string username, DateTime dtBeginTime, DateTime dtEndTime)
        {
            int nPages = 0;
            UserLog userLog = new UserLog();
            int nCounts = userLog.setlectCountByUPrefixAndTime(username, dtBeginTime, dtEndTime);
            if (nCounts != -1)
            {
                if (nCounts % nPageCount == 0)
                {
                    nPages = nCounts / nPageCount;
                }
                else
                {
                    nPages = nCounts / nPageCount + 1;
                }
            }
            BroadcastnPages(nPages);
        }

    }
}
