/*
 * Data holder for one Salelog row, with plain get/set properties over private fields and no
 * checks. It has two constructors: a short one for the log's own five values, and a long one that
 * also fills Area, Address, Linkman and Bphone.
 */
using System;

namespace Velvotia.DAL.Table
{
    /// <summary>
    /// Table for table Salelog
    /// </summary>
    public class SalelogTable
    {
        #region Private Members
        private int _iD;
        private int _userid;
        private int _tyuserid;
        private int _salseid;
        private DateTime _adddate;
        /// <summary>
        /// These four fields stay null when the short constructor is used.
        /// </summary>
        private string _area;
        private string _address;
        private string _linkman;
        private string _bphone;
        #endregion
        #region Public Properties

	    /// <summary>
	    /// ID
	    /// </summary>
	    public int ID
        {
            get {return _iD;}
            set {_iD = value;}
        }

	    /// <summary>
	    /// Userid
	    /// </summary>
	    public int Userid
        {
            get {return _userid;}
            set {_userid = value;}
        }

	    /// <summary>
	    /// Tyuserid
	    /// </summary>
	    public int Tyuserid
        {
            get {return _tyuserid;}
            set {_tyuserid = value;}
        }

	    /// <summary>
	    /// Salseid
	    /// </summary>
	    public int Salseid
        {
            get {return _salseid;}
            set {_salseid = value;}
        }

	    /// <summary>
	    /// Adddate
	    /// </summary>
	    public DateTime Adddate
        {
            get {return _adddate;}
            set {_adddate = value;}
        }

	    /// <summary>
	    /// Area
	    /// </summary>
	    public string Area
        {
            get {return _area;}
            set {_area = value;}
        }

	    /// <summary>
	    /// Address
	    /// </summary>
	    public string Address
        {
            get {return _address;}
            set {_address = value;}
        }

	    /// <summary>
	    /// Linkman
	    /// </summary>
	    public string Linkman
        {
            get {return _linkman;}
            set {_linkman = value;}
        }

	    /// <summary>
	    /// Bphone
	    /// </summary>
	    public string Bphone
        {
            get {return _bphone;}
            set {_bphone = value;}
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SalelogTable(int iD,
        int userid,
        int tyuserid,
        int salseid,
        DateTime adddate)
        {
            // With the short form, Area, Address, Linkman and Bphone are left null, so code
            // reading them must allow for null.
            _iD = iD;
            _userid = userid;
            _tyuserid = tyuserid;
            _salseid = salseid;
            _adddate = adddate;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SalelogTable(int iD,
        int userid,
        int tyuserid,
        int salseid,
        DateTime adddate,
        string area,
        string address,
        string linkman,
        string bphone)
        {
            // The long form takes the same first five values, then the four extra strings in the
            // order area, address, linkman, bphone.
            _iD = iD;
            _userid = userid;
            _tyuserid = tyuserid;
            _salseid = salseid;
            _adddate = adddate;
            _area = area;
            _address = address;
            _linkman = linkman;
            _bphone = bphone;
        }
        #endregion
    }
}
