/*
 * Declares the data-access contract for records that carry an ID, a user id, text content, a
 * department id and a record time. Instance creates the subclass named in
 * GlobalsSettings.Userrec.ProviderType by reflection on first use and keeps it in a static field.
 * The constructor copies connection and caching settings from the same node. Subclasses implement
 * the abstract writes and paged queries, and they map rows through GetFromReader and
 * GetListFromReader.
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
    /// <summary>
    /// 值班内勤工作记录表数据访问层
    /// </summary>
    public abstract class UserrecProvider : DataAccess
    {
        #region Private Fields
        //定义数据访问层对象 静态成员变量
        private static UserrecProvider _instance = null;
        #endregion

        #region Public Properties
        /// <summary>
        /// 静态实例化当前数据访问层对象
        /// </summary>
        public static UserrecProvider Instance
        {
            get
            {
                // An unresolvable type name makes Type.GetType return null, so
                // Activator.CreateInstance throws ArgumentNullException. A type that is not a
                // UserrecProvider fails the cast.
                if (_instance == null)
                    _instance = (UserrecProvider)Activator.CreateInstance(
                        Type.GetType(Velvotia.Common.GlobalsSettings.Userrec.ProviderType));
                return _instance;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// 构造器函数
        /// </summary>
        public UserrecProvider()
        {

            // This is the public parameterless constructor that Activator.CreateInstance(Type)
            // requires. It takes everything from the Userrec settings node.
            this.ConnectionString = Velvotia.Common.GlobalsSettings.Userrec.ConnectionString;
            this.EnableCaching = Velvotia.Common.GlobalsSettings.Userrec.EnableCaching;
            this.CacheDuration = Velvotia.Common.GlobalsSettings.Userrec.CacheDuration;
        }
        #endregion

        #region Insert Update Delete
        /// <summary>
        /// 插入一个UserrecTable
        /// </summary>
        /// <param name="table">UserrecTable对象</param>
        /// <returns></returns>
        public abstract int Insert(UserrecTable table);



        /// <summary>
        /// 更新一个UserrecTable
        /// </summary>
        /// <returns></returns>
        public abstract bool Update(UserrecTable table);

        /// <summary>
        /// 删除一个指定的Id的UserrecTable
        /// </summary>
        /// <returns></returns>
        public abstract bool Delete(int id);
        #endregion

        #region Getting Methods
        /// <summary>
        /// 取得表列表
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">起始行索引</param>
        /// <param name="maximumRows">最大行数</param>
        /// <returns>UserrecTable数组</returns>
        public abstract List<UserrecTable> GetUserrecs(string findExp, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// The department id takes the place of GetUserrecs' free-form condition, with the same
        /// sort and paging arguments.
        /// </summary>
        public abstract List<UserrecTable> GetUserrecsByDeptID(int deptId, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// The user id takes the place of the condition, with the same sort and paging arguments as
        /// the other list queries.
        /// </summary>
        public abstract List<UserrecTable> GetUserrecsByUserID(int userId, string sortExpression, int startRowIndex, int maximumRows);
        /// <summary>
        /// 查询记录数
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>结果数</returns>
        public abstract int GetUserrecsCount(string findExp);

        /// <summary>
        /// 根据ID取得相应记录
        /// </summary>
        /// <param name="id">记录id</param>
        /// <returns>UserrecTable</returns>
        public abstract UserrecTable GetById(int id);
        #endregion

        #region GetFromReader 和 GetListFromReader
        /// <summary>
        /// 从DataReader填充对象
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual UserrecTable GetFromReader(IDataReader reader)
        {
            // UserID, DeptID and Rectime are unboxed directly, so a DBNull in any of them throws
            // InvalidCastException. Only Content tolerates DBNull, which becomes an empty string.
            // Arguments go in the order ID, UserID, Content, DeptID, Rectime.
            return new UserrecTable((int)reader["ID"],(int)reader["UserID"],reader["Content"].ToString(),(int)reader["DeptID"],(DateTime)reader["Rectime"]);
        }
        /// <summary>
        /// 从Reader填充到对象数组对象
        /// </summary>
        protected virtual List<UserrecTable> GetListFromReader(IDataReader reader)
        {
            List<UserrecTable> recordset = new List<UserrecTable>();
            // Consumes the reader to its end, so an empty result yields an empty list.
            while (reader.Read())
            {
                recordset.Add(GetFromReader(reader));
            }

            return recordset;
        }
        #endregion
    }
}
