/*
 * Holds one incoming-call record and exposes static methods that wrap DataProvider.Callinrec with
 * an optional cache. The record carries a client name, phone, sex, call type, department and time.
 * Each write goes to the provider first and then calls PurgeCacheItems with the "Callinrec"
 * prefix, which every cache key built here starts with. Reads build a key from their arguments and
 * return the cached value when caching is enabled and an entry exists. Otherwise they query the
 * provider and turn each CallinrecTable into a Callinrec through GetFromDALTable. Whether caching
 * is on, and for how long entries live, comes from the CallinrecSettings returned by Settings.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Collections.Generic;
using Velvotia.DAL;
using Velvotia.DAL.Table;

namespace Velvotia.BLL
{
    /// <summary>
    /// 来电记录业务逻辑类
    /// </summary>
    public class Callinrec:Idcwest.Web.BizObject
    {
        #region Model Members
        /// <summary>
        /// Backing fields for the properties below; the constructor sets all of them together, and
        /// GetFromDALTable fills them from a CallinrecTable.
        /// </summary>
        private int _iD;

        private int _deptId;
        private string _clientName;
        private string _phone;
        private string _sex;
        private string _callintype;

        private DateTime _callintime;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        
        /// <summary>
        /// 部门Id
        /// </summary>
        public int DeptID
        {
            get { return _deptId; }
            set { _deptId = value; }
        }
        /// <summary>
        /// 客户姓名
        /// </summary>
        public string ClientName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }
        /// <summary>
        /// 客户电话
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        /// <summary>
        /// 客户性别
        /// </summary>
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }


        /// <summary>
        /// 呼入类型
        /// </summary>
        public string Callintype
        {
            get { return _callintype; }
            set { _callintype = value; }
        }
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Callintime
        {
            get { return _callintime; }
            set { _callintime = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The parameter order differs from the field order, because callintype comes before
        /// deptId. Positional callers such as GetFromDALTable must pass DeptID sixth.
        /// </summary>
        public Callinrec(int iD,string clientName, string phone,string sex,string callintype,int deptId, DateTime callintime)
        {
            this._iD = iD;
            this._clientName = clientName;
            this._phone = phone;
            this._sex = sex;
            this._deptId = deptId;
            this._callintype = callintype;
            this._callintime = callintime;
            
          
        }
        #endregion

        #region 缓存机制
        /// <summary>
        /// 获取配置节点
        /// </summary>
        protected static Velvotia.Config.CallinrecSettings Settings
        {
            // Evaluated on each access, and nothing is stored in this class, so every caching
            // decision uses whatever GlobalsSettings.Callinrec holds at that moment.
            get { return Velvotia.Common.GlobalsSettings.Callinrec; }
        }

        /// <summary>
        /// 缓存数据
        /// </summary>
        /// <param name="key">缓存key</param>
        /// <param name="data">数据</param>
        protected static void CacheData(string key, object data)
        {
            // Null data is never stored, which keeps the `Cache[key] != null` checks in the
            // readers meaningful: a missing entry sends the read back to the provider.
            if (Settings.EnableCaching && data != null)
            {
                // Sets an absolute expiry CacheDuration seconds from now, and TimeSpan.Zero means
                // no sliding renewal. For example, a CacheDuration of 300 drops the entry five
                // minutes after insertion, however often it is read.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }


        #endregion

        #region Insert Update Delete
        /// <summary>
        /// 插入一个新实体
        /// </summary>
        public static int Insert(string clientName,string phone,string sex,string callintype,int deptId, DateTime callintime)
        {
            
            // ID 0 is passed because the row does not exist yet; the value returned is whatever
            // the provider's Insert gives back.
            int result = DataProvider.Callinrec.Insert(new CallinrecTable(0, clientName, phone, sex, callintype, deptId, callintime));
            // Called after the provider write with the prefix that every cache key in this class
            // begins with.
            PurgeCacheItems("Callinrec");
            return result;
        }
        /// <summary>
        /// 更新一个实体
        /// </summary>
        public static bool Update(int iD,string clientName, string phone, string sex, string callintype, int deptId, DateTime callintime)
        {
            // The existing ID travels in the table so the provider can locate the row. The purge
            // below runs whatever the result.
            bool result = DataProvider.Callinrec.Update(new CallinrecTable(iD, clientName, phone, sex, callintype, deptId, callintime));
            PurgeCacheItems("Callinrec");
            return result;
        }
        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <returns>是否操作成功</returns>
        public static bool Delete(int id)
        {
            // The cache is purged whether or not the delete succeeded.
            bool result = DataProvider.Callinrec.Delete(id);
            PurgeCacheItems("Callinrec");
            return result;
        }
        #endregion

        #region Getting Methods
        /// <summary>
        /// 获取记录集合
        /// </summary>
        /// <param name="findExp">查寻条件</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">起始索引</param>
        /// <param name="maximumRows">结束索引</param>
        /// <returns>Callinrec[]</returns>
        public static List<Callinrec> GetCallinrecs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Callinrec> result = null;
            // The key embeds all four arguments, so each condition, sort and page is cached
            // separately. For example, findExp "x", sort "ID", start 0 and max 10 give
            // "Callinrec_findExpx_sortExpID_startRowIndex0_maximumRows10". A null findExp formats
            // as empty, so it shares the key of "".
            string cachekey = string.Format("Callinrec_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}",
                                             findExp, sortExpression, startRowIndex, maximumRows);
            // The cast below relies on the entry under this key having been stored by CacheData in
            // this same method as a List<Callinrec>.
            if (Settings.EnableCaching && Cache[cachekey] != null)  //判断是否有启用缓存
            {
                result = (List<Callinrec>)Cache[cachekey];    //从缓存读取
            }
            else
            {
                // Normalized only after the key is built, so the provider receives "" instead of
                // null.
                if (findExp == null)
                    findExp = "";

                result = GetListFromDALTableList(
                            DataProvider.Callinrec.GetCallinrecs(findExp, sortExpression, startRowIndex, maximumRows));

                // An empty list is not null, so it is cached too; only a null result is skipped.
                CacheData(cachekey, result);
            }

            return result;

        }
        /// <summary>
        /// 获取记录集合
        /// </summary>
        /// <param name="deptId">部门Id</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">起始索引</param>
        /// <param name="maximumRows">结束索引</param>
        /// <returns>Callinrec[]</returns>
        public static List<Callinrec> GetCallinrecsByDeptID(int deptId, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Callinrec> result = null;
            // Uses a key prefix distinct from GetCallinrecs, so the deptId 0 result is cached
            // separately from an identical unfiltered GetCallinrecs page.
            string cachekey = string.Format("Callinrec_deptId{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}",
                                             deptId, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[cachekey] != null)  //判断是否有启用缓存
            {
                result = (List<Callinrec>)Cache[cachekey];    //从缓存读取
            }
            else
            {
                // deptId 0 means no department filter, so it falls back to the unfiltered query
                // with an empty condition.
                if (deptId == 0)
                {
                    result = GetListFromDALTableList(
                           DataProvider.Callinrec.GetCallinrecs("", sortExpression, startRowIndex, maximumRows));
                }
                else 
                {
                    result = GetListFromDALTableList(
                             DataProvider.Callinrec.GetCallinrecsByDeptID(deptId, sortExpression, startRowIndex, maximumRows));
                }
                

                    CacheData(cachekey, result);
             }
            
                return result;

        }
        /// <summary>
        /// 查询记录个数
        /// </summary>
        /// <param name="findExp">条件</param>
        /// <returns>整数</returns>
        public static int GetCallinrecsCount(string findExp)
        {
            int result = 0;
            // A null findExp yields "Callinrec_count_", the same key as an empty condition.
            string cachekey = "Callinrec_count_" + findExp;
            //启用缓存的情况
            if (Settings.EnableCaching && Cache[cachekey] != null)
                result = (int)Cache[cachekey];
            else
            {
                if (findExp == null)
                    findExp = "";

                // On a miss, the count comes straight from the provider with the normalized
                // condition.
                result = DataProvider.Callinrec.GetCallinrecsCount(findExp);
            }

            return result;
        }
        /// <summary>
        /// 根据ID取得相应记录
        /// </summary>
        /// <param name="id">记录Id</param>
        /// <returns></returns>
        public static Callinrec GetById(int id)
        {
            Callinrec result = null;

            // The key is the prefix plus the decimal id, so id 42 gives "Callinrec_byid42".
            string cachekey = "Callinrec_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[cachekey] != null)  //判断是否有启用缓存
                result = (Callinrec)Cache[cachekey];
            else
                result = GetFromDALTable(DataProvider.Callinrec.GetById(id));

            return result;
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 从DAL中的Table转换而来
        /// </summary>
        /// <param name="table">数据传输对象</param>
        /// <returns></returns>
        public static Callinrec GetFromDALTable(CallinrecTable table)
        {
            // Null in, null out: a provider that returns no table for an id surfaces here as a
            // null Callinrec.
            if (table == null) return null;

            // Arguments follow the constructor order, with Callintype before DeptID.
            return new Callinrec(table.ID, table.ClientName, table.Phone, table.Sex, table.Callintype, table.DeptID, table.Callintime);
        }

        //说明 读取集合
        public static List<Callinrec> GetListFromDALTableList(List<CallinrecTable> recordset)
        {
            // Always builds a new list. An empty recordset gives an empty list, while a null
            // recordset makes the foreach throw NullReferenceException.
            List<Callinrec> result = new List<Callinrec>();

            foreach (CallinrecTable table in recordset)
            {
                // A null element in the recordset becomes a null entry, since GetFromDALTable maps
                // null to null.
                result.Add(GetFromDALTable(table));
            }

            return result;
        }
        #endregion

    } //class Callinrec

}
