using DIAView.Common.Script;
using System;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// Script-facing user commands for the web designer. Every member returns a fixed value and
    /// changes nothing, so scripts can be written and checked against these signatures without a
    /// live user store.
    /// </summary>
    public class UserCmd
    {
        /// <summary>
        /// Always empty, the same as GetCurrentUserName when nobody is logged in.
        /// </summary>
        [ScriptVisible("ScriptDes_UserCmd_UserName")]
        public string UserName
        {
            get { return string.Empty;}
        }

        /// <summary>
        /// 添加用户。userName：用户名称。password：登录密码。返回值：布尔类型，添加成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_AddUser", "ScriptDes_UserCmd_AddUser1")]
        public bool AddUser(string userName, string password)
        {
            // Always reports success, whatever the arguments, including null or empty names.
            return true;//添加用户成功
        }

        /// <summary>
        /// 添加用户并赋予角色。 userName：用户名称。 password：登录密码。description：描叙说明。 role：角色名称。返回值：布尔类型，添加成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="description"></param>
        /// <param name="role"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_AddUserWithRole", "ScriptDes_UserCmd_AddUserWithRole1")]
        public bool AddUserWithRole(string userName, string password, string description, string role)
        {
            // Always reports success; the role is not looked up, so an unknown role still gives
            // true.
            return true;//添加角色成功
        }

        /// <summary>
        /// 修改用户密码。oldPassword：旧的登录密码。 password：新的登录密码。返回值：布尔类型，修改成功返回真，否则返回假。
        /// </summary>
        /// <param name="oldPassword"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_ChangePassword", "ScriptDes_UserCmd_ChangePassword1")]
        public bool ChangePassword(string oldPassword, string password)
        {
            // Always false, so scripts that branch on a password change take the failure path
            // here.
            return false;//改密失败
        }

        /// <summary>
        /// 打开修改密码对话框。
        /// </summary>
        [ScriptVisible("ScriptDes_UserCmd_ChangePasswordBox", "ScriptDes_UserCmd_ChangePasswordBox1")]
        public void ChangePasswordBox()
        {
        }

        /// <summary>
        /// 编辑用户。userName：用户名称。 editUserName：修改后的用户名称。 description：用户描叙。 返回值：修改成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="editUserName"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_EditUser", "ScriptDes_UserCmd_EditUser1")]
        public bool EditUser(string userName, string editUserName, string description)
        {
            // Always false, even when userName equals editUserName.
            return false;//修改失败
        }

        /// <summary>
        /// 编辑用户并指定角色。userName：用户名称。 editUserName：修改后的用户名称。 description：用户描叙。 userType：用户类型。 返回值：修改成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="editUserName"></param>
        /// <param name="description"></param>
        /// <param name="userType"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_EditUserWithRole", "ScriptDes_UserCmd_EditUserWithRole1")]
        public bool EditUserWithRole(string userName, string editUserName, string description, string userType, string password)
        {
            // Always false; password and userType are accepted but never read.
            return false;//修改失败
        }

        /// <summary>
        /// 编辑用户类型。userName：用户名称。 userType：用户类型， 返回值：修改成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userType"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_EditUserType", "ScriptDes_UserCmd_EditUserType1")]
        public bool EditUserType(string userName, string userType)
        {
            // Always false for any userName or userType.
            return false;//修改失败
        }

        /// <summary>
        /// 获取用户数量。返回值：返回用户的数量。
        /// </summary>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_GetAllUserCount", "ScriptDes_UserCmd_GetAllUserCount1")]
        public int GetAllUserCount()
        {
            // Int32.MinValue marks failure. No real user count can be negative, so callers can
            // tell it apart from 0 users.
            return Int32.MinValue;//错误、失败
        }

        /// <summary>
        /// 获取所有用户名称。返回值：返回字符串数组，其中的元素为用户名。当系统没有添加用户时，返回值为空。
        /// </summary>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_GetAllUserNames", "ScriptDes_UserCmd_GetAllUserNames1")]
        public Array GetAllUserNames()
        {
            // Returns null, not an empty array. Scripts must null-check before reading Length or
            // iterating.
            return null;//无用户返回空
        }

        /// <summary>
        /// 获取当前用户名称。返回值：返回一个字符串。如果用户登录了系统，则返回登录的用户名，若没有登录，则返回空。
        /// </summary>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_GetCurrentUserName", "ScriptDes_UserCmd_GetCurrentUserName1")]
        public string GetCurrentUserName()
        {
            // Empty string means "not logged in", per the summary above.
            return string.Empty;//无当前用户，返纯字符串
        }

        /// <summary>
        /// 获取用户描述。userName：用户名称。返回值：用户说明。
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_GetUserDescription", "ScriptDes_UserCmd_GetUserDescription1")]
        public string GetUserDescription(string userName)
        {
            // Empty for every userName, including ones that do not exist.
            return string.Empty;//无用户的描叙，返纯字符串
        }

        /// <summary>
        /// 根据索引获取用户名称。index：用户索引值。返回值：字符串类型。返回的字符串为指定索引值的用户名称。如果指定的索引值没有用户，则返回空。
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_GetUserNameByIndex", "ScriptDes_UserCmd_GetUserNameByIndex1")]
        public string GetUserNameByIndex(int index)
        {
            // Empty for every index, negative or out of range alike.
            return string.Empty;//无用户，返纯字符串
        }

        /// <summary>
        /// 获取用户类型。userName：用户名称。返回值：用户类型。
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_GetUserType", "ScriptDes_UserCmd_GetUserType1")]
        public string GetUserType(string userName)
        {
            // Empty for every userName; no user type is ever reported.
            return string.Empty;//无用户
        }

        /// <summary>
        /// 用户登录。userName：登录名称。password：登录密码。返回值：返回：布尔类型，登录成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_Login", "ScriptDes_UserCmd_Login1")]
        public bool Login(string userName, string password)
        {
            // Always false, so a script's login branch always takes the failure path.
            return false;//登录失败
        }

        /// <summary>
        /// 打开登录对话框。
        /// </summary>
        [ScriptVisible("ScriptDes_UserCmd_LoginBox", "ScriptDes_UserCmd_LoginBox1")]
        public void LoginBox()
        {
        }

        /// <summary>
        /// 用户登出。返回值：布尔类型，登出成功返回真，否则返回假。
        /// </summary>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_Logout", "ScriptDes_UserCmd_Logout1")]
        public bool Logout()
        {
            // Always false, even though no user is ever logged in.
            return false;//登出失败
        }

        /// <summary>
        /// 删除用户。userName：用户名称。返回值：布尔类型，删除成功返回真，否则返回假。
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_UserCmd_RemoveUser", "ScriptDes_UserCmd_RemoveUser1")]
        public bool RemoveUser(string userName)
        {
            // Always false; no user is removed.
            return false;//删除失败
        }

        /// <summary>
        /// 打开用户管理对话框。
        /// </summary>
        [ScriptVisible("ScriptDes_UserCmd_UserManagerBox", "ScriptDes_UserCmd_UserManagerBox1")]
        public void UserManagerBox()
        {
        }
    }
}
