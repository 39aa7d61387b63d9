/*
 * SQL Server implementation of HirelogProvider over T_Hirelog, opening a new connection per call.
 * Reads right-outer-join T_Househire on Hireid, so every log row is kept and gains the house
 * contact columns that GetFromReader expects. findExp is raw SQL appended after a fixed WHERE
 * condition, so it must start with a connective such as AND.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Velvotia.Common;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{
  public class SqlHirelogProvider : HirelogProvider
  {

    public override int Insert(HirelogTable table)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // No ID column is supplied. The base ExecuteNonQuery result is returned as is.
        SqlCommand cmd = new SqlCommand(
                        "INSERT INTO T_Hirelog " +
                        "(Userid,Hireid,Tyuserid,Adddate) VALUES " +
                        "(@Userid,@Hireid,@Tyuserid,@Adddate)", conn);

        cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
        cmd.Parameters.Add("@Hireid", SqlDbType.Int).Value = table.Hireid;
        cmd.Parameters.Add("@Tyuserid", SqlDbType.Int).Value = table.Tyuserid;
        cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;

        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        return (ret);
      }
    }

    public override bool Update(HirelogTable table)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand(
                        "UPDATE T_Hirelog SET " +
                        "Userid = @Userid," +
                        "Hireid = @Hireid," +
                        "Adddate = @Adddate " +
                        "WHERE ID=@ID", conn);

        cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = table.Userid;
        cmd.Parameters.Add("@Hireid", SqlDbType.Int).Value = table.Hireid;
        cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;


        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        // True only when exactly one row was affected.
        return (ret == 1);
      }
    }

    public override bool Delete(int id)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand("DELETE FROM T_Hirelog WHERE ID=@ID", conn);
        cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = id;

        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        return (ret == 1);
      }
    }

    public override List<HirelogTable> GetHirelogs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // The sort text is spliced into the SQL, so only word characters, whitespace, dots and
        // commas pass. "Adddate DESC" is kept, while "ID;" falls back to newest-first by ID.
        if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
          sortExpression = " T_Hirelog.ID DESC";

        string sql = "SELECT T_Hirelog.Hireid, T_Househire.Area, T_Househire.Address,";
        sql += " T_Househire.Linkman, T_Househire.Bphone, T_Hirelog.Userid,T_Hirelog.Tyuserid, ";
        sql += "T_Hirelog.Adddate,T_Hirelog.ID FROM T_Househire RIGHT OUTER JOIN ";
        sql += "T_Hirelog ON T_Househire.ID = T_Hirelog.Hireid";
        // Only rows with a positive Userid are listed. findExp follows directly, so it must be
        // written like " AND T_Hirelog.Tyuserid=5".
        sql += " WHERE (T_Hirelog.Userid >0)";
        if (!string.IsNullOrEmpty(findExp))
          sql += findExp;

        sql += " ORDER BY " + sortExpression;
        // Paging applies only for a positive maximumRows: start 20 and max 10 return rows 21 to
        // 30, while 0 returns the whole sorted set. OFFSET relies on the ORDER BY added above.
        if (maximumRows > 0)
          sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";

        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
        cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

        conn.Open();
        return GetListFromReader(ExecuteReader(cmd));
      }
    }

    public override int GetHirelogsCount(string findExp)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // Uses the same join and fixed condition as GetHirelogs, so for one findExp the count
        // matches the rows that query pages through.
        SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_Househire RIGHT OUTER JOIN T_Hirelog ON T_Househire.ID = T_Hirelog.Hireid WHERE (T_Hirelog.Userid >0)" + findExp, conn);
        cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;

        conn.Open();
        return (int)ExecuteScalar(cmd);
      }
    }

    public override HirelogTable GetById(int id)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand("SELECT T_Hirelog.*, T_Househire.Area, T_Househire.Address, T_Househire.Linkman, T_Househire.Bphone FROM T_Househire RIGHT OUTER JOIN T_Hirelog ON T_Househire.ID = T_Hirelog.Hireid WHERE T_Hirelog.ID=@ID", conn);
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

        conn.Open();
        // SingleRow reads at most the first match; no match returns null.
        IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
        if (reader.Read())
          return GetFromReader(reader);
        else
          return null;
      }
    }
  }
}
