/*
 * Holds one per-user record with a status code, text content and date, and provides static methods
 * that wrap DataProvider.Checkonwork. Every write builds a CheckonworkTable, hands it to the
 * provider and then calls PurgeCacheItems with "Checkonwork", the prefix that begins every cache
 * key built in this class. Reads first look in Cache under a key built from their arguments when
 * Settings.EnableCaching is on. On a miss they ask the provider and convert the returned rows
 * through GetFromDALTable or GetListFromDALTableList. The paged list read also stores its result
 * through CacheData.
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
    public class Checkonwork : BizObject
    {
        #region Private properties

        private int _iD;
        private int _userid;
        private int _satus;
        private string _content;
        private DateTime _adddate;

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
        /// 用户id
        /// </summary>
        public int Userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        /// <summary>
        /// 0正常请假
        /// </summary>
        public int Satus
        {
            get { return _satus; }
            set { _satus = value; }
        }
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        public DateTime Adddate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// This is the class's only constructor, so GetFromDALTable must pass the table values in
        /// this order: ID, user ID, status, content, date.
        /// </summary>
        public Checkonwork(int iD, int userid, int satus, string content, DateTime adddate)
        {
            _iD = iD;
            _userid = userid;
            _satus = satus;
            _content = content;
            _adddate = adddate;
        }

        #endregion


        #region  Data caching
        /// <summary>
        /// Resolved through GlobalsSettings.Checkonwork on each access; both the caching switch and
        /// the cache lifetime used below come from here.
        /// </summary>
        protected static CheckonworkSettings Settings
        {
            get { return GlobalsSettings.Checkonwork; }
        }

        /// <summary>
        /// Stores nothing when caching is off or data is null, so an empty list can be cached but a
        /// missing result cannot.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {

                // This is absolute expiry: with CacheDuration 300, an entry inserted at time T is
                // dropped at T plus 300 seconds however often it is read; TimeSpan.Zero turns
                // sliding expiry off.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }
        #endregion




        #region Static methods

		
        /// <summary>
		/// Add a Checkonwork
		/// </summary>
        public static int Insert(
            int userid
            ,int satus
            ,string content
            ,DateTime adddate
         )
        {
            // The ID is passed as 0 here; the new row's ID is what the provider's Insert returns.
            CheckonworkTable data = new CheckonworkTable(0
            ,userid
            ,satus
            ,content
            ,adddate
            );

            int newID = DataProvider.Checkonwork.Insert(data);

            // Runs after the provider write, with the prefix shared by every key this class caches
            // under.
            PurgeCacheItems("Checkonwork");
            return newID;
        }

        /// <summary>
		/// Update a Checkonwork
		/// </summary>
        public static bool Update(int iD, int userid, int satus, string content, DateTime adddate)
        {
            CheckonworkTable data = new CheckonworkTable(
            iD, userid, satus, content, adddate
            );

            // The provider's result is passed straight back; the purge below runs whether or not a
            // row was changed.
            bool isSuccess = DataProvider.Checkonwork.Update(data);

            PurgeCacheItems("Checkonwork");
            return isSuccess;
        }

        /// <summary>
		/// Deletes a Checkonwork
		/// </summary>
        public static bool Delete(int id)
        {
            bool isSuccess = DataProvider.Checkonwork.Delete(id);

            PurgeCacheItems("Checkonwork");
            return isSuccess;
        }
        /// <summary>
		/// Gets a Checkonwork List
		/// </summary>
        public static List<Checkonwork> GetCheckonworks(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Checkonwork> list = null;
            // Every argument goes into the key, so each filter, sort and page has its own entry;
            // for example "Userid=3", "Adddate DESC", 0, 20 gives
            // "Checkonwork_findExpUserid=3_sortExpAdddate DESC_startRowIndex0_maximumRows20".
            // string.Format writes null as empty, so a null findExp and "" share one entry.
            string key = "Checkonwork_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}";
            key = string.Format(key, findExp, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<Checkonwork>)Cache[key];
            }
            else
            {
                // The key has already been formed, so replacing null with "" here only changes
                // what the provider receives.
                if (findExp == null)
                    findExp = "";
                list = GetListFromDALTableList(DataProvider.Checkonwork.GetCheckonworks(findExp, sortExpression, startRowIndex, maximumRows));

                // CacheData checks the caching switch itself, so this call needs no guard of its
                // own.
                CacheData(key, list);
            }
            return list;
        }


        /// <summary>
		/// Gets the Checkonwork count
		/// </summary>
        public static int GetCheckonworksCount(string findExp)
        {
            int count = 0;
            // Concatenating a null findExp yields just the prefix, which is the same key an empty
            // findExp produces.
            string key = "Checkonwork_count_" + findExp ;

            if (Settings.EnableCaching && Cache[key] != null)
            {
                // The unboxing cast requires the cached value under this key to be a boxed int.
                count = (int)Cache[key];
            }
            else
            {
                if (findExp == null)
                    findExp = "";
               count = DataProvider.Checkonwork.GetCheckonworksCount(findExp);
            }

            return count;
        }

		
		
		/// <summary>
		/// Gets a Checkonwork
		/// </summary>
		public static Checkonwork GetById(int id)
        {
            Checkonwork data = null;
            // The key is the prefix plus the ID, so ID 42 gives "Checkonwork_byid42".
            string key = "Checkonwork_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                data = (Checkonwork)Cache[key];
            }
            else
            {
                // GetFromDALTable turns a null table from the provider into a null result.
                data = GetFromDALTable(DataProvider.Checkonwork.GetById(id));
            }

            return data;
        }

        /// <summary>
        /// Returns the single record the provider returns for this user, or null when it returns
        /// none.
        /// </summary>
        public static Checkonwork GetByUserid(int userid)
        {
            Checkonwork data = null;
            string key = "Checkonwork_byuserid" + userid.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                data = (Checkonwork)Cache[key];
            }
            else
            {
                data = GetFromDALTable(DataProvider.Checkonwork.GetByUserid(userid));
            }

            return data;
        }

        public static Checkonwork GetByUseridAndAdddate(int userid, DateTime adddate)
        {
            Checkonwork data = null;
            // For user 7 the key is "Checkonwork_byuserid7_AndDate" followed by
            // adddate.ToString(), whose text depends on the current culture.
            string key = "Checkonwork_byuserid" + userid.ToString()+"_AndDate"+adddate.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                data = (Checkonwork)Cache[key];
            }
            else
            {
                data = GetFromDALTable(DataProvider.Checkonwork.GetByUseridAndAdddate(userid, adddate));
            }

            return data;
        }
        /// <summary>
        /// Converts a CheckonworkTable to  Checkonwork
        /// </summary>
        public static Checkonwork GetFromDALTable(CheckonworkTable table)
        {
            // A lookup that found no row reaches this point as null and is returned as null.
            if (table == null) return null;

            Checkonwork checkonwork = new Checkonwork(
            table.ID,table.Userid,table.Satus,table.Content,table.Adddate
            );



            return checkonwork;
        }

        /// <summary>
        /// Converts a list of  CheckonworkTable to  List<Checkonwork>
        /// </summary>
        public static List<Checkonwork> GetListFromDALTableList(List<CheckonworkTable> recordset)
        {
            List<Checkonwork> checkonworkList = new List<Checkonwork>();
            // A null recordset throws NullReferenceException at the foreach. An empty recordset
            // yields an empty list, and the provider's row order is kept.
            foreach (CheckonworkTable table in recordset)
            {
                checkonworkList.Add(GetFromDALTable(table));
            }
            return checkonworkList;
        }




        #endregion

    }
}
