/*
 * Holds one agreement row with twenty-one fields and provides static methods over
 * DataProvider.HireAgreement. The methods follow the shared cache pattern. Inserts, full updates,
 * status-only updates and deletes go to the provider and then call
 * PurgeCacheItems("HireAgreement"). Reads look in Cache under "HireAgreement"-prefixed keys when
 * Settings.EnableCaching is set and otherwise query the provider. The two list reads store their
 * results through CacheData. Table rows become business objects through GetFromDALTable, which
 * maps fields by position into the full constructor.
 */
using System;
using System.Collections.Generic;
using System.Web.Caching;
using Velvotia.DAL.Table;
using Velvotia.Common;
using Velvotia.Config;
using Velvotia.DAL;
using Idcwest.Web;
using Idcwest.Configuration;

namespace Velvotia.BLL
{
    public class HireAgreement : BizObject
    {
        #region Private properties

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
        private string _zjbh;
        private string _htbh;
        private decimal _jfmoney;
        private DateTime _adddate;
        private int _satus;
        private int _lyFrom;

        #endregion

        #region Public properties
        /// <summary>
        /// Auto add
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        /// <summary>
        /// 合同编号
        /// </summary>
        public string AgreementBH
        {
            get { return _agreementBH; }
            set { _agreementBH = value; }
        }
        /// <summary>
        /// 所属公司
        /// </summary>
        public int DeptID
        {
            get { return _deptID; }
            set { _deptID = value; }
        }
        /// <summary>
        /// 委托人
        /// </summary>
        public string Wtname
        {
            get { return _wtname; }
            set { _wtname = value; }
        }
        /// <summary>
        /// 委托电话
        /// </summary>
        public string Wphone
        {
            get { return _wphone; }
            set { _wphone = value; }
        }
        /// <summary>
        /// 房源位置
        /// </summary>
        public string Wz
        {
            get { return _wz; }
            set { _wz = value; }
        }
        /// <summary>
        /// 楼层
        /// </summary>
        public string Lc
        {
            get { return _lc; }
            set { _lc = value; }
        }
        /// <summary>
        /// 面积
        /// </summary>
        public string Mj
        {
            get { return _mj; }
            set { _mj = value; }
        }
        /// <summary>
        /// 年限
        /// </summary>
        public string Nx
        {
            get { return _nx; }
            set { _nx = value; }
        }
        /// <summary>
        /// 所属装修
        /// </summary>
        public string SSZX
        {
            get { return _sSZX; }
            set { _sSZX = value; }
        }
        /// <summary>
        /// 挂牌价
        /// </summary>
        public string Price
        {
            get { return _price; }
            set { _price = value; }
        }
        /// <summary>
        /// 经纪人
        /// </summary>
        public string Jjr
        {
            get { return _jjr; }
            set { _jjr = value; }
        }
        /// <summary>
        /// 经纪人联系方式
        /// </summary>
        public string Jjrphone
        {
            get { return _jjrphone; }
            set { _jjrphone = value; }
        }
        /// <summary>
        /// 看房记录
        /// </summary>
        public string Viewrec
        {
            get { return _viewrec; }
            set { _viewrec = value; }
        }
        /// <summary>
        /// 来电记录
        /// </summary>
        public string Callinrec
        {
            get { return _callinrec; }
            set { _callinrec = value; }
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
        /// 委托书编号
        /// </summary>
        public string Htbh
        {
            get { return _htbh; }
            set { _htbh = value; }
        }
        /// <summary>
        /// 服务费
        /// </summary>
        public decimal Jfmoney
        {
            get { return _jfmoney; }
            set { _jfmoney = value; }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        public DateTime Adddate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public int Satus
        {
            get { return _satus; }
            set { _satus = value; }
        }
        /// <summary>
        /// 录入来源
        /// </summary>
        public int LyFrom
        {
            get { return _lyFrom; }
            set { _lyFrom = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default: null for the strings, 0 for the ints and Jfmoney, and
        /// DateTime.MinValue for Adddate.
        /// </summary>
        public HireAgreement()
        {
        }

        

        /// <summary>
        /// GetFromDALTable calls this with the table's values in exactly this parameter order.
        /// Because many neighbouring parameters are strings, a reordering here would compile but
        /// put values into the wrong fields.
        /// </summary>
        public HireAgreement(int iD, string agreementBH, int deptID, string wtname, string wphone, string wz, string lc, string mj, string nx, string sSZX, string price, string jjr, string jjrphone, string viewrec, string callinrec, string zjbh, string htbh, decimal jfmoney, DateTime adddate, int satus, int lyFrom)
        {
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
            _zjbh = zjbh;
            _htbh = htbh;
            _jfmoney = jfmoney;
            _adddate = adddate;
            _satus = satus;
            _lyFrom = lyFrom;
        }

        #endregion


        #region  Data caching
        /// <summary>
        /// The caching switch and lifetime for every read below are taken from
        /// GlobalsSettings.HireAgreement through this property.
        /// </summary>
        protected static HireAgreementSettings Settings
        {
            get { return GlobalsSettings.HireAgreement; }
        }

        /// <summary>
        /// Null results and calls made while caching is disabled are not stored.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {

                // Uses absolute expiry: with CacheDuration 60, an entry inserted at time T is gone
                // at T plus 60 seconds even if it is read constantly; TimeSpan.Zero disables
                // sliding expiry.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }

        }
        #endregion




        #region Static methods

		
        /// <summary>
		/// Add a HireAgreement
		/// </summary>
        public static int Insert(
            string agreementBH
            ,int deptID
            ,string wtname
            ,string wphone
            ,string wz
            ,string lc
            ,string mj
            ,string nx
            ,string sSZX
            ,string price
            ,string jjr
            ,string jjrphone
            ,string viewrec
            ,string callinrec
            ,string zjbh
            ,string htbh
            ,decimal jfmoney
            ,DateTime adddate
            ,int satus
            ,int lyFrom
         )
        {
            // The ID is passed as 0. The remaining values go to the table constructor in the same
            // order as this method's parameters, so the two orders must be kept aligned.
            HireAgreementTable data = new HireAgreementTable(0
            ,agreementBH
            ,deptID
            ,wtname
            ,wphone
            ,wz
            ,lc
            ,mj
            ,nx
            ,sSZX
            ,price
            ,jjr
            ,jjrphone
            ,viewrec
            ,callinrec
            ,zjbh
            ,htbh
            ,jfmoney
            ,adddate
            ,satus
            ,lyFrom
            );

            // The provider's return value is the ID handed back to the caller.
            int newID = DataProvider.HireAgreement.Insert(data);

            // The purge comes after the insert and uses the prefix that starts every key this
            // class builds.
            PurgeCacheItems("HireAgreement");
            return newID;
        }

        /// <summary>
		/// Update a HireAgreement
		/// </summary>
        public static bool Update(int iD, string agreementBH, int deptID, string wtname, string wphone, string wz, string lc, string mj, string nx, string sSZX, string price, string jjr, string jjrphone, string viewrec, string callinrec, string zjbh, string htbh, decimal jfmoney, DateTime adddate, int satus, int lyFrom)
        {
            // Every column value is sent, so a caller changing one field must still pass the
            // current values of all the others.
            HireAgreementTable data = new HireAgreementTable(
            iD, agreementBH, deptID, wtname, wphone, wz, lc, mj, nx, sSZX, price, jjr, jjrphone, viewrec, callinrec, zjbh, htbh, jfmoney, adddate, satus, lyFrom
            );

            bool isSuccess = DataProvider.HireAgreement.Update(data);

            PurgeCacheItems("HireAgreement");
            return isSuccess;
        }

        /// <summary>
        /// Sends only the ID and the new status to the provider, so callers do not need the other
        /// twenty fields; the cache is purged afterwards just as in a full update.
        /// </summary>
        public static bool HireAgreementUpdateSatus(int id, int satus)
        {
            bool isSuccess = DataProvider.HireAgreement.HireAgreementUpdateSatus(id, satus);


            PurgeCacheItems("HireAgreement");
            return isSuccess;
        }
        /// <summary>
		/// Deletes a HireAgreement
		/// </summary>
        public static bool Delete(int id)
        {
            // The purge runs even when the provider reports that nothing was deleted.
            bool isSuccess = DataProvider.HireAgreement.Delete(id);

            PurgeCacheItems("HireAgreement");
            return isSuccess;
        }

        /// <summary>
		/// Gets a HireAgreement List
		/// </summary>
        public static List<HireAgreement> GetCallinrecsByDeptID(string findExp, int deptId, string sortExpression, int lyFrom, int satus)
        {
            List<HireAgreement> list = null;
            // All five arguments shape the key. For example, findExp "", deptId 3, sort "ID DESC",
            // lyFrom 1, satus 0 gives "HireAgreement_findExp_deptId3_sortExpID
            // DESC_lyFrom1_satus0".
            string key = "HireAgreement_findExp{0}_deptId{1}_sortExp{2}_lyFrom{3}_satus{4}";
            key = string.Format(key, findExp, deptId, sortExpression, lyFrom, satus);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<HireAgreement>)Cache[key];
            }
            else
            {
                // Normalising null to "" after the key is built keeps null and "" on one cache
                // entry and gives the provider a non-null filter.
                if (findExp == null)
                    findExp = "";
                // The provider applies the filter, department, source and status; this method only
                // converts its rows and caches them.
                list = GetListFromDALTableList(DataProvider.HireAgreement.GetCallinrecsByDeptID(findExp, deptId, sortExpression, lyFrom, satus));

                CacheData(key, list);
            }
            return list;
        }


        /// <summary>
		/// Gets the HireAgreement count
		/// </summary>
        public static int GetHireAgreementsCount(string findExp)
        {
            int count = 0;
            // A null filter gives the bare "HireAgreement_count_" key, the same key as an empty
            // filter.
            string key = "HireAgreement_count_" + findExp ;

            if (Settings.EnableCaching && Cache[key] != null)
            {
                // This unboxing requires the value stored under the count key to be an int.
                count = (int)Cache[key];
            }
            else
            {
                if (findExp == null)
                    findExp = "";
               count = DataProvider.HireAgreement.GetHireAgreementsCount(findExp);
            }

            return count;
        }

        /// <summary>
		/// Gets a HireAgreement List
		/// </summary>
        public static List<HireAgreement> GetNumHireAgreement(string findExp, int num)
        {
            List<HireAgreement> list = null;
            // Shares the "HireAgreement_findExp" start with the department list key, but the
            // "_num" suffix keeps the two key sets apart.
            string key = "HireAgreement_findExp{0}_num{1}";
            key = string.Format(key, findExp, num);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<HireAgreement>)Cache[key];
            }
            else
            {
                if (findExp == null)
                    findExp = "";
                // num is passed to the provider unchanged; this method does not check its range.
                list = GetListFromDALTableList(DataProvider.HireAgreement.GetNumHireAgreement(findExp, num));

                CacheData(key, list);
            }
            return list;
        }

		
		
