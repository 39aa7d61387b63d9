/*
 * Implements the staff provider against SQL Server. Every method opens its own SqlConnection
 * inside a using block, builds one command and runs it through the inherited ExecuteNonQuery,
 * ExecuteReader or ExecuteScalar helpers, so calls share no connection or state. Column values
 * travel as typed parameters. Filter text is spliced into the SQL as given, and sort text only
 * after IsSafeSortExpression accepts it. DelAndToName is the one multi-step method: it reads the
 * receiving member's phone, then moves hire and sale agreements and deletes the old member inside
 * a single transaction.
 */
namespace Velvotia.DAL.SqlClient
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Data;
    using System.Data.SqlClient;

    using Velvotia.DAL.Table;
    using Velvotia.DAL.Provider;

    public class SqlJjrProvider : JjrProvider
    {
        #region 构造函数 SqlJjrProvider
        public SqlJjrProvider() { }
        #endregion

        #region 方法 Insert
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <returns>返回影响行数</returns>
        public override int Insert(JjrTable table)
        {
            // Returns the affected-row count, normally 1. ID isn't sent, so the database has to
            // assign it, and the new value isn't reported back.
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "INSERT INTO T_Jjr (Jjrname,Jjrtel) VALUES (@Jjrname,@Jjrtel)", conn);

                cmd.Parameters.Add("@Jjrname", SqlDbType.NVarChar).Value = table.Jjrname;
                cmd.Parameters.Add("@Jjrtel", SqlDbType.NVarChar).Value = table.Jjrtel;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                return ret;
            }
        }
        #endregion
        
        #region 方法 Update
        /// <summary>
        /// 更新表T_Jjr数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public override bool Update(JjrTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "UPDATE T_Jjr SET Jjrname = @Jjrname,Jjrtel = @Jjrtel WHERE ID=@ID", conn);

                cmd.Parameters.Add("@Jjrname", SqlDbType.NVarChar).Value = table.Jjrname;
                cmd.Parameters.Add("@Jjrtel", SqlDbType.NVarChar).Value = table.Jjrtel;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                // True only when exactly one row matched the ID; an unknown ID gives 0 and false.
                return (ret == 1);
            }
        }
        #endregion

        #region 方法 Delete
        /// <summary>
        /// 删除表T_Jjr数据
        /// </summary>
        /// <returns>执行成功返回True,否则返回False</returns>
        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "DELETE FROM T_Jjr WHERE ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                
                conn.Open();
                int ret = ExecuteNonQuery(cmd);
                
                // Same rule as Update: 0 rows deleted gives false.
                return (ret == 1);
            }
        }
        #endregion

        #region 方法 DelAndToName
        /// <summary>
        /// 将此职员的所有合同转为新职员，然后再删除此职员
        /// </summary>
        /// <param name="jjrname">要删除的职员名</param>
        /// <param name="tojjrname">接收合同的职员名</param>
        /// <returns>True/False</returns>
        public override bool DelAndToName(string jjrname, string tojjrname)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Runs on its own connection before this one opens, so the phone is read outside
                // the transaction. If the lookup yields null, the ?? below sends an empty phone
                // instead.
                string tel = GetTelByJjrName(tojjrname);
                conn.Open();
                // One transaction: a failing step undoes the steps before it.
                SqlTransaction tran = conn.BeginTransaction();

                // Moves every hire agreement whose Jjr equals the old name to the new name and
                // phone; rows are matched by name, not by ID.
                SqlCommand cmd = new SqlCommand("UPDATE T_HireAgreement SET Jjr=@ToJjr,Jjrphone=@Jjrphone WHERE Jjr=@Jjr", conn, tran);
                // ?? string.Empty keeps every parameter value non-null, so a null name or phone is
                // sent as an empty string.
                cmd.Parameters.Add("@ToJjr", SqlDbType.NVarChar).Value = tojjrname ?? string.Empty;
                cmd.Parameters.Add("@Jjrphone", SqlDbType.NVarChar).Value = tel ?? string.Empty;
                cmd.Parameters.Add("@Jjr", SqlDbType.NVarChar).Value = jjrname ?? string.Empty;
                ExecuteNonQuery(cmd);

                // Applies the same reassignment to sale agreements, inside the same transaction.
                cmd = new SqlCommand("UPDATE T_SaleAgreement SET Jjr=@ToJjr,Jjrphone=@Jjrphone WHERE Jjr=@Jjr", conn, tran);
                cmd.Parameters.Add("@ToJjr", SqlDbType.NVarChar).Value = tojjrname ?? string.Empty;
                cmd.Parameters.Add("@Jjrphone", SqlDbType.NVarChar).Value = tel ?? string.Empty;
                cmd.Parameters.Add("@Jjr", SqlDbType.NVarChar).Value = jjrname ?? string.Empty;
                ExecuteNonQuery(cmd);

                // Deletes every T_Jjr row that carries the old name, so duplicate rows are all
                // removed.
                cmd = new SqlCommand("DELETE FROM T_Jjr WHERE Jjrname=@Jjr", conn, tran);
                cmd.Parameters.Add("@Jjr", SqlDbType.NVarChar).Value = jjrname ?? string.Empty;
                int deleted = ExecuteNonQuery(cmd);
                tran.Commit();
                // Commit has already happened, so the changes stand even when this returns false.
                // Two rows with the same name give deleted = 2 and false, and a name with no row
                // gives 0 and false, yet the agreements were still updated.
                return (deleted == 1);
            }
        }
        #endregion

        #region 方法 GetJjrs
        /// <summary>
        /// 根据条件查找表T_Jjr数据
        /// </summary>
        /// <param name="findExp">查找表达式</param>
        /// <param name="sortExpression">排序方式</param>
        /// <param name="startRowIndex">开始行索引</param>
        /// <param name="maximumRows">最大行数</param>
        /// <returns>泛型数据集合</returns>
        public override List<JjrTable> GetJjrs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Falls back to " ID DESC" when the sort is empty or contains anything besides
                // word characters, whitespace, dots, commas and square brackets. For example,
                // "Jjrname ASC, ID" is kept and "Jjrname'" is replaced.
                if (string.IsNullOrEmpty(sortExpression) || !IsSafeSortExpression(sortExpression))
                {
                    sortExpression = " ID DESC";
                }
                if (!string.IsNullOrEmpty(findExp))
                {
                    // findExp must be a bare condition such as "Jjrname='x'", which becomes "
                    // WHERE Jjrname='x'"; null or empty adds nothing.
                    findExp = " WHERE " + findExp;
                }
                string strSql = "SELECT * FROM T_Jjr" + findExp + " ORDER BY " + sortExpression;
                // Pages only when maximumRows > 0; 0 or less returns every row. startRowIndex 20
                // with maximumRows 10 returns rows 21 to 30 in sort order. OFFSET needs an ORDER
                // BY, and one is always present.
                if (maximumRows > 0)
                {
                    strSql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                }
                SqlCommand cmd = new SqlCommand(strSql, conn);

                cmd.Parameters.Add("@FindExp", SqlDbType.NVarChar).Value = findExp;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                
                conn.Open();
                // The list is fully read before the using block disposes the connection.
                return GetListFromReader(ExecuteReader(cmd));
            }

        }
        #endregion

        #region 方法 GetJjrsCount
        /// <summary>
        /// 得到表T_Jjr行总数
        /// </summary>
        /// <returns>记录总数</returns>
        public override int GetJjrsCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                if (!string.IsNullOrEmpty(findExp))
                {
                    // Builds the same WHERE as GetJjrs, so the total matches the rows GetJjrs
                    // pages through for the same findExp.
                    findExp = " WHERE " + findExp;
                }
                SqlCommand cmd = new SqlCommand(
                    "SELECT COUNT(*) FROM T_Jjr" + findExp, conn);

                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                
                conn.Open();
                return (int)ExecuteScalar(cmd);
            }
        }
        #endregion

        #region 方法 GetById
        /// <summary>
        /// 检索表T_Jjr一条记录
        /// </summary>
        /// <returns>数据对像</returns>
        public override JjrTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "SELECT * FROM T_Jjr WHERE ID=@ID", conn);

                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                
                conn.Open();
                // SingleRow reads at most one row; no match returns null.
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                return null;
            }
        }
        #endregion

        #region 方法 GetTelByJjrName
        /// <summary>
        /// 根据职员名得到此职员电话
        /// </summary>
        /// <param name="jjrname">职员名</param>
        public override string GetTelByJjrName(string jjrname)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(
                    "SELECT Jjrtel FROM T_Jjr WHERE Jjrname=@Jjrname", conn);

                cmd.Parameters.Add("@Jjrname", SqlDbType.NVarChar).Value = jjrname;

                conn.Open();
                // With duplicate names, the phone comes from whichever matching row the server
                // returns first. The string cast accepts null but throws on DBNull, so a NULL
                // Jjrtel fails here.
                return (string)ExecuteScalar(cmd);
            }
        }
        #endregion

        #region 方法 IsSafeSortExpression
        private static bool IsSafeSortExpression(string sortExpression)
        {
            // Requires at least one character. Dots and brackets let table-qualified or bracketed
            // names such as "[T_Jjr].Jjrname DESC" through.
            return Regex.IsMatch(sortExpression, @"^[\w\s\.,\[\]]+$");
        }
        #endregion
    }
}
