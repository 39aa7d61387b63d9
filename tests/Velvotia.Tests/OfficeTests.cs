/*
 * Covers the office records: incoming calls, attendance, agents, reminders, classifications,
 * notices and per-user customer records. Each test writes a decoy row and then the row it checks,
 * and makes text unique with Data.Unique so that lookups by name or content find only its own
 * rows. Filters here are complete conditions such as "ID=5" with no leading " AND ", unlike the
 * listing and deal queries. Where a test takes the newest row, it relies on its own insert coming
 * last.
 */
using System;
using System.Linq;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>Calls, attendance, agents, reminders, classifications, notices and customer records.</summary>
    [Collection("Database")]
    public class OfficeTests
    {
        [Fact]
        public void IncomingCalls_AreListedByDepartment()
        {
            int dept = Data.NewDept();
            string client = Data.Unique("孙先生");
            // Callinrec.Insert returns the new row's ID, not a row count, and later steps compare
            // it with ID fields.
            int earlier = Callinrec.Insert(Data.Unique("周女士"), "13100000002", "女", "求购", dept, Data.Added);
            int id = Callinrec.Insert(client, "13100000000", "男", "求租", dept, Data.Added);
            // With the default order and a page size of 1, the newer of the two calls in the new
            // department comes back.
            Callinrec call = Callinrec.GetCallinrecsByDeptID(dept, "", 0, 1).Single();
            Assert.Equal(new object[] { id, client, "13100000000", "男", "求租", dept, Data.Added },
                new object[] { call.ID, call.ClientName, call.Phone, call.Sex, call.Callintype, call.DeptID, call.Callintime });
            Assert.Equal(earlier, Callinrec.GetCallinrecs("ID=" + earlier, "", 0, 100).Single().ID);
            // ID DESC with start 1 skips the newest call and returns the one inserted before it.
            Assert.Equal(earlier, Callinrec.GetCallinrecs(null, "ID DESC", 1, 1).Single().ID);
            Assert.Equal(1, Callinrec.GetCallinrecsCount("ID=" + id));
            // Department 0 lists calls from every department.
            Assert.Contains(Callinrec.GetCallinrecsByDeptID(0, "", 0, 1000), c => c.ID == call.ID);
            Assert.Equal(Callinrec.GetCallinrecs(null, "", 0, 1000).Count, Callinrec.GetCallinrecsCount(null));

            // Phone and call type change, which the next line reads back.
            Assert.True(Callinrec.Update(call.ID, client, "13100000001", "男", "求购", dept, Data.Added));
            Assert.Equal("求购", Callinrec.GetById(call.ID).Callintype);
            Assert.True(Callinrec.Delete(call.ID));
            Assert.Null(Callinrec.GetById(call.ID));
        }

        [Fact]
        public void Attendance_FindsAUsersEntryForTodayAndForAnotherDay()
        {
            int user = Data.NewUser().ID;
            // Keeps the current time of day, so last week's entry is not at midnight.
            DateTime lastWeek = DateTime.Now.AddDays(-7);
            Assert.Equal(1, Checkonwork.Insert(user, 2, "上周签到", lastWeek));
            Assert.Equal(1, Checkonwork.Insert(user, 1, "签到", DateTime.Now));
            // Returns the entry dated today, not last week's.
            Checkonwork today = Checkonwork.GetByUserid(user);
            Assert.Equal(new object[] { user, 1, "签到" }, new object[] { today.Userid, today.Satus, today.Content });
            // Matching is by calendar day: 20:00 on the same day finds the entry, while a time on
            // the next day finds none.
            Assert.Equal("上周签到", Checkonwork.GetByUseridAndAdddate(user, lastWeek.Date.AddHours(20)).Content);
            Assert.Null(Checkonwork.GetByUseridAndAdddate(user, lastWeek.AddDays(1)));
            Assert.Contains(Checkonwork.GetCheckonworks("Userid=" + user, "", 0, 100), c => c.ID == today.ID);
            Assert.Equal(today.ID, Checkonwork.GetCheckonworks("Userid=" + user, "ID DESC", 0, 1).Single().ID);
            // Only today's entry has status 1; last week's has status 2.
            Assert.Equal(1, Checkonwork.GetCheckonworksCount("Userid=" + user + " AND Satus=1"));
            Assert.Equal(Checkonwork.GetCheckonworks(null, "", 0, 10000).Count, Checkonwork.GetCheckonworksCount(null));

            // Status and content change; the date is passed back as stored.
            Assert.True(Checkonwork.Update(today.ID, user, 3, "外出", today.Adddate));
            Assert.Equal("外出", Checkonwork.GetById(today.ID).Content);
            Assert.True(Checkonwork.Delete(today.ID));
            Assert.Null(Checkonwork.GetById(today.ID));
        }

        [Fact]
        public void Agents_HandTheirRequestsToAnotherAgentWhenRemoved()
        {
            string leaving = Data.Unique("钱"), taking = Data.Unique("周");
            // Jjr.Insert returns a row count of 1.
            Assert.Equal(1, Jjr.Insert(leaving, "13000000001"));
            Assert.Equal(1, Jjr.Insert(taking, "13000000002"));
            Jjr agent = Jjr.GetJjrs(null, "", 0, 1000).Single(j => j.Jjrname == leaving);
            Assert.Equal("13000000001", Jjr.GetById(agent.ID).Jjrtel);
            Assert.Equal("13000000002", Jjr.GetTelByJjrName(taking));
            Assert.Equal(Jjr.GetJjrs(null, "", 0, 1000).Count, Jjr.GetJjrsCount(null));
            Assert.Equal(agent.ID, Jjr.GetJjrs("ID=" + agent.ID, "", 0, 1000).Single().ID);
            // ID DESC with start 1 skips the later agent and yields the earlier one.
            Assert.Equal(agent.ID, Jjr.GetJjrs(null, "ID DESC", 1, 1).Single().ID);
            Assert.Equal(1, Jjr.GetJjrsCount("ID=" + agent.ID));
            Assert.True(Jjr.Update(agent.ID, leaving, "13000000003"));
            Assert.Equal("13000000003", Jjr.GetTelByJjrName(leaving));

            // Both requests are in department 1 and carry the leaving agent's name.
            HireAgreement rent = Data.NewHireAgreement(1, leaving);
            SaleAgreement buy = Data.NewSaleAgreement(1, leaving);
            // Rewrites agent name and phone on rent-wanted and buy-wanted requests to the taking
            // agent's values, then deletes the leaving agent.
            Assert.True(Jjr.DelAndToName(leaving, taking));
            Assert.Equal(new[] { taking, "13000000002", taking, "13000000002" },
                new[] { HireAgreement.GetById(rent.ID).Jjr, HireAgreement.GetById(rent.ID).Jjrphone, SaleAgreement.GetById(buy.ID).Jjr, SaleAgreement.GetById(buy.ID).Jjrphone });
            Assert.Null(Jjr.GetById(agent.ID));
            // Removes the second agent too, so agent rows do not build up across runs.
            int other = Jjr.GetJjrs(null, "", 0, 1000).Single(j => j.Jjrname == taking).ID;
            Assert.True(Jjr.Delete(other));
        }

        [Fact]
        public void Reminders_AreWrittenAndListedNewestFirst()
        {
            string content = Data.Unique("明天九点看房");
            // Arguments are the user ID as a string, content and date; this first reminder is a
            // decoy.
            Assert.Equal(1, Notify.Insert("2", Data.Unique("下午回电"), Data.Added));
            Assert.Equal(1, Notify.Insert("1", content, Data.Added));
            // GetNumNotify returns the newest N reminders, so with 1 it is the one inserted last.
            Notify reminder = Notify.GetNumNotify(null, 1).Single();
            Assert.Equal(new object[] { "1", content, Data.Added }, new object[] { reminder.Userid, reminder.Content, reminder.Adddate });
            Assert.Contains(Notify.GetNotifys(null, "", 0, 1000), n => n.ID == reminder.ID);
            Assert.Equal(Notify.GetNotifys(null, "", 0, 1000).Count, Notify.GetNotifysCount(null));
            Assert.Equal(reminder.ID, Notify.GetNotifys("ID=" + reminder.ID, "", 0, 1000).Single().ID);
            Assert.Equal(reminder.ID, Notify.GetNotifys(null, "ID DESC", 0, 1).Single().ID);
            // Asking for 5 under a single-row filter still yields only that row.
            Assert.Equal(reminder.ID, Notify.GetNumNotify("ID=" + reminder.ID, 5).Single().ID);
            Assert.Equal(1, Notify.GetNotifysCount("ID=" + reminder.ID));

            // Only the content changes.
            Assert.True(Notify.Update(reminder.ID, "1", "改到十点", Data.Added));
            Assert.Equal("改到十点", Notify.GetById(reminder.ID).Content);
            Assert.True(Notify.Delete(reminder.ID));
            Assert.Null(Notify.GetById(reminder.ID));
        }

        [Fact]
        public void Classifications_AreWrittenAndListed()
        {
            string name = Data.Unique("户型");
            // BLL.PubClass holds classifications, unlike the display helper Velvotia.PubClass.
            // Insert takes name, value, order and type.
            Assert.Equal(1, BLL.PubClass.Insert(Data.Unique("朝向"), "南北", 1, 2));
            Assert.Equal(1, BLL.PubClass.Insert(name, "两室", 2, 1));
            // An empty filter string lists everything, as null does elsewhere.
            BLL.PubClass entry = BLL.PubClass.GetPubClasss("", "", 0, 1000).Single(c => c.Cname == name);
            // Order and type are stored as given, 2 and 1.
            Assert.Equal(new object[] { "两室", 2, 1 }, new object[] { entry.Cvalue, entry.Corder, entry.Ctype });
            Assert.Equal(BLL.PubClass.GetPubClasss("", "", 0, 1000).Count, BLL.PubClass.GetPubClasssCount(null));
            Assert.Equal(1, BLL.PubClass.GetPubClasssCount("ID=" + entry.ID));
            Assert.Equal(entry.ID, BLL.PubClass.GetPubClasss("", "ID DESC", 0, 1).Single().ID);

            // Value and order change; the name and type stay.
            Assert.True(BLL.PubClass.Update(entry.ID, name, "三室", 3, 1));
            Assert.Equal("三室", BLL.PubClass.GetById(entry.ID).Cvalue);
            Assert.True(BLL.PubClass.Delete(entry.ID));
            Assert.Null(BLL.PubClass.GetById(entry.ID));
        }

        [Fact]
        public void Notices_AreWrittenAndListedNewestFirst()
        {
            string content = Data.Unique("本周例会改期");
            Assert.Equal(1, PublicInfo.Insert("2", Data.Unique("新房源上线"), Data.Added));
            Assert.Equal(1, PublicInfo.Insert("1", content, Data.Added));
            // GetNumPublicInfo returns the newest N notices, so with 1 it is the one inserted
            // last.
            PublicInfo notice = PublicInfo.GetNumPublicInfo(null, 1).Single();
            Assert.Equal(new object[] { "1", content, Data.Added }, new object[] { notice.Userid, notice.Content, notice.Adddate });
            Assert.Contains(PublicInfo.GetPublicInfos(null, "", 0, 1000), n => n.ID == notice.ID);
            Assert.Equal(PublicInfo.GetPublicInfos(null, "", 0, 1000).Count, PublicInfo.GetPublicInfosCount(null));
            Assert.Equal(notice.ID, PublicInfo.GetPublicInfos("ID=" + notice.ID, "", 0, 1000).Single().ID);
            Assert.Equal(notice.ID, PublicInfo.GetPublicInfos(null, "ID DESC", 0, 1).Single().ID);
            // A filter that matches one row gives one result even when 5 are asked for.
            Assert.Equal(notice.ID, PublicInfo.GetNumPublicInfo("ID=" + notice.ID, 5).Single().ID);
            Assert.Equal(1, PublicInfo.GetPublicInfosCount("ID=" + notice.ID));

            // Only the content changes.
            Assert.True(PublicInfo.Update(notice.ID, "1", "例会照常", Data.Added));
            Assert.Equal("例会照常", PublicInfo.GetById(notice.ID).Content);
            Assert.True(PublicInfo.Delete(notice.ID));
            Assert.Null(PublicInfo.GetById(notice.ID));
        }

        [Fact]
        public void CustomerRecords_AreListedByDepartmentAndUser()
        {
            int dept = Data.NewDept();
            // The user belongs to the new department, so both department and user lookups find the
            // same records.
            int user = Data.NewUser(0, 1, dept).ID;
            string content = Data.Unique("客户回访");
            Assert.Equal(1, Userrec.Insert(user, Data.Unique("电话回访"), dept, Data.Added));
            Assert.Equal(1, Userrec.Insert(user, content, dept, Data.Added));
            // With a page size of 1, the newer record for this user is returned.
            Userrec record = Userrec.GetUserrecsByUserID(user, "", 0, 1).Single();
            Assert.Equal(new object[] { user, content, dept, Data.Added }, new object[] { record.UserID, record.Content, record.DeptID, record.Rectime });
            // The department list agrees because no other records exist in the new department.
            Assert.Equal(record.ID, Userrec.GetUserrecsByDeptID(dept, "", 0, 1).Single().ID);
            Assert.Contains(Userrec.GetUserrecs(null, "", 0, 1000), r => r.ID == record.ID);
            Assert.Equal(Userrec.GetUserrecs(null, "", 0, 1000).Count, Userrec.GetUserrecsCount(null));
            Assert.Equal(record.ID, Userrec.GetUserrecs("ID=" + record.ID, "", 0, 1000).Single().ID);
            Assert.Equal(record.ID, Userrec.GetUserrecs(null, "ID DESC", 0, 1).Single().ID);
            Assert.Equal(1, Userrec.GetUserrecsCount("ID=" + record.ID));

            // Only the content changes.
            Assert.True(Userrec.Update(record.ID, user, "已成交", dept, Data.Added));
            Assert.Equal("已成交", Userrec.GetById(record.ID).Content);
            Assert.True(Userrec.Delete(record.ID));
            Assert.Null(Userrec.GetById(record.ID));
        }
    }
}
