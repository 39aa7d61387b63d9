/*
 * Plain data holder with an ID and the Jjrname and Jjrtel strings. The constructor sets them, and
 * the properties can change them later.
 */
using Idcwest.Data;

namespace Velvotia.DAL.Table
{
    /// <summary>
    /// 数据传输对象类: Jjrinfo
    /// </summary>
    public class JjrTable
    {
        #region Model Members
        private int _iD;
        private string _jjrname;
        private string _jjrtel;
        #endregion

        #region Constructors

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iD"></param>
        /// <param name="jjrname"></param>
        /// <param name="jjrtel"></param>
        public JjrTable(int iD,  string jjrname, string jjrtel)
        {
            // Stored as given; null strings are accepted.
            this._iD = iD;
            this._jjrname = jjrname;
            this._jjrtel = jjrtel;
            
        }
        #endregion

        #region 各种字段的set和get方法
        ///<summary>
        ///序号
        ///</summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public string Jjrname
        {
            get { return _jjrname; }
            set { _jjrname = value; }
        }

        public string Jjrtel
        {
            get { return _jjrtel; }
            set { _jjrtel = value; }
        }
        #endregion

    }
}
