/*
 * Holds one row of the public category table as five fields with plain get/set properties, filled
 * by a single constructor.
 */
namespace Velvotia.DAL.Table
{
    /// <summary>
    /// 公共类别表
    /// </summary>
    public class PubClassTable
    {
        //主键，标识列
        private int _iD;

        private string _cname;

        private string _cvalue;

        private int _corder;

        private int _ctype;
        /// <summary>
        /// 主键，标识列
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public string Cname
        {
            get { return _cname; }
            set { _cname = value; }
        }
        public string Cvalue
        {
            get { return _cvalue; }
            set { _cvalue = value; }
        }
        public int Corder
        {
            get { return _corder; }
            set { _corder = value; }
        }
        public int Ctype
        {
            get { return _ctype; }
            set { _ctype = value; }
        }

        /// <summary>
        /// Arguments map one-to-one onto the fields in the same order. Nothing is checked, so null
        /// strings are kept as given.
        /// </summary>
        public PubClassTable(int iD,string cname,string cvalue,int corder,int ctype)
        {
            _iD = iD;
            _cname = cname;
            _cvalue=cvalue;  
            _corder = corder;
            _ctype = ctype;
        }
    }
}
