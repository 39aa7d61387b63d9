/*
 * Implements ImagesProvider against the SQL Server table T_Images using SqlCommand text with
 * parameters. Each method opens its own SqlConnection inside a using block and runs one statement
 * through the inherited ExecuteNonQuery, ExecuteScalar or ExecuteReader helper. It then shapes the
 * result, so no connection outlives a call. Listing filters by InfoType and, optionally, InfoID.
 * It orders by a sort expression that must pass a pattern check, and pages with OFFSET/FETCH only
 * when maximumRows is positive.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Idcwest.Data;

using Velvotia.DAL.Provider;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.SqlClient
{
    /// <summary>
    /// 图片信息的数据访问接口实现
    /// </summary>
    public class SqlImagesProvider : ImagesProvider
    {
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public override int Insert(ImagesTable table)
        {
            // Returns ExecuteNonQuery's value unchanged, whereas Update and Delete reduce it to a
            // bool. The statement does not select any generated identity value.
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(@"INSERT INTO T_Images (Title,PicPath,InfoID,InfoType) VALUES (@Title,@PicPath,@InfoID,@InfoType)", conn);
                cmd.Parameters.Add("@Title", SqlDbType.NVarChar).Value = table.Title;
                cmd.Parameters.Add("@PicPath", SqlDbType.NVarChar).Value = table.PicPath;
                cmd.Parameters.Add("@InfoID", SqlDbType.Int).Value = table.InfoID;
                cmd.Parameters.Add("@InfoType", SqlDbType.NVarChar).Value = table.InfoType;
                
                // The connection must be open before the command runs; leaving the using block
                // closes it on return or on an exception.
                conn.Open();
                int result = ExecuteNonQuery(cmd);
                
                return result;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public override bool Update(ImagesTable table)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(@"UPDATE T_Images SET Title = @Title,PicPath = @PicPath,InfoID = @InfoID,InfoType = @InfoType WHERE ID=@ID", conn);
                cmd.Parameters.Add("@Title", SqlDbType.NVarChar).Value = table.Title;
                cmd.Parameters.Add("@PicPath", SqlDbType.NVarChar).Value = table.PicPath;
                cmd.Parameters.Add("@InfoID", SqlDbType.Int).Value = table.InfoID;
                cmd.Parameters.Add("@InfoType", SqlDbType.NVarChar).Value = table.InfoType;
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = table.ID;
                conn.Open();
                int result = ExecuteNonQuery(cmd);

                // True only when exactly one row matched the ID, so an unknown ID gives false.
                return result == 1;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool Delete(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(@"DELETE FROM T_Images WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();
                int result = ExecuteNonQuery(cmd);

                return result == 1;
            }
        }
        /// <summary>
        /// 获取记录集
        /// </summary>
        /// <param name="infoId"></param>
        /// <param name="infoType"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        public override List<ImagesTable> GetImagess(int infoId,int infoType, string sortExpression, int startRowIndex, int maximumRows)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                string infoIdFilter = "";
                // Accepts only comma-separated column names, each optionally followed by ASC or
                // DESC, matched case-insensitively. For example, "Title asc, ID DESC" passes.
                // Null, empty text or anything with other characters, such as "LEN(Title)", is
                // replaced by " ID DESC".
                if (string.IsNullOrEmpty(sortExpression) || !Regex.IsMatch(sortExpression, @"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
                {
                    sortExpression = " ID DESC";
                }

				// An infoId of 0 means no InfoID filter, so every image of the given InfoType is
				// listed.
				if (infoId != 0)
				{
					infoIdFilter = "AND InfoID=@InfoID ";
				}

				// For example, infoId 5 with a null sort gives "SELECT * FROM T_Images WHERE
				// InfoType=@InfoType AND InfoID=@InfoID  ORDER BY  ID DESC".
				string sql = "SELECT * FROM T_Images WHERE InfoType=@InfoType " + infoIdFilter + " ORDER BY " + sortExpression;
				// OFFSET/FETCH depends on the ORDER BY just built. With maximumRows 0 or less,
				// every matching row comes back and startRowIndex is ignored. With start 20 and
				// max 10, it skips 20 rows and returns the next 10.
				if (maximumRows > 0)
				{
					sql += " OFFSET @StartRowIndex ROWS FETCH NEXT @MaximumRows ROWS ONLY";
				}
				SqlCommand cmd = new SqlCommand(sql, conn);
				
				// All four parameters are added on every call, including ones the final text does
				// not reference; SQL Server accepts such unused parameters.
				cmd.Parameters.Add("@InfoID", SqlDbType.Int).Value = infoId;
                cmd.Parameters.Add("@InfoType", SqlDbType.Int).Value = infoType;
                cmd.Parameters.Add("@StartRowIndex", SqlDbType.Int).Value = startRowIndex;
                cmd.Parameters.Add("@MaximumRows", SqlDbType.Int).Value = maximumRows;
                conn.Open();
                // The list is fully read while the connection is still open, before the using
                // block disposes it.
                return GetListFromReader(ExecuteReader(cmd));
            }
        }

        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public override int GetImagessCount(string findExp)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                // A non-empty findExp is appended to the statement text as a WHERE clause; null or
                // empty text counts every row in T_Images.
                if (!string.IsNullOrEmpty(findExp))
                {
                    findExp = " WHERE " + findExp;
                }
                SqlCommand cmd = new SqlCommand(@"SELECT COUNT(*) FROM T_Images" + findExp, conn);
                cmd.Parameters.Add("@findExp", SqlDbType.NVarChar).Value = findExp;
                conn.Open();
                // COUNT(*) yields an int, which makes this direct cast valid.
                return (int)ExecuteScalar(cmd);
            }
        }

        /// <summary>
        /// 查询一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override ImagesTable GetById(int id)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(@"SELECT * FROM T_Images WHERE ID=@ID", conn);
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
                conn.Open();

                // SingleRow limits the read to one row; null is returned when no row has this ID.
                IDataReader reader = ExecuteReader(cmd, CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    return GetFromReader(reader);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
