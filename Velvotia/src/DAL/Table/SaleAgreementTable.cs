/*
 * Plain data holder for one T_SaleAgreement row, carrying the twenty-one values that
 * SqlSaleAgreementProvider binds as parameters and reads back. Every field is set through the
 * single constructor and can be changed later through its property. No property checks or converts
 * its value.
 */
using System;

namespace Velvotia.DAL.Table
{
	/// <summary>
	/// SaleAgreementTable
	///</summary>
	public class SaleAgreementTable
	{
		#region properties 
		 
		
		/// <summary>
		/// Used as the WHERE key by Update and Delete. Insert ignores it because ID is not in its
		/// column list.
		/// </summary>
		private int _iD;
		/// <summary>
		///ID
		///</summary> 
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		} 
		
		private string _agreementBH;
		/// <summary>
		///委托编号
		///</summary> 
		public string AgreementBH
		{
			get { return _agreementBH; }
			set { _agreementBH = value; }
		} 
		
		/// <summary>
		/// GetCallinrecsByDeptID filters on this column only when its deptId argument is not 0.
		/// </summary>
		private int _deptID;
		/// <summary>
		///部门
		///</summary> 
		public int DeptID
		{
			get { return _deptID; }
			set { _deptID = value; }
		} 
		
		private string _wtname;
		/// <summary>
		///业主姓名
		///</summary> 
		public string Wtname
		{
			get { return _wtname; }
			set { _wtname = value; }
		} 
		
		private string _wphone;
		/// <summary>
		///联系方式
		///</summary> 
		public string Wphone
		{
			get { return _wphone; }
			set { _wphone = value; }
		} 
		
		private string _wz;
		public string Wz
		{
			get { return _wz; }
			set { _wz = value; }
		} 
		
		private string _lc;
		/// <summary>
		///楼层
		///</summary> 
		public string Lc
		{
			get { return _lc; }
			set { _lc = value; }
		} 
		
		private string _mj;
		/// <summary>
		///面积
		///</summary> 
		public string Mj
		{
			get { return _mj; }
			set { _mj = value; }
		} 
		
		private string _nx;
		public string Nx
		{
			get { return _nx; }
			set { _nx = value; }
		} 
		
		private string _sSZX;
		/// <summary>
		///朝向
		///</summary> 
		public string SSZX
		{
			get { return _sSZX; }
			set { _sSZX = value; }
		} 
		
		/// <summary>
		/// Kept as a string, like Mj, so any text is accepted and nothing here treats it as a
		/// number. Jfmoney is the only decimal amount in the class.
		/// </summary>
		private string _price;
		/// <summary>
		///售价
		///</summary> 
		public string Price
		{
			get { return _price; }
			set { _price = value; }
		} 
		
		private string _jjr;
		/// <summary>
		///经纪人
		///</summary> 
		public string Jjr
		{
			get { return _jjr; }
			set { _jjr = value; }
		} 
		
		private string _jjrphone;
		/// <summary>
		///经纪人电话
		///</summary> 
		public string Jjrphone
		{
			get { return _jjrphone; }
			set { _jjrphone = value; }
		} 
		
		private string _viewrec;
		/// <summary>
		///看房记录
		///</summary> 
		public string Viewrec
		{
			get { return _viewrec; }
			set { _viewrec = value; }
		} 
		
		private string _callinrec;
		/// <summary>
		///来电记录
		///</summary> 
		public string Callinrec
		{
			get { return _callinrec; }
			set { _callinrec = value; }
		} 
		
		private string _sjbh;
		/// <summary>
		///时间版本
		///</summary> 
		public string Sjbh
		{
			get { return _sjbh; }
			set { _sjbh = value; }
		} 
		
		private string _htbh;
		/// <summary>
		///合同编号
		///</summary> 
		public string Htbh
		{
			get { return _htbh; }
			set { _htbh = value; }
		} 
		
		/// <summary>
		/// Bound by the provider as SqlDbType.Decimal, unlike the string-typed Price.
		/// </summary>
		private decimal _jfmoney;
		/// <summary>
		///居间款项
		///</summary> 
		public decimal Jfmoney
		{
			get { return _jfmoney; }
			set { _jfmoney = value; }
		} 
		
		/// <summary>
		/// Supplied by the caller. Neither this class nor the provider fills in the current time.
		/// </summary>
		private DateTime _adddate;
		/// <summary>
		///添加日期
		///</summary> 
		public DateTime Adddate
		{
			get { return _adddate; }
			set { _adddate = value; }
		} 
		
		/// <summary>
		/// Written with the rest of the row by Insert and Update, or on its own by
		/// SaleAgreementUpdateSatus, and used as a filter by GetCallinrecsByDeptID. The codes are
		/// not checked, so any int is stored.
		/// </summary>
		private int _satus;
		/// <summary>
		///0=未签约,3=已签约,未生成编号，1=已签约，已生成，2，未签约显示在签约列表里
		///</summary> 
		public int Satus
		{
			get { return _satus; }
			set { _satus = value; }
		} 
		
		/// <summary>
		/// GetCallinrecsByDeptID filters on this value. Any int is accepted here, not only the
		/// listed codes.
		/// </summary>
		private int _lyFrom;
		/// <summary>
		///0=正规,1=配偶,2=亲朋,3=同学,4=改行
		///</summary> 
		public int LyFrom
		{
			get { return _lyFrom; }
			set { _lyFrom = value; }
		} 
		#endregion 

        #region ctor

        /// <summary>
        /// Arguments follow the column order of the provider's INSERT, with ID first. Values are
        /// assigned without checks, so null strings stay null.
        /// </summary>
        public SaleAgreementTable(int iD, string agreementBH, int deptID, string wtname, string wphone, string wz, string lc, string mj, string nx, string sSZX, string price, string jjr, string jjrphone, string viewrec, string callinrec, string sjbh, string htbh, decimal jfmoney, DateTime adddate, int satus, int lyFrom)
        {
         					this._iD = iD;
					this._agreementBH = agreementBH;
					this._deptID = deptID;
					this._wtname = wtname;
					this._wphone = wphone;
					this._wz = wz;
					this._lc = lc;
					this._mj = mj;
					this._nx = nx;
					this._sSZX = sSZX;
					this._price = price;
					this._jjr = jjr;
					this._jjrphone = jjrphone;
					this._viewrec = viewrec;
					this._callinrec = callinrec;
					this._sjbh = sjbh;
					this._htbh = htbh;
					this._jfmoney = jfmoney;
					this._adddate = adddate;
					this._satus = satus;
					this._lyFrom = lyFrom;
        }
    

        #endregion
	}
}
