/*
 * Maps rows of the UserLog table through SQLite. Every query is built as SQL text, with times
 * written in the invariant format yyyy-MM-dd HH:mm:ss and text passed through EscapeSql. Every
 * select goes through SelectUserLogCollection, which turns reader rows into objects. The three
 * IDBGetWriteStr members let batch writers ask each entry for its own SQL. The paging methods pair
 * a count query with a query using the same filter plus limit and offset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.SQLite;
using System.Data.OleDb;
using NtripCaster.Interface;

namespace NtripCaster.DBEntitySQLite
{
    public class UserLog:IDBGetWriteStr
    {
        /// <summary>
        /// The database assigns ID: GetInsertStr leaves it out, while update and delete use it in
        /// their where clause.
        /// </summary>
        public int ID { set; get; }
        public string UserName { set; get; }
        public DateTime RealTime { set; get; }
        public string Event { set; get; }

        #region 构造方法
        public UserLog()
        {

        }

        public UserLog(string UserName, DateTime RealTime, string Event)
        {
            this.UserName = UserName;
            this.RealTime = RealTime;
            this.Event = Event;
        }
        #endregion
        /// <summary>
        /// Nothing from this instance is used; DBUtils gets the list and the Insert write type.
        /// </summary>
        public bool InsertMutiInfo(List<NtripCaster.Interface.IDBGetWriteStr> list)
        {
            bool bRet = DBUtils.ExcuteMutiNoneQuery(list, DBWriteType.Insert);
            return bRet;
        }

        public bool InsertSingleInfo()
        {
            string strSqlInsert = this.GetInsertStr();
            return DBUtils.ExecuteNoneQuery(strSqlInsert);
        }

        public List<UserLog> SelectByDateTime(DateTime beginTime, DateTime endTime)
        {
            // Invariant culture keeps the digits and separators fixed on any machine locale. Both
            // bounds are strict, so a row stamped exactly at beginTime or endTime is left out.
            string dateFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select * from UserLog where realtime > '"
                           + beginTime.ToString(dateFormat, CultureInfo.InvariantCulture) + "' and realTime< '" + endTime.ToString(dateFormat, CultureInfo.InvariantCulture) + "';";

            return this.SelectUserLogCollection(strSql);
        }

        public bool DeleteByID(int id)
        {
            string strSqlDelete = "delete from UserLog where id=" + id + ";";
            return DBUtils.ExecuteNoneQuery(strSqlDelete);
        }

        public List<UserLog> SelectByUserName(string userName)
        {
            // EscapeSql doubles each single quote, so a'b is sent as 'a''b' and the literal stays
            // closed.
            string strSql = "select * from UserLog where username= '" + EscapeSql(userName) + "';";

            return this.SelectUserLogCollection(strSql);
        }

        public List<UserLog> SelectByUNameAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            string dateFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select * from UserLog where realtime > '"
                           + beginTime.ToString(dateFormat, CultureInfo.InvariantCulture) + "' and realTime< '" + endTime.ToString(dateFormat, CultureInfo.InvariantCulture)
                           + "' and username='" + EscapeSql(userName) + "';";

            return this.SelectUserLogCollection(strSql);
        }

        /// <summary>
        /// 把下一个UserLog的内存工作由辅助这来完成
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private UserLog GetUserLogObject(SQLiteDataReader reader)
        {
            
            // If realtime does not come back as a DateTime, the cast throws, and
            // SelectUserLogCollection catches that and returns the rows read before it.
            UserLog userLog = new UserLog()
            {
                ID=int.Parse(reader["id"].ToString()),
                UserName=reader["userName"].ToString()
                ,
                RealTime=(DateTime)reader["realtime"]
                ,
                Event=reader["event"].ToString()

            };

            return userLog;

        }

        /// <summary>
        /// Errors while reading are logged and return the partial list; the reader and connection
        /// are closed in every case.
        /// </summary>
        public List<UserLog> SelectUserLogCollection(string strSql)
        {
            // The connection and reader are obtained before the try block, so a failure here is
            // not caught by the catch below and the finally block does not run.
            SQLiteConnection conn = DBUtils.GetSQLiteConnection();
            SQLiteDataReader reader = DBUtils.ExecuteQuery(conn,strSql);
            List<UserLog> userLogCollection = new List<UserLog>();
            try
            {
                while (reader.Read())
                {
                    UserLog userLog = this.GetUserLogObject(reader);
                    userLogCollection.Add(userLog);

                }
                return userLogCollection;
            }
            catch(Exception ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                return userLogCollection;
            }
            finally
            {
                // The reader is closed before its connection.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            
        }

        private static string EscapeSql(string value)
        {
            // Null passes through unchanged, and string concatenation turns null into an empty
            // string, so a null name becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }


        #region 实现接口

        public string GetInsertStr()
        {
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSqlInsert = "insert into UserLog(username,realtime,event) values('"
                + EscapeSql(this.UserName) + "','" + this.RealTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "','" + EscapeSql(this.Event) + "');";

            return strSqlInsert;
        }

        public string GetUpdateStr()
        {
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSqlUpdate = "update UserLog set username='" + EscapeSql(this.UserName)
                + "',realtime='" + this.RealTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "',event='" + EscapeSql(this.Event)
                + "' where id=" + this.ID + ";";

            return strSqlUpdate;
        }

        public string GetDeleteStr()
        {
            string strDelSql = "delete from UserLog where id=" + this.ID + ";";
            return strDelSql;
        }

        #endregion


        #region 分页

        public List<UserLog> selectByNameAndTimeOnPageIndex(string username
            , DateTime dtBeginTime, DateTime dtEndTime,int nPageIndex,int nPageCount)
        {
            // The page index is zero-based: with 20 rows per page, index 2 gives offset 40, which
            // returns rows 41 to 60.
            int nOffset = nPageCount * nPageIndex;
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select * from UserLog where realtime > '"
                              + dtBeginTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' and realtime< '" + dtEndTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture)
                              + "' and username='" + EscapeSql(username) + "' limit " + nPageCount + " offset " + nOffset + ";";
            

            return this.SelectUserLogCollection(strSql);


        }

        public List<UserLog> selectByTimeOnPageIndex(DateTime dtBeginTime
            , DateTime dtEndTime, int nPageIndex, int nPageCount)
        {
            int nOffset = nPageCount * nPageIndex;
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select * from UserLog where realtime > '"
                              + dtBeginTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' and realtime< '" + dtEndTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture)
                              + "' limit " + nPageCount + " offset " + nOffset + ";";

            return this.SelectUserLogCollection(strSql);
        }

        /// <summary>
        /// Returns the number of matching rows rather than pages, using the same filter as
        /// selectByNameAndTimeOnPageIndex so the two agree.
        /// </summary>
        public int setlectPageCountByNameAndTime(string username, DateTime dtBeginTime
            , DateTime dtEndTime)
        {
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select Count(*) from UserLog where realtime > '"
                          + dtBeginTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' and realtime< '" + dtEndTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture)
                          + "' and username='" + EscapeSql(username) + "';";

            return DBUtils.selectRecordsCount(strSql);
        }

        public int setlectPageCountByTime(DateTime dtBeginTime
            , DateTime dtEndTime)
        {
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select Count(*) from UserLog where realtime > '"
                          + dtBeginTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' and realtime< '" + dtEndTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture)
                          + "';";

            return DBUtils.selectRecordsCount(strSql);
        }

        public int setlectCountByUPrefixAndTime(string username, DateTime dtBeginTime
            , DateTime dtEndTime)
        {
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select Count(*) from UserLog where realtime > '"
                          + dtBeginTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' and realtime< '" + dtEndTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture)
                          + "' and username like '" + EscapeSql(username) + "%' ;";

            int count = DBUtils.selectRecordsCount(strSql);

            return count;
        }

        public List<UserLog> selectByUPrefixAndTimeOnPageIndex(string username
            , DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex, int nPageCount)
        {
            int nOffset = nPageCount * nPageIndex;
            string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select * from UserLog where realtime > '"
                          + dtBeginTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' and realtime< '" + dtEndTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture)
                          + "' and username like '" + EscapeSql(username) + "%' limit " + nPageCount + " offset " + nOffset + ";";
            return this.SelectUserLogCollection(strSql);
        }


        #endregion
        #region 模糊
        /// <summary>
        /// Matches any username that starts with userName, between the strict time bounds.
        /// </summary>
        public List<UserLog> SelectByUPrefixAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            string dateFormat = "yyyy-MM-dd HH:mm:ss";
            string strSql = "select * from UserLog where  realtime > '"
                           + beginTime.ToString(dateFormat, CultureInfo.InvariantCulture) + "' and realTime< '" + endTime.ToString(dateFormat, CultureInfo.InvariantCulture)
                           + "' and username like '" + EscapeSql(userName) + "%';";

            return this.SelectUserLogCollection(strSql);
        }
        #endregion
    }
}
