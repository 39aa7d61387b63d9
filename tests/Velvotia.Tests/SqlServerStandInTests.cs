/*
 * Writes a rental listing through the BLL with every field set, reads it back and compares each
 * column. It also checks that an SQL error from a bad sort string surfaces as SqlException to the
 * caller.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>The data layer's SQL, as SqlClient sends it, against the SQL Server stand-in.</summary>
    [Collection("Database")]
    public class SqlServerStandInTests
    {
        [Fact]
        public void ListingWrittenThroughTheBllIsReadBackWithEveryField()
        {
            // A GUID suffix makes the address unique, so Single finds only this row across runs.
            string address = "中山路" + Guid.NewGuid().ToString("N");
            DateTime added = new DateTime(2026, 3, 4, 5, 6, 7);
            // The positional arguments line up with the expected array in the read-back below,
            // with the address checked separately.
            Assert.Equal(1, Househire.Insert("南岗区", "业主", "13800000000", address, 5, "两室一厅", 86.55m, "2010", "精装", 2300.50m, 1,
                "家电齐全", "可议价", "0451-1234567", "王先生", "委托说明", added, 1, 1, 30, "临近地铁", 1, 0));

            Househire h = Househire.GetHousehires(null, 1, "", 0, 100).Single(x => x.Address == address);
            Assert.Equal(new object[] { "南岗区", "业主", "13800000000", 5, "两室一厅", 86.55m, "2010", "精装", 2300.50m, 1, "家电齐全", "可议价",
                "0451-1234567", "王先生", "委托说明", added, 1, 1, 30, "临近地铁", 1, 0 },
                new object[] { h.Area, h.Source, h.Sphone, h.Lc, h.Hx, h.Mj, h.Jfyear, h.Zhuangxiu, h.Hireprice, h.Bnuan, h.Ptss, h.Sysm,
                h.Bphone, h.Linkman, h.Wtsm, h.Adddate, h.Userid, h.Deptid, h.Invaliddate, h.Gjxl, h.Satus, h.IsAgreement });
            // GetById must return the same address as the list query.
            Assert.Equal(address, Househire.GetById(h.ID).Address);
        }

        [Fact]
        public void BadStatementReachesTheCallerAsSqlException()
        {
            // The sort text goes into the statement, so an unknown column makes the server reject
            // the query, and the exception reaches the caller unwrapped.
            SqlException e = Assert.Throws<SqlException>(() => Househire.GetHousehires(null, 1, "NoSuchColumn DESC", 0, 10));
            Assert.Contains("NoSuchColumn", e.Message);
        }
    }
}
