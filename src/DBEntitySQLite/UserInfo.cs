/*
 * Holds one row of the UserInfo table and runs that table's reads and writes. Reads go through
 * SelectUserCollection, which binds at most one @value parameter and maps each row with
 * GetUserObject. Writes go through ExecuteUserCommand, which binds every field of the current
 * object. Each call opens and closes its own connection from DBUtils and turns any exception into
 * null. The IDBGetWriteStr methods instead build literal SQL text for batch runs such as
 * DeleMutiUserById, and LimitTime is written as text in dateTimeFormat and cast back to DateTime
 * on read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data.SQLite;
using NtripCaster.Interface;

namespace NtripCaster.DBEntitySQLite
{
    /// <summary>
    /// 用户账号表的实体，同时负责读写UserInfo表；批量删除时提供自己的SQL语句。
    /// </summary>
    public class UserInfo : IDBGetWriteStr
    {
        /// <summary>
        /// Filled from the database: InsertSingleUser sets it after an insert, and the update and
        /// delete statements use it as the key.
        /// </summary>
        public int ID { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Telephone { get; set; }
        public DateTime LimitTime { get; set; }

        /// <summary>
        /// Same text format as the other tables, so LimitTime reads back as a DateTime.
        /// </summary>
        private const string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Returns an empty list for an empty table and null when the query fails.
        /// </summary>
        public List<UserInfo> SelectAllUser()
        {
            return SelectUserCollection("select * from UserInfo;", null);
        }

        /// <summary>
        /// 按ID查询，结果填入当前对象；没有该ID时对象不变。
        /// </summary>
        public void SelectSingleUser(int id)
        {
            List<UserInfo> list = SelectUserCollection("select * from UserInfo where ID=@value;", id);
            // A failed query (null) and a missing ID both leave the fields as they were, so
            // callers cannot tell the two apart.
            if (list == null || list.Count == 0)
            {
                return;
            }
            UserInfo user = list[0];
            ID = user.ID;
            UserName = user.UserName;
            UserPassword = user.UserPassword;
            Company = user.Company;
            Contact = user.Contact;
            Telephone = user.Telephone;
            LimitTime = user.LimitTime;
        }

        /// <summary>
        /// 按用户名前缀查询，查询失败返回null。
        /// </summary>
        public List<UserInfo> SelcetUserByPerfix(string strPerfix)
        {
            // The null fallback keeps @value bound; an empty prefix makes the pattern just '%',
            // which matches every user, and any % or _ in the prefix acts as a LIKE wildcard.
            return SelectUserCollection("select * from UserInfo where UserName like @value || '%';", strPerfix ?? string.Empty);
        }

        /// <summary>
        /// 按用户名查询，没有该用户或查询失败返回null。
        /// </summary>
        public static UserInfo SelectUserByName(string strName)
        {
            List<UserInfo> list = SelectUserCollection("select * from UserInfo where UserName=@value;", strName ?? string.Empty);
            // If several rows share the name, the first one read is returned.
            return (list == null || list.Count == 0) ? null : list[0];
        }

        /// <summary>
        /// 插入当前对象，成功后ID为新记录的ID。
        /// </summary>
        public bool InsertSingleUser()
        {
            // Both statements share one command and connection because last_insert_rowid() reports
            // the last insert made on that connection; the insert itself returns no rows, so
            // ExecuteScalar yields the new rowid.
            string strCmd = "insert into UserInfo (UserName,UserPassword,Company,Contact,Telephone,LimitTime)" +
                            "values(@UserName,@UserPassword,@Company,@Contact,@Telephone,@LimitTime);select last_insert_rowid();";
            object id = ExecuteUserCommand(strCmd);
            if (id == null)
            {
                return false;
            }
            // The rowid arrives as a 64-bit integer; Convert.ToInt32 throws OverflowException
            // above int.MaxValue, and this call is outside any catch.
            ID = Convert.ToInt32(id);
            return true;
        }

        public bool UpdateUserInfo()
        {
            string strCmd = "update UserInfo set UserName=@UserName,UserPassword=@UserPassword,Company=@Company," +
                            "Contact=@Contact,Telephone=@Telephone,LimitTime=@LimitTime where ID=@ID;select changes();";
            object count = ExecuteUserCommand(strCmd);
            // changes() is the row count of the update: 1 when a row with this ID exists and 0
            // when none does, so a missing ID also returns false.
            return count != null && Convert.ToInt32(count) > 0;
        }

        public bool DeleMutiUserById(List<IDBGetWriteStr> list)
        {
            return DBUtils.ExcuteMutiNoneQuery(list, DBWriteType.Delete);
        }

        /// <summary>
        /// 执行带当前对象参数的语句，返回其最后一条select的结果，失败返回null。
        /// </summary>
        private object ExecuteUserCommand(string strCmd)
        {
            SQLiteConnection connection = DBUtils.GetSQLiteConnection();
            SQLiteCommand command = new SQLiteCommand(strCmd, connection);
            command.Parameters.AddWithValue("@UserName", UserName ?? string.Empty);
            command.Parameters.AddWithValue("@UserPassword", UserPassword ?? string.Empty);
            command.Parameters.AddWithValue("@Company", Company ?? string.Empty);
            command.Parameters.AddWithValue("@Contact", Contact ?? string.Empty);
            command.Parameters.AddWithValue("@Telephone", Telephone ?? string.Empty);
            // InvariantCulture keeps the ':' in the format a literal colon whatever the thread
            // culture, so the stored text has the same shape on every machine.
            command.Parameters.AddWithValue("@LimitTime", LimitTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture));
            // @ID is bound on every call; the insert text simply does not reference it.
            command.Parameters.AddWithValue("@ID", ID);
            try
            {
                connection.Open();
                return command.ExecuteScalar();
            }
            catch (Exception)
            {
                // Every exception becomes null, which the callers read as failure.
                return null;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// 执行查询，@value为查询参数；失败返回null。
        /// </summary>
        private static List<UserInfo> SelectUserCollection(string strSql, object value)
        {
            SQLiteConnection connection = DBUtils.GetSQLiteConnection();
            SQLiteCommand command = new SQLiteCommand(strSql, connection);
            if (value != null)
            {
                // The parameter is skipped for a null value, so SelectAllUser, whose SQL has no
                // @value, runs without parameters.
                command.Parameters.AddWithValue("@value", value);
            }
            List<UserInfo> list = new List<UserInfo>();
            try
            {
                connection.Open();
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A bad row throws inside the try, so one unreadable row makes the whole
                        // query return null.
                        list.Add(GetUserObject(reader));
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                connection.Close();
            }
        }

        private static UserInfo GetUserObject(SQLiteDataReader reader)
        {
            // DBNull in a string column becomes an empty string through ToString; LimitTime must
            // come back from the provider as a DateTime, or the cast throws.
            return new UserInfo
            {
                ID = int.Parse(reader["ID"].ToString()),
                UserName = reader["UserName"].ToString(),
                UserPassword = reader["UserPassword"].ToString(),
                Company = reader["Company"].ToString(),
                Contact = reader["Contact"].ToString(),
                Telephone = reader["Telephone"].ToString(),
                LimitTime = (DateTime)reader["LimitTime"]
            };
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so a'b becomes a''b and the value stays inside its quoted
            // literal; null stays null and concatenates as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 实现接口

        public string GetInsertStr()
        {
            // ID is left out so that the database assigns it.
            return "insert into UserInfo(UserName,UserPassword,Company,Contact,Telephone,LimitTime) values('"
                + EscapeSql(UserName) + "','" + EscapeSql(UserPassword) + "','" + EscapeSql(Company) + "','"
                + EscapeSql(Contact) + "','" + EscapeSql(Telephone) + "','" + LimitTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "');";
        }

        public string GetUpdateStr()
        {
            return "update UserInfo set UserName='" + EscapeSql(UserName) + "',UserPassword='" + EscapeSql(UserPassword)
                + "',Company='" + EscapeSql(Company) + "',Contact='" + EscapeSql(Contact) + "',Telephone='" + EscapeSql(Telephone)
                + "',LimitTime='" + LimitTime.ToString(dateTimeFormat, CultureInfo.InvariantCulture) + "' where ID=" + ID + ";";
        }

        public string GetDeleteStr()
        {
            return "delete from UserInfo where ID=" + ID + ";";
        }

        #endregion
    }
}
