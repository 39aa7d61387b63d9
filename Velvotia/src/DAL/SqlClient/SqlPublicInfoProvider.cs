/*
 * SQL Server data access for T_PublicInfo rows, each holding a Userid, Content and Adddate. Every
 * method opens its own connection, runs one statement through the base provider's helpers and maps
 * rows with GetFromReader or GetListFromReader. Reads come either as sorted OFFSET/FETCH pages
 * (GetPublicInfos) or as a newest-first top-N slice (GetNumPublicInfo). Both take a filter string
 * that becomes the WHERE clause.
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
    /// Represents a SQL Server implementation of the PublicInfoProvider.
    /// </summary>
    public class SqlPublicInfoProvider : PublicInfoProvider
    {
        #region Methods
        /// <summary>
        /// Returns what ExecuteNonQuery reports for the insert.
        /// </summary>
        public override int Insert(PublicInfoTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("INSERT INTO T_PublicInfo (Userid,Content,Adddate) VALUES (@Userid,@Content,@Adddate)", connection);
                cmd.Parameters.Add("@Userid", SqlDbType.NVarChar).Value = table.Userid;
                cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@ID ", SqlDbType.Int).Direction = ParameterDirection.Output;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret;
            }
        }

        /// <summary>
        /// True only when exactly one row matched the ID.
        /// </summary>
        public override bool Update(PublicInfoTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_PublicInfo SET Userid = @Userid,Content = @Content,Adddate = @Adddate WHERE ID=@ID", connection);
                cmd.Parameters.Add("@Userid", SqlDbType.NVarChar).Value = table.Userid;
                cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret == 1;
            }
        }

        /// <summary>
        /// True only when exactly one row with that ID was removed.
        /// </summary>
        public override bool Delete(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_PublicInfo WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret == 1;
            }
        }

        public override List<PublicInfoTable> GetPublicInfos(string findExp,string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // The sort text is kept only if it has just word characters, whitespace, dots and
                // commas; otherwise rows are ordered newest ID first.
                if (String.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                    sortExpression = " ID DESC";
                // The leading space in " WHERE " matters because the table name below has no
                // trailing space; an empty or null filter leaves "SELECT * FROM T_PublicInfo ORDER
                // BY ...".
                if (!String.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                String sql = "SELECT * FROM T_PublicInfo" + findExp + " ORDER BY " + sortExpression;
                // Paging is added only for a positive maximumRows; with 0, all matching rows are
                // returned.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                connection.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        public override int GetPublicInfosCount(string findExp)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Same WHERE prefixing as GetPublicInfos, so counts agree with the listed rows.
                if (!String.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_PublicInfo" + findExp, connection);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                connection.Open();
                return (int)ExecuteScalar(cmd);
            }
        }

        /// <summary>
        /// num is written into the text as TOP n, and rows come newest first by ID. For example,
        /// num 5 gives the five highest matching IDs. num 0 returns no rows, and SQL Server rejects
        /// a negative TOP value.
        /// </summary>
        public override List<PublicInfoTable> GetNumPublicInfo(string findExp, int num)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {

                if (!String.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                SqlCommand cmd = new SqlCommand("SELECT TOP " + num + " * FROM T_PublicInfo" + findExp + " ORDER BY ID DESC ", connection);
                cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;

                connection.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        public override PublicInfoTable GetById(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_PublicInfo WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                connection.Open();
                // SingleRow asks for at most one row; the method returns null when no row has the
                // ID.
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
