/*
 * Runs the SQL Server reads and writes for the T_Househire table behind HousehireProvider. Every
 * method opens its own SqlConnection inside a using block, builds a command, and passes it to the
 * inherited ExecuteNonQuery, ExecuteScalar or ExecuteReader helpers, and the connection is
 * disposed when the method returns. Rows come back as HousehireTable objects through GetFromReader
 * and GetListFromReader. The Satus column carries a record's state: RecycleIn sets it to 3,
 * Restore sets it to 1, and DelAllRecycle permanently deletes every row with Satus 3.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{	
	public class SqlHousehireProvider : HousehireProvider
	{
		/// <summary>
		/// Writes all 23 data columns; ID is not supplied and is left for the table to assign.
		/// </summary>
		public override int Insert(HousehireTable table)
		{
			using (SqlConnection conn = new SqlConnection(this.ConnectionString))
			{
				string sql = "INSERT INTO T_Househire ";
				sql += "(Area,Source,Sphone,Address,Lc,Hx,Mj,Jfyear,Zhuangxiu,Hireprice,Bnuan,Ptss,Sysm,Bphone,Linkman,Wtsm,Adddate,Userid,Deptid,Invaliddate,Gjxl,Satus,IsAgreement) ";
				sql += "VALUES (@Area,@Source,@Sphone,@Address,@Lc,@Hx,@Mj,@Jfyear,@Zhuangxiu,@Hireprice,@Bnuan,@Ptss,@Sysm,@Bphone,@Linkman,@Wtsm,@Adddate,@Userid,@Deptid,@Invaliddate,@Gjxl,@Satus,@IsAgreement)";

				// The parameter types have to match the columns. Area, Address and the other text
				// fields are sent as NVarChar; Lc, Bnuan, Invaliddate and Satus as Int; Mj and
				// Hireprice as Decimal.
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add("@Area", SqlDbType.NVarChar).Value =table.Area;
				cmd.Parameters.Add("@Source", SqlDbType.NVarChar).Value =table.Source;
				cmd.Parameters.Add("@Sphone", SqlDbType.NVarChar).Value =table.Sphone;
				cmd.Parameters.Add("@Address", SqlDbType.NVarChar).Value =table.Address;
				cmd.Parameters.Add("@Lc", SqlDbType.Int).Value =table.Lc;
				cmd.Parameters.Add("@Hx", SqlDbType.NVarChar).Value =table.Hx;
				cmd.Parameters.Add("@Mj", SqlDbType.Decimal).Value =table.Mj;
				cmd.Parameters.Add("@Jfyear", SqlDbType.NVarChar).Value =table.Jfyear;
				cmd.Parameters.Add("@Zhuangxiu", SqlDbType.NVarChar).Value =table.Zhuangxiu;
				cmd.Parameters.Add("@Hireprice", SqlDbType.Decimal).Value =table.Hireprice;
				cmd.Parameters.Add("@Bnuan", SqlDbType.Int).Value =table.Bnuan;
				cmd.Parameters.Add("@Ptss", SqlDbType.NVarChar).Value =table.Ptss;
				cmd.Parameters.Add("@Sysm", SqlDbType.NVarChar).Value =table.Sysm;
				cmd.Parameters.Add("@Bphone", SqlDbType.NVarChar).Value =table.Bphone;
				cmd.Parameters.Add("@Linkman", SqlDbType.NVarChar).Value =table.Linkman;
				cmd.Parameters.Add("@Wtsm", SqlDbType.NVarChar).Value =table.Wtsm;
				cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value =table.Adddate;
				cmd.Parameters.Add("@Userid", SqlDbType.Int).Value =table.Userid;
				cmd.Parameters.Add("@Deptid", SqlDbType.Int).Value =table.Deptid;
				cmd.Parameters.Add("@Invaliddate", SqlDbType.Int).Value =table.Invaliddate;
				cmd.Parameters.Add("@Gjxl", SqlDbType.NVarChar).Value =table.Gjxl;
				cmd.Parameters.Add("@Satus", SqlDbType.Int).Value =table.Satus;
				cmd.Parameters.Add("@IsAgreement", SqlDbType.Int).Value = table.IsAgreement;
				
				conn.Open();
				// The method returns the value ExecuteNonQuery reports. The SQL does not select
				// SCOPE_IDENTITY, so this value is not the new row's ID.
				int result = this.ExecuteNonQuery(cmd);
				
				return result;
			}
		}
		
		/// <summary>
		/// Overwrites every column of the row matched by table.ID, so any field left at its default
		/// in table is written as that default.
		/// </summary>
		public override bool Update(HousehireTable table)
		{
			using (SqlConnection conn = new SqlConnection(this.ConnectionString))
			{
				string sql = "UPDATE T_Househire SET ";
				sql += "Area = @Area,Source = @Source,Sphone = @Sphone,Address = @Address,Lc = @Lc,Hx = @Hx,Mj = @Mj,Jfyear = @Jfyear,Zhuangxiu = @Zhuangxiu,Hireprice = @Hireprice,Bnuan = @Bnuan,Ptss = @Ptss,Sysm = @Sysm,Bphone = @Bphone,Linkman = @Linkman,Wtsm = @Wtsm,Adddate = @Adddate,Userid = @Userid,Deptid = @Deptid,Invaliddate = @Invaliddate,Gjxl = @Gjxl,Satus = @Satus,IsAgreement=@IsAgreement ";
				sql +=" WHERE ID=@ID";

				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add("@Area", SqlDbType.NVarChar).Value =table.Area;
				cmd.Parameters.Add("@Source", SqlDbType.NVarChar).Value =table.Source;
				cmd.Parameters.Add("@Sphone", SqlDbType.NVarChar).Value =table.Sphone;
				cmd.Parameters.Add("@Address", SqlDbType.NVarChar).Value =table.Address;
				cmd.Parameters.Add("@Lc", SqlDbType.Int).Value =table.Lc;
				cmd.Parameters.Add("@Hx", SqlDbType.NVarChar).Value =table.Hx;
				cmd.Parameters.Add("@Mj", SqlDbType.Decimal).Value =table.Mj;
				cmd.Parameters.Add("@Jfyear", SqlDbType.NVarChar).Value =table.Jfyear;
				cmd.Parameters.Add("@Zhuangxiu", SqlDbType.NVarChar).Value =table.Zhuangxiu;
				cmd.Parameters.Add("@Hireprice", SqlDbType.Decimal).Value =table.Hireprice;
				cmd.Parameters.Add("@Bnuan", SqlDbType.Int).Value =table.Bnuan;
				cmd.Parameters.Add("@Ptss", SqlDbType.NVarChar).Value =table.Ptss;
				cmd.Parameters.Add("@Sysm", SqlDbType.NVarChar).Value =table.Sysm;
				cmd.Parameters.Add("@Bphone", SqlDbType.NVarChar).Value =table.Bphone;
				cmd.Parameters.Add("@Linkman", SqlDbType.NVarChar).Value =table.Linkman;
				cmd.Parameters.Add("@Wtsm", SqlDbType.NVarChar).Value =table.Wtsm;
				cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value =table.Adddate;
				cmd.Parameters.Add("@Userid", SqlDbType.Int).Value =table.Userid;
				cmd.Parameters.Add("@Deptid", SqlDbType.Int).Value =table.Deptid;
				cmd.Parameters.Add("@Invaliddate", SqlDbType.Int).Value =table.Invaliddate;
				cmd.Parameters.Add("@Gjxl", SqlDbType.NVarChar).Value =table.Gjxl;
				cmd.Parameters.Add("@Satus", SqlDbType.Int).Value =table.Satus;
				cmd.Parameters.Add("@IsAgreement", SqlDbType.Int).Value = table.IsAgreement;
				cmd.Parameters.Add("@ID", SqlDbType.Int).Value =table.ID;
				
				conn.Open();
				int result = this.ExecuteNonQuery(cmd);
				
				// The result is true only when exactly one row changed. An ID with no matching row
				// gives 0 and so returns false.
				return result == 1;
			}
		}
		
		public override bool Delete(int id)
		{
			using (SqlConnection conn = new SqlConnection(this.ConnectionString))
			{
				string sql = "DELETE FROM T_Househire WHERE ID=@ID";

				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = id;
		
				conn.Open();
				int result = this.ExecuteNonQuery(cmd);
				
				// The result is false when no row has that ID, because only a count of exactly one
				// counts as success.
				return result == 1;
			}
		}

        /// <summary>
        /// This runs the same hard DELETE as Delete, here with an Int-typed ID, and it does not
        /// change Satus.
        /// </summary>
        public override bool DeleteSatus(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                string sql = "DELETE FROM T_Househire WHERE ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                conn.Open();
                int result = this.ExecuteNonQuery(cmd);

                return result == 1;
            }
        }

        public override bool RecycleIn(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Setting Satus to 3 moves the row into the recycle state that DelAllRecycle later
                // clears. The row itself stays in the table.
                string sql = "UPDATE T_Househire SET Satus=3 WHERE ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                conn.Open();
                int result = this.ExecuteNonQuery(cmd);

                return result == 1;
            }
        }

        public override bool DelAllRecycle()
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                string sql = "DELETE FROM T_Househire WHERE Satus=3";

                SqlCommand cmd = new SqlCommand(sql, conn);
              
                conn.Open();
                int result = this.ExecuteNonQuery(cmd);

                // Several rows can be removed at once, so any positive count counts as success.
                // When there are no recycled rows, the result is false.
                return result > 0;
            }
        }

        public override bool Restore(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Satus goes back to 1 whatever value it held before, so this also sets rows that
                // were never recycled to 1.
                string sql = "UPDATE T_Househire SET Satus=1 WHERE ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                conn.Open();
                int result = this.ExecuteNonQuery(cmd);

                return result == 1;
            }
        }

        public override bool HousehireUpdateSatus(int id, int satus)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Any status value is accepted and written unchecked. Both RecycleIn and Restore
                // are fixed-value versions of this update.
                string sql = "UPDATE T_Househire SET Satus=@Satus WHERE ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = satus;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

                conn.Open();
                int result = this.ExecuteNonQuery(cmd);

                return result == 1;
            }
        }

        public override List<HousehireTable> GetHousehires(string findExp,int satus, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // satus is an int, so formatting it into the SQL can only add digits and an
                // optional minus sign. findExp is added after it verbatim, so it has to begin with
                // a connector; for example, " AND Area=..." gives "WHERE satus =1  AND Area=...".
                string sql = string.Format("SELECT * FROM T_Househire WHERE satus ={0} ",satus);
				if(!string.IsNullOrEmpty(findExp)) {
					sql += findExp;
				}
				// Only letters, digits, underscores, whitespace, dots and commas pass. For
				// example, "Adddate DESC, ID" is used as given, but "Adddate)" or an empty value
				// falls back to " ID DESC".
				if(string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$")) {
					sortExpression = " ID DESC";
				}
				sql = sql + " ORDER BY " + sortExpression;
				// OFFSET/FETCH is added only when maximumRows is positive, and it is valid because
				// ORDER BY is always present. A value of 0 or less returns every matching row.
				if(maximumRows > 0) {
					sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
				}

				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
				cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
				conn.Open();
                // The list is built before the using block disposes the connection, so the reader
                // is read to the end while the connection is still open.
                return this.GetListFromReader(this.ExecuteReader(cmd));
            }
        }

        [Obsolete("暂不使用")]
        public override List<HousehireTable> GetHousehireSearch(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // This uses the same whitelist check on the sort text as GetHousehires.
                if(string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$")) {
					sortExpression = " ID DESC";
				}
                if(string.IsNullOrEmpty(findExp)) {
					// Here findExp is the whole WHERE condition and not an add-on clause, so an
					// empty filter is replaced with " Satus=1".
					findExp = " Satus=1";
				}
                string sql = "SELECT * FROM T_Househire WHERE " + findExp + " ORDER BY "+sortExpression;
				if(maximumRows > 0) {
					sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
				}

				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
				cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
				conn.Open();
                return this.GetListFromReader(this.ExecuteReader(cmd));
            }
        }	
				
		public override int GetHousehiresCount(string findExp)
		{
			using (SqlConnection conn = new SqlConnection(this.ConnectionString))
			{
				// findExp is appended right after "ID>0", so it has to begin with a space and a
				// connector such as " AND "; an empty string counts every row with a positive ID.
				// Unlike GetHousehires, it does not filter on Satus.
				string sql = "SELECT COUNT(*) FROM T_Househire WHERE ID>0" + findExp;
				
                SqlCommand cmd = new SqlCommand(sql, conn);
				conn.Open();
				// COUNT(*) returns an int for SQL Server, so the cast unboxes the scalar directly.
				return (int)this.ExecuteScalar(cmd);
			}
		}

        public override List<HousehireTable> GetNumHousehires(string findExp, int num)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // num is written into TOP as text, and the rows are always ordered by ID
                // descending, so the newest IDs come first. findExp follows the same
                // leading-connector rule as in GetHousehiresCount.
                string sql = "SELECT TOP " + num + " * FROM T_Househire WHERE ID>0" + findExp + " ORDER BY ID DESC ";
                SqlCommand cmd = new SqlCommand(sql, conn);
                conn.Open();
                return this.GetListFromReader(this.ExecuteReader(cmd));
            }
        }

        public override HousehireTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                string sql = "SELECT * FROM T_Househire ";				
				sql += "WHERE ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                // CommandBehavior.SingleRow tells the provider that only one row is needed, since
                // ID selects at most one row.
                IDataReader reader = this.ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    return this.GetFromReader(reader);
                }
                // When Read finds no row, the result is null and not an empty table, and callers
                // such as the business layer rely on that to tell that the row is missing.
                return null;
            }
        }
	}
}
