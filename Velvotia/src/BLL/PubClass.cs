/*
 * Business-layer object for a PubClass row (ID, name, value, order and type) that wraps the
 * DataProvider.PubClass calls and puts a cache in front of reads. Writes go straight to the
 * provider and then call PurgeCacheItems with the "PubClass" prefix, which every cache key built
 * in this class starts with. Reads first look up a key built from their arguments. On a miss they
 * call the provider and turn each PubClassTable row into a PubClass through GetFromDALTable.
 * Whether anything is cached, and for how long, comes from the PubClass section of the global
 * settings.
 */
using System;
using Velvotia.DAL;
using Velvotia.DAL.Table;

namespace Velvotia.BLL
{
	/// <summary>
	/// PubClass
	///</summary>
	public class PubClass : Idcwest.Web.BizObject
	{
		#region properties 
		 
		
		private int _iD;
		/// <summary>
		///ID
		///</summary> 
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		} 
		
		private string _cname;
		/// <summary>
		///类型名称
		///</summary> 
		public string Cname
		{
			get { return _cname; }
			set { _cname = value; }
		} 
		
		private string _cvalue;
		/// <summary>
		///类型值
		///</summary> 
		public string Cvalue
		{
			get { return _cvalue; }
			set { _cvalue = value; }
		} 
		
		private int _corder;
		/// <summary>
		///排序
		///</summary> 
		public int Corder
		{
			get { return _corder; }
			set { _corder = value; }
		} 
		
		private int _ctype;
		/// <summary>
		///类型
		///</summary> 
		public int Ctype
		{
			get { return _ctype; }
			set { _ctype = value; }
		} 
		#endregion 

        #region ctor

        /// <summary>
        /// Copies all five values exactly as given, with no checks, so null names and values are
        /// kept.
        /// </summary>
        public PubClass(int iD, string cname, string cvalue, int corder, int ctype)
        {
         					this._iD = iD;
					this._cname = cname;
					this._cvalue = cvalue;
					this._corder = corder;
					this._ctype = ctype;
        }

        #endregion

        #region Settings
        /// <summary>
        /// Re-reads Common.GlobalsSettings.PubClass on every access instead of holding its own
        /// copy.
        /// </summary>
        protected static Velvotia.Config.PubClassSettings Settings
        {
            get { return Common.GlobalsSettings.PubClass; }
        }
        #endregion

        #region caching
        
        /// <summary>
        /// Stores data only when caching is on and data is not null. The entry gets an absolute
        /// expiry CacheDuration seconds from now and no sliding expiry, so a CacheDuration of 60
        /// drops it one minute after it is stored.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }
        #endregion

        #region public methods
        
        
        /// <summary>
        /// Inserts a PubClass record into the database.
        /// </summary>
        /// <returns></returns>
        public static int Insert(string cname, string cvalue, int corder, int ctype)
        {
         // The ID is passed as 0, and the int returned is whatever the provider's Insert reports.
         int result = DataProvider.PubClass.Insert(new PubClassTable( 0,  cname,  cvalue,  corder,  ctype));
         // Runs after the write whatever its result, passing the "PubClass" prefix shared by all
         // cache keys in this class.
         PurgeCacheItems("PubClass");
         return result;
        }
        
        
        /// <summary>
        /// Updates a PubClass record in the database.
        /// </summary>
        /// <returns></returns>
        public static bool Update(int iD, string cname, string cvalue, int corder, int ctype)
        {
        // Every column is overwritten from the arguments, and the bool is the provider's report of
        // success.
        bool result = DataProvider.PubClass.Update(new PubClassTable( iD,  cname,  cvalue,  corder,  ctype));
        PurgeCacheItems("PubClass");
        return result;         
        }
        
        
         
        

        /// <summary>
        /// Deletes a PubClass record from the database.
        /// </summary>
        /// <returns></returns>
        public static bool Delete(int id)
        {
        bool result = DataProvider.PubClass.Delete(id);
        PurgeCacheItems("PubClass");
        return result;         
        }
        
        
        
        
        
