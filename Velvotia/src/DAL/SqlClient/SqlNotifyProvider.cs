/*
 * SQL Server implementation of NotifyProvider over T_Notify, with its own connection per call.
 * Filters here are bare conditions: each query method prefixes a non-empty findExp with " WHERE ".
 * Userid is bound as NVarChar throughout, matching the string Userid that GetFromReader reads
 * back.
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
  public class SqlNotifyProvider : NotifyProvider
  {

    public override int Insert(NotifyTable table)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand(
                        "INSERT INTO T_Notify " +
                        "(Userid,Content,Adddate) VALUES " +
                        "(@Userid,@Content,@Adddate)", conn);

        cmd.Parameters.Add("@Userid", SqlDbType.NVarChar).Value = table.Userid;
        cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
        cmd.Parameters.Add("@Adddate", SqlDbType.DateTime).Value = table.Adddate;

        conn.Open();
        // Returns the base ExecuteNonQuery result unchanged.
        int ret = ExecuteNonQuery(cmd);
        return (ret);
      }
    }

    public override bool Update(NotifyTable table)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand(
                        "UPDATE T_Notify SET " +
                        "Userid = @Userid," +
                        "Content = @Content," +
                        "Adddate = @Adddate " +
                        "WHERE ID=@ID", conn);

        cmd.Parameters.Add("@Userid", SqlDbType.NVarChar).Value = table.Userid;
        cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = table.Content;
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
        SqlCommand cmd = new SqlCommand("DELETE FROM T_Notify WHERE ID=@ID", conn);
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        return (ret == 1);
      }
    }

    public override List<NotifyTable> GetNotifys(string findExp, string sortExpression, int startRowIndex, int maximumRows)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // Only word characters, whitespace, dots and commas may reach the ORDER BY. Anything else,
        // or an empty value, sorts newest-first by ID.
        if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
          sortExpression = " ID DESC";
        // The parameter itself is reassigned, so "ID > 100" yields "SELECT * FROM T_Notify WHERE
        // ID > 100 ORDER BY ID DESC". An empty filter leaves the table unfiltered.
        if (!string.IsNullOrEmpty(findExp))
          findExp = " WHERE " + findExp;
        string sql = "SELECT * FROM T_Notify" + findExp + " ORDER BY " + sortExpression;
        // Paging is added only for a positive maximumRows, e.g. start 0 and max 10 give the first
        // ten sorted rows; 0 returns all rows.
        if (maximumRows > 0)
          sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";

        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
        cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

        conn.Open();
        return GetListFromReader(ExecuteReader(cmd));
      }
    }

    public override int GetNotifysCount(string findExp)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // Same filter form as GetNotifys, so both see the same row set for one findExp.
        if (!string.IsNullOrEmpty(findExp))
          findExp = " WHERE " + findExp;
        SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_Notify" + findExp, conn);
        cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;

        conn.Open();
        return (int)ExecuteScalar(cmd);
      }
    }
    /// <summary>
    /// Returns the num highest-ID notices. num is an int, so 5 gives "SELECT TOP 5 * FROM T_Notify
    /// ORDER BY ID DESC". TOP 0 returns no rows, and a negative num makes SQL Server reject the
    /// statement.
    /// </summary>
    public override List<NotifyTable> GetNumNotify(string findExp,int num)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        if (!string.IsNullOrEmpty(findExp))
          findExp = " WHERE " + findExp;
        SqlCommand cmd = new SqlCommand("SELECT TOP "+num+" * FROM T_Notify" + findExp + " ORDER BY ID DESC ", conn);
        cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;

        conn.Open();
        return GetListFromReader(ExecuteReader(cmd));
      }
    }
    public override NotifyTable GetById(int id)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand("SELECT * FROM T_Notify WHERE ID=@ID", conn);
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

        conn.Open();
        // SingleRow limits the read to the first match; none found returns null.
        IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
        if (reader.Read())
          return GetFromReader(reader);
        else
          return null;
      }
    }
  }
}
