/*
 * Business-layer entity for notify records that also acts as their static gateway. The static
 * methods call Velvotia.DAL.DataProvider.Notify, turn each returned NotifyTable into a Notify, and
 * keep query results in the shared Cache when the Notify settings allow it. Reads build a key from
 * their arguments and check the cache first. Writes go straight to the provider and then call
 * PurgeCacheItems with "Notify". Every key built here starts with that same prefix, so keys and
 * purge must stay in step when either changes.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Velvotia.BLL
{
    public class Notify : Idcwest.Web.BizObject
    {

        //主键，标识列
        private int _iD;

        private string _userid;

        private string _content;

        private DateTime _adddate;
        /// <summary>
        /// 主键，标识列
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public string Userid
        {
            get { return _userid; }
            set { _userid = value; }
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

        public Notify(int iD, string userid, string content, DateTime adddate)
        {
            _iD = iD;
            _userid = userid;
            _content = content;
            _adddate = adddate;
        }

        /// <summary>
        /// Read anew on each access rather than stored in this class.
        /// </summary>
        protected static Velvotia.Config.NotifySettings Settings
        {
            get { return Velvotia.Common.GlobalsSettings.Notify; }
        }
        /// <summary>
        /// Stores data with an absolute expiry of now plus CacheDuration seconds and a zero sliding
        /// window. Nothing is stored when caching is off or data is null.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
        }

        #region 添加
        /// <summary>
        /// 添加新纪录
        /// </summary>
        public static int Insert(string userid, string content, DateTime adddate)
        {
            // ID is passed as 0 because a new record has no key yet; the other three values go
            // through unchanged.
            int res = Velvotia.DAL.DataProvider.Notify.Insert(new DAL.Table.NotifyTable(0,userid, content, adddate));
            // Runs only after the provider call returns, so an exception from the insert leaves
            // the cache untouched.
            PurgeCacheItems("Notify"); return res;
        }
        #endregion

        #region 更新

        public static bool Update(int iD, string userid, string content, DateTime adddate)
        {
            // The purge runs even when the provider reports false, for example when no row had
            // that ID.
            bool res = Velvotia.DAL.DataProvider.Notify.Update(new DAL.Table.NotifyTable(iD, userid, content, adddate)); PurgeCacheItems("Notify"); return res;
        }

        #endregion

        #region 删除
        public static bool Delete(int id)
        {
            bool res = Velvotia.DAL.DataProvider.Notify.Delete(id); PurgeCacheItems("Notify"); return res;
        }
        #endregion

        #region
        /// <summary>
        /// 查询表中所有纪录
        /// </summary>
        public static List<Notify> GetNotifys(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Notify> list = null;
            //查询的缓存名字，利用不同的查询条件，排序字段，index分页索引命名
            string key = string.Format("Notify_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);
            // The key is built before findExp is normalized, and string.Format writes null as
            // empty text, so null and "" share one entry. For example, ("", "ID DESC", 0, 10)
            // gives Notify_findExp_sortExpID DESC_startRowIndex0_maximumRows10.
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<Notify>)Cache[key];
            }
            else
            {
                // The provider always receives "" rather than null.
                if (findExp == null)
                {
                    findExp = "";
                }
                list = GetListFromDALTableList(Velvotia.DAL.DataProvider.Notify.GetNotifys(findExp, sortExpression, startRowIndex, maximumRows));
                // An empty list is non-null, so it is cached like any other result.
                CacheData(key, list);
            }

            return list;
        }
        /// <summary>
        /// 获取表中纪录数目
        /// </summary>
        public static int GetNotifysCount(string findExp)
        {
            int count = 0;
            // On a hit the cached value is unboxed as int. On a miss the provider's count is
            // returned directly.
            string key = "Notify_count_" + findExp;
            if (Settings.EnableCaching && Cache[key] != null)
                count = (int)Cache[key];
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }
                count = Velvotia.DAL.DataProvider.Notify.GetNotifysCount(findExp);
            }
            return count;
        }

        public static List<Notify> GetNumNotify(string findExp, int num)
        {

            List<Notify> list = null;
            // This key has a different shape from GetNotifys, so the same findExp in both methods
            // never shares an entry.
            string key = string.Format("Notify_findExp{0}_num{1}", findExp, num);
            if (Settings.EnableCaching && Cache[key] != null)
            {
                list = (List<Notify>)Cache[key];
            }
            else
            {
                if (findExp == null)
                {
                    findExp = "";
                }
                list = GetListFromDALTableList(Velvotia.DAL.DataProvider.Notify.GetNumNotify(findExp, num));
                CacheData(key, list);
            }

            return list;

        }
        #endregion

        #region 查询单个资源实体

        public static Notify GetById(int id)
        {
            Notify item = null;
            // For example, id 42 gives Notify_byid42. A provider result of null comes back as null
            // through GetFromDALTable.
            string key = "Notify_byid" + id.ToString();
            if (Settings.EnableCaching && Cache[key] != null)
                item = (Notify)Cache[key];
            else
                item = GetFromDALTable(Velvotia.DAL.DataProvider.Notify.GetById(id));
            return item;

        }
        #endregion

        // 将DAL中的表转化为BLL中的实体Notify
        #region
        public static Notify GetFromDALTable(Velvotia.DAL.Table.NotifyTable table)
        {
            // A missing row becomes null instead of an entity.
            if (table == null) return null;
            return new Notify(table.ID, table.Userid, table.Content, table.Adddate);
        }
        public static List<Notify> GetListFromDALTableList(List<Velvotia.DAL.Table.NotifyTable> recordset)
        {
            List<Notify> list = new List<Notify>();
            // The provider's order is kept. A null recordset throws NullReferenceException in the
            // foreach, and an empty one gives an empty list.
            foreach (Velvotia.DAL.Table.NotifyTable item in recordset)
            {
                list.Add(GetFromDALTable(item));
            }
            return list;
        }
        #endregion

    }
}
