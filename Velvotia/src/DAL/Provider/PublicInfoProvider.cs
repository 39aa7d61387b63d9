/*
 * Defines the data-access contract for PublicInfoTable records as an abstract base. Subclasses
 * implement the insert, update, delete, paged-query, count, top-N and by-id methods. This class
 * reads connection and caching settings from GlobalsSettings.PublicInfo at construction, keeps one
 * lazily created instance of the configured subclass, and maps reader rows to PublicInfoTable.
 */
using System;
using System.Collections.Generic;

using System.Data;

using Idcwest.Data;

using Velvotia.Common;
using Velvotia.Config;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
    /// <summary>
    /// 公共信息的数据访问抽像基类
    /// </summary>
    public abstract class PublicInfoProvider : DataAccess
    {
        /// <summary>
        /// The settings are copied once per instance, so a running provider keeps the values it saw
        /// when it was created.
        /// </summary>
        public PublicInfoProvider()
        {
            ConnectionString = GlobalsSettings.PublicInfo.ConnectionString;
            EnableCaching = GlobalsSettings.PublicInfo.EnableCaching;
            CacheDuration = GlobalsSettings.PublicInfo.CacheDuration;
             
        }

        /// <summary>
        /// 增
        /// </summary>
        /// <param name="table"></param>
        public abstract int Insert(PublicInfoTable table);

        /// <summary>
        /// 改
        /// </summary>
        /// <param name="table"></param>
        public abstract bool Update(PublicInfoTable table);

        /// <summary>
        /// 删
        /// </summary>
        /// <param name="id"></param>
        public abstract bool Delete(int id);

        /// <summary>
        /// 查询公共区域信息
        /// </summary>
        /// <returns></returns>
        public abstract List<PublicInfoTable> GetPublicInfos(string findExp, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// 取得总记录数
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public abstract int GetPublicInfosCount(string findExp);

        /// <summary>
        /// 获取指定条数的记录
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public abstract List<PublicInfoTable> GetNumPublicInfo(string findExp, int num);

        /// <summary>
        /// 取出记录
        /// </summary>
        /// <returns></returns>
        public abstract PublicInfoTable GetById(int id);

        /// <summary>
        /// 数据访问的工厂化静态方法
        /// </summary>
        /// <returns>新实例</returns>
        public static PublicInfoProvider Instance
        {
            get
            {
                // The configured ProviderType must resolve through Type.GetType and must name a
                // subclass with a public parameterless constructor. Otherwise CreateInstance or
                // the cast throws on first access.
                if (_instance == null)
                {
                    _instance = (PublicInfoProvider)Activator.CreateInstance(Type.GetType(Velvotia.Common.GlobalsSettings.PublicInfo.ProviderType));
                }
                return _instance;
            }
        }
        private static PublicInfoProvider _instance = null;

        /// <summary>
        /// 实例生成器
        /// </summary>
        /// <param name="reader">数据库数据流</param>
        /// <returns></returns>
        protected virtual PublicInfoTable GetFromReader(IDataReader reader)
        {
            // Userid is read with ToString, so a numeric column arrives as its text form and a
            // NULL arrives as an empty string. The ID and Adddate casts throw on NULL.
            return new PublicInfoTable((int)reader["ID"], reader["Userid"].ToString(), reader["Content"].ToString(), (DateTime)reader["Adddate"]);
        }

        /// <summary>
        /// Reads every remaining row in order; no rows gives an empty list rather than null.
        /// </summary>
        protected virtual List<PublicInfoTable> GetListFromReader(IDataReader reader)
        {
            List<PublicInfoTable> publicInfos = new List<PublicInfoTable>();

            while (reader.Read())
            {
                publicInfos.Add(GetFromReader(reader));
            }

            return publicInfos;
        }
    }
}
