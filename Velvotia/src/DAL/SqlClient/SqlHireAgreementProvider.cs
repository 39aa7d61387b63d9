/*
 * Implements HireAgreementProvider against the T_HireAgreement table with SqlClient. Every method
 * opens its own SqlConnection in a using block, builds a SqlCommand, opens the connection and
 * passes the command to the inherited ExecuteNonQuery, ExecuteScalar or ExecuteReader, so the
 * connection is disposed when the method returns. Writes report success by comparing the
 * affected-row result with 1, and reads turn rows into HireAgreementTable objects through the
 * inherited GetFromReader and GetListFromReader.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Velvotia.DAL.Table;
using Velvotia.DAL.Provider;

namespace Velvotia.DAL.SqlClient
{
    public class SqlHireAgreementProvider : HireAgreementProvider
    {
        #region ----INSERT METHOD----

        /// <summary>
        /// Returns the base ExecuteNonQuery result unchanged rather than a bool, the same value
        /// Update and Delete compare against 1; the statement selects no generated ID.
        /// </summary>
        public override int Insert(HireAgreementTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                string sql = "INSERT INTO T_HireAgreement (AgreementBH,DeptID,Wtname,Wphone,Wz,Lc,Mj,Nx,SSZX,Price,Jjr,Jjrphone,Viewrec,Callinrec,Zjbh,Htbh,Jfmoney,Adddate,Satus,LyFrom) VALUES (@AgreementBH,@DeptID,@Wtname,@Wphone,@Wz,@Lc,@Mj,@Nx,@SSZX,@Price,@Jjr,@Jjrphone,@Viewrec,@Callinrec,@Zjbh,@Htbh,@Jfmoney,@Adddate,@Satus,@LyFrom)";
                SqlCommand cmd = new SqlCommand(sql, conn);
                // Parameters bind by name, so their order need not follow the column list, but
                // each @name in the SQL needs one matching Add.
                cmd.Parameters.Add("@AgreementBH", SqlDbType.NVarChar).Value = table.AgreementBH;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Wtname", SqlDbType.NVarChar).Value = table.Wtname;
                cmd.Parameters.Add("@Wphone", SqlDbType.NVarChar).Value = table.Wphone;
                cmd.Parameters.Add("@Wz", SqlDbType.NVarChar).Value = table.Wz;
                cmd.Parameters.Add("@Lc", SqlDbType.NVarChar).Value = table.Lc;
                cmd.Parameters.Add("@Mj", SqlDbType.NVarChar).Value = table.Mj;
                cmd.Parameters.Add("@Nx", SqlDbType.NVarChar).Value = table.Nx;
                cmd.Parameters.Add("@SSZX", SqlDbType.NVarChar).Value = table.SSZX;
                cmd.Parameters.Add("@Price", SqlDbType.NVarChar).Value = table.Price;
                cmd.Parameters.Add("@Jjr", SqlDbType.NVarChar).Value = table.Jjr;
                cmd.Parameters.Add("@Jjrphone", SqlDbType.NVarChar).Value = table.Jjrphone;
                cmd.Parameters.Add("@Viewrec", SqlDbType.NVarChar).Value = table.Viewrec;
                cmd.Parameters.Add("@Callinrec", SqlDbType.NVarChar).Value = table.Callinrec;
                cmd.Parameters.Add("@Zjbh", SqlDbType.NVarChar).Value = table.Zjbh;
                cmd.Parameters.Add("@Htbh", SqlDbType.NVarChar).Value = table.Htbh;
                cmd.Parameters.Add("@Jfmoney", SqlDbType.Decimal).Value = table.Jfmoney;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
                cmd.Parameters.Add("@LyFrom", SqlDbType.Int).Value = table.LyFrom;
                // The command reaches its connection only through the constructor, so the
                // connection must be opened here before the base class executes it.
                conn.Open();
                int result = base.ExecuteNonQuery(cmd);
                return result;
            }
        }

        #endregion --End of INSERT METHOD--

        #region ----Update Methods----

        public override bool Update(HireAgreementTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                // Rewrites every column of the row whose ID matches, so a table object carrying
                // stale fields overwrites the current values.
                string sql = "UPDATE T_HireAgreement SET AgreementBH = @AgreementBH,DeptID = @DeptID,Wtname = @Wtname,Wphone = @Wphone,Wz = @Wz,Lc = @Lc,Mj = @Mj,Nx = @Nx,SSZX = @SSZX,Price = @Price,Jjr = @Jjr,Jjrphone = @Jjrphone,Viewrec = @Viewrec,Callinrec = @Callinrec,Zjbh = @Zjbh,Htbh = @Htbh,Jfmoney = @Jfmoney,Adddate = @Adddate,Satus=@Satus,LyFrom=@LyFrom WHERE ID=@ID";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@AgreementBH", SqlDbType.NVarChar).Value = table.AgreementBH;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Wtname", SqlDbType.NVarChar).Value = table.Wtname;
                cmd.Parameters.Add("@Wphone", SqlDbType.NVarChar).Value = table.Wphone;
                cmd.Parameters.Add("@Wz", SqlDbType.NVarChar).Value = table.Wz;
                cmd.Parameters.Add("@Lc", SqlDbType.NVarChar).Value = table.Lc;
                cmd.Parameters.Add("@Mj", SqlDbType.NVarChar).Value = table.Mj;
                cmd.Parameters.Add("@Nx", SqlDbType.NVarChar).Value = table.Nx;
                cmd.Parameters.Add("@SSZX", SqlDbType.NVarChar).Value = table.SSZX;
                cmd.Parameters.Add("@Price", SqlDbType.NVarChar).Value = table.Price;
                cmd.Parameters.Add("@Jjr", SqlDbType.NVarChar).Value = table.Jjr;
                cmd.Parameters.Add("@Jjrphone", SqlDbType.NVarChar).Value = table.Jjrphone;
                cmd.Parameters.Add("@Viewrec", SqlDbType.NVarChar).Value = table.Viewrec;
                cmd.Parameters.Add("@Callinrec", SqlDbType.NVarChar).Value = table.Callinrec;
                cmd.Parameters.Add("@Zjbh", SqlDbType.NVarChar).Value = table.Zjbh;
                cmd.Parameters.Add("@Htbh", SqlDbType.NVarChar).Value = table.Htbh;
                cmd.Parameters.Add("@Jfmoney", SqlDbType.Decimal).Value = table.Jfmoney;
                cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
                cmd.Parameters.Add("@LyFrom", SqlDbType.Int).Value = table.LyFrom;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int result = base.ExecuteNonQuery(cmd);
                // True only when exactly one row changed; an ID with no row yields 0 and so false.
                return result == 1;
            }
        }
        #endregion --End of Update Methods--

        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                string sql = "DELETE FROM T_HireAgreement WHERE ID=@ID";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int result = base.ExecuteNonQuery(cmd);
                return result == 1;
            }
        }

        public override bool HireAgreementUpdateSatus(int id, int satus)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                // Touches only the Satus column and leaves the rest of the row as it is; true when
                // exactly one row matched id.
                string sql = "UPDATE T_HireAgreement SET Satus=@Satus WHERE ID=@ID";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = satus;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int result = base.ExecuteNonQuery(cmd);
                return result == 1;
            }
        }

        public override List<HireAgreementTable> GetCallinrecsByDeptID(string findExp, int deptId, string sortExpression, int lyFrom, int satus)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // satus and lyFrom are ints, so formatting them into the text yields only digits
                // and an optional minus sign.
                string strSql = string.Format("SELECT * FROM T_HireAgreement WHERE satus ={0} AND LyFrom={1} ", satus, lyFrom);
                if (!string.IsNullOrEmpty(findExp))
                {
                    // findExp is appended verbatim right after the LyFrom condition, so it must
                    // begin with its own connector such as " AND " to form valid SQL.
                    strSql += findExp;
                }
                // A deptId of 0 means no department filter is applied.
                if (deptId != 0)
                {
                    strSql += " AND DeptID=@DeptID ";
                }
                // Sort text is kept only if it consists of word characters, whitespace, dots and
                // commas; for example "Adddate DESC, ID" passes, while "Adddate;" or an empty
                // value falls back to " ID DESC".
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                {
                    sortExpression = " ID DESC";
                }
                strSql = strSql + " ORDER BY " + sortExpression;
               
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = deptId;
                conn.Open();
                // GetListFromReader reads every row before returning, so the list is complete
                // before the using block disposes the connection.
                return GetListFromReader(base.ExecuteReader(cmd));
            }
        }

        public override int GetHireAgreementsCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                // The count always starts from WHERE ID>0, so an empty or null findExp counts
                // every row with a positive ID, and a non-empty one must start with a connector
                // such as " AND ".
                string sql = "SELECT COUNT(*) FROM T_HireAgreement WHERE ID>0" + findExp;
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                // SQL Server returns COUNT(*) as an int, so the direct cast to int holds.
                return (int)base.ExecuteScalar(cmd);
            }
        }

        public override List<HireAgreementTable> GetNumHireAgreement(string findExp, int num)
        {
             using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                // num is concatenated into TOP and rows are sorted by ID descending; for example
                // num 5 returns the five highest IDs that also match findExp, and 0 returns an
                // empty list.
                string sql = "SELECT TOP " + num + " * FROM T_HireAgreement WHERE ID>0" + findExp + " ORDER BY ID DESC ";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                return GetListFromReader(base.ExecuteReader(cmd));
            }
        }

         #region ----Load Object Method - Retrieve an object----

        public override HireAgreementTable GetById(int id) {
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                string sql = "SELECT * FROM T_HireAgreement WHERE ID=@ID";
                SqlCommand cmd = new SqlCommand(sql,conn);
                cmd.Parameters.Add("@ID",SqlDbType.Int).Value=id;

                conn.Open();
				// SingleRow asks for at most one row, matching the lookup by ID; when no row
				// matches, Read returns false and the method returns null.
				IDataReader reader = base.ExecuteReader(cmd,CommandBehavior.SingleRow);
                if (reader.Read()) {
                    return GetFromReader(reader);
                } else
                    return null;
            }
		}
        #endregion --End of Load Object Method--
    }
}
