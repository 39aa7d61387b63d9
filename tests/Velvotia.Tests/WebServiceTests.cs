/*
 * Tests that call Fcoa's web methods directly on an instance and check the login, user lookup,
 * listing and request queries against the database. Every method takes the API key as its last
 * argument; a wrong, empty or null key gives false or null instead of data. Each listing or
 * request test first creates its own row through Data, then reads it back by ID, in a filtered
 * list and in a counted list. The "Database" collection keeps these tests from running in parallel
 * with other tests in that collection.
 */
using System.Linq;
using Velvotia.BLL;
using Velvotia.WebService;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>Fcoa's web methods, called on the class as ASP.NET calls them.</summary>
    [Collection("Database")]
    public class WebServiceTests
    {
        private const string Key = "test-api-key";
        /// <summary>
        /// Login and user lookups compare against this hashed form of the password, not the plain
        /// text.
        /// </summary>
        private static readonly string AdminPassword = Data.Md5("admin");
        /// <summary>
        /// xUnit builds a new test class instance per test, so each test gets its own Fcoa.
        /// </summary>
        private readonly Fcoa _service = new Fcoa();

        [Fact]
        public void ApiKeyGate_RefusesAWrongOrEmptyKey()
        {
            Assert.False(_service.UserLogin("admin", AdminPassword, "wrong-key"));
            Assert.False(_service.UserLogin("admin", AdminPassword, ""));
            Assert.Null(_service.GetUserById(1, null));
            Assert.Null(_service.GetNumHousehires("", 5, "wrong-key"));
            // The same credentials pass with the right key, so the key alone caused the refusals
            // above.
            Assert.True(_service.UserLogin("admin", AdminPassword, Key));
        }

        [Fact]
        public void UserLogin_IsTrueOnlyForAKnownNameAndItsPasswordHash()
        {
            Assert.True(_service.UserLogin("admin", AdminPassword, Key));
            Assert.False(_service.UserLogin("admin", Data.Md5("wrong"), Key));
            Assert.False(_service.UserLogin("", AdminPassword, Key));
        }

        [Fact]
        public void UserDetails_CarryDepartmentRoleAndPermissions()
        {
            User user = _service.GetUserById(1, Key);
            // User 1 is expected to be the seeded admin, with permissions held as one
            // comma-separated string.
            Assert.Equal(new[] { "admin", "总部", "系统管理员", "1,2,3,4,5,6" }, new[] { user.Username, user.DeptName, user.RoleName, user.Permession });
            Assert.Equal("总部", _service.GetUserByUserNamePassword("admin", AdminPassword, Key).DeptName);
            Assert.Null(_service.GetUserByUserNamePassword("admin", "", Key));
        }

        [Fact]
        public void RentalListings_AreHandedOut()
        {
            Househire listing = Data.NewHousehire();
            Assert.Equal(listing.Address, _service.GetHousehireById(listing.ID, Key).Address);
            Assert.Contains(_service.GetHousehires("", 1, "", 0, 1000, Key), h => h.ID == listing.ID);
            // Single() fails unless exactly one listing comes back, and that one must be the
            // listing just created.
            Assert.Equal(listing.ID, _service.GetNumHousehires("", 1, Key).Single().ID);
        }

        [Fact]
        public void SaleListings_AreHandedOut()
        {
            Housesale listing = Data.NewHousesale();
            Assert.Equal(listing.Address, _service.GetHousesaleById(listing.ID, Key).Address);
            Assert.Contains(_service.GetHousesales("", 1, "", 0, 1000, Key), h => h.ID == listing.ID);
            Assert.Equal(listing.ID, _service.GetNumHousesales("", 1, Key).Single().ID);
        }

        [Fact]
        public void RentWantedRequests_AreHandedOut()
        {
            HireAgreement request = Data.NewHireAgreement();
            Assert.Equal(request.AgreementBH, _service.GetHireAgreementById(request.ID, Key).AgreementBH);
            Assert.Contains(_service.GetHireAgreements("", 0, "", 1, 1, Key), a => a.ID == request.ID);
            // Like the listing tests, asking for one item must return only the request created
            // above.
            Assert.Equal(request.ID, _service.GetNumHireAgreements("", 1, Key).Single().ID);
        }

        [Fact]
        public void BuyWantedRequests_AreHandedOut()
        {
            SaleAgreement request = Data.NewSaleAgreement();
            Assert.Equal(request.AgreementBH, _service.GetSaleAgreementById(request.ID, Key).AgreementBH);
            Assert.Contains(_service.GetSaleAgreements("", 0, "", 2, 1, Key), a => a.ID == request.ID);
            Assert.Equal(request.ID, _service.GetNumSaleAgreements("", 1, Key).Single().ID);
        }
    }
}
