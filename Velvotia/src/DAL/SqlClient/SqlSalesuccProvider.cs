/*
 * SQL Server implementation of the Salesucc provider. Writes touch only T_Salesucc's four link
 * columns, while reads join T_Salesucc to T_SaleAgreement and T_HouseSale so each row also carries
 * agreement numbers, money, department IDs and house details. Each method opens its own connection
 * inside a using block and finishes reading before the block ends. GetSalesuccs delegates to
 * GetSaleAndSuccs without a department filter, and callers narrow results further by passing SQL
 * text in findExp.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Idcwest.Data;
using Velvotia.Common;
using System.Collections.Generic;
using Velvotia.DAL.Table;
using Velvotia.DAL.Provider;

namespace Velvotia.DAL.SqlClient
{
	/// <summary>
	/// Data access class for SqlClient
	/// </summary>
	public class SqlSalesuccProvider : SalesuccProvider
	{
        /// <summary>
        /// 添加成交情况表
        /// </summary>
        /// <param name="table">成交情况实体信息</param>
        /// <returns>新增ID</returns>
        public override int Insert(SalesuccTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // Only the four link columns are written; ID is left for the database to assign,
                // and the joined fields in table are ignored.
                SqlCommand comm = new SqlCommand("INSERT INTO T_Salesucc (SaleID,SaleAgreementID,Adddate,UserID) VALUES (@SaleID,@SaleAgreementID,@Adddate,@UserID)", conn);
                comm.Parameters.Add("@SaleID", SqlDbType.Int).Value = table.SaleID;
                comm.Parameters.Add("@SaleAgreementID", SqlDbType.Int).Value = table.SaleAgreementID;
                comm.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                comm.Parameters.Add("@UserID", SqlDbType.Int).Value = table.UserID;
                conn.Open();
                // ExecuteNonQuery's int is returned unchanged.
                return ExecuteNonQuery(comm);
            }
        }
        
    	/// <summary>
        /// 更新成交情况表
        /// </summary>
        /// <param name="table">成交情况实体信息</param>
        /// <returns>更新是否成功</returns>
		public override bool Update(SalesuccTable table)
		{
            using (SqlConnection conn = new SqlConnection(ConnectionString))
			{
                // All four link columns are overwritten from table, and the row is matched by
                // table.ID.
                SqlCommand comm = new SqlCommand("UPDATE T_Salesucc SET SaleID = @SaleID,SaleAgreementID = @SaleAgreementID,Adddate = @Adddate,UserID = @UserID WHERE ID=@ID", conn);
                comm.Parameters.Add("@SaleID", SqlDbType.Int).Value = table.SaleID;
                comm.Parameters.Add("@SaleAgreementID", SqlDbType.Int).Value = table.SaleAgreementID;
                comm.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                comm.Parameters.Add("@UserID", SqlDbType.Int).Value = table.UserID;
                comm.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
				conn.Open();
				int rowAffected = ExecuteNonQuery(comm);
				// True only when exactly one row changed, so an ID with no row gives false.
				return (rowAffected == 1);
			}
		}
        
        /// <summary>
        /// 删除成交情况表
        /// </summary>
        /// <param name="id">成交情况编号</param>
        /// <returns>删除是否成功</returns>
		public override bool Delete(int id)
		{
            using (SqlConnection conn = new SqlConnection(ConnectionString))
			{
                SqlCommand comm = new SqlCommand("DELETE FROM T_Salesucc WHERE ID=@ID", conn);

                comm.Parameters.Add("@ID", SqlDbType.Int).Value = id;
				conn.Open();
				int rowAffected = ExecuteNonQuery(comm);
				// False when no row has this ID.
				return (rowAffected == 1);
			}
		}

        /// <summary>
        /// 获取成交情况表列表
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">开始行.</param>
        /// <param name="maximumRows">返回最大行.</param>
        /// <returns>成交情况列表</returns>
		public override List<SalesuccTable> GetSalesuccs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
		{
            // deptID 0 tells GetSaleAndSuccs to skip the department condition, so rows of every
            // department are returned.
            return GetSaleAndSuccs(findExp, 0, sortExpression, startRowIndex, maximumRows);
		}
        
        /// <summary>
        /// 获取成交情况表列表
        /// </summary>
        /// <param name="findExp">查找条件</param>
        /// <param name="deptId">部门ID</param>
        /// <param name="sortExpression">排序表达式</param>
        /// <param name="startRowIndex">开始行.</param>
        /// <param name="maximumRows">返回最大行.</param>
        /// <returns>成交情况列表</returns>
        public override List<SalesuccTable> GetSaleAndSuccs(string findExp, int deptID, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // A sort expression that is empty, or that contains anything but word characters,
                // spaces, dots and commas, is replaced by the default of newest ID first. For
                // example, "T_HouseSale.Area ASC" is kept, while one containing a parenthesis or a
                // quote falls back to the default.
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                    sortExpression = " T_Salesucc.ID DESC";
                string sql = "SELECT T_Salesucc.*, T_SaleAgreement.Sjbh, T_SaleAgreement.Htbh";
                sql += ",T_SaleAgreement.Jfmoney, T_SaleAgreement.AgreementBH";
                sql += " ,T_SaleAgreement.DeptID AS SaleAgreementDeptID,T_HouseSale.DeptID AS HouseSaleDeptID,";
                sql += " T_HouseSale.Area, T_HouseSale.Address,T_HouseSale.IsAgreement";
                // The right outer join keeps every T_Salesucc row even when it has no matching
                // agreement, and the left join keeps it even when it has no matching house.
                sql += " FROM T_SaleAgreement RIGHT OUTER JOIN T_Salesucc ON ";
                sql += " T_SaleAgreement.ID = T_Salesucc.SaleAgreementID LEFT OUTER JOIN";
                sql += " T_HouseSale ON T_Salesucc.SaleID = T_HouseSale.ID";
                // This condition holds for every stored row and gives findExp a WHERE clause to
                // extend. findExp is appended verbatim, so it must begin with a connective such as
                // " AND".
                sql += " WHERE T_Salesucc.ID>0";
                if (!string.IsNullOrEmpty(findExp))
                    sql += findExp;
                // A row matches when either its house or its agreement belongs to the department.
                if (deptID != 0)
                    sql += " AND (T_HouseSale.DeptID=@DeptID OR T_SaleAgreement.DeptID=@DeptID)";

                sql += " ORDER BY " + sortExpression;
                // Paging depends on the ORDER BY appended just above. With startRowIndex 20 and
                // maximumRows 10, rows 21 to 30 are returned; with maximumRows 0 or less, every
                // row is returned.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand comm = new SqlCommand(sql, conn);
                
                // All three parameters are bound every time, even when the SQL text does not use
                // them.
                comm.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                comm.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                comm.Parameters.Add("@DeptID", SqlDbType.Int).Value = deptID;
                conn.Open();
                // The list is built completely before the using block closes the connection.
                return GetListFromReader(ExecuteReader(comm));
            }
        }

        /// <summary>
        /// 获取成交情况表数量
        /// </summary>
        /// <param name="findExp">查询条件</param>
        /// <returns>成交情况数量</returns>
        public override int GetSalesuccsCount(string findExp)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			{
                // Uses the same joins and base condition as GetSaleAndSuccs, so for a given
                // findExp this counts the rows that query would list without the department filter
                // or paging.
                string sql = "SELECT COUNT(*) FROM T_SaleAgreement RIGHT OUTER JOIN T_Salesucc ON ";
                sql += " T_SaleAgreement.ID = T_Salesucc.SaleAgreementID LEFT OUTER JOIN";
                sql += " T_HouseSale ON T_Salesucc.SaleID = T_HouseSale.ID";
                sql += " WHERE T_Salesucc.ID>0" + findExp;
                SqlCommand comm = new SqlCommand(sql, conn);
                comm.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
				// COUNT(*) yields an int, so the unboxing cast matches the scalar's type.
				return (int)ExecuteScalar(comm);
			}
		}
        
        /// <summary>
        /// 按编号获取成交情况表
        /// </summary>
        /// <param name="id">成交情况编号</param>
        /// <returns>成交情况实体</returns>
		public override SalesuccTable GetById(int id)
		{
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                string sql = "SELECT T_Salesucc.*, T_SaleAgreement.Sjbh, T_SaleAgreement.Htbh";
                sql += ",T_SaleAgreement.Jfmoney, T_SaleAgreement.AgreementBH";
                sql += " ,T_SaleAgreement.DeptID AS SaleAgreementDeptID,T_HouseSale.DeptID AS HouseSaleDeptID,";
                sql += " T_HouseSale.Area, T_HouseSale.Address,T_HouseSale.IsAgreement";
                sql += " FROM T_SaleAgreement RIGHT OUTER JOIN T_Salesucc ON ";
                sql += " T_SaleAgreement.ID = T_Salesucc.SaleAgreementID LEFT OUTER JOIN";
                sql += " T_HouseSale ON T_Salesucc.SaleID = T_HouseSale.ID";
                sql += " WHERE T_Salesucc.ID=@ID";

                SqlCommand comm = new SqlCommand(sql, conn);

                comm.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                // SingleRow asks for at most one row, and the ID is matched exactly.
                IDataReader reader = ExecuteReader(comm, CommandBehavior.SingleRow);

                // Null when no row has this ID.
                if (reader.Read())
                    return GetFromReader(reader);
                else
                    return null;
            }
		}
        
	}
}
