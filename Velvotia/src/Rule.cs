using System;
using Velvotia.BLL;

namespace Velvotia {
    public class Rule {
       /// <summary>
       /// 验证当前用户是否含有指定的角色
       /// </summary>
        public static bool IsInRole(User user, Role role) {
            string permession = user.Permession;
            string[] perssionArray = permession.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < perssionArray.Length; i++) {
                if (int.Parse(perssionArray[i]) == Convert.ToInt32(role))
                    return true;
            }
            return false;
        }
    }
}
