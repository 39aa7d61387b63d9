/*
 * Role values that User.GetUsers passes to Rule.IsInRole to pick users; GetInfoUsers asks for
 * ViewSecret.
 */
using System;

namespace Velvotia
{
    [Flags]
    public enum Role
    {
        /// <summary>
        /// 管理员
        /// </summary>
        Admin = 1,
        /// <summary>
        /// 登陆查看机密房单
        /// </summary>
        ViewSecret = 2,
        /// <summary>
        /// 接受通知
        /// </summary>
        Notify = 3,

        /// <summary>
        /// 总公司用户
        /// </summary>
        ViewTotal = 4,

        Delete = 5,

        LogView = 6
    }

}
