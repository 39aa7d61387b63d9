/*
 * Implements the role provider against the SQL Server tables T_Role and T_User using SqlClient.
 * Each method opens its own SqlConnection inside a using block, builds a SqlCommand with typed
 * parameters and runs it through the DataAccess helpers ExecuteNonQuery, ExecuteReader or
 * ExecuteScalar. Rows are turned into RoleTable objects by the inherited GetFromReader and
 * GetListFromReader before the using block closes the connection. Listing and counting append a
 * caller-supplied condition as a WHERE clause. GetRoles first checks the sort expression against a
 * pattern before putting it into the query.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Idcwest.Data;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{
    public class SqlRoleProvider : Velvotia.DAL.Provider.RoleProvider
    {
        #region Insert Update Delete
        /// <summary>
        /// 插入一个Table
        /// </summary>
        /// <param name="table">Table对象</param>
        /// <returns></returns>
        public override int Insert(RoleTable table)
        {

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // No ID column is listed, so only name, description and permission are written.
                SqlCommand cmd =new SqlCommand("INSERT INTO T_Role (RoleName,RoleDesc,Permession) VALUES (@RoleName,@RoleDesc,@Permession)", conn);
                cmd.Parameters.Add("@RoleName", SqlDbType.NVarChar).Value = table.RoleName;
                cmd.Parameters.Add("@RoleDesc", SqlDbType.NVarChar).Value = table.RoleDesc;
                cmd.Parameters.Add("@Permession", SqlDbType.NVarChar).Value = table.Permession;
                conn.Open();
                // Returns the helper's result as is, unlike Update and Delete, which compare it to
                // 1.
                int result = base.ExecuteNonQuery(cmd);
                return  result;
                
                
              }
        }
        /// <summary>
        /// 更新一个Table
        /// </summary>
        /// <returns></returns>
        public override bool Update(RoleTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd =new SqlCommand("UPDATE T_Role SET RoleName = @RoleName,RoleDesc = @RoleDesc,Permession = @Permession WHERE ID=@ID", conn);

                cmd.Parameters.Add("@RoleName", SqlDbType.NVarChar).Value = table.RoleName;
                cmd.Parameters.Add("@RoleDesc", SqlDbType.NVarChar).Value = table.RoleDesc;
                cmd.Parameters.Add("@Permession", SqlDbType.NVarChar).Value = table.Permession;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value =table.ID;
                conn.Open();
                int result = base.ExecuteNonQuery(cmd);
                // Success means the helper reported exactly one affected row, so an ID with no
                // matching row yields false.
                return result == 1;
            }
        }
        /// <summary>
        /// 删除一个指定的Id的Table
        /// </summary>
        /// <returns></returns>
        public override bool Delete(int id)
        {
            // Repeats the in-use check so that direct callers of the provider cannot remove a role
            // referenced in T_User either. The check opens its own connection before this one.
            if (IsUsered(id))//角色已用不允许删除
                return false;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Role WHERE ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = id;
                conn.Open();
                int result = base.ExecuteNonQuery(cmd);
                return result == 1;
            }
        }
        #endregion

        #region Getting Methods

        public override List<RoleTable> GetRoles(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            // A null or empty sort falls back to newest first by ID.
            if (string.IsNullOrEmpty(sortExpression)) sortExpression = " ID DESC";
            // Accepts only comma-separated column names, each optionally followed by ASC or DESC
            // in any letter case. "RoleName asc, ID DESC" passes, while "ID; DELETE" or
            // "LEN(RoleName)" does not and is replaced by the default.
            if (!Regex.IsMatch(sortExpression, @"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
                sortExpression = " ID DESC";
            // findExp goes into the SQL text as written after WHERE, and a null or empty condition
            // adds no clause.
            if (!string.IsNullOrEmpty(findExp)) findExp = " WHERE " + findExp;
            string sql = "SELECT * FROM T_Role " + findExp + " ORDER BY " + sortExpression;
            // OFFSET/FETCH is valid only after ORDER BY, which is always present here. With
            // startRowIndex 20 and maximumRows 10 it returns rows 21 to 30 of the sorted set, and
            // maximumRows 0 or less returns all rows.
            if (maximumRows > 0) sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand command = new SqlCommand(sql, conn);
                // Both parameters are added even when the statement has no paging clause.
                command.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                command.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                conn.Open();

                // The whole list is built before the using block closes the connection, so the
                // caller never holds an open reader.
                return GetListFromReader(ExecuteReader(command));
            }
        }

        public override int GetRolesCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // The WHERE text starts with a space, so the statement reads, for example, "SELECT
                // COUNT(*) FROM T_Role WHERE RoleName='x'".
                if (!string.IsNullOrEmpty(findExp)) findExp = " WHERE " + findExp;
                SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM T_Role" + findExp, conn);
                command.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();

                // COUNT(*) returns an int, which is what the unboxing cast needs.
                return (int)ExecuteScalar(command);
            }
        }

        public override RoleTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Role WHERE ID=@ID", conn);
                
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();

                // With no matching row, Read returns false and the method returns null.
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);

                if (reader.Read())
                {
                    return GetFromReader(reader);
                }

                return null;
            }
        }

        public override bool IsExist(string roleName)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // True when at least one row has this name; the match follows the column's
                // collation.
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Role WHERE RoleName=@RoleName", conn);

                cmd.Parameters.Add("@RoleName", SqlDbType.NVarChar).Value = roleName;
                conn.Open();

                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);

                if (reader.Read())
                {
                    return true;
                }

                return false;
            }
        }
        public override bool IsUsered(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // Any T_User row whose RoleID equals the id marks the role as in use.
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_User WHERE RoleID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();

                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);

                if (reader.Read())
                {
                    return true;
                }

                return false;
            }
        }
        #endregion
    }
}
