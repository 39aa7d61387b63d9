/*
 * Plain data holder for a row with an ID, a user id, an integer Satus, text content and an added
 * date. It is filled through its single constructor and can be changed through its setters.
 */
using System;
using Idcwest.Data;

namespace Velvotia.DAL.Table
{
    /// <summary>
    /// 数据传输对象类: Checkonwork
    /// </summary>
    public class CheckonworkTable
    {
        #region Constructors

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iD"></param>
        /// <param name="userid"></param>
        /// <param name="satus"></param>
        /// <param name="content"></param>
        /// <param name="adddate"></param>
        public CheckonworkTable(int iD,int userid, int satus, string content, DateTime adddate)
        {
            // Values are stored as given. Satus has no range check, and content may be null.
            this._iD = iD;
            this._userid = userid;
            this._satus = satus;
            this._content = content;
            this._adddate = adddate;
        }
        #endregion

        #region Model Members
        /// <summary>
        /// There is no parameterless constructor, so every instance starts with all five fields set
        /// by the caller.
        /// </summary>
        private int _iD;
        private int _userid;
        private int _satus;
        private string _content;
        private DateTime _adddate;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public int Userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        public int Satus
        {
            get { return _satus; }
            set { _satus = value; }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public DateTime Adddate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }
        #endregion
    }
}
