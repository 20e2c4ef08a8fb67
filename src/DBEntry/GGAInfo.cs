using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace NtripCaster.DBEntry
{
    /// <summary>
    /// Reported position sentences per user, stored through the OleDb connection rather than
    /// SQLite.
    /// </summary>
    public class GGAInfo
    {
        public int ID { set; get; }
        public string UserName { set; get; }
        public DateTime ReceiveTime { set; get; }
         
         public string GGAData { set; get; }
         public bool InsertGGAInfo(GGAInfo GGAInfo)
         {
             // ReceiveTime uses the default ToString, so the stored text follows the current
             // culture's date format.
             string strSqlInsert = "insert into GGAInfo('UserName','ReceiveTime','GGAData') values('" 
                 + EscapeSql(GGAInfo.UserName) + "','" + GGAInfo.ReceiveTime.ToString() + "','" + EscapeSql(GGAInfo.GGAData)
                 + "');";

             return DBUtils.ExecuteNoneQuery(strSqlInsert);
         }

         public bool DeleteGGAInfo(string strUser)
         {
             string strSqlDelete = "delete from GGAInfo where UserName='" + EscapeSql(strUser) + "';";

             return DBUtils.ExecuteNoneQuery(strSqlDelete);
         }
         /// <summary>
         /// Both bounds are exclusive; a record stamped exactly at beginTime or endTime is not
         /// returned.
         /// </summary>
         public List<GGAInfo> SelectByDateTime(DateTime beginTime, DateTime endTime)
         {
             // The #...# delimiters are OleDb date literals, and the dates are written in the
             // current culture's format.
             string strSql = "select * from GGAInfo where receiveTime > #"
                            + beginTime + "# and receiveTime< #" + endTime + "#;";

             return this.SelectGGAInfoCollection(strSql);
         }

         public List<GGAInfo> SelectByUNameAndDTime(string userName, DateTime beginTime, DateTime endTime)
         {
             string strSql = "select * from GGAInfo where username='" + EscapeSql(userName) + "' and receiveTime > #"
                            + beginTime + "# and receiveTime< #" + endTime + "#;";

             return this.SelectGGAInfoCollection(strSql);
         }

         /// <summary>
         /// 把下一个UserLog的内存工作由辅助这来完成
         /// </summary>
         /// <param name="reader"></param>
         /// <returns></returns>
         private GGAInfo GetUserLogObject(OleDbDataReader reader)
         {
             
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
         /// Any read or conversion error ends the loop and returns only the rows read so far, with
         /// no exception raised.
         /// </summary>
         public List<GGAInfo> SelectGGAInfoCollection(string strSql)
         {
             OleDbConnection conn = DBUtils.GetOleDbConnection();
             OleDbDataReader reader = DBUtils.ExecuteQuery(conn, strSql);
             List<GGAInfo> userLogCollection = new List<GGAInfo>();
             try
             {
                 while (reader.Read())
                 {
                     GGAInfo userLog = this.GetUserLogObject(reader);
                     userLogCollection.Add(userLog);

                 }
                 return userLogCollection;
             }
             catch (Exception)
             {
                 return userLogCollection;
             }
             finally
             {
                 if (conn.State == System.Data.ConnectionState.Open)
                 {
                     conn.Close();
                 }
             }

         }

         /// <summary>
         /// Doubles single quotes so a name such as O'Brien stays inside its SQL string literal;
         /// null stays null.
         /// </summary>
         private static string EscapeSql(string value)
         {
             return value == null ? null : value.Replace("'", "''");
         }
        
    }
}
