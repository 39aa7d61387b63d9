using System;
using System.Collections.Generic;
using System.Data;
using Velvotia.DAL;
using Velvotia.DAL.Table;
using Velvotia.Common;
using Idcwest.Data;

namespace Velvotia.DAL.Provider
{
    /// <summary>
    /// 租房 数据操作公共(虚拟)类
    /// </summary>
    public abstract class HousehireProvider:DataAccess
    {
        /// <summary>
        /// One shared provider is created on first use of Instance and kept for the life of the
        /// AppDomain.
        /// </summary>
        private static HousehireProvider _instance=null;
        public HousehireProvider()
        {
            // These settings are copied once, at construction. Because Instance builds only one
            // object, later changes to GlobalsSettings.Househire are not picked up by it.
            ConnectionString = GlobalsSettings.Househire.ConnectionString;
            EnableCaching = GlobalsSettings.Househire.EnableCaching;
            CacheDuration = GlobalsSettings.Househire.CacheDuration;
        }
		#region GetFromReader
        /// <summary>
        /// 把IDataReader转换为租房数据表实体(注意IDataReader仍处于未关闭状态)
        /// </summary>
        /// <returns>返回租房数据表实体</returns>
        protected virtual HousehireTable GetFromReader(IDataReader reader)
        {
            // Arguments follow the HousehireTable constructor order. Each (int), (decimal) or
            // (DateTime) cast is an unbox, so the column must be non-NULL and of exactly that CLR
            // type; DBNull, or a tinyint read as byte, throws InvalidCastException. ToString on
            // DBNull yields "".
            return new HousehireTable(
            (int)reader["ID"],
            reader["Area"].ToString(),
            reader["Source"].ToString(),
            reader["Sphone"].ToString(),
            reader["Address"].ToString(),
            (int)reader["Lc"],
            reader["Hx"].ToString(),
            (decimal)reader["Mj"],
            reader["Jfyear"].ToString(),
            reader["Zhuangxiu"].ToString(),
            (decimal)reader["Hireprice"],
            (int)reader["Bnuan"],
            reader["Ptss"].ToString(),
            reader["Sysm"].ToString(),
            reader["Bphone"].ToString(),
            reader["Linkman"].ToString(),
            reader["Wtsm"].ToString(),
            (DateTime)reader["Adddate"],
            (int)reader["Userid"],
            (int)reader["Deptid"],
            (int)reader["Invaliddate"],
            reader["Gjxl"].ToString(),
            (int)reader["Satus"],
            (int)reader["IsAgreement"]
            );
        }

        /// <summary>
        /// 把IDataReader转换为租房数据表实体列表(注意IDataReader仍处于未关闭状态)
        /// </summary>
        /// <returns>返回租房数据表实体列表</returns>
        protected virtual List<HousehireTable> GetListFromReader(IDataReader reader)
        {
            List<HousehireTable> records=new List<HousehireTable>();
            // Reads every remaining row, so the reader ends past its last row. A query with no
            // rows returns an empty list, not null.
            while (reader.Read())
            {
                records.Add(GetFromReader(reader));
            }
            return records;
        }
		#endregion GetFromReader
        /// <summary>
        /// 租房数据对象实例
        /// </summary>
        public static HousehireProvider Instance
        {
            get
            {
                if (_instance==null)
                    _instance=(HousehireProvider) Activator.CreateInstance(Type.GetType(GlobalsSettings.Househire.ProviderType));
                return _instance;
            }
        }
        /// <summary>
        /// 插入一条租房 数据表实体记录
        /// </summary>
        public abstract int Insert(HousehireTable table);
        /// <summary>
        /// 更新一条租房 数据表实体记录
        /// </summary>
        /// <returns>成功返回True,否则False</returns>
        public abstract bool Update(HousehireTable table);
        /// <summary>
        /// 删除一条租房信息
        /// </summary>
        /// <param name="id">租房编号</param>
        /// <returns>成功返回True,否则False</returns>
        public abstract bool Delete(int id);
        /// <summary>
        /// 根据租房编号修改租房状态
        /// </summary>
        /// <param name="id">租房编号</param>
        /// <param name="satus">租房状态</param>
        /// <returns> 成功返回True,否则False</returns>
        public abstract bool HousehireUpdateSatus(int id,int satus);
        /// <summary>
        /// 根据编号删除租房状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns>成功返回True,否则False</returns>
        public abstract bool DeleteSatus(int id);

        /// <summary>
        /// 回收租房状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns>成功返回True,否则False</returns>
        public abstract bool RecycleIn(int id);
        /// <summary>
        /// 清空回收站
        /// </summary>
        /// <returns></returns>
        public abstract bool DelAllRecycle();

        /// <summary>
        /// 租房恢复
        /// </summary>
        /// <param name="id"></param>
        /// <returns>成功返回True,否则False</returns>
        public abstract bool Restore(int id);
        

        /// <summary>
        /// 根据条件与排序获取租房分页记录集
        /// </summary>
        /// <param name="findExp">用WHERE限定查询条件(如"Liqty>10"),无条件时为空字符串</param>
        /// <param name="satus">租房状态</param>
        /// <param name="sortExpression">用ORDER BY限定查询排序(如"Liqty ASC")</param>
        /// <param name="startRowIndex">起始行号,一般是(PageCurrent-1)*PageSize</param>
        /// <param name="maximumRows">限定查询返回的行数,一般是PageSize</param>
        /// <returns>成功返回租房分页实体列表,否则null</returns>
        public abstract List<HousehireTable> GetHousehires(string findExp,int satus, string sortExpression, int startRowIndex, int maximumRows);
        /// <summary>
        /// 按条件搜索租房租赁信息
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        public abstract List<HousehireTable> GetHousehireSearch(string findExp, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>
        /// 返回符合条件的租房 数据表实体记录数
        /// </summary>
        /// <param name="findExp">用WHERE限定查询条件(如"ID>10"),无条件时为空字符串</param>
        /// <returns></returns>
        public abstract int GetHousehiresCount(string findExp);
        /// <summary>
        /// 今日发布,查询符合条件的租房 数据表实体记录集
        /// </summary>
        /// <param name="findExp">用WHERE限定查询条件(如"ID>10"),无条件时为空字符串</param>
        /// <param name="num">指定今日日期</param>
        /// <returns></returns>
        public abstract List<HousehireTable> GetNumHousehires(string findExp, int num);

        /// <summary>
        /// 根据编号返回一个租房数据实体
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>成功返回租房数据实体,否则null</returns>
        public abstract HousehireTable GetById(int id);
    }
}
