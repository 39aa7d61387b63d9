/*
 * Abstract data-access contract for sale agreement records, which the business layer reaches
 * through one shared instance. The concrete class is chosen by
 * GlobalsSettings.SaleAgreement.ProviderType and created by reflection the first time Instance is
 * read. The base constructor loads connection and caching settings from the same section.
 * GetFromReader maps one result row to a SaleAgreementTable and GetListFromReader applies it to
 * every row, so subclass queries must return all twenty-one columns it reads, under those names.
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
    /// Provider for SaleAgreement
    /// </summary>
    public abstract class SaleAgreementProvider : DataAccess
    {
        //Static instance of SaleAgreementProvider
        private static SaleAgreementProvider _instance = null;
        /// <summary>
        /// 添加成交
        /// </summary>
        /// <returns>新增ID</returns>
        public abstract int Insert(SaleAgreementTable table);
        /// <summary>
        /// 更新成交
        /// </summary>
        public abstract bool Update(SaleAgreementTable table);
        /// <summary>
        /// 更新成交状态
        /// </summary>
        /// <returns>更新是否成功</returns>
        public abstract bool SaleAgreementUpdateSatus(int id, int satus);

        /// <summary>
        /// 成交信息数量
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>用户记录数量</returns>
        public abstract int GetSaleAgreementsCount(string findExp);
        /// <summary>
        /// 获取该部门的成交信息
        /// </summary>
        /// <returns>成交列表</returns>
        public abstract List<SaleAgreementTable> GetCallinrecsByDeptID(string findExp, int deptId, string sortExpression, int lyFrom, int satus);
        /// <summary>
        /// 删除成交
        /// </summary>
        /// <returns>删除是否成功</returns>
        public abstract bool Delete(int id);
        /// <summary>
        /// 按编号获取成交表
        /// </summary>
        /// <returns>成交实体</returns>
        public abstract SaleAgreementTable GetById(int id);
        /// <summary>
        /// 获取指定数量信息
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="num">指定数量</param>
        /// <returns>成交列表</returns>
        public abstract List<SaleAgreementTable> GetNumSaleAgreement(string findExp, int num);

        /// <summary>
        /// Singleton for SaleAgreementProvider
        /// </summary>
        public static SaleAgreementProvider Instance
        {
            get
            {
                // Created once and reused. An unresolvable type name makes Type.GetType return
                // null, and CreateInstance then throws.
                if (_instance == null)
                {
                    // create the instance through reflection
                    _instance = (SaleAgreementProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.SaleAgreement.ProviderType));
                }
                return _instance;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SaleAgreementProvider()
        {
            // These values come from the SaleAgreement section, the same section whose
            // EnableCaching and CacheDuration the business layer reads for its own cache.
            ConnectionString = GlobalsSettings.SaleAgreement.ConnectionString;
            EnableCaching = GlobalsSettings.SaleAgreement.EnableCaching;
            CacheDuration = GlobalsSettings.SaleAgreement.CacheDuration;
        }

        #region Helper methods
        /// <summary>
        /// GetFromReader
        /// </summary>
        /// <returns>SaleAgreementTable</returns>
        protected virtual SaleAgreementTable GetFromReader(IDataReader reader)
        {
            // The argument order must follow the SaleAgreementTable constructor. ID, DeptID,
            // Jfmoney, Adddate, Satus and LyFrom are unboxed directly, so a database null or a
            // different numeric type in any of them throws InvalidCastException. String columns
            // use ToString, which turns a null into an empty string.
            return new SaleAgreementTable
                (
                     (int)reader["ID"],
                    reader["AgreementBH"].ToString(),
                    (int)reader["DeptID"],
                    reader["Wtname"].ToString(),
                    reader["Wphone"].ToString(),
                    reader["Wz"].ToString(),
                    reader["Lc"].ToString(),
                    reader["Mj"].ToString(),
                     reader["Nx"].ToString(),
                    reader["SSZX"].ToString(),
                    reader["Price"].ToString(),
                    reader["Jjr"].ToString(),
                    reader["Jjrphone"].ToString(),
                    reader["Viewrec"].ToString(),
                    reader["Callinrec"].ToString(),
                    reader["Sjbh"].ToString(),
                    reader["Htbh"].ToString(),
                    (decimal)reader["Jfmoney"],
                    (DateTime)reader["Adddate"],
                    (int)reader["Satus"],
                    (int)reader["LyFrom"]
                );
        }

        /// <summary>
        /// GetListFromReader
        /// </summary>
        /// <returns>成交列表</returns>
        protected virtual List<SaleAgreementTable> GetListFromReader(IDataReader reader)
        {
            List<SaleAgreementTable> recordset = new List<SaleAgreementTable>();
            // Each Read advances one row, so the list keeps result order; an empty result gives an
            // empty list.
            while (reader.Read())
                recordset.Add(GetFromReader(reader));
            return recordset;
        }

        #endregion
    }
}
