/*
 * Business-layer Hiresucc record linking a HireID to a HireAgreementID, plus static operations
 * that read and write it through DataProvider.Hiresucc. Insert, Update and Delete call the DAL
 * first and then call PurgeCacheItems with "Hiresucc", the prefix every cache key in this class
 * starts with. Reads build a key from all their arguments and return the cached object when
 * caching is on and the key is present. Otherwise they fetch HiresuccTable rows and convert them
 * with GetFromDALTable. Only the two list readers store their results back through CacheData.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Idcwest.Web;
using Velvotia.DAL;
using Velvotia.DAL.Table;
using Velvotia.Common;
using Velvotia.Config;

namespace Velvotia.BLL
{
    /// <summary>
/// 
/// 
/// 
/// <param name="ID">ID</param>
/// <param name="HireID">求租ID</param>
/// <param name="HireAgreementID">合同ID</param>
/// <param name="Adddate">添加日期</param>
/// 
    /// </summary>
    public class Hiresucc : BizObject
    {
        /// <summary>
        /// Row key. Insert builds its HiresuccTable with 0 here, while Update and Delete select the
        /// row by this value.
        /// </summary>
        private int _iD = default(int);

        /// <summary>
        /// 求租ID
        /// </summary>
        private int _hireID = default(int);

        /// <summary>
        /// 合同ID
        /// </summary>
        private int _hireAgreementID = default(int);

        /// <summary>
        /// 添加日期
        /// </summary>
        private DateTime _adddate;

        /// <summary>
        /// 证件编号
        /// </summary>
        private string _zjbh;

        /// <summary>
        /// 合同编号
        /// </summary>
        private string _htbh;

        /// <summary>
        /// From here on the fields are filled only by the thirteen-argument constructor, which
        /// GetFromDALTable uses; the four-argument constructor leaves them null or zero.
        /// </summary>
        private decimal _jfmoney;

        private string _agreementBH;

        private int _hireAgreementDeptID;

        private int _househireDeptID;

        private string _area;

        private string _address;

        /// <summary>
        /// Held as an int; the code here only copies it through and never tests its value.
        /// </summary>
        private int _isAgreement;
        public int ID
        {
            get{return _iD;}
            set{_iD =value;}
        }
        /// <summary>
        /// 求租ID
        /// </summary>
        public int HireID
        {
            get{return _hireID;}
            set{_hireID =value;}
        }
        /// <summary>
        /// 合同ID
        /// </summary>
        public int HireAgreementID
        {
            get{return _hireAgreementID;}
            set{_hireAgreementID =value;}
        }
        /// <summary>
        /// 添加日期
        /// </summary>
        public DateTime Adddate
        {
            get{return _adddate;}
            set{_adddate =value;}
        }
 

        /// <summary>
        /// 证件编号
        /// </summary>
        public string Zjbh
        {
            get { return _zjbh; }
            set { _zjbh = value; }
        }
        /// <summary>
        /// 合同编号
        /// </summary>
        public string Htbh
        {
            get { return _htbh; }
            set { _htbh = value; }
        }
        public decimal Jfmoney
        {
            get{return _jfmoney;}
            set{_jfmoney =value;}
        }
        public string AgreementBH
        {
            get{return _agreementBH;}
            set{_agreementBH =value;}
        }
        public int HireAgreementDeptID
        {
            get{return _hireAgreementDeptID;}
            set{_hireAgreementDeptID =value;}
        }
        public int HousehireDeptID
        {
            get { return _househireDeptID; }
            set{_househireDeptID =value;}
        }
        public string Area
        {
            get{return _area;}
            set{_area =value;}
        }
        public string Address
        {
            get{return _address;}
            set{_address =value;}
        }
        public int IsAgreement
        {
            get{return _isAgreement;}
            set{_isAgreement =value;}
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="HireID">求租ID</param>
        /// <param name="HireAgreementID">合同ID</param>
        /// <param name="Adddate">添加日期</param>
        public Hiresucc(int iD, int hireID, int hireAgreementID, DateTime adddate)
        {
            // Short constructor: sets only the four core fields, so Zjbh, Htbh, Area and the other
            // later fields stay null or zero.
            _iD =iD;
            _hireID =hireID;
            _hireAgreementID =hireAgreementID;
            _adddate =adddate;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="HireID">求租ID</param>
        /// <param name="HireAgreementID">合同ID</param>
        /// <param name="Adddate">添加日期</param>
        /// <param name="Zjbh">证件编号</param>
        /// <param name="Htbh">合同编号</param>
        /// <param name="Jfmoney"></param>
        /// <param name="AgreementBh"></param>
        /// <param name="HireAgreementDeptid"></param>
        /// <param name="HousehireDeptid"></param>
        /// <param name="Area"></param>
        /// <param name="Address"></param>
        /// <param name="IsAgreement"></param>
        public Hiresucc(int iD, int hireID, int hireAgreementID, DateTime adddate, string zjbh, string htbh, decimal jfmoney, string agreementBH, int hireAgreementDeptID, int househireDeptID, string area, string address, int isAgreement)
        {
            // Full constructor, fed by GetFromDALTable in the same order as HiresuccTable's
            // properties. Swapping two same-typed arguments, such as the two dept IDs, would
            // compile but mix the values.
            _iD =iD;
            _hireID =hireID;
            _hireAgreementID =hireAgreementID;
            _adddate =adddate;
            _zjbh =zjbh;
            _htbh =htbh;
            _jfmoney =jfmoney;
            _agreementBH =agreementBH;
            _hireAgreementDeptID =hireAgreementDeptID;
            _househireDeptID =househireDeptID;
            _area =area;
            _address =address;
            _isAgreement =isAgreement;
        }


        /// <summary>
        /// Reads GlobalsSettings.Hiresucc on every access, so EnableCaching and CacheDuration are
        /// whatever that object holds at call time.
        /// </summary>
        protected static HiresuccSettings Settings
        {
            get { return GlobalsSettings.Hiresucc; }
        }

        protected static void CacheData(string key, object data)
        {
            // Stores only when caching is on and data is non-null, with an absolute expiry
            // CacheDuration seconds from now and no sliding window. For example, CacheDuration 120
            // expires the entry two minutes after insertion, however often it is read. An empty
            // list is non-null, so it is cached.
            if (Settings.EnableCaching && data != null)
                BizObject.Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="HireID">求租ID</param>
        /// <param name="HireAgreementID">合同ID</param>
        /// <param name="Adddate">添加日期</param>
        /// <returns></returns>
        public static int Insert(int hireID,int hireAgreementID,DateTime adddate)
        {
            // Passes 0 as ID and uses the short HiresuccTable constructor, so only HireID,
            // HireAgreementID and Adddate reach the DAL. The int returned is whatever the DAL
            // Insert returns.
            int result = DataProvider.Hiresucc.Insert(new HiresuccTable(0, hireID, hireAgreementID, adddate));
            // The purge runs after the write, so cached lists and records built from older data
            // are not served again.
            PurgeCacheItems("Hiresucc");        
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="HireID">求租ID</param>
        /// <param name="HireAgreementID">合同ID</param>
        /// <param name="Adddate">添加日期</param>
        /// <returns></returns>
        public static bool Update(int iD, int hireID, int hireAgreementID, DateTime adddate)
        {
            // Same short constructor as Insert, with the caller's ID selecting the row.
            bool result = DataProvider.Hiresucc.Update(new HiresuccTable(iD, hireID, hireAgreementID, adddate));
            PurgeCacheItems("Hiresucc");        
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Delete(int id)
        {
            bool result = DataProvider.Hiresucc.Delete(id);
            // Purges whether the DAL reported true or false.
            PurgeCacheItems("Hiresucc");        
            return result;
        }

        /// <summary>
        /// 获取求租成交记录列表
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        public static List<Hiresucc> GetHiresuccs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Hiresucc> recordset = null;
            // The key is built before findExp is normalised; string.Format writes null as empty,
            // so null and "" share one key. Example: ("HireID=3", "Adddate DESC", 0, 10) gives
            // "Hiresucc_findExpHireID=3_sortExpAdddate DESC_startRowIndex0_maximumRows10".
            string key = string.Format("Hiresucc_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);
            
            //如果开启缓存从缓存中取
            if (Settings.EnableCaching && Cache[key] != null)
            {
                // The cached list instance itself is returned, so a caller that changes it changes
                // what later callers read until the entry expires or is purged.
                recordset = (List<Hiresucc>)Cache[key];
            }
            else
            {
                // Null becomes empty only for the DAL call; the key above is already formed.
                if (findExp == null) { findExp = ""; }
                // GetListFromDALTableList iterates the DAL result, so the DAL must return a list
                // (possibly empty), not null.
                recordset = GetListFromDALTableList(DataProvider.Hiresucc.GetHiresuccs(findExp, sortExpression, startRowIndex, maximumRows));
                CacheData(key, recordset);
            }
            return recordset;
        }

        /// <summary>
        /// 获取求租成交记录列表
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="deptid"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        public static List<Hiresucc> GetHireAndSuccs(string findExp, int deptid, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Hiresucc> recordset = null;
            // Including deptid in the key keeps results for different departments in separate
            // entries. The key still starts with "Hiresucc", so the write methods' purge clears
            // it.
            string key = string.Format("Hiresucc_HireAndSuccs_findExp{0}_deptid{1}_sortExp{2}_startRowIndex{3}_maximumRows{4}", findExp, deptid, sortExpression, startRowIndex, maximumRows);

            //如果开启缓存从缓存中取
            if (Settings.EnableCaching && Cache[key] != null)
            {
                recordset = (List<Hiresucc>)Cache[key];
            }
            else
            {
                if (findExp == null) { findExp = ""; }
                // Calls the DAL's GetHireAndSuccs rather than GetHiresuccs, but uses the same
                // conversion, so rows carry the same thirteen fields.
                recordset = GetListFromDALTableList(DataProvider.Hiresucc.GetHireAndSuccs(findExp, deptid, sortExpression, startRowIndex, maximumRows));
                CacheData(key, recordset);
            }
            return recordset;
        }

        /// <summary>
        /// 获取求租成交记录数量
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public static int GetHiresuccsCount(string findExp)
        {
            int count = 0;
            // The key is "Hiresucc_count_" plus findExp as given, e.g. "Hiresucc_count_HireID=3";
            // null yields "Hiresucc_count_".
            string key = "Hiresucc_count_" + findExp;

            //如果开启缓存从缓存中取
            if (Settings.EnableCaching && Cache[key] != null)
            {
                // The cast assumes whatever sits under this key is a boxed int.
                count = (int)Cache[key];
            }
            else
            {
                if (findExp == null) { findExp = ""; }
                count = DataProvider.Hiresucc.GetHiresuccsCount(findExp);
            }
            return count;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Hiresucc GetById(int id)
        {
            Hiresucc record = null;
            // The id is appended directly, e.g. id 42 gives "Hiresucc_byid42".
            string key = "Hiresucc_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                record = (Hiresucc)Cache[key];
            }
            else
            {
                // Null from the DAL passes through GetFromDALTable as null, so a missing row
                // yields null rather than an exception.
                record = GetFromDALTable(DataProvider.Hiresucc.GetById(id));
            }

            return record;
        }

        #region DALTableConvert

        public static Hiresucc GetFromDALTable(HiresuccTable table)
        {
            // Null in, null out; GetById relies on this for missing rows.
            if (table == null) { return null; }

            return new Hiresucc(table.ID, table.HireID, table.HireAgreementID, table.Adddate, table.Zjbh, table.Htbh, table.Jfmoney, table.AgreementBH, table.HireAgreementDeptID, table.HousehireDeptID, table.Area, table.Address, table.IsAgreement);
        }

        public static List<Hiresucc> GetListFromDALTableList(List<HiresuccTable> recordset)
        {
            List<Hiresucc> records = new List<Hiresucc>();

            // Throws if recordset is null. An empty list yields an empty result, and the DAL row
            // order is kept.
            foreach (HiresuccTable item in recordset)
            {
                records.Add(GetFromDALTable(item));
            }

            return records;
        }

        #endregion
    }
}
