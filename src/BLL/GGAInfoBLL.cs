/*
 * Handles the stored GGA records on behalf of the user interface. It runs unpaged searches, paged
 * searches and page counts through GGAInfo, exports matching rows to a text file or an Excel
 * workbook, and inserts batches of records on a background thread. The paged methods, the page
 * counts and the progress updates return nothing; they publish their results through static
 * events, so a handler subscribed through any instance hears calls made on every instance. An
 * export first counts the matching rows to set the progress maximum, then reads them in pages of
 * 5000 and reports progress after each row. A batch insert waits on
 * NtripCasterMain.autoEventSQlite before it writes and sets the event again afterwards, so it
 * never overlaps other code that waits on the same event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;
using System.IO;
using Microsoft.Office.Interop.Excel;


namespace NtripCaster.BLL
{
    public class GGAInfoBLL
    {
        /// <summary>
        /// xml文件处理，用于显示语言切换
        /// </summary>
        protected XMLCulture xmlCulture;
        #region 声明委托及事件
        /// <summary>
        /// Receives the absolute number of rows exported so far, from 1 up to the total count.
        /// </summary>
        public delegate void SetProgressBarValue(int nCurValue);
        /// <summary>
        /// Static, so one subscription serves every GGAInfoBLL instance.
        /// </summary>
        public static event SetProgressBarValue SetPgbValueHandler;

        public delegate void SetPgbMaxValue(int nMax);
        public static event SetPgbMaxValue SetPgbMaxValueHandler;
        /// <param name="o">if search succeed,param o is List<GGAInfo>;if search failed,param o is null</param>
        public delegate void DisplayGGAInfo(object o);
        public static event DisplayGGAInfo SearchResultHandler;
        /// <summary>
        /// Raised at the end of every InsertMuti run, whether or not the rows were written.
        /// </summary>
        public delegate void InsertMutiComp();
        public static event InsertMutiComp InsertMutiCompHandler;
        /// <summary>
        /// Receives the page count computed from nPageCount. It is 0 when the count query gave -1.
        /// </summary>
        public delegate void SetPagesNumber(int nPages);
        public static event SetPagesNumber SetPagesNumberHandler;
        #endregion
        /// <summary>
        /// Rows per page for the paged searches and for the page counts that the user interface
        /// shows.
        /// </summary>
        private int nPageCount = 10;
        /// <summary>
        /// Rows fetched per database query during export. It keeps each page small and does not
        /// change the output.
        /// </summary>
        private int nPageExportCount = 5000;

        //声明AutoResetEvent类型的对象
        public AutoResetEvent autoEvent = new AutoResetEvent(false);

        public GGAInfoBLL()
        {
            xmlCulture = new XMLCulture();
        }
        #region 查询实现
        #region 无分页查询
        /// <summary>
        /// 根据时间查询
        /// </summary>
        public List<GGAInfo> SelectByDateTime( DateTime beginTime, DateTime endTime)
        {
            // Each query creates a fresh GGAInfo and returns the list directly, with no event
            // raised.
            GGAInfo _ggaInfo = new GGAInfo();
            List<GGAInfo> result = _ggaInfo.SelectByDateTime(beginTime, endTime);
            return result;
        }
        /// <summary>
        /// 根据用户名和时间查询
        /// </summary>
        public List<GGAInfo> SelectByUNameAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            GGAInfo _ggaInfo = new GGAInfo();
            List<GGAInfo> result = _ggaInfo.SelectByUNameAndDTime(userName, beginTime, endTime);
            return result;
        }
        /// <summary>
        /// 根据用户名前缀和时间查询
        /// </summary>
        public List<GGAInfo> SelectByUPrefixAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            GGAInfo _ggaInfo = new GGAInfo();
            List<GGAInfo> result = _ggaInfo.SelectByUPrefixAndDTime(userName, beginTime, endTime);
            return result;
        }

        #endregion
        #region 发送消息
        public void BroadcastSearchResult(List<GGAInfo> list)
        {
            // Each Broadcast method raises its static event only when a handler is attached, so
            // calls made with no subscriber do nothing.
            if (SearchResultHandler != null)
                SearchResultHandler(list);
        }
        public void BroadcastInsertComp()
        {
            if (InsertMutiCompHandler != null)
                InsertMutiCompHandler();
        }
        public void BroadcastPgbExport(int nCurValue)
        {
            if (SetPgbValueHandler != null)
                SetPgbValueHandler(nCurValue);
        }
        public void BroadcastPgbMaxValue(int nCurValue)
        {
            if (SetPgbMaxValueHandler != null)
                SetPgbMaxValueHandler(nCurValue);
        }
        /// <summary>
        /// Forwards the page count to the handler that draws the pager.
        /// </summary>
        public void BroadcastnPages(int nPages)
        {
            if (SetPagesNumberHandler != null)
                SetPagesNumberHandler(nPages);
        }
        #endregion
        #region 数据导出
        public void ExportGGAInfo(string username, DateTime dtBeginTime, DateTime dtEndTime, 
            string filePath, string[] columnsName,bool bPrefixSearch)
        {
            GGAInfo _gga = new GGAInfo();
            // username must not be null, because Equals is called on it. An empty string selects
            // all users, and bPrefixSearch chooses a prefix match over an exact match. Write2TXT
            // and Write2XLS repeat the same choice, so the count matches the rows that are
            // written.
            int totalCount = 0;
            if (!username.Equals(""))
            {
                if (bPrefixSearch)
                    totalCount = _gga.selectCountByUPrefixAndTime(username, dtBeginTime, dtEndTime);
                else
                    totalCount = _gga.selectCountByNameAndTime(username, dtBeginTime, dtEndTime);
            }
            else
                totalCount = _gga.selectCountByTime(dtBeginTime, dtEndTime);

            // The progress maximum is set before any row is written, because the writers report
            // absolute row numbers against it.
            BroadcastPgbMaxValue(totalCount);
            // A zero or negative count resets progress to 0 and returns before any file is
            // created.
            if (totalCount <= 0)
            {
                BroadcastPgbExport(0);
                return;
            }
            #region 后缀名匹配
            // The path must contain a dot; with none, LastIndexOf gives -1 and Substring throws.
            // Only the last dot counts and case is ignored, so "gga.2.Xlsx" gives ".XLSX".
            int index = filePath.LastIndexOf('.');//lastindexof  查找指定字符串在字符串中最后一次出现的位置。。 返回的是一个int数值  
            String extenName = filePath.Substring(index).ToUpper();

            try
            {
                // A .TXT or .KML path gets the tab-separated text writer, not a spreadsheet.
                if (extenName.Equals(".TXT") || extenName.Equals(".KML"))
                {
                    Write2TXT(username, dtBeginTime, dtEndTime,
                         filePath, totalCount,bPrefixSearch);
                }
                else if (extenName.Equals(".XLSX") || extenName.Equals(".XLS"))
                {
                    Write2XLS(username, dtBeginTime, dtEndTime, filePath, columnsName, totalCount,bPrefixSearch);
                }
                else
                {
                    // With any other extension, only a message is shown. No file is written and
                    // progress stays at 0.
                    System.Windows.Forms.MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Main/Error/ExportFile/FormatError"));
                }
            }
            catch (Exception)
            {
                // Progress jumps to the total so the bar finishes. The file at filePath is then
                // deleted, including a workbook that existed before the export started.
                BroadcastPgbExport(totalCount);
                System.Windows.Forms.MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Main/Error/ExportFile/FailedExport"));
                File.Delete(filePath);
            }
            #endregion

        }

        public void Write2TXT(string username, DateTime dtBeginTime, DateTime dtEndTime,
              string filePath, int totalCount, bool bPrefixSearch)
        {
            // Create mode replaces an existing file rather than adding to it.
            FileStream fs = new FileStream(filePath, FileMode.Create);
            // Encoding.Default writes text in the system's ANSI code page.
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            try
            {
                GGAInfo _gga = new GGAInfo();
                List<GGAInfo> result = null;
                // The page count rounds up. For example, 12001 rows give 12001/5000 = 2.4002,
                // which becomes 3 queries with page indexes 0, 1 and 2.
                int pagesCount = (int)Math.Ceiling((float)totalCount / nPageExportCount);
                for(int i = 0; i < pagesCount; i++)
                {
                    // The counter starts at the number of rows in the earlier pages, so progress
                    // is absolute. The first row of page index 1 reports 5001.
                    int itmpCount = i * nPageExportCount;
                    if (!username.Equals(""))
                    {
                        if (bPrefixSearch)
                            result = _gga.selectByUPrefixAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, i, nPageExportCount);
                        else
                            result = _gga.selectByNameAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, i, nPageExportCount);
                    }
                    else
                        result = _gga.selectByTimeOnPageIndex(dtBeginTime, dtEndTime, i, nPageExportCount);
                    // A null page result throws here inside the try and is handled like any other
                    // failure.
                    foreach (GGAInfo t in result)
                    {
                        itmpCount++;
                        // Writes one line per record, with ID, user, time and GGA text separated
                        // by tabs and no header line. ReceiveTime uses the current culture's
                        // default format.
                        string tmpStr = string.Format("{0}\t{1}\t{2}\t{3}", t.ID, t.UserName, t.ReceiveTime, t.GGAData);
                        sw.WriteLine(tmpStr);
                        // Progress is reported once per row, so a handler runs totalCount times.
                        BroadcastPgbExport(itmpCount);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, then wrapped and rethrown so that ExportGGAInfo shows the
                // failure message and deletes the file.
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                throw new Exception("export file happend an error.", ex);
            }
            finally
            {
                // Closing the writer first flushes its buffer into the stream before the stream
                // itself is closed.
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Drives Excel through COM, so Excel must be installed. Each row costs four cell writes
        /// across process boundaries.
        /// </summary>
        public void Write2XLS(string username, DateTime dtBeginTime, DateTime dtEndTime,
            string filePath,  string[] columnsName, int totalCount, bool bPrefixSearch)
        {
            //启动EXCEL.EXE
            ApplicationClass xApp = new ApplicationClass();
            if (xApp == null)
            {
                System.Windows.Forms.MessageBox.Show("本机没安装excel组件");
                return;
            }
            Workbook xBook = null;
            Worksheet xSheet;
            try
            {
                // An existing file is opened and its active sheet is overwritten from row 1.
                // Otherwise a new workbook with one blank sheet is created.
                if (File.Exists(filePath))
                {
                    #region
                    xApp.Workbooks.Open(filePath,
                        Type.Missing, false,
                        Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing);
                    // The Excel instance was just started, so Workbooks[1] is the workbook that
                    // Open loaded.
                    xBook = xApp.Workbooks[1];
                    xSheet = (Worksheet)xBook.ActiveSheet;
                    #endregion
                }
                else
                {
                    //创建新工作簿
                    xBook = xApp.Workbooks.Add(true);
                    //创建新的工作表
                    xSheet = (Worksheet)xBook.ActiveSheet;
                }

                GGAInfo _gga = new GGAInfo();
                List<GGAInfo> result = null;
                // Uses the same round-up page count as Write2TXT.
                int allPageCount = (int)Math.Ceiling((float)totalCount / nPageExportCount);

                for (int pageIndex = 0; pageIndex < allPageCount; pageIndex++)
                {
                    if (!username.Equals(""))
                    {
                        if(bPrefixSearch)
                            result = _gga.selectByUPrefixAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, pageIndex, nPageExportCount);
                        else
                            result = _gga.selectByNameAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, pageIndex, nPageExportCount);
                    }
                    else
                        result = _gga.selectByTimeOnPageIndex(dtBeginTime, dtEndTime, pageIndex, nPageExportCount);

                    // Row 1 holds the header, so record n of the export, counted from 1, goes to
                    // sheet row n + 1.
                    int nItemCount = pageIndex * nPageExportCount;
                    int columnCount = 5;
                    // itemsCount is one past the last sheet row of this page. For page index 1
                    // with 5000 rows, nItemCount is 5000 and rows 5002 to 10001 are filled.
                    int itemsCount = nItemCount + result.Count + 2;

                    //写标题
                    if (pageIndex == 0)
                    {
                        // The header is written once, on the first page, to columns 1 to 4 from
                        // columnsName[0] to columnsName[3], so columnsName needs at least four
                        // entries. xApp.Cells addresses the active sheet.
                        for (int i = 1; i < columnCount; i++)
                        {
                            xApp.Cells[1, i] = columnsName[i - 1];
                        }
                    }
                    for (int itemIndex = nItemCount + 2; itemIndex < itemsCount; itemIndex++)
                    {
                        // currentSheetRow - 2 gives the index within this page's result. Sheet row
                        // 5002 on page 1 maps to result[0].
                        int currentSheetRow = itemIndex - nItemCount;
                        xSheet.Cells[itemIndex, 1] = result[currentSheetRow-2].ID;
                        xSheet.Cells[itemIndex, 2] = result[currentSheetRow-2].UserName;
                        xSheet.Cells[itemIndex, 3] = result[currentSheetRow - 2].ReceiveTime;
                        xSheet.Cells[itemIndex, 4] = result[currentSheetRow - 2].GGAData;
                        // Reports the absolute record number: sheet row 2 reports 1, and the last
                        // row reports totalCount.
                        BroadcastPgbExport(itemIndex-1);
                    }
                }

                // Turning alerts off lets SaveAs replace an existing file without a prompt that
                // would block this thread.
                xApp.DisplayAlerts = false;
                xApp.AlertBeforeOverwriting = false;
                xApp.ActiveWorkbook.SaveAs(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                throw new Exception("export file happend an error.", ex);
            }
            finally
            {
                xSheet = null;
                // Runs even after a failure, also when opening the workbook failed, so Excel is
                // closed and the COM object released; otherwise the Excel process stays alive.
                if (xBook != null)
                    xBook.Close(true, Type.Missing, Type.Missing);
                xBook = null;
                //关闭EXCEL.EXE
                xApp.Quit();
                // Releasing the COM wrapper after Quit lets the Excel process exit instead of
                // lingering until garbage collection.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(xApp);
                xApp = null;
            }
        }
        #endregion

        #region 插入
        public void InsertMuti(object o)
        {
            // If o is not a List<IDBGetWriteStr>, list is null and the failure is logged by the
            // catch.
            List<IDBGetWriteStr> list = o as List<IDBGetWriteStr>;
            GGAInfo _ggaInfo = new GGAInfo();
            try
            {
                // Blocks until the shared AutoResetEvent is signalled. The event lets one waiter
                // through and resets itself, and the finally block always sets it again, even
                // after an exception.
                NtripCasterMain.autoEventSQlite.WaitOne();
                // An empty list skips the database call but still broadcasts completion.
                if (list.Count != 0)
                {
                    // GGAInfo.InsertMuti writes the batch. On success the list is cleared, and
                    // since it is the same object the caller passed to InsertMutiOnBackGround, the
                    // caller sees it empty. On failure the rows stay in it.
                    if (_ggaInfo.InsertMuti(list))
                        list.Clear();
                    else
                        RecvToFile.writeLogFile("GGA batch insert failed, " + list.Count + " rows not written.");
                }
            }
            catch (Exception ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            finally
            {
                NtripCasterMain.autoEventSQlite.Set();
            }
            // Completion is broadcast even when the insert failed; the failure is in the log.
            BroadcastInsertComp();
        }

        public void InsertMutiOnBackGround(List<IDBGetWriteStr> list)
        {
            // The list goes to the thread as the object argument of InsertMuti. The caller keeps a
            // reference, and List is not synchronized, so it must not be changed while the thread
            // runs.
            Thread newInsert = new Thread(InsertMuti);//注册线程
            // A background thread does not keep the process alive; closing the main window waits
            // for the insert started by stopping the service.
            newInsert.IsBackground = true;
            newInsert.Start(list);
        }
        #endregion
        #region 分页查询
        /// <summary>
        /// Fetches one page of nPageCount (10) rows and delivers it through SearchResultHandler,
        /// not as a return value. nPageIndex passes to GGAInfo unchanged; the export loops begin it
        /// at 0.
        /// </summary>
        public void SelectByDateTimeOnPageIndex( DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex)
        {
            GGAInfo _ggaInfo = new GGAInfo();
            List<GGAInfo> result = _ggaInfo.selectByTimeOnPageIndex(dtBeginTime, dtEndTime,
                nPageIndex, nPageCount);
            BroadcastSearchResult(result);
        }

        /// <summary>
        /// Exact user-name match; the prefix variant below differs only in the GGAInfo query it
        /// calls.
        /// </summary>
        public void SelectByUNameDateTimeOnPageIndex(string username, DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex)
        {
            GGAInfo _ggaInfo = new GGAInfo();
            List<GGAInfo> result = _ggaInfo.selectByNameAndTimeOnPageIndex(username, dtBeginTime, dtEndTime,
                nPageIndex, nPageCount);
            BroadcastSearchResult(result);
        }

        public void SelectByUPrefixDateTimeOnPageIndex(string username, DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex)
        {

            GGAInfo _gga = new GGAInfo();
            List<GGAInfo> result = _gga.selectByUPrefixAndTimeOnPageIndex(username, dtBeginTime, dtEndTime, nPageIndex, nPageCount);
            BroadcastSearchResult(result);
        }
        /// <summary>
        /// 得到总页数
        /// </summary>
        public void SelectPageCount(DateTime dtBeginTime, DateTime dtEndTime)
        {
            // The page count rounds up: 25 records give 25 / 10 + 1 = 3 pages, and 20 give 2. A
            // count of -1 leaves 0 pages.
            int pageCount = 0;
            GGAInfo _gga = new GGAInfo();
            int totalCount = _gga.selectCountByTime(dtBeginTime, dtEndTime);
            if (totalCount != -1)
            {
                if (totalCount % nPageCount == 0)
                    pageCount = totalCount / nPageCount;
                else
                    pageCount = totalCount / nPageCount + 1;
            }
            BroadcastnPages(pageCount);
        }
        /// <summary>
        /// 得到总页数
        /// </summary>
        public void SelectPageCount(string username, DateTime dtBeginTime, DateTime dtEndTime)
        {
            // Same rounding as above, counting only rows whose user name matches exactly.
            int pageCount = 0;

            GGAInfo _gga = new GGAInfo();
            int totalCount = _gga.selectCountByNameAndTime(username, dtBeginTime, dtEndTime);
            if (totalCount != -1)
            {
                if (totalCount % nPageCount == 0)
                    pageCount = totalCount / nPageCount;
                else
                    pageCount = totalCount / nPageCount + 1;
            }
            BroadcastnPages(pageCount);
        }
        /// <summary>
        /// 按用户名前缀和时间查询总页数
        /// </summary>
        public void SelectPageCountOnPrefix(string username, DateTime dtBeginTime, DateTime dtEndTime)
        {
            // Same rounding as above, counting rows whose user name starts with the given prefix.
            int pageCount = 0;

            GGAInfo _gga = new GGAInfo();
            int totalCount = _gga.selectCountByUPrefixAndTime(username, dtBeginTime, dtEndTime);
            if (totalCount != -1)
            {
                if (totalCount % nPageCount == 0)
                    pageCount = totalCount / nPageCount;
                else
                    pageCount = totalCount / nPageCount + 1;
 
            }
            BroadcastnPages(pageCount);
        }

        #endregion
        #endregion
    }
}
