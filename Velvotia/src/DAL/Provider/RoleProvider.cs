/*
 * Declares the data-access contract for roles and keeps a lazily created provider chosen by
 * configuration. Instance reads a type name from GlobalsSettings.Role.ProviderType, creates that
 * type by reflection on first access and keeps it in a static field. The base constructor copies
 * the connection string and caching settings from the same settings node. Concrete subclasses
 * implement the abstract operations and reuse GetFromReader and GetListFromReader to turn rows
 * into RoleTable objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Common;

using Idcwest.Data;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
    public abstract class RoleProvider:DataAccess{
        
        /// <summary>
        /// Holds the first instance created by Instance, and later calls return that same object.
        /// </summary>
        private static RoleProvider _instance=null;

        #region 静态方法 Instance
        /// <summary>
        /// 静态实例化当前数据访问层对象
        /// </summary>
        public static RoleProvider Instance
        {
            get
            {
                // Type.GetType returns null for a name it cannot resolve, and
                // Activator.CreateInstance then throws ArgumentNullException. A resolved type that
                // is not a RoleProvider fails the cast with InvalidCastException.
                if (_instance == null)
                    _instance = (RoleProvider) System.Activator.CreateInstance(
                        System.Type.GetType(Common.GlobalsSettings.Role.ProviderType));
                return _instance;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public RoleProvider()
        {
            //设置共用属性
            this.ConnectionString = Common.GlobalsSettings.Role.ConnectionString;
            // Activator.CreateInstance(Type) needs a public parameterless constructor, so every
            // subclass picks up these Role settings without taking arguments.
            this.EnableCaching = Common.GlobalsSettings.Role.EnableCaching;
            this.CacheDuration = Common.GlobalsSettings.Role.CacheDuration;
        }
        #endregion

        #region CURD Methods
        /// <summary>
        /// 插入一个Table
        /// </summary>
        /// <param name="table">Table对象</param>
        /// <returns></returns>
        public abstract int Insert(RoleTable table);

        /// <summary>
        /// 更新一个Table
        /// </summary>
        /// <returns></returns>
        public abstract bool Update(RoleTable table);

        /// <summary>
        /// 删除一个指定的Id的Table
        /// </summary>
        /// <returns></returns>
        public abstract bool Delete(int id);

        /// <summary>
        /// 取得表列表
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">起始行索引</param>
        /// <param name="maximumRows">最大行数</param>
        /// <returns>RoleTable列表</returns>
        public abstract List<RoleTable> GetRoles(string findExp, string sortExpression, int startRowIndex, int maximumRows);


        /// <summary>
        /// 查询记录数
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>结果数</returns>
        public abstract int GetRolesCount(string findExp);

        /// <summary>
        /// 根据ID取得相应记录
        /// </summary>
        /// <param name="id">记录id</param>
        /// <returns>RoleTable</returns>
        public abstract RoleTable GetById(int id);

        /// <summary>
        /// 判断角色是否存在
        /// </summary>
        /// <param name="roleName">角色名</param>
        /// <returns>是否存在</returns>
        public abstract bool IsExist(string roleName);

        /// <summary>
        /// 判断角色是否已被用户使用
        /// </summary>
        /// <param name="id">角色Id</param>
        /// <returns>是否已使用</returns>
        public abstract bool IsUsered(int id);
        #endregion
        #region GetFromReader 和 GetListFromReader
        protected virtual RoleTable GetFromReader(IDataReader reader)
        {
            // Columns are read by name. ID must come back as an int, or the unboxing cast throws,
            // while a DBNull text column becomes an empty string through ToString.
            return new RoleTable((int)reader["ID"],
                                          reader["RoleName"].ToString(),
                                          reader["RoleDesc"].ToString(),                                         
                                          reader["Permession"].ToString());
        }

        protected virtual List<RoleTable> GetListFromReader(IDataReader reader)
        {
            List<RoleTable> recordset = new List<RoleTable>();
            // Reads until Read returns false, so the list holds every remaining row in reader
            // order, and an empty result gives an empty list.
            while (reader.Read())
            {
                recordset.Add(GetFromReader(reader));
            }
         
            return recordset;
        }
        #endregion

    }
}
