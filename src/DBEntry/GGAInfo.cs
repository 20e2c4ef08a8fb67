/*
 * Maps rows of the GGAInfo table through OleDb. Times are sent as positional ? parameters that
 * DBUtils binds in order, and text is inlined after quote doubling. Every select goes through
 * SelectGGAInfoCollection, which reads rows into objects and logs any error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace NtripCaster.DBEntry
{
    public class GGAInfo
    {
        public int ID { set; get; }
        public string UserName { set; get; }
        public DateTime ReceiveTime { set; get; }
         
         public string GGAData { set; get; }
         /// <summary>
         /// The values come from the GGAInfo argument, not from this instance.
         /// </summary>
         public bool InsertGGAInfo(GGAInfo GGAInfo)
         {
             // ReceiveTime goes as a date parameter, so the machine's date format plays no part.
             string strSqlInsert = "insert into GGAInfo(UserName,ReceiveTime,GGAData) values('" 
                 + EscapeSql(GGAInfo.UserName) + "',?,'" + EscapeSql(GGAInfo.GGAData)
                 + "');";

             // The single ? placeholder is filled with ReceiveTime.
             return DBUtils.ExecuteNoneQuery(strSqlInsert, GGAInfo.ReceiveTime);
         }

         /// <summary>
         /// Removes every row for that user name.
         /// </summary>
         public bool DeleteGGAInfo(string strUser)
         {
             string strSqlDelete = "delete from GGAInfo where UserName='" + EscapeSql(strUser) + "';";

             return DBUtils.ExecuteNoneQuery(strSqlDelete);
         }
         public List<GGAInfo> SelectByDateTime(DateTime beginTime, DateTime endTime)
         {
             // The bounds go as date parameters, so the machine's date format plays no part.
             string strSql = "select * from GGAInfo where receiveTime > ? and receiveTime< ?;";

             // The two ? placeholders take beginTime and then endTime in that order, and both
             // bounds are strict.
             return this.SelectGGAInfoCollection(strSql, beginTime, endTime);
         }

         public List<GGAInfo> SelectByUNameAndDTime(string userName, DateTime beginTime, DateTime endTime)
         {
             string strSql = "select * from GGAInfo where username='" + EscapeSql(userName) + "' and receiveTime > ?"
                            + " and receiveTime< ?;";

             return this.SelectGGAInfoCollection(strSql, beginTime, endTime);
         }

         /// <summary>
         /// 把下一个GGAInfo的内存工作由辅助这来完成
         /// </summary>
         /// <param name="reader"></param>
         /// <returns></returns>
         private GGAInfo GetGGAInfoObject(OleDbDataReader reader)
         {
             
             // A receiveTime that is not a DateTime makes the cast throw, and that is handled in
             // SelectGGAInfoCollection.
             GGAInfo GGAInfoObj = new GGAInfo()
             {
                 ID = int.Parse(reader["id"].ToString()),
                 UserName = reader["userName"].ToString()
                 ,
                 ReceiveTime = (DateTime)reader["receiveTime"]
                 ,
                 GGAData = reader["GGAData"].ToString()
             };

             return GGAInfoObj;

         }

         /// <summary>
         /// Any read or conversion error is logged, ends the loop and returns only the rows read so
         /// far, with no exception raised.
         /// </summary>
         public List<GGAInfo> SelectGGAInfoCollection(string strSql, params object[] values)
         {
             OleDbConnection conn = DBUtils.GetOleDbConnection();
             // The values are passed on to fill the ? placeholders in their order.
             OleDbDataReader reader = DBUtils.ExecuteQuery(conn, strSql, values);
             List<GGAInfo> ggaInfoCollection = new List<GGAInfo>();
             try
             {
                 while (reader.Read())
                 {
                     GGAInfo ggaInfo = this.GetGGAInfoObject(reader);
                     ggaInfoCollection.Add(ggaInfo);

                 }
                 return ggaInfoCollection;
             }
             catch (Exception ex)
             {
                 RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
                 return ggaInfoCollection;
             }
             finally
             {
                 // Only an open connection is closed.
                 if (conn.State == System.Data.ConnectionState.Open)
                 {
                     conn.Close();
                 }
             }

         }

         private static string EscapeSql(string value)
         {
             return value == null ? null : value.Replace("'", "''");
         }
        
    }
}
