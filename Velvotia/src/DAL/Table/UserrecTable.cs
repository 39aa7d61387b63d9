/*
 * Data holder for one Userrec row: ID, department, user, content text and Rectime, exposed through
 * get/set properties without validation.
 */
using System;

namespace Velvotia.DAL.Table
{
    /// <summary>
    /// Table for table Userrec
    /// </summary>
    public class UserrecTable
    {
        #region Private Members
        private int _iD;
        private int _deptId;
        private int _userID;
        private string _content;
        private DateTime _rectime;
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
	    /// DeptID
	    /// </summary>
	    public int DeptID
	    {
	        get { return _deptId; }
            set { _deptId = value; }
	    }

	    /// <summary>
	    /// UserID
	    /// </summary>
	    public int UserID
        {
            get {return _userID;}
            set {_userID = value;}
        }

	    /// <summary>
	    /// Content
	    /// </summary>
	    public string Content
        {
            get {return _content;}
            set {_content = value;}
        }

	    /// <summary>
	    /// Rectime
	    /// </summary>
	    public DateTime Rectime
        {
            get {return _rectime;}
            set {_rectime = value;}
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UserrecTable(int iD,
            int userID,
            string content,
            int deptId,
            DateTime rectime)
        {
            // The constructor takes deptId fourth, after content, though the field and property
            // lists place it second. Both IDs are int, so swapping userID and deptId at a call
            // site compiles without error.
            _iD = iD;
            _userID = userID;
            _content = content;
            _rectime = rectime;
            _deptId = deptId;
        }
        #endregion
    }
}
