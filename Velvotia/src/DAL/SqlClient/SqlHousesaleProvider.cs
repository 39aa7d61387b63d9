/*
 * SQL Server implementation of HousesaleProvider for the T_Housesale table. Each method opens its
 * own connection in a using block, binds values as typed parameters, runs the inherited helpers
 * and maps rows through the base class's readers. The Satus column drives the recycle-bin methods:
 * RecycleIn sets it to 3, DelAllRecycle hard-deletes every row with 3, and Restore sets it to 1.
 * Delete and DeleteSatus remove a row outright. GetHousesales always filters by one Satus value;
 * the count and top-N queries do not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

using Idcwest.Data;
using Velvotia.Common;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{
    public class SqlHousesaleProvider : HousesaleProvider
    {
        #region 添加

        /// <summary>
        /// ID is left out of the column list, so its value comes from the table. Returns the
        /// affected-row count (1 on success), not the new ID.
        /// </summary>
        public override int Insert(HousesaleTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))

            {
                SqlCommand cmd = new SqlCommand("INSERT INTO T_Housesale (Area,Source,Sphone,Address,Fwcx,Lc,Lczs,Hx,Mj,Jfyear,Zhuangxiu,Hireprice,Ptss,Sysm,Bphone,Linkman,Wtsm,Adddate,Userid,Deptid,Invaliddate,Gjxl,Satus,IsAgreement) VALUES (@Area,@Source,@Sphone,@Address,@Fwcx,@Lc,@Lczs,@Hx,@Mj,@Jfyear,@Zhuangxiu,@Hireprice,@Ptss,@Sysm,@Bphone,@Linkman,@Wtsm,@Adddate,@Userid,@Deptid,@Invaliddate,@Gjxl,@Satus,@IsAgreement)", conn);
                // A null string property leaves its parameter with a null Value, which SqlClient
                // treats as not supplied and rejects. Every string field must therefore be
                // non-null. Reads return DBNull strings as "", which meets this rule on a round
                // trip.
                cmd.Parameters.Add("@Area", SqlDbType.NVarChar).Value = table.Area;
                cmd.Parameters.Add("@Source", SqlDbType.NVarChar).Value = table.Source;
                cmd.Parameters.Add("@Sphone", SqlDbType.NVarChar).Value = table.Sphone;
                cmd.Parameters.Add("@Address", SqlDbType.NVarChar).Value = table.Address;
                cmd.Parameters.Add("@Fwcx", SqlDbType.NVarChar).Value = table.Fwcx;
                cmd.Parameters.Add("@Lc", SqlDbType.Int).Value = table.Lc;
                cmd.Parameters.Add("@Lczs", SqlDbType.Int).Value = table.Lczs;
                cmd.Parameters.Add("@Hx", SqlDbType.NVarChar).Value = table.Hx;
                cmd.Parameters.Add("@Mj", SqlDbType.Decimal).Value = table.Mj;
                cmd.Parameters.Add("@Jfyear", SqlDbType.NVarChar).Value = table.Jfyear;
                cmd.Parameters.Add("@Zhuangxiu", SqlDbType.NVarChar).Value = table.Zhuangxiu;
                cmd.Parameters.Add("@Hireprice", SqlDbType.Decimal).Value = table.Hireprice;
                cmd.Parameters.Add("@Ptss", SqlDbType.NVarChar).Value = table.Ptss;
                cmd.Parameters.Add("@Sysm", SqlDbType.NVarChar).Value = table.Sysm;
                cmd.Parameters.Add("@Bphone", SqlDbType.NVarChar).Value = table.Bphone;
                cmd.Parameters.Add("@Linkman", SqlDbType.NVarChar).Value = table.Linkman;
                cmd.Parameters.Add("@Wtsm", SqlDbType.NVarChar).Value = table.Wtsm;
                // SqlDbType.DateTime cannot hold dates before 1753, so an unset Adddate
                // (DateTime.MinValue) fails the command.
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
                cmd.Parameters.Add("@Deptid", SqlDbType.Int).Value = table.Deptid;
                cmd.Parameters.Add("@Invaliddate", SqlDbType.Int).Value = table.Invaliddate;
                cmd.Parameters.Add("@Gjxl", SqlDbType.NVarChar).Value = table.Gjxl;
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
                cmd.Parameters.Add("@IsAgreement", SqlDbType.Int).Value = table.IsAgreement;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return res;
            }
        }
        #endregion

        #region 更新

        public override bool Update(HousesaleTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // Overwrites all 24 data columns, including Adddate, Userid and Deptid, so any
                // field left at its default replaces the stored value. Returns true only if
                // exactly one row has the ID.
                SqlCommand cmd = new SqlCommand("UPDATE T_Housesale SET Area = @Area,Source = @Source,Sphone = @Sphone,Address = @Address,Fwcx = @Fwcx,Lc = @Lc,Lczs = @Lczs,Hx = @Hx,Mj = @Mj,Jfyear = @Jfyear,Zhuangxiu = @Zhuangxiu,Hireprice = @Hireprice,Ptss = @Ptss,Sysm = @Sysm,Bphone = @Bphone,Linkman = @Linkman,Wtsm = @Wtsm,Adddate = @Adddate,Userid = @Userid,Deptid = @Deptid,Invaliddate = @Invaliddate,Gjxl = @Gjxl,Satus=@Satus,IsAgreement=@IsAgreement WHERE ID=@ID", conn);
                cmd.Parameters.Add("@Area", SqlDbType.NVarChar).Value = table.Area;
                cmd.Parameters.Add("@Source", SqlDbType.NVarChar).Value = table.Source;
                cmd.Parameters.Add("@Sphone", SqlDbType.NVarChar).Value = table.Sphone;
                cmd.Parameters.Add("@Address", SqlDbType.NVarChar).Value = table.Address;
                cmd.Parameters.Add("@Fwcx", SqlDbType.NVarChar).Value = table.Fwcx;
                cmd.Parameters.Add("@Lc", SqlDbType.Int).Value = table.Lc;
                cmd.Parameters.Add("@Lczs", SqlDbType.Int).Value = table.Lczs;
                cmd.Parameters.Add("@Hx", SqlDbType.NVarChar).Value = table.Hx;
                cmd.Parameters.Add("@Mj", SqlDbType.Decimal).Value = table.Mj;
                cmd.Parameters.Add("@Jfyear", SqlDbType.NVarChar).Value = table.Jfyear;
                cmd.Parameters.Add("@Zhuangxiu", SqlDbType.NVarChar).Value = table.Zhuangxiu;
                cmd.Parameters.Add("@Hireprice", SqlDbType.Decimal).Value = table.Hireprice;
                cmd.Parameters.Add("@Ptss", SqlDbType.NVarChar).Value = table.Ptss;
                cmd.Parameters.Add("@Sysm", SqlDbType.NVarChar).Value = table.Sysm;
                cmd.Parameters.Add("@Bphone", SqlDbType.NVarChar).Value = table.Bphone;
                cmd.Parameters.Add("@Linkman", SqlDbType.NVarChar).Value = table.Linkman;
                cmd.Parameters.Add("@Wtsm", SqlDbType.NVarChar).Value = table.Wtsm;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
                cmd.Parameters.Add("@Deptid", SqlDbType.Int).Value = table.Deptid;
                cmd.Parameters.Add("@Invaliddate", SqlDbType.Int).Value = table.Invaliddate;
                cmd.Parameters.Add("@Gjxl", SqlDbType.NVarChar).Value = table.Gjxl;
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
                cmd.Parameters.Add("@IsAgreement", SqlDbType.Int).Value = table.IsAgreement;
                // ID appears only in the WHERE clause, so the key itself never changes.
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }
        #endregion
        /// <summary>
        /// Changes Satus alone and leaves every other column as it was. Returns true only when the
        /// ID exists.
        /// </summary>
        public override bool HousesaleUpdateSatus(int id, int satus)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_Housesale SET Satus=@Satus WHERE ID=@ID", conn);
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = satus;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }
        #region 删除
        /// <summary>
        /// 删除数据表中一条指定主键的记录
        /// </summary>
        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Housesale WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }
        /// <summary>
        /// Runs the same hard DELETE as Delete, removing the row whatever its Satus, instead of
        /// setting the recycle value.
        /// </summary>
        public override bool DeleteSatus(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Housesale WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }

        /// <summary>
        /// 加入回收站
        /// </summary>
        public override bool RecycleIn(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // 3 is the value DelAllRecycle deletes by, so a row set here is removed on the
                // next purge unless Restore runs first.
                SqlCommand cmd = new SqlCommand("UPDATE T_Housesale SET Satus=3 WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }

        /// <summary>
        /// 清空回收站
        /// </summary>
        public override bool DelAllRecycle()
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Housesale WHERE Satus=3", conn);
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                // Any number of removed rows counts as success; an empty recycle bin returns
                // false.
                return (res > 0);
            }
        }
        /// <summary>
        /// 还原回收站信息
        /// </summary>
        public override bool Restore(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // Sets Satus to 1 whatever it was before recycling, so a row that had another
                // status comes back as 1.
                SqlCommand cmd = new SqlCommand("UPDATE T_Housesale SET Satus=1 WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }
        #endregion

        #region 查询
        //获取一个范围的记录实体集合(泛型)
        //findExp表达式，sortExpression排序字段，startRowIndex开始的的行索引，maximumRows检索行数
        public override List<HousesaleTable> GetHousesales(string findExp, int satus, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // findExp is appended right after the Satus condition, so it must carry its own
                // connector. For example, "AND Deptid=2" with default sorting gives "... WHERE
                // satus =@Satus AND Deptid=2 ORDER BY ID DESC".
                string sqlstr = "SELECT * FROM T_Housesale WHERE satus =@Satus ";
                if (!string.IsNullOrEmpty(findExp))
                    sqlstr += findExp;
                // Same rule as for departments: only word characters, spaces, dots and commas
                // pass, and anything else sorts by ID DESC.
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                    sortExpression = " ID DESC";
                sqlstr += " ORDER BY " + sortExpression;
                // Paging uses OFFSET/FETCH. startRowIndex 0 with maximumRows 15 returns the first
                // 15 matches; 0 or less returns all matches.
                if (maximumRows > 0)
                    sqlstr += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand cmd = new SqlCommand(sqlstr, conn);
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = satus;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                conn.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }
        //查询指定表达式的条数
        public override int GetHousesalesCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // ID>0 gives the WHERE clause a first condition, so findExp must start with AND,
                // as in GetHousesales. A null findExp concatenates as empty text. There is no
                // Satus condition here, so the count covers every status unless findExp restricts
                // it.
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_Housesale WHERE ID>0" + findExp, conn);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                return (int)ExecuteScalar(cmd);
            }
        }
        //查询特定条数的记录从1开始
        public override List<HousesaleTable> GetNumHousesales(string findExp, int num)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // num is an int, so only its digits and sign enter the SQL text, and 0 returns no
                // rows. Results are always ordered by highest ID first; for example, num 5 gives
                // the five highest matching IDs.
                SqlCommand cmd = new SqlCommand("SELECT TOP " + num + " * FROM T_Housesale WHERE ID>0" + findExp + " ORDER BY ID DESC ", conn);
                cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        #endregion

        #region 查询单个资源实体
        /// <summary>
        /// 获取指定主键的记录
        /// </summary>
        public override HousesaleTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Housesale WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                //CommandBehavior.SingleRow指示查询返回一个结果
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                return null;
            }
        }
        #endregion
    }
}
