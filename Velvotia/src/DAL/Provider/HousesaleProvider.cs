/*
 * Base data-access class for HousesaleTable rows. Its constructor copies the connection string and
 * caching settings from GlobalsSettings.Housesale, and one shared instance is created on first use
 * from the type named in ProviderType. It supplies the row mapping that subclasses reuse, and
 * declares abstract insert, update, delete, status, recycle-bin and query operations.
 * SqlHousesaleProvider is one such subclass.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Velvotia.Common;
using Velvotia.DAL.Table;
using Idcwest.Data;


namespace Velvotia.DAL.Provider
{
    /// Abstract class HousesaleProvider
    public abstract class HousesaleProvider : DataAccess
    {
        public HousesaleProvider()
        {
            // The three settings are copied once per instance. Because Instance keeps a single
            // object, later changes to these settings are not seen by it.
            ConnectionString = Velvotia.Common.GlobalsSettings.Housesale.ConnectionString;
            EnableCaching = Velvotia.Common.GlobalsSettings.Housesale.EnableCaching;
            CacheDuration = Velvotia.Common.GlobalsSettings.Housesale.CacheDuration;
        }

        #region
        private static HousesaleProvider _instance;
        /// <summary>
        /// Built lazily on first read through reflection. ProviderType must name a type that
        /// Type.GetType can resolve; otherwise GetType returns null and CreateInstance throws
        /// ArgumentNullException. A type not derived from HousesaleProvider fails the cast with
        /// InvalidCastException.
        /// </summary>
        public static HousesaleProvider Instance
        {
            get
            {
                if (_instance == null)
                    _instance = (HousesaleProvider)Activator.CreateInstance(System.Type.GetType(GlobalsSettings.Housesale.ProviderType));

                return _instance;
            }
        }
        #endregion
        #region GetFromReader  GetListFromReader
        protected virtual HousesaleTable GetFromReader(IDataReader reader)
        {
            // Int, decimal and DateTime columns are unboxed directly, so a DBNull in any of them
            // throws InvalidCastException. String columns go through ToString, which turns DBNull
            // into an empty string. Argument order must match the HousesaleTable constructor.
            return new HousesaleTable((int)reader["ID"], reader["Area"].ToString(), reader["Source"].ToString(), reader["Sphone"].ToString(), reader["Address"].ToString(), reader["Fwcx"].ToString(), (int)reader["Lc"], (int)reader["Lczs"], reader["Hx"].ToString(), (decimal)reader["Mj"], reader["Jfyear"].ToString(), reader["Zhuangxiu"].ToString(), (decimal)reader["Hireprice"], reader["Ptss"].ToString(), reader["Sysm"].ToString(), reader["Bphone"].ToString(), reader["Linkman"].ToString(), reader["Wtsm"].ToString(), (DateTime)reader["Adddate"], (int)reader["Userid"], (int)reader["Deptid"], (int)reader["Invaliddate"], reader["Gjxl"].ToString(), (int)reader["Satus"], (int)reader["IsAgreement"]);
        }
        protected virtual List<HousesaleTable> GetListFromReader(IDataReader reader)
        {
            List<HousesaleTable> list = new List<HousesaleTable>();
            // Consumes the reader to its end and leaves closing it to the caller.
            while (reader.Read())
            {
                list.Add(GetFromReader(reader));
            }
            return list;
        }
        #endregion

        #region 添加


        public abstract int Insert(HousesaleTable table);
        #endregion

        #region 更新
        /// <summary>
        /// 更新数据表中一条指定主键的记录
        /// </summary>
        public abstract bool Update(HousesaleTable table);
        #endregion

        #region 删除
        /// <summary>
        /// 刪除数据表中一条指定主键的记录
        /// </summary>
        public abstract bool Delete(int id);
        #endregion

        #region 状态
        public abstract bool HousesaleUpdateSatus(int id, int satus);
        #endregion

        #region 回收站操作
        //删除某条记录
        public abstract bool DeleteSatus(int id);
        /// <summary>
        /// 加入回收站
        /// </summary>
        public abstract bool RecycleIn(int id);
        /// <summary>
        /// 清空回收站
        /// </summary>
        public abstract bool DelAllRecycle();
        /// <summary>
        /// 还原回收站信息
        /// </summary>
        public abstract bool Restore(int id);
        #endregion

        #region 查询

        //获取一个范围的记录实体集合(泛型)
        //findExp表达式，sortExpression排序字段，startRowIndex开始的的行索引，maximumRows检索行数
        public abstract List<HousesaleTable> GetHousesales(string findExp, int satus, string sortExpression, int startRowIndex, int maximumRows);
        //查询指定表达式的条数
        public abstract int GetHousesalesCount(string findExp);

        //查询特定条数的记录从1开始
        public abstract List<HousesaleTable> GetNumHousesales(string findExp, int num);

        #endregion

        #region
        /// <summary>
        /// 获取指定主键的记录
        /// </summary>
        public abstract HousesaleTable GetById(int id);
        #endregion
    }
}
