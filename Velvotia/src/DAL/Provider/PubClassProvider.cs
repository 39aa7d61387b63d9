/*
 * Abstract data-access contract for PubClass records, with one shared instance created on first
 * use. The concrete subclass is named by GlobalsSettings.PubClass.ProviderType and built by
 * reflection when Instance is first read. Its base constructor copies that section's connection
 * string and caching settings into the DataAccess properties. Subclasses turn query results into
 * PubClassTable objects through GetFromReader and GetListFromReader.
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
	/// Provider for PubClass
	/// </summary>
	public abstract class PubClassProvider : DataAccess
	{
		//Static instance of PubClassProvider
		private static PubClassProvider _instance = null;

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="table">参数实体信息</param>
        /// <returns>新增ID</returns>
        public abstract int Insert(PubClassTable table);
        
        /// <summary>
        /// 更新参数
        /// </summary>
        /// <param name="table">参数实体信息</param>
        /// <returns>更新是否成功</returns>
		public abstract bool Update(PubClassTable table);
        
        /// <summary>
        /// 删除参数
        /// </summary>
        /// <param name="id">参数编号</param>
        /// <returns>删除是否成功</returns>
		public abstract bool Delete(int id);

        /// <summary>
        /// 获取参数列表
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">开始行.</param>
        /// <param name="maximumRows">返回最大行.</param>
        /// <returns>参数列表</returns>
		public abstract List<PubClassTable> GetPubClasss(string findExp, string sortExpression, int startRowIndex, int maximumRows);
        
        /// <summary>
        /// 获取参数数量
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>参数数量</returns>
		public abstract int GetPubClasssCount(string findExp);

        /// <summary>
        /// 按编号获取参数
        /// </summary>
        /// <param name="id">参数编号</param>
        /// <returns>参数实体</returns>
		public abstract PubClassTable GetById(int id);

		/// <summary>
		/// Singleton for PubClassProvider
		/// </summary>
		public static PubClassProvider Instance
		{
			get
			{
				// Created once on first access and reused afterwards. If the configured type name
				// cannot be resolved, Type.GetType returns null and Activator.CreateInstance then
				// throws.
				if (_instance == null)
					// create the instance through reflection
					_instance = (PubClassProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.PubClass.ProviderType));
				return _instance;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PubClassProvider()
		{
			// Runs for every concrete provider, so each one starts with the PubClass section's
			// connection string, caching switch and cache duration.
			ConnectionString = GlobalsSettings.PubClass.ConnectionString;
			EnableCaching = GlobalsSettings.PubClass.EnableCaching;
			CacheDuration = GlobalsSettings.PubClass.CacheDuration;
		}

		#region Helper methods
		/// <summary>
		/// GetFromReader
		/// </summary>
		/// <param name="reader">IDataReader</param>
		/// <returns>PubClassTable</returns>
		protected virtual PubClassTable GetFromReader(IDataReader reader)
		{
			// Column values are cast directly. ID, Corder and Ctype must be non-null int columns
			// or the cast throws, while CName and Cvalue go through ToString, so a database null
			// becomes an empty string.
			return new PubClassTable(
                (int)reader["ID"],
                reader["CName"].ToString(),
                reader["Cvalue"].ToString(),
                (int)reader["Corder"],
                (int)reader["Ctype"]);
		}

        /// <summary>
        /// GetListFromReader
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>List</returns>
		protected virtual List<PubClassTable> GetListFromReader(IDataReader reader)
		{
            List<PubClassTable> PubClassList = new List<PubClassTable>();
			// Reads every remaining row in result order; the reader is not closed here.
			while (reader.Read())
				PubClassList.Add(GetFromReader(reader));
			return PubClassList;
		}

		#endregion
	}
}
