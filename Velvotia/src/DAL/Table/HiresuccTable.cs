/*
 * Data-layer Hiresucc row passed between the data provider and the business class. It has the same
 * thirteen fields as the business Hiresucc: ID, HireID, HireAgreementID and Adddate, plus nine
 * more that only the full constructor fills. Hiresucc.Insert and Update build it with the
 * four-argument constructor. Hiresucc.GetFromDALTable reads every property back when converting
 * query results, so names and types here must stay aligned with that class.
 */
using System;

namespace Velvotia.DAL.Table
{
    public class HiresuccTable
    {
        /// <summary>
        /// Zero on rows built by Hiresucc.Insert, which passes 0 for ID.
        /// </summary>
        private int _iD = default(int);

        /// <summary>
        /// 求租ID
        /// </summary>
        private int _hireID = default(int);

        /// <summary>
        /// 合同ID
        /// </summary>
        private int _hireAgreementID = default(int);

        /// <summary>
        /// 添加日期
        /// </summary>
        private DateTime _adddate;

        /// <summary>
        /// 证件编号
        /// </summary>
        private string _zjbh;

        /// <summary>
        /// 合同编号
        /// </summary>
        private string _htbh;

        /// <summary>
        /// From here on the four-argument constructor leaves the fields null or zero; only the full
        /// constructor sets them.
        /// </summary>
        private decimal _jfmoney;

        private string _agreementBH;

        private int _hireAgreementDeptID;

        private int _househireDeptID;

        private string _area;

        private string _address;

        /// <summary>
        /// Int copied through unchanged; nothing here restricts its values.
        /// </summary>
        private int _isAgreement;
        public int ID
        {
            get{return _iD;}
            set{_iD =value;}
        }
        /// <summary>
        /// 求租ID
        /// </summary>
        public int HireID
        {
            get{return _hireID;}
            set{_hireID =value;}
        }
        /// <summary>
        /// 合同ID
        /// </summary>
        public int HireAgreementID
        {
            get{return _hireAgreementID;}
            set{_hireAgreementID =value;}
        }
        /// <summary>
        /// 添加日期
        /// </summary>
        public DateTime Adddate
        {
            get{return _adddate;}
            set{_adddate =value;}
        }
 

        /// <summary>
        /// 证件编号
        /// </summary>
        public string Zjbh
        {
            get { return _zjbh; }
            set { _zjbh = value; }
        }
        /// <summary>
        /// 合同编号
        /// </summary>
        public string Htbh
        {
            get { return _htbh; }
            set { _htbh = value; }
        }
        public decimal Jfmoney
        {
            get{return _jfmoney;}
            set{_jfmoney =value;}
        }
        public string AgreementBH
        {
            get{return _agreementBH;}
            set{_agreementBH =value;}
        }
        public int HireAgreementDeptID
        {
            get{return _hireAgreementDeptID;}
            set{_hireAgreementDeptID =value;}
        }
        public int HousehireDeptID
        {
            get { return _househireDeptID; }
            set{_househireDeptID =value;}
        }
        public string Area
        {
            get{return _area;}
            set{_area =value;}
        }
        public string Address
        {
            get{return _address;}
            set{_address =value;}
        }
        public int IsAgreement
        {
            get{return _isAgreement;}
            set{_isAgreement =value;}
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="HireID">求租ID</param>
        /// <param name="HireAgreementID">合同ID</param>
        /// <param name="Adddate">添加日期</param>
        public HiresuccTable(int iD, int hireID, int hireAgreementID, DateTime adddate)
        {
            // Used by Hiresucc.Insert and Update, which send only these four values to the DAL.
            _iD =iD;
            _hireID =hireID;
            _hireAgreementID =hireAgreementID;
            _adddate =adddate;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="HireID">求租ID</param>
        /// <param name="HireAgreementID">合同ID</param>
        /// <param name="Adddate">添加日期</param>
        /// <param name="Zjbh">证件编号</param>
        /// <param name="Htbh">合同编号</param>
        /// <param name="Jfmoney"></param>
        /// <param name="AgreementBh"></param>
        /// <param name="HireAgreementDeptid"></param>
        /// <param name="HousehireDeptid"></param>
        /// <param name="Area"></param>
        /// <param name="Address"></param>
        /// <param name="IsAgreement"></param>
        public HiresuccTable(int iD, int hireID, int hireAgreementID, DateTime adddate, string zjbh, string htbh, decimal jfmoney, string agreementBH, int hireAgreementDeptID, int househireDeptID, string area, string address, int isAgreement)
        {
            // Hiresucc.GetFromDALTable reads these properties back in this same order into its own
            // constructor. Swapping two same-typed parameters, such as the two dept IDs or Area
            // and Address, would compile and silently exchange the values.
            _iD =iD;
            _hireID =hireID;
            _hireAgreementID =hireAgreementID;
            _adddate =adddate;
            _zjbh =zjbh;
            _htbh =htbh;
            _jfmoney =jfmoney;
            _agreementBH =agreementBH;
            _hireAgreementDeptID =hireAgreementDeptID;
            _househireDeptID =househireDeptID;
            _area =area;
            _address =address;
            _isAgreement =isAgreement;
        }
    }
}
