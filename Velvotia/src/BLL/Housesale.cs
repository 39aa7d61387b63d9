/*
 * Business object for one row of the Housesale table, plus static methods that wrap the
 * DataProvider.Housesale data layer. Write methods (insert, update, status changes, delete,
 * recycle and restore) call the provider and then call PurgeCacheItems with the "Housesale"
 * prefix, which every cache key built here starts with. Read methods build a cache key from their
 * arguments and return the cached value when caching is enabled and an entry exists. Otherwise
 * they query the provider and turn the returned HousesaleTable rows into Housesale objects through
 * GetFromDALTable. Caching is switched on and timed by the Housesale section of GlobalsSettings.
 */
using System;
using System.Web;
using System.Collections.Generic;
using Idcwest.Web;
using Velvotia.Config;
using Velvotia.DAL.Table;
using Velvotia.DAL;
using Velvotia.Common;

namespace Velvotia.BLL
{
    /// <summary>
    /// 二手房二手房源 Business Object: The Housesale BO is mapped directly to the Housesale database table.
    /// This class exposes the basic CRUD (Create, Read, Update, Delete) methods.
    /// </summary>
    public class Housesale : BizObject
    {
        /// <summary>Constructor.</summary>
        /// <param name="iD">ID.</param>
        /// <param name="area">商圈.</param>
        /// <param name="source">物业地址.</param>
        /// <param name="sphone">售价.</param>
        /// <param name="address">配置.</param>
        /// <param name="fwcx">单价.</param>
        /// <param name="lc">楼层.</param>
        /// <param name="lczs">楼层总数.</param>
        /// <param name="hx">户型.</param>
        /// <param name="mj">面积.</param>
        /// <param name="jfyear">建造年份.</param>
        /// <param name="zhuangxiu">装修.</param>
        /// <param name="hireprice">证书.</param>
        /// <param name="ptss">地铁.</param>
        /// <param name="sysm">说明.</param>
        /// <param name="bphone">电话.</param>
        /// <param name="linkman">信息标签.</param>
        /// <param name="wtsm">委托说明.</param>
        /// <param name="adddate">发布时间.</param>
        /// <param name="userid">Userid.</param>
        /// <param name="deptid">Deptid.</param>
        /// <param name="invaliddate">Invaliddate.</param>
        /// <param name="gjxl">勾价信率.</param>
        /// <param name="satus">状态.</param>
        /// <param name="isAgreement">是否签合同.</param>
        public Housesale(int iD, string area, string source, string sphone, string address, string fwcx, int lc, int lczs, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            // Each argument is copied into its backing field with no checks or conversion, so null
            // strings and zero or negative numbers are stored as given.
            _iD = iD;
            _area = area;
            _source = source;
            _sphone = sphone;
            _address = address;
            _fwcx = fwcx;
            _lc = lc;
            _lczs = lczs;
            _hx = hx;
            _mj = mj;
            _jfyear = jfyear;
            _zhuangxiu = zhuangxiu;
            _hireprice = hireprice;
            _ptss = ptss;
            _sysm = sysm;
            _bphone = bphone;
            _linkman = linkman;
            _wtsm = wtsm;
            _adddate = adddate;
            _userid = userid;
            _deptid = deptid;
            _invaliddate = invaliddate;
            _gjxl = gjxl;
            _satus = satus;
            _isAgreement = isAgreement;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Housesale()
        {
        }

        /// <summary>
        /// The backing fields below are only read and written by their matching properties and the
        /// full constructor. No setter validates or normalises its value.
        /// </summary>
        private int _iD;
        /// <summary>ID</summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        private string _area;
        /// <summary>商圈</summary>
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }

        private string _source;
        /// <summary>物业地址</summary>
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// Despite the description on this property, the value is a string, so this layer does no
        /// numeric parsing or range check on it.
        /// </summary>
        private string _sphone;
        /// <summary>售价</summary>
        public string Sphone
        {
            get { return _sphone; }
            set { _sphone = value; }
        }

