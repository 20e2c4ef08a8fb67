using System;
using System.Configuration;
using System.Data.OleDb;


namespace NtripCaster
{
	/// <summary>
	/// Connection Access2007 and precompiler sentence
	/// </summary>
	public class DBUtils
	{
		// 1.数据库连接

		/// <summary>
		/// Connection Access2007
		/// </summary>
		/// <returns></returns>
		public static OleDbConnection GetOleDbConnection()
		{
			// Reads the connection string named conStrAccess2007 from the app config. If it is
			// missing, the indexer returns null and ToString throws.
			OleDbConnection oleConn = new OleDbConnection(ConfigurationManager.ConnectionStrings["conStrAccess2007"].ToString());
			return oleConn;
		}

		/// <summary>
		/// insert order delete modefy
		/// </summary>
		/// <param name="strSql">Precompiler sentence</param>
		/// <param name="values">values for the sentence's ? marks, in order</param>
		/// <returns></returns>
		public static bool ExecuteNoneQuery(string strSql, params object[] values)
		{
            OleDbConnection oleConn = GetOleDbConnection();
            OleDbCommand oleCmd = new OleDbCommand(strSql, oleConn);
            AddParameters(oleCmd, values);

            try
            {
                oleConn.Open();
                // Returns true only if at least one row was affected; zero rows,
                // InvalidOperationException or OleDbException all give false.
                int count = oleCmd.ExecuteNonQuery();
                if (count > 0)
                {
                    return true;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (OleDbException)
            {
                return false;
            }
            finally
            {
                // Closes the connection in every case, including the early return inside try.
                if (oleConn.State == System.Data.ConnectionState.Open)
                {
                    oleConn.Close();
                }
            }
            return false;
		}

		/// <summary>
		/// select
		/// </summary>
		/// <param name="oleConn"></param>
		/// <param name="strSelectSql">precompiler SQL Sentence</param>
		/// <param name="values">values for the sentence's ? marks, in order</param>
		/// <returns></returns>
		public static OleDbDataReader ExecuteQuery(OleDbConnection oleConn, string strSelectSql, params object[] values)
		{
			OleDbCommand cmd = new OleDbCommand(strSelectSql, oleConn);
			AddParameters(cmd, values);
			try
			{
				// Opens the connection only when it is closed. The caller owns the connection and
				// must close it along with the returned reader.
				if (oleConn.State == System.Data.ConnectionState.Closed)
				{
					oleConn.Open();
				}
				OleDbDataReader dataReader = cmd.ExecuteReader();
				return dataReader;
			}
			catch (InvalidOperationException)
            {
                // Returns null on failure, so callers must check the result before reading.
                return null;
            }
            catch (OleDbException)
            {
                return null;
            }
		}

		/// <summary>
		/// Binds the values to the ? marks in order. A DateTime goes as OleDbType.Date, so no date
		/// text in the machine's format is involved; Access refuses the default DBTimeStamp for a
		/// time with fractions of a second.
		/// </summary>
		private static void AddParameters(OleDbCommand cmd, object[] values)
		{
			foreach (object value in values)
			{
				OleDbParameter parameter = cmd.Parameters.AddWithValue("?", value);
				if (value is DateTime)
				{
					parameter.OleDbType = OleDbType.Date;
				}
			}
		}
	}
}
