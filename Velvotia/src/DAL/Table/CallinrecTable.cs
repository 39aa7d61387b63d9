/*
 * Carries one incoming-call row between the data layer and the Callinrec business object as fields
 * with get and set properties. Its constructor takes the same seven values in the same order as
 * Callinrec's, with callintype before deptId. Callinrec passes 0 as the ID when inserting a new
 * row.
 */
using System;
using Idcwest.Data;

namespace Velvotia.DAL.Table
{
    /// <summary>
    /// 数据传输对象类: Callinrec
    /// </summary>
    public class CallinrecTable
    {
        #region Constructors

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iD"></param>
        /// <param name="clientName"></param>
        /// <param name="phone"></param>
        /// <param name="sex"></param>
        /// <param name="callintype"></param>
        /// <param name="deptId"></param>
        /// <param name="callintime"></param>
        public CallinrecTable(int iD, string clientName, string phone,string sex,string callintype,int deptId, DateTime callintime)
        {
            // Values are stored as given, null strings included; nothing is checked here.
            this._iD = iD;
           
            this._clientName = clientName;
            this._phone = phone;
            this._sex = sex;
            this._deptId = deptId;
            
            this._callintype = callintype;
            this._callintime = callintime;
            
        }

        #endregion

        #region Model Members
        /// <summary>
        /// The field order differs from the constructor's parameter order, and only the constructor
        /// order matters to callers.
        /// </summary>
        private int _iD;

        private int _deptId;
        private string _clientName;
        private string _phone;
        private string _sex;
        private string _callintype;

        private DateTime _callintime;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public string ClientName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }
        public int DeptID
        {
            get { return _deptId; }
            set { _deptId = value; }
        }
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        public string Callintype
        {
            get { return _callintype; }
            set { _callintype = value; }
        }
        public DateTime Callintime
        {
            get { return _callintime; }
            set { _callintime = value; }
        }
        #endregion

    }
}
