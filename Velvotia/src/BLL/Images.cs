/*
 * Wraps image records, each tied to an owning item by InfoID and InfoType, as business objects
 * over DataProvider.Images, with the same cache pattern as Hirelog. Insert, Update and Delete call
 * the provider and then purge keys starting with Images. GetImagess builds a key from its
 * selection and paging arguments and serves a cached list when caching is on. Otherwise it
 * converts provider rows through GetListFromDALTableList and caches them. GetImagessCount and
 * GetById read the cache, but on a miss they only query the provider.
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
    /// 图片 业务逻辑实体类
    /// </summary>
    public class Images:BizObject
    {
        /// <summary>
        /// Fetched from GlobalsSettings.Images on every access, so changes to EnableCaching or
        /// CacheDuration apply to the next call.
        /// </summary>
        protected static ImagesSettings Settings
        {
            get{return GlobalsSettings.Images;}
        }
        /// <summary>
        /// Inserts with an absolute expiry of CacheDuration seconds and no sliding expiry, so a
        /// duration of 300 keeps an entry for five minutes regardless of reads. Null data and
        /// disabled caching skip the insert.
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
        
        private string _title;
        /// <summary>
        /// 标题 [nvarchar(50), isNULL=False]
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        
        private string _picPath;
        /// <summary>
        /// 图片路径 [nvarchar(50), isNULL=False]
        /// </summary>
        public string PicPath
        {
            get { return _picPath; }
            set { _picPath = value; }
        }
        
        /// <summary>
        /// InfoID and InfoType together name the record an image belongs to, and GetImagess passes
        /// both to the provider as its selection.
        /// </summary>
        private int _infoID;
        /// <summary>
        /// infoID [int, isNULL=False]
        /// </summary>
        public int InfoID
        {
            get { return _infoID; }
            set { _infoID = value; }
        }
        
        private string _infoType;
        /// <summary>
        /// infoType [nvarchar(50), isNULL=False]
        /// </summary>
        public string InfoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }
        

        /// <summary>
        /// 构造图片 业务逻辑实体
        /// </summary>
        public Images(
            int iD,
            string title,
            string picPath,
            int infoID,
            string infoType)
        {
            _iD = iD;
            _title = title;
            _picPath = picPath;
            _infoID = infoID;
            _infoType = infoType;
        }

        /// <summary>
        /// 插入一条图片 业务逻辑实体数据
        /// （本方法引用了Velvotia.DAL.DataProvider.Images.Insert()）
        /// </summary>
        /// <returns>成功返回自增主键,否则0</returns>
        public static int Insert(
            string title,
            string picPath,
            int infoID,
            string infoType)
        {
            // ID is sent as 0 because the key is auto-increment, and the provider result is
            // returned unchanged.
            int result = DataProvider.Images.Insert(
                new ImagesTable(
                0,
                title,
                picPath,
                infoID,
                infoType)           
            );
            // Runs after the write whatever its result, with the prefix shared by every key this
            // class builds.
            BizObject.PurgeCacheItems("Images");  //清除缓存
            return result;
        }

        /// <summary>
        /// 更新一条图片 业务逻辑实体数据
        /// （本方法引用了Velvotia.DAL.DataProvider.Images.Update()）
        /// </summary>
        /// <returns>成功返回true,否则false</returns>
        public static bool Update(
            int iD,
            string title,
            string picPath,
            int infoID,
            string infoType)
        {
            // iD picks the row, and the other four columns are all placed in the table object sent
            // to the provider.
            bool result = DataProvider.Images.Update(
                new ImagesTable(
                iD,
                title,
                picPath,
                infoID,
                infoType)    
            );
            BizObject.PurgeCacheItems("Images");  //清除缓存
            return result;
        }
        
        /// <summary>
        /// 删除一条图片 业务逻辑实体数据
        /// （本方法引用了Velvotia.DAL.DataProvider.Images.Delete()）
        /// </summary>
        /// <returns>成功返回true,否则false</returns>
        public static bool Delete(int id)
        {
            // The provider result is kept, and the purge runs even when the delete reports false.
            bool result = DataProvider.Images.Delete(id);
            BizObject.PurgeCacheItems("Images");  //清除缓存
			return result;
        }

        /// <summary>
        /// Returns one page of images for the given infoId and infoType, sorted by sortExpression
        /// from startRowIndex, with at most maximumRows rows.
        /// </summary>
        public static List<Images> GetImagess(int infoId, int infoType, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Images> records=null;
            // For infoId 12, infoType 1, sort "ID", start 0 and 10 rows, the key is
            // Images_infoId12_infoType1_sortExpID_startRowIndex0_maximumRows10. A null
            // sortExpression formats as empty.
            string cacheKey = String.Format("Images_infoId{0}_infoType{1}_sortExp{2}_startRowIndex{3}_maximumRows{4}",
                infoId, infoType, sortExpression, startRowIndex, maximumRows);
            // A hit returns the stored list instance itself, so changes a caller makes to it are
            // seen by later callers.
            if (Settings.EnableCaching && Cache[cacheKey] != null) 
                records=(List <Images>) Cache[cacheKey];
            else
            {
                records=GetListFromDALTableList(DataProvider.Images.GetImagess(infoId, infoType, sortExpression, startRowIndex, maximumRows));
                // An empty page is cached too, since CacheData skips only null.
                CacheData(cacheKey,records);
            }
			return records;
        }
        /// <summary>
        /// 返回符合条件的图片 业务逻辑实体记录数
        /// </summary>
        /// <param name="findExp">查询条件(如: Where ID=3)</param>
        /// <returns></returns>
        public static int GetImagessCount(string findExp)
        {
			int count=0;
            // The key uses the raw findExp, so null and "" both give Images_count_. Null becomes
            // "" only for the provider call.
            string cacheKey = "Images_count_" + findExp;
            // On a miss the provider count is returned without being stored.
            if (Settings.EnableCaching && Cache[cacheKey] != null) 
                count=(int)Cache[cacheKey];
            else
            {
                if (findExp==null) findExp="";
				count=DataProvider.Images.GetImagessCount(findExp);
            }
			return count;
			
        }

        /// <summary>
        /// 根据 编号（ID）返回一个图片 业务逻辑实体
        /// （本方法引用了Velvotia.DAL.DataProvider.Images.GetById()）
        /// </summary>
        /// <returns>成功返回图片 业务逻辑实体,否则NULL</returns>
        public static Images GetById(int id)
        {
            Images result = null;
            // For id 5 the key is Images_byid5. A hit returns the cached object itself, and a miss
            // queries the provider without storing the result.
            string cacheKey = "Images_byid" + id.ToString(); //缓存名
            if (Settings.EnableCaching && Cache[cacheKey] != null) 
                result=(Images) Cache[cacheKey];
            else
            {
            	// A null row from the provider becomes a null result through GetFromDALTable.
            	result = GetFromDALTable(DataProvider.Images.GetById(id));
            }
            return result;
        }
        /// <summary>
        /// 把图片 数据表实体转换为图片 业务逻辑实体
        /// </summary>
        /// <returns>成功返回图片 业务逻辑实体,否则NULL</returns>
        public static  Images GetFromDALTable(ImagesTable table)
        {
            //对象为空，说明不存在
            if (table == null) return null;
            //属性是个数据表实体，直接获取
            return new Images(
                table.ID,
                table.Title,
                table.PicPath,
                table.InfoID,
                table.InfoType);
        }
        
        /// <summary>
        /// 把图片 数据表实体列表转换为图片 业务逻辑实体列表
        /// </summary>
        /// <returns>返回图片 业务逻辑实体列表</returns>
        public static List<Images> GetListFromDALTableList(List<ImagesTable> recordset)
        {
            // One entry per row, in the provider's order. An empty recordset gives an empty list,
            // and a null one throws in the foreach.
            List<Images> records=new List<Images>();
            foreach(ImagesTable record in recordset)
            {
                // A null row is added as a null entry.
                records.Add(GetFromDALTable(record));
            }
            return records;
        }        
    }
}
