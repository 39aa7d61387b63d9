/*
 * Holds one public-info row as a mutable object. The constructor sets all four fields at once, and
 * each property reads and writes its backing field without checks.
 */
using System;

namespace Velvotia.DAL.Table
{
    public class PublicInfoTable
    {
        #region ----Constructors----
        /// <summary>
        /// Userid is typed as a string here, so any value, null included, is stored as given.
        /// </summary>
        public PublicInfoTable(int ID,string Userid,string Content,DateTime Adddate)
        {
            _ID=ID;
            _Userid=Userid;
            _Content=Content;
            _Adddate=Adddate;
        }

        #endregion --End of Constructors--

        #region ----Fields----
        private int _ID;
        private string _Userid;
        private string _Content;
        private DateTime _Adddate;
        #endregion --End of Fields--

        #region ----Properties----

        public int ID
        {
            get { return _ID;}
            set { _ID = value;}
        }

        public string Userid
        {
            get { return _Userid;}
            set { _Userid = value;}
        }

        public string Content
        {
            get { return _Content;}
            set { _Content = value;}
        }

        public DateTime Adddate
        {
            get { return _Adddate;}
            set { _Adddate = value;}
        }
        #endregion --End of Properties--
    }
}
