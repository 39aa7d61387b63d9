/*
 * Exposes house-hire records to the rest of the program as Househire objects and sends every read
 * and write through DataProvider.Househire. Write methods build a HousehireTable from the caller's
 * values, or pass only an id, to the provider. Afterwards they call PurgeCacheItems with
 * "Househire", the prefix that starts every cache key built in this class. Read methods first look
 * for a cached result under a key made from their arguments, but only when Settings.EnableCaching
 * is on. On a miss they query the provider and turn each HousehireTable into a Househire with
 * GetFromDALTable; the three list readers then store the result through CacheData. Instances
 * themselves are plain mutable carriers with no behaviour of their own.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Idcwest.Web;

using Velvotia.Common;
using Velvotia.Config;
using Velvotia.DAL;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;
using Idcwest.Data;

/// <summary>
///HousehireBLL 的摘要说明
/// </summary>
namespace Velvotia.BLL
{
    /// <summary>
    /// Cache and PurgeCacheItems are used below but not declared here, so they come from the
    /// BizObject base chain.
    /// </summary>
    public class Househire : BizObject
    {
        /// <summary>
        /// Leaves every field at its default: ID and the other ints are 0, strings are null,
        /// decimals are 0 and Adddate is DateTime.MinValue.
        /// </summary>
        public Househire()
        {
        }

        /// <summary>
        /// 完全的构造方法
        /// </summary>
        public Househire(int iD, string area, string source, string sphone, string address, int lc, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, int bnuan, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            // Stores the arguments with no checks, so null strings and negative numbers are kept
            // as given. GetFromDALTable passes HousehireTable's properties in exactly this
            // parameter order, so reordering parameters here means reordering that call as well.
            _iD = iD;
            _area = area;
            _source = source;
            _sphone = sphone;
            _address = address;
            _lc = lc;
            _hx = hx;
            _mj = mj;
            _jfyear = jfyear;
            _zhuangxiu = zhuangxiu;
            _hireprice = hireprice;
            _bnuan = bnuan;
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

        #region 自动生成代码的字段
        /// <summary>
        /// Backing fields for the properties below; each property reads and writes its field
        /// directly, with no validation or change tracking.
        /// </summary>
        private int _iD;
        private string _area;
        private string _source;
        private string _sphone;
        private string _address;
        private int _lc;
        private string _hx;
        private decimal _mj;
        private string _jfyear;
        private string _zhuangxiu;
        private decimal _hireprice;
        private int _bnuan;
        private string _ptss;
        private string _sysm;
        private string _bphone;
        private string _linkman;
        private string _wtsm;
        private DateTime _adddate;
        private int _userid;
        private int _deptid;
        private int _invaliddate;
        private string _gjxl;
        private int _satus;//是否删除
        private int _isAgreement;
        /// <summary>
        /// Stays 0 for a record built from caller input; Insert always sends 0 for the new row and
        /// returns the provider's result instead of setting it on any instance.
        /// </summary>
        public int ID
        {
            set { _iD = value; }
            get { return _iD; }
        }

        /// <summary>
        /// 地区
        /// </summary>
        public string Area
        {
            set { _area = value; }
            get { return _area; }
        }
        /// <summary>
        /// 信息来源
        /// </summary>
        public string Source
        {
            set { _source = value; }
            get { return _source; }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Sphone
        {
            set { _sphone = value; }
            get { return _sphone; }
        }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        /// <summary>
        /// 楼层
        /// </summary>
        public int Lc
        {
            set { _lc = value; }
            get { return _lc; }
        }
        /// <summary>
        /// 户型
        /// </summary>
        public string Hx
        {
            set { _hx = value; }
            get { return _hx; }
        }
        /// <summary>
        /// 面积
        /// </summary>
        public decimal Mj
        {
            set { _mj = value; }
            get { return _mj; }
        }
        /// <summary>
        /// 几房几厅
        /// </summary>
        public string Jfyear
        {
            set { _jfyear = value; }
            get { return _jfyear; }
        }
        /// <summary>
        /// 装修情况
        /// </summary>
        public string Zhuangxiu
        {
            set { _zhuangxiu = value; }
            get { return _zhuangxiu; }
        }
        /// <summary>
        /// 出租价格
        /// </summary>
        public decimal Hireprice
        {
            set { _hireprice = value; }
            get { return _hireprice; }
        }
        /// <summary>
        /// 是否包暖
        /// </summary>
        public int Bnuan
        {
            set { _bnuan = value; }
            get { return _bnuan; }
        }
        /// <summary>
        /// 配套设施
        /// </summary>
        public string Ptss
        {
            set { _ptss = value; }
            get { return _ptss; }
        }
        /// <summary>
        /// 室友情况
        /// </summary>
        public string Sysm
        {
            set { _sysm = value; }
            get { return _sysm; }
        }
        /// <summary>
        /// 业主电话
        /// </summary>
        public string Bphone
        {
            set { _bphone = value; }
            get { return _bphone; }
        }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Linkman
        {
            set { _linkman = value; }
            get { return _linkman; }
        }
        /// <summary>
        /// 委托说明
        /// </summary>
        public string Wtsm
        {
            set { _wtsm = value; }
            get { return _wtsm; }
        }
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime Adddate
        {
            set { _adddate = value; }
            get { return _adddate; }
        }
        /// <summary>
        /// 发布人
        /// </summary>
        public int Userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 所属组
        /// </summary>
        public int Deptid
        {
            set { _deptid = value; }
            get { return _deptid; }
        }
        /// <summary>
        /// 信息有效期
        /// </summary>
        public int Invaliddate
        {
            set { _invaliddate = value; }
            get { return _invaliddate; }
        }
        /// <summary>
        /// 客户的相关要求
        /// </summary>
        public string Gjxl
        {
            set { _gjxl = value; }
            get { return _gjxl; }
        }
        /// <summary>
        /// 是否删除
        /// </summary>
        public int Satus
        {
            set { _satus = value; }
            get { return _satus; }
        }
        /// <summary>
        /// 是否委托
        /// </summary>
        public int IsAgreement
        {
            set {_isAgreement = value;}
            get {return _isAgreement; }
        }
        #endregion

        /// <summary>
        /// Fetched from GlobalsSettings.Househire on every access rather than held in a field. Its
        /// EnableCaching and CacheDuration values gate and time every cache read and write in this
        /// class.
        /// </summary>
        protected static Velvotia.Config.HousehireSettings Settings
        {
            get { return Velvotia.Common.GlobalsSettings.Househire; }
        }

        /// <summary>
        /// Stores data only when caching is enabled and data is non-null. The entry gets an
        /// absolute expiry CacheDuration seconds from this call, and the sliding window is
        /// TimeSpan.Zero. For example, with CacheDuration 300, an entry cached at time t is gone at
        /// t+300 seconds even if it was read constantly in between.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {
                //only enable cache when EnableCaching setting is true in web.config

                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }
        /// <summary>
        /// Passes 0 as the ID and returns whatever integer DataProvider.Househire.Insert yields.
        /// The purge runs only after the provider call returns, so an exception from the insert
        /// leaves cached lists in place.
        /// </summary>
        public static int Insert(string area, string source, string sphone, string address, int lc, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, int bnuan, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            int id = DataProvider.Househire.Insert(new HousehireTable(0, area, source, sphone, address, lc, hx, mj, jfyear, zhuangxiu, hireprice, bnuan, ptss, sysm, bphone, linkman, wtsm, adddate, userid, deptid, invaliddate, gjxl, satus, isAgreement));
            PurgeCacheItems("Househire");
            return id;
        }
        /// <summary>
        /// Sends every column, not just the changed ones, so callers must supply current values for
        /// any fields they do not intend to change. The purge runs whether the provider reports
        /// true or false.
        /// </summary>
        public static bool Update(int iD, string area, string source, string sphone, string address, int lc, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, int bnuan, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            bool result = DataProvider.Househire.Update(new HousehireTable(iD, area, source, sphone, address, lc, hx, mj, jfyear, zhuangxiu, hireprice, bnuan, ptss, sysm, bphone, linkman, wtsm, adddate, userid, deptid, invaliddate, gjxl, satus, isAgreement));
            PurgeCacheItems("Househire");
            return result;
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <returns></returns>
        public static bool HousehireUpdateSatus(int id, int satus)
        {
            // Changes only the Satus value of one record through a dedicated provider call, rather
            // than rewriting the whole row as Update does.
            bool result = DataProvider.Househire.HousehireUpdateSatus(id, satus);
            PurgeCacheItems("Househire");
            return result;
        }
        public static bool Delete(int id)
        {
            // As with every write here, the "Househire" purge follows regardless of the provider's
            // bool result.
            bool result = DataProvider.Househire.Delete(id);
            PurgeCacheItems("Househire");
            return result;
        }

        //-------------------------------Recycle Start------------------------------
        public static bool DeleteSatus(int id)
        {
            // DeleteSatus, RecycleIn, DelAllRecycle and Restore each forward to the provider
            // method of the same name and then purge. What each one does to the stored rows is
            // decided in the provider.
            bool result = DataProvider.Househire.DeleteSatus(id);
            PurgeCacheItems("Househire");
            return result;
        }

        public static bool RecycleIn(int id)
        {
            bool result = DataProvider.Househire.RecycleIn(id);
            PurgeCacheItems("Househire");
            return result;
        }
        /// <summary>
        /// Takes no id, so it acts on whatever set of rows the provider's DelAllRecycle selects.
        /// </summary>
        public static bool DelAllRecycle()
        {
            bool result = DataProvider.Househire.DelAllRecycle();
            PurgeCacheItems("Househire");
            return result;
        }
        public static bool Restore(int id)
        {
            bool result = DataProvider.Househire.Restore(id);
            PurgeCacheItems("Househire");
            return result;
        }
        //-------------------------------Recycle End--------------------------------
        public static List<Househire> GetHousehires(string findExp, int satus, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Househire> househires = null;

            // The key joins every argument. For example, findExp "Area='x'", sort "ID DESC", start
            // 0, max 10 and satus 0 give "Househire_findExpArea='x'_sortExpID
            // DESC_startRowIndex0_maximumRows10_satus0". Each distinct page and filter is
            // therefore cached separately.
            string key = "Househire_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}_satus{4}";
            key = string.Format(key, findExp, sortExpression, startRowIndex, maximumRows, satus);
            // Reads also require EnableCaching, so turning it off bypasses any entries still held
            // from earlier.
            if (Settings.EnableCaching && Cache[key] != null)
            {
                househires = (List<Househire>)Cache[key];
            }
            else
            {
                // This normalisation runs after the key is built. string.Format renders null as
                // empty text, so null and "" share one key and send the same query.
                if (findExp == null)
                {
                    findExp = "";
                }

                // Rows are converted one by one. The new list is cached even when it is empty,
                // because CacheData rejects only null.
                househires = GetListFromDALTableList(DataProvider.Househire.GetHousehires(findExp, satus, sortExpression, startRowIndex, maximumRows));

                CacheData(key, househires);
            }

            return househires;
        }
        /// <summary>
        /// Marked obsolete, so calls compile with a warning. Its keys start with "HousehireSearch"
        /// and it takes no satus argument, so its entries never collide with GetHousehires even
        /// when the other arguments match.
        /// </summary>
        [Obsolete("暂不使用")]
        public static List<Househire> GetHousehireSearch(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Househire> househires = null;

            string key = "HousehireSearch_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}";
            key = string.Format(key, findExp, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                househires = (List<Househire>)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                househires = GetListFromDALTableList(DataProvider.Househire.GetHousehireSearch(findExp, sortExpression, startRowIndex, maximumRows));

                CacheData(key, househires);
            }

            return househires;
        }

        public static List<Househire> GetNumHousehires(string findExp, int num)
        {
            List<Househire> househires = null;

            // The key uses only findExp and num; for example, findExp "Area='x'" with num 5 gives
            // "Househire_findExpArea='x'_num5".
            string key = string.Format("Househire_findExp{0}_num{1}", findExp, num);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                househires = (List<Househire>)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                househires = GetListFromDALTableList(DataProvider.Househire.GetNumHousehires(findExp, num));

                CacheData(key, househires);
            }

            return househires;
        }

        public static int GetHousehiresCount(string findExp)
        {
            int count = 0;

            // Built by concatenation before the null check, so null and "" both produce
            // "Househire_count_".
            string key = "Househire_count_" + findExp;
            if (Settings.EnableCaching && Cache[key] != null)
            {
                // An entry found under this key must be a boxed int, or the cast throws
                // InvalidCastException.
                count = (int)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                // The provider's count is returned directly and is not passed to CacheData.
                count = DataProvider.Househire.GetHousehiresCount(findExp);
            }

            return count;
        }

        public static Househire GetById(int id)
        {
            Househire househire = null;

            // There is no separator before the id, so id 42 gives "Househire_byid42".
            string key = "Househire_byid" + id.ToString();
            if (Settings.EnableCaching && Cache[key] != null)
            {
                househire = (Househire)Cache[key];
            }
            else
            {
                // Yields null when the provider returns null for an id it does not find. This
                // result is not passed to CacheData.
                househire = GetFromDALTable(DataProvider.Househire.GetById(id));
            }

            return househire;
        }

        /// <summary>
        /// Copies a HousehireTable into a new Househire in the constructor's parameter order. A
        /// null table yields null rather than an exception.
        /// </summary>
        public static Househire GetFromDALTable(HousehireTable table)
        {
            if (table == null)
                return null;

            return new Househire(table.ID, table.Area, table.Source, table.Sphone, table.Address, table.Lc, table.Hx, table.Mj, table.Jfyear, table.Zhuangxiu, table.Hireprice, table.Bnuan, table.Ptss, table.Sysm, table.Bphone, table.Linkman, table.Wtsm, table.Adddate, table.Userid, table.Deptid, table.Invaliddate, table.Gjxl, table.Satus, table.IsAgreement);
        }

        /// <summary>
        /// Always returns a new list holding one Househire per record, in input order; a null
        /// record becomes a null entry. The recordset itself must not be null, because the foreach
        /// would throw.
        /// </summary>
        public static List<Househire> GetListFromDALTableList(List<HousehireTable> recordset)
        {
            List<Househire> househires = new List<Househire>();

            foreach (HousehireTable record in recordset)
            {
                househires.Add(GetFromDALTable(record));
            }

            return househires;
        }
    }
}
