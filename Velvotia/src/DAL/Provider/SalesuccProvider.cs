/*
 * Abstract data-access contract for Salesucc records, with a reflection-created shared instance
 * chosen by GlobalsSettings.Salesucc.ProviderType. The base constructor loads that section's
 * connection and caching settings. GetFromReader expects each row to carry the T_Salesucc columns
 * plus values joined in from the agreement and house tables. Every read query in a subclass must
 * therefore select those joined columns under the same names.
 */
using System;
using System.Data;
using Idcwest.Data;
using Velvotia.Common;
using System.Collections.Generic;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
	/// <summary>
	/// Provider for Salesucc
	/// </summary>
	public abstract class SalesuccProvider : DataAccess
	{
		//Static instance of SalesuccProvider
		private static SalesuccProvider _instance = null;

        /// <summary>
        /// 添加成交情况表
        /// </summary>
        /// <param name="table">成交情况实体信息</param>
        /// <returns>新增ID</returns>
        public abstract int Insert(SalesuccTable table);

        /// <summary>
        /// 更新成交情况表
        /// </summary>
        /// <param name="table">成交情况实体信息</param>
        /// <returns>更新是否成功</returns>
        public abstract bool Update(SalesuccTable table);
        
        /// <summary>
        /// 删除成交情况表
        /// </summary>
        /// <param name="id">成交情况编号</param>
        /// <returns>删除是否成功</returns>
		public abstract bool Delete(int id);

        /// <summary>
        /// 获取成交情况表列表
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">开始行.</param>
        /// <param name="maximumRows">返回最大行.</param>
        /// <returns>成交情况列表</returns>
		public abstract List<SalesuccTable> GetSalesuccs(string findExp, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// 获取成交情况表列表
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="deptId">部门ID</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">开始行.</param>
        /// <param name="maximumRows">返回最大行.</param>
        /// <returns>成交情况列表</returns>
        public abstract List<SalesuccTable> GetSaleAndSuccs(string findExp, int deptId, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// 获取成交情况表数量
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>成交情况数量</returns>
		public abstract int GetSalesuccsCount(string findExp);

        /// <summary>
        /// 按编号获取成交情况表
        /// </summary>
        /// <param name="id">成交情况编号</param>
        /// <returns>成交情况实体</returns>
		public abstract SalesuccTable GetById(int id);

		/// <summary>
		/// Singleton for SalesuccProvider
		/// </summary>
		public static SalesuccProvider Instance
		{
			get
			{
				// Built once on first access and reused afterwards; an unresolvable type name
				// leads CreateInstance to throw.
				if (_instance == null)
					// create the instance through reflection
					_instance = (SalesuccProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Salesucc.ProviderType));
				return _instance;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SalesuccProvider()
		{
			// Every concrete provider starts with the Salesucc section's connection string and
			// cache settings.
			ConnectionString = GlobalsSettings.Salesucc.ConnectionString;
			EnableCaching = GlobalsSettings.Salesucc.EnableCaching;
			CacheDuration = GlobalsSettings.Salesucc.CacheDuration;
		}

		#region Helper methods
		/// <summary>
		/// GetFromReader
		/// </summary>
		/// <param name="reader">IDataReader</param>
		/// <returns>SalesuccTable</returns>
		protected virtual SalesuccTable GetFromReader(IDataReader reader)
		{
            // SaleID, SaleAgreementID, Adddate and UserID are the link columns; the values from
            // Sjbh onwards come from the joined tables, and the two department IDs are read by
            // their aliases. Int, DateTime and decimal values are unboxed directly and throw on a
            // database null, while strings go through ToString and become empty.
            return new SalesuccTable(
                (int)reader["ID"],
                (int)reader["SaleID"],
                (int)reader["SaleAgreementID"],
                (DateTime)reader["Adddate"],
                (int)reader["UserID"],
                reader["Sjbh"].ToString(),
                reader["Htbh"].ToString(),
                (decimal)reader["Jfmoney"],
                reader["AgreementBH"].ToString(), 
                (int)reader["SaleAgreementDeptID"],
                (int)reader["HousesaleDeptID"], 
                reader["Area"].ToString(), 
                reader["Address"].ToString(), 
                (int)reader["IsAgreement"]);
		}

        /// <summary>
        /// GetListFromReader
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>List</returns>
		protected virtual List<SalesuccTable> GetListFromReader(IDataReader reader)
		{
            List<SalesuccTable> SalesuccList = new List<SalesuccTable>();
			// Collects all remaining rows in order; an empty result gives an empty list.
			while (reader.Read())
				SalesuccList.Add(GetFromReader(reader));
			return SalesuccList;
		}

		#endregion
	}
}
