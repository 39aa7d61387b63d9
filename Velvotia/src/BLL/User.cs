/*
 * Business-layer user record plus static helpers that wrap DataProvider.User. Writes hash the
 * password where one is given, call the data layer, then call PurgeCacheItems("User"); every cache
 * key in this class starts with "User". Reads check the cache first, but only when
 * Settings.EnableCaching is on. Data-layer UserTable rows are turned into User objects by
 * GetFromDALTable, and GetListFromDALTableList applies it to each row. Login stores the matching
 * User in the session under CUR_USER, CurrentUser reads it back and Logout clears it, so all three
 * need a current HttpContext with a session.
 */
using System;
using System.Collections.Generic;
using Idcwest.Web;
using System.Web;
using System.Web.Caching;
using Velvotia.Common;
using Velvotia.Config;
using Idcwest.Security;
using Velvotia.DAL.Table;
using Velvotia.DAL;
namespace Velvotia.BLL
{
    /// <summary>
    /// Represents a user within the system.
    /// </summary>
    public class User : BizObject
    {
        #region 构造函数
        /// <summary>
        /// Session key shared by Login, CurrentUser and Logout; all three must use this same string
        /// for the logged-in user to be found.
        /// </summary>
        private readonly static string CUR_USER = "CUR_USER";
        /// <summary>
        /// Used by CurrentUser to build the placeholder for an anonymous visitor: every field keeps
        /// its default, so ID and DeptID are 0 and the strings are null, except Permession, which
        /// starts empty.
        /// </summary>
        public User()
        {}

        /// <summary>
        /// Fills only the table's own columns; DeptName and RoleName stay null and Permession keeps
        /// its empty-string initializer.
        /// </summary>
        public User(int iD, 
							string username,
							string password,
							string fullname,
							string sex,
							string tel,
                             int deptID,
							string job,
							int writelog,
                             int roleID,
							string userDesc)
        {
            _iD = iD;
            _username = username;
            _password = password;
            _fullname = fullname;
            _sex = sex;
            _tel = tel;
            _deptID = deptID;
            _job = job;
            _writelog = writelog;
            _roleID = roleID;
            _userDesc = userDesc;
		}

        /// <summary>
        /// Full form used by GetFromDALTable, which also carries the department name, role name and
        /// permission text read with the row. Passing a null permession replaces the empty default
        /// with null.
        /// </summary>
        public User(int iD,
                            string username,
                            string password,
                            string fullname,
                            string sex,
                            string tel,
                            int deptID,
                            string job,
                            int writelog,
                            int roleID,
                            string userDesc,
                            string deptName,
                            string roleName,
                            string permession)
        {
            _iD = iD;
            _username = username;
            _password = password;
            _fullname = fullname;
            _sex = sex;
            _tel = tel;
            _deptID = deptID;
            _job = job;
            _writelog = writelog;
            _roleID = roleID;
            _userDesc = userDesc;
            _deptName = deptName;
            _roleName = roleName;
            _permession = permession;
        }
        #endregion

        #region 属性
 
