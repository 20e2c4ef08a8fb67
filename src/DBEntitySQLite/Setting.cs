/*
 * Holds the caster's configuration as one shared instance backed by a SQLite Setting table. The
 * first call to SingleSetting builds the instance, which sets default values and then overwrites
 * them from the first row read, if there is one. Callers edit the shared instance's properties and
 * save them with UpdateSetting, which replaces the table contents with this object's values inside
 * one transaction. InsertSetting instead appends a row built from another instance. InsertSetting,
 * ReadFirstSetting and UpdateSetting each take a connection from DBUtils, open it and close it
 * again before returning.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;

namespace NtripCaster.DBEntitySQLite
{
    public class Setting
    {
        /// <summary>
        /// Shared instance handed out by SingleSetting; it stays null until the first call.
        /// </summary>
        private static Setting set=null;
        public int ID { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public int UPort { get; set; }
        public int WebPort { get; set; }
        /// <summary>
        /// Flag-like values are kept as int and are written and read as integers through int.Parse,
        /// so any integer round-trips, not just 0 or 1.
        /// </summary>
        public int bBoot { get; set; }
        public int bAutoStart { get; set; }
        public int bUseBasePassWord { get; set; }
        public string BasePassword { get; set; }
        public int bUseRoverPassWord { get; set; }
        public int BaseTimeOut { get; set; }

        /// <summary>
        /// Private, so outside code gets an instance only through SingleSetting. Defaults are
        /// assigned before the read so they remain when the table is empty. Any exception that
        /// reaches this handler is shown in a message box and not rethrown, so construction always
        /// completes.
        /// </summary>
        private Setting()
        {
            try
            {
                IP = "127.0.0.1";
                BasePassword = "1234";
                ReadFirstSetting();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Creates and loads the instance on the first call. Later calls return the same object
        /// without rereading the table, so its values reflect in-memory edits rather than the
        /// stored row.
        /// </summary>
        public static Setting SingleSetting()
        {
            if (set==null)
            {
                set = new Setting();
            }
            return set;
        }

        /// <summary>
        /// Appends a row built from the setting argument, not from this instance. Returns true only
        /// when the insert reports at least one affected row, and false on any exception. The
        /// connection is opened only if it is closed, and the finally block closes it.
        /// </summary>
        public bool InsertSetting(Setting setting)
        {
            string strSQLiteCmd = "insert into Setting (IP,Port,UPort,WebPort,bBoot,bAutoStart,bUseBasePassWord,BasePassword,bUseRoverPassWord,BaseTimeOut)" +
                "values(@IP,@Port,@UPort,@WebPort,@bBoot,@bAutoStart,@bUseBasePassWord,@BasePassword,@bUseRoverPassWord,@BaseTimeOut);";
            SQLiteConnection connection = DBUtils.GetSQLiteConnection();
            SQLiteCommand cmd = new SQLiteCommand(strSQLiteCmd, connection);
            AddSettingParameters(cmd, setting);
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                return cmd.ExecuteNonQuery() > 0;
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

        /// <summary>
        /// Binds the ten named parameters used by the insert statements in InsertSetting and
        /// UpdateSetting. Null strings are bound as empty strings. ID is not among the bound
        /// values.
        /// </summary>
        private static void AddSettingParameters(SQLiteCommand cmd, Setting setting)
        {
            cmd.Parameters.AddWithValue("@IP", setting.IP ?? string.Empty);
            cmd.Parameters.AddWithValue("@Port", setting.Port);
            cmd.Parameters.AddWithValue("@UPort", setting.UPort);
            cmd.Parameters.AddWithValue("@WebPort", setting.WebPort);
            cmd.Parameters.AddWithValue("@bBoot", setting.bBoot);
            cmd.Parameters.AddWithValue("@bAutoStart", setting.bAutoStart);
            cmd.Parameters.AddWithValue("@bUseBasePassWord", setting.bUseBasePassWord);
            cmd.Parameters.AddWithValue("@BasePassword", setting.BasePassword ?? string.Empty);
            cmd.Parameters.AddWithValue("@bUseRoverPassWord", setting.bUseRoverPassWord);
            cmd.Parameters.AddWithValue("@BaseTimeOut", setting.BaseTimeOut);
        }

        /// <summary>
        /// Loads the first row of an unordered select into this instance; with no rows, the
        /// constructor's defaults remain. Each numeric value goes through ToString and int.Parse,
        /// so a DBNull column, which becomes an empty string, or non-numeric text throws
        /// FormatException. The general handler logs that exception to file, and fields assigned
        /// before the failure keep their new values.
        /// </summary>
        private void ReadFirstSetting()
        {
            string strSQLCmd = "select * from Setting ;";
            SQLiteConnection sqlliteConnection = DBUtils.GetSQLiteConnection();
            SQLiteCommand sqlliteCommand = new SQLiteCommand(strSQLCmd,sqlliteConnection);
            SQLiteDataReader sqlliteReader = null;
            try
            {
                sqlliteConnection.Open();
                sqlliteReader = sqlliteCommand.ExecuteReader();
                if (!sqlliteReader.Read())
                {
                    sqlliteReader.Close();
                    sqlliteConnection.Close();
                    return;
                }
                ID = int.Parse(sqlliteReader[ID].ToString());
                IP = sqlliteReader["IP"].ToString();
                Port = int.Parse(sqlliteReader["PORT"].ToString());
                UPort = int.Parse(sqlliteReader["UPort"].ToString());
                WebPort = int.Parse(sqlliteReader["WebPort"].ToString());
                bBoot = int.Parse(sqlliteReader["bBoot"].ToString());
                bAutoStart = int.Parse(sqlliteReader["bAutoStart"].ToString());
                bUseBasePassWord = int.Parse(sqlliteReader["bUseBasePassWord"].ToString());
                BasePassword = sqlliteReader["BasePassword"].ToString();
                bUseRoverPassWord = int.Parse(sqlliteReader["bUseRoverPassWord"].ToString());
                BaseTimeOut = int.Parse(sqlliteReader["BaseTimeOut"].ToString());
                sqlliteReader.Close();
                sqlliteConnection.Close();
                return;
            }
            catch (InvalidOperationException)
            {
                sqlliteConnection.Close();
                return;
            }
            catch (Exception ex)
            {
                // Other failures are logged with their type and stack trace. The reader is closed
                // only if ExecuteReader had already returned one.
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                if (sqlliteReader != null)
                {
                    sqlliteReader.Close();
                }
                sqlliteConnection.Close();
                return;
            }
            finally
            {
                if (sqlliteConnection.State==System.Data.ConnectionState.Open)
                {
                    sqlliteConnection.Close();
                }
            }
        }

        

        /// <summary>
        /// Removes every row of the Setting table through DBUtils.ExecuteNoneQuery and returns that
        /// call's result.
        /// </summary>
        public bool DeleteSetting(int id)
        {
            string strCmd = "delete from setting;";
            return DBUtils.ExecuteNoneQuery(strCmd);
        }

        /// <summary>
        /// Saves this instance by deleting all rows and then inserting one row with its current
        /// values, so on success the table holds exactly one row. If either statement throws, the
        /// transaction is rolled back and false is returned, which leaves the previous rows in
        /// place.
        /// </summary>
        public bool UpdateSetting()
        {
            string strCmd = "insert into Setting (IP,Port,UPort,WebPort,bBoot,bAutoStart,bUseBasePassWord,BasePassword,bUseRoverPassWord,BaseTimeOut)" +
                "values(@IP,@Port,@UPort,@WebPort,@bBoot,@bAutoStart,@bUseBasePassWord,@BasePassword,@bUseRoverPassWord,@BaseTimeOut);";
            string strDelCMD = "delete from setting";
            SQLiteConnection connection = DBUtils.GetSQLiteConnection();
            SQLiteCommand cmd = new SQLiteCommand(connection);
            SQLiteTransaction trans = null;
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                // The transaction begins before the delete, so a failed insert cannot leave the
                // table emptied.
                trans = connection.BeginTransaction();
                cmd.CommandText = strDelCMD;
                cmd.ExecuteNonQuery();
                cmd.CommandText = strCmd;
                AddSettingParameters(cmd, this);
                cmd.ExecuteNonQuery();
                trans.Commit();
                connection.Close();
                return true;
            }
            catch (Exception)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }
                connection.Close();
                return false;
            }finally
            {
                if (connection.State==System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
    }
}
