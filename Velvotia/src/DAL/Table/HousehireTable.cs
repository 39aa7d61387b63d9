/*
 * Carries one record between DataProvider.Househire and the Househire business object. It is a
 * plain mutable holder of 24 values: each property reads and writes its private field with no
 * checks, and the single constructor takes every value positionally. Househire.Insert and Update
 * build it from caller arguments, and Househire.GetFromDALTable reads it back property by
 * property.
 */
using System;

namespace Velvotia.DAL.Table
{
    public class HousehireTable
    {

        #region 自动生成代码的字段
        /// <summary>
        /// These fields match Househire's one for one in name, type and order, which is what lets
        /// GetFromDALTable copy them straight across. A field added here must also be added there,
        /// to the Househire constructor, and to every call that constructs either type.
        /// </summary>
        private int _iD;
        private string _area;
        private string _source;
        private string _sphone;
        private string _address;
        private int _lc;
        private string _hx;
        private decimal _mj;
        private string _jfyear;
        private string _zhuangxiu;
        private decimal _hireprice;
        private int _bnuan;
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
        /// <summary>
        /// Househire.Insert passes 0 here for a new record; Update passes the id of an existing
        /// one.
        /// </summary>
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
        public int Lc
        {
            set { _lc = value; }
            get { return _lc; }
        }
        public string Hx
        {
            set { _hx = value; }
            get { return _hx; }
        }
        /// <summary>
        /// Mj and Hireprice are decimals, so they keep exact values. Lc, Bnuan, Invaliddate, Satus
        /// and IsAgreement are plain ints with no range checks.
        /// </summary>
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
        public int Bnuan
        {
            set { _bnuan = value; }
            get { return _bnuan; }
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
        /// Adddate is a non-nullable DateTime, so an unset value is DateTime.MinValue rather than
        /// null.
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
        /// Satus can also be changed through HousehireUpdateSatus in the business layer. That call
        /// sends only an id and a value and never builds this object.
        /// </summary>
        public int Satus
        {
            set { _satus = value; }
            get { return _satus; }
        }
        /// <summary>
        /// 是否委托过
        /// </summary>
        public int IsAgreement
        {
            set { _isAgreement = value; }
            get { return _isAgreement; }
        }
        #endregion

        /// <summary>
        /// 完全的构造方法
        /// </summary>
        public HousehireTable(int iD, string area, string source, string sphone, string address, int lc, string hx, decimal mj, string jfyear, string zhuangxiu, decimal hireprice, int bnuan, string ptss, string sysm, string bphone, string linkman, string wtsm, DateTime adddate, int userid, int deptid, int invaliddate, string gjxl, int satus, int isAgreement)
        {
            // Assigns the parameters in declaration order. Neighbouring parameters such as area,
            // source, sphone and address are all strings, so swapping two of them still compiles
            // and silently stores the values in the wrong properties.
            _iD = iD;
            _area = area;
            _source = source;
            _sphone = sphone;
            _address = address;
            _lc = lc;
            _hx = hx;
            _mj = mj;
            _jfyear = jfyear;
            _zhuangxiu = zhuangxiu;
            _hireprice = hireprice;
            _bnuan = bnuan;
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
