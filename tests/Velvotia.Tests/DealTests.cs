/*
 * Exercises closed rental and sale deals and the view logs of listings through the static BLL
 * methods, against the database shared by the "Database" collection. Each test builds its own rows
 * with the Data helpers and first inserts a decoy row, so that each lookup must single out the
 * right record. It then reads back through the joined and plain list queries, checks that list
 * length agrees with the Count method, and finally updates, deletes and confirms that GetById
 * returns null.
 */
using System.Linq;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>Closed rentals and sales, and the view logs of listings.</summary>
    [Collection("Database")]
    public class DealTests
    {
        [Fact]
        public void ClosedRentals_JoinTheirRequestAndListing()
        {
            Househire listing = Data.NewHousehire();
            HireAgreement request = Data.NewHireAgreement();
            // The first deal links the same request to a throwaway listing. This decoy means the
            // Single on HireID at the next step proves the join keys on the listing, not only on
            // the request.
            Assert.Equal(1, Hiresucc.Insert(Data.NewHousehire().ID, request.ID, Data.Added));
            Assert.Equal(1, Hiresucc.Insert(listing.ID, request.ID, Data.Added));
            // Arguments are filter, department, sort, start and page size. Department 0 places no
            // department limit, as the sale test shows when 0 includes a deal that 1 excludes.
            Hiresucc deal = Hiresucc.GetHireAndSuccs(null, 0, "", 0, 1000).Single(s => s.HireID == listing.ID);
            // Literals carry their exact types (m for decimal) because boxed values in object
            // arrays compare equal only when their types match too. A mismatch reports every field
            // at once.
            Assert.Equal(new object[] { request.ID, request.AgreementBH, "ZJ-1", "HT-1", 1500.25m, 1, 1, listing.Address, Data.Added },
                new object[] { deal.HireAgreementID, deal.AgreementBH, deal.Zjbh, deal.Htbh, deal.Jfmoney, deal.HireAgreementDeptID, deal.HousehireDeptID, deal.Address, deal.Adddate });
            Assert.Contains(Hiresucc.GetHiresuccs(null, "", 0, 1000), s => s.ID == deal.ID && s.Address == listing.Address);
            // Holds only while the table has fewer than 1000 rows, since the list is capped by the
            // page size.
            Assert.Equal(Hiresucc.GetHiresuccs(null, "", 0, 1000).Count, Hiresucc.GetHiresuccsCount(null));
            // The filter is appended SQL text that starts with " AND " and uses the table prefix,
            // because the query joins several tables.
            Assert.Equal(deal.ID, Hiresucc.GetHiresuccs(" AND T_Hiresucc.HireID=" + listing.ID, "", 0, 1000).Single().ID);
            // With ID DESC, start 0 and size 1, the result is the newest deal, which is the one
            // inserted after the decoy.
            Assert.Equal(deal.ID, Hiresucc.GetHiresuccs(null, "T_Hiresucc.ID DESC", 0, 1).Single().ID);
            Assert.Equal(1, Hiresucc.GetHiresuccsCount(" AND T_Hiresucc.HireID=" + listing.ID));

            // Update rewrites every column; only the date differs here, so a read-back of Adddate
            // shows the write took effect.
            Assert.True(Hiresucc.Update(deal.ID, listing.ID, request.ID, Data.Added.AddDays(1)));
            Assert.Equal(Data.Added.AddDays(1), Hiresucc.GetById(deal.ID).Adddate);
            Assert.True(Hiresucc.Delete(deal.ID));
            Assert.Null(Hiresucc.GetById(deal.ID));
        }

        [Fact]
        public void ClosedSales_JoinTheirRequestAndListing_AndFilterByDepartment()
        {
            int dept = Data.NewDept();
            Housesale listing = Data.NewHousesale(dept);
            SaleAgreement request = Data.NewSaleAgreement(dept);
            // Decoy sale built with its own listing and request in the default department, so it
            // falls outside the filter on the new department. The trailing 1 is stored as UserID.
            Assert.Equal(1, Salesucc.Insert(Data.NewHousesale().ID, Data.NewSaleAgreement().ID, Data.Added, 1));
            Assert.Equal(1, Salesucc.Insert(listing.ID, request.ID, Data.Added, 1));
            // Only this deal has both sides in the new department, so Single succeeds.
            Salesucc deal = Salesucc.GetSaleAndSuccs(null, dept, "", 0, 1000).Single();
            Assert.Equal(new object[] { listing.ID, request.ID, 1, "SJ-1", "HT-2", 20000.5m, dept, dept, listing.Area, 1 },
                new object[] { deal.SaleID, deal.SaleAgreementID, deal.UserID, deal.Sjbh, deal.Htbh, deal.Jfmoney, deal.SaleAgreementDeptID, deal.HousesaleDeptID, deal.Area, deal.IsAgreement });
            // Department 1 excludes a deal whose sides both sit in the new department.
            Assert.DoesNotContain(Salesucc.GetSaleAndSuccs(null, 1, "", 0, 1000), s => s.ID == deal.ID);
            Assert.Contains(Salesucc.GetSaleAndSuccs(null, 0, "", 0, 1000), s => s.ID == deal.ID);
            Assert.Contains(Salesucc.GetSalesuccs(null, "", 0, 1000), s => s.ID == deal.ID && s.Address == listing.Address);
            Assert.Equal(Salesucc.GetSalesuccs(null, "", 0, 1000).Count, Salesucc.GetSalesuccsCount(null));
            Assert.Equal(deal.ID, Salesucc.GetSalesuccs(" AND T_Salesucc.SaleID=" + listing.ID, "", 0, 1000).Single().ID);
            Assert.Equal(1, Salesucc.GetSalesuccsCount(" AND T_Salesucc.SaleID=" + listing.ID));
            // Page start 0 and size 1 under ID DESC yields the latest deal.
            Assert.Equal(deal.ID, Salesucc.GetSaleAndSuccs(null, 0, "T_Salesucc.ID DESC", 0, 1).Single().ID);

            // The last argument moves UserID from 1 to 2, which the next line reads back.
            Assert.True(Salesucc.Update(deal.ID, listing.ID, request.ID, Data.Added, 2));
            Assert.Equal(2, Salesucc.GetById(deal.ID).UserID);
            Assert.True(Salesucc.Delete(deal.ID));
            Assert.Null(Salesucc.GetById(deal.ID));
        }

        [Fact]
        public void RentalViewLogs_ShowTheListingViewed()
        {
            Househire listing = Data.NewHousehire();
            // Insert takes Userid 7 and Tyuserid 8, then the listing ID and date. The first call
            // logs a different listing as a decoy.
            Assert.Equal(1, Hirelog.Insert(7, 8, Data.NewHousehire().ID, Data.Added));
            Assert.Equal(1, Hirelog.Insert(7, 8, listing.ID, Data.Added));
            // Area, Address, Linkman and Bphone on a log come from the viewed listing, so they
            // must equal the listing's own values.
            Hirelog log = Hirelog.GetHirelogs(null, "T_Hirelog.ID DESC", 0, 1000).Single(l => l.Hireid == listing.ID);
            Assert.Equal(new object[] { 7, 8, Data.Added, listing.Area, listing.Address, listing.Linkman, listing.Bphone },
                new object[] { log.Userid, log.Tyuserid, log.Adddate, log.Area, log.Address, log.Linkman, log.Bphone });
            Assert.Equal(listing.Address, Hirelog.GetById(log.ID).Address);
            Assert.Equal(Hirelog.GetHirelogs(null, "", 0, 1000).Count, Hirelog.GetHirelogsCount(null));
            Assert.Equal(log.ID, Hirelog.GetHirelogs(null, "T_Hirelog.ID DESC", 0, 1).Single().ID);
            // The filter names the log table because the query joins it with the listing table.
            Assert.Equal(1, Hirelog.GetHirelogsCount(" AND T_Hirelog.Hireid=" + listing.ID));

            // Only the user changes, from 7 to 9.
            Assert.True(Hirelog.Update(log.ID, 9, 8, listing.ID, Data.Added));
            Assert.Equal(9, Hirelog.GetById(log.ID).Userid);
            Assert.True(Hirelog.Delete(log.ID));
            Assert.Null(Hirelog.GetById(log.ID));
        }

        [Fact]
        public void SaleViewLogs_ShowTheListingViewed()
        {
            Housesale listing = Data.NewHousesale();
            Assert.Equal(1, Salelog.Insert(7, 8, Data.NewHousesale().ID, Data.Added));
            Assert.Equal(1, Salelog.Insert(7, 8, listing.ID, Data.Added));
            // Salseid is the listing key on a sale log; Single picks this test's log out of all
            // logs.
            Salelog log = Salelog.GetSalelogs(null, "", 0, 1000).Single(l => l.Salseid == listing.ID);
            Assert.Equal(new object[] { 7, 8, Data.Added, listing.Area, listing.Address, listing.Linkman, listing.Bphone },
                new object[] { log.Userid, log.Tyuserid, log.Adddate, log.Area, log.Address, log.Linkman, log.Bphone });
            Assert.Equal(listing.Address, Salelog.GetById(log.ID).Address);
            Assert.Equal(Salelog.GetSalelogs(null, "", 0, 1000).Count, Salelog.GetSalelogsCount(null));
            Assert.Equal(log.ID, Salelog.GetSalelogs(null, "T_Salelog.ID DESC", 0, 1).Single().ID);

            // Userid changes from 7 to 9 while the listing and date stay the same.
            Assert.True(Salelog.Update(log.ID, 9, 8, listing.ID, Data.Added));
            Assert.Equal(9, Salelog.GetById(log.ID).Userid);
            Assert.True(Salelog.Delete(log.ID));
            Assert.Null(Salelog.GetById(log.ID));
        }
    }
}
