/*
 * SQL Server implementation of SaleAgreementProvider that reads and writes rows of
 * T_SaleAgreement. Each method opens its own SqlConnection from ConnectionString inside a using
 * block, builds one SqlCommand and runs it through the base class's ExecuteNonQuery, ExecuteReader
 * or ExecuteScalar helpers; the connection is closed when the method leaves the block. Writes bind
 * every SaleAgreementTable field as a typed parameter. The list and count queries append
 * caller-supplied findExp text to their WHERE clause. Rows come back as SaleAgreementTable objects
 * through the base class's GetFromReader and GetListFromReader.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{
    /// <summary>
    /// SqlSaleAgreementProvider.
    /// </summary>
    public class SqlSaleAgreementProvider : SaleAgreementProvider
    {           
        /// <summary>
        /// Returns the number of rows the INSERT affected, which is 1 on success for this
        /// single-row insert, not the new ID. ID is not in the column list, so table.ID is ignored.
        /// </summary>
        public override int Insert(SaleAgreementTable table)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // The twenty columns and parameters follow the same order as the
                // SaleAgreementTable constructor arguments, minus ID.
                SqlCommand cmd = new SqlCommand("INSERT INTO T_SaleAgreement (AgreementBH,DeptID,Wtname,Wphone,Wz,Lc,Mj,Nx,SSZX,Price,Jjr,Jjrphone,Viewrec,Callinrec,Sjbh,Htbh,Jfmoney,Adddate,Satus,LyFrom) VALUES (@AgreementBH,@DeptID,@Wtname,@Wphone,@Wz,@Lc,@Mj,@Nx,@SSZX,@Price,@Jjr,@Jjrphone,@Viewrec,@Callinrec,@Sjbh,@Htbh,@Jfmoney,@Adddate,@Satus,@LyFrom)",conn);
                // Price and Mj are strings in SaleAgreementTable and go in as NVarChar like the
                // other text fields. Only Jfmoney, Adddate and the int fields use other types.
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
				cmd.Parameters.Add("@Sjbh", SqlDbType.NVarChar).Value = table.Sjbh;
				cmd.Parameters.Add("@Htbh", SqlDbType.NVarChar).Value = table.Htbh;
				cmd.Parameters.Add("@Jfmoney", SqlDbType.Decimal).Value = table.Jfmoney;
				cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
				cmd.Parameters.Add("@Satus", SqlDbType.Int).Value = table.Satus;
				cmd.Parameters.Add("@LyFrom", SqlDbType.Int).Value = table.LyFrom;
                conn.Open();
                int rowAffected = this.ExecuteNonQuery(cmd);
			    return rowAffected;
            }
        }

        
        /// <summary>
        /// Overwrites every column of the row whose ID matches table.ID. Returns true only when
        /// exactly one row changed, so an ID with no row gives false.
        /// </summary>
        public override bool Update(SaleAgreementTable table)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_SaleAgreement SET AgreementBH = @AgreementBH,DeptID = @DeptID,Wtname = @Wtname,Wphone = @Wphone,Wz = @Wz,Lc = @Lc,Mj = @Mj,Nx = @Nx,SSZX = @SSZX,Price = @Price,Jjr = @Jjr,Jjrphone = @Jjrphone,Viewrec = @Viewrec,Callinrec = @Callinrec,Sjbh = @Sjbh,Htbh = @Htbh,Jfmoney = @Jfmoney,Adddate = @Adddate,Satus=@Satus,LyFrom=@LyFrom WHERE ID=@ID",conn);                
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
				cmd.Parameters.Add("@Sjbh", SqlDbType.NVarChar).Value = table.Sjbh;
				cmd.Parameters.Add("@Htbh", SqlDbType.NVarChar).Value = table.Htbh;
				cmd.Parameters.Add("@Jfmoney", SqlDbType.Decimal).Value = table.Jfmoney;
				cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
				cmd.Parameters.Add("@Satus",SqlDbType.Int).Value = table.Satus;
				cmd.Parameters.Add("@LyFrom",SqlDbType.Int).Value = table.LyFrom;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int rowAffected = this.ExecuteNonQuery(cmd);
			    
			    return rowAffected== 1;
            }
        }

        /// <summary>
        /// Changes only the Satus column of one row, leaving every other column as stored. Returns
        /// true only when exactly one row matched id.
        /// </summary>
        public override bool SaleAgreementUpdateSatus(int id,int satus)
        {           
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_SaleAgreement SET Satus=@Satus WHERE ID=@ID",conn);                
				cmd.Parameters.Add("@Satus",SqlDbType.Int).Value = satus;
		        cmd.Parameters.Add("@ID",SqlDbType.Int).Value = id;
                conn.Open();
                int rowAffected = this.ExecuteNonQuery(cmd);
			    
			    return rowAffected== 1;
            }
        }

        /// <summary>
        /// Deletes a row from the T_SaleAgreement table. 
        /// </summary>
        /// <param name="id">Primary Key.</param>
        /// <returns>true if operation is sucessful.</returns>
        public override bool Delete(int id)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_SaleAgreement WHERE ID=@ID",conn);                
        	    cmd.Parameters.Add("@ID",SqlDbType.Int).Value = id;
                conn.Open();
				int res = this.ExecuteNonQuery(cmd);
				// An id with no row affects zero rows and so returns false instead of throwing.
				return res == 1;
            }
			
        }

		

		/// <summary>
		/// Lists rows with the given satus and LyFrom, optionally narrowed by findExp and by
		/// department. Rows are sorted by sortExpression, or by ID descending when that is
		/// rejected.
		/// </summary>
		public override List<SaleAgreementTable> GetCallinrecsByDeptID(string findExp,int deptId,string sortExpression,int lyFrom,int satus)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                //查询条件
                string findsql =string.Format("SELECT * FROM T_SaleAgreement WHERE satus ={0} AND LyFrom={1} ",satus,lyFrom);
                // findExp is appended right after the LyFrom condition with no separator, so it
                // has to start with its own connector, for example " AND Wtname = ...".
                if(!string.IsNullOrEmpty(findExp))
                {
                    findsql += findExp;
                }
                
                // A deptId of 0 means no department filter is added.
                if(deptId!=0)
                {
                    findsql +=" AND DeptID=@DeptID ";
                }
                
                // Only letters, digits, underscores, whitespace, dots and commas are allowed in
                // the sort text. Anything else, such as "ID)" or an empty string, falls back to "
                // ID DESC".
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                { 
                    sortExpression = " ID DESC"; 
                } 
                // Trace: satus 0, lyFrom 1, deptId 5, empty findExp and null sort give "SELECT *
                // FROM T_SaleAgreement WHERE satus =0 AND LyFrom=1  AND DeptID=@DeptID  ORDER BY
                // ID DESC".
                findsql = findsql + " ORDER BY " + sortExpression;
               
                SqlCommand cmd = new SqlCommand(findsql,conn);	
				// Bound in every case, although the SQL text only refers to @DeptID when deptId is
				// not 0.
				cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = deptId;
                conn.Open();
                // GetListFromReader from the base provider reads all rows into the returned list
                // while the connection is still open inside the using block.
                return GetListFromReader(this.ExecuteReader(cmd));
            }
			
        }

        
        
        /// <summary>
        /// Counts rows with ID above 0 plus whatever condition findExp appends, so findExp must be
        /// empty or begin with a connector such as " AND ...". A null findExp concatenates as
        /// nothing and counts every such row.
        /// </summary>
        public override int GetSaleAgreementsCount(string findExp)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_SaleAgreement WHERE ID>0" + findExp,conn);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                // SQL Server returns COUNT(*) as an int, which is why the direct cast of the
                // scalar works.
                return (int) this.ExecuteScalar(cmd);
            }
            
        }

       

        
        
        /// <summary>
        /// Returns at most num rows, newest ID first. num is written into the text, so num 10 with
        /// an empty findExp gives "SELECT TOP 10 * FROM T_SaleAgreement WHERE ID&gt;0 ORDER BY ID
        /// DESC ".
        /// </summary>
        public override List<SaleAgreementTable> GetNumSaleAgreement(string findExp,int num)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT TOP "+num+" * FROM T_SaleAgreement WHERE ID>0" + findExp + " ORDER BY ID DESC ",conn);
                cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                return GetListFromReader(this.ExecuteReader(cmd));
            }
            
        }

       

       

		 /// <summary>
        /// Returns a SaleAgreementTable object filled with the data taken from the id.
		/// Get a SaleAgreement object.
        /// </summary>
        /// <returns>If succeeds, it returns the SaleAgreementTable otherwise it returns null</returns>
        public override SaleAgreementTable GetById(int id)
        {            
            using(SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_SaleAgreement WHERE ID=@ID",conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                // SingleRow tells the provider that only one row is wanted, since the lookup is by
                // ID.
                IDataReader reader = this.ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {

                    // Returning here leaves the using block, so the connection closes after
                    // GetFromReader has read the row.
                    return GetFromReader(reader);

                }

            }

            // Reached only when the reader finds no row with this ID.
            return null;
        }
		
		
       
       


        
        
    }
}
