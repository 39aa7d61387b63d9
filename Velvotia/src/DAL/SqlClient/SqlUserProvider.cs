/*
 * SQL Server implementation of UserProvider over T_User, joined to T_Dept and T_Role for reads.
 * Each method opens its own SqlConnection in a using block, so the connection is disposed when the
 * method returns or throws. Commands go through the inherited ExecuteNonQuery, ExecuteReader and
 * ExecuteScalar. Reads return UserTable objects via GetFromReader, and writes report a row count
 * or check for exactly one affected row. DelAndToId deletes a user together with their dependent
 * rows and moves their house listings to another user, all in one transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Idcwest.Data;
using Velvotia.DAL.Table;
using Velvotia.DAL.Provider;
using Velvotia.Common;

namespace Velvotia.DAL.SqlClient
{
    public class SqlUserProvider : UserProvider
    {
        #region Exec Methods

        public override int Insert(UserTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // ID is neither in the column list nor returned; the result is what
                // ExecuteNonQuery returns for the insert.
                SqlCommand cmd = new SqlCommand("INSERT INTO T_User (Username,Password,Fullname,Sex,Tel,DeptID,Job,Writelog,RoleID,UserDesc) VALUES (@Username,@Password,@Fullname,@Sex,@Tel,@DeptID,@Job,@Writelog,@RoleID,@UserDesc)", conn);
                cmd.Parameters.Add("@Username", SqlDbType.NVarChar).Value = table.Username;
                // Password is stored exactly as passed, and Login compares against this stored
                // text.
                cmd.Parameters.Add("@Password", SqlDbType.NVarChar).Value = table.Password;
                cmd.Parameters.Add("@Fullname", SqlDbType.NVarChar).Value = table.Fullname;
                cmd.Parameters.Add("@Sex", SqlDbType.NVarChar).Value = table.Sex;
                cmd.Parameters.Add("@Tel", SqlDbType.NVarChar).Value = table.Tel;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Job", SqlDbType.NVarChar).Value = table.Job;
                cmd.Parameters.Add("@Writelog", SqlDbType.Int).Value = table.Writelog;
                cmd.Parameters.Add("@RoleID", SqlDbType.Int).Value = table.RoleID;
                cmd.Parameters.Add("@UserDesc", SqlDbType.NVarChar).Value = table.UserDesc;
                conn.Open();
                return this.ExecuteNonQuery(cmd);                 
            }
        }

        public override bool Update(UserTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Overwrites every column including Password; UpdateNoPassword is the variant that
                // leaves Password as it is.
                SqlCommand cmd = new SqlCommand("UPDATE T_User SET Username = @Username,Password = @Password,Fullname = @Fullname,Sex = @Sex,Tel = @Tel,DeptID = @DeptID,Job = @Job,Writelog = @Writelog,RoleID = @RoleID,UserDesc = @UserDesc WHERE ID=@ID", conn);
                cmd.Parameters.Add("@Username", SqlDbType.NVarChar).Value = table.Username;
                cmd.Parameters.Add("@Password", SqlDbType.NVarChar).Value = table.Password;
                cmd.Parameters.Add("@Fullname", SqlDbType.NVarChar).Value = table.Fullname;
                cmd.Parameters.Add("@Sex", SqlDbType.NVarChar).Value = table.Sex;
                cmd.Parameters.Add("@Tel", SqlDbType.NVarChar).Value = table.Tel;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Job", SqlDbType.NVarChar).Value = table.Job;
                cmd.Parameters.Add("@Writelog", SqlDbType.Int).Value = table.Writelog;
                cmd.Parameters.Add("@RoleID", SqlDbType.Int).Value = table.RoleID;
                cmd.Parameters.Add("@UserDesc", SqlDbType.NVarChar).Value = table.UserDesc;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int result = this.ExecuteNonQuery(cmd);
                // True only when exactly one row changed, so an unknown ID gives false.
                return result == 1;
            }
        }

        public override bool UpdateNoPassword(UserTable table)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Same as Update without Password, so a UserTable with an empty Password can be
                // saved without changing the stored value.
                SqlCommand cmd = new SqlCommand("UPDATE T_User SET Username = @Username,Fullname = @Fullname,Sex = @Sex,Tel = @Tel,DeptID = @DeptID,Job = @Job,Writelog = @Writelog,RoleID = @RoleID,UserDesc = @UserDesc WHERE ID=@ID", conn);
                cmd.Parameters.Add("@Username", SqlDbType.NVarChar).Value = table.Username;
                cmd.Parameters.Add("@Fullname", SqlDbType.NVarChar).Value = table.Fullname;
                cmd.Parameters.Add("@Sex", SqlDbType.NVarChar).Value = table.Sex;
                cmd.Parameters.Add("@Tel", SqlDbType.NVarChar).Value = table.Tel;
                cmd.Parameters.Add("@DeptID", SqlDbType.Int).Value = table.DeptID;
                cmd.Parameters.Add("@Job", SqlDbType.NVarChar).Value = table.Job;
                cmd.Parameters.Add("@Writelog", SqlDbType.Int).Value = table.Writelog;
                cmd.Parameters.Add("@RoleID", SqlDbType.Int).Value = table.RoleID;
                cmd.Parameters.Add("@UserDesc", SqlDbType.NVarChar).Value = table.UserDesc;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int result = this.ExecuteNonQuery(cmd);
                return result == 1;
            }
        }

        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Removes only the T_User row and leaves rows in other tables that refer to the
                // user, unlike DelAndToId.
                SqlCommand cmd = new SqlCommand("DELETE FROM T_User WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int result = this.ExecuteNonQuery(cmd);
                return result == 1;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="toid"></param>
        /// <returns></returns>
        public override bool DelAndToId(int id, int toid)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // A transaction can only begin on an open connection, so Open comes first.
                conn.Open();
                // One transaction: a failing step undoes the steps before it.
                SqlTransaction tran = conn.BeginTransaction();
                //删除考勤
                SqlCommand cmd_c = new SqlCommand("DELETE FROM T_Checkonwork WHERE Userid=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_c);
                //删除房源日志
                SqlCommand cmd_hl = new SqlCommand("DELETE FROM T_Hirelog WHERE Userid=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_hl);
                //修改出租的的用户ID
                SqlCommand cmd_hh = new SqlCommand("UPDATE T_Househire SET Userid=" + toid + " WHERE Userid=" + id, conn, tran);
                // Example with id 5 and toid 2: this runs UPDATE T_Househire SET Userid=2 WHERE
                // Userid=5, so those rows survive under user 2 instead of being deleted.
                this.ExecuteNonQuery(cmd_hh);
                //修改出售的的用户ID
                SqlCommand cmd_hs = new SqlCommand("UPDATE T_Housesale SET Userid=" + toid + " WHERE Userid=" + id, conn, tran);
                // Same reassignment for T_Housesale. Only these two tables keep the user's rows;
                // the other seven statements delete them.
                this.ExecuteNonQuery(cmd_hs);
                //删除提醒
                SqlCommand cmd_n = new SqlCommand("DELETE FROM T_Notify WHERE Userid=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_n);
                //删除公共信息
                SqlCommand cmd_p = new SqlCommand("DELETE FROM T_PublicInfo WHERE Userid=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_p);
                //删除销售记录
                SqlCommand cmd_s = new SqlCommand("DELETE FROM T_Salelog WHERE Userid=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_s);
                //删除用户信息
                SqlCommand cmd_u = new SqlCommand("DELETE FROM T_User WHERE id=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_u);
                //删除用户客户
                SqlCommand cmd_ur = new SqlCommand("DELETE FROM T_Userrec WHERE Userid=" + id, conn, tran);
                this.ExecuteNonQuery(cmd_ur);
                // Commit is reached only if all nine statements ran without throwing. The method
                // then always returns true, so failure shows up as an exception, never as false.
                tran.Commit();
                return true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        public override List<UserTable> GetUsers(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // The sort text is placed into the SQL as text, so it is kept only if it has just
                // word characters, dots, whitespace and commas. For example, "Username ASC,
                // T_User.ID DESC" passes, while "ID)" falls back to " T_User.ID DESC".
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^[\w\.\s,]+$"))
                    sortExpression = " T_User.ID DESC";

                // findExp is appended as SQL text after WHERE. Null or empty adds no filter,
                // because concatenating null gives an empty string.
                if (!string.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                string sql = "SELECT T_User.*,T_Dept.DetpName AS DeptName,RoleName,Permession FROM T_User INNER JOIN T_Dept ON T_User.DeptID = T_Dept.ID INNER JOIN T_Role ON T_User.RoleID = T_Role.ID" + findExp + " ORDER BY " + sortExpression;
                // Pages only when maximumRows is positive: start 20 and max 10 skip 20 rows and
                // return rows 21 to 30, while zero or less returns all rows. OFFSET needs ORDER
                // BY, which this query always has.
                if (maximumRows > 0)
                    sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                conn.Open();
                // The reader is fully read into a list before the using block disposes the
                // connection.
                return GetListFromReader(this.ExecuteReader(cmd));
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public override int GetUsersCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                if (!string.IsNullOrEmpty(findExp))
                    findExp = " WHERE " + findExp;
                // Uses the same joins as GetUsers, so the count matches the unpaged rows for the
                // same findExp. Users whose dept or role row is missing are left out of both.
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM T_User INNER JOIN T_Dept ON T_User.DeptID = T_Dept.ID INNER JOIN T_Role ON T_User.RoleID = T_Role.ID" + findExp, conn);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                // COUNT(*) comes back as an int, so the direct cast holds.
                return (int)this.ExecuteScalar(cmd);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override UserTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Because of the INNER JOINs, a user whose DeptID or RoleID has no matching row is
                // not found and null is returned.
                SqlCommand cmd = new SqlCommand("SELECT T_User.*,T_Dept.DetpName AS DeptName,RoleName,Permession FROM T_User INNER JOIN T_Dept ON T_User.DeptID = T_Dept.ID INNER JOIN T_Role ON T_User.RoleID = T_Role.ID WHERE T_User.ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                // SingleRow asks for at most one row, and only the first is mapped.
                IDataReader reader = this.ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public override UserTable Login(string userName, string password)
        {
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Matches both the user name and the stored Password text. Any mismatch, or a
                // missing dept or role row, returns null.
                SqlCommand cmd = new SqlCommand("SELECT T_User.*,T_Dept.DetpName AS DeptName,RoleName,Permession FROM T_User INNER JOIN T_Dept ON T_User.DeptID = T_Dept.ID INNER JOIN T_Role ON T_User.RoleID = T_Role.ID WHERE T_User.UserName=@UserName AND Password=@Password", conn);
                cmd.Parameters.Add("@Username", SqlDbType.NVarChar).Value = userName;
                cmd.Parameters.Add("@Password", SqlDbType.NVarChar).Value = password;
                conn.Open();
                IDataReader reader = this.ExecuteReader(cmd, CommandBehavior.SingleRow);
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
