/*
 * Holds one department row (ID, name and description) and provides static methods over
 * DataProvider.Dept. These methods follow the same cache pattern as the other business classes.
 * Writes go to the provider and then call PurgeCacheItems("Dept"). Reads check Cache under
 * "Dept"-prefixed keys when caching is enabled and otherwise query the provider. GetNameById
 * builds on GetById, and both return null for an unknown ID.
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
    public class Dept : BizObject
    {
        #region Private properties

        private int _iD;
        private string _detpName;
        private string _deptDesc;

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
        /// 部门名称
        /// </summary>
        public string DetpName
        {
            get { return _detpName; }
            set { _detpName = value; }
        }
        /// <summary>
        /// 部门简介
        /// </summary>
        public string DeptDesc
        {
            get { return _deptDesc; }
            set { _deptDesc = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// This is the only constructor; GetFromDALTable relies on the argument order ID, name,
        /// description.
        /// </summary>
        public Dept(int iD, string detpName, string deptDesc)
        {
            _iD = iD;
            _detpName = detpName;
            _deptDesc = deptDesc;
        }

        #endregion


        #region  Data caching
        /// <summary>
        /// Supplies EnableCaching and CacheDuration from GlobalsSettings.Dept to the read methods
        /// and to CacheData.
        /// </summary>
        protected static DeptSettings Settings
        {
            get { return GlobalsSettings.Dept; }
        }

        /// <summary>
        /// Skips the insert when caching is off or data is null; entries expire CacheDuration
        /// seconds after insertion, with no sliding renewal.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {

                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }
        #endregion




        #region Static methods

		
        /// <summary>
		/// Add a Dept
		/// </summary>
        public static int Insert(
            string detpName
            ,string deptDesc
         )
        {
            // The ID is passed as 0; the caller gets the new ID from the provider's return value.
            DeptTable data = new DeptTable(0
            ,detpName
            ,deptDesc
            );

            int newID = DataProvider.Dept.Insert(data);

            PurgeCacheItems("Dept");
            return newID;
        }

        /// <summary>
		/// Update a Dept
		/// </summary>
        public static bool Update(int iD, string detpName, string deptDesc)
        {
            DeptTable data = new DeptTable(
            iD, detpName, deptDesc
            );

            bool isSuccess = DataProvider.Dept.Update(data);

            // The purge follows the provider call so that it runs after the data has changed, and
            // it runs whatever the provider returned.
            PurgeCacheItems("Dept");
            return isSuccess;
        }

        /// <summary>
		/// Deletes a Dept
		/// </summary>
        public static bool Delete(int id)
        {
            bool isSuccess = DataProvider.Dept.Delete(id);

            PurgeCacheItems("Dept");
            return isSuccess;
        }

        /// <summary>
		/// Deletes a Dept
		/// </summary>
        public static bool DelAndToId(int id,int toid)
        {
            // Passes both IDs to the provider unchanged and then purges the "Dept" prefix, exactly
            // as Delete does.
            bool isSuccess = DataProvider.Dept.DelAndToId(id,toid);

            PurgeCacheItems("Dept");
            return isSuccess;
        }
        /// <summary>
		/// Gets a Dept List
		/// </summary>
        public static List<Dept> GetDepts(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Dept> list = null;
            // One cache entry per combination of filter, sort, start row and page size; a null
            // findExp formats as empty, so it shares the entry for "".
            string key = "Dept_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}";
            key = string.Format(key, findExp, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<Dept>)Cache[key];
            }
            else
            {
                // The null check happens after the key is built and only affects what the provider
                // is sent.
                if (findExp == null)
                    findExp = "";
                list = GetListFromDALTableList(DataProvider.Dept.GetDepts(findExp, sortExpression, startRowIndex, maximumRows));

                CacheData(key, list);
            }
            return list;
        }


        /// <summary>
		/// Gets the Dept count
		/// </summary>
        public static int GetDeptsCount(string findExp)
        {
            int count = 0;
            // "Dept_count_" + null is just the prefix, the same key as an empty filter.
            string key = "Dept_count_" + findExp ;

            if (Settings.EnableCaching && Cache[key] != null)
            {
                count = (int)Cache[key];
            }
            else
            {
                if (findExp == null)
                    findExp = "";
               count = DataProvider.Dept.GetDeptsCount(findExp);
            }

            return count;
        }

		
		
		/// <summary>
		/// Gets a Dept
		/// </summary>
		public static Dept GetById(int id)
        {
            Dept data = null;
            // The key is "Dept_byid" followed by the ID, for example "Dept_byid5".
            string key = "Dept_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                data = (Dept)Cache[key];
            }
            else
            {
                data = GetFromDALTable(DataProvider.Dept.GetById(id));
            }

            return data;
        }
		

		/// <summary>
		/// Gets name by id
		/// </summary>
		public static string GetNameById(int id)
        {
            // A cache hit under "Dept_namebyid" plus the ID must hold a Dept object, because the
            // cached value is cast to Dept before the name is read.
            Dept data = null;
            string key = "Dept_namebyid" + id.ToString();

            if (Settings.EnableCaching && Cache[key] != null)
            {
                data = (Dept)Cache[key];
            }
            else
            {
                // On a miss this goes through GetById, which has its own cache check under
                // "Dept_byid".
                data = GetById(id);
            }

            // An ID with no department gives a null Dept here and therefore a null name, not an
            // exception.
            return data == null ? null : data._detpName;
        }
        /// <summary>
        /// Converts a DeptTable to  Dept
        /// </summary>
        public static Dept GetFromDALTable(DeptTable table)
        {
            // Converts a missing provider row (null) into a null Dept.
            if (table == null) return null;

            Dept dept = new Dept(
            table.ID,table.DetpName,table.DeptDesc
            );



            return dept;
        }

        /// <summary>
        /// Converts a list of  DeptTable to  List<Dept>
        /// </summary>
        public static List<Dept> GetListFromDALTableList(List<DeptTable> recordset)
        {
            List<Dept> deptList = new List<Dept>();
            // The recordset must be non-null. Each row is converted in order, and an empty
            // recordset gives an empty list.
            foreach (DeptTable table in recordset)
            {
                deptList.Add(GetFromDALTable(table));
            }
            return deptList;
        }




        #endregion

    }
}
