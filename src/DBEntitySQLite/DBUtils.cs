/*
 * Static helpers for the SQLite database. Most methods build a new connection from the
 * "conStrSQLite" entry of the application configuration, open it, run SQL and close it in a
 * finally block. VacuumDB instead connects to a file path given by the caller. Errors are logged
 * through RecvToFile.writeLogFile and turned into a false, null or -1 result. ExecuteQuery is the
 * one method that leaves its connection open, because the reader it returns still needs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Data.SQLite;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using NtripCaster.Properties;
using NtripCaster.Interface;
using System.Data.Common;



namespace NtripCaster.DBEntitySQLite
{
    public class DBUtils
    {
        /// <summary>
        /// 获取数据库连接
        /// </summary>
        public static SQLiteConnection GetSQLiteConnection()
        {
            // The configuration must define "conStrSQLite"; if it does not, the indexer gives null
            // and ToString throws.
            SQLiteConnection sqliteConn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["conStrSQLite"].ToString());
           
            return sqliteConn;
        }
        public static SQLiteConnection GetSQLiteConnection(string dbFilePath)
        {
            // The path goes into the connection string verbatim, with no other keywords added.
            string strCoon = string.Format("Data Source={0};", dbFilePath);
            SQLiteConnection sqliteConn = new SQLiteConnection(strCoon);
            return sqliteConn;
        }

        /****************************增删改通用函数*****************************/
        /// <summary>
        /// Insert/Update/delete single item info 
        /// </summary>
        public static bool ExecuteNoneQuery(String strSql)
        {
            SQLiteConnection sqlConn =GetSQLiteConnection();
            SQLiteCommand sqlComm = new SQLiteCommand(strSql, sqlConn);
            try
            {
                if (sqlConn.State != ConnectionState.Open)
                    sqlConn.Open();
                // Returns true only if at least one row changed; SQL errors are logged and give
                // false.
                int nExecute = sqlComm.ExecuteNonQuery();
                // A statement that changes no rows, such as a delete with no match, also returns
                // false, the same result as a failure.
                if (nExecute > 0)
                    return true;
            }
            catch (InvalidOperationException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            catch (SQLiteException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            finally
            {
                if (sqlConn.State == ConnectionState.Open)
                    sqlConn.Close();
            }
            return false;
        }
        /// <summary>
        /// Insert/Update/delete multi items info 
        /// </summary>
        public static bool ExcuteMutiNoneQuery(List<IDBGetWriteStr> list, DBWriteType writeType)
        {
            // Runs every statement in one transaction, so either all of the list is applied or
            // none of it.
            SQLiteConnection sqlConn = GetSQLiteConnection();
            SQLiteCommand sqlComm = new SQLiteCommand(sqlConn);
            SQLiteTransaction st = null;
            try
            {
                if (sqlConn.State == ConnectionState.Closed)
                    sqlConn.Open();
                 st= sqlConn.BeginTransaction();
                // Each item supplies its own SQL. Any writeType other than Insert or Update
                // deletes. An empty list commits an empty transaction and returns true.
                foreach (IDBGetWriteStr t in list)
                {
                    string dbStrSql;
                    if(writeType == DBWriteType.Insert)
                        dbStrSql= t.GetInsertStr();
                    else if (writeType == DBWriteType.Update)
                        dbStrSql = t.GetUpdateStr();
                   else
                        dbStrSql = t.GetDeleteStr();
                   // One command object is reused, and only its text changes for each statement.
                   sqlComm.CommandText = dbStrSql;
                    sqlComm.ExecuteNonQuery();
                }
               st.Commit();
                return true;
            }
            catch (Exception ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                // st is still null when opening the connection or starting the transaction failed,
                // so there is nothing to roll back.
                if (st != null)
                    st.Rollback();
                return false;
            }
            finally
            {
                sqlConn.Close();
            }
        }
        /// <summary>
        /// EXECUTE query
        /// </summary>
        public static SQLiteDataReader ExecuteQuery(SQLiteConnection sqliteConn, String strSelectSql)
        {
            // On success the connection stays open and the caller owns both the reader and the
            // connection, and must close both. On a logged failure the method returns null and the
            // connection may still be open.
            SQLiteDataReader sqlDr = null;
            SQLiteCommand sqlComm = new SQLiteCommand(strSelectSql, sqliteConn);
            try
            {
                if (sqliteConn.State == ConnectionState.Closed)
                    sqliteConn.Open();
                sqlDr = sqlComm.ExecuteReader();
                return sqlDr;
            }
            catch (InvalidOperationException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                if (sqlDr != null && !sqlDr.IsClosed)
                    sqlDr.Close();
                return null;
            }
            catch (SQLiteException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                if (sqlDr != null && !sqlDr.IsClosed)
                    sqlDr.Close();
                return null;
            }
        }
        /// <summary>
        /// EXECUTE query:testied
        /// </summary>
        /// <param name="sqlSelect">'select count(*) from BasicStation'</param>
        public static int selectRecordsCount(String sqlSelect)
        {
            // Reads the first column of the first row through its text form. A query that returns
            // no row gives 0. A parse or SQLite error gives -1, which the page-count callers treat
            // as no pages.
            SQLiteConnection sqliteConn = GetSQLiteConnection();
            SQLiteCommand sqlComm = new SQLiteCommand(sqlSelect, sqliteConn);
            SQLiteDataReader sqlDr = null;
            try
            {
                if (sqliteConn.State == ConnectionState.Closed)
                    sqliteConn.Open();
                sqlDr = sqlComm.ExecuteReader();
                int nCount = 0;
                if (sqlDr.Read())
                {
                    nCount = Int32.Parse(sqlDr[0].ToString());
                }
                return nCount;
            }
            catch (FormatException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                return -1;
            }
            catch (SQLiteException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                return -1;
            }
            finally
            {
                if(sqlDr != null && !sqlDr.IsClosed)
                    sqlDr.Close();
                sqliteConn.Close();
            }
        }

        /// <summary>
        /// Empties the GGAInfo and UserLog tables without dropping them. The two deletes are not in
        /// a transaction, so if the second fails, the first stays done.
        /// </summary>
        public static void InitialDB()
        {
            SQLiteConnection sqliteConn = GetSQLiteConnection();
            SQLiteCommand sqlComm = new SQLiteCommand(sqliteConn);
            try
            {
                if (sqliteConn.State == ConnectionState.Closed)
                    sqliteConn.Open();
                sqlComm.CommandText = "delete from GGAInfo;";
                sqlComm.ExecuteNonQuery();
                sqlComm.CommandText = "delete from UserLog;";
                sqlComm.ExecuteNonQuery();

            }
            catch (SQLiteException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            finally
            {
                sqliteConn.Close();

            }
        }
        /// <summary>
        /// VACUUM rebuilds the database file at dbFilePath to reclaim space from deleted rows.
        /// Failures are only logged.
        /// </summary>
        public static void VacuumDB(string dbFilePath)
        {
            SQLiteConnection sqliteConn = GetSQLiteConnection(dbFilePath);
            string sqlStr = "Vacuum;";
            SQLiteCommand sqlComm = new SQLiteCommand(sqlStr, sqliteConn);
            try
            {
                if(sqliteConn.State != ConnectionState.Open)
                    sqliteConn.Open();
                sqlComm.ExecuteNonQuery();
            }
            catch (SQLiteException ex)
            {
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            finally
            {
                if (sqliteConn.State == ConnectionState.Open)
                    sqliteConn.Close();
            }
        }
    }
}
