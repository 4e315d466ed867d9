/*
 * Reports whether the current Windows user holds the built-in Administrator role.
 */
using System.Security.Principal;

namespace LantaDex.HMI.ClientService.Common
{
    class SystemUtility
    {
        /// <summary>
        /// 判断当前是否系统管理员权限
        /// </summary>
        /// <returns>是否系统管理员权限</returns>
        public static bool CurrentIsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            // Checks role membership through a WindowsPrincipal built from the current identity.
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

    }
}
