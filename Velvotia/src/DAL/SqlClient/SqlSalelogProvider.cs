/*
 * Implements the sale-log provider against SQL Server, opening one connection per call. T_Salelog
 * rows point at T_Housesale through Salseid. Every read joins the two with RIGHT OUTER JOIN, so
 * each log row appears even when its house row is absent; the house columns then arrive as NULL
 * and map to empty strings. The list and count queries share the same FROM and the fixed condition
 * T_Salelog.Userid > 0, so rows with Userid of 0 or less never show up there. Writes touch only
 * the log's own columns.
 */
namespace Velvotia.DAL.SqlClient
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Data;
    using System.Data.SqlClient;

    using Velvotia.DAL.Table;
    using Velvotia.DAL.Provider;

    public class SqlSalelogProvider : SalelogProvider
    {
        #region 构造函数 SqlSalelogProvider
        public SqlSalelogProvider() { }
        #endregion

        #region 方法 Insert
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <returns>返回影响行数</returns>
        public override int Insert(SalelogTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Stores only the log's four own columns. Area, Address, Linkman and Bphone on the
                // table object belong to T_Housesale and are ignored here.
                SqlCommand cmd = new SqlCommand(
                    "INSERT INTO T_Salelog (Userid,Tyuserid,Salseid,Adddate) VALUES (@Userid,@Tyuserid,@Salseid,@Adddate)", conn);

                cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
                cmd.Parameters.Add("@Tyuserid", SqlDbType.Int).Value = table.Tyuserid;
                cmd.Parameters.Add("@Salseid", SqlDbType.Int).Value = table.Salseid;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return ret;
            }
        }
        #endregion
        
        #region 方法 Update
        /// <summary>
        /// 更新表T_Salelog数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public override bool Update(SalelogTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Tyuserid is absent from the SET list, so the stored value stays and
                // table.Tyuserid has no effect. Returns true only when exactly one row matched.
                SqlCommand cmd = new SqlCommand(
                    "UPDATE T_Salelog SET Userid = @Userid,Salseid = @Salseid,Adddate = @Adddate WHERE ID=@ID", conn);

                cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
                cmd.Parameters.Add("@Salseid", SqlDbType.Int).Value = table.Salseid;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return (ret == 1);
            }
        }
        #endregion

        #region 方法 Delete
        /// <summary>
        /// 删除表T_Salelog数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Removes only the log row and leaves the linked T_Housesale row untouched.
                // Returns true only when one row was deleted.
                SqlCommand cmd = new SqlCommand(
                    "DELETE FROM T_Salelog WHERE ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return (ret == 1);
            }
        }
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
        public override List<SalelogTable> GetSalelogs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                if (string.IsNullOrEmpty(sortExpression) || !IsSafeSortExpression(sortExpression))
                {
                    // Qualified with T_Salelog because both joined tables have an ID column and a
                    // bare ID would be ambiguous. Caller sort text needs the same qualification,
                    // e.g. "T_Salelog.Adddate DESC".
                    sortExpression = " T_Salelog.ID DESC";
                }
                string strSql = "SELECT T_Salelog.Salseid, T_Housesale.Area, T_Housesale.Address,";
                strSql += " T_Housesale.Linkman, T_Housesale.Bphone, T_Salelog.Userid,T_Salelog.Tyuserid, ";
                strSql += "T_Salelog.Adddate,T_Salelog.ID FROM T_Housesale RIGHT OUTER JOIN ";
                strSql += "T_Salelog ON T_Housesale.ID = T_Salelog.Salseid";
                // The WHERE clause already exists, so findExp is appended as is and must carry its
                // own connector. For example, " AND T_Salelog.Tyuserid=3" yields "WHERE
                // (T_Salelog.Userid >0) AND T_Salelog.Tyuserid=3". Unlike the staff provider, no
                // WHERE is added.
                strSql += " WHERE (T_Salelog.Userid >0)";
                if (!string.IsNullOrEmpty(findExp))
                {
                    strSql += findExp;
                }
                strSql = strSql + " ORDER BY " + sortExpression;
                // Pages only when maximumRows > 0. Start 0 with max 15 gives the first 15 rows; 0
                // or less returns all matching rows.
                if (maximumRows > 0)
                {
                    strSql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                }

                SqlCommand cmd = new SqlCommand(strSql, conn);

                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                conn.Open();
                // The selected column names line up with what GetFromReader reads, including the
                // four house columns.
                return GetListFromReader(ExecuteReader(cmd));
            }

        }
        #endregion
        
        #region 方法 GetSalelogsCount
        /// <summary>
        /// 得到表T_Salelog行总数
        /// </summary>
        /// <returns>记录总数</returns>
        public override int GetSalelogsCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Uses the same join and base filter as GetSalelogs and appends findExp the same
                // way, so the total agrees with the list. A null findExp concatenates as nothing.
                SqlCommand cmd = new SqlCommand(
                    "SELECT COUNT(*) FROM T_Housesale RIGHT OUTER JOIN T_Salelog ON T_Housesale.ID = T_Salelog.Salseid WHERE (T_Salelog.Userid >0)" + findExp, conn);

                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                
                conn.Open();
                return (int)ExecuteScalar(cmd);
            }
        }
        #endregion

        #region 方法 GetById
        /// <summary>
        /// 检索表T_Salelog一条记录
        /// </summary>
        /// <returns>数据对像</returns>
        public override SalelogTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // T_Salelog.* supplies ID, Userid, Tyuserid, Salseid and Adddate. Unlike the list
                // query, there is no Userid > 0 filter here, so any ID can be fetched.
                SqlCommand cmd = new SqlCommand(
                    "SELECT T_Salelog.*, T_Housesale.Area, T_Housesale.Address, T_Housesale.Linkman, T_Housesale.Bphone FROM T_Housesale RIGHT OUTER JOIN T_Salelog ON T_Housesale.ID = T_Salelog.Salseid WHERE T_Salelog.ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                
                conn.Open();
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
                // SingleRow yields at most one row; null is returned when the ID doesn't exist.
                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                return null;
            }
        }
        #endregion

        #region 方法 IsSafeSortExpression
        private static bool IsSafeSortExpression(string sortExpression)
        {
            // Dots are allowed, which lets the required table-qualified names such as
            // "T_Salelog.ID DESC" through.
            return Regex.IsMatch(sortExpression, @"^[\w\s\.,\[\]]+$");
        }
        #endregion
    }
}
