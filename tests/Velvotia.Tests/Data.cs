/*
 * Each New method inserts one record through the BLL with fixed sample values and one generated
 * unique text, then lists that table back and picks the new row out by that text. Single throws
 * when the text matches no row or more than one, so a failed insert shows up in the helper and not
 * later in the test. The records share the fixed Added time, so tests can compare dates exactly.
 * Md5 turns text into the lowercase hex form of an MD5 hash.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Velvotia.BLL;

namespace Velvotia.Tests
{
    /// <summary>Records made through the BLL, each found again by a text of its own.</summary>
    public static class Data
    {
        public static readonly DateTime Added = new DateTime(2026, 3, 4, 5, 6, 7);

        /// <summary>
        /// Adds the first 12 hex digits of a new GUID, for example "user" plus 12 characters, so
        /// records from different tests in the one shared database don't collide.
        /// </summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits ("x2"), which
        /// gives 32 characters.
        /// </summary>
        public static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        public static Househire NewHousehire(int deptid = 1, int userid = 1)
        {
            string address = Unique("中山路");
            Househire.Insert("南岗区", "业主", "13800000000", address, 5, "两室一厅", 86.55m, "2010", "精装", 2300.50m, 1, "家电齐全",
                "可议价", "0451-1234567", "王先生", "委托说明", Added, userid, deptid, 30, "临近地铁", 1, 0);
            // The address carries the unique text, so it is the one field that can pick out the
            // new row.
            return Househire.GetHousehires(null, 1, "", 0, 1000).Single(h => h.Address == address);
        }

        public static Housesale NewHousesale(int deptid = 1, int userid = 1)
        {
            string address = Unique("红旗街");
            Housesale.Insert("道里区", "业主", "13900000000", address, "南北", 3, 18, "三室两厅", 120.75m, "2015", "简装", 850000m,
                "学区", "满五唯一", "0451-7654321", "李女士", "急售", Added, userid, deptid, 60, "近学校", 1, 1);
            return Housesale.GetHousesales(null, 1, "", 0, 1000).Single(h => h.Address == address);
        }

        public static HireAgreement NewHireAgreement(int deptID = 1, string jjr = "赵经纪")
        {
            string bh = Unique("HZ");
            HireAgreement.Insert(bh, deptID, "刘女士", "13700000000", "道外区", "3", "60", "1", "南", "2000", jjr, "13600000000",
                "看过两套", "来电", "ZJ-1", "HT-1", 1500.25m, Added, 1, 1);
            // The agreement number bh is the unique field here.
            return HireAgreement.GetCallinrecsByDeptID(null, deptID, "", 1, 1).Single(a => a.AgreementBH == bh);
        }

        public static SaleAgreement NewSaleAgreement(int deptID = 1, string jjr = "赵经纪")
        {
            string bh = Unique("GM");
            SaleAgreement.Insert(bh, deptID, "陈先生", "13500000000", "香坊区", "5", "90", "5", "南北", "900000", jjr, "13400000000",
                "看过一套", "来访", "SJ-1", "HT-2", 20000.5m, Added, 1, 2);
            return SaleAgreement.GetCallinrecsByDeptID(null, deptID, "", 2, 1).Single(a => a.AgreementBH == bh);
        }

        public static User NewUser(int writelog = 0, int roleID = 1, int deptID = 1)
        {
            string name = Unique("user");
            User.Insert(name, "secret", "张三", "男", "13900000001", deptID, "经纪人", writelog, roleID, "新员工");
            // The unique user name is what finds the row. Its password is passed as plain text to
            // Insert.
            return User.GetUsers("", "", 0, 0).Single(u => u.Username == name);
        }

        public static int NewDept()
        {
            string name = Unique("分部");
            Dept.Insert(name, "新开分部");
            // DetpName is the property's name as it stands.
            return Dept.GetDepts(null, "", 0, 0).Single(d => d.DetpName == name).ID;
        }
    }
}
