/*
 * Implements the user-record provider against SQL Server for T_Userrec rows holding UserID,
 * Content, DeptID and Rectime. Each call opens its own connection, sends values as parameters and
 * maps rows with the inherited GetListFromReader or GetFromReader. Three list methods share one
 * pattern: a validated sort that falls back to " ID DESC", then optional OFFSET/FETCH paging.
 * GetUserrecs filters with caller text, while GetUserrecsByDeptID and GetUserrecsByUserID filter
 * on a parameter. GetUserrecsCount counts with the same caller-text rule as GetUserrecs.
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

    public class SqlUserrecProvider : UserrecProvider
    {
        #region 构造函数 SqlUserrecProvider
        public SqlUserrecProvider() { }
        #endregion

        #region 方法 Insert
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <returns>返回影响行数</returns>
        public override int Insert(UserrecTable table)
        {
            // Returns the affected-row count, normally 1. ID isn't sent, and the new value isn't
            // reported back.
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "INSERT INTO T_Userrec (UserID,Content,DeptID,Rectime) VALUES (@UserID,@Content,@DeptID,@Rectime)", conn);

                cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = table.UserID;
                cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Rectime", SqlDbType.DateTime).Value = table.Rectime;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return ret;
            }
        }
        #endregion
        
        #region 方法 Update
        /// <summary>
        /// 更新表T_Userrec数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public override bool Update(UserrecTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Overwrites all four fields of the row with this ID; returns false unless exactly
                // one row changed.
                SqlCommand cmd = new SqlCommand(
                    "UPDATE T_Userrec SET UserID = @UserID,Content = @Content,DeptID=@DeptID,Rectime = @Rectime WHERE ID=@ID", conn);

                cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = table.UserID;
                cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Rectime", SqlDbType.DateTime).Value = table.Rectime;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return (ret == 1);
            }
        }
        #endregion

        #region 方法 Delete
        /// <summary>
        /// 删除表T_Userrec数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Returns true only when exactly one row was removed; an unknown ID gives false.
                SqlCommand cmd = new SqlCommand(
                    "DELETE FROM T_Userrec WHERE ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return (ret == 1);
            }
        }
        #endregion
        
        #region 方法 GetUserrecs
        /// <summary>
        /// 根据条件查找表T_Userrec数据
        /// </summary>
        /// <param name="findExp">查找表达式</param>
        /// <param name="sortExpression">排序方式</param>
        /// <param name="startRowIndex">开始行索引</param>
        /// <param name="maximumRows">最大行数</param>
        /// <returns>泛型数据集合</returns>
        public override List<UserrecTable> GetUserrecs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Keeps the sort only when IsSafeSortExpression accepts it; otherwise rows come
                // highest ID first.
                if (string.IsNullOrEmpty(sortExpression) || !IsSafeSortExpression(sortExpression))
                {
                    sortExpression = " ID DESC";
                }
                if (!string.IsNullOrEmpty(findExp))
                {
                    // findExp must be a bare condition, e.g. "DeptID=2 AND UserID=9" becomes "
                    // WHERE DeptID=2 AND UserID=9"; null or empty lists all rows.
                    findExp = " WHERE " + findExp;
                }
                string strSql = "SELECT * FROM T_Userrec" + findExp + " ORDER BY " + sortExpression;
                // maximumRows of 0 or less disables paging. startRowIndex 40 with maximumRows 20
                // returns rows 41 to 60.
                if (maximumRows > 0)
                {
                    strSql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                }
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                conn.Open();
                // The reader is fully consumed into the list before the connection is disposed.
                return GetListFromReader(ExecuteReader(cmd));
            }

        }
        #endregion
        
        #region 方法 GetUserrecsByDeptID
        /// <summary>
        /// 根据部门查找表T_Userrec数据
        /// </summary>
        /// <param name="deptId">部门编号</param>
        /// <returns>泛型数据集合</returns>
        public override List<UserrecTable> GetUserrecsByDeptID(int deptId, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                if (string.IsNullOrEmpty(sortExpression) || !IsSafeSortExpression(sortExpression))
                {
                    sortExpression = " ID DESC";
                }
                // The department filter travels as a parameter; only the sort text is spliced in,
                // and only after validation.
                string strSql = "SELECT * FROM T_Userrec WHERE DeptID=@DeptID ORDER BY " + sortExpression;
                if (maximumRows > 0)
                {
                    // Same paging rule as GetUserrecs, so callers can page departments and
                    // free-form lists alike.
                    strSql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                }
                SqlCommand cmd = new SqlCommand(strSql, conn);

                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = deptId;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                
                conn.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }

        }
        #endregion
        
        #region 方法 GetUserrecsByUserID
        /// <summary>
        /// 根据用户查找表T_Userrec数据
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>泛型数据集合</returns>
        public override List<UserrecTable> GetUserrecsByUserID(int userId, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                if (string.IsNullOrEmpty(sortExpression) || !IsSafeSortExpression(sortExpression))
                {
                    sortExpression = " ID DESC";
                }
                // Works like the department query but filters on UserID.
                string strSql = "SELECT * FROM T_Userrec WHERE UserID=@UserID ORDER BY " + sortExpression;
                if (maximumRows > 0)
                {
                    strSql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                }
                SqlCommand cmd = new SqlCommand(strSql, conn);

                cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userId;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                
                conn.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }

        }
        #endregion
        
        #region 方法 GetUserrecsCount
        /// <summary>
        /// 得到表T_Userrec行总数
        /// </summary>
        /// <returns>记录总数</returns>
        public override int GetUserrecsCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                if (!string.IsNullOrEmpty(findExp))
                {
                    // Wraps findExp exactly as GetUserrecs does, so both agree on the total for
                    // one findExp. For the department or user lists, pass "DeptID=5" or "UserID=7"
                    // here to get their totals.
                    findExp = " WHERE " + findExp;
                }
                SqlCommand cmd = new SqlCommand(
                    "SELECT COUNT(*) FROM T_Userrec" + findExp, conn);

                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                
                conn.Open();
                return (int)ExecuteScalar(cmd);
            }
        }
        #endregion

        #region 方法 GetById
        /// <summary>
        /// 检索表T_Userrec一条记录
        /// </summary>
        /// <returns>数据对像</returns>
        public override UserrecTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "SELECT * FROM T_Userrec WHERE ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                
                conn.Open();
                // SingleRow reads at most one row; null is returned if the ID doesn't exist.
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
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
            // Accepts only word characters, whitespace, dots, commas and square brackets, and
            // needs at least one character. "Rectime DESC, ID" passes; a sort containing a quote
            // or semicolon is replaced by the default.
            return Regex.IsMatch(sortExpression, @"^[\w\s\.,\[\]]+$");
        }
        #endregion
    }
}
