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
    /// 公共麋信 Business Object: The PublicInfo BO is mapped directly to the PublicInfo database table.
    /// This class exposes the basic CRUD (Create, Read, Update, Delete) methods.
    /// </summary>
    public class PublicInfo : BizObject
    {
        /// <summary>Constructor.</summary>
        /// <param name="iD">ID.</param>
        /// <param name="userid">发布人.</param>
        /// <param name="content">麋信内容.</param>
        /// <param name="adddate">添加时间.</param>
        public PublicInfo(int iD, string userid, string content, DateTime adddate)
        {
            // Userid is a string in this record. The constructor order (id, userid, content,
            // adddate) must match PublicInfoTable and GetFromDALTable.
            _iD = iD;
            _userid = userid;
            _content = content;
            _adddate = adddate;
        }

        private int _iD;
        /// <summary>ID</summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        private string _userid;
        /// <summary>发布人</summary>
        public string Userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private string _content;
        /// <summary>麋信内容</summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private DateTime _adddate;
        /// <summary>添加时间</summary>
        public DateTime Adddate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }

        /// <summary>
        /// Settings mapped from the Configs file.
        /// </summary>
        protected static PublicInfoSettings Settings
        {
            get { return GlobalsSettings.PublicInfo; }
        }

        /// <summary>
        /// Caches object by specified data source.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="data">The data to cache.</param>
        protected static void CacheData(string key, object data)
        {
            // Nothing is stored when caching is off or the value is null.
            if (Settings.EnableCaching && data != null)
            {
                // Expiry is absolute, CacheDuration seconds from insertion, with no sliding
                // window.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Inserts a PublicInfo record.
        /// </summary>
        public static int Insert(string userid, string content, DateTime adddate)
        {
            // ID 0 is passed for a new row, and the ID the provider reports is returned.
            int id = DataProvider.PublicInfo.Insert(new PublicInfoTable(0, userid, content, adddate));
            // Every key built in this class, including the count and num keys, starts with
            // "PublicInfo", so one purge after the write covers them all. If the provider throws,
            // the purge is skipped.
            PurgeCacheItems("PublicInfo");

            return id;
        }

        /// <summary>
        /// Updates a PublicInfo record.
        /// </summary>
        public static bool Update(int iD, string userid, string content, DateTime adddate)
        {
            bool result = DataProvider.PublicInfo.Update(new PublicInfoTable(iD, userid, content, adddate));
            PurgeCacheItems("PublicInfo");

            return result;
        }

        /// <summary>
        /// Deletes a PublicInfo record.
        /// </summary>
        public static bool Delete(int id)
        {
            bool result = DataProvider.PublicInfo.Delete(id);
            PurgeCacheItems("PublicInfo");

            return result;
        }

        /// <summary>
        /// Gets a page of PublicInfo records.
        /// </summary>
        public static List<PublicInfo> GetPublicInfos(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<PublicInfo> list = null;

            // A null findExp formats as empty text, so null and "" share a key. Example: findExp
            // "", sort "Adddate DESC", start 0, max 5 gives "PublicInfo_findExp_sortExpAdddate
            // DESC_startRowIndex0_maximumRows5".
            string cacheKey = string.Format("PublicInfo_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<PublicInfo>)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                list = GetListFromDALTableList(DataProvider.PublicInfo.GetPublicInfos(findExp, sortExpression, startRowIndex, maximumRows));
                CacheData(cacheKey, list);
            }

            return list;
        }

        /// <summary>
        /// Gets a count of PublicInfo records.
        /// </summary>
        public static int GetPublicInfosCount(string findExp)
        {
            int count = 0;

            // Concatenating a null findExp gives the same key as "".
            string cacheKey = "PublicInfo_count_" + findExp;

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                // The entry must hold a boxed int, or the cast throws.
                count = (int)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                count = DataProvider.PublicInfo.GetPublicInfosCount(findExp);
            }

            return count;
        }

        /// <summary>
        /// Gets a page of PublicInfo records.
        /// </summary>
        public static List<PublicInfo> GetNumPublicInfo(string findExp, int num)
        {
            List<PublicInfo> list = null;
            // This key has no paging or sort part, only findExp and num. For example, num 5 and
            // findExp "" give "PublicInfo_findExp_num5".
            string cacheKey = string.Format("PublicInfo_findExp{0}_num{1}", findExp, num);
            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                list = (List<PublicInfo>)Cache[cacheKey];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }

                list = GetListFromDALTableList(DataProvider.PublicInfo.GetNumPublicInfo(findExp, num));
                CacheData(cacheKey, list);
            }
            return list;
        }
        /// <summary>
        /// Gets a PublicInfo record.
        /// </summary>
        public static PublicInfo GetById(int id)
        {
            PublicInfo publicInfo = null;

            string cacheKey = "PublicInfo_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[cacheKey] != null)
            {
                publicInfo = (PublicInfo)Cache[cacheKey];
            }
            else
            {
                publicInfo = GetFromDALTable(DataProvider.PublicInfo.GetById(id));
            }

            return publicInfo;
        }
        /// <summary>
        /// Returns a PublicInfo object filled with the data taken from the input PublicInfoTable.
        /// </summary>
        /// <param name="table">PublicInfoTable that represents the record to fetch.</param>
        /// <returns>PublicInfo that represents the requested record.</returns>
        public static PublicInfo GetFromDALTable(PublicInfoTable table)
        {
            // A missing row yields null, so GetById can return null.
            if (table == null)
            {
                return null;
            }

            return new PublicInfo(table.ID, table.Userid, table.Content, table.Adddate);
        }

        /// <summary>
        /// Returns a collection of PublicInfo objects filled with data taken from the input recordset.
        /// </summary>
        public static List<PublicInfo> GetListFromDALTableList(List<PublicInfoTable> recordset)
        {
            List<PublicInfo> publicInfos = new List<PublicInfo>();

            // Row order from the provider is kept, and a null recordset throws in the foreach.
            foreach (PublicInfoTable table in recordset)
            {
                publicInfos.Add(GetFromDALTable(table));
            }

            return publicInfos;
        }
    }
}
