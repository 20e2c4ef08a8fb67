/*
 * Tests of GGA storage, and of its paged search and export through GGAInfoBLL, which reports
 * results through static delegate events. Search attaches handlers for the page count and for the
 * result page, runs the two calls, and always detaches the handlers. It returns what each handler
 * received, or -1 and null if nothing came. Rows are inserted one minute apart, starting just
 * after the day that is searched begins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;
using Xunit;

namespace NtripCaster.Tests
{
    public class GGAInfoTests
    {
        private static readonly DateTime Begin = new DateTime(2024, 1, 1);
        private static readonly DateTime End = new DateTime(2024, 1, 2);

        private static void AddRows(string name, int count)
        {
            for (int i = 0; i < count; i++)
                Assert.True(new GGAInfo(name, Begin.AddMinutes(i + 1), "$GPGGA," + name + i + "*4F").InsertSingle());
        }

        /// <summary>Runs a page-count call and a page call; returns (pages, rows of the page).</summary>
        private static Tuple<int, List<GGAInfo>> Search(Action<GGAInfoBLL> count, Action<GGAInfoBLL> page)
        {
            int pages = -1;
            List<GGAInfo> rows = null;
            GGAInfoBLL.SetPagesNumber hp = n => pages = n;
            GGAInfoBLL.DisplayGGAInfo hr = o => rows = o as List<GGAInfo>;
            // The events are static, so handlers left attached would catch the results of later
            // tests. The finally block removes them.
            GGAInfoBLL.SetPagesNumberHandler += hp;
            GGAInfoBLL.SearchResultHandler += hr;
            try
            {
                GGAInfoBLL bll = new GGAInfoBLL();
                count(bll);
                page(bll);
            }
            finally
            {
                GGAInfoBLL.SetPagesNumberHandler -= hp;
                GGAInfoBLL.SearchResultHandler -= hr;
            }
            return Tuple.Create(pages, rows);
        }

        [Fact]
        public void SearchByTimePagesTenRowsAPage()
        {
            TestDb.Create();
            AddRows("ann", 25);
            // This row falls one minute after End and must not be counted.
            new GGAInfo("ann", End.AddMinutes(1), "$GPGGA,late*4F").InsertSingle();
            var last = Search(b => b.SelectPageCount(Begin, End), b => b.SelectByDateTimeOnPageIndex(Begin, End, 2));
            // 25 rows in range at ten per page make three pages. Page index 2 is the last and
            // holds rows 20 to 24, so it starts with ann20.
            Assert.Equal(3, last.Item1);
            Assert.Equal(5, last.Item2.Count);
            Assert.Equal("$GPGGA,ann20*4F", last.Item2[0].GGAData);
        }

        [Fact]
        public void SearchByTimeUnderADayFirstCultureGivesTheStoredTimes()
        {
            TestDb.Create();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Finnish culture writes dates day first. The stored and searched times must still
            // match.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                AddRows("ann", 2);
                var found = Search(b => b.SelectPageCount(Begin, End), b => b.SelectByDateTimeOnPageIndex(Begin, End, 0));
                Assert.Equal(1, found.Item1);
                Assert.Equal(new[] { Begin.AddMinutes(1), Begin.AddMinutes(2) }, found.Item2.Select(g => g.ReceiveTime));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void SearchByExactNameAndByPrefix()
        {
            TestDb.Create();
            AddRows("ab", 2);
            AddRows("abc", 1);
            AddRows("xab", 1);
            var exact = Search(b => b.SelectPageCount("ab", Begin, End), b => b.SelectByUNameDateTimeOnPageIndex("ab", Begin, End, 0));
            Assert.Equal(1, exact.Item1);
            // The exact search gives only ab's two rows. The prefix search adds abc but not xab,
            // because in xab the ab is not at the start.
            Assert.Equal(new[] { "ab", "ab" }, exact.Item2.Select(g => g.UserName));
            var prefix = Search(b => b.SelectPageCountOnPrefix("ab", Begin, End), b => b.SelectByUPrefixDateTimeOnPageIndex("ab", Begin, End, 0));
            Assert.Equal(1, prefix.Item1);
            Assert.Equal(new[] { "ab", "ab", "abc" }, prefix.Item2.Select(g => g.UserName));
        }

        [Theory]
        [InlineData("out.kml")]
        [InlineData("out.txt")]
        public void ExportToKmlOrTxtReplacesTheFileWithOneTabSeparatedLinePerRow(string name)
        {
            string dir = TestDb.Create();
            AddRows("ann", 3);
            AddRows("bob", 1);
            string path = dir + name;
            // The earlier content is replaced, not appended to, as the three-line count below
            // shows.
            File.WriteAllText(path, "an earlier export\n");
            int max = -1, value = -1;
            GGAInfoBLL.SetPgbMaxValue hm = n => max = n;
            GGAInfoBLL.SetProgressBarValue hv = n => value = n;
            GGAInfoBLL.SetPgbMaxValueHandler += hm;
            GGAInfoBLL.SetPgbValueHandler += hv;
            // Only ann's three rows are exported, so both the progress maximum and the final
            // progress value are 3.
            try { Assert.Empty(Ui.CloseBoxes(() => new GGAInfoBLL().ExportGGAInfo("ann", Begin, End, path, new[] { "a", "b", "c", "d" }, false))); }
            finally
            {
                GGAInfoBLL.SetPgbMaxValueHandler -= hm;
                GGAInfoBLL.SetPgbValueHandler -= hv;
            }
            string[] lines = File.ReadAllLines(path);
            Assert.Equal(3, lines.Length);
            // Each line holds an index counted from 1, the name, the time in the current culture's
            // default format, and the data, separated by tabs.
            Assert.Equal("1\tann\t" + Begin.AddMinutes(1) + "\t$GPGGA,ann0*4F", lines[0]);
            Assert.Equal(3, max);
            Assert.Equal(3, value);
        }

        [Fact]
        public void PageCountRoundsUpAndEmptyPrefixIsRefused()
        {
            TestDb.Create();
            // No rows give 0 pages, 10 rows give 1, and 11 give 2, so the page count is rounded
            // up.
            Assert.Equal(0, Search(b => b.SelectPageCount(Begin, End), b => { }).Item1);
            AddRows("ann", 10);
            Assert.Equal(1, Search(b => b.SelectPageCount(Begin, End), b => { }).Item1);
            AddRows("bob", 1);
            Assert.Equal(2, Search(b => b.SelectPageCount(Begin, End), b => { }).Item1);
            Assert.Throws<ArgumentException>(() => new GGAInfo().selectCountByUPrefixAndTime("", Begin, End));
        }
    }
}
