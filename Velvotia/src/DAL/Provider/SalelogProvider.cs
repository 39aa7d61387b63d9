/*
 * Defines the contract for T_Salelog records: insert, update, delete by ID, paged search with
 * count, and lookup by ID. Log rows refer to a house sale through Salseid. The row mapper here
 * also expects that house's Area, Address, Linkman and Bphone, so every query a subclass feeds
 * into it must return those columns, as SqlSalelogProvider's joins with T_Housesale do. Settings
 * come from GlobalsSettings.Salelog, and Instance builds the configured subclass once and reuses
 * it.
 */
namespace Velvotia.DAL.Provider
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using Velvotia.DAL.Table;
    using Velvotia.Common;

    public abstract class SalelogProvider : Idcwest.Data.DataAccess
    {
        static SalelogProvider()
        {

        }

        #region 构造函数 SalelogProvider
        public SalelogProvider()
        {
            // Copies the connection and caching settings before any subclass constructor body
            // runs, so every subclass method sees them.
            ConnectionString = GlobalsSettings.Salelog.ConnectionString;
            base.EnableCaching = GlobalsSettings.Salelog.EnableCaching;
            base.CacheDuration = GlobalsSettings.Salelog.CacheDuration;
        }
        #endregion

        #region 返回实例对象 Instance
        /// <summary>
        /// Set once by Instance and then returned on every later read.
        /// </summary>
        private static SalelogProvider _instance = null;
        public static SalelogProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The ProviderType string must name a loadable type that derives from
                    // SalelogProvider and has a public parameterless constructor; otherwise
                    // CreateInstance or the cast throws.
                    _instance = (SalelogProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Salelog.ProviderType));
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
        public abstract int Insert(SalelogTable table);
        #endregion

        #region 方法 Update
        /// <summary>
        /// 更新表T_Salelog数据
        /// </summary>
        /// <param name="table">泛型对像</param>
        /// <returns>执行成功返回True,否则返回False</returns>
        public abstract bool Update(SalelogTable table);
        #endregion

        #region 方法 Delete
        /// <summary>
        /// 删除表T_Salelog数据
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns>执行成功返回True,否则返回False</returns>
        public abstract bool Delete(int id);
        #endregion

        #region 方法 GetSalelogs
        /// <summary>
        /// 根据条件查找表T_Salelog数据
        /// </summary>
        /// <param name="findExp">查找表达式</param>
        /// <param name="sortExpression">排序方式</param>
        /// <param name="startRowIndex">开始行索引</param>
        /// <param name="maximumRows">最大行数</param>
        /// <returns>泛型数据集合</returns>
        public abstract List<SalelogTable> GetSalelogs(string findExp, string sortExpression, int startRowIndex, int maximumRows);
        #endregion

        #region 方法 GetSalelogsCount
        /// <summary>
        /// 得到表T_Salelog行总数
        /// </summary>
        /// <returns>记录总数</returns>
        public abstract int GetSalelogsCount(string findExp);
        #endregion

        #region 方法 GetFromReader
        /// <summary>
        /// 转换IDataReader为SalelogTable对像
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>数据对像</returns>
        protected virtual SalelogTable GetFromReader(IDataReader reader)
        {
            // ID, Userid, Tyuserid, Salseid and Adddate are cast directly, so a DBNull in any of
            // them throws InvalidCastException. The four house columns go through ToString, which
            // maps DBNull to an empty string, so a log row whose house is missing still loads with
            // blank house fields.
            return new SalelogTable(
                (int)reader["ID"],
                (int)reader["Userid"],
                (int)reader["Tyuserid"],
                (int)reader["Salseid"],
                (DateTime)reader["Adddate"],
                reader["Area"].ToString(),
                reader["Address"].ToString(),
                reader["Linkman"].ToString(),
                reader["Bphone"].ToString()
            );
        }
        #endregion

        #region 方法 GetById
        /// <summary>
        /// 检索表T_Salelog一条记录
        /// </summary>
        /// <returns>数据对像</returns>
        public abstract SalelogTable GetById(int id);
        #endregion

        #region 方法 GetListFromReader
        /// <summary>
        /// 转换IDataReader为泛型SalelogTable列表
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>泛型数据集合</returns>
        protected virtual List<SalelogTable> GetListFromReader(IDataReader reader)
        {
            List<SalelogTable> items = new List<SalelogTable>();
            // Collects every row of the current result set; no rows gives an empty list.
            while (reader.Read())
            {
                items.Add(GetFromReader(reader));
            }
            return items;
        }
        #endregion
    }
}
