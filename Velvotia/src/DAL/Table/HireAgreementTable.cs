using System;
using Velvotia.DAL;
using Velvotia.DAL.Provider;
using Velvotia.Config;
using Velvotia.Common;

namespace Velvotia.DAL.Table
{
	/// <summary>
	/// 出租协议 数据表实体
	/// </summary>
	public class HireAgreementTable
	{
		private int _iD;
		/// <summary>
		/// 编号,主键 [自增,isNULL=False]
		/// </summary>
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		}
		private string _agreementBH;
		/// <summary>
		/// 店铺编号 [isNULL=False]
		/// </summary>
		public string AgreementBH
		{
			get { return _agreementBH; }
			set { _agreementBH = value; }
		}
		private int _deptID;
		/// <summary>
		/// 部门ID [int, isNULL=False,主]
		/// </summary>
		public int DeptID
		{
			get { return _deptID; }
			set { _deptID = value; }
		}
		private string _wtname;
		/// <summary>
		/// 委托人 [isNULL=False]
		/// </summary>
		public string Wtname
		{
			get { return _wtname; }
			set { _wtname = value; }
		}
		private string _wphone;
		/// <summary>
		/// 委托人电话 [isNULL=False]
		/// </summary>
		public string Wphone
		{
			get { return _wphone; }
			set { _wphone = value; }
		}
		private string _wz;
		/// <summary>
		/// 位置 [isNULL=False]
		/// </summary>
		public string Wz
		{
			get { return _wz; }
			set { _wz = value; }
		}
		private string _lc;
		/// <summary>
		/// 楼层 [nvarchar(50), isNULL=False]
		/// </summary>
		public string Lc
		{
			get { return _lc; }
			set { _lc = value; }
		}
		private string _mj;
		/// <summary>
		/// 面积  [nvarchar(50)]
		/// </summary>
		public string Mj
		{
			get { return _mj; }
			set { _mj = value; }
		}
		private string _nx;
		/// <summary>
		/// 年限 [nvarchar(50)]
		/// </summary>
		public string Nx
		{
			get { return _nx; }
			set { _nx = value; }
		}
		private string _sSZX;
		/// <summary>
		/// 所属专线 [nvarchar(50), isNULL=False]
		/// </summary>
		public string SSZX
		{
			get { return _sSZX; }
			set { _sSZX = value; }
		}
		private string _price;
		/// <summary>
		/// 经纪费 [nvarchar(50)]
		/// </summary>
		public string Price
		{
			get { return _price; }
			set { _price = value; }
		}
		private string _jjr;
		/// <summary>
		/// 经纪人 [nvarchar(50)]
		/// </summary>
		public string Jjr
		{
			get { return _jjr; }
			set { _jjr = value; }
		}
		private string _jjrphone;
		/// <summary>
		/// 经纪人电话 [nvarchar(50)]
		/// </summary>
		public string Jjrphone
		{
			get { return _jjrphone; }
			set { _jjrphone = value; }
		}
		private string _viewrec;
		/// <summary>
		/// 看房记录 [nvarchar(50), isNULL=False]
		/// </summary>
		public string Viewrec
		{
			get { return _viewrec; }
			set { _viewrec = value; }
		}
		private string _callinrec;
		/// <summary>
		/// 电话记录 [nvarchar(1000)]
		/// </summary>
		public string Callinrec
		{
			get { return _callinrec; }
			set { _callinrec = value; }
		}
		private string _zjbh;
		/// <summary>
		/// 证件编号 [nvarchar(50), isNULL=False]
		/// </summary>
		public string Zjbh
		{
			get { return _zjbh; }
			set { _zjbh = value; }
		}
		private string _htbh;
		/// <summary>
		/// 合同编号 [nvarchar(50), isNULL=False]
		/// </summary>
		public string Htbh
		{
			get { return _htbh; }
			set { _htbh = value; }
		}
		/// <summary>
		/// decimal keeps the amount exact, without the binary rounding of double.
		/// </summary>
		private decimal _jfmoney;
		/// <summary>
		/// 佣金 [isNULL=False]
		/// </summary>
		public decimal Jfmoney
		{
			get { return _jfmoney; }
			set { _jfmoney = value; }
		}
		/// <summary>
		/// DateTime is a value type, so this property cannot hold a database NULL, even though the
		/// summary does not mark the column NOT NULL.
		/// </summary>
		private DateTime _adddate;
		/// <summary>
		/// 录入时间 [datetime]
		/// </summary>
		public DateTime Adddate
		{
			get { return _adddate; }
			set { _adddate = value; }
		}
		/// <summary>
		/// The summary gives the column as tinyint, which holds 0 to 255, while int accepts any
		/// value, so out-of-range numbers fail only when written.
		/// </summary>
		private int _satus;
		/// <summary>
		/// 状态 [tinyint, isNULL=False]
		/// </summary>
		public int Satus
		{
			get { return _satus; }
			set { _satus = value; }
		}
		private int _lyFrom;
		/// <summary>
		/// 房源来源 [isNULL=False]
		/// </summary>
		public int LyFrom
		{
			get { return _lyFrom; }
			set { _lyFrom = value; }
		}
			
		/// <summary>
		/// 构造出租协议 数据对象
		/// </summary>
		public HireAgreementTable(
			int iD,	// 编号,主键
			string agreementBH,	// 店铺编号
			int deptID,	// 部门ID
			string wtname,	// 委托人
			string wphone,	// 委托人电话
			string wz,	// 位置
			string lc,	// 楼层
			string mj,	// 面积
			string nx,	// 年限
			string sSZX,	// 所属专线
			string price,	// 经纪费
			string jjr,	// 经纪人
			string jjrphone,	// 经纪人电话
			string viewrec,	// 看房记录
			string callinrec,	// 电话记录
			string zjbh,	// 证件编号
			string htbh,	// 合同编号
			decimal jfmoney,	// 佣金
			DateTime adddate,	// 录入时间
			int satus,	// 状态
			int lyFrom 	// 房源来源
			)
		{
			// Every field is copied as passed, with no validation, trimming or null replacement. A
			// caller relying on the isNULL=False notes must supply the values itself.
			_iD = iD;
			_agreementBH = agreementBH;
			_deptID = deptID;
			_wtname = wtname;
			_wphone = wphone;
			_wz = wz;
			_lc = lc;
			_mj = mj;
			_nx = nx;
			_sSZX = sSZX;
			_price = price;
			_jjr = jjr;
			_jjrphone = jjrphone;
			_viewrec = viewrec;
			_callinrec = callinrec;
			_zjbh = zjbh;
			_htbh = htbh;
			_jfmoney = jfmoney;
			_adddate = adddate;
			_satus = satus;
			_lyFrom = lyFrom;
		}
	}
}
