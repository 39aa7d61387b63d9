/*
 * Static helpers: WriteLogs records an operation in the hire log or the sale log, and Bnuan and
 * sfwt turn integer flags into display text.
 */
using System;

namespace Velvotia
{
    /// <summary>
    /// 写入日志
    /// </summary>
    public class PubClass
    {
        #region WriteLogs
        /// <summary>
        /// 写操作记录
        /// </summary>
        /// <param name="userId">当前登录经纪人ID</param>
        /// <param name="tyuserId">通约经纪人ID</param>
        /// <param name="houseId">房源编号</param>
        /// <param name="infoType">1－出租；2－出售</param>
        public static void WriteLogs(int userId,int tyuserId, int houseId, int infoType)
        {
            // Logging happens only when the current user's Writelog equals 1; any other value
            // skips it silently.
            if (Velvotia.BLL.User.CurrentUser.Writelog == 1)
            {
                DateTime addDate = DateTime.Now;
                // Any infoType other than 1 or 2 matches no case, so nothing is written.
                switch(infoType)
                {
                    case 1:
                        Velvotia.BLL.Hirelog.Insert(userId, tyuserId, houseId, addDate);
                        break;
                    case 2:
                        Velvotia.BLL.Salelog.Insert(userId, tyuserId, houseId, addDate);
                        break;
                }
                
            }
        }
        #endregion

        /// <summary>
        /// 是否包暖样式
        /// </summary>
        public static string Bnuan(int bnuan)
        {
            // Any nonzero value, not only 1, selects the first label; Bnuan(2) returns the same
            // text as Bnuan(1).
            if (bnuan != 0) { return "包暖"; }
            else { return "不包暖"; }
        }

        /// <summary>
        /// Same rule as Bnuan: a nonzero value gives the first label and zero gives the second.
        /// </summary>
        public static string sfwt(int IsAgreement)
        {
            if (IsAgreement != 0) { return "是"; }
            else { return "否"; }
        }
    }
}
