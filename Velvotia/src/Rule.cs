/*
 * Grants a role when any comma-separated entry of user.Permession, with empty entries skipped,
 * parses to Convert.ToInt32(role); for example "3,,7" matches a role worth 7, and a non-numeric
 * entry makes int.Parse throw.
 */
using System;
using Velvotia.BLL;

namespace Velvotia {
    public class Rule {
       /// <summary>
       /// 验证当前用户是否含有指定的角色
       /// </summary>
        public static bool IsInRole(User user, Role role) {
            string permession = user.Permession;
            string[] permessionArray = permession.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < permessionArray.Length; i++) {
                if (int.Parse(permessionArray[i]) == Convert.ToInt32(role))
                    return true;
            }
            return false;
        }
    }
}
