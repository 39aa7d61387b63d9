/*
 * Defines the staff contract for T_Jjr: insert, update, delete by ID, paged search and count,
 * phone lookup by name, and a transfer that hands one member's agreements to another before
 * deleting that member. A concrete subclass such as SqlJjrProvider supplies the SQL. This base
 * sets connection and caching options from GlobalsSettings.Jjr and turns reader rows into JjrTable
 * objects for the subclass's queries. Instance creates the configured subclass once by reflection
 * and returns that same object to every later caller.
 */
namespace Velvotia.DAL.Provider
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using Velvotia.DAL.Table;
    using Velvotia.Common;

    public abstract class JjrProvider : Idcwest.Data.DataAccess
    {
        static JjrProvider()
        {

        }

        #region 构造函数 JjrProvider
        /// <summary>
        /// Runs before any subclass constructor body, so ConnectionString, EnableCaching and
        /// CacheDuration on the DataAccess base are already set when a subclass method opens a
        /// connection.
        /// </summary>
        public JjrProvider()
        {
            ConnectionString = GlobalsSettings.Jjr.ConnectionString;
            base.EnableCaching = GlobalsSettings.Jjr.EnableCaching;
            base.CacheDuration = GlobalsSettings.Jjr.CacheDuration;
        }
        #endregion

        #region 返回实例对象 Instance
        /// <summary>
        /// Holds the one provider created by Instance; it stays null until Instance is first read.
        /// </summary>
        private static JjrProvider _instance = null;
        public static JjrProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Type.GetType returns null for a ProviderType name it cannot resolve, and
                    // CreateInstance then throws ArgumentNullException. A type that doesn't derive
                    // from JjrProvider fails the cast with InvalidCastException. The type also
                    // needs a public parameterless constructor.
                    _instance = (JjrProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Jjr.ProviderType));
                }
                return _instance;
            }
        }
        #endregion

        #region 方法 Insert
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="table">泛型对像</param>
        /// <returns>返回影响行数</returns>
        public abstract int Insert(JjrTable table);
        #endregion

        #region 方法 Update
        /// <summary>
        /// 更新表T_Jjr数据
        /// </summary>
        /// <param name="table">泛型对像</param>
        /// <returns>执行成功返回True,否则返回False</returns>
        public abstract bool Update(JjrTable table);
        #endregion

        #region 方法 Delete
        /// <summary>
        /// 删除表T_Jjr数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public abstract bool Delete(int id);
        #endregion

        #region 方法 DelAndToName
        /// <summary>
        /// 将此职员的所有合同转为新职员，然后再删除此职员
        /// </summary>
        /// <param name="jjrname">要删除的职员名</param>
        /// <param name="tojjrname">接收合同的职员名</param>
        /// <returns>True/False</returns>
        public abstract bool DelAndToName(string jjrname, string tojjrname);
        #endregion

        #region 方法 GetJjrs
        /// <summary>
        /// 根据条件查找表T_Jjr数据
        /// </summary>
        /// <param name="findExp">查找表达式</param>
        /// <param name="sortExpression">排序方式</param>
        /// <param name="startRowIndex">开始行索引</param>
        /// <param name="maximumRows">最大行数</param>
        /// <returns>泛型数据集合</returns>
        public abstract List<JjrTable> GetJjrs(string findExp, string sortExpression, int startRowIndex, int maximumRows);
        #endregion

        #region 方法 GetJjrsCount
        /// <summary>
        /// 得到表T_Jjr行总数
        /// </summary>
        /// <returns>记录总数</returns>
        public abstract int GetJjrsCount(string findExp);
        #endregion

        #region 方法 GetFromReader
        /// <summary>
        /// 转换IDataReader为JjrTable对像
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>数据对像</returns>
        protected virtual JjrTable GetFromReader(IDataReader reader)
        {
            // Expects the columns ID, jjrname and jjrtel. The direct int cast throws if ID is
            // DBNull, while ToString turns a DBNull name or phone into an empty string.
            return new JjrTable(
                (int)reader["ID"],
                reader["jjrname"].ToString(),
                reader["jjrtel"].ToString()
            );
        }
        #endregion

        #region 方法 GetById
        /// <summary>
        /// 检索表T_Jjr一条记录
        /// </summary>
        /// <returns>数据对像</returns>
        public abstract JjrTable GetById(int id);
        #endregion

        #region 方法 GetListFromReader
        /// <summary>
        /// 转换IDataReader为泛型JjrTable列表
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>泛型数据集合</returns>
        protected virtual List<JjrTable> GetListFromReader(IDataReader reader)
        {
            List<JjrTable> items = new List<JjrTable>();
            // Reads to the end of the current result set; when there are no rows the result is an
            // empty list, never null.
            while (reader.Read())
            {
                items.Add(GetFromReader(reader));
            }
            return items;
        }
        #endregion

        #region 方法 GetTelByJjrName
        /// <summary>
        /// 根据职员名得到此职员电话
        /// </summary>
        /// <param name="jjrname">职员名</param>
        public abstract string GetTelByJjrName(string jjrname);
        #endregion
    }
}
