/*
 * Plain data holder for one hire-log row: its own ID, the Userid and Tyuserid values, the Hireid
 * it refers to, and the Adddate. Area, Address, Linkman and Bphone are optional extra text.
 * Properties only read and write the private fields, with no checks.
 */
using System;

namespace Velvotia.DAL.Table
{
    public class HirelogTable
    {
        private int _iD;
        private int _userid;
        private int _tyuserid;
        private int _hireid;
        private DateTime _adddate;
        private string _area;
        private string _address;
        private string _linkman;
        private string _bphone;

        #region 构造函数
        /// <summary>
        /// Short form for the row's own columns; Area, Address, Linkman and Bphone stay null.
        /// </summary>
        public HirelogTable(int iD,
            int userid,
            int tyuserid,
            int hireid,
            DateTime adddate)
        {
            _iD = iD;
            _userid = userid;
            _tyuserid = tyuserid;
            _hireid = hireid;
            _adddate = adddate;
        }

        /// <summary>
        /// Full form that also fills Area, Address, Linkman and Bphone.
        /// </summary>
        public HirelogTable(int iD,
            int userid,
            int tyuserid,
            int hireid,
            DateTime adddate,
            string area,
            string address,
            string linkman,
            string bphone)
        {
            _iD = iD;
            _userid = userid;
            _tyuserid = tyuserid;
            _hireid = hireid;
            _adddate = adddate;
            _area = area;
            _address = address;
            _linkman = linkman;
            _bphone = bphone;
        }
        #endregion

        #region 属性
        public int ID
        {
            set { _iD = value; }
            get { return _iD; }
        }
        public int Userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int Tyuserid
        {
            set { _tyuserid = value; }
            get { return _tyuserid; }
        }
        public int Hireid
        {
            set { _hireid = value; }
            get { return _hireid; }
        }
        public DateTime Adddate
        {
            set { _adddate = value; }
            get { return _adddate; }
        }
        public string Area
        {
            set { _area = value; }
            get { return _area; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string Linkman
        {
            set { _linkman = value; }
            get { return _linkman; }
        }
        public string Bphone
        {
            set { _bphone = value; }
            get { return _bphone; }
        }
        #endregion
    }
}
