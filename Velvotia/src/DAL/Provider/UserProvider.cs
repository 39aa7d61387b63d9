/*
 * Abstract data-access base for users that declares the insert, update, delete, paging, lookup and
 * login operations a concrete provider implements. It builds that provider from the type name in
 * GlobalsSettings.User, and its constructor loads connection and cache settings into the inherited
 * DataAccess properties. GetFromReader maps one row into a UserTable, including DeptName, RoleName
 * and Permession. The shown SQL provider's queries get those three from joins with T_Dept and
 * T_Role, so every reader passed in must carry those names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Idcwest.Data;
using Velvotia.DAL.Table;
using Velvotia.Common;

namespace Velvotia.DAL.Provider
{
    public abstract class UserProvider : DataAccess
    {
        
        //单件模式使用的变量
        private static UserProvider _instance;


        #region Abstract Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public abstract int Insert(UserTable table);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public abstract bool Update(UserTable table);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public abstract bool UpdateNoPassword(UserTable table);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public abstract bool Delete(int id);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="toid"></param>
        /// <returns></returns>
        public abstract bool DelAndToId(int id, int toid);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="sortExpression"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        public abstract List<UserTable> GetUsers(string findExp, string sortExpression, int startRowIndex, int maximumRows);


        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public abstract int GetUsersCount(string findExp);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public abstract UserTable GetById(int id);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public abstract UserTable Login(string userName, string password);

        #endregion


        //实例化ConfigurationSettings,读取web.config中默认配置信息
        public static UserProvider Instance
        {
            get
            {
                // There is no null check here: every read of Instance creates a new provider
                // object and overwrites _instance, so configuration changes take effect on the
                // next access.
                _instance = (UserProvider)Activator.CreateInstance(System.Type.GetType(GlobalsSettings.User.ProviderType));
                return _instance;
            }
        }

        /// <summary>
        /// Copies GlobalsSettings.User values into the DataAccess properties before any query
        /// method can run.
        /// </summary>
        public UserProvider()
        {   
            //从配置文件中读取数据库连接
            this.ConnectionString = GlobalsSettings.User.ConnectionString;
            
            //从配置文件中读取配置信息
            this.EnableCaching = GlobalsSettings.User.EnableCaching;
            this.CacheDuration = GlobalsSettings.User.CacheDuration;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual UserTable GetFromReader(IDataReader reader)
        {
            // Every column named here must be in the reader. DeptID, Writelog and RoleID are cast
            // to int and throw on DBNull, while text columns turn DBNull into empty strings.
            return new UserTable(
                    (int)reader["ID"],
                    reader["Username"].ToString(),
                    reader["Password"].ToString(),
                    reader["Fullname"].ToString(),
                    reader["Sex"].ToString(),
                    reader["Tel"].ToString(),
                    (int)reader["DeptID"],
                    reader["Job"].ToString(),
                    (int)reader["Writelog"],
                    (int)reader["RoleID"],
                    reader["UserDesc"].ToString(),
                    reader["DeptName"].ToString(),
                    reader["RoleName"].ToString(),
                    reader["Permession"].ToString()
                    );
                
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual List<UserTable> GetListFromReader(IDataReader reader)
        {
            List<UserTable> recordset = new List<UserTable>();
            // Maps every remaining row and does not close the reader.
            while (reader.Read())
            {
                recordset.Add(GetFromReader(reader));
            }
            return recordset;
        }

    }
}
