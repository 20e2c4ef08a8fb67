/*
 * Points the conStrSQLite connection string, in memory only, at NtripCaster.db in a chosen
 * directory; nothing here writes the config file back.
 */
using System.Configuration;
using System.Reflection;

namespace NtripCaster
{
    /// <summary>
    /// 运行时修改App.config中的数据库连接
    /// </summary>
    public class ConfigFile
    {
        /// <summary>
        /// 把conStrSQLite指向dir目录下的NtripCaster.db，dir为空时即工作目录
        /// </summary>
        /// <param name="dir">以目录分隔符结尾的目录</param>
        public static void ResetDataConString(string dir)
        {
            ConnectionStringSettings conSettings = ConfigurationManager.ConnectionStrings["conStrSQLite"];
            // .NET Framework 的配置元素是只读的，先解除只读再修改
            FieldInfo readOnly = typeof(ConfigurationElement).GetField("_bReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            if (readOnly != null)
                readOnly.SetValue(conSettings, false);
            // dir is prefixed as given, so "db\" gives "Data Source=db\NtripCaster.db;" and an
            // empty dir gives a path relative to the working directory.
            conSettings.ConnectionString = string.Format("Data Source={0}NtripCaster.db;", dir);
        }
    }
}
