/*
 * Maps one row of the UserLog table, which holds a user's login and logout events, and runs its
 * queries through DBUtils with OleDb readers. Text values are placed into the SQL with quotes
 * doubled, and dates go as values for the "?" placeholders, passed along with the SQL. Every query
 * funnels through SelectUserLogCollection, which turns each reader row into a UserLog by column
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;


namespace NtripCaster.DBEntry
{
    /// <summary>
    /// user login/logout info in base-station
    /// </summary>
    public class UserLog
    {
        public int ID
        {
            get;
            set;
        }
        public string UserName
        {
            get;
            set;
        }
        public DateTime RealTime
        {
            get;
            set;
        }
        public string Event
        {
            get;
            set;
        }

        /// <summary>
        /// Doubles single quotes so a name stays inside its literal: O'Neil becomes 'O''Neil'. A
        /// null value stays null and turns into '' when concatenated.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public bool InsertSingleInfo(UserLog userLog)
        {
            // RealTime goes as a date parameter, so the machine's date format plays no part.
            String insertStr = "insert into UserLog(username,realtime,event) values('" + EscapeSql(userLog.UserName) + "',?,'" + EscapeSql(userLog.Event) + "');";

            // The return value is DBUtils.ExecuteNoneQuery's result.
            return DBUtils.ExecuteNoneQuery(insertStr, userLog.RealTime);
        }

        public List<UserLog> SelectByDateTime(DateTime beginTime, DateTime endTime)
        {
            // Both bounds are exclusive, and they go as date parameters, not as text in the
            // machine's date format.
            String selectStr = "select * from UserLog where realtime > ? and realTime< ?;";
            return SelectUserLogCollection(selectStr, beginTime, endTime);
        }
        public bool DeleteByID(int id)
        {
            // id is an int, so it is appended directly with no quoting.
            String deleteStr = "delete from UserLog where id=" + id + ";";
            return DBUtils.ExecuteNoneQuery(deleteStr);
        }
        public List<UserLog> SelectByUserName(string userName)
        {
            // Exact, whole-value match on username.
            String selectStr = "select * from UserLog where username= '" + EscapeSql(userName) + "';";
            return SelectUserLogCollection(selectStr);
        }
        public List<UserLog> SelectByUNameAndDTime(string userName, DateTime beginTime, DateTime endTime)
        {
            // The user name goes into the SQL text, while the two dates fill the "?" placeholders
            // in order.
            String selectStr = "select * from UserLog where username='" + EscapeSql(userName) + "' and realtime > ? and realTime< ?;";
            return SelectUserLogCollection(selectStr, beginTime, endTime);
        }

        private UserLog GetUserLogObject(OleDbDataReader reader)
        {

            // Columns are read by name. id is parsed from its text form, and realtime must hold a
            // date, since the cast throws for any other value, including DBNull.
            UserLog userObj = new UserLog()
            {
                ID = Int32.Parse(reader["id"].ToString()),
                UserName = reader["userName"].ToString(),
                RealTime = (DateTime)reader["realtime"],
                Event = reader["event"].ToString()
            };
            return userObj;
        }

        /// <summary>
        /// Any exception while reading is logged and returns the rows collected so far.
        /// </summary>
        public List<UserLog> SelectUserLogCollection(String strSql, params object[] values)
        {
            OleDbConnection conn = DBUtils.GetOleDbConnection();
            OleDbDataReader reader = DBUtils.ExecuteQuery(conn, strSql, values);
            List<UserLog> userLogCol = new List<UserLog>();
            try
            {

                // A conversion error in GetUserLogObject stops the loop, and the catch returns the
                // rows already added.
                while (reader.Read())
                {
                    UserLog userObj = GetUserLogObject(reader);
                    userLogCol.Add(userObj);
                }
                return userLogCol;
            }
            catch (Exception ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                return userLogCol;
            }
            finally
            {
                // The connection is closed only if it is open.
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();

            }
        }
    }
}
