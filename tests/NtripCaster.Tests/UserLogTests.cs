/*
 * Tests the user event log: storing UserLog rows, searching and paging them in UserLogFrom, the
 * main window writing its event list to the database, and UserLogBLL's failure path. xUnit builds
 * a new instance per test, so each test gets a fresh database seeded by the constructor, and
 * Dispose closes whatever window the test opened. The Search helper drives the window as a user
 * would, by setting its controls and invoking its OK click handler directly. Page counts below
 * follow from the seeded rows and a page size of ten.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;
using NtripCaster.ServiceMain;
using Xunit;

namespace NtripCaster.Tests
{
    public class UserLogTests : IDisposable
    {
        /// <summary>
        /// Set by Search; stays null in tests that never open the window, which Dispose allows for.
        /// </summary>
        private UserLogFrom form;

        /// <summary>
        /// In range on 2024-01-01: 12 events of rover1, 3 of rover12, 1 of base1; one of rover1
        /// on 2024-01-03 lies outside.
        /// </summary>
        public UserLogTests()
        {
            TestDb.Create();
            DateTime t = new DateTime(2024, 1, 1, 10, 0, 0);
            List<IDBGetWriteStr> list = new List<IDBGetWriteStr>();
            for (int i = 0; i < 16; i++)
                list.Add(new UserLog(i < 12 ? "rover1" : i < 15 ? "rover12" : "base1", t.AddSeconds(i), "Online"));
            // 3 January lies outside the 1 to 2 January range every search uses.
            list.Add(new UserLog("rover1", new DateTime(2024, 1, 3), "Offline"));
            new UserLog().InsertMutiInfo(list);
        }

        public void Dispose()
        {
            if (form != null)
                form.Close();
        }

        private List<string> Names()
        {
            // The user name is read from the second column of each listed row.
            return Ui.Get<ListView>(form, "lvUserLogInfo").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToList();
        }

        private void Search(string name, bool prefix)
        {
            form = new UserLogFrom();
            form.Show();
            Ui.Get<DateTimePicker>(form, "dtpBeginTime").Value = new DateTime(2024, 1, 1);
            Ui.Get<DateTimePicker>(form, "dtpEndTime").Value = new DateTime(2024, 1, 2);
            Ui.Get<TextBox>(form, "tbxUserName").Text = name;
            Ui.Get<CheckBox>(form, "cbxPrefixSearch").Checked = prefix;
            Ui.Call(form, "btnOK_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void SearchByTimePagesThroughTheEventsInRange()
        {
            Search("", false);
            // 16 events are in range: a full first page of 10 and 2 pages in total.
            Assert.Equal(10, Names().Count);
            Assert.EndsWith("2", Ui.Get<Label>(form, "lblTotalPages").Text);

            Ui.Call(form, "btnNextPage_Click", null, EventArgs.Empty);
            // The second page holds the remaining 6 of 16.
            Assert.Equal(6, Names().Count);
            Assert.Equal("2", Ui.Get<TextBox>(form, "tbxPageNumber").Text);
            // Next is disabled on the last page, and Former on the first, as checked after
            // stepping back.
            Assert.False(Ui.Get<Button>(form, "btnNextPage").Enabled);

            Ui.Call(form, "btnFormerPage_Click", null, EventArgs.Empty);
            Assert.Equal(10, Names().Count);
            Assert.False(Ui.Get<Button>(form, "btnFormerPage").Enabled);

            // A changed date range belongs to no page count yet: paging waits for the next search.
            Ui.Get<DateTimePicker>(form, "dtpEndTime").Value = new DateTime(2024, 1, 4);
            Assert.False(Ui.Get<Button>(form, "btnNextPage").Enabled);
            Assert.False(Ui.Get<Button>(form, "btnGo").Enabled);
        }

        [Fact]
        public void SearchUnderADayFirstCultureGivesTheStoredTimes()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                DateTime t = new DateTime(2024, 1, 1, 11, 0, 0);
                Assert.True(new UserLog("rover1", t, "Offline").InsertSingleInfo());
                List<UserLog> found = new UserLog().SelectByUNameAndDTime("rover1", new DateTime(2024, 1, 1), new DateTime(2024, 1, 2));
                // rover1's 12 seeded in-range events plus this one make 13; its 3 January event
                // stays outside.
                Assert.Equal(13, found.Count);
                // The new event comes last and reads back with its exact time under the day-first
                // culture.
                Assert.Equal(t, found.Last().RealTime);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Theory]
        [InlineData(false, 2, "rover1")]
        [InlineData(true, 5, "rover1,rover12")]
        public void SearchByNameOrPrefixFindsThatUsersEvents(bool prefix, int onPage2, string names)
        {
            // Exact "rover1" finds 12 events, giving 10 plus 2; the prefix also takes rover12's 3,
            // making 15, giving 10 plus 5; base1 never matches.
            Search("rover1", prefix);
            Ui.Call(form, "btnNextPage_Click", null, EventArgs.Empty);
            Assert.Equal(onPage2, Names().Count);
            Assert.Equal(names, string.Join(",", Names().Distinct().OrderBy(n => n)));
            Assert.EndsWith("2", Ui.Get<Label>(form, "lblTotalPages").Text);

            // A changed name belongs to no page count yet: paging waits for the next search.
            Ui.Get<TextBox>(form, "tbxUserName").Text = "rover";
            Assert.False(Ui.Get<Button>(form, "btnNextPage").Enabled);
            Assert.False(Ui.Get<Button>(form, "btnGo").Enabled);
            // Only paging is held back; the prefix choice stays editable for the next search.
            Assert.True(Ui.Get<CheckBox>(form, "cbxPrefixSearch").Enabled);
        }

        [Fact]
        public void GoOpensAPageAndRefusesBadPageNumbers()
        {
            // The expected error texts are read from the same XML nodes the window's messages use.
            XMLCulture xml = new XMLCulture();
            Search("", false);
            TextBox page = Ui.Get<TextBox>(form, "tbxPageNumber");
            Action go = () => Ui.Call(form, "btnGo_Click", null, EventArgs.Empty);

            page.Text = "2";
            // Page 2 of 2 opens without a message box and shows its 6 rows.
            Assert.Empty(Ui.CloseBoxes(go));
            Assert.Equal(6, Names().Count);

            page.Text = "3";
            // Page 3 exceeds the 2 pages: one box with the page-index error, and the list keeps
            // the previous page.
            Assert.Equal(new[] { xml.getSingleNodeValue("/Document/Pages/ErrorPageindex") }, Ui.CloseBoxes(go));
            Assert.Equal(6, Names().Count);

            page.Text = "x";
            // Non-numeric input gives the input error instead.
            Assert.Equal(new[] { xml.getSingleNodeValue("/Document/Pages/ErrorInput") }, Ui.CloseBoxes(go));
        }

        [Fact]
        public void MainWindowWritesEachEventOnceAndTrimsOnlyWrittenRows()
        {
            NtripCasterMain main = new NtripCasterMain(new string[0]);
            // This static flag is set only for this test and cleared in finally so other tests
            // start with it off.
            NtripCasterMain.bIsServicing = true;
            try
            {
                for (int i = 0; i < 3; i++)
                    main.ProDetailsAddItem(new LogDesc("rover2", "Online"));
                Assert.Empty(Ui.CloseBoxes(() => main.WriteLogInfo(false)));
                // The second write adds nothing, so the database holds 3 rows, not 6: a written
                // row isn't written again.
                Assert.Empty(Ui.CloseBoxes(() => main.WriteLogInfo(false)));
                Assert.Equal(3, DBEntitySQLite.DBUtils.selectRecordsCount("select count(*) from UserLog where username='rover2';"));

                // 513 rows, 510 unwritten: only the 3 written rows may go.
                for (int i = 0; i < 510; i++)
                    main.ProDetailsAddItem(new LogDesc("rover2", "Offline"));
                Assert.Empty(Ui.CloseBoxes(() => main.WriteLogInfo(false)));
                Assert.Equal(513, DBEntitySQLite.DBUtils.selectRecordsCount("select count(*) from UserLog where username='rover2';"));
                // All 513 are stored, and the list keeps 510: the 3 rows written before this call
                // are the ones trimmed.
                Assert.Equal(510, Ui.Get<ListView>(main, "lvProcDetails").Items.Count);
            }
            finally
            {
                NtripCasterMain.bIsServicing = false;
                main.Dispose();
            }
        }

        [Fact]
        public void FailedEventInsertIsLoggedAndStillCompletes()
        {
            string log = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NtripCaster.log");
            // The log's length beforehand lets the test see that the failure appended an entry.
            long logLength = System.IO.File.Exists(log) ? new System.IO.FileInfo(log).Length : 0;
            bool completed = false;
            UserLogBLL.InsertMutiCompleted done = () => completed = true;
            UserLogBLL.InsertMutiCompHandler += done;
            // A nonexistent folder makes the insert fail.
            ConfigFile.ResetDataConString("/no-such-folder/");
            try { new UserLogBLL().InsertMuti(new List<IDBGetWriteStr> { new UserLog("rover1", DateTime.Now, "Online") }); }
            finally
            {
                UserLogBLL.InsertMutiCompHandler -= done;
                // A fresh database is restored in finally so later tests have a working
                // connection.
                TestDb.Create();
            }
            // The completion event fires even though the insert failed.
            Assert.True(completed);
            Assert.True(new System.IO.FileInfo(log).Length > logLength);
        }
    }
}
