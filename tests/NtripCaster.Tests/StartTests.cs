/*
 * Tests start-up behaviour against a fresh database built from the shipped schema: the default
 * Setting it yields, and the monthly transfer that copies the database into a backup folder under
 * local application data before emptying the GGAInfo and UserLog tables. The backup tests snapshot
 * that folder's files first, so the one file a run adds can be picked out, checked and deleted.
 * The gate test holds NtripCasterMain.autoEventSQlite itself and checks that the transfer blocks
 * on it before touching anything.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;
using Xunit;

namespace NtripCaster.Tests
{
    using DBUtils = NtripCaster.DBEntitySQLite.DBUtils;

    public class StartTests
    {
        [Fact]
        public void ShippedSchemaGivesUsableDefaultSetting()
        {
            // A new database means Setting is read from the schema's default row, not from values
            // an earlier test stored.
            TestDb.Create();
            // Setting is a singleton: drop any instance an earlier test made, as a new start would.
            typeof(Setting).GetField("set", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Setting setting = Setting.SingleSetting();
            // Non-zero ports and a positive timeout show the shipped defaults can be used for
            // serving without further editing.
            Assert.NotEqual(0, setting.Port);
            Assert.NotEqual(0, setting.UPort);
            Assert.True(setting.BaseTimeOut > 0);
        }

        [Fact]
        public void MonthlyTransferBacksUpThenEmptiesLogTables()
        {
            string dir = TestDb.Create();
            string oldDir = Environment.CurrentDirectory;
            string backupDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NtripCaster");
            // Existing backups are remembered so the comparison afterwards finds only the file
            // this run adds.
            string[] before = Directory.Exists(backupDir) ? Directory.GetFiles(backupDir) : new string[0];
            // One row in each log table makes the emptying visible, and gives the backup a row to
            // check.
            new GGAInfo("rover1", DateTime.Now, "$GPGGA,1").InsertSingle();
            new UserLog("rover1", DateTime.Now, "online").InsertSingleInfo();
            try
            {
                // The transfer works on NtripCaster.db in the working folder.
                Environment.CurrentDirectory = dir;
                new DBTransfer().transferDataByMonth(null);
            }
            finally
            {
                // Restored in finally so a throwing transfer doesn't leave later tests in the temp
                // folder.
                Environment.CurrentDirectory = oldDir;
            }
            string[] added = Array.FindAll(Directory.GetFiles(backupDir), f => Array.IndexOf(before, f) < 0);
            Assert.Single(added);
            // DBUtils goes through the repointed connection string, so these counts read the live
            // test database, not the backup.
            Assert.Equal(0, DBUtils.selectRecordsCount("select count(*) from GGAInfo;"));
            Assert.Equal(0, DBUtils.selectRecordsCount("select count(*) from UserLog;"));
            using (SQLiteConnection conn = DBUtils.GetSQLiteConnection(added[0]))
            {
                conn.Open();
                // The backup still holds the GGA row, which shows the copy was taken before the
                // tables were emptied; SQLite returns count(*) as a long, hence 1L.
                Assert.Equal(1L, new SQLiteCommand("select count(*) from GGAInfo;", conn).ExecuteScalar());
            }
            File.Delete(added[0]);
        }

        [Fact]
        public void MonthlyTransferWaitsForTheDatabaseGateBeforeCopying()
        {
            string dir = TestDb.Create();
            // dir ends in a separator, so this is a subfolder of the test folder holding no
            // NtripCaster.db.
            string empty = Directory.CreateDirectory(dir + "empty").FullName;
            string backupDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NtripCaster");
            Func<string[]> files = () => Directory.Exists(backupDir) ? Directory.GetFiles(backupDir) : new string[0];
            Func<int> backups = () => files().Length;
            string[] first = files();
            string oldDir = Environment.CurrentDirectory;
            try
            {
                // Another writer holds the gate: with and without a database file, the transfer
                // neither copies nor releases the gate until the writer is done.
                foreach (string workDir in new[] { dir, empty })
                {
                    Environment.CurrentDirectory = workDir;
                    int before = backups();
                    // WaitOne(0) takes the gate without waiting, and the assert requires it to be
                    // free at the start.
                    Assert.True(NtripCasterMain.autoEventSQlite.WaitOne(0));
                    System.Threading.Thread transfer = new System.Threading.Thread(() => new DBTransfer().transferDataByMonth(null));
                    transfer.Start();
                    // Join(1000) returning false means the transfer thread is still blocked after
                    // a second.
                    Assert.False(transfer.Join(1000));
                    Assert.Equal(before, backups());
                    // The gate is still taken, so the blocked transfer has neither acquired nor
                    // released it.
                    Assert.False(NtripCasterMain.autoEventSQlite.WaitOne(0));
                    NtripCasterMain.autoEventSQlite.Set();
                    // Releasing the gate lets the transfer finish; joining keeps the next pass
                    // from overlapping it.
                    transfer.Join();
                }
            }
            finally
            {
                Environment.CurrentDirectory = oldDir;
                // Any backups the released transfers made are removed, whether or not an assert
                // failed.
                foreach (string f in Array.FindAll(files(), f => Array.IndexOf(first, f) < 0))
                    File.Delete(f);
            }
        }
    }
}
