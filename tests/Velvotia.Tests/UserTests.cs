/*
 * Covers user accounts, the handing of a user's records to another user, session sign-in together
 * with view logging, and roles with their permission checks. Passwords are stored and compared as
 * MD5 hashes, and Login takes the hash, not the plain text. The sign-in test builds its own
 * HttpContext with an in-process session and clears it afterwards, since Login and CurrentUser
 * work through that context.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>User accounts, sign-in state, roles and permissions.</summary>
    [Collection("Database")]
    public class UserTests
    {
        [Fact]
        public void UserAccounts_StoreThePasswordHashAndJoinDepartmentAndRole()
        {
            User user = Data.NewUser();
            // The stored password is the MD5 of "secret". DeptName, RoleName and Permession come
            // from joins with the department and role tables.
            Assert.Equal(new[] { Data.Md5("secret"), "张三", "总部", "系统管理员", "1,2,3,4,5,6" },
                new[] { user.Password, user.Fullname, user.DeptName, user.RoleName, user.Permession });
            Assert.Equal("张三", User.GetById(user.ID).Fullname);
            Assert.Equal("张三", User.GetNameByUserId(user.ID));
            Assert.Null(User.GetNameByUserId(-1));
            // Page size 0 returns every row, so the count must match.
            Assert.Equal(User.GetUsers("", "", 0, 0).Count, User.GetUsersCount(null));
            Assert.Equal(user.ID, User.GetUsers("T_User.ID=" + user.ID, "", 0, 0).Single().ID);
            // Page size 1 limits the result to one user.
            Assert.Single(User.GetUsers("", "", 0, 1));
            Assert.Equal(1, User.GetUsersCount("T_User.ID=" + user.ID));
            Assert.Contains(User.GetInfoUsers(), u => u.ID == user.ID);

            // A non-empty password is stored as its hash; Writelog is set to 1.
            Assert.True(User.Update(user.ID, user.Username, "new", "李四", "女", "139", 1, "店长", 1, 1, ""));
            Assert.Equal(new object[] { Data.Md5("new"), "李四", 1 }, new object[] { User.GetById(user.ID).Password, User.GetById(user.ID).Fullname, User.GetById(user.ID).Writelog });
            // An empty password leaves the stored hash unchanged while other fields still update.
            Assert.True(User.Update(user.ID, user.Username, "", "王五", "女", "139", 1, "店长", 1, 1, ""));
            Assert.Equal(new[] { Data.Md5("new"), "王五" }, new[] { User.GetById(user.ID).Password, User.GetById(user.ID).Fullname });
            Assert.True(User.Delete(user.ID));
            Assert.Null(User.GetById(user.ID));
        }

        [Fact]
        public void DelAndToId_HandsListingsToTheOtherUserAndRemovesTheUsersRecords()
        {
            User user = Data.NewUser();
            Househire rent = Data.NewHousehire(1, user.ID);
            Housesale sale = Data.NewHousesale(1, user.ID);
            Checkonwork.Insert(user.ID, 1, "签到", Data.Added);
            // Moves the user's listings to user 1, deletes the user and removes their attendance
            // entries.
            Assert.True(User.DelAndToId(user.ID, 1));
            Assert.Equal(new[] { 1, 1 }, new[] { Househire.GetById(rent.ID).Userid, Housesale.GetById(sale.ID).Userid });
            Assert.Null(User.GetById(user.ID));
            Assert.Empty(Checkonwork.GetCheckonworks("Userid=" + user.ID, "", 0, 100));
        }

        [Fact]
        public void SignIn_KeepsTheUserInTheSessionAndWritesViewLogs()
        {
            // Login keeps the user in the session, so a current context with a session must exist
            // before any call.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                User logger = Data.NewUser(1);
                // A wrong hash fails and leaves no signed-in user.
                Assert.False(User.Login(logger.Username, Data.Md5("wrong")));
                Assert.False(User.CurrentUser.IsLogin);
                Assert.True(User.Login(logger.Username, Data.Md5("secret")));
                Assert.True(User.CurrentUser.IsLogin);
                Assert.Equal(logger.ID, User.CurrentUser.ID);

                Househire rent = Data.NewHousehire();
                Housesale sale = Data.NewHousesale();
                // The last argument selects the log table: 1 writes a rental log, 2 a sale log.
                Velvotia.PubClass.WriteLogs(logger.ID, 2, rent.ID, 1);
                Velvotia.PubClass.WriteLogs(logger.ID, 2, sale.ID, 2);
                Assert.Equal(logger.ID, Hirelog.GetHirelogs(null, "", 0, 1000).Single(l => l.Hireid == rent.ID).Userid);
                Assert.Equal(logger.ID, Salelog.GetSalelogs(null, "", 0, 1000).Single(l => l.Salseid == sale.ID).Userid);

                // Signs in as the admin account expected in the database.
                Assert.True(User.Login("admin", Data.Md5("admin")));
                Velvotia.PubClass.WriteLogs(1, 2, rent.ID, 1);
                // A view by user 1 while signed in as admin adds no second log for this listing.
                Assert.Single(Hirelog.GetHirelogs(null, "", 0, 1000), l => l.Hireid == rent.ID);

                User.Logout();
                Assert.False(User.CurrentUser.IsLogin);
            }
            finally
            {
                // Clears the context so other tests do not run against this session.
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void Roles_AreWrittenAndTheirPermissionsChecked()
        {
            string name = Data.Unique("店员");
            // Insert takes name, description and a comma-separated permission list.
            Assert.Equal(1, BLL.Role.Insert(name, "门店店员", "2,3"));
            Assert.True(BLL.Role.IsExist(name));
            BLL.Role role = BLL.Role.GetRoles(null, "", 0, 1000).Single(r => r.RoleName == name);
            Assert.Equal(name, BLL.Role.GetNameById(role.ID));
            Assert.Null(BLL.Role.GetNameById(-1));
            Assert.Equal("2,3", BLL.Role.GetById(role.ID).Permession);
            Assert.Equal(BLL.Role.GetRoles(null, "", 0, 1000).Count, BLL.Role.GetRolesCount(null));
            Assert.Equal(role.ID, BLL.Role.GetRoles("ID=" + role.ID, "", 0, 1000).Single().ID);
            Assert.Single(BLL.Role.GetRoles(null, "", 0, 1));
            Assert.Equal(1, BLL.Role.GetRolesCount("ID=" + role.ID));
            // The permissions become "3,6", and the checks below read them through the member.
            Assert.True(BLL.Role.Update(role.ID, name, "门店店员", "3,6"));

            User member = Data.NewUser(0, role.ID);
            // IsInRole reads the permission list of the user's role: this member has Notify and
            // LogView but not Admin or ViewSecret.
            Assert.Equal(new[] { false, true, true, false }, new[] { Role.Admin, Role.Notify, Role.LogView, Role.ViewSecret }.Select(r => Rule.IsInRole(member, r)));
            // GetUsers with a permission lists only users whose role grants it.
            Assert.DoesNotContain(User.GetUsers(Role.ViewSecret), u => u.ID == member.ID);
            Assert.Contains(User.GetUsers(Role.LogView), u => u.ID == member.ID);

            // Delete refuses while a user still holds the role, and always refuses role 1.
            Assert.False(BLL.Role.Delete(role.ID));
            Assert.False(BLL.Role.Delete(1));
            Assert.True(User.Delete(member.ID));
            // Once the member is gone, the role can be deleted.
            Assert.True(BLL.Role.Delete(role.ID));
            Assert.False(BLL.Role.IsExist(name));
            Assert.NotNull(BLL.Role.GetById(1));
        }
    }
}
