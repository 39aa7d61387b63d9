/*
 * Defines the data-access contract for HiresuccTable records as an abstract base. Concrete
 * subclasses supply the insert, update, delete, paged-query, count and by-id methods. This class
 * supplies construction from settings, one lazily created shared instance, and the mapping from
 * data-reader rows to HiresuccTable. Instance chooses the subclass at run time from
 * GlobalsSettings.Hiresucc.ProviderType and constructs it once. That constructor reads the
 * connection string and caching settings a single time for the life of the instance.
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
    /// 出租成交的数据访问抽像基类
    /// </summary>
    public abstract class HiresuccProvider : DataAccess
    {
        /// <summary>
        /// Runs for every subclass instance. The values are copied into the inherited DataAccess
        /// properties, so later changes to GlobalsSettings.Hiresucc do not reach a provider that
        /// already exists.
        /// </summary>
        public HiresuccProvider()
        {
            ConnectionString = GlobalsSettings.Hiresucc.ConnectionString;
            EnableCaching = GlobalsSettings.Hiresucc.EnableCaching;
            CacheDuration = GlobalsSettings.Hiresucc.CacheDuration;
             
        }

        /// <summary>
        /// 增
        /// </summary>
        /// <param name="table"></param>
        public abstract int Insert(HiresuccTable table);

        /// <summary>
        /// 改
        /// </summary>
        /// <param name="table"></param>
        public abstract bool Update(HiresuccTable table);

        /// <summary>
        /// 删
        /// </summary>
        /// <param name="id"></param>
        public abstract bool Delete(int id);

        /// <summary>
        /// 查询出租成交记录
        /// </summary>
        /// <returns></returns>
        public abstract List<HiresuccTable> GetHiresuccs(string findExp, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// 查询退租出租业绩
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="deptId"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        public abstract List<HiresuccTable> GetHireAndSuccs(string findExp, int deptId, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// 取得总记录数
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public abstract int GetHiresuccsCount(string findExp);

        /// <summary>
        /// 取出记录
        /// </summary>
        /// <returns></returns>
        public abstract HiresuccTable GetById(int id);

        /// <summary>
        /// 数据访问的工厂化静态方法
        /// </summary>
        /// <returns>新实例</returns>
        public static HiresuccProvider Instance
        {
            get
            {
                // Type.GetType returns null for a name it cannot resolve, which makes
                // CreateInstance throw. The named type also needs a public parameterless
                // constructor and must derive from HiresuccProvider, or the cast fails.
                if (_instance == null)
                {
                    _instance = (HiresuccProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Hiresucc.ProviderType));
                }
                return _instance;
            }
        }
        /// <summary>
        /// Once set, it is shared by every caller of Instance and nothing in this class resets it.
        /// </summary>
        private static HiresuccProvider _instance = null;

        /// <summary>
        /// 实例生成器
        /// </summary>
        /// <param name="reader">数据库数据流</param>
        /// <returns></returns>
        protected virtual HiresuccTable GetFromReader(IDataReader reader)
        {
            // Columns are cast directly, so a NULL in any int, DateTime or decimal column throws
            // InvalidCastException. NULLs in the text columns become empty strings through
            // ToString. Every column named here must be present in the result set.
            return new HiresuccTable((int)reader["ID"],
                (int)reader["HireID"],
                (int)reader["HireAgreementID"],
                (DateTime)reader["Adddate"],
                reader["Zjbh"].ToString(),
                reader["Htbh"].ToString(),
                (decimal)reader["Jfmoney"],
                reader["AgreementBH"].ToString(),
                (int)reader["HireAgreementDeptID"],
                (int)reader["HousehireDeptID"],
                reader["Area"].ToString(),
                reader["Address"].ToString(),
                (int)reader["IsAgreement"]);
        }

        /// <summary>
        /// Advances until Read returns false, adding one mapped row per step; a reader with no rows
        /// gives an empty list.
        /// </summary>
        protected virtual List<HiresuccTable> GetListFromReader(IDataReader reader)
        {
            List<HiresuccTable> Hiresuccs = new List<HiresuccTable>();

            while (reader.Read())
            {
                Hiresuccs.Add(GetFromReader(reader));
            }

            return Hiresuccs;
        }
    }
}