        private string _address;
        /// <summary>配置</summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _fwcx;
        /// <summary>单价</summary>
        public string Fwcx
        {
            get { return _fwcx; }
            set { _fwcx = value; }
        }

        private int _lc;
        /// <summary>楼层</summary>
        public int Lc
        {
            get { return _lc; }
            set { _lc = value; }
        }

        private int _lczs;
        /// <summary>楼层总数</summary>
        public int Lczs
        {
            get { return _lczs; }
            set { _lczs = value; }
        }

        private string _hx;
        /// <summary>户型</summary>
        public string Hx
        {
            get { return _hx; }
            set { _hx = value; }
        }

        private decimal _mj;
        /// <summary>面积</summary>
        public decimal Mj
        {
            get { return _mj; }
            set { _mj = value; }
        }

        private string _jfyear;
        /// <summary>建造年份</summary>
        public string Jfyear
        {
            get { return _jfyear; }
            set { _jfyear = value; }
        }

        private string _zhuangxiu;
        /// <summary>装修</summary>
        public string Zhuangxiu
        {
            get { return _zhuangxiu; }
            set { _zhuangxiu = value; }
        }

        /// <summary>
        /// Stored as a decimal, unlike the text fields around it, and passed to HousesaleTable in
        /// the same position it takes in the constructor.
        /// </summary>
        private decimal _hireprice;
        /// <summary>证书</summary>
        public decimal Hireprice
        {
            get { return _hireprice; }
            set { _hireprice = value; }
        }

        private string _ptss;
        /// <summary>地铁</summary>
        public string Ptss
        {
            get { return _ptss; }
            set { _ptss = value; }
        }

        private string _sysm;
        /// <summary>说明</summary>
        public string Sysm
        {
            get { return _sysm; }
            set { _sysm = value; }
        }

        private string _bphone;
        /// <summary>电话</summary>
        public string Bphone
        {
            get { return _bphone; }
            set { _bphone = value; }
        }

        private string _linkman;
        /// <summary>信息标签</summary>
        public string Linkman
        {
            get { return _linkman; }
            set { _linkman = value; }
        }

        private string _wtsm;
        /// <summary>委托说明</summary>
        public string Wtsm
        {
            get { return _wtsm; }
            set { _wtsm = value; }
        }

        private DateTime _adddate;
        /// <summary>发布时间</summary>
        public DateTime Adddate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }

        private int _userid;
        /// <summary>Userid</summary>
        public int Userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private int _deptid;
        /// <summary>Deptid</summary>
        public int Deptid
        {
            get { return _deptid; }
            set { _deptid = value; }
        }

        private int _invaliddate;
        /// <summary>Invaliddate</summary>
        public int Invaliddate
        {
            get { return _invaliddate; }
            set { _invaliddate = value; }
        }

        private string _gjxl;
        /// <summary>勾价信率</summary>
        public string Gjxl
        {
            get { return _gjxl; }
            set { _gjxl = value; }
        }

        /// <summary>
        /// The same integer is written by HousesaleUpdateSatus and passed as the filter to
        /// GetHousesales, so a list query only returns rows whose stored value the data layer
        /// matches to it.
        /// </summary>
        private int _satus;
        /// <summary>状态</summary>
        public int Satus
        {
            get { return _satus; }
            set { _satus = value; }
        }

        private int _isAgreement;
        /// <summary>是否签合同</summary>
        public int IsAgreement
        {
            get { return _isAgreement; }
            set { _isAgreement = value; }
        }

        /// <summary>
        /// Settings mapped from the Configs file.
        /// </summary>
        protected static HousesaleSettings Settings
        {
            // Every cache check and insert in this class reads EnableCaching and CacheDuration
            // through this property, from the Housesale section of GlobalsSettings.
            get { return GlobalsSettings.Housesale; }
        }

