/*
 * Business object for sale agreement records. It holds one record's twenty-one values and offers
 * static methods that read and write those records through the configured SaleAgreement data
 * provider. Writes (Insert, Update, SaleAgreementUpdateSatus, Delete) go straight to the provider
 * and then purge cached items under the "SaleAgreement" name. List and single-record reads first
 * look in the cache under a key built from their arguments and fall back to the provider on a
 * miss. Provider rows arrive as SaleAgreementTable objects and are copied field by field into
 * SaleAgreement instances by GetFromDALTable and GetListFromDALTableList. Whether caching is on,
 * and for how long, comes from the SaleAgreement section of GlobalsSettings.
 */
using System;
using System.Collections.Generic;
using Velvotia.Common;
using Velvotia.DAL.Table;
using Velvotia.Config;
using Idcwest.Web;

namespace Velvotia.BLL
{
	/// <summary>
	/// Business Logic Layer for SaleAgreement
	/// </summary>
    public class SaleAgreement : BizObject
    {
        #region Private Members
        /// <summary>
        /// Values are stored exactly as given; no constructor or setter checks, trims or converts
        /// them.
        /// </summary>
        private int _iD;
        private string _agreementBH;
        private int _deptID;
        private string _wtname;
        private string _wphone;
        private string _wz;
        private string _lc;
        private string _mj;
        private string _nx;
        private string _sSZX;
        private string _price;
        private string _jjr;
        private string _jjrphone;
        private string _viewrec;
        private string _callinrec;
        private string _sjbh;
        private string _htbh;
        /// <summary>
        /// Jfmoney is the only money value held as decimal; Price, like most other columns, is kept
        /// as a string.
        /// </summary>
        private decimal _jfmoney;
        private DateTime _adddate;
        private int _satus;
        /// <summary>
        /// Satus and LyFrom are plain ints here, and GetCallinrecsByDeptID takes both as separate
        /// filter arguments.
        /// </summary>
        private int _lyFrom;
        #endregion
        #region Public Properties
	    /// <summary>
	    /// ID
	    /// </summary>
	    public int ID
	    {
		    get {return _iD;}
		    set {_iD = value;}
	    }
	    /// <summary>
	    /// AgreementBH
	    /// </summary>
	    public string AgreementBH
	    {
		    get {return _agreementBH;}
		    set {_agreementBH = value;}
	    }
	    /// <summary>
	    /// DeptID
	    /// </summary>
	    public int DeptID
	    {
		    get {return _deptID;}
		    set {_deptID = value;}
	    }
	    /// <summary>
	    /// Wtname
	    /// </summary>
	    public string Wtname
	    {
		    get {return _wtname;}
		    set {_wtname = value;}
	    }
	    /// <summary>
	    /// Wphone
	    /// </summary>
	    public string Wphone
	    {
		    get {return _wphone;}
		    set {_wphone = value;}
	    }
	    /// <summary>
	    /// Wz
	    /// </summary>
	    public string Wz
	    {
		    get {return _wz;}
		    set {_wz = value;}
	    }
	    /// <summary>
	    /// Lc
	    /// </summary>
	    public string Lc
	    {
		    get {return _lc;}
		    set {_lc = value;}
	    }
	    /// <summary>
	    /// Mj
	    /// </summary>
	    public string Mj
	    {
		    get {return _mj;}
		    set {_mj = value;}
	    }
	    /// <summary>
	    /// Nx
	    /// </summary>
	    public string Nx
	    {
		    get {return _nx;}
		    set {_nx = value;}
	    }
	    /// <summary>
	    /// SSZX
	    /// </summary>
	    public string SSZX
	    {
		    get {return _sSZX;}
		    set {_sSZX = value;}
	    }
	    /// <summary>
	    /// Price
	    /// </summary>
	    public string Price
	    {
		    get {return _price;}
		    set {_price = value;}
	    }
	    /// <summary>
	    /// Jjr
	    /// </summary>
	    public string Jjr
	    {
		    get {return _jjr;}
		    set {_jjr = value;}
	    }
	    /// <summary>
	    /// Jjrphone
	    /// </summary>
	    public string Jjrphone
	    {
		    get {return _jjrphone;}
		    set {_jjrphone = value;}
	    }
	    /// <summary>
	    /// Viewrec
	    /// </summary>
	    public string Viewrec
	    {
		    get {return _viewrec;}
		    set {_viewrec = value;}
	    }
	    /// <summary>
	    /// Callinrec
	    /// </summary>
	    public string Callinrec
	    {
		    get {return _callinrec;}
		    set {_callinrec = value;}
	    }
	    /// <summary>
	    /// Sjbh
	    /// </summary>
	    public string Sjbh
	    {
		    get {return _sjbh;}
		    set {_sjbh = value;}
	    }
	    /// <summary>
	    /// Htbh
	    /// </summary>
	    public string Htbh
	    {
		    get {return _htbh;}
		    set {_htbh = value;}
	    }
	    /// <summary>
	    /// Jfmoney
	    /// </summary>
	    public decimal Jfmoney
	    {
		    get {return _jfmoney;}
		    set {_jfmoney = value;}
	    }
	    /// <summary>
	    /// Adddate
	    /// </summary>
	    public DateTime Adddate
	    {
		    get {return _adddate;}
		    set {_adddate = value;}
	    }
	    /// <summary>
	    /// Satus
	    /// </summary>
	    public int Satus
	    {
		    get {return _satus;}
		    set {_satus = value;}
	    }
        /// <summary>
        /// LyFrom
        /// </summary>
        public int LyFrom
        {
            get { return _lyFrom; }
            set { _lyFrom = value; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SaleAgreement() { }

        /// <summary>
        /// Constructor
        /// </summary>
	    public SaleAgreement(int iD,
	    string agreementBH,
	    int deptID,
	    string wtname,
	    string wphone,
	    string wz,
	    string lc,
	    string mj,
	    string nx,
	    string sSZX,
	    string price,
	    string jjr,
	    string jjrphone,
	    string viewrec,
	    string callinrec,
	    string sjbh,
	    string htbh,
	    decimal jfmoney,
	    DateTime adddate,
	    int satus,
        int lyFrom)
	    {
		    // The parameter order matches the argument order in GetFromDALTable and the
		    // SaleAgreementTable constructor. Most parameters are strings, so a reordered list
		    // would still compile but would shift values silently between fields.
		    _iD = iD;
		    _agreementBH = agreementBH;
		    _deptID = deptID;
		    _wtname = wtname;
		    _wphone = wphone;
		    _wz = wz;
		    _lc = lc;
		    _mj = mj;
		    _nx = nx;
		    _sSZX = sSZX;
		    _price = price;
		    _jjr = jjr;
		    _jjrphone = jjrphone;
		    _viewrec = viewrec;
		    _callinrec = callinrec;
		    _sjbh = sjbh;
		    _htbh = htbh;
		    _jfmoney = jfmoney;
		    _adddate = adddate;
		    _satus = satus;
            _lyFrom = lyFrom;
	    }
        #endregion

        /// <summary>
        /// Looked up again on every access rather than kept in a field, so each cache check reads
        /// the current settings object.
        /// </summary>
        protected static SaleAgreementSettings Settings
        {
            get { return GlobalsSettings.SaleAgreement; }
        }

        /// <summary>
        /// 缓存数据
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            // Null results are never stored, so a null from the data layer leads to a fresh query
            // on the next call. Entries expire at a fixed time, CacheDuration seconds after
            // insertion (a duration of 600 gives ten minutes), and TimeSpan.Zero means reads do
            // not extend that time.
            if (Settings.EnableCaching && data != null)
            {
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <returns>int</returns>
        public static int Insert(string agreementBH, int deptID, string wtname, string wphone, string wz, string lc, string mj, string nx, string sSZX, string price, string jjr, string jjrphone, string viewrec, string callinrec, string sjbh, string htbh, decimal jfmoney, DateTime adddate, int satus, int lyFrom)
        {
            // ID 0 is passed because the record is new; the int returned here is whatever the
            // provider's Insert returns.
            int recordId = Velvotia.DAL.DataProvider.SaleAgreement.Insert
                (new SaleAgreementTable
                (0, agreementBH, deptID, wtname, wphone, wz, lc, mj, nx, sSZX, price, jjr, jjrphone, viewrec, callinrec, sjbh, htbh, jfmoney, adddate, satus, lyFrom));

            // Purging after the write makes later reads miss the cache and query again. Every
            // cache key built in this class begins with "SaleAgreement", the same string passed
            // here.
            BizObject.PurgeCacheItems("SaleAgreement");
            return recordId;
        }
        /// <summary>
        /// Update
        /// </summary>
        /// <returns>bool</returns>
        public static bool Update(int iD, string agreementBH, int deptID, string wtname, string wphone, string wz, string lc, string mj, string nx, string sSZX, string price, string jjr, string jjrphone, string viewrec, string callinrec, string sjbh, string htbh, decimal jfmoney, DateTime adddate, int satus, int lyFrom)
        {
            // The whole row is rewritten from the arguments. A caller changing one field must pass
            // the current values of all the others, for example as read by GetById.
            bool result = Velvotia.DAL.DataProvider.SaleAgreement.Update
				(new SaleAgreementTable(iD, agreementBH, deptID, wtname, wphone, wz, lc, mj, nx, sSZX, price, jjr, jjrphone, viewrec, callinrec, sjbh, htbh, jfmoney, adddate, satus, lyFrom));
			BizObject.PurgeCacheItems("SaleAgreement");
			return result;
        }
        /// <summary>
        /// 更新成交状态
        /// </summary>
        public static bool SaleAgreementUpdateSatus(int id, int satus)
        {
            // Changes only the status through its own provider call, so callers need not supply
            // the rest of the row; cached lists are purged the same way as after a full update.
            bool result = Velvotia.DAL.DataProvider.SaleAgreement.SaleAgreementUpdateSatus(id, satus);
            BizObject.PurgeCacheItems("SaleAgreement");
            return result;
        }
        /// <summary>
        /// Delete
        /// </summary>
        /// <returns>bool</returns>
        public static bool Delete(int id)
        {
            // The purge runs whatever the result, so even a delete that matched no row clears
            // cached entries.
            bool result = Velvotia.DAL.DataProvider.SaleAgreement.Delete(id);
			BizObject.PurgeCacheItems("SaleAgreement");
			return result;
        }
        /// <summary>
        /// 获得SaleBylDeptID记录
        /// </summary>
        /// <returns>List</returns>
        public static List<SaleAgreement> GetCallinrecsByDeptID(string findExp, int deptId, string sortExpression, int lyFrom, int satus)
        {
            List<SaleAgreement> saleAgreements = null;
            // The key joins all five arguments, so each filter combination is cached separately.
            // For example, findExp null, deptId 3, sortExpression "ID DESC", lyFrom 1 and satus 0
            // give "SaleAgreement_findExp_deptId3_sortExpID DESC_lyFrom1_satus0". A null findExp
            // formats as empty text, so null and "" share one key, which matches the replacement
            // below.
            string key = string.Format("SaleAgreement_findExp{0}_deptId{1}_sortExp{2}_lyFrom{3}_satus{4}",
               findExp, deptId, sortExpression, lyFrom, satus);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                // The cached entry is cast back to the list type that CacheData stored under this
                // key.
                saleAgreements = (List<SaleAgreement>)Cache[key];
            }
            else
            {
                // The provider receives "" rather than null; this replacement happens only on a
                // cache miss and after the key has been built.
                if (findExp == null)
                {
                    findExp = "";
                }

                saleAgreements = GetListFromDALTableList(Velvotia.DAL.DataProvider.SaleAgreement.GetCallinrecsByDeptID(findExp, deptId, sortExpression, lyFrom, satus));
                // Stored only when caching is enabled and the list is not null; see CacheData.
                CacheData(key, saleAgreements);
            }

            return saleAgreements;
        }
        /// <summary>
        /// 成交信息数量
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>int</returns>
        public static int GetSaleAgreementsCount(string findExp)
        {
            int count = 0;
            // A null findExp concatenates as nothing, so null and "" share the key
            // "SaleAgreement_count_".
            string key = "SaleAgreement_count_" + findExp;
            if (Settings.EnableCaching && Cache[key] != null)
            {
                // The cached value is unboxed to int, so the entry under this key must hold an
                // int.
                count = (int)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                count = Velvotia.DAL.DataProvider.SaleAgreement.GetSaleAgreementsCount(findExp);
            }

            return count;
        }
        /// <summary>
        /// 获取指定数量信息
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="num">指定数量</param>
        /// <returns>成交列表</returns>
        public static List<SaleAgreement> GetNumSaleAgreement(string findExp, int num)
        {
            List<SaleAgreement> saleAgreements = null;
            // With findExp null and num 10 the key is "SaleAgreement_findExp_num10". The "_num"
            // part keeps these keys apart from those of GetCallinrecsByDeptID.
            string key = string.Format("SaleAgreement_findExp{0}_num{1}", findExp, num);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                saleAgreements = (List<SaleAgreement>)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                // num is passed unchanged to the provider, which decides how many rows to return.
                saleAgreements = GetListFromDALTableList(Velvotia.DAL.DataProvider.SaleAgreement.GetNumSaleAgreement(findExp, num));
                CacheData(key, saleAgreements);
            }

            return saleAgreements;
        }
        /// <summary>
        /// 获取SaleAgreement记录
        /// </summary>
        /// <returns>SaleAgreement</returns>
        public static SaleAgreement GetById(int id)
        {
            SaleAgreement saleAgreement = null;
			// Keyed by id alone; for example, id 42 gives "SaleAgreement_byid42".
			string key = "SaleAgreement_byid" + id.ToString();
			if (Settings.EnableCaching && Cache[key] != null)
			{
				saleAgreement = (SaleAgreement)Cache[key];
			}
			else
			{
				// The result is null when the provider returns no row, because GetFromDALTable
				// maps null to null.
				saleAgreement = GetFromDALTable(Velvotia.DAL.DataProvider.SaleAgreement.GetById(id));
            }
            return saleAgreement;
        }

        #region Helper methods
        /// <summary>
        /// GetFromDALTable
        /// </summary>
        /// <returns>SaleAgreement</returns>
        public static SaleAgreement GetFromDALTable(SaleAgreementTable table)
        {
            // A null table, such as a lookup for a missing row produces, becomes a null result
            // instead of an exception.
            if (table == null) return null;
            return new SaleAgreement(
              table.ID,
                table.AgreementBH,
                table.DeptID,
                table.Wtname,
                table.Wphone,
                table.Wz,
                table.Lc,
                table.Mj,
                table.Nx,
                table.SSZX,
                table.Price,
                table.Jjr,
                table.Jjrphone,
                table.Viewrec,
                table.Callinrec,
                table.Sjbh,
                table.Htbh,
                table.Jfmoney,
                table.Adddate,
                table.Satus,
                table.LyFrom);
        }

        /// <summary>
        /// GetListFromDALTableList
        /// </summary>
        /// <returns>List</returns>
        public static List<SaleAgreement> GetListFromDALTableList(List<SaleAgreementTable> recordset)
		{
			// recordset must not be null, because foreach over null throws. An empty recordset
			// yields an empty list, and each element goes through GetFromDALTable, so a null
			// element becomes a null entry in the result.
			List<SaleAgreement> saleAgreements = new List<SaleAgreement>();
			foreach (SaleAgreementTable table in recordset)
				saleAgreements.Add(GetFromDALTable(table));
			return saleAgreements;
        }

        #endregion

    }
}
