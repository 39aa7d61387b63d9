/*
 * Wraps rows of the rental log table as business objects and sends every read and write through
 * DataProvider.Hirelog, with an in-memory cache in front of the reads. Writes call the provider
 * first and then call PurgeCacheItems with the class prefix. Reads build a key from their
 * arguments and return the cached object when caching is on and the key is present. On a miss they
 * query the provider and convert each table row through GetFromDALTable. Only the paged list read
 * stores its result in the cache.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using Velvotia.DAL;
using Velvotia.DAL.Table;
using Velvotia.Common;
using Velvotia.Config;
using Velvotia.BLL;
using Idcwest.Web;

namespace Velvotia.BLL
{
    /// <summary>
    /// 租房统计 业务逻辑实体类
    /// </summary>
    public class Hirelog:BizObject
    {
        /// <summary>
        /// Read again on every access, so EnableCaching and CacheDuration always come from the
        /// current GlobalsSettings.Hirelog value.
        /// </summary>
        protected static HirelogSettings Settings
        {
            get{return GlobalsSettings.Hirelog;}
        }
        /// <summary>
        /// Stores data with an absolute expiry CacheDuration seconds from now and TimeSpan.Zero for
        /// sliding expiry, so an entry lives a fixed time however often it is read; with a duration
        /// of 60, an entry inserted at 10:00:00 expires at 10:01:00. Null data and disabled caching
        /// both skip the insert.
        /// </summary>
        protected static void CacheData(string key,object data)
        {
            if(Settings.EnableCaching && data!=null)
                Cache.Insert(key,data,null,System.DateTime.Now.AddSeconds(Settings.CacheDuration), System.TimeSpan.Zero);
        }

        private int _iD;
        /// <summary>
        /// 编号,主键 [自增,isNULL=False]
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        
        private int _userid;
        /// <summary>
        /// 员工编号 [isNULL=False]
        /// </summary>
        public int Userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        
        private int _tyuserid;
        /// <summary>
        /// 特约员工编号 [isNULL=False]
        /// </summary>
        public int Tyuserid
        {
            get { return _tyuserid; }
            set { _tyuserid = value; }
        }
        
        private int _hireid;
        /// <summary>
        /// 租房编号 [isNULL=False]
        /// </summary>
        public int Hireid
        {
            get { return _hireid; }
            set { _hireid = value; }
        }
        
        private DateTime _adddate;
        /// <summary>
        /// 添加时间 [smalldatetime, isNULL=False]
        /// </summary>
        public DateTime Adddate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }
        
        /// <summary>
        /// Area, Address, Linkman and Bphone are filled only by the nine-argument constructor or
        /// their setters. The five-argument constructor leaves them null, and Insert and Update do
        /// not pass them to the provider.
        /// </summary>
        private string _area;
        ///<summary>
        /// 区域[冗余]
        /// </summary>
        public string Area
        {
        	get {return _area;}
        	set {_area = value;}
        }
        
        private string _address;
        ///<summary>
        /// 具体地址[冗余]
        /// </summary>
        public string Address
        {
        	get {return _address;}
        	set {_address = value;}
        }
        
        private string _linkman;
        ///<summary>
        /// 业主信息[冗余]
        /// </summary>
        public string Linkman
        {
        	get {return _linkman;}
        	set {_linkman = value;}
        }
        
        private string _bphone;
        ///<summary>
        /// 业主电话[冗余]
        /// </summary>
        public string Bphone
        {
        	get {return _bphone;}
        	set {_bphone = value;}
        }
        

        /// <summary>
        /// 构造租房统计 业务逻辑实体
        /// </summary>
        public Hirelog(
            int iD,
            int userid,
            int tyuserid,
            int hireid,
            DateTime adddate)
        {
            _iD = iD;
            _userid = userid;
            _tyuserid = tyuserid;
            _hireid = hireid;
            _adddate = adddate;
        }

        /// <summary>
        /// 构造租房统计 业务逻辑实体
        /// </summary>
        public Hirelog(
            int iD,
            int userid,
            int tyuserid,
            int hireid,
            DateTime adddate,
            string area,
            string address,
            string linkman,
            string bphone)
        {
            _iD = iD;
            _userid = userid;
            _tyuserid = tyuserid;
            _hireid = hireid;
            _adddate = adddate;
            _area=area;
        	_address=address;
        	_linkman=linkman;
        	_bphone=bphone;
        }

        /// <summary>
        /// 插入一条租房统计 业务逻辑实体数据
        /// （本方法引用了Velvotia.DAL.DataProvider.Hirelog.Insert()）
        /// </summary>
        /// <returns>成功返回自增主键,否则0</returns>
        public static int Insert(
            int userid,
            int tyuserid,
            int hireid,
            DateTime adddate)
        {
            // ID is sent as 0 because the key is auto-increment, and the provider's return value
            // is handed straight back to the caller.
            int result = DataProvider.Hirelog.Insert(
                new HirelogTable(
                0,
                userid,
                tyuserid,
                hireid,
                adddate)           
            );
            // Runs after the provider call whether or not it succeeded, with the prefix that every
            // key in this class begins with (Hirelog_findExp..., Hirelog_count_...,
            // Hirelog_byid...).
            BizObject.PurgeCacheItems("Hirelog");  //清除缓存
            return result;
        }

        /// <summary>
        /// 更新一条租房统计 业务逻辑实体数据
        /// （本方法引用了Velvotia.DAL.DataProvider.Hirelog.Update()）
        /// </summary>
        /// <returns>成功返回true,否则false</returns>
        public static bool Update(
            int iD,
            int userid,
            int tyuserid,
            int hireid,
            DateTime adddate)
        {
            // iD picks the existing row, and the table object carries only the five core columns.
            bool result = DataProvider.Hirelog.Update(
                new HirelogTable(
                iD,
                userid,
                tyuserid,
                hireid,
                adddate)    
            );
            BizObject.PurgeCacheItems("Hirelog");  //清除缓存
            return result;
        }
        
        /// <summary>
        /// 删除一条租房统计 业务逻辑实体数据
        /// （本方法引用了Velvotia.DAL.DataProvider.Hirelog.Delete()）
        /// </summary>
        /// <returns>成功返回true,否则false</returns>
        public static bool Delete(int id)
        {
            bool result = DataProvider.Hirelog.Delete(id);
            BizObject.PurgeCacheItems("Hirelog");  //清除缓存
			return result;
        }

        /// <summary>
        /// Returns one page of log entries filtered by findExp and ordered by sortExpression,
        /// starting at startRowIndex and holding at most maximumRows entries.
        /// </summary>
        public static List<Hirelog> GetHirelogs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Hirelog> records=null;
            // Every argument is part of the key, so each filter and each page is cached
            // separately. For example, an empty findExp, "ID DESC", 0 and 20 give
            // Hirelog_findExp_sortExpID DESC_startRowIndex0_maximumRows20. A null findExp formats
            // as empty, so null and "" share one entry.
            string cacheKey = String.Format("Hirelog_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}",
                findExp, sortExpression, startRowIndex, maximumRows);
            // A hit returns the very list instance that was stored, so a caller that changes it
            // changes what later callers get until the entry expires or is purged.
            if (Settings.EnableCaching && Cache[cacheKey] != null) 
                records=(List <Hirelog>) Cache[cacheKey];
            else
            {
				// The provider is given "" rather than null when there is no condition.
				if (findExp == null) findExp = "";
				records = GetListFromDALTableList(DataProvider.Hirelog.GetHirelogs(findExp, sortExpression, startRowIndex, maximumRows));
                // An empty list is cached as well, because CacheData skips only null.
                CacheData(cacheKey,records);
            }
			return records;
        }
        /// <summary>
        /// 返回符合条件的租房统计 业务逻辑实体记录数
        /// </summary>
        /// <param name="findExp">查询条件(如: Where ID=3)</param>
        /// <returns></returns>
        public static int GetHirelogsCount(string findExp)
        {
			int count=0;
            // The key uses the raw condition, for example Hirelog_count_Where ID=3, and a null
            // condition gives Hirelog_count_.
            string cacheKey = "Hirelog_count_" + findExp;
            // A value found under the key is returned as is. On a miss the provider count is
            // returned without being written to the cache.
            if (Settings.EnableCaching && Cache[cacheKey] != null) 
                count=(int)Cache[cacheKey];
            else
            {
                if (findExp==null) findExp="";
				count=DataProvider.Hirelog.GetHirelogsCount(findExp);
            }
			return count;
			
        }

        /// <summary>
        /// 根据 编号（ID）返回一个租房统计 业务逻辑实体
        /// （本方法引用了Velvotia.DAL.DataProvider.Hirelog.GetById()）
        /// </summary>
        /// <returns>成功返回租房统计 业务逻辑实体,否则NULL</returns>
        public static Hirelog GetById(int id)
        {
            Hirelog result = null;
            // For id 7 the key is Hirelog_byid7.
            string cacheKey = "Hirelog_byid" + id.ToString(); //缓存名
            if (Settings.EnableCaching && Cache[cacheKey] != null) 
                result=(Hirelog) Cache[cacheKey];
            else
            {
            	// If the provider returns null, GetFromDALTable passes null back as the result.
            	result = GetFromDALTable(DataProvider.Hirelog.GetById(id));
            }
            return result;
        }
        /// <summary>
        /// 把租房统计 数据表实体转换为租房统计 业务逻辑实体
        /// </summary>
        /// <returns>成功返回租房统计 业务逻辑实体,否则NULL</returns>
        public static  Hirelog GetFromDALTable(HirelogTable table)
        {
            //对象为空，说明不存在
            if (table == null) return null;
            //属性是个数据表实体，直接获取
            return new Hirelog(
                table.ID,
                table.Userid,
                table.Tyuserid,
                table.Hireid,
                table.Adddate,
                table.Area,
	            table.Address,
                table.Linkman,
                table.Bphone);
        }
        
        /// <summary>
        /// 把租房统计 数据表实体列表转换为租房统计 业务逻辑实体列表
        /// </summary>
        /// <returns>返回租房统计 业务逻辑实体列表</returns>
        public static List<Hirelog> GetListFromDALTableList(List<HirelogTable> recordset)
        {
            // The result has one entry per row, in the provider's order. An empty recordset gives
            // an empty list, and a null recordset makes the foreach throw NullReferenceException.
            List<Hirelog> records=new List<Hirelog>();
            foreach(HirelogTable record in recordset)
            {
                // A null row becomes a null entry rather than being skipped.
                records.Add(GetFromDALTable(record));
            }
            return records;
        }        
    }
}
