/*
 * SQL Server data access for T_Hiresucc, whose rows point to a T_Househire record through HireID
 * and to a T_HireAgreement record through HireAgreementID. Writes touch only T_Hiresucc. Reads
 * join both related tables, so each HiresuccTable also carries the agreement's Zjbh, Htbh, Jfmoney
 * and AgreementBH, both department IDs, and the house's Area, Address and IsAgreement.
 * GetHiresuccs is GetHireAndSuccs without a department filter, and the count query uses the same
 * joins and base condition as the listing.
 */
namespace Velvotia.DAL.SqlClient
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;
    using Velvotia.DAL.Provider;
    using Velvotia.DAL.Table;

    /// <summary>
    /// Represents a SQL Server implementation of the HiresuccProvider.
    /// </summary>
    public class SqlHiresuccProvider : HiresuccProvider
    {
        #region Methods
        /// <summary>
        /// Returns what ExecuteNonQuery reports, not the new row's ID.
        /// </summary>
        public override int Insert(HiresuccTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("INSERT INTO T_Hiresucc (HireID,HireAgreementID,Adddate) VALUES (@HireID,@HireAgreementID,@Adddate)", connection);
                cmd.Parameters.Add("@HireID", SqlDbType.Int).Value = table.HireID;
                cmd.Parameters.Add("@HireAgreementID", SqlDbType.Int).Value = table.HireAgreementID;
             
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret;
            }
        }

        /// <summary>
        /// True only when exactly one row matched the ID.
        /// </summary>
        public override bool Update(HiresuccTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_Hiresucc SET HireID = @HireID,HireAgreementID = @HireAgreementID,Adddate = @Adddate WHERE ID=@ID", connection);
                cmd.Parameters.Add("@HireID", SqlDbType.Int).Value = table.HireID;
                cmd.Parameters.Add("@HireAgreementID", SqlDbType.Int).Value = table.HireAgreementID;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret == 1;
            }
        }

        /// <summary>
        /// True only when exactly one row was removed.
        /// </summary>
        public override bool Delete(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Hiresucc WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = id;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret == 1;
            }
        }
        public override List<HiresuccTable> GetHiresuccs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            // Passing deptID 0 skips the department condition, so rows of all departments are
            // listed.
            return GetHireAndSuccs(findExp, 0, sortExpression, startRowIndex, maximumRows);
        }

        public override List<HiresuccTable> GetHireAndSuccs(string findExp, int deptID, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {

                // Same sort-text check as the other providers, but the fallback qualifies ID with
                // T_Hiresucc because the joined tables also have an ID column, which would make a
                // bare "ID" ambiguous.
                if (String.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                    sortExpression = " T_Hiresucc.ID DESC";
                String sql = "SELECT T_Hiresucc.*, T_HireAgreement.Zjbh, T_HireAgreement.Htbh";
                sql += ",T_HireAgreement.Jfmoney, T_HireAgreement.AgreementBH";
                sql += " ,T_HireAgreement.DeptID AS HireAgreementDeptID,T_Househire.DeptID AS HousehireDeptID,";
                sql += " T_Househire.Area, T_Househire.Address,T_Househire.IsAgreement";
                // The RIGHT OUTER JOIN keeps every T_Hiresucc row even without a matching
                // agreement, and the LEFT OUTER JOIN keeps it without a matching house; the
                // missing side's columns come back NULL.
                sql += " FROM T_HireAgreement RIGHT OUTER JOIN T_Hiresucc ON ";
                sql += " T_HireAgreement.ID = T_Hiresucc.HireAgreementID LEFT OUTER JOIN";
                sql += " T_Househire ON T_Hiresucc.HireID = T_Househire.ID";
                // This base condition is always present, so findExp is appended directly and must
                // begin with its own connector, such as " AND ...". Unlike the other providers, no
                // WHERE is added around it.
                sql += " WHERE T_Hiresucc.ID>0";
                if (!String.IsNullOrEmpty(findExp))
                {
                    sql += findExp;
                }
                // A positive deptID matches rows where either the house or the agreement belongs
                // to that department. For example, 3 adds " AND (T_Househire.DeptID =3 OR
                // T_HireAgreement.DeptID =3)". Being an int, the value puts only digits into the
                // text.
                if (deptID>0)
                {
                    sql += " AND (T_Househire.DeptID ="+deptID+" OR T_HireAgreement.DeptID ="+deptID+")";
                }
          
                if (String.IsNullOrEmpty(sortExpression))
                    sortExpression = " ID DESC";
                sql = sql + " ORDER BY " + sortExpression;
                // Paging is added only for a positive maximumRows; startRowIndex 0 with
                // maximumRows 15 returns the first 15 rows.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";

                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                connection.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }
        
        public override int GetHiresuccsCount(string findExp)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Uses the same joins and base condition as GetHireAndSuccs, with findExp appended
                // right after "T_Hiresucc.ID>0", but has no deptID filter of its own.
                String sql = "SELECT COUNT(*) FROM T_HireAgreement RIGHT OUTER JOIN T_Hiresucc ON ";
                sql += " T_HireAgreement.ID = T_Hiresucc.HireAgreementID LEFT OUTER JOIN";
                sql += " T_Househire ON T_Hiresucc.HireID = T_Househire.ID";
                sql += " WHERE T_Hiresucc.ID>0" + findExp;
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                connection.Open();
                return (int)ExecuteScalar(cmd);
            }
        }
        public override HiresuccTable GetById(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Same joined column list as the listing, limited to one T_Hiresucc.ID; the method
                // returns null when no row matches.
                String sql = "SELECT T_Hiresucc.*, T_HireAgreement.Zjbh, T_HireAgreement.Htbh";
                sql += ",T_HireAgreement.Jfmoney, T_HireAgreement.AgreementBH";
                sql += " ,T_HireAgreement.DeptID AS HireAgreementDeptID,T_Househire.DeptID AS HousehireDeptID,";
                sql += " T_Househire.Area, T_Househire.Address,T_Househire.IsAgreement";
                sql += " FROM T_HireAgreement RIGHT OUTER JOIN T_Hiresucc ON ";
                sql += " T_HireAgreement.ID = T_Hiresucc.HireAgreementID LEFT OUTER JOIN";
                sql += " T_Househire ON T_Hiresucc.HireID = T_Househire.ID";
                sql += " WHERE T_Hiresucc.ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = id;

                connection.Open();
                IDataReader dr = ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (dr.Read())
                {
                    return GetFromReader(dr);
                }
                return null;
            }
        }
        #endregion
    }
}
