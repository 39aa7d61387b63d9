/*
 * Plain data holder for a Salesucc record. It holds IDs, an add date and a user ID, plus
 * agreement, department, area and address details. A short constructor sets the five core values
 * and a full one sets all fourteen; every field also has a public setter.
 */
using System;

namespace Velvotia.DAL.Table
{
	/// <summary>
	/// SalesuccTable
	///</summary>
	public class SalesuccTable
	{
		#region properties 
		 
		
		private int _iD;
		/// <summary>
		///ID
		///</summary> 
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		} 
		
		private int _saleID;
		/// <summary>
		///Id
		///</summary> 
		public int SaleID
		{
			get { return _saleID; }
			set { _saleID = value; }
		} 
		
		private int _saleAgreementID;
		/// <summary>
		///出售委托ID
		///</summary> 
		public int SaleAgreementID
		{
			get { return _saleAgreementID; }
			set { _saleAgreementID = value; }
		} 
		
		private DateTime _adddate;
		/// <summary>
		///添加日期
		///</summary> 
		public DateTime Adddate
		{
			get { return _adddate; }
			set { _adddate = value; }
		} 
		
		private int _userID;
		/// <summary>
		///用户ID
		///</summary> 
		public int UserID
		{
			get { return _userID; }
			set { _userID = value; }
		} 
		
		/// <summary>
		/// Sjbh, Htbh, Jfmoney and AgreementBH share names and types with fields of
		/// SaleAgreementTable. Here they are separate values, set only through the full constructor
		/// or the setters.
		/// </summary>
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
		
		private decimal _jfmoney;
		/// <summary>
		///居间款项
		///</summary> 
		public decimal Jfmoney
		{
			get { return _jfmoney; }
			set { _jfmoney = value; }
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
		/// SaleAgreementDeptID and HousesaleDeptID are independent fields, so one record can hold
		/// two different department values.
		/// </summary>
		private int _saleAgreementDeptID;
		/// <summary>
		///出售委托部门
		///</summary> 
		public int SaleAgreementDeptID
		{
			get { return _saleAgreementDeptID; }
			set { _saleAgreementDeptID = value; }
		} 
		
		private int _housesaleDeptID;
		/// <summary>
		///成交部门
		///</summary> 
		public int HousesaleDeptID
		{
			get { return _housesaleDeptID; }
			set { _housesaleDeptID = value; }
		} 
		
		private string _area;
		/// <summary>
		///区域
		///</summary> 
		public string Area
		{
			get { return _area; }
			set { _area = value; }
		} 
		
		private string _address;
		/// <summary>
		///小区
		///</summary> 
		public string Address
		{
			get { return _address; }
			set { _address = value; }
		} 
		
		/// <summary>
		/// Any int is accepted, because the class does not enforce the 0 and 1 codes.
		/// </summary>
		private int _isAgreement;
		/// <summary>
		///0=新增，1=完成
		///</summary> 
		public int IsAgreement
		{
			get { return _isAgreement; }
			set { _isAgreement = value; }
		} 
		#endregion 

        #region ctor

        /// <summary>
        /// Leaves the nine other fields at their defaults: null for the strings, 0 for the int
        /// fields including IsAgreement, and 0 for Jfmoney.
        /// </summary>
        public SalesuccTable(int iD, int saleID, int saleAgreementID, DateTime adddate, int userID)
        {
         					this._iD = iD;
					this._saleID = saleID;
					this._saleAgreementID = saleAgreementID;
					this._adddate = adddate;
					this._userID = userID;
        }

        /// <summary>
        /// Sets all fourteen fields. The first five arguments match the short constructor in type
        /// and order.
        /// </summary>
        public SalesuccTable(int iD, int saleID, int saleAgreementID, DateTime adddate, int userID, string sjbh, string htbh, decimal jfmoney, string agreementBH, int saleAgreementDeptID, int housesaleDeptID, string area, string address, int isAgreement)
        {
         					this._iD = iD;
					this._saleID = saleID;
					this._saleAgreementID = saleAgreementID;
					this._adddate = adddate;
					this._userID = userID;
					this._sjbh = sjbh;
					this._htbh = htbh;
					this._jfmoney = jfmoney;
					this._agreementBH = agreementBH;
					this._saleAgreementDeptID = saleAgreementDeptID;
					this._housesaleDeptID = housesaleDeptID;
					this._area = area;
					this._address = address;
					this._isAgreement = isAgreement;
        }
    

        #endregion
	}
}
