/*
 * Holds ID, DetpName and DeptDesc for one row as mutable properties. The only constructor requires
 * all three values.
 */
namespace Velvotia.DAL.Table
{
    public class DeptTable
    {

        #region 自动生成代码的字段
        private int _iD;
        private string _detpName;
        private string _deptDesc;
        public int ID
        {
            set { _iD = value; }
            get { return _iD; }
        }
        public string DetpName
        {
            set { _detpName = value; }
            get { return _detpName; }
        }
        public string DeptDesc
        {
            set { _deptDesc = value; }
            get { return _deptDesc; }
        }
        #endregion

        /// <summary>
        /// 完全的构造方法
        /// </summary>
        public DeptTable(int iD, string detpName, string deptDesc)
        {
            _iD = iD;
            _detpName = detpName;
            _deptDesc = deptDesc;
        }
    }
}
