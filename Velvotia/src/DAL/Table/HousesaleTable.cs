/*
 * Holds 25 values for one record as a plain mutable object. Each property reads and writes its
 * private field directly, and the only constructor takes every value positionally. The shape
 * follows HousehireTable but adds Fwcx and Lczs, lacks Bnuan, and still has a member named
 * Hireprice. A mapper written for one type therefore cannot be reused unchanged for the other.
 */
using System;

namespace Velvotia.DAL.Table
{
    public class HousesaleTable
    {

        #region 自动生成代码的字段
        /// <summary>
        /// Backing fields, declared in constructor order. A new value needs a field, a property, a
        /// constructor parameter and an assignment, and every existing constructor call must be
        /// updated.
        /// </summary>
        private int _iD;
        private string _area;
        private string _source;
        private string _sphone;
        private string _address;
        private string _fwcx;
        private int _lc;
        private int _lczs;
        private string _hx;
        private decimal _mj;
        private string _jfyear;
        private string _zhuangxiu;
        /// <summary>
        /// The name and decimal type match HousehireTable.Hireprice, so code copying between the
        /// two types lines up on this member.
        /// </summary>
        private decimal _hireprice;
        private string _ptss;
        private string _sysm;
        private string _bphone;
        private string _linkman;
        private string _wtsm;
        private DateTime _adddate;
        private int _userid;
        private int _deptid;
        private int _invaliddate;
        private string _gjxl;
        private int _satus;
        private int _isAgreement;
        public int ID
        {
            set { _iD = value; }
            get { return _iD; }
        }
        public string Area
        {
            set { _area = value; }
            get { return _area; }
        }
        public string Source
        {
            set { _source = value; }
            get { return _source; }
        }
        public string Sphone
        {
            set { _sphone = value; }
            get { return _sphone; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        /// <summary>
        /// Fwcx is a string and Lczs an int declared next to Lc; neither member exists on
        /// HousehireTable.
        /// </summary>
        public string Fwcx
        {
            set { _fwcx = value; }
            get { return _fwcx; }
        }
        public int Lc
        {
            set { _lc = value; }
            get { return _lc; }
        }
        public int Lczs
        {
            set { _lczs = value; }
            get { return _lczs; }
        }
        public string Hx
        {
            set { _hx = value; }
            get { return _hx; }
        }
        public decimal Mj
        {
            set { _mj = value; }
            get { return _mj; }
        }
        public string Jfyear
        {
            set { _jfyear = value; }
            get { return _jfyear; }
        }
        public string Zhuangxiu
        {
            set { _zhuangxiu = value; }
            get { return _zhuangxiu; }
        }
        public decimal Hireprice
        {
            set { _hireprice = value; }
            get { return _hireprice; }
        }
        public string Ptss
        {
            set { _ptss = value; }
            get { return _ptss; }
        }
        public string Sysm
        {
            set { _sysm = value; }
            get { return _sysm; }
        }
        public string Bphone
        {
            set { _bphone = value; }
            get { return _bphone; }
        }
        public string Linkman
        {
            set { _linkman = value; }
            get { return _linkman; }
        }
        public string Wtsm
        {
            set { _wtsm = value; }
            get { return _wtsm; }
        }
        /// <summary>
        /// A non-nullable DateTime, so an unset value is DateTime.MinValue, never null.
        /// </summary>
        public DateTime Adddate
        {
            set { _adddate = value; }
            get { return _adddate; }
        }
        public int Userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int Deptid
        {
            set { _deptid = value; }
            get { return _deptid; }
        }
        public int Invaliddate
        {
            set { _invaliddate = value; }
            get { return _invaliddate; }
        }
        public string Gjxl
        {
            set { _gjxl = value; }
            get { return _gjxl; }
        }
        /// <summary>
        /// Satus and IsAgreement are plain ints stored as given; nothing here limits them to
        /// particular values.
        /// </summary>
        public int Satus
        {
            set { _satus = value; }
            get { return _satus; }
        }
        /// <summary>
        /// 是否委托
        /// </summary>
        public int IsAgreement
        {
            set {_isAgreement = value;}
            get {return _isAgreement; }
        }
        #endregion

        /// <summary>
        /// 完全的构造方法
        /// </summary>
        public HousesaleTable(int iD, string area, string source, string sphone, string address, string fwcx, int lc, int lczs, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus,int isAgreement)
        {
            // The order differs from HousehireTable: fwcx follows address, lczs follows lc, and
            // nothing sits between hireprice and ptss. Area, source, sphone, address and fwcx are
            // consecutive strings, so swapping any two of them still compiles and stores values in
            // the wrong properties.
            _iD = iD;
            _area = area;
            _source = source;
            _sphone = sphone;
            _address = address;
            _fwcx = fwcx;
            _lc = lc;
            _lczs = lczs;
            _hx = hx;
            _mj = mj;
            _jfyear = jfyear;
            _zhuangxiu = zhuangxiu;
            _hireprice = hireprice;
            _ptss = ptss;
            _sysm = sysm;
            _bphone = bphone;
            _linkman = linkman;
            _wtsm = wtsm;
            _adddate = adddate;
            _userid = userid;
            _deptid = deptid;
            _invaliddate = invaliddate;
            _gjxl = gjxl;
            _satus = satus;
            _isAgreement = isAgreement;
        }
    }
}
