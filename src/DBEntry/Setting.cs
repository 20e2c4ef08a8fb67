/*
 * Persists the caster's server settings in a Setting table over OLE DB and loads them back into
 * the object's own properties. InsertSetting writes the fields of the Setting passed to it, not of
 * this instance. ReadFirstSetting fills this instance from the first row the select returns.
 * UpdateSetting replaces the table's contents by deleting every row through DBUtils and then
 * calling InsertSetting, so the table is kept to a single settings row. The flag fields are stored
 * as ints rather than booleans.
 */
using System;
using NtripCaster.DBEntry;
using System.Data.OleDb;
using System.Data;

namespace NtripCaster.DBEntry
{
    /// <summary>
    /// 服务器设置相关请进这里
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// caster的IP
        /// </summary>
        public String IP { get; set; }
        /// <summary>
        /// caster的端口
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// 网页的端口
        /// </summary>
        public int WebPort { get; set; }
        /// <summary>
        /// 是否开机自动启动 0 false 1 true
        /// </summary>
        public int bBoot { get; set; }
        /// <summary>
        /// 是否开机自动启利用
        /// </summary>
        public int bAutoStart { get; set; }
        /// <summary>
        /// 基站是否需要密码
        /// </summary>
        public int bUseBasePassWord { get; set; }
        /// <summary>
        /// 基站密码
        /// </summary>
        public string BasePassword { get; set; }
        /// <summary>
        /// 流动站是否需要密码
        /// </summary>
        public int bUseRoverPassWord { get; set; }
        /// <summary>
        /// 基站超时提高
        /// </summary>
        public int BaseTimeOut { get; set; }
        /// <summary>
        /// 插入一条Setting设置
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public Boolean InsertSetting(Setting setting)
        {
            //插入数据库
            String sql = "insert into Setting (IP,Port,WebPort,bBoot,bAutoStart,bUseBasePassWord,BasePassword,bUseRoverPassWord,BaseTimeOut)" +
                "values(?,?,?,?,?,?,?,?,?);";
            // Each call opens its own connection from DBUtils and closes it in the finally block,
            // so no connection stays open between calls.
            OleDbConnection connection = DBUtils.GetOleDbConnection();
            OleDbCommand cmd = new OleDbCommand(sql, connection);
            // OLE DB binds '?' placeholders by position, not by name, so these parameters must be
            // added in the same order as the column list above. A null IP or BasePassword is
            // stored as an empty string.
            cmd.Parameters.AddWithValue("@IP", setting.IP ?? "");
            cmd.Parameters.AddWithValue("@Port", setting.Port);
            cmd.Parameters.AddWithValue("@WebPort", setting.WebPort);
            cmd.Parameters.AddWithValue("@bBoot", setting.bBoot);
            cmd.Parameters.AddWithValue("@bAutoStart", setting.bAutoStart);
            cmd.Parameters.AddWithValue("@bUseBasePassWord", setting.bUseBasePassWord);
            cmd.Parameters.AddWithValue("@BasePassword", setting.BasePassword ?? "");
            cmd.Parameters.AddWithValue("@bUseRoverPassWord", setting.bUseRoverPassWord);
            cmd.Parameters.AddWithValue("@BaseTimeOut", setting.BaseTimeOut);
            try
            {
                connection.Open();
                // The result is true only if at least one row was inserted; a database error is
                // caught below and turned into false instead of an exception.
                return cmd.ExecuteNonQuery() > 0;
            }
            catch (OleDbException)
            {
                return false;
            }
            finally
            {
                // The check covers the case where Open itself threw, leaving no open connection to
                // close.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// 读第一条记录
        /// </summary>
        public void ReadFirstSetting()
        {
            String sql = "select * from Setting ;";
            OleDbConnection connection = DBUtils.GetOleDbConnection();
            OleDbCommand cmd = new OleDbCommand(sql, connection);
            try
            {
                connection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                reader.Read();// 一定要写这个不然会出错
                // With an empty table Read returns false and the first column access throws
                // InvalidOperationException, which is caught below, so the properties keep their
                // previous values.
                this.IP = reader["IP"].ToString();
                // Numeric columns are read as text and parsed, so each of them must hold an
                // integer value.
                this.Port = int.Parse(reader["PORT"].ToString());
                this.WebPort = int.Parse(reader["WebPort"].ToString());
                this.bBoot = int.Parse(reader["bBoot"].ToString());
                this.bAutoStart = int.Parse(reader["bAutoStart"].ToString());
                this.bUseBasePassWord = int.Parse(reader["bUseBasePassWord"].ToString());
                this.BasePassword = reader["BasePassword"].ToString();
                this.bUseRoverPassWord = int.Parse(reader["bUseRoverPassWord"].ToString());
                this.BaseTimeOut = int.Parse(reader["BaseTimeOut"].ToString());
                
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// 更新设置
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public Boolean UpdateSetting(Setting setting)
        {
            String sql = "delete from Setting";
            // The && short-circuits: if the delete fails, no insert is tried and false is
            // returned. The result is true only when both steps succeed.
            if (DBUtils.ExecuteNoneQuery(sql) && InsertSetting(setting))
                return true;
            else
                return false;
        }
    }
}
