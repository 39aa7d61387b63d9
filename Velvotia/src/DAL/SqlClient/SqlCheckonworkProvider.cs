/*
 * SQL Server data access for the T_Checkonwork table. Each method opens its own SqlConnection in a
 * using block, builds one SqlCommand and runs it through the base provider's ExecuteNonQuery,
 * ExecuteScalar or ExecuteReader helpers, with rows mapped by GetFromReader and GetListFromReader.
 * Insert and Update bind the same four columns: Userid, Satus, Content and Adddate. Listing and
 * counting accept a filter string that becomes the WHERE clause, and two lookups find a user's row
 * for a single calendar day.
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
    /// Represents a SQL Server implementation of the CheckonworkProvider.
    /// </summary>
    public class SqlCheckonworkProvider : CheckonworkProvider
    {
        #region Methods
        /// <summary>
        /// Returns what ExecuteNonQuery reports for the statement, not a generated ID.
        /// </summary>
        public override int Insert(CheckonworkTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("INSERT INTO T_Checkonwork (Userid,Satus,Content,Adddate) VALUES (@Userid,@Satus,@Content,@Adddate)", connection);
                cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
                cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret;
            }
        }

        /// <summary>
        /// True only when exactly one row matched the ID; an unknown ID changes nothing and gives
        /// false.
        /// </summary>
        public override bool Update(CheckonworkTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_Checkonwork SET Userid = @Userid,Satus = @Satus,Content = @Content,Adddate = @Adddate WHERE ID=@ID", connection);
                cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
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
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Checkonwork WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                connection.Open();
                int ret = ExecuteNonQuery(cmd);
                return ret == 1;
            }
        }

        public override List<CheckonworkTable> GetCheckonworks(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {

                // The sort text is kept only if it consists of word characters, whitespace, dots
                // and commas. For example, "Adddate DESC, ID" passes, while "ID(1)" fails on the
                // parentheses and falls back to " ID DESC".
                if (String.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                    sortExpression = " ID DESC";
                // A non-empty findExp is taken as a complete condition and prefixed with WHERE; an
                // empty or null one leaves the query unfiltered.
                if (!String.IsNullOrEmpty(findExp))
                    findExp = " WHERE "+findExp;
                String sql = "SELECT * FROM T_Checkonwork " + findExp + " ORDER BY " + sortExpression;
                // OFFSET/FETCH is added only for a positive maximumRows; with 0, every row comes
                // back in sort order. For example, startRowIndex 20 with maximumRows 10 returns
                // the 21st to 30th rows.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                connection.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        public override int GetCheckonworksCount(string findExp)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Uses the same WHERE prefixing as GetCheckonworks, so the count matches the
                // listed rows. The leading space of " WHERE " separates it from the table name,
                // which has no trailing space here.
                if (!String.IsNullOrEmpty(findExp))
                    findExp = " WHERE "+findExp;
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_Checkonwork" + findExp, connection);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                connection.Open();
                // COUNT(*) comes back as an int, so the cast unboxes it directly.
                return (int)ExecuteScalar(cmd);
            }
        }

        public override CheckonworkTable GetById(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Checkonwork WHERE ID=@ID", connection);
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
        public override CheckonworkTable GetByUserid(int userid)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Matches rows whose Adddate falls on the server's current date: the DATEDIFF
                // year, month and day checks are all zero only on the same calendar day. There is
                // no ORDER BY, so if several rows match, which one is returned is not fixed.
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Checkonwork WHERE Userid=@UserID AND  datediff(yy,Adddate,getdate())=0 AND datediff(m,Adddate,getdate())=0 AND datediff(d,Adddate,getdate())=0", connection);
                cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;

                connection.Open();
                IDataReader dr = ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (dr.Read())
                {
                    return GetFromReader(dr);
                }
                return null;
            }
        }
        public override CheckonworkTable GetByUseridAndAdddate(int userid, DateTime adddate)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Same calendar-day test as GetByUserid but against the supplied adddate, so any
                // time on that date matches. For example, an adddate at noon finds a row stamped
                // earlier that morning.
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Checkonwork WHERE Userid=@UserID AND  datediff(yy,Adddate,@Adddate)=0 AND datediff(m,Adddate,@Adddate)=0 AND datediff(d,Adddate,@Adddate)=0", connection);
                cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = adddate;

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
