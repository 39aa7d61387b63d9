/*
 * SQL Server implementation of PubClassProvider over T_PubClass, whose rows hold Cname, Cvalue,
 * Corder and Ctype. Every method opens its own connection and closes it when the using block ends.
 * Query filters are bare conditions placed after WHERE, and lists default to ascending Corder.
 */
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
  public class SqlPubClassProvider : PubClassProvider
  {

    public override int Insert(PubClassTable table)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // No ID column is written. The base ExecuteNonQuery result is returned as is.
        SqlCommand cmd = new SqlCommand(
                        "INSERT INTO T_PubClass " +
                        "(Cname,Cvalue,Corder,Ctype) VALUES" +
                        "(@Cname,@Cvalue,@Corder,@Ctype)", conn);

        cmd.Parameters.Add("@Cname", SqlDbType.NVarChar).Value = table.Cname;
        cmd.Parameters.Add("@Cvalue", SqlDbType.NVarChar).Value = table.Cvalue;
        cmd.Parameters.Add("@Corder", SqlDbType.Int).Value = table.Corder;
        cmd.Parameters.Add("@Ctype", SqlDbType.Int).Value = table.Ctype;

        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        return (ret);
      }
    }

    public override bool Update(PubClassTable table)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // Rewrites all four data columns of the row with this ID; true only when exactly one row
        // was affected.
        SqlCommand cmd = new SqlCommand(
                        "UPDATE T_PubClass SET " +
                        "Cname = @Cname," +
                        "Cvalue = @Cvalue," +
                        "Corder = @Corder," +
                        "Ctype = @Ctype " +
                        "WHERE ID=@ID", conn);

        cmd.Parameters.Add("@Cname", SqlDbType.NVarChar).Value = table.Cname;
        cmd.Parameters.Add("@Cvalue", SqlDbType.NVarChar).Value = table.Cvalue;
        cmd.Parameters.Add("@Corder", SqlDbType.Int).Value = table.Corder;
        cmd.Parameters.Add("@Ctype", SqlDbType.Int).Value = table.Ctype;
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;

        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        return (ret == 1);
      }
    }

    public override bool Delete(int id)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand("DELETE FROM T_PubClass WHERE ID=@ID", conn);
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

        conn.Open();
        int ret = ExecuteNonQuery(cmd);
        return (ret == 1);
      }
    }

    public override List<PubClassTable> GetPubClasss(string findExp, string sortExpression, int startRowIndex, int maximumRows)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        string sql = "";

        // Lists follow stored Corder numbers unless the caller gives a sort made only of word
        // characters, whitespace, dots and commas.
        if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
          sortExpression = " Corder ASC";

        // WHERE is added only for a non-empty filter. With the default sort, "Ctype=2" gives
        // "SELECT * FROM T_PubClass WHERE Ctype=2 ORDER BY  Corder ASC".
        if (string.IsNullOrEmpty(findExp))
          sql += "SELECT * FROM T_PubClass ORDER BY " + sortExpression;
        else
          sql += "SELECT * FROM T_PubClass WHERE " + findExp + " ORDER BY " + sortExpression;
        // OFFSET/FETCH is appended only for a positive maximumRows: start 10 and max 5 return the
        // 11th to 15th rows, and 0 returns everything.
        if (maximumRows > 0)
          sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";

        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
        cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;

        conn.Open();
        return GetListFromReader(ExecuteReader(cmd));
      }
    }

    public override int GetPubClasssCount(string findExp)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        // Same filter form as GetPubClasss, so the count covers exactly the rows that query can
        // page through.
        if (!string.IsNullOrEmpty(findExp))
          findExp = " WHERE " + findExp;
        SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_PubClass" + findExp, conn);
        cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;

        conn.Open();
        return (int)ExecuteScalar(cmd);
      }
    }

    public override PubClassTable GetById(int id)
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString))
      {
        SqlCommand cmd = new SqlCommand("SELECT * FROM T_PubClass WHERE ID=@ID", conn);
        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;

        conn.Open();
        // SingleRow reads only the first match; an unknown id returns null.
        IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
        if (reader.Read())
          return GetFromReader(reader);
        else
          return null;
      }
    }
  }
}
