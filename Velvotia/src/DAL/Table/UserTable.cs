/*
 * Holds one user row: account fields, department and role ids, and optionally the joined
 * department name, role name and permission string. There are three constructors. The empty one
 * leaves every field at its default. One takes the eleven user columns, and one adds the three
 * joined values. Every field can also be set through its property.
 */
using MembershipUser = System.Web.Security.MembershipUser;
using FormsAuthentication = System.Web.Security.FormsAuthentication;

namespace Velvotia.DAL.Table
{
    public class UserTable
    {
        #region Constructors

        /// <summary>
        /// Strings stay null and numbers stay 0 until the setters are used.
        /// </summary>
        public UserTable()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iD"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="fullname"></param>
        /// <param name="sex"></param>
        /// <param name="tel"></param>
        /// <param name="deptID"></param>
        /// <param name="job"></param>
        /// <param name="writelog"></param>
        /// <param name="roleID"></param>
        /// <param name="userDesc"></param>
        public UserTable(int iD, string username, string password, string fullname, string sex, string tel, int deptID, string job, int writelog, int roleID, string userDesc)
        {
            // DeptName, RoleName and Permession stay null with this constructor.
            this._iD = iD;
            this._username = username;
            this._password = password;
            this._fullname = fullname;
            this._sex = sex;
            this._tel = tel;
            this._deptID = deptID;
            this._job = job;
            this._writelog = writelog;
            this._roleID = roleID;
            this._userDesc = userDesc;
        }

        /// <summary>
        /// deptName comes before roleName in the parameter list, so positional callers must follow
        /// this order, not the order of the assignments below.
        /// </summary>
        public UserTable(int iD, string username, string password, string fullname, string sex, string tel, int deptID, string job, int writelog, int roleID, string userDesc,string deptName, string roleName,string permession)
        {
            this._iD = iD;
            this._username = username;
            this._password = password;
            this._fullname = fullname;
            this._sex = sex;
            this._tel = tel;
            this._deptID = deptID;
            this._job = job;
            this._writelog = writelog;
            this._roleID = roleID;
            this._userDesc = userDesc;
            this._roleName = roleName;
            this._deptName = deptName;
            this._permession = permession;
        }

        #endregion

        #region Model Members
        private int _iD;
        private string _username;
        /// <summary>
        /// Holds whatever string the caller passed; nothing in this class changes it.
        /// </summary>
        private string _password;
        private string _fullname;
        private string _sex;
        private string _tel;
        private int _deptID;
        private string _job;
        private int _writelog;
        private int _roleID;
        private string _userDesc;


        /// <summary>
        /// Filled only by the fourteen-argument constructor or by their setters.
        /// </summary>
        private string _deptName;
        private string _roleName;
        private string _permession;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string Fullname
        {
            get { return _fullname; }
            set { _fullname = value; }
        }

        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        public int DeptID
        {
            get { return _deptID; }
            set { _deptID = value; }
        }

        public string Job
        {
            get { return _job; }
            set { _job = value; }
        }

        public int Writelog
        {
            get { return _writelog; }
            set { _writelog = value; }
        }

        public int RoleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

        public string UserDesc
        {
            get { return _userDesc; }
            set { _userDesc = value; }
        }
        public string DeptName
        {
            get { return _deptName; }
            set { _deptName = value; }
        }

        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        public string Permession
        {
            get { return _permession; }
            set { _permession = value; }
        }
        #endregion
    }
}
