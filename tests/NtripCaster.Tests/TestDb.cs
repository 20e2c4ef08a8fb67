using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NtripCaster.Tests
{
    /// <summary>
    /// A fresh database made from the shipped schema in a temp folder, with the program's
    /// connection string pointed at it.
    /// </summary>
    public static class TestDb
    {
        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ntripcaster-test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dir + "NtripCaster.db;"))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NtripCaster.sql")), conn))
                    cmd.ExecuteNonQuery();
            }
            ConfigFile.ResetDataConString(dir);
            return dir;
        }
    }
}
