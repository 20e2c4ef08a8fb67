/*
 * Maps rows of an OleDb UserInfo table to user records and back. Reads use DBUtils.ExecuteQuery or
 * a parameterised command, and GetUserObject turns each row into a new UserInfo. Writes build an
 * insert or update statement, and ExecuteUserCommand binds the six non-key fields by position. The
 * select, insert and update paths close the connection in finally if it is still open. Lookups
 * turn some failures into null, and writes report failure as false.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace NtripCaster.DBEntry
{
    /// <summary>
    /// Instances serve both as records and as access objects; the instance methods act on their
    /// arguments and not on the instance's own fields.
    /// </summary>
    public class UserInfo
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Telephone { get; set; }
        public DateTime LimitTime { get; set; }

        /// <summary>
        /// Reads every row into a list; an empty table gives an empty list. If the reader is null,
        /// Read throws NullReferenceException and null is returned instead, so callers must handle
        /// both an empty list and null.
        /// </summary>
        public List<UserInfo> SelectAllUser()
        {
            OleDbConnection connection = DBUtils.GetOleDbConnection();
            string strCmd = "select * from UserInfo;";
            List<UserInfo> liuser = new List<UserInfo>();
            OleDbDataReader oleReader = DBUtils.ExecuteQuery(connection, strCmd);
            try
            {
                while (oleReader.Read())
                {
                    liuser.Add(GetUserObject(oleReader));
                }
                return liuser;
            }
            catch (NullReferenceException)
            {
                return null;
            }
            finally
            {
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }

        }

        /// <summary>
        /// The int id is concatenated into the SQL as plain digits. Returns the first matching row,
        /// or null when no row matches or the reader is null.
        /// </summary>
        public UserInfo SelectSingleUser(int id)
        {
            OleDbConnection connection = DBUtils.GetOleDbConnection();
            string strCmd = "select * from UserInfo where Id=" + id + ";";
            OleDbDataReader oleReader = DBUtils.ExecuteQuery(connection, strCmd);
            try
            {
                if (!oleReader.Read())
                {
                    return null;
                }
                return GetUserObject(oleReader);
            }
            catch (NullReferenceException)
            {
                return null;
            }
            finally
            {
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Binds the name as a positional parameter, because OleDb matches "?" placeholders by
        /// order and not by name; a null name is searched as an empty string. Returns the first
        /// matching row, or null when there is no match or one of the caught null-reference,
        /// database or invalid-operation exceptions occurs.
        /// </summary>
        public static UserInfo SelectUserByName(string strName)
        {
            string strCmd = "select * from UserInfo where UserName=?;";
            OleDbConnection connection = DBUtils.GetOleDbConnection();
            OleDbCommand command = new OleDbCommand(strCmd, connection);
            command.Parameters.AddWithValue("?", strName ?? string.Empty);
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                OleDbDataReader oleReader = command.ExecuteReader();
                if (oleReader.Read())
                {
                    return GetUserObject(oleReader);
                }
                return null;

            }
            catch (NullReferenceException)
            {
                return null;
            }
            catch (OleDbException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            finally
            {
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// ID must be integer text and LimitTime must hold a date, because the cast is direct;
        /// either case otherwise throws. Text columns holding DBNull become empty strings through
        /// ToString.
        /// </summary>
        protected static UserInfo GetUserObject(OleDbDataReader oleReader)
        {
            return new UserInfo
            {
                ID = int.Parse(oleReader["ID"].ToString()),
                UserName = oleReader["UserName"].ToString(),
                UserPassword = oleReader["UserPassword"].ToString(),
                Company = oleReader["Company"].ToString(),
                Contact = oleReader["Contact"].ToString(),
                Telephone = oleReader["Telephone"].ToString(),
                LimitTime = (DateTime)oleReader["LimitTime"]
            };
        }

        /// <summary>
        /// ID is left out of the insert. The column list order matches the parameter order used in
        /// ExecuteUserCommand.
        /// </summary>
        public bool InsertSingleUser(UserInfo user)
        {
            string strCmd = "insert into UserInfo (username,userpassword,company,contact,telephone,limittime)" +
                            "values(?,?,?,?,?,?);";
            return ExecuteUserCommand(strCmd, user);
        }

        /// <summary>
        /// The six placeholders come before the where clause so the positional parameters line up.
        /// The row is chosen by user.ID, concatenated as digits.
        /// </summary>
        public bool UpdateUserInfo(UserInfo user)
        {
            string strCmd = "update UserInfo set username=?,userpassword=?,Company=?,contact=?,telephone=?,limittime=? where id=" + user.ID + ";";
            return ExecuteUserCommand(strCmd, user);
        }

        /// <summary>
        /// Deletes the row with that id through DBUtils.ExecuteNoneQuery and returns that call's
        /// result.
        /// </summary>
        public bool DeleteUserInfo(int id)
        {
            string strCmd = "delete from UserInfo where id=" + id + ";";
            return DBUtils.ExecuteNoneQuery(strCmd);
        }

        /// <summary>
        /// The binding order must match the "?" order in both statements: name, password, company,
        /// contact, telephone, limit time. The date parameter is typed explicitly as
        /// OleDbType.Date. Returns true when at least one row is affected. Zero rows, as when an
        /// update finds no matching id, gives false, and so does any exception.
        /// </summary>
        private static bool ExecuteUserCommand(string strCmd, UserInfo user)
        {
            OleDbConnection connection = DBUtils.GetOleDbConnection();
            OleDbCommand command = new OleDbCommand(strCmd, connection);
            command.Parameters.AddWithValue("?", user.UserName ?? string.Empty);
            command.Parameters.AddWithValue("?", user.UserPassword ?? string.Empty);
            command.Parameters.AddWithValue("?", user.Company ?? string.Empty);
            command.Parameters.AddWithValue("?", user.Contact ?? string.Empty);
            command.Parameters.AddWithValue("?", user.Telephone ?? string.Empty);
            command.Parameters.AddWithValue("?", user.LimitTime).OleDbType = OleDbType.Date;
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return command.ExecuteNonQuery() > 0;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
    }
}
