/*
 * SQL Server implementation of DeptProvider for the T_Dept table. Each method opens its own
 * connection inside a using block, builds a parameterized command and runs it through the
 * inherited ExecuteNonQuery, ExecuteScalar or ExecuteReader helpers. Rows are mapped by the base
 * class's GetFromReader and GetListFromReader. DelAndToId is the only method that spans several
 * tables, and it runs them in one transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

using Velvotia.Common;
using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{
    public class SqlDeptProvider : DeptProvider
    {
        #region 添加

        /// <summary>
        /// Returns the affected-row count (1 on success), not the new ID. The column is spelled
        /// DetpName, as in the table.
        /// </summary>
        public override int Insert(DeptTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("INSERT INTO T_Dept (DetpName,DeptDesc) VALUES (@DetpName,@DeptDesc)", conn);
                cmd.Parameters.Add("@DetpName", SqlDbType.NVarChar).Value = table.DetpName;
                cmd.Parameters.Add("@DeptDesc", SqlDbType.NVarChar).Value = table.DeptDesc;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return res;
            }
        }
        #endregion

        #region 更新

        public override bool Update(DeptTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("UPDATE T_Dept SET DetpName = @DetpName,DeptDesc = @DeptDesc WHERE ID=@ID", conn);
                cmd.Parameters.Add("@DetpName", SqlDbType.NVarChar).Value = table.DetpName;
                cmd.Parameters.Add("@DeptDesc", SqlDbType.NVarChar).Value = table.DeptDesc;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                // True only when exactly one row matched ID. A missing ID gives false rather than
                // an error.
                return (res == 1);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除数据表中一条指定主键的记录
        /// </summary>
        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM T_Dept WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int res = ExecuteNonQuery(cmd);
                return (res == 1);
            }
        }

        /// <summary>
        /// 删除数据表中一条指定主键的记录并将原有数据转移
        /// </summary>
        public override bool DelAndToId(int id, int toid)
        {
            // Moves every row of department id to toid in T_HireAgreement, T_Househire,
            // T_Housesale, T_SaleAgreement and T_User, then deletes its T_Userrec rows, and
            // deletes the T_Dept row last. This order means no row still points at id once it is
            // gone.
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                // One transaction: a failing step undoes the steps before it.
                SqlTransaction tran = conn.BeginTransaction();
                //修改租房合同的表
                SqlCommand cmd = new SqlCommand("UPDATE T_HireAgreement SET DeptID=@ToId WHERE DeptID=@ID", conn, tran);
                cmd.Parameters.Add("@ToId", SqlDbType.Int).Value = toid;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                ExecuteNonQuery(cmd);
                //修改租房房源表
                cmd = new SqlCommand("UPDATE T_Househire SET Deptid=@ToId WHERE Deptid=@ID", conn, tran);
                cmd.Parameters.Add("@ToId", SqlDbType.Int).Value = toid;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                ExecuteNonQuery(cmd);
                //修改出售房源表
                cmd = new SqlCommand("UPDATE T_Housesale SET Deptid=@ToId WHERE Deptid=@ID", conn, tran);
                cmd.Parameters.Add("@ToId", SqlDbType.Int).Value = toid;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                ExecuteNonQuery(cmd);
                //修改出售合同表
                cmd = new SqlCommand("UPDATE T_SaleAgreement SET DeptID=@ToId WHERE DeptID=@ID", conn, tran);
                cmd.Parameters.Add("@ToId", SqlDbType.Int).Value = toid;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                ExecuteNonQuery(cmd);
                //修改员工信息表
                cmd = new SqlCommand("UPDATE T_User SET DeptID=@ToId WHERE DeptID=@ID", conn, tran);
                cmd.Parameters.Add("@ToId", SqlDbType.Int).Value = toid;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                ExecuteNonQuery(cmd);
                //删除职位表信息
                cmd = new SqlCommand("DELETE FROM T_Userrec WHERE DeptID=@ID", conn, tran);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                ExecuteNonQuery(cmd);
                //删除部门信息
                cmd = new SqlCommand("DELETE FROM T_Dept WHERE ID=@ID", conn, tran);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                // The result reflects only the final delete. An id with no T_Dept row still
                // commits the moves and returns false.
                bool res = (ExecuteNonQuery(cmd) == 1);
                tran.Commit();
                return res;
            }
        }

        #endregion

        #region 查询
        //获取一个范围的记录实体集合(泛型)
        //findExp表达式，sortExpression排序字段，startRowIndex开始的的行索引，maximumRows检索行数
        public override List<DeptTable> GetDepts(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // The sort text is spliced into the SQL, so only letters, digits, underscore,
                // spaces, dots and commas are accepted. "DetpName ASC, ID DESC" passes, while
                // anything containing a semicolon, quote or bracket falls back to ID DESC.
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\s\.,]+$"))
                    sortExpression = " ID DESC";
                // findExp is a bare condition without the WHERE keyword; null or empty means no
                // filter.
                if (!string.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                string sql = "SELECT * FROM T_Dept" + findExp + " ORDER BY " + sortExpression;
                // OFFSET/FETCH requires an ORDER BY, which is always present here. With
                // startRowIndex 20 and maximumRows 10, the rows at zero-based positions 20 to 29
                // come back. A maximumRows of 0 or less returns every row and ignores
                // startRowIndex.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                conn.Open();
                // The reader is drained into a list before the using block disposes the
                // connection.
                return GetListFromReader(ExecuteReader(cmd));
            }
        }
        //查询指定表达式的条数
        public override int GetDeptsCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                if (!string.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_Dept" + findExp, conn);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                // COUNT(*) yields an int, so the unboxing cast matches.
                return (int)ExecuteScalar(cmd);
            }
        }

        #endregion

        #region 查询单个资源实体
        /// <summary>
        /// 获取指定主键的记录
        /// </summary>
        public override DeptTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM T_Dept WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                //CommandBehavior.SingleRow指示查询返回一个结果
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                return null;
            }
        }
        #endregion
    }
}
