/*
 * Implements the call-in record provider against the T_Callinrec table through SqlClient, opening
 * a new connection inside a using block for each call. Column values and IDs are sent as typed
 * parameters. The list queries build their ORDER BY from a sort expression that must match
 * SortPattern, and fall back to " ID DESC" when it does not. When maximumRows is positive they
 * page with OFFSET/FETCH. Results come back through the base class's GetFromReader and
 * GetListFromReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Velvotia.Config;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;


namespace Velvotia.DAL.SqlClient
{
    public class SqlCallinrecProvider : CallinrecProvider
    {
        /// <summary>
        /// Accepts one or more comma-separated word names, each optionally followed by ASC or DESC
        /// in any letter case. For example "Callintime DESC, ID" matches, while "Callintime DESC,
        /// 1+1" does not.
        /// </summary>
        private static readonly Regex SortPattern = new Regex(@"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase);

        public override int Insert(CallinrecTable table)
        {

            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {

                // SCOPE_IDENTITY returns a numeric value, and the CAST AS int in the SQL is what
                // lets the (int) unboxing below succeed.
                SqlCommand cmd = new SqlCommand("INSERT INTO T_Callinrec (ClientName,Phone,Sex,Callintype,DeptID,Callintime) VALUES (@ClientName,@Phone,@Sex,@Callintype,@DeptID,@Callintime); SELECT CAST(SCOPE_IDENTITY() AS int)", connection);
                cmd.Parameters.Add("@ClientName", SqlDbType.NVarChar).Value = table.ClientName;
                    cmd.Parameters.Add("@Phone", SqlDbType.NVarChar).Value = table.Phone;
                    cmd.Parameters.Add("@Sex", SqlDbType.NVarChar).Value = table.Sex;
                    cmd.Parameters.Add("@Callintype", SqlDbType.NVarChar).Value = table.Callintype;
                    cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                    cmd.Parameters.Add("@Callintime", SqlDbType.DateTime).Value = table.Callintime;
                
                connection.Open();
                // The scalar is the ID generated for the row inserted by this command.
                int newId = (int)ExecuteScalar(cmd);
                return newId;
            }
        }

        public override bool Update(CallinrecTable table)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {

                SqlCommand cmd = new SqlCommand("UPDATE T_Callinrec SET ClientName = @ClientName,Phone = @Phone,Sex = @Sex,Callintype = @Callintype,DeptID=@DeptID,Callintime = @Callintime WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ClientName", SqlDbType.NVarChar).Value = table.ClientName;
                    cmd.Parameters.Add("@Phone", SqlDbType.NVarChar).Value = table.Phone;
                    cmd.Parameters.Add("@Sex", SqlDbType.NVarChar).Value = table.Sex;
                    cmd.Parameters.Add("@Callintype", SqlDbType.NVarChar).Value = table.Callintype;
                    cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                    cmd.Parameters.Add("@Callintime", SqlDbType.DateTime).Value = table.Callintime;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;

                connection.Open();
                int count = ExecuteNonQuery(cmd);
                // Returns false when no row has the given ID, and also when more than one row was
                // affected.
                return (count == 1);
            }
        }

        public override bool Delete(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {

                SqlCommand cmd = new SqlCommand("DELETE FROM T_Callinrec WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                connection.Open();
                int count = ExecuteNonQuery(cmd);
                // Deleting an ID that does not exist affects 0 rows and returns false.
                return (count == 1);
            }
        }

        public override List<CallinrecTable> GetCallinrecs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // An empty sort, or one that fails SortPattern, is replaced with " ID DESC", so
                // the ORDER BY that OFFSET/FETCH requires is present in every query.
                if (string.IsNullOrEmpty(sortExpression) || !SortPattern.IsMatch(sortExpression))
                    sortExpression = " ID DESC";
                // A null or empty filter adds no WHERE clause, so all rows are selected.
                if (!string.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                string sql = "SELECT * FROM T_Callinrec" + findExp + " ORDER BY " + sortExpression;
                // Paging applies only when maximumRows is positive; for example, start 20 and
                // maximum 10 return rows 21 to 30 in sort order. With 0 or less every matching row
                // is returned.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";

                SqlCommand cmd = new SqlCommand(sql, connection);
                // Both paging parameters are added even when the SQL text does not use them.
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

                connection.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        public override List<CallinrecTable> GetCallinrecsByDeptID(int deptId, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                if (string.IsNullOrEmpty(sortExpression) || !SortPattern.IsMatch(sortExpression))
                    sortExpression = " ID DESC";

                // The department is sent as a parameter; only the sort text is joined into the
                // SQL, after the pattern check above.
                string sql = "SELECT * FROM T_Callinrec WHERE DeptID=@DeptID ORDER BY " + sortExpression;
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = deptId;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;


                connection.Open();
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        public override int GetCallinrecsCount(string findExp)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Uses the same WHERE rule as GetCallinrecs, so a list query and its count can be
                // given the same filter.
                if (!string.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_Callinrec" + findExp, connection);

              

                connection.Open();
                // COUNT(*) produces an int in SQL Server, so the unboxing cast matches the scalar
                // type.
                return (int)ExecuteScalar(cmd);
            }
        }
		
        public override CallinrecTable GetById(int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
				
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Callinrec WHERE ID=@ID", connection);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
				
                connection.Open();
                // SingleRow tells the reader that at most one row is wanted, since IDs are looked
                // up one at a time.
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);

                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                // An ID with no matching row returns null instead of throwing.
                return null;
            }
        }
	        
    }
}
