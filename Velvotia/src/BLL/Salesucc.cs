/*
 * Wraps Salesucc records for the business layer. Its static methods pass inserts, updates, deletes
 * and queries to DataProvider.Salesucc, turn the SalesuccTable rows that come back into Salesucc
 * objects, and keep query results in the shared cache. A read builds a key from every query
 * argument. If caching is on and the key is present, it returns the cached object; otherwise it
 * calls the data layer and stores the result through CacheData. Every write calls PurgeCacheItems
 * with "Salesucc", the prefix that all of these keys begin with, and it does so only after the
 * data-layer call has returned. The caching switch and cache lifetime come from the
 * SalesuccSettings instance held by GlobalsSettings.
 */
using System;
using System.Collections.Generic;
using Idcwest.Web;
using Velvotia.Common;
using Velvotia.DAL;

namespace Velvotia.BLL
{	
	/// <summary>
	/// Salesucc Object
	/// </summary>
	public class Salesucc : BizObject
	{
		#region Private Attributes
		/// <summary>
		/// _iD
		/// </summary>
		private int _iD;
		/// <summary>
		/// _saleID
		/// </summary>
		private int _saleID;
		/// <summary>
		/// _saleAgreementID
		/// </summary>
		private int _saleAgreementID;
		/// <summary>
		/// _adddate
		/// </summary>
		private DateTime _adddate;
		/// <summary>
		/// _userID
		/// </summary>
		private int _userID;
        /// <summary>
        /// _sjbh
        /// </summary>
        private string _sjbh;
        /// <summary>
        /// _htbh
        /// </summary>
        private string _htbh;
        /// <summary>
        /// _jfmoney
        /// </summary>
        private decimal _jfmoney;
        /// <summary>
        /// _agreementBH
        /// </summary>
        private string _agreementBH;
        /// <summary>
        /// _saleAgreementDeptID
        /// </summary>
        private int _saleAgreementDeptID;
        /// <summary>
        /// _housesaleDeptID
        /// </summary>
        private int _housesaleDeptID;
        /// <summary>
        /// _area
        /// </summary>
        private string _area;
        /// <summary>
        /// _address
        /// </summary>
        private string _address;
        /// <summary>
        /// _isAgreement
        /// </summary>
        private int _isAgreement;
		#endregion
		
		#region Constructors		
		/// <summary>
		/// The properties are plain wrappers over the backing fields and do no checking, so a
		/// caller can set any value, including null strings and negative ids.
		/// </summary>
		public int ID {
			get { return _iD; }
			set { _iD = value; }
		}

		public int SaleID {
			get { return _saleID; }
			set { _saleID = value; }
		}

		public int SaleAgreementID {
			get { return _saleAgreementID; }
			set { _saleAgreementID = value; }
		}

		public DateTime Adddate {
			get { return _adddate; }
			set { _adddate = value; }
		}

		public int UserID {
			get { return _userID; }
			set { _userID = value; }
		}
        public string Sjbh
        {
            get { return _sjbh; }
            set { _sjbh = value; }
        }
        public string Htbh
        {
            get { return _htbh; }
            set { _htbh = value; }
        }
        public decimal Jfmoney
        {
            get { return _jfmoney; }
            set { _jfmoney = value; }
        }
        public string AgreementBH
        {
            get { return _agreementBH; }
            set { _agreementBH = value; }
        }
        public int SaleAgreementDeptID
        {
            get { return _saleAgreementDeptID; }
            set { _saleAgreementDeptID = value; }
        }
        public int HousesaleDeptID
        {
            get { return _housesaleDeptID; }
            set { _housesaleDeptID = value; }
        }
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public int IsAgreement
        {
            get { return _isAgreement; }
            set { _isAgreement = value; }
        }




