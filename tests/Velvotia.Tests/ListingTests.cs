/*
 * Covers rental and sale listings, the recycle bin built on their status field, and pictures
 * attached to a listing. Listings move between status 1 (active), 2 and 3 (recycled), and the list
 * queries take the status as a parameter. The counts check that these three statuses cover every
 * row. Data helpers create fresh listings, so each test creates two or more rows and relies on
 * insert order to tell them apart.
 */
using System.Linq;
using Velvotia.BLL;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>Listings for rent and sale, their recycle bin and pictures.</summary>
    [Collection("Database")]
    public class ListingTests
    {
        [Fact]
        public void RentalListings_AreWrittenListedAndRemoved()
        {
            Househire older = Data.NewHousehire(), h = Data.NewHousehire();
            // GetNumHousehires returns the newest N rows; h was created after older, so the top
            // one is h.
            Assert.Equal(h.ID, Househire.GetNumHousehires(null, 1).Single().ID);
            // Asking for 5 under a filter that matches one row still returns that one row.
            Assert.Equal(older.ID, Househire.GetNumHousehires(" AND ID=" + older.ID, 5).Single().ID);
            // ID DESC, with start 1 and size 1, skips h and yields the next newest active listing,
            // which is older.
            Assert.Equal(older.ID, Househire.GetHousehires(null, 1, "ID DESC", 1, 1).Single().ID);
            Assert.Equal(1, Househire.GetHousehiresCount(" AND ID=" + h.ID));
            // Statuses 1, 2 and 3 must together hold every listing, so the per-status list lengths
            // sum to the unfiltered count.
            Assert.Equal(new[] { 1, 2, 3 }.Sum(satus => Househire.GetHousehires(null, satus, "", 0, 1000).Count), Househire.GetHousehiresCount(null));

            // Changes the floor to 6, the price to 2500 and Bnuan to 0, and passes every other
            // field back unchanged.
            Assert.True(Househire.Update(h.ID, h.Area, h.Source, h.Sphone, h.Address, 6, h.Hx, h.Mj, h.Jfyear, h.Zhuangxiu, 2500m, 0, h.Ptss, h.Sysm,
                h.Bphone, h.Linkman, h.Wtsm, h.Adddate, h.Userid, h.Deptid, h.Invaliddate, h.Gjxl, h.Satus, h.IsAgreement));
            Househire updated = Househire.GetById(h.ID);
            Assert.Equal(new object[] { 6, 2500m, 0 }, new object[] { updated.Lc, updated.Hireprice, updated.Bnuan });
            // Status 2 moves the listing out of the status 1 list and into the status 2 list.
            Assert.True(Househire.HousehireUpdateSatus(h.ID, 2));
            Assert.Contains(Househire.GetHousehires(null, 2, "", 0, 1000), x => x.ID == h.ID);
            Assert.DoesNotContain(Househire.GetHousehires(null, 1, "", 0, 1000), x => x.ID == h.ID);
            Assert.True(Househire.Delete(h.ID));
            Assert.Null(Househire.GetById(h.ID));
        }

        [Fact]
        public void SaleListings_AreWrittenListedAndRemoved()
        {
            Housesale older = Data.NewHousesale(), h = Data.NewHousesale();
            // These values are the defaults that Data.NewHousesale writes.
            Assert.Equal(new object[] { "南北", 3, 18, 120.75m, 850000m, Data.Added }, new object[] { h.Fwcx, h.Lc, h.Lczs, h.Mj, h.Hireprice, h.Adddate });
            Assert.Equal(h.ID, Housesale.GetNumHousesales(null, 1).Single().ID);
            Assert.Equal(older.ID, Housesale.GetNumHousesales(" AND ID=" + older.ID, 5).Single().ID);
            Assert.Equal(older.ID, Housesale.GetHousesales(null, 1, "ID DESC", 1, 1).Single().ID);
            Assert.Equal(1, Housesale.GetHousesalesCount(" AND ID=" + h.ID));
            Assert.Equal(new[] { 1, 2, 3 }.Sum(satus => Housesale.GetHousesales(null, satus, "", 0, 1000).Count), Housesale.GetHousesalesCount(null));

            // Changes the orientation field and lowers the price to 800000.
            Assert.True(Housesale.Update(h.ID, h.Area, h.Source, h.Sphone, h.Address, "东西", h.Lc, h.Lczs, h.Hx, h.Mj, h.Jfyear, h.Zhuangxiu, 800000m,
                h.Ptss, h.Sysm, h.Bphone, h.Linkman, h.Wtsm, h.Adddate, h.Userid, h.Deptid, h.Invaliddate, h.Gjxl, h.Satus, h.IsAgreement));
            Assert.Equal(800000m, Housesale.GetById(h.ID).Hireprice);
            Assert.True(Housesale.HousesaleUpdateSatus(h.ID, 2));
            Assert.Contains(Housesale.GetHousesales(null, 2, "", 0, 1000), x => x.ID == h.ID);
            Assert.True(Housesale.Delete(h.ID));
            Assert.Null(Housesale.GetById(h.ID));
        }

        [Fact]
        public void RecycleBin_TakesInRestoresAndEmpties()
        {
            Househire kept = Data.NewHousehire(), first = Data.NewHousehire(), second = Data.NewHousehire(), deleted = Data.NewHousehire();
            // RecycleIn sets status 3; because && short-circuits, a false result stops the
            // remaining calls.
            Assert.True(Househire.RecycleIn(kept.ID) && Househire.RecycleIn(first.ID) && Househire.RecycleIn(second.ID) && Househire.RecycleIn(deleted.ID));
            Assert.Contains(Househire.GetHousehires(null, 3, "", 0, 1000), x => x.ID == kept.ID);
            Assert.DoesNotContain(Househire.GetHousehires(null, 1, "", 0, 1000), x => x.ID == kept.ID);
            // Restore returns a recycled listing to status 1.
            Assert.True(Househire.Restore(kept.ID));
            Assert.Equal(1, Househire.GetById(kept.ID).Satus);
            // DeleteSatus removes the row itself, not just its status.
            Assert.True(Househire.DeleteSatus(deleted.ID));
            Assert.Null(Househire.GetById(deleted.ID));
            // Empties every status 3 row in the table, including rows from other tests, while the
            // restored listing survives.
            Assert.True(Househire.DelAllRecycle());
            Assert.Empty(Househire.GetHousehires(null, 3, "", 0, 1000));
            Assert.NotNull(Househire.GetById(kept.ID));

            Housesale restored = Data.NewHousesale(), sale1 = Data.NewHousesale(), sale2 = Data.NewHousesale(), sale3 = Data.NewHousesale();
            Assert.True(Housesale.RecycleIn(restored.ID) && Housesale.RecycleIn(sale1.ID) && Housesale.RecycleIn(sale2.ID) && Housesale.RecycleIn(sale3.ID));
            Assert.True(Housesale.Restore(restored.ID));
            Assert.True(Housesale.DeleteSatus(sale3.ID));
            Assert.Null(Housesale.GetById(sale3.ID));
            Assert.True(Housesale.DelAllRecycle());
            Assert.Empty(Housesale.GetHousesales(null, 3, "", 0, 1000));
            // The restored sale keeps status 1 after the bin is emptied.
            Assert.Equal(1, Housesale.GetById(restored.ID).Satus);
        }

        [Fact]
        public void Pictures_BelongToTheirListing()
        {
            Househire h = Data.NewHousehire();
            string title = Data.Unique("客厅");
            // Insert takes title, path, listing ID and a type string.
            Assert.Equal(1, Images.Insert(title, "/upload/a.jpg", h.ID, "1"));
            // The int type 1 matches the stored type string "1"; type 2 matches nothing for this
            // listing.
            Images image = Images.GetImagess(h.ID, 1, "", 0, 100).Single();
            Assert.Equal(new object[] { title, "/upload/a.jpg", h.ID, "1" }, new object[] { image.Title, image.PicPath, image.InfoID, image.InfoType });
            Assert.Empty(Images.GetImagess(h.ID, 2, "", 0, 100));
            // A listing ID of 0 lists pictures of every listing.
            Assert.Contains(Images.GetImagess(0, 1, "", 0, 1000), i => i.ID == image.ID);
            // At least one, because other tests may leave pictures behind.
            Assert.True(Images.GetImagessCount(null) >= 1);

            Assert.True(Images.Update(image.ID, "卧室", "/upload/b.jpg", h.ID, "1"));
            Assert.Equal("卧室", Images.GetById(image.ID).Title);
            Assert.True(Images.Delete(image.ID));
            Assert.Null(Images.GetById(image.ID));
        }

        [Fact]
        public void DisplayHelpers_NameHeatingAndAgreement()
        {
            // Velvotia.PubClass (not BLL.PubClass) maps 1 and 0 to display text.
            Assert.Equal(new[] { "包暖", "不包暖", "是", "否" },
                new[] { Velvotia.PubClass.Bnuan(1), Velvotia.PubClass.Bnuan(0), Velvotia.PubClass.sfwt(1), Velvotia.PubClass.sfwt(0) });
        }
    }
}
