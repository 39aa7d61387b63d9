/*
 * Exposes an ASMX SOAP web service for a real-estate agency system, returning users, rental and
 * sale listings, and rent-seeking and buy-seeking requests. Every web method first checks its
 * apiKey argument through AuthApiKey against a value read from application settings. It then
 * forwards the remaining arguments unchanged to a static BLL or DAL method. A rejected key and any
 * exception from the data layer produce the same result, false or null, so a client cannot tell a
 * rejection from a missing record or an error. The class keeps no state between calls.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Collections.Generic;

namespace Velvotia.WebService
{
    [WebService(Namespace = "http://www.realty-service.example/", Name = "Fcoa", Description = "示例软件房屋中介管理系统 Web 服务。<a href=\"http://www.realty-service.example\" target=\"_blank\">示例软件</a>")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Fcoa : System.Web.Services.WebService
    {
        /// <summary>
        /// ASMX creates a new instance per request through this public parameterless constructor.
        /// </summary>
        public Fcoa()
        {

        }

        /// <summary>
        /// Public and static, so other code can reuse the same key check. Null or empty keys return
        /// false before any configuration is read.
        /// </summary>
        public static bool AuthApiKey(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                return false;
            }
            // The settings key name is produced by DecodeBase64Unicode from the encoded literal,
            // and the value stored under it is the expected key. String.CompareTo uses the current
            // culture's comparison rules.
            string apiKey = Idcwest.Configuration.Config.AppSettings(LicenseLock.NativeLockGuard.DecodeBase64Unicode(""));
            if (apiKey.CompareTo(key) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [WebMethod(Description = "用户登录。<br>参数：userName = 用户名（不能为空）；password = 密码（MD5加密后的密码）；apiKey = API KEY<br>返回值：类型（bool）登录成功返回true，否则返回false")]
        public bool UserLogin(string userName, string password, string apiKey)
        {
            // The key is checked before the user name, so a bad key and an empty user name both
            // return false.
            if (!AuthApiKey(apiKey))
            {
                return false;
            }
            if (String.IsNullOrEmpty(userName))
            {
                return false;
            }
            try
            {
                // The password is forwarded exactly as received, with no hashing in this method,
                // and a non-null row means the credentials matched.
                Velvotia.DAL.Table.UserTable user = DAL.DataProvider.User.Login(userName, password);
                if (user != null)
                    return true;
                else
                    return false;
            }
            catch
            {
                // Any exception, including a database failure, is reported to the client as a
                // failed login.
                return false;
            }
        }

        [WebMethod(Description = "取单个用户信息。<br>参数：id = 指定用户ID（int）；apiKey = API KEY<br>返回值：类型（User）返回用户信息记录集。")]
        public BLL.User GetUserById(int id, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // The id is passed through without range checks, and whatever GetById returns for
                // an unknown id goes straight to the client.
                return BLL.User.GetById(id);
            }
            catch
            {
                return null;
            }
        }
        
        [WebMethod(Description = "根据用户名和密码取用户信息列表。参数：userName = 用户名（不能为空）；password = 密码（MD5加密后的密码）；apiKey = API KEY<br>返回值：类型（UserTable）返回用户信息。")]
        public DAL.Table.UserTable GetUserByUserNamePassword(string userName, string password, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Unlike UserLogin, this method does not reject an empty user name, so any value
                // reaches Login, and the matching row is returned instead of a flag.
                return DAL.DataProvider.User.Login(userName, password);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取房源出租信息记录集。<br>参数：id = 房源ID（int）；apiKey = API KEY<br>返回值：类型（Househire）返回单条房源出租信息记录集。")]
        public BLL.Househire GetHousehireById(int id, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                return BLL.Househire.GetById(id);
            }
            catch
            {
                return null;
            }
        }
        
        [WebMethod(Description = "取房源出租信息列表。<br>参数：findExp = 条件（string）；satus = 状态（int）未成交：1 成交：2 回收站：3；sortExpression = 排序（string）；startRowIndex = 起始行（int）；maximumRows = 最大数量（int）；apiKey = API KEY<br>返回值：类型（List<Househire>）返回房源出租信息列表。")]
        public List<BLL.Househire> GetHousehires(string findExp,int satus, string sortExpression,int startRowIndex,int maximumRows, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            { 
                return null; 
            }
            try
            {
                // The arguments are passed by position in the same order as the parameters, and
                // none of them, including the filter and sort strings and the paging values, is
                // validated here.
                return BLL.Househire.GetHousehires(findExp,satus,sortExpression,startRowIndex,maximumRows);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取指定数量房源出租信息列表。<br>参数：findExp = 条件（string）；num = 数量（int）；apiKey = API KEY<br>返回值：类型（List<Househire>）返回指定数量房源出租信息列表。")]
        public List<BLL.Househire> GetNumHousehires(string findExp, int num, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // The count is forwarded unchanged, so zero or negative values are left to the BLL
                // method.
                return BLL.Househire.GetNumHousehires(findExp, num);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取房源出售信息记录集。<br>参数：id = 房源ID（int）；apiKey = API KEY<br>返回值：类型（Housesale）返回单条房源出售信息记录集。")]
        public BLL.Housesale GetHousesaleById(int id, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Mirrors GetHousehireById, but for sale listings.
                return BLL.Housesale.GetById(id);
            }
            catch
            {
                return null;
            }
        }
        
        [WebMethod(Description = "取房源出售信息列表。<br>参数：findExp = 条件（string）；satus = 状态（int）未成交：1 成交：2 回收站：3；sortExpression = 排序（string）；startRowIndex = 起始行（int）；maximumRows = 最大数量（int）；apiKey = API KEY<br>返回值：类型（List<Housesale>）返回房源出售信息列表。")]
        public List<BLL.Housesale> GetHousesales(string findExp, int satus, string sortExpression, int startRowIndex, int maximumRows, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Same forwarding as GetHousehires, applied to sale listings, with the arguments
                // in the same positional order.
                return BLL.Housesale.GetHousesales(findExp, satus, sortExpression, startRowIndex, maximumRows);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取指定数量房源出售信息列表。<br>参数：findExp = 条件（string）；num = 数量（int）；apiKey = API KEY<br>返回值：类型（List<Housesale>）返回指定数量房源出售信息列表。")]
        public List<BLL.Housesale> GetNumHousesales(string findExp, int num, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Mirrors GetNumHousehires for sale listings; num is not checked here.
                return BLL.Housesale.GetNumHousesales(findExp, num);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取房源求租信息记录集。<br>参数：id = 房源ID（int）；apiKey = API KEY<br>返回值：类型（Househire）返回单条求租信息记录集。")]
        public BLL.HireAgreement GetHireAgreementById(int id, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Looks up a single rent-seeking request by id; a rejected key and an exception
                // both return null.
                return BLL.HireAgreement.GetById(id);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取委托求租信息列表。<br>参数：findExp = 条件（string）；deptId = 部门编号（int）为 0 时取所有；sortExpression = 排序（string）；lyForm = 信息来源分类（int） 委托信息：1 客户来访：2 ；satus = 状态（int）未成交：1 成交：2 ；apiKey = API KEY<br>返回值：类型（List<HireAgreement>）返回求租信息列表。")]
        public List<BLL.HireAgreement> GetHireAgreements(string findExp, int deptId, string sortExpression, int lyForm, int satus, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // The call goes to GetCallinrecsByDeptID, and the arguments line up one-to-one
                // with this method's parameters: findExp, deptId, sortExpression, lyForm, satus.
                return BLL.HireAgreement.GetCallinrecsByDeptID(findExp, deptId, sortExpression, lyForm, satus);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取指定数量委托求租信息列表。<br>参数：findExp = 条件（string）；num = 数量（int）；apiKey = API KEY<br>返回值：类型（List<HireAgreement>）返回指定数量求租信息列表。")]
        public List<BLL.HireAgreement> GetNumHireAgreements(string findExp, int num, string apiKey)
        {
            if (!AuthApiKey(apiKey)) 
            { 
                return null; 
            }
            try
            {
                // Delegates to the singular-named GetNumHireAgreement, with findExp and num passed
                // unchanged.
                return BLL.HireAgreement.GetNumHireAgreement(findExp, num);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取房源求购信息记录集。<br>参数：id = 房源ID（int）；apiKey = API KEY<br>返回值：类型（SaleAgreement）返回单条求购信息记录集。")]
        public BLL.SaleAgreement GetSaleAgreementById(int id, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Looks up a single buy-seeking request by id, following the same key-then-try
                // pattern as the other lookups.
                return BLL.SaleAgreement.GetById(id);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取委托求购信息列表。<br>参数：findExp = 条件（string）；deptId = 部门编号（int）为 0 时取所有；sortExpression = 排序（string）；lyForm = 信息来源分类（int） 委托信息：1 客户来访：2 ；satus = 状态（int）未成交：1 成交：2 ；apiKey = API KEY<br>返回值：类型（List<SaleAgreement>）返回求购信息列表。")]
        public List<BLL.SaleAgreement> GetSaleAgreements(string findExp, int deptId, string sortExpression, int lyForm, int satus, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // Mirrors GetHireAgreements for buy-seeking requests, calling the SaleAgreement
                // overload with the same argument order.
                return BLL.SaleAgreement.GetCallinrecsByDeptID(findExp, deptId, sortExpression, lyForm, satus);
            }
            catch
            {
                return null;
            }
        }

        [WebMethod(Description = "取指定数量委托求购信息列表。<br>参数：findExp = 条件（string）；num = 数量（int）；apiKey = API KEY<br>返回值：类型（List<SaleAgreement>）返回指定数量求购信息列表。")]
        public List<BLL.SaleAgreement> GetNumSaleAgreements(string findExp, int num, string apiKey)
        {
            if (!AuthApiKey(apiKey))
            {
                return null;
            }
            try
            {
                // The final counted query delegates to GetNumSaleAgreement; as everywhere else in
                // this class, an exception becomes a null result.
                return BLL.SaleAgreement.GetNumSaleAgreement(findExp, num);
            }
            catch
            {
                return null;
            }
        }
    }
}