        /// <summary>
        /// Caches object by specified data source.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="data">The data to cache.</param>
        protected static void CacheData(string key, object data)
        {
            // Nothing is stored when caching is off or the data is null. An entry expires
            // CacheDuration seconds after it is inserted: with a duration of 300, a list inserted
            // at 10:00:00 expires at 10:05:00.
            if (Settings.EnableCaching && data != null)
            {
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Inserts a Housesale record.
        /// </summary>
        public static int Insert(string area, string source, string sphone, string address, string fwcx, int lc, int lczs, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            // ID 0 is passed because the row is new. The id returned by the provider is what
            // callers get back. The purge runs after the write, so a failed insert that throws
            // leaves the cache untouched.
            int id = DataProvider.Housesale.Insert(new HousesaleTable(0, area, source, sphone, address, fwcx, lc, lczs, hx, mj, jfyear, zhuangxiu, hireprice, ptss, sysm, bphone, linkman, wtsm, adddate, userid, deptid, invaliddate, gjxl, satus, isAgreement));
            PurgeCacheItems("Housesale");

            return id;
        }

        /// <summary>
        /// Updates a Housesale record.
        /// </summary>
        public static bool Update(int iD, string area, string source, string sphone, string address, string fwcx, int lc, int lczs, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            // The whole row is replaced from the arguments, so every field must be supplied, not
            // just the changed ones. The boolean result comes straight from the provider.
            bool result = DataProvider.Housesale.Update(new HousesaleTable(iD, area, source, sphone, address, fwcx, lc, lczs, hx, mj, jfyear, zhuangxiu, hireprice, ptss, sysm, bphone, linkman, wtsm, adddate, userid, deptid, invaliddate, gjxl, satus, isAgreement));
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// 更新出租状态
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="satus">状态.</param>
        public static bool HousesaleUpdateSatus(int id, int satus)
        {
            // Changes only the status of row id. The purge that follows drops cached lists keyed
            // by the old status, so a filtered list cannot keep showing the row.
            bool result = DataProvider.Housesale.HousesaleUpdateSatus(id, satus);
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// Deletes a Housesale record.
        /// </summary>
        public static bool Delete(int id)
        {
            // Passes the id straight to the provider's delete, unlike DeleteSatus and RecycleIn,
            // which go through their own provider calls.
            bool result = DataProvider.Housesale.Delete(id);
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// 删除记录 回收站 这里是改变状态
        /// </summary>
        /// <param name="id">ID.</param>
        public static bool DeleteSatus(int id)
        {
            // Routed to a separate provider method from Delete. The cache is purged the same way
            // whichever method is used.
            bool result = DataProvider.Housesale.DeleteSatus(id);
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// 移到回收站 改变状态 Satus=3
        /// </summary>
        /// <param name="id">ID.</param>
        public static bool RecycleIn(int id)
        {
            // As with every write here, the purge happens even when the provider returns false.
            bool result = DataProvider.Housesale.RecycleIn(id);
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// 清空回收站记录
        /// </summary>
        public static bool DelAllRecycle()
        {
            // Takes no id. The provider decides which rows to remove, and then the whole
            // "Housesale" prefix is purged.
            bool result = DataProvider.Housesale.DelAllRecycle();
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="id">ID.</param>
        public static bool Restore(int id)
        {
            // Counterpart of RecycleIn. Its result is whatever the provider's Restore returns.
            bool result = DataProvider.Housesale.Restore(id);
            PurgeCacheItems("Housesale");

            return result;
        }

        /// <summary>
        /// Gets a page of Housesale records.
        /// </summary>
        public static List<Housesale> GetHousesales(string findExp, int satus, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Housesale> list = null;

            // All five arguments are in the key, with satus in the second slot by way of index
            // {4}. For example, "a", 1, "ID", 20, 10 gives
            // "Housesale_findExpa_satus1_sortExpID_startRowIndex20_maximumRows10". A null findExp
            // formats as empty, so null and "" share one key.
            string cacheKey = string.Format("Housesale_findExp{0}_satus{4}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows, satus);

            // When caching is disabled, the provider is queried on every call, even if entries are
            // still in the cache.
            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<Housesale>)Cache[cacheKey];
            }
            else
            {
                // The null check runs after the key is built and only on the provider path, so the
                // provider never receives a null filter.
                if (findExp == null)
                {
                    findExp = "";
                }

                // GetListFromDALTableList always returns a list. An empty page is therefore cached
                // too, and a repeat call within the duration returns the same empty list.
                list = GetListFromDALTableList(DataProvider.Housesale.GetHousesales(findExp, satus, sortExpression, startRowIndex, maximumRows));
                CacheData(cacheKey, list);
            }

            return list;
        }

        /// <summary>
        /// Gets a page of Housesale records.
        /// </summary>
        public static List<Housesale> GetNumHousesales(string findExp, int num)
        {
            List<Housesale> list = null;
            // The key holds only findExp and num, since this query has no status, sort or start
            // row. For example, findExp "x" and num 5 give "Housesale_findExpx_num5".
            string cacheKey = string.Format("Housesale_findExp{0}_num{1}", findExp, num);
            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<Housesale>)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                // num goes to the provider unchanged. This method does not check it for zero or
                // negative values.
                list = GetListFromDALTableList(DataProvider.Housesale.GetNumHousesales(findExp, num));
                CacheData(cacheKey, list);
            }
            return list;
        }

        /// <summary>
        /// Gets a count of Housesale records.
        /// </summary>
        public static int GetHousesalesCount(string findExp)
        {
            int count = 0;

            // A null findExp gives the key "Housesale_count_", the same as an empty filter.
            string cacheKey = "Housesale_count_" + findExp;

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                count = (int)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                // Returns the provider's count for the normalised filter.
                count = DataProvider.Housesale.GetHousesalesCount(findExp);
            }

            return count;
        }

        /// <summary>
        /// Gets a Housesale record.
        /// </summary>
        public static Housesale GetById(int id)
        {
            Housesale housesale = null;

            // For id 42 the key is "Housesale_byid42". It starts with the shared prefix, so writes
            // purge it along with the lists.
            string cacheKey = "Housesale_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                housesale = (Housesale)Cache[cacheKey];
            }
            else
            {
                // If the provider finds no row and returns null, GetFromDALTable returns null, and
                // so does this method.
                housesale = GetFromDALTable(DataProvider.Housesale.GetById(id));
            }

            return housesale;
        }
        /// <summary>
        /// Returns a Housesale object filled with the data taken from the input HousesaleTable.
        /// </summary>
        /// <param name="table">HousesaleTable that represents the record to fetch.</param>
        /// <returns>Housesale that represents the requested record.</returns>
        public static Housesale GetFromDALTable(HousesaleTable table)
        {
            // A missing row maps to null instead of an empty object, so callers must check the
            // result before using it.
            if (table == null)
            {
                return null;
            }

            // Arguments follow the constructor's order exactly. Swapping two fields of the same
            // type, such as two strings, would compile and silently store values in the wrong
            // properties.
            return new Housesale(table.ID, table.Area, table.Source, table.Sphone, table.Address, table.Fwcx, table.Lc, table.Lczs, table.Hx, table.Mj, table.Jfyear, table.Zhuangxiu, table.Hireprice, table.Ptss, table.Sysm, table.Bphone, table.Linkman, table.Wtsm, table.Adddate, table.Userid, table.Deptid, table.Invaliddate, table.Gjxl, table.Satus, table.IsAgreement);
        }

        /// <summary>
        /// Returns a collection of Housesale objects filled with data taken from the input recordset.
        /// </summary>
        public static List<Housesale> GetListFromDALTableList(List<HousesaleTable> recordset)
        {
            // A new list is built on every call, so the caller never shares the recordset the
            // provider returned.
            List<Housesale> housesales = new List<Housesale>();

            // The recordset must not be null, because foreach over null throws. A null element
            // maps to a null entry, which keeps the output the same length and order as the input.
            foreach (HousesaleTable table in recordset)
            {
                housesales.Add(GetFromDALTable(table));
            }

            return housesales;
        }
    }
}
