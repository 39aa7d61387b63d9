/*
 * Covers rent-wanted and buy-wanted requests, including the list that filters by department,
 * source and status at once. The arguments to GetCallinrecsByDeptID are filter, department, sort,
 * source and status; this is shown by the request moving from the status 1 list to the status 2
 * list after its status update. A request in a new department shows that department 0 lists all
 * departments while department 1 excludes it.
 */
using System.Linq;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>Rent-wanted and buy-wanted requests.</summary>
    [Collection("Database")]
    public class RequestTests
    {
        [Fact]
        public void RentWantedRequests_AreWrittenAndListedBySourceStatusAndDepartment()
        {
            int dept = Data.NewDept();
            HireAgreement older = Data.NewHireAgreement(), a = Data.NewHireAgreement(dept);
            // Defaults written by Data.NewHireAgreement; LyFrom is 1, which is why source 1 lists
            // it.
            Assert.Equal(new object[] { "刘女士", "南", "ZJ-1", 1500.25m, Data.Added, 1, 1 }, new object[] { a.Wtname, a.SSZX, a.Zjbh, a.Jfmoney, a.Adddate, a.Satus, a.LyFrom });
            Assert.Contains(HireAgreement.GetCallinrecsByDeptID(null, 0, "", 1, 1), x => x.ID == a.ID);
            Assert.DoesNotContain(HireAgreement.GetCallinrecsByDeptID(null, 1, "", 1, 1), x => x.ID == a.ID);
            // Source 2 excludes this request even within its own department.
            Assert.DoesNotContain(HireAgreement.GetCallinrecsByDeptID(null, dept, "", 2, 1), x => x.ID == a.ID);
            // The newest request is a, created after older.
            Assert.Equal(a.ID, HireAgreement.GetNumHireAgreement(null, 1).Single().ID);
            Assert.Equal(older.ID, HireAgreement.GetNumHireAgreement(" AND ID=" + older.ID, 5).Single().ID);
            Assert.Equal(1, HireAgreement.GetHireAgreementsCount(" AND ID=" + a.ID));

            // Price is passed as a string while Jfmoney is a decimal; both change here.
            Assert.True(HireAgreement.Update(a.ID, a.AgreementBH, dept, a.Wtname, a.Wphone, a.Wz, a.Lc, a.Mj, a.Nx, a.SSZX, "2500", a.Jjr, a.Jjrphone,
                a.Viewrec, a.Callinrec, a.Zjbh, a.Htbh, 1800m, a.Adddate, a.Satus, a.LyFrom));
            Assert.Equal(new object[] { "2500", 1800m }, new object[] { HireAgreement.GetById(a.ID).Price, HireAgreement.GetById(a.ID).Jfmoney });
            // Status 2 moves the request into the list queried at the next step.
            Assert.True(HireAgreement.HireAgreementUpdateSatus(a.ID, 2));
            Assert.Equal(a.ID, HireAgreement.GetCallinrecsByDeptID(null, dept, "", 1, 2).Single().ID);
            Assert.True(HireAgreement.Delete(a.ID));
            Assert.Null(HireAgreement.GetById(a.ID));
        }

        [Fact]
        public void BuyWantedRequests_AreWrittenAndListedBySourceStatusAndDepartment()
        {
            int dept = Data.NewDept();
            SaleAgreement older = Data.NewSaleAgreement(), a = Data.NewSaleAgreement(dept);
            // Buy-wanted defaults have LyFrom 2, so the lists below pass source 2.
            Assert.Equal(new object[] { "陈先生", "SJ-1", 20000.5m, Data.Added, 1, 2 }, new object[] { a.Wtname, a.Sjbh, a.Jfmoney, a.Adddate, a.Satus, a.LyFrom });
            Assert.Contains(SaleAgreement.GetCallinrecsByDeptID(null, 0, "", 2, 1), x => x.ID == a.ID);
            Assert.DoesNotContain(SaleAgreement.GetCallinrecsByDeptID(null, 1, "", 2, 1), x => x.ID == a.ID);
            Assert.Equal(a.ID, SaleAgreement.GetNumSaleAgreement(null, 1).Single().ID);
            Assert.Equal(older.ID, SaleAgreement.GetNumSaleAgreement(" AND ID=" + older.ID, 5).Single().ID);
            Assert.Equal(1, SaleAgreement.GetSaleAgreementsCount(" AND ID=" + a.ID));

            // The price string and the decimal Jfmoney change.
            Assert.True(SaleAgreement.Update(a.ID, a.AgreementBH, dept, a.Wtname, a.Wphone, a.Wz, a.Lc, a.Mj, a.Nx, a.SSZX, "950000", a.Jjr, a.Jjrphone,
                a.Viewrec, a.Callinrec, a.Sjbh, a.Htbh, 25000m, a.Adddate, a.Satus, a.LyFrom));
            Assert.Equal(25000m, SaleAgreement.GetById(a.ID).Jfmoney);
            // After status 2, only this request sits in its department with source 2 and status 2.
            Assert.True(SaleAgreement.SaleAgreementUpdateSatus(a.ID, 2));
            Assert.Equal(a.ID, SaleAgreement.GetCallinrecsByDeptID(null, dept, "", 2, 2).Single().ID);
            Assert.True(SaleAgreement.Delete(a.ID));
            Assert.Null(SaleAgreement.GetById(a.ID));
        }
    }
}
