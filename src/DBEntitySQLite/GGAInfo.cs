/*
 * Maps rows of the GGAInfo table (a user name, a receive time and a GGA data string, keyed by id)
 * to objects, and builds every SQL statement for that table by joining text. Text values pass
 * through EscapeSql, and times are written as "yyyy-MM-dd HH:mm:ss" in the invariant culture, so
 * the same text shape is used for inserts, updates and query bounds. Row queries go through
 * SelectGGAInfoCollection, which gets a connection from DBUtils, maps each row with
 * GetGGAInfoObject and always closes the reader and the connection. Count queries go to
 * DBUtils.selectRecordsCount instead. The Get…Str methods satisfy IDBGetWriteStr, so a list of
 * these objects can be written in one batch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.SQLite;
using NtripCaster.Interface;

namespace NtripCaster.DBEntitySQLite
{
    /// <summary>
    /// One instance serves both as a row value and as the entry point for queries; the query
    /// methods ignore the instance's own fields.
    /// </summary>
    public class GGAInfo : IDBGetWriteStr
    {
        /// <summary>
        /// Filled from the id column when read and used as the key by GetUpdateStr; GetInsertStr
        /// leaves it out, so a new object keeps 0.
        /// </summary>
        public int ID
        {
            get;
            set;
        }
        public String UserName
        {
            get;
            set;
        }
        /// <summary>
        /// Stored to whole seconds only, because every statement formats it without fractions.
        /// </summary>
        public DateTime ReceiveTime
        {
            get;
            set;
        }
        public String GGAData
        {
            get;
            set;
        }
        public GGAInfo()
        { }
        public GGAInfo(String UserName, DateTime recvTime, String GGAData)
        {
            this.UserName = UserName;
            this.ReceiveTime = recvTime;
            this.GGAData = GGAData;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each quote keeps a value inside its SQL literal, e.g. O'Neil becomes
            // 'O''Neil'. A null stays null, and C# joins null as empty text, so a null name
            // becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        public bool InsertSingle()
        {
            string strSql = GetInsertStr();
            return DBUtils.ExecuteNoneQuery(strSql);
        }
        /// <summary>
        /// Removes every row of the given user, whatever the id.
        /// </summary>
        public bool DeleteGGAInfo(string strUser)
        {
            string strDel = "delete from GGAInfo where UserName='" + EscapeSql(strUser) + "';";
            return DBUtils.ExecuteNoneQuery(strDel);
        }
        /// <summary>
        /// 按照时间段查询数据库
        /// </summary>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        public List<GGAInfo> SelectByDateTime(DateTime beginTime, DateTime endTime)
        {
            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            // Both bounds are exclusive, so a row stamped exactly at beginTime or endTime is not
            // returned.
            string strSelect = "select * from GGAInfo where receiveTime > '" + beginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + endTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "';";
            return SelectGGAInfoCollection(strSelect);
        }

        public List<GGAInfo> SelectByUNameAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            string strSelect = "select * from GGAInfo where receiveTime > '" + beginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + endTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and username='" + EscapeSql(userName) + "';";
            return SelectGGAInfoCollection(strSelect);
        }

        /// <summary>
        /// 获得DataReader中的你所读一行数据转换成GGAInfo对象
        /// </summary>
        private GGAInfo GetGGAInfoObject(SQLiteDataReader reader)
        {
            GGAInfo ggaInfo = new GGAInfo();
            // The id is read through its text form and parsed, so a null id makes Parse throw.
            ggaInfo.ID = Int32.Parse(reader["id"].ToString());
            ggaInfo.UserName = reader["userName"].ToString();
            // A direct cast, which needs the provider to give a DateTime for this column.
            // Otherwise the cast throws and the caller's catch keeps only the rows mapped before
            // it.
            ggaInfo.ReceiveTime = (DateTime)reader["receiveTime"];
            ggaInfo.GGAData = reader["GGAData"].ToString();

            return ggaInfo;
        }

        /// <summary>
        /// 从数据库中获得GGAInfo对象的列表
        /// </summary>
        public List<GGAInfo> SelectGGAInfoCollection(String strSql)
        {
            // The connection is created here and closed in the finally block, so callers get plain
            // objects and hold no open resource.
            SQLiteConnection sqlLteConn = DBUtils.GetSQLiteConnection();
            SQLiteDataReader reader = DBUtils.ExecuteQuery(sqlLteConn, strSql);
            List<GGAInfo> GGAInfoList = new List<GGAInfo>();
            try
            {
                // An empty result skips the loop and gives an empty list, not null.
                while (reader.Read())
                {
                    GGAInfo ggaInfo = GetGGAInfoObject(reader);
                    GGAInfoList.Add(ggaInfo);
                }
                return GGAInfoList;
            }
            catch (Exception ex)
            {
                // If reading fails part-way, the error is logged and the rows read so far are
                // returned.
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                return GGAInfoList;
            }
            finally
            {
                // The reader is closed before the connection it reads from. A failed query gives
                // no reader, and the connection is closed only if it is still open, so this block
                // also runs cleanly when the query failed.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (sqlLteConn.State == System.Data.ConnectionState.Open)
                {
                    sqlLteConn.Close();
                }
            }
        }

        /// <summary>
        /// 插入多条记录
        /// </summary>
        public bool InsertMuti(List<IDBGetWriteStr> list)
        {
            // The list may hold any IDBGetWriteStr, not just GGAInfo objects, and this instance's
            // fields are not used.
            return DBUtils.ExcuteMutiNoneQuery(list, DBWriteType.Insert);
        }
        /// <summary>
        /// 获得新增数据库记录的字符串
        /// </summary>
        public string GetInsertStr()
        {
            // The id column is not written. The time uses the same text shape that the queries
            // compare against.
            string strInsert = "insert into GGAInfo(UserName,ReceiveTime,GGAData) values('" + EscapeSql(this.UserName) + "','" + this.ReceiveTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','" + EscapeSql(this.GGAData) + "');";
            return strInsert;
        }

        /// <summary>
        /// 获得修改数据库记录的字符串
        /// </summary>
        public string GetUpdateStr()
        {
            // The row is matched by ID alone, so an object never read from the table still has ID
            // 0.
            string strUpdate = "update GGAInfo Set UserName='" + EscapeSql(this.UserName) + "',ReceiveTime= '" + this.ReceiveTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "', " +
                "GGAData='" + EscapeSql(this.GGAData) + "' where [id]=" + this.ID + ";";
            return strUpdate;
        }
        /// <summary>
        /// 获得删除数据库记录的字符串
        /// </summary>
        public string GetDeleteStr()
        {
            // Matches by user name, not by ID, so this removes all rows of that user, not only the
            // row this object came from.
            string strDelete = "delete from GGAInfo where UserName='" + EscapeSql(this.UserName) + "';";
            return strDelete;
        }
        /// <summary>
        /// 根据用户名，开始，结束时间，获取单页数据集合
        /// </summary>
        /// <param name="username"></param>
        /// <param name="dtBeginTime"></param>
        /// <param name="dtEndTime"></param>
        /// <param name="nPageIndex"></param>
        /// <param name="nPageCount"></param>
        public List<GGAInfo> selectByNameAndTimeOnPageIndex(string username, DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex, int nPageCount)
        {
            //偏移量 20 ，取 10 个结果，SQLite的语句就是，select * from yourtablename limit 10 offset 20，第一个数字是偏移量，第二个数字是取的数量
            int nOffset = nPageCount * nPageIndex;

            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            // The page index starts at 0: index 2 with 10 per page gives an offset of 20, so rows
            // 21 to 30 of the match are returned. The user name must match exactly.
            string strSelect = "select * from GGAInfo where receiveTime > '" + dtBeginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + dtEndTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "'" +
                " and username='" + EscapeSql(username) + "' limit " + nPageCount + " offset " + nOffset + ";";
            return SelectGGAInfoCollection(strSelect);
        }


        public List<GGAInfo> selectByTimeOnPageIndex(DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex, int nPageCount)
        {
            //偏移量 20 ，取 10 个结果，SQLite的语句就是，select * from yourtablename limit 10 offset 20，第一个数字是偏移量，第二个数字是取的数量
            int nOffset = nPageCount * nPageIndex;

            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            // The same paging as the named variant, across all users in the time window.
            string strSelect = "select * from GGAInfo where receiveTime > '" + dtBeginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + dtEndTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "'" +
                " limit " + nPageCount + " offset " + nOffset + ";";
            return SelectGGAInfoCollection(strSelect);
        }

        public int selectCountByNameAndTime(string username, DateTime dtBeginTime, DateTime dtEndTime)
        {
            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            string strSelectCount = "select Count(*) from GGAInfo where receiveTime > '" + dtBeginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + dtEndTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and username='" + EscapeSql(username) + "';";
            // The result is a count of rows within the exclusive time window for one exact user
            // name, and it can size the pages of selectByNameAndTimeOnPageIndex.
            return DBUtils.selectRecordsCount(strSelectCount);
        }
        public int selectCountByTime(DateTime dtBeginTime, DateTime dtEndTime)
        {
            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            string strSelectCount = "select Count(*) from GGAInfo where receiveTime > '" + dtBeginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + dtEndTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "';";
            return DBUtils.selectRecordsCount(strSelectCount);
        }
        public int selectCountByUPrefixAndTime(string username, DateTime dtBeginTime, DateTime dtEndTime)
        {
            // An empty prefix would turn the like pattern into '%', which matches every user, so
            // it is refused here. A null name fails at this call instead.
            if (username.Equals(""))
            {
                throw new ArgumentException("Username can not be null when use fuzzy search.");
            }
            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            // The trailing % makes this a prefix match: "base" counts users such as "base1" and
            // "baseX".
            string strSelectCount = "select Count(*) from GGAInfo where receiveTime > '" + dtBeginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + dtEndTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and username like '" + EscapeSql(username) + "%';";
            return DBUtils.selectRecordsCount(strSelectCount);
        }
        public List<GGAInfo> selectByUPrefixAndTimeOnPageIndex(string username, DateTime dtBeginTime, DateTime dtEndTime, int nPageIndex, int nPageCount)
        {
            //偏移量 20 ，取 10 个结果，SQLite的语句就是，select * from yourtablename limit 10 offset 20，第一个数字是偏移量，第二个数字是取的数量
            int nOffset = nPageCount * nPageIndex;

            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            // A prefix match with paging, the page counterpart of selectCountByUPrefixAndTime.
            // Unlike that method, an empty prefix is not refused here and matches all users.
            string strSelect = "select * from GGAInfo where receiveTime > '" + dtBeginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + dtEndTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "'" +
                " and username like '" + EscapeSql(username) + "%' limit " + nPageCount + " offset " + nOffset + ";";
            return SelectGGAInfoCollection(strSelect);
        }

        /// <summary>
        /// 根据用户名前缀，开始，结束时间，查询数据库
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        public List<GGAInfo> SelectByUPrefixAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            string strDTFormat = "yyyy-MM-dd HH:mm:ss";
            // The same prefix match without paging, returning every matching row in the window.
            string strSelect = "select * from GGAInfo where receiveTime > '" + beginTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and receiveTime< '" + endTime.ToString(strDTFormat, CultureInfo.InvariantCulture) + "' and username like '" + EscapeSql(userName) + "%';";
            return SelectGGAInfoCollection(strSelect);
        }
    }
}
