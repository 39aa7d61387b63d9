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
    /// 部门举报 Business Object: The Userrec BO is mapped directly to the Userrec database table.
    /// This class exposes the basic CRUD (Create, Read, Update, Delete) methods.
    /// </summary>
    public class Userrec : BizObject
    {
        /// <summary>Constructor.</summary>
        /// <param name="iD">ID.</param>
        /// <param name="userID">User ID.</param>
        /// <param name="content">内容.</param>
        /// <param name="deptId">DeptID.</param>
        /// <param name="rectime">时间.</param>
        public Userrec(int iD, int userID, string content, int deptId, DateTime rectime)
        {
            // The UserrecTable calls and GetFromDALTable pass values in this positional order: id,
            // userID, content, deptId, rectime. Three of them are int, so a swapped pair still
            // compiles and stores values in the wrong fields.
            _iD = iD;
            _userID = userID;
            _deptId = deptId;
            _content = content;
            _rectime = rectime;
        }

        private int _iD;
        /// <summary>ID</summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        private int _deptId;
        /// <summary>DeptID</summary>
        public int DeptID
        {
            get { return _deptId; }
            set { _deptId = value; }
        }

        private int _userID;
        /// <summary>User ID</summary>
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _content;
        /// <summary>内容</summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private DateTime _rectime;
        /// <summary>时间</summary>
        public DateTime Rectime
        {
            get { return _rectime; }
            set { _rectime = value; }
        }

        /// <summary>
        /// Settings mapped from the Configs file.
        /// </summary>
        protected static UserrecSettings Settings
        {
            get { return GlobalsSettings.Userrec; }
        }

        /// <summary>
        /// Caches object by specified data source.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="data">The data to cache.</param>
        protected static void CacheData(string key, object data)
        {
            // Nothing is stored when caching is off or the value is null, so a null result is
            // fetched again on the next call.
            if (Settings.EnableCaching && data != null)
            {
                // Expiry is absolute, CacheDuration seconds from now, with no sliding window. For
                // example, a duration of 120 drops the entry two minutes after insertion, however
                // often it is read.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Inserts a Userrec record.
        /// </summary>
        public static int Insert(int userID, string content, int deptId, DateTime rectime)
        {
            // ID 0 is passed for a new row, and the ID the provider reports is returned.
            int id = DataProvider.Userrec.Insert(new UserrecTable(0, userID, content, deptId, rectime));
            // The purge runs after the write, so a later read cannot refill the cache with data
            // from before the change. Every key built in this class starts with "Userrec", the
            // name passed here. If the provider throws, the purge is skipped and the exception
            // reaches the caller.
            PurgeCacheItems("Userrec");

            return id;
        }

        /// <summary>
        /// Updates a Userrec record.
        /// </summary>
        public static bool Update(int iD, int userID, string content, int deptId, DateTime rectime)
        {
            bool result = DataProvider.Userrec.Update(new UserrecTable(iD, userID, content, deptId, rectime));
            // The cache is purged whether or not the update reports success.
            PurgeCacheItems("Userrec");

            return result;
        }

        /// <summary>
        /// Deletes a Userrec record.
        /// </summary>
        public static bool Delete(int id)
        {
            bool result = DataProvider.Userrec.Delete(id);
            PurgeCacheItems("Userrec");

            return result;
        }

        /// <summary>
        /// Gets a page of Userrec records.
        /// </summary>
        public static List<Userrec> GetUserrecs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Userrec> list = null;

            // A null findExp formats as empty text, so null and "" share one key, matching the
            // normalisation below. Example: findExp "x", sort "Rectime DESC", start 20, max 10
            // gives "Userrec_findExpx_sortExpRectime DESC_startRowIndex20_maximumRows10".
            string cacheKey = string.Format("Userrec_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<Userrec>)Cache[cacheKey];
            }
            else
            {
                // The provider always receives a non-null filter.
                if (findExp == null)
                {
                    findExp = "";
                }

                list = GetListFromDALTableList(DataProvider.Userrec.GetUserrecs(findExp, sortExpression, startRowIndex, maximumRows));
                CacheData(cacheKey, list);
            }

            return list;
        }

        /// <summary>
        /// Gets a page of Userrec records.
        /// </summary>
        /// <param name="deptId">Dept ID.</param>
        /// <param name="sortExpression">Sort expression.</param>
        /// <param name="startRowIndex">The zero-based starting row index of the page to retrieve.</param>
        /// <param name="maximumRows">The maximum number of rows to return.</param>
        public static List<Userrec> GetUserrecsByDeptID(int deptId, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Userrec> list = null;

            string cacheKey = string.Format("Userrec_deptId{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", deptId, sortExpression, startRowIndex, maximumRows);

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<Userrec>)Cache[cacheKey];
            }
            else
            {
                // A department ID of 0 means no filter, so the unfiltered page is returned. It is
                // cached under the deptId0 key, not the findExp key.
                if (deptId == 0)
                {
                    list = GetListFromDALTableList(DataProvider.Userrec.GetUserrecs("", sortExpression, startRowIndex, maximumRows));
                }
                else
                {
                    list = GetListFromDALTableList(DataProvider.Userrec.GetUserrecsByDeptID(deptId, sortExpression, startRowIndex, maximumRows));
                }
                CacheData(cacheKey, list);
            }

            return list;
        }

        /// <summary>
        /// Gets a page of Userrec records.
        /// </summary>
        /// <param name="userId">User ID.</param>
        /// <param name="sortExpression">Sort expression.</param>
        /// <param name="startRowIndex">The zero-based starting row index of the page to retrieve.</param>
        /// <param name="maximumRows">The maximum number of rows to return.</param>
        public static List<Userrec> GetUserrecsByUserID(int userId, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Userrec> list = null;

            string cacheKey = string.Format("Userrec_userId{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", userId, sortExpression, startRowIndex, maximumRows);

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<Userrec>)Cache[cacheKey];
            }
            else
            {
                // A user ID of 0 likewise returns the unfiltered page, cached under the userId0
                // key.
                if (userId == 0)
                {
                    list = GetListFromDALTableList(DataProvider.Userrec.GetUserrecs("", sortExpression, startRowIndex, maximumRows));
                }
                else
                {
                    list = GetListFromDALTableList(DataProvider.Userrec.GetUserrecsByUserID(userId, sortExpression, startRowIndex, maximumRows));
                }
                CacheData(cacheKey, list);
            }

            return list;
        }

        /// <summary>
        /// Gets a count of Userrec records.
        /// </summary>
        public static int GetUserrecsCount(string findExp)
        {
            int count = 0;

            // Concatenating a null findExp gives the same key as "".
            string cacheKey = "Userrec_count_" + findExp;

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                // The entry must hold a boxed int; any other type under this key throws
                // InvalidCastException.
                count = (int)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                count = DataProvider.Userrec.GetUserrecsCount(findExp);
            }

            return count;
        }

        /// <summary>
        /// Gets a Userrec record.
        /// </summary>
        public static Userrec GetById(int id)
        {
            Userrec userrec = null;

            string cacheKey = "Userrec_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                userrec = (Userrec)Cache[cacheKey];
            }
            else
            {
                userrec = GetFromDALTable(DataProvider.Userrec.GetById(id));
            }

            return userrec;
        }
        /// <summary>
        /// Returns a Userrec object filled with the data taken from the input UserrecTable.
        /// </summary>
        /// <param name="table">UserrecTable that represents the record to fetch.</param>
        /// <returns>Userrec that represents the requested record.</returns>
        public static Userrec GetFromDALTable(UserrecTable table)
        {
            // A missing row yields null rather than an empty object, so callers of GetById must
            // check for null.
            if (table == null)
            {
                return null;
            }

            return new Userrec(table.ID, table.UserID, table.Content, table.DeptID, table.Rectime);
        }

        /// <summary>
        /// Returns a collection of Userrec objects filled with data taken from the input recordset.
        /// </summary>
        public static List<Userrec> GetListFromDALTableList(List<UserrecTable> recordset)
        {
            List<Userrec> userrecs = new List<Userrec>();

            // Row order from the provider is kept. An empty recordset returns an empty list, and a
            // null one throws NullReferenceException in the foreach.
            foreach (UserrecTable table in recordset)
            {
                userrecs.Add(GetFromDALTable(table));
            }

            return userrecs;
        }
    }
}