        /// <summary>
        /// Gets a collection of PubClass objects.
        /// </summary>
        /// <returns></returns>
		public static System.Collections.Generic.List<PubClass> GetPubClasss(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
			System.Collections.Generic.List<PubClass> recordset = null;

			// The key joins all four arguments, so each page and sort order is cached separately.
			// For findExp "", sort "ID", start 0 and 10 rows it is
			// "PubClass_findExp_sortExpID_startRowIndex0_maximumRows10". A null findExp gives the
			// same key as an empty one.
			string cacheKey = "PubClass_findExp"+findExp+"_sortExp"+ sortExpression+"_startRowIndex"+ startRowIndex+"_maximumRows"+ maximumRows ;
			if(Settings.EnableCaching && Cache[cacheKey] != null)
			{
				// The cached list object itself is returned, so this caller and later cache hits
				// share the same list instance.
				recordset = (System.Collections.Generic.List<PubClass>) Cache[cacheKey];
				
			}
			else
			{
			    // Null is turned into an empty string before the provider call, so the provider
			    // never receives null for the filter.
			    if(findExp == null)
                {
                   findExp = "";
                }
                			    
				recordset = GetListFromDALTableList(DataProvider.PubClass.GetPubClasss(findExp, sortExpression, startRowIndex, maximumRows));
				// CacheData itself skips the store when caching is off or the list is null, so no
				// check is needed here.
				CacheData(cacheKey,recordset);
			}
			return recordset;
        }
        
        
        /// <summary>
        /// Gets the count of PubClass objects for paging.
        /// </summary>
        /// <returns></returns>
        public static int GetPubClasssCount(string findExp)
        {		
		    int result = 0;
		    // A null findExp yields the key "PubClass_count_", the same key as an empty string.
		    string cacheKey = "PubClass_count_" + findExp;
			if(Settings.EnableCaching && Cache[cacheKey] != null)
			{
			    result = (int) Cache[cacheKey];
            }
            else
            {
			    if(findExp == null)
                {
                   findExp = "";
                }
			    // On a miss the count comes straight from the provider and is returned without
			    // passing through CacheData.
			    result = DataProvider.PubClass.GetPubClasssCount(findExp);
            }
            return result;
        }
        
        
        
         
        /// <summary>
        /// Gets a PubClass object
        /// </summary>
        /// <returns>PubClass object</returns>
		public static PubClass GetById(int id)
        {			
            PubClass obj = null;
			
		    // For id 7 the key is "PubClass_byid7".
		    string cacheKey ="PubClass_byid" +  id.ToString();
			
			if(Settings.EnableCaching && Cache[cacheKey] != null)
			{
			    obj = (PubClass)Cache[cacheKey];
            }
            else
            {
			    // Returns null when the provider finds no row, because GetFromDALTable maps a null
			    // table to null.
			    obj = GetFromDALTable(DataProvider.PubClass.GetById(id));
			    
            }
            return obj;
        }
        
        
        
        
        
        
        #endregion


        #region helping methods 
        
        /// <summary>
        /// Null in gives null out. Otherwise a new PubClass is built field by field, so it is a
        /// separate object from the table row.
        /// </summary>
        public static PubClass GetFromDALTable(PubClassTable table)
        {
            if (table == null)
            return null;

            return new PubClass( table.ID,  table.Cname,  table.Cvalue,  table.Corder,  table.Ctype) ;
			
        }

        public static System.Collections.Generic.List<PubClass> GetListFromDALTableList(System.Collections.Generic.List<PubClassTable> recordset)
        {
            System.Collections.Generic.List<PubClass> newlist = new System.Collections.Generic.List<PubClass>();
            // Order is kept. A null list makes the foreach throw, so the provider must return an
            // empty list, not null, when nothing matches.
            foreach (PubClassTable table in recordset)
            {
                newlist.Add(GetFromDALTable(table));              
            }
            return newlist;

        }
        
        
        #endregion
        

    }
}
