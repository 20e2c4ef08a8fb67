/*
 * Tests user accounts: UserInfo's direct database calls, and UserInfoBLL, which reports each
 * search, insert, update and delete through static events rather than return values. Every test
 * starts from a fresh database, and each handler is added only around one call and removed in
 * finally, since a static handler left attached would fire in later tests. One test also opens
 * UserInfoForm to see that it lists the accounts and stops following changes once closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;
using Xunit;

namespace NtripCaster.Tests
{
    public class UserInfoTests
    {
        /// <summary>
        /// The password "pw" and the fixed expiry give later asserts known stored values; callers
        /// use the returned object's ID as the stored row's ID.
        /// </summary>
        private static UserInfo AddUser(string name)
        {
            UserInfo user = new UserInfo { UserName = name, UserPassword = "pw", LimitTime = new DateTime(2030, 1, 2, 3, 4, 5) };
            Assert.True(user.InsertSingleUser());
            return user;
        }

        private static List<UserInfo> Searched(Action<UserInfoBLL> search)
        {
            List<UserInfo> got = null;
            // got stays null if the search event never fires.
            UserInfoBLL.UserSearched h = list => got = list;
            UserInfoBLL.AllSearchedHandler += h;
            try { search(new UserInfoBLL()); }
            finally { UserInfoBLL.AllSearchedHandler -= h; }
            return got;
        }

        [Fact]
        public void OpeningListsAllUsers()
        {
            TestDb.Create();
            AddUser("ann");
            AddUser("bob");
            // The expected order is insertion order.
            Assert.Equal(new[] { "ann", "bob" }, Searched(b => b.SelectAllUser()).Select(u => u.UserName));

            // The window lists them too; once closed, later account changes no longer reach it.
            UserInfoForm form = new UserInfoForm();
            form.Show();
            System.Windows.Forms.ListView list = Ui.Get<System.Windows.Forms.ListView>(form, "lvUserInfoDetails");
            Assert.Equal(2, list.Items.Count);
            form.Close();
            new UserInfoBLL().InsertSingleUser(new UserInfo { UserName = "cid", LimitTime = DateTime.Now });
            // The count stays 2 after "cid" is inserted, so the closed window no longer receives
            // insert reports.
            Assert.Equal(2, list.Items.Count);
        }

        [Fact]
        public void SearchListsOnlyNamesStartingWithPrefix()
        {
            TestDb.Create();
            AddUser("ab");
            AddUser("abc");
            AddUser("xab");
            AddUser("b");
            // "xab" is left out because the prefix must match at the start; an empty prefix
            // matches all four, and no match yields an empty list rather than null.
            Assert.Equal(new[] { "ab", "abc" }, Searched(b => b.SelectUserByPerfix("ab")).Select(u => u.UserName));
            Assert.Equal(4, Searched(b => b.SelectUserByPerfix("")).Count);
            Assert.Empty(Searched(b => b.SelectUserByPerfix("zz")));
        }

        [Fact]
        public void AddStoresUserAndReportsItWithItsNewId()
        {
            TestDb.Create();
            AddUser("ann");
            List<UserInfo> got = null;
            UserInfoBLL.UserInserted h = list => got = list;
            UserInfoBLL.InsertedHandler += h;
            try { new UserInfoBLL().InsertSingleUser(new UserInfo { UserName = "bob", LimitTime = DateTime.Now }); }
            finally { UserInfoBLL.InsertedHandler -= h; }
            // The reported user carries the new row's ID, and differs from ann's, so the event
            // isn't passing an old or default ID.
            Assert.Equal(UserInfo.SelectUserByName("bob").ID, got.Single().ID);
            Assert.NotEqual(UserInfo.SelectUserByName("ann").ID, got.Single().ID);
        }

        [Fact]
        public void EditChangesTheStoredUserAndReportsIt()
        {
            TestDb.Create();
            AddUser("ann");
            UserInfo edited = new UserInfo { ID = AddUser("bob").ID, UserName = "bob", UserPassword = "new", Company = "c", Contact = "d", Telephone = "1", LimitTime = new DateTime(2031, 5, 6, 7, 8, 9) };
            List<UserInfo> got = null;
            UserInfoBLL.UserUpdated h = list => got = list;
            UserInfoBLL.UpdatedHandler += h;
            try { new UserInfoBLL().UpdateUserInfo(edited); }
            finally { UserInfoBLL.UpdatedHandler -= h; }
            // The update event hands back the same instance that was passed in, not a reloaded
            // copy.
            Assert.Same(edited, got.Single());
            List<UserInfo> found = Searched(b => b.FindUserById(edited.ID));
            UserInfo stored = found.Single();
            // Every edited field comes back from storage, the expiry down to the second.
            Assert.Equal(new object[] { "new", "c", "d", "1", edited.LimitTime },
                new object[] { stored.UserPassword, stored.Company, stored.Contact, stored.Telephone, stored.LimitTime });
            // ann is unchanged, so the update touched only the row with bob's ID.
            Assert.Equal("pw", UserInfo.SelectUserByName("ann").UserPassword);
        }

        [Fact]
        public void DeleteRemovesCheckedUsersAndReportsThem()
        {
            TestDb.Create();
            AddUser("ann");
            // The checked users carry only their IDs, which is all the delete uses.
            List<IDBGetWriteStr> checkedUsers = new List<IDBGetWriteStr> { new UserInfo { ID = AddUser("bob").ID }, new UserInfo { ID = AddUser("cid").ID } };
            List<IDBGetWriteStr> got = null;
            UserInfoBLL.UserDeleted h = list => got = list;
            UserInfoBLL.DeletedHandler += h;
            try { new UserInfoBLL().DeleMutiUserById(checkedUsers); }
            finally { UserInfoBLL.DeletedHandler -= h; }
            // The delete event reports the very list it was given.
            Assert.Same(checkedUsers, got);
            Assert.Equal("ann", Searched(b => b.SelectAllUser()).Single().UserName);
        }

        [Fact]
        public void RoverLookupByNameGivesPasswordAndExpiryOrNull()
        {
            TestDb.Create();
            AddUser("rover");
            UserInfo user = UserInfo.SelectUserByName("rover");
            Assert.Equal("pw", user.UserPassword);
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), user.LimitTime);
            // An unknown name gives null rather than an exception.
            Assert.Null(UserInfo.SelectUserByName("nobody"));

            // An account added under a day-first culture reads back with its expiry.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                AddUser("rover2");
                // Day and month are both 12 or less here, so a day/month swap would read back as 1
                // February 2030 and fail this check.
                Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), UserInfo.SelectUserByName("rover2").LimitTime);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