		/// <summary>
		/// Gets a HireAgreement
		/// </summary>
		public static HireAgreement GetById(int id)
        {
            HireAgreement data = null;
            // The key is the prefix plus the ID, for example "HireAgreement_byid12".
            string key = "HireAgreement_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                data = (HireAgreement)Cache[key];
            }
            else
            {
                // When the provider finds no row, the null is carried through GetFromDALTable and
                // returned.
                data = GetFromDALTable(DataProvider.HireAgreement.GetById(id));
            }

            return data;
        }
		


        /// <summary>
        /// Converts a HireAgreementTable to  HireAgreement
        /// </summary>
        public static HireAgreement GetFromDALTable(HireAgreementTable table)
        {
            // Lookups that find nothing return null here, so callers must check the result before
            // using it.
            if (table == null) return null;

            // The values must be given in the constructor's parameter order; the order of the
            // table's properties is not what matters.
            HireAgreement hireAgreement = new HireAgreement(
            table.ID,table.AgreementBH,table.DeptID,table.Wtname,table.Wphone,table.Wz,table.Lc,table.Mj,table.Nx,table.SSZX,table.Price,table.Jjr,table.Jjrphone,table.Viewrec,table.Callinrec,table.Zjbh,table.Htbh,table.Jfmoney,table.Adddate,table.Satus,table.LyFrom
            );



            return hireAgreement;
        }

        /// <summary>
        /// Converts a list of  HireAgreementTable to  List<HireAgreement>
        /// </summary>
        public static List<HireAgreement> GetListFromDALTableList(List<HireAgreementTable> recordset)
        {
            List<HireAgreement> hireAgreementList = new List<HireAgreement>();
            // A null recordset throws at the foreach; an empty one gives an empty list with no
            // rows converted.
            foreach (HireAgreementTable table in recordset)
            {
                hireAgreementList.Add(GetFromDALTable(table));
            }
            return hireAgreementList;
        }




        #endregion

    }
}