        /// <summary>
        /// Initializes a new instance of the <see cref="Salesucc"/> class.
        /// </summary>
        public Salesucc(int iD, int saleID, int saleAgreementID, DateTime adddate, int userID)
		{
			// This shorter constructor fills only the five stored columns and leaves Sjbh, Htbh,
			// AgreementBH, Area and Address null, Jfmoney at 0m, and the other ints at 0.
			this._iD = iD;
			this._saleID = saleID;
			this._saleAgreementID = saleAgreementID;
			this._adddate = adddate;
			this._userID = userID;
		}
        /// <summary>
        /// GetFromDALTable uses this full constructor, so every object read from the data layer
        /// also carries the extra columns that SalesuccTable supplies beyond the five stored ones.
        /// </summary>
        public Salesucc(int iD, int saleID, int saleAgreementID, DateTime adddate, int userID,
            string sjbh,string htbh,decimal jfmoney,string agreementBH,
            int saleAgreementDeptID,int housesaleDeptID,string area,
            string address,int isAgreement)
        {
            this._iD = iD;
            this._saleID = saleID;
            this._saleAgreementID = saleAgreementID;
            this._adddate = adddate;
            this._userID = userID;
            this._sjbh = sjbh;
            this._htbh = htbh;
            this._jfmoney = jfmoney;
            this._agreementBH = agreementBH;
            this._saleAgreementDeptID = saleAgreementDeptID;
            this._housesaleDeptID = housesaleDeptID;
            this._area = area;
            this._address = address;
            this._isAgreement = isAgreement;
        }
		#endregion
		
		#region Internal Properties		
		
		/// <summary>
		/// Gets the settings.
		/// </summary>
		/// <value>The settings.</value>
		protected static Velvotia.Config.SalesuccSettings Settings
		{
			// The getter returns the single lazily created instance from GlobalsSettings, so every
			// method here reads the same EnableCaching and CacheDuration values.
			get { return GlobalsSettings.Salesucc; }
		}

