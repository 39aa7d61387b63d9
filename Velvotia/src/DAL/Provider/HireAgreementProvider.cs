/*
 * Abstract data-access base for agreement rows that declares the operations a concrete provider
 * must supply and hands out one shared instance. The concrete type of that instance is named in
 * configuration. The constructor copies the connection string and cache settings from
 * GlobalsSettings.HireAgreement into the inherited DataAccess properties. Subclasses run their
 * queries and pass the reader to GetListFromReader or GetFromReader, which map each row into a
 * HireAgreementTable by column name.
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
    /// <summary>
    /// Subclasses need a public parameterless constructor, since Instance creates them through
    /// Activator.CreateInstance.
    /// </summary>
    public abstract class HireAgreementProvider :DataAccess
    {
        
        //单件模式使用的变量
        private static HireAgreementProvider _instance;


        #region Abstract Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public abstract int Insert(HireAgreementTable table);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public abstract bool Update(HireAgreementTable table);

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
        /// <param name="satus"></param>
        /// <returns></returns>
        public abstract bool HireAgreementUpdateSatus(int id, int satus);


        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="deptId"></param>
        /// <param name="sortExpression"></param>
        /// <param name="lyFrom"></param>
        /// <param name="satus"></param>
        public abstract List<HireAgreementTable> GetCallinrecsByDeptID(string findExp, int deptId, string sortExpression, int lyFrom, int satus);


        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <returns></returns>
        public abstract int GetHireAgreementsCount(string findExp);
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="findExp"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public abstract List<HireAgreementTable> GetNumHireAgreement(string findExp, int num);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public abstract HireAgreementTable GetById(int id);
        #endregion


        //实例化ConfigurationSettings,读取web.config中默认配置信息
        public static HireAgreementProvider Instance
        {
            get
            {
                // Created on first use only. Type.GetType returns null for an unresolvable
                // ProviderType name, which makes CreateInstance throw. The cast throws if the
                // named type does not derive from this class.
                if (_instance == null)
                    _instance = (HireAgreementProvider)Activator.CreateInstance(System.Type.GetType(GlobalsSettings.HireAgreement.ProviderType));
                
                return _instance;
            }
        }

        /// <summary>
        /// Runs for every subclass instance before its own constructor body, so query methods find
        /// ConnectionString, EnableCaching and CacheDuration already set from configuration.
        /// </summary>
        public HireAgreementProvider()
        {   
            //从配置文件中读取数据库连接
            this.ConnectionString = GlobalsSettings.HireAgreement.ConnectionString;
            
            //从配置文件中读取配置信息
            this.EnableCaching = GlobalsSettings.HireAgreement.EnableCaching;
            this.CacheDuration = GlobalsSettings.HireAgreement.CacheDuration;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual HireAgreementTable GetFromReader(IDataReader reader)
        {
            // Int, decimal and date columns are cast directly and throw if the value is DBNull,
            // while text columns use ToString, which turns DBNull into an empty string. Argument
            // order must match the HireAgreementTable constructor, because many neighbouring
            // arguments are strings.
            return new HireAgreementTable(
                    (int)reader["ID"],
                    reader["AgreementBH"].ToString(),
                    (int)reader["DeptID"],
                    reader["Wtname"].ToString(),
                    reader["Wphone"].ToString(),
                    reader["Wz"].ToString(),
                    reader["Lc"].ToString(),
                    reader["Mj"].ToString(),
                    reader["Nx"].ToString(),
                    reader["SSZX"].ToString(),
                    reader["Price"].ToString(),
                    reader["Jjr"].ToString(),
                    reader["Jjrphone"].ToString(),
                    reader["Viewrec"].ToString(),
                    reader["Callinrec"].ToString(),
                    reader["Zjbh"].ToString(),
                    reader["Htbh"].ToString(),
                    (decimal)reader["Jfmoney"],
                    (DateTime)reader["Adddate"],
                    (int)reader["Satus"],
                    (int)reader["LyFrom"]
                    );
                
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual List<HireAgreementTable> GetListFromReader(IDataReader reader)
        {
            List<HireAgreementTable> recordset = new List<HireAgreementTable>();
            // Reads until the reader is exhausted and does not close it; an empty result set gives
            // an empty list. Each row goes through the virtual GetFromReader, so an override
            // changes both mapping paths.
            while (reader.Read())
            {
                recordset.Add(GetFromReader(reader));
            }
            return recordset;
        }

    }
}
