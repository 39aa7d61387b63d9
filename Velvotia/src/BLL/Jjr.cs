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
    /// 经纪人 Business Object: The Jjr BO is mapped directly to the Jjr database table.
    /// This class exposes the basic CRUD (Create, Read, Update, Delete) methods.
    /// </summary>
    public class Jjr : BizObject
    {
        /// <summary>Constructor.</summary>
        /// <param name="iD">ID.</param>
        /// <param name="jjrname">姓名.</param>
        /// <param name="jjrtel">电联.</param>
        public Jjr(int iD, string jjrname, string jjrtel)
        {
            // PublicInfo's field order does not apply here. JjrTable and GetFromDALTable pass id,
            // name, tel in this order, and name and tel are both strings, so swapping them
            // compiles.
            _iD = iD;
            _jjrname = jjrname;
            _jjrtel = jjrtel;
        }

        private int _iD;
        /// <summary>ID</summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        private string _jjrname;
        /// <summary>姓名</summary>
        public string Jjrname
        {
            get { return _jjrname; }
            set { _jjrname = value; }
        }

        private string _jjrtel;
        /// <summary>电联</summary>
        public string Jjrtel
        {
            get { return _jjrtel; }
            set { _jjrtel = value; }
        }

        /// <summary>
        /// Settings mapped from the Configs file.
        /// </summary>
        protected static JjrSettings Settings
        {
            get { return GlobalsSettings.Jjr; }
        }

        /// <summary>
        /// Caches object by specified data source.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="data">The data to cache.</param>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {
                // Expiry is absolute, CacheDuration seconds from insertion, and only non-null
                // values are stored.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Inserts a Jjr record.
        /// </summary>
        public static int Insert(string jjrname, string jjrtel)
        {
            // ID 0 is passed for a new row, and the ID the provider reports is returned.
            int id = DataProvider.Jjr.Insert(new JjrTable(0, jjrname, jjrtel));
            // Every key in this class, including the phone lookup key, starts with "Jjr", so this
            // purge covers all of them.
            PurgeCacheItems("Jjr");

            return id;
        }

        /// <summary>
        /// Updates a Jjr record.
        /// </summary>
        public static bool Update(int iD, string jjrname, string jjrtel)
        {
            bool result = DataProvider.Jjr.Update(new JjrTable(iD, jjrname, jjrtel));
            PurgeCacheItems("Jjr");

            return result;
        }

        /// <summary>
        /// Deletes a Jjr record.
        /// </summary>
        public static bool Delete(int id)
        {
            bool result = DataProvider.Jjr.Delete(id);
            PurgeCacheItems("Jjr");

            return result;
        }
        /// <summary>
        /// 删除并把该经纪人下的记录转为其它经纪人
        /// </summary>
        /// <param name="jjrname">人名.</param>
        /// <param name="tojjrname">to人名.</param>
        public static bool DelAndToName(string jjrname, string tojjrname)
        {
            // Agents are identified by name here, not by ID. The deletion and the reassignment to
            // tojjrname are both done by a single provider call.
            bool result = DataProvider.Jjr.DelAndToName(jjrname, tojjrname);
            PurgeCacheItems("Jjr");

            return result;
        }

        /// <summary>
        /// Gets a page of Jjr records.
        /// </summary>
        public static List<Jjr> GetJjrs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Jjr> list = null;

            // Example: findExp "", sort "Jjrname", start 0, max 10 gives
            // "Jjr_findExp_sortExpJjrname_startRowIndex0_maximumRows10". Null and "" share a key.
            string cacheKey = string.Format("Jjr_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<Jjr>)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                list = GetListFromDALTableList(DataProvider.Jjr.GetJjrs(findExp, sortExpression, startRowIndex, maximumRows));
                CacheData(cacheKey, list);
            }

            return list;
        }

        /// <summary>
        /// Gets a count of Jjr records.
        /// </summary>
        public static int GetJjrsCount(string findExp)
        {
            int count = 0;

            // Concatenating a null findExp gives the same key as "".
            string cacheKey = "Jjr_count_" + findExp;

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

                count = DataProvider.Jjr.GetJjrsCount(findExp);
            }

            return count;
        }

        /// <summary>
        /// Gets a Jjr record.
        /// </summary>
        public static Jjr GetById(int id)
        {
            Jjr jjr = null;

            string cacheKey = "Jjr_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                jjr = (Jjr)Cache[cacheKey];
            }
            else
            {
                jjr = GetFromDALTable(DataProvider.Jjr.GetById(id));
            }

            return jjr;
        }
        /// <summary>
        /// 姓名查电话
        /// </summary>
        /// <param name="jjrname">姓名.</param>
        public static string GetTelByJjrName(string jjrname)
        {
            string jjrtel = "";

            // The name is appended verbatim, so a null name and "" share a key. Names that differ
            // only in case get separate entries.
            string cacheKey = "Jjr_phonebyjjrname" + jjrname;

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                // The entry must hold a string, or the cast throws.
                jjrtel = (string)Cache[cacheKey];
            }
            else
            {
                // The "" initial value is replaced on both branches, so the result is whatever the
                // cache or provider returns.
                jjrtel = DataProvider.Jjr.GetTelByJjrName(jjrname);
            }

            return jjrtel;
        }
        /// <summary>
        /// Returns a Jjr object filled with the data taken from the input JjrTable.
        /// </summary>
        /// <param name="table">JjrTable that represents the record to fetch.</param>
        /// <returns>Jjr that represents the requested record.</returns>
        public static Jjr GetFromDALTable(JjrTable table)
        {
            // A missing row yields null, so GetById can return null.
            if (table == null)
            {
                return null;
            }

            return new Jjr(table.ID, table.Jjrname, table.Jjrtel);
        }

        /// <summary>
        /// Returns a collection of Jjr objects filled with data taken from the input recordset.
        /// </summary>
        public static List<Jjr> GetListFromDALTableList(List<JjrTable> recordset)
        {
            List<Jjr> jjrs = new List<Jjr>();

            // Row order from the provider is kept, and a null recordset throws in the foreach.
            foreach (JjrTable table in recordset)
            {
                jjrs.Add(GetFromDALTable(table));
            }

            return jjrs;
        }
    }
}