        private int _iD;
        /// <summary>
        /// Gets or sets the unique identifer of this user.
        /// </summary>
        /// <value>The user identifier.</value>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        private string _username;
        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }
        /// <summary>
        /// Holds whatever the caller or the data layer supplied; the static Insert and Update hash
        /// before writing, but this property does no hashing itself.
        /// </summary>
        private string _password;
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
           get { return _password; }
            set { _password = value; }
        }
        private string _fullname;
        /// <summary>
        /// Gets or sets the fullname of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string Fullname
        {
            get { return _fullname; }
            set { _fullname = value; }
        }
        private string _sex;
        /// <summary>
        /// Gets or sets the sex of the user.
        /// </summary>
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        private string _tel;
        public string Tel
        {
            get { return _tel; }
            set {  _tel=value; }
        }
        private int _deptID;
        public int DeptID
        {
            get { return _deptID; }
            set { _deptID = value; }
        }
        private string _job;
        public string Job
        {
            get { return _job; }
            set { _job = value; }
        }

        private int _writelog;

        public int Writelog
        {
            get { return _writelog; }
            set { _writelog = value; }
        }
        private int _roleID;

        public int RoleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

       
        private string _userDesc;
        /// <summary>
        /// Gets or sets the description of the user.
        /// </summary>
        /// <value>The user desc.</value>
        public string UserDesc
        {
            get { return _userDesc; }
            set { _userDesc = value; }
        }
        private string _deptName;

        /// <summary>
        /// Gets or sets the name of the user's department.
        /// </summary>
        public string DeptName
        {
            get { return _deptName; }
            set { _deptName = value; }
        }
        private string _roleName;

        /// <summary>
        /// Gets or sets the name of the user's role.
        /// </summary>
        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        /// <summary>
        /// Starts as an empty string, so a user built by the parameterless or the shorter
        /// constructor returns "" here rather than null.
        /// </summary>
        private string _permession = "";
        /// <summary>
        /// Gets or sets the permissions of the user.
        /// </summary>
        public string Permession
        {
            get { return _permession; }
            set { _permession = value; }
        }
        #endregion

        #region 数据方法
        /// <summary>
        /// Gets the user settings
        /// </summary>
        /// <value>The settings applied when managing user accounts.</value>
        protected static UserSettings Settings
        {
            // Both caching switches used below, EnableCaching and CacheDuration, are read from
            // this object on each use.
            get
            {
                return GlobalsSettings.User;
            }
        }

        /// <summary>
        /// Stores data with an absolute expiry of now plus CacheDuration seconds and no sliding
        /// expiry (TimeSpan.Zero). With CacheDuration 60, an entry drops out 60 seconds after
        /// insertion however often it is read. Null data, or caching switched off, stores nothing,
        /// so a null result is fetched again on every call.
        /// </summary>
        protected static void CacheData(string key, object data)
        {
            if (Settings.EnableCaching && data != null)
                Cache.Insert(key, data, null, DateTime.Now.AddSeconds(Settings.CacheDuration), TimeSpan.Zero);
        }

        /// <summary>
        /// Inserts a new user into the system.
        /// </summary>
        /// <returns>The result of the insert.</returns>
        public static int Insert(string username,
						string password,
						string fullname,
						string sex,
						string tel,
                        int deptID,
						string job,
						int writelog,
                         int roleID,
						string userDesc) 
		{
            // Replaces the plain password with the result of Md5.getMd5Hash, so the row passed to
            // the data layer never carries the value the caller typed.
            password = Md5.getMd5Hash(password);
            // ID 0 is passed because the row is new; the return value is whatever
            // DataProvider.User.Insert reports.
            int ret= DataProvider.User.Insert(
                new UserTable(0,username,password,fullname,sex,tel,deptID,job,writelog,roleID,userDesc));
            // Runs only after the write has returned, so user entries cached before the insert are
            // purged.
            PurgeCacheItems("User");
            return ret;
		}

        public static bool Update(int iD,
							string username,
							string password,
							string fullname,
							string sex,
							string tel,
                            int deptID,
							string job,
							int writelog,
                             int roleID,
							string userDesc) 
		{
			// An empty or null password means "keep the stored one": UpdateNoPassword is used and
			// the empty value goes through unhashed. Any non-empty value, even a single space, is
			// hashed and written through Update.
			bool ret=false;
            if (!String.IsNullOrEmpty(password))
            {
                password = Md5.getMd5Hash(password);
                ret=DataProvider.User.Update(
                    new UserTable(iD,username,password,fullname,sex,tel,deptID,job,writelog,roleID,userDesc));
            }else{
				ret=DataProvider.User.UpdateNoPassword(
                    new UserTable(iD,username,password,fullname,sex,tel,deptID,job,writelog,roleID,userDesc));
			}
            // Called on both branches so either kind of update purges the cached user entries.
            PurgeCacheItems("User");
			return ret;
		}

        public static bool Delete(int id)
        {
            bool ret= DataProvider.User.Delete(id);
            PurgeCacheItems("User");
            return ret; 
        }
        /// <summary>
        /// Passes both ids to the data layer and purges the cache as Delete does; how toid is used
        /// is decided there.
        /// </summary>
        public static bool DelAndToId(int id,int toid)
        {
            bool ret = DataProvider.User.DelAndToId(id,toid);
            PurgeCacheItems("User");
            return ret;
        }


        public static List<User> GetUsers(string findExp, string sortExpression, int startRowIndex, int maximumRows)
        {
            List<User> items = null;
            // The key embeds all four arguments. For example, ("", "", 0, 0) gives
            // "User_findExp_sortExp_startRowIndex0_maximumRows0", so each filter, sort and page is
            // cached separately. string.Format renders a null findExp as empty, so null and ""
            // share a key.
            string key = "User_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}";
            string cacheKey = string.Format(key, findExp, sortExpression, startRowIndex, maximumRows);
            if (Settings.EnableCaching && Cache[cacheKey] != null)
                items = (List<User>)Cache[cacheKey];
            else
            {
                // Null becomes an empty filter before it reaches the data layer.
                if (findExp == null)
                    findExp = "";
                items = GetListFromDALTableList(DataProvider.User.GetUsers(findExp, sortExpression, startRowIndex, maximumRows));
                // The converted list is cached, so later hits with caching on return this same
                // List<User> instance to every caller.
                CacheData(cacheKey, items);
            }
            return items;
        }
        /// <summary>
        /// Gets the users in Role.
        /// </summary>
        public static List<User> GetUsers(Velvotia.Role role)
        {
            // Requests all users with no filter, no sort and a zero page size, then filters them
            // in memory. This shares its cache entry with any other GetUsers("", "", 0, 0) call.
            List<User> users = GetUsers("", "", 0, 0);
            List<User> returnUsers = new List<User>();
            foreach (User user in users)
            {
                // A user is kept only when Rule.IsInRole accepts it for the requested role; the
                // returned list is new on every call.
                if (Rule.IsInRole(user, role))
                {
                    returnUsers.Add(user);
                }
            }
            return returnUsers;
        }

        /// <summary>
        /// Gets the users allowed to view secret listings.
        /// </summary>
        public static List<User> GetInfoUsers()
        {
            // Same as GetUsers(Role.ViewSecret).
            return GetUsers(Velvotia.Role.ViewSecret);
        }
       
        public static  int GetUsersCount(string findExp) 
		{
             int itemCount = 0;
             // Plain concatenation turns a null filter into "User_count_", the same key as an
             // empty filter.
             string cacheKey = "User_count_" + findExp;
            if (Settings.EnableCaching && Cache[cacheKey] != null)
                itemCount = (int)Cache[cacheKey];
            else
            {
                // Null becomes an empty filter before the count query.
                if (findExp == null)
                    findExp = "";
                itemCount = DataProvider.User.GetUsersCount(findExp);
            }
            return itemCount;
		}


        public static User GetById(int id)
        {
            User item = null;
            // Key is "User_byid" followed by the id, for example "User_byid42". On a miss the row
            // is fetched and converted, and a missing row comes back as null from GetFromDALTable.
            string cacheKey = "User_byid" + id.ToString() ;
            if (Settings.EnableCaching && Cache[cacheKey] != null)
                item = (User)Cache[cacheKey];
            else
                item = GetFromDALTable(
                    DataProvider.User.GetById(id));
            return item;
        }

        /// <summary>
        /// Returns only the full name, or null when no user is found. On a cache miss it goes
        /// through GetById, which consults its own cache key.
        /// </summary>
        public static String GetNameByUserId(int userid)
        {
            User item = null;
            string cacheKey = "User_namebyuserid" + userid.ToString();
            if (Settings.EnableCaching && Cache[cacheKey] != null)
                item = (User)Cache[cacheKey];
            else
                item = GetById(userid);
            return item == null ? null : item._fullname;
        }
        #endregion

        #region 登录
        /// <summary>
        /// Login does not set this; CurrentUser sets it on every read, true for the session user
        /// and false for the placeholder.
        /// </summary>
        public bool IsLogin 
        {
            get { return _isLogin; }
            set { _isLogin = value; }
        }
        private bool _isLogin;

        /// <summary>
        /// The credentials go to DataProvider.User.Login as given. A non-null row becomes a User
        /// stored in the session under CUR_USER, replacing any earlier one. A null row leaves the
        /// session unchanged and returns false.
        /// </summary>
        public static bool Login(string userName, string password)
        {
          UserTable table=DataProvider.User.Login(userName, password);
          if (table != null){
              User item=GetFromDALTable(table);
              HttpContext.Current.Session[CUR_USER]=item;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Never returns null: without a session user it returns a fresh empty User with IsLogin
        /// false, so callers must test IsLogin rather than null.
        /// </summary>
        public static User CurrentUser
        {
            get
            {
                if (HttpContext.Current.Session[CUR_USER] != null)
                {
                    User item = (User)HttpContext.Current.Session[CUR_USER];
                    item.IsLogin = true;
                    return item;
                }
                else
                {
                    User item = new User();
                    item.IsLogin = false;
                    return item;
                }
            }
        }

        /// <summary>
        /// Sets the entry to null rather than removing it; CurrentUser treats null and absent alike
        /// and returns the anonymous placeholder.
        /// </summary>
        public static void Logout()
        {
            HttpContext.Current.Session[CUR_USER] = null;
        }
        #endregion

        /// <summary>
        /// Null in, null out. Otherwise all fourteen columns, including the department name, role
        /// name and permission text, go to the full constructor.
        /// </summary>
        public static User GetFromDALTable(UserTable table)
        {
          if (table == null) return null;
            return new User(
                table.ID,
                table.Username,
                table.Password,
                table.Fullname,
                table.Sex,
                table.Tel,
                table.DeptID,
                table.Job,
                table.Writelog,
                table.RoleID,
                table.UserDesc,
                table.DeptName,
                table.RoleName,
                table.Permession);
        }
        /// <summary>
        /// Keeps the recordset's order. A null row becomes a null entry, and a null recordset
        /// throws at the foreach.
        /// </summary>
        public static List<User> GetListFromDALTableList(List<UserTable> recordset)
        {
            List<User> items = new List<User>();
            foreach (UserTable table in recordset)
            {
                items.Add(GetFromDALTable(table));
            }
            return items;
        }
    }
}
