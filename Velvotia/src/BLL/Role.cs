/*
 * Represents a role with a name, a description and a permission string, and wraps
 * DataProvider.Role with static insert, update, delete and lookup methods. Writes go to the
 * provider and then call PurgeCacheItems with the "Role" prefix, which every cache key built here
 * starts with. Reads check the cache first when RoleSettings enables it. Otherwise they query the
 * provider and convert each RoleTable through GetFromDALTable. Deletion is refused for a role that
 * a user still references and for ID 1.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using Velvotia.DAL;
using Velvotia.DAL.Table;

namespace Velvotia.BLL
{
    /// <summary>
    /// 角色业务逻辑类
    /// </summary>
    public class Role:Idcwest.Web.BizObject
    {
        #region Model Members
        /// <summary>
        /// Backing fields set by the constructor or copied from a RoleTable; GetNameById reads
        /// _roleName directly.
        /// </summary>
        private int _iD;
        private string _roleName;
        private string _roleDesc;
        private string _permession;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        public string RoleDesc
        {
            get { return _roleDesc; }
            set { _roleDesc = value; }
        }
        public string Permession
        {
            get { return _permession; }
            set { _permession = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The parameter order matches the RoleTable constructor used in Insert and Update, so
        /// GetFromDALTable passes the table's values through one to one.
        /// </summary>
        public Role(int iD, string roleName,string roleDesc,string permession)
        {
            this._iD = iD;
            this._roleName = roleName;
            this._roleDesc = roleDesc;
            this._permession = permession;
           
        }

        #endregion
        #region 缓存机制
        /// <summary>
        /// 获取配置节点
        /// </summary>
        protected static Velvotia.Config.RoleSettings Settings
        {
            get { return Velvotia.Common.GlobalsSettings.Role; }
        }

        /// <summary>
        /// 缓存数据
        /// </summary>
        /// <param name="key">缓存key</param>
        /// <param name="data">数据</param>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
            {
                // Same policy as in Callinrec: an absolute deadline CacheDuration seconds ahead
                // and no sliding renewal.
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
            }
        }


        #endregion

        #region 添加 删除 和更新方法

        /// <summary>
        /// 插入一个新实体
        /// </summary>
        public static int Insert(string roleName, string roleDesc, string permession)
        {

            // ID 0 stands for a row the provider is about to create, and the purge follows the
            // write.
            int result = DataProvider.Role.Insert(new RoleTable(0, roleName,roleDesc,permession));
            PurgeCacheItems("Role");
            return result;
        }


        /// <summary>
        /// 更新一个实体
        /// </summary>
        public static bool Update(int iD, string roleName, string roleDesc, string permession)
        {
            bool result = DataProvider.Role.Update(new RoleTable(iD, roleName,roleDesc,permession));
            PurgeCacheItems("Role");
            return result;
        }

        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <returns>是否操作成功</returns>
        public static bool Delete(int id)
        {
            // IsUsered runs first, so T_User is queried even for id 1. Either condition returns
            // false before the provider delete, and the cache is not purged. The provider's own
            // Delete repeats the in-use check.
            if (DataProvider.Role.IsUsered(id) || id==1)
                return false;


            bool result = DataProvider.Role.Delete(id);
            // Reached only when both checks pass; the purge happens whatever the delete returned.
            PurgeCacheItems("Role");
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
        /// <returns>Role[]</returns>
        public static List<Role> GetRoles(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<Role> result = null;
            // Each combination of condition, sort and page gets its own key. A null findExp
            // formats as empty and shares the key of "".
            string cachekey = string.Format("Role_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}",
                                             findExp, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[cachekey] != null)  //判断是否有启用缓存
            {
                result = (List<Role>)Cache[cachekey];    //从缓存读取
            }
            else
            {
                // Normalized after the key is built, so the provider never sees a null condition.
                if (findExp == null)
                    findExp = "";

                result = GetListFromDALTableList(
                            DataProvider.Role.GetRoles(findExp, sortExpression, startRowIndex, maximumRows));

                CacheData(cachekey, result);
            }

            return result;

        }

        /// <summary>
        /// 查询记录个数
        /// </summary>
        /// <param name="findExp">条件</param>
        /// <returns>整数</returns>
        public static int GetRolesCount(string findExp)
        {
            int result = 0;
            // A null findExp gives "Role_count_", the same key as an empty condition, and the cast
            // below needs a boxed int under it.
            string cachekey = "Role_count_" + findExp;
            //启用缓存的情况
            if (Settings.EnableCaching && Cache[cachekey] != null)
                result = (int)Cache[cachekey];
            else
            {
                if (findExp == null)
                    findExp = "";

                result = DataProvider.Role.GetRolesCount(findExp);
            }

            return result;
        }


        public static Role GetById(int id)
        {
            Role result = null;

            // The key is the prefix plus the decimal id, so id 3 gives "Role_byid3".
            string cachekey = "Role_byid" + id.ToString();

            if (Settings.EnableCaching && Cache[cachekey] != null)  //判断是否有启用缓存
                result = (Role)Cache[cachekey];
            else
                result = GetFromDALTable(DataProvider.Role.GetById(id));

            return result;
        }

        /// <summary>
        /// An unknown id makes GetById return null, and the name is then null too.
        /// </summary>
        public static string GetNameById(int id)
        {
            Role result = null;

            // This key differs from GetById's, and any entry found under it must itself be a Role
            // for the cast below to succeed.
            string cachekey = "Role_namebyid" + id.ToString();

            if (Settings.EnableCaching && Cache[cachekey] != null)  //判断是否有启用缓存
                result = (Role)Cache[cachekey];
            else
                result = GetById(id);

            return result == null ? null : result._roleName;
        }

        public static bool IsExist(string roleName)
        {
            // Not cached: every call asks the provider, so a role name inserted a moment earlier
            // is seen at once.
            return DataProvider.Role.IsExist(roleName);
        }


        #endregion

        #region 辅助方法
        /// <summary>
        /// 从DAL中的Table转换而来
        /// </summary>
        /// <param name="table">数据传输对象</param>
        /// <returns></returns>
        public static Role GetFromDALTable(RoleTable table)
        {
            // A null table, such as a GetById miss, gives a null Role.
            if (table == null) return null;

            return new Role(table.ID,table.RoleName ,table.RoleDesc,table.Permession);
        }

        //说明 读取集合
        public static List<Role> GetListFromDALTableList(List<RoleTable> recordset)
        {
            // An empty recordset gives an empty list, and a null one makes the foreach throw
            // NullReferenceException.
            List<Role> result = new List<Role>();

            foreach (RoleTable table in recordset)
            {
                result.Add(GetFromDALTable(table));
            }

            return result;
        }
        #endregion
    }
}
