/*
 * Carries one notification row (ID, user text, content and date) between the data layer and its
 * callers; every field is set by the constructor and can be changed through its property.
 */
using System;

namespace Velvotia.DAL.Table
{
    public class NotifyTable
    {
        #region Private properties

        private int _iD;
        /// <summary>
        /// Unlike the int Userid on the other records, this Userid is a string, so it is passed and
        /// compared as text.
        /// </summary>
        private string _userid;
        private string _content;
        private DateTime _adddate;

        #endregion


        #region Public properties
        /// <summary>
        /// Auto add
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public string Userid
        {
            get { return _userid; }
            set { _userid = value; }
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


        #region Constructors

        /// <summary>
        /// Takes the values in the order ID, user, content, date, and any code that builds a
        /// NotifyTable from a data row must pass them in this order.
        /// </summary>
        public NotifyTable(int iD, string userid, string content, DateTime adddate)
        {
            _iD = iD;
            _userid = userid;
            _content = content;
            _adddate = adddate;
        }

        #endregion
    }
}