		/// <summary>
		/// Caches the data.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="data">The data.</param>
		protected static void CacheData(string key, Object data)
		{
			// Null results are never cached, but an empty list is, because the method tests the
			// reference and not the contents.
			if (Settings.EnableCaching && data != null)
			{
				// The entry has an absolute expiry and no sliding expiry (TimeSpan.Zero), so reads
				// do not extend its life. For example, a CacheDuration of 300 removes the entry
				// 300 seconds after insertion however often it is read.
				Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration),
					TimeSpan.Zero);
			}
		}
		#endregion
		
        #region public static methods
        /// <summary>
        /// Inserts the specified object.
        /// </summary>
        /// <returns></returns>
		public static int Insert(int saleID, int saleAgreementID, DateTime adddate, int userID) 
		{
			// The ID is passed as 0 because the row does not exist yet. Only the five basic
			// columns are handed to the data layer.
			int ret = DataProvider.Salesucc.Insert(new Velvotia.DAL.Table.SalesuccTable(0, saleID, saleAgreementID, adddate, userID));
			// The purge runs after the insert so that later cached lists and counts are rebuilt
			// with the new row instead of serving results cached before it.
			PurgeCacheItems("Salesucc");
			return ret;
		}

		/// <summary>
        /// Updates the specified object.
        /// </summary>
        /// <returns></returns>
		public static bool Update(int iD, int saleID, int saleAgreementID, DateTime adddate, int userID) 
		{
			// The iD argument picks the row to change. The method returns whatever bool
			// DataProvider.Salesucc.Update gives, and purges the cache either way.
			bool ret = DataProvider.Salesucc.Update(new Velvotia.DAL.Table.SalesuccTable(iD, saleID, saleAgreementID, adddate, userID));
			PurgeCacheItems("Salesucc");
			return ret;
        }

        /// <summary>
        /// Deletes the specified object.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static bool Delete(int id)
		{
			// The cache is purged whatever the delete result is, so a failed delete still empties
			// the cached Salesucc queries.
			bool ret = DataProvider.Salesucc.Delete(id);
			PurgeCacheItems("Salesucc");
			return ret;
		}

        /// <summary>
        /// Gets the Salesuccs.
        /// </summary>
        /// <param name="findExp">The find exp.</param>
		/// <param name="sortExpression">The sort expression.</param>
		/// <param name="startRowIndex">The start row index.</param>
		/// <param name="maximumRows">The maximum rows.</param>
		/// <returns></returns>
		public static List<Salesucc> GetSalesuccs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Salesucc> list = null;
			// The key is built before findExp is normalized, but string.Format writes null as an
			// empty string, so null and "" share one entry. For example, (null, "ID", 0, 10) gives
			// "Salesucc_findExpID... wait" — more precisely
			// "Salesucc_findExp_sortExpID_startRowIndex0_maximumRows10".
			string key = string.Format("Salesucc_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);
			if (Settings.EnableCaching && Cache[key] != null) {
				list = (List<Salesucc>)Cache[key];
			}
			else {
				// The data layer always receives a string here and never null.
				if(findExp == null) {
					findExp = "";
				}
				list = GetListFromDALTableList(DataProvider.Salesucc.GetSalesuccs(findExp, sortExpression, startRowIndex, maximumRows));
				// The list goes into the cache only after it is fully built, so the cache never
				// holds a partial result.
				CacheData(key, list);
			}
            return list;
        }

        /// <summary>
        /// Gets the Salesuccs.
        /// </summary>
        /// <param name="findExp">The find exp.</param>
        /// <param name="sortExpression">The sort expression.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <returns></returns>
        public static List<Salesucc> GetSaleAndSuccs(string findExp, int deptid, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Salesucc> list = null;
            // The key includes deptid, so the same filter and paging for two departments are
            // cached separately. It also has its own "SaleAndSuccs" segment, so these entries
            // never collide with the ones from GetSalesuccs.
            string key = string.Format("Salesucc_SaleAndSuccs_findExp{0}_deptid{1}_sortExp{2}_startRowIndex{3}_maximumRows{4}", findExp, deptid, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<Salesucc>)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }
                // This call differs from GetSalesuccs only in the data-layer query it makes and
                // the deptid it passes. The conversion and caching steps are the same.
                list = GetListFromDALTableList(DataProvider.Salesucc.GetSaleAndSuccs(findExp, deptid, sortExpression, startRowIndex, maximumRows));
                CacheData(key, list);
            }
            return list;
        }
        /// <summary>
        /// Gets the Salesuccs count.
        /// </summary>
		/// <param name="findExp">The find exp.</param>
        /// <returns></returns>
        public static int GetSalesuccsCount(string findExp)
        {
            int count = 0;
			// Concatenating a null findExp produces "Salesucc_count_", the same key as an empty
			// filter.
			string key = "Salesucc_count_" + findExp;
            if (Settings.EnableCaching && Cache[key] != null) {
                // A cache hit is unboxed straight to int, so anything stored under this key has to
                // be a boxed int.
                count = (int)Cache[key];
            }
            else {
				if(findExp == null) {
					findExp = "";
				}
                // The count is returned directly from the data layer.
                count = DataProvider.Salesucc.GetSalesuccsCount(findExp);
			}
			return count;
		}
        #endregion
		
		#region	METHODS	
		/// <summary>
		/// Gets by Id.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public static Salesucc GetById(int id)
		{
			Salesucc record = null;
			// The key joins the prefix and the id with no separator; for example, id 42 gives
			// "Salesucc_byid42".
			string key = "Salesucc_byid" + id.ToString();
			if (Settings.EnableCaching && Cache[key] != null)
			{
				record = (Salesucc)Cache[key];
			}
			else
			{
				// The result is null when the data layer finds no row, because GetFromDALTable
				// passes null through.
				record = GetFromDALTable(DataProvider.Salesucc.GetById(id));
			}
			return record;
		}
        #endregion
        #region Translate Method with DAL Table
        /// <summary>
        /// Gets from DAL table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns></returns>
		public static Salesucc GetFromDALTable(Velvotia.DAL.Table.SalesuccTable table)
		{
            // A null table maps to null and not to an empty object, which is how GetById reports a
            // missing row.
            if (table == null)
            {
                return null;
            }
            // The arguments are passed by position into the 14-parameter constructor, so their
            // order has to match its parameter list exactly.
            return new Salesucc(table.ID, table.SaleID, table.SaleAgreementID, table.Adddate, table.UserID, table.Sjbh, table.Htbh, table.Jfmoney, table.AgreementBH, table.SaleAgreementDeptID, table.HousesaleDeptID, table.Area, table.Address, table.IsAgreement);
		}

        /// <summary>
        /// Converts List of Salesuccs from List of SalesuccTable.
        /// </summary>
        /// <param name="recordset">The recordset.</param>
        /// <returns></returns>
        public static List<Salesucc> GetListFromDALTableList(List<Velvotia.DAL.Table.SalesuccTable> recordset)
        {
            List<Salesucc> list = new List<Salesucc>();
			// A null recordset throws at the foreach, and an empty recordset gives an empty list.
			// Because GetFromDALTable returns null only for a null element, a null element in the
			// recordset produces a null entry in the list.
			foreach (Velvotia.DAL.Table.SalesuccTable table in recordset)
            {
                list.Add(GetFromDALTable(table));
			}
            return list;
        }
        #endregion
    }
}
