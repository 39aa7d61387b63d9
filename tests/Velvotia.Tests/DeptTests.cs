/*
 * Checks department create, rename and delete, the handing of a removed department's records to
 * another, and the caching of Dept lists. The caching test relies on order: a read fills the
 * cache, a write must purge it, and the next read builds a fresh list.
 */
using System.Linq;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>Departments, and caching: the test configuration caches Dept.</summary>
    [Collection("Database")]
    public class DeptTests
    {
        [Fact]
        public void Departments_AreWrittenListedAndRemoved()
        {
            int id = Data.NewDept();
            // The description is the one Data.NewDept writes.
            Assert.Equal("新开分部", Dept.GetById(id).DeptDesc);
            // A page size of 0 must return every row for this count to match.
            Assert.Equal(Dept.GetDepts(null, "", 0, 0).Count, Dept.GetDeptsCount(null));
            Assert.True(Dept.Update(id, "道里分部", "搬迁"));
            Assert.Equal("道里分部", Dept.GetNameById(id));
            // An unknown ID gives null rather than throwing.
            Assert.Null(Dept.GetNameById(-1));
            Assert.True(Dept.Delete(id));
            Assert.Null(Dept.GetById(id));
        }

        [Fact]
        public void DelAndToId_HandsRecordsToTheOtherDepartment()
        {
            int from = Data.NewDept(), to = Data.NewDept();
            Househire rent = Data.NewHousehire(from);
            Housesale sale = Data.NewHousesale(from);
            HireAgreement request = Data.NewHireAgreement(from);
            User user = Data.NewUser(0, 1, from);
            // Moves rental and sale listings, rent-wanted requests and users from the first
            // department to the second, then deletes the first.
            Assert.True(Dept.DelAndToId(from, to));
            Assert.Equal(new[] { to, to, to, to },
                new[] { Househire.GetById(rent.ID).Deptid, Housesale.GetById(sale.ID).Deptid, HireAgreement.GetById(request.ID).DeptID, User.GetById(user.ID).DeptID });
            Assert.Null(Dept.GetById(from));
        }

        [Fact]
        public void Caching_ServesListsFromTheCacheUntilAWritePurgesThem()
        {
            var first = Dept.GetDepts(null, "", 0, 0);
            // Assert.Same checks object identity, so an equal but rebuilt list would fail; the
            // second read must come from the cache.
            Assert.Same(first, Dept.GetDepts(null, "", 0, 0));
            // Inserting a department must purge the cached list, or the next read would be the old
            // object without the new ID.
            int id = Data.NewDept();
            var afterWrite = Dept.GetDepts(null, "", 0, 0);
            Assert.NotSame(first, afterWrite);
            Assert.Contains(afterWrite, d => d.ID == id);
            // After the purge the new list is itself cached.
            Assert.Same(afterWrite, Dept.GetDepts(null, "", 0, 0));
            Assert.True(Dept.Delete(id));
            // Delete is a write as well, so the removed department must not appear in the next
            // read.
            Assert.DoesNotContain(Dept.GetDepts(null, "", 0, 0), d => d.ID == id);
        }
    }
}
