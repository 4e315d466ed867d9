/*
 * Wraps a remote project service to give the client its user management, login state, and face and
 * card sign-in settings. Nearly every operation sends a named method and its arguments through
 * RPCInvoke under the UserCmd or ESignCmd command. It reads back a boxed bool, string, enum or
 * JSON text, and treats a missing reply as failure or as an empty value. Start must run first: it
 * loads security areas and user types once into in-memory lists, then fetches the face recognition
 * config and sets up the face helper. Login, UserLogin and Logout keep CurrentUser.UserName in
 * step with the server's answer, while per-user properties are read live from the object path
 * "User.<name>".
 */
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.Core.HMI.Client;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.DataMember;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DIAView.ElectronicSignature;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Model;
using DIAView.ElectronicSignature.FaceRecognition;
using DIAView.ElectronicSignature.FaceRecognition.Models;
using DIAView.Common.Helpers;
using DIAView.ElectronicSignature.CardRecognize;
using DIAView.ElectronicSignature.Resources;
using OperateResult = DIAView.Common.DataMember.OperateResult;
using FaceRecognitionConfig = DIAView.ElectronicSignature.FaceRecognition.Models.FaceRecognitionConfig;
using SignOperateType = LantaDex.HMI.ClientService.ProjectServiceReference.SignOperateType;

namespace LantaDex.HMI.ClientService.User
{
    using User = LantaDex.HMI.Core.HMI.Client.User;

    /// <summary>
    /// Holds the lists cached by Start; one shared instance is obtained through GetInstance.
    /// </summary>
    public class UserApplet : IServiceApplet
    {
        /// <summary>
        /// Every RPC and object read in this class goes through this one project service instance.
        /// </summary>
        readonly Service.ProjectService _projectService = Service.ProjectService.GetInstance();

        /// <summary>
        /// Names of the security areas read at Start; it is null after Stop, and
        /// GetAllSecurityAreas hands out this same list object, so changes by a caller are seen
        /// here.
        /// </summary>
        private List<string> _securityAreaList;
        /// <summary>
        /// User types loaded at Start; UserLevelComapre reads their UserTypeLevel to rank users
        /// against each other.
        /// </summary>
        private List<UserTypeInfo> UserTypeInfoList;
        private static UserApplet _instance;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static UserApplet GetInstance()
        {
            if (_instance == null)
            {
                return _instance = new UserApplet();
            }
            return _instance;
        }

        public void Start()
        {
            // Both lists are created fresh before InitUsers fills them, so calling Start again
            // drops their earlier contents rather than adding duplicates.
            _securityAreaList = new List<string>();
            UserTypeInfoList = new List<UserTypeInfo>();
            this.InitUsers();
            //先初始化project信息，然后初始化FaceRecognitionHelper
            Project.GetInstance();
            InitFaceConfig();
        }

        /// <summary>
        /// 初始化下载人脸模型文件
        /// </summary>
        private void InitFaceConfig()
        {
            Project.GetInstance();

            // The config comes from the server through ESignCmd, so Start makes a server call here
            // before the face helper is set up.
            FaceRecognitionConfig cfg = this.GetFaceRecognitionConfig();
            //初始化
            FaceRecognizeHelper.Init(FileManagerService.GetInstance().ClientProjectDirectory, cfg);
            //如果已经勾选使用人脸识别,则下载人脸识别模型文件
            if (cfg.EnableFaceRecognition)
            {
                this.DownloadFaceRecognitionModelFile();
            }
        }

        /// <summary>
        /// Queries every object whose name matches "User" followed by dots or word characters, then
        /// reads only the groups typed SecurityArea and UserTypeInfo; the group of User entries is
        /// ignored here. If the query returns null, both lists stay empty.
        /// </summary>
        private void InitUsers()
        {
            var objs = _projectService.GetObjects(new List<string>() { "User[\\.\\w]*" }, null);
            if (objs != null)
            {
                // Each ObjectInfos entry is JSON text for one object; only the area's Name is kept
                // in the list.
                var securityAreaListinfo = objs.ToList().Find(w => w.TypeName == "SecurityArea");
                if (securityAreaListinfo != null)
                {
                    foreach (var item in securityAreaListinfo.ObjectInfos)
                    {
                        var userinfo = DataConvert.DeserializeJsonToObject<SecurityArea>(item);
                        _securityAreaList.Add(userinfo.Name);
                    }
                }
                // The same query result is searched again; each entry becomes a full UserTypeInfo,
                // so its level is available for later comparisons.
                var usertypeinfo = objs.ToList().Find(w => w.TypeName == "UserTypeInfo");
                if (usertypeinfo != null)
                {
                    foreach (var item in usertypeinfo.ObjectInfos)
                    {
                        var userinfo = DataConvert.DeserializeJsonToObject<UserTypeInfo>(item);
                        UserTypeInfoList.Add(userinfo);
                    }
                }
            }
        }

        public void Stop()
        {
            // Only the area list is cleared; after this GetAllSecurityAreas returns null until
            // Start runs again, while the user type list keeps its entries.
            _securityAreaList = null;
        }

        public bool AddUser(string userName, string password)
        {
            // The reply is cast to bool, and a null reply counts as false; the other boolean
            // wrappers in this class read their replies the same way.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "AddUser", userName, password);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool AddUser(string userName, string password, string description, string userType,
            bool selectSecurityAreasMode)
        {
            // Sends the same "AddUser" method name as the shorter overload; only the argument list
            // differs, and it is passed in the order shown.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "AddUser", userName, password, description,
                userType, selectSecurityAreasMode);
            return invokeResult != null && (bool)invokeResult;
        }
        public bool CanAddUser(string userName, string password, string userType)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "CanAddUser", userName, password, userType);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool AddUser(string userName, string password, string description, string userType, string securityAreaNamelist,
            int autoLogoffTime)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "AddUser", userName, password, description,
                userType, securityAreaNamelist, autoLogoffTime);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool CanChangePassword(string oldPassword, string password, bool isNeedVerify, string userName, bool needOldPassword)
        {
            // needOldPassword and isNeedVerify are forwarded as they are; the client does no
            // password checking of its own.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "CanChangePassword", oldPassword, password, isNeedVerify, userName, needOldPassword);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ChangePassword(string oldPassword, string password, bool isNeedVertify, string username)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ChangePassword", oldPassword, password, isNeedVertify, username);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ChangeInitialPassword(string oldPassword, string password, bool isNeedVerify, string userName)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ChangeInitialPassword", oldPassword, password, isNeedVerify, userName);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ChangeUserPassword(string userName, string password)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ChangeUserPassword", userName, password);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool EditUser(string userName, string newUserName, string description)
        {
            // A null or empty userName returns false before any server call; newUserName and
            // description are sent unchecked.
            if (string.IsNullOrEmpty(userName))
                return false;

            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "EditUser", userName, newUserName, description);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool CanEditUser(string username, string newUserName, string userTypeName, string password, int userlevel)
        {
            if (string.IsNullOrEmpty(username))
                return false;
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "CanEditUser", username, newUserName, userTypeName, password, userlevel);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool EditUser(string username, string newUserName, string description, string userType, string password)
        {
            // Both username and userType must be non-empty, otherwise false is returned without
            // calling the server.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(userType))
                return false;

            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "EditUser", username, newUserName, description, userType, password);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool EditUser(string username, string newUserName, string description, string userType, string password, string securityAreaNameList, int autoLogoffTime)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(userType))
                return false;

            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "EditUser", username, newUserName, description, userType, password, securityAreaNameList, autoLogoffTime);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool EditUser(string userName, string userType)
        {
            // Changes only the user type, behind the same empty-argument guard as the other short
            // EditUser overloads.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(userType))
                return false;

            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "EditUser", userName, userType);
            return invokeResult != null && (bool)invokeResult;
        }

        public List<string> GetAllSecurityAreas()
        {
            // Returns the list cached at Start rather than asking the server, so areas added later
            // are not seen until Start runs again.
            return this._securityAreaList;
        }

        public List<LantaDex.HMI.Core.HMI.Client.UserTypeInfo> GetAllUserTypes()
        {
            return this.UserTypeInfoList;
        }
        public string[] GetUserNamesOrdered()
        {
            // The reply is cast straight to string[]; a null reply yields null rather than an
            // empty array.
            var names = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "GetUserNamesOrdered", null);
            if (names != null)
            {
                return (string[])names;
            }
            return null;
        }

        public List<string> GetAllUserNames()
        {
            // Keeps the server's order when converting to a list; a null array stays null.
            var names = GetUserNamesOrdered();
            if (names != null)
            {
                return names.ToList();
            }
            return null;
        }

        public int GetAutoLogoffTime(string name)
        {
            // Read from the live object path, not from the cached lists; a missing property gives
            // 0.
            var time = GetUserProperty(name, "AutoLogoffTime");
            return time != null ? (int)time : 0;
        }

        public string GetUserDescription(string name)
        {
            var description = GetUserProperty(name, "Description");
            // A missing description gives an empty string, not null.
            return description != null ? (string)description : "";
        }


        public List<string> GetUserNames(int userType)
        {
            // Delegates to GetUserNamesOrdered, so a null reply gives null here too.
            return GetUserNamesOrdered()?.ToList();
        }

        public string GetUserSecurityAreas(string name)
        {
            // The areas come back as the single stored SecurityAreaNamelist string, or empty when
            // the property is absent.
            var securityAreas = GetUserProperty(name, "SecurityAreaNamelist");
            return securityAreas != null ? (string)securityAreas : "";
        }

        public string GetUserTypeName(string name)
        {
            var typeName = GetUserProperty(name, "UserTypeName");
            return typeName != null ? (string)typeName : "";
        }
        //登录
        public bool Login(string usernNme, string password)
        {
            // Only a true reply records the name in CurrentUser; a false or null reply leaves any
            // previously logged-in name in place.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "Login", usernNme, password);
            var isValid = invokeResult != null && (bool)invokeResult;
            if (isValid)
            {
                CurrentUser.UserName = usernNme;
            }
            return isValid;
        }

        public bool Logout()
        {
            try
            {
                // Returns false when nobody is logged in; an exception from the RPC is caught as
                // false, and then CurrentUser.UserName keeps its value because it is cleared only
                // after the call returns.
                if (CurrentUser.UserName == null) return false;
                // The reply is ignored; reaching the next line only means the call did not throw.
                _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "Logout", null);
                CurrentUser.UserName = null;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool CanLogout()
        {
            // Checks the local login state first, so no server call is made when nobody is logged
            // in.
            if (CurrentUser.UserName == null) return false;
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "CanLogout", null);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool CanRemoveUser(string userName)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "CanRemoveUser", userName);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool RemoveUser(string userName)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "RemoveUser", userName);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ValidateUserPassword(string userName, string password)
        {
            // Checks the credentials on the server without touching CurrentUser, unlike Login.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ValidateUserPassword", userName, password);
            var isValid = invokeResult != null && (bool)invokeResult;
            return isValid;
        }

        public PromptMessageType UserLogin(string userName, string password)
        {
            // The reply is a PromptMessageType, and only Success stores the user name. Any other
            // status is passed back as it is, and a null reply becomes Fail. For example, a
            // Success reply for "Operator1" sets CurrentUser.UserName to "Operator1" and returns
            // Success.
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "UserLogin", userName, password);
            if (result != null && (PromptMessageType)result == PromptMessageType.Success)
            {
                CurrentUser.UserName = userName;
            }
            if (result != null) return (PromptMessageType)result;
            return PromptMessageType.Fail;
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public PromptMessageType SigCheckUserLogin(string userName, string password)
        {
            // Calls the server's "CheckUserLogin" and, unlike UserLogin, never changes
            // CurrentUser; a null reply gives Fail.
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "CheckUserLogin", userName, password);
            if (result == null) return PromptMessageType.Fail;
            return (PromptMessageType)result;
        }

        public bool AddUser(string userName, string password, string description, string userType,
            int selectSecurityAreasMode, string securityAreaNamelist, int autoLogoffTime, int userlevel,
            DateTime userExpireDt, DateTime passwordExpireDt, bool isEnableExpire)
        {
            // Full-profile add: the security-area mode, user level and both expiry dates are sent
            // along with the switch that enables expiry.
            var invokeResult = _projectService.RPCInvoke(
                CommandName.UserCmd.ToString(), "AddUser", userName, password, description,
                userType, selectSecurityAreasMode, securityAreaNamelist, autoLogoffTime, userlevel, userExpireDt, passwordExpireDt, isEnableExpire
            );
            return invokeResult != null && (bool)invokeResult;
        }

        public bool AddUser(string userName, string password, string description, string userType, int selectSecurityAreasMode,
            string securityAreaNamelist, int autoLogoffTime, int userlevel, DateTime userExpireDt, DateTime passwordExpireDt, bool isEnableExpire,
            SignRole role, SignOperateType signPermission)
        {
            // Same as the previous overload, with a signing role and sign permission appended in
            // that order.
            var invokeResult = _projectService.RPCInvoke(
                CommandName.UserCmd.ToString(), "AddUser", userName, password, description,
                userType, selectSecurityAreasMode, securityAreaNamelist, autoLogoffTime, userlevel, userExpireDt, passwordExpireDt, isEnableExpire, role, signPermission
            );
            return invokeResult != null && (bool)invokeResult;
        }

        public bool EditUser(string username, string newUserName, string description, string userType, string password,
            int selectSecurityAreasMode, string securityAreaNamelist, int autoLogoffTime, int userlevel,
            DateTime userExpireDt, DateTime passwordExpireDt, bool isEnableExpire)
        {
            //编辑用户
            var invokeResult =
            _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "EditUser", username, newUserName, description, userType, password, selectSecurityAreasMode, securityAreaNamelist, autoLogoffTime, userlevel, userExpireDt, passwordExpireDt, isEnableExpire);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool EditUser(string username, string newUserName, string description, string userType, string password,
            int selectSecurityAreasMode, string securityAreaNamelist, int autoLogoffTime, int userlevel,
            DateTime userExpireDt, DateTime passwordExpireDt, bool isEnableExpire,
            SignRole role, SignOperateType signPermission, string cardNo)
        {
            //编辑用户
            var invokeResult =
            _projectService.RPCInvoke(CommandName.UserCmd.ToString(),
                "EditUser",
                username,
                newUserName,
                description,
                userType,
                password,
                selectSecurityAreasMode,
                securityAreaNamelist,
                autoLogoffTime,
                userlevel,
                userExpireDt,
                passwordExpireDt,
                isEnableExpire,
                role,
                signPermission,
                cardNo);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ResetUserAccountExpire(string userName, double days, bool isSave = true)
        {
            // days is a double, so fractional days pass through; isSave defaults to true and is
            // forwarded to the server.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ResetUserAccountExpire", userName, days, isSave);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ResetUserAccountLock(string userName, bool isSave = true)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ResetUserAccountLock", userName, isSave);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool ResetUserPasswordExpire(string userName, double days, bool isSave = true)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "ResetUserPasswordExpire", userName, days, isSave);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool IsUserExpire(string userName)
        {
            // Expiry and lock state are asked of the server on each call, never taken from the
            // cached lists.
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "IsUserExpire", userName);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool IsUserPasswordExpire(string userName)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "IsUserPasswordExpire", userName);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool IsUserLock(string userName)
        {
            var invokeResult = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "IsUserLock", userName);
            return invokeResult != null && (bool)invokeResult;
        }

        public bool GetIsEnableExpire(string userName)
        {
            return (bool)GetUserProperty(userName, "IsEnableExpire");
        }

        public DateTime? GetPassWordExpireDt(string userName)
        {
            // A null property value comes back as a null DateTime?.
            var dt = (DateTime?)GetUserProperty(userName, "PasswordExpireDt");
            if (!dt.HasValue) return null;
            else return dt;
        }

        public object GetUserProperty(string username, string propertyname)
        {
            // Builds the object path from "User." plus the name, for example "User.Operator1", and
            // asks for one property; the raw object is returned for callers to cast.
            return _projectService.GetObjectValue("User." + username, propertyname);
        }

        /// <summary>
        /// 用户规则检测
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        public PromptMessageType UserRuleVerification(string userName)
        {
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "UserRuleVerification", userName);
            // Unlike UserLogin, a null reply here is read as Success, so a missing answer lets the
            // caller go on.
            if (result != null) return (PromptMessageType)result;
            return PromptMessageType.Success;
        }

        /// <summary>
        /// 判断目标用户历史等级与操作用户历史等级
        /// </summary>
        /// <param name="userName">目标用户名</param>
        /// <param name="operUserName">操作用户名</param>
        /// <returns>操作用户等级高于目标用户时返回true</returns>
        public bool UserLevelComapre(string userName, string operUserName)
        {
            //targetUser为超级管理员，无权处理
            if (userName.Equals("SystemAdmin", StringComparison.OrdinalIgnoreCase))
                return false;
            //operUser为超级管理员，有权处理
            if (operUserName.Equals("SystemAdmin", StringComparison.OrdinalIgnoreCase))
                return true;
            // Ranking needs every user's type name and level, so all users are fetched from the
            // server on each call.
            var users = this.GetUsers();
            if (users == null)
                return false;
            var targetUser = users.FirstOrDefault(u => u.Name.Equals(userName, StringComparison.OrdinalIgnoreCase));
            var operUser = users.FirstOrDefault(u => u.Name.Equals(operUserName, StringComparison.OrdinalIgnoreCase));
            // Both users must exist and must differ, so a user can never outrank itself.
            if (targetUser == null || operUser == null || userName.Equals(operUserName, StringComparison.OrdinalIgnoreCase))
                return false;
            var list = this.GetAllUserTypes();
            var targetUserTypeInfo = list.FirstOrDefault(uti => uti.Name == targetUser.UserTypeName);
            // When the target's type is unknown, a default-constructed UserTypeInfo supplies its
            // level, whereas an unknown operator type ends with false.
            if (targetUserTypeInfo == null)
                targetUserTypeInfo = new UserTypeInfo();
            int userLevelTarget = targetUserTypeInfo.UserTypeLevel;
            var userTypeInfo = list.FirstOrDefault(uti => uti.Name == operUser.UserTypeName);
            if (userTypeInfo == null)
                return false;
            int userLevel = userTypeInfo.UserTypeLevel;
            //操作用户类型，低于被操作用户
            if (userLevelTarget > userLevel)
                return false;
            else if (userLevelTarget == userLevel && targetUser.UserLevel >= operUser.UserLevel)
                return false;
            return true;
        }

        /// <summary>
        /// 获取账号策略
        /// </summary>
        /// <returns></returns>
        public string GetPasswordRule()
        {
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "GetPasswordRule");
            // The rule comes back as a string; a null reply yields string.Empty.
            if (result != null) return (string)result;
            return string.Empty;
        }

        /// <summary>
        /// 根据属性名称获取属性值
        /// </summary>
        /// <param name="propname"></param>
        /// <returns></returns>
        public object GetPasswordRuleProperty(string propname)
        {
            // Sent to the "PasswordRule" command rather than UserCmd, and the raw reply, possibly
            // null, is returned uncast.
            return _projectService.RPCInvoke("PasswordRule", "GetProperty", propname);
        }

        /// <summary>
        /// 验证账户密码是否符合安全规则
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool VerifyPasswordMatchRule(string username, string password)
        {
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "VerifyPasswordMatchRule", username, password);
            // A null reply counts as not matching the rule.
            return result == null ? false : (bool)result;
        }


        /// <summary>
        /// 避免循环调用服务端事件, 需要获取系统所有的用户信息，在客户端遍历出当前操作用户与目标用户的等级比较
        /// </summary>
        /// <returns></returns>
        public List<User> GetUsers()
        {
            // Runs the same object query as InitUsers but reads the group typed User, turning
            // every entry into a User; null comes back when the query or that group is missing.
            var objs = _projectService.GetObjects(new List<string>() { "User[\\.\\w]*" }, null);
            if (objs != null)
            {
                var userinfo = objs.ToList().Find(w => w.TypeName == "User");
                if (userinfo != null)
                {
                    var userlist = new List<User>();
                    foreach (var infos in userinfo.ObjectInfos)
                    {
                        var user = DataConvert.DeserializeJsonToObject<User>(infos);
                        userlist.Add(user);
                    }
                    return userlist;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取User
        /// </summary>
        /// <param name="userName">用户名</param> 
        /// <returns></returns>
        public User GetUsers(string userName)
        {
            // Matches the name ignoring case over the freshly fetched list; null when the list or
            // the user is absent.
            return this.GetUsers()?.FirstOrDefault(x => x.Name.Equals(userName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 导入用户照片
        /// </summary>
        /// <param name="zipfile"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool EditUserIdPhoto(string zipfile, out string error)
        {
            error = "";
            var fileManager = FileManagerService.GetInstance();
            // Checks the local zip path first; a missing file fills error from the resource
            // message with the path and skips the upload.
            if (!File.Exists(zipfile))
            {
                error = string.Format(Resource.Message_FileNotExists, zipfile);
                return false;
            }
            // Both the upload result and its error text come straight from the file manager.
            bool result = fileManager.UploadUserIdPhotoFile(zipfile, out error);
            return result;
        }

        /// <summary>
        /// 客户端下载人脸模型文件
        /// </summary>
        /// <returns></returns>
        public OperateResult DownloadFaceRecognitionModelFile()
        {
            var fileManager = FileManagerService.GetInstance();
            return fileManager.DownloadFaceRecognitionModelFile();
        }
        /// <summary>
        /// 获取人脸识别配置信息
        /// </summary>
        /// <returns></returns>
        public FaceRecognitionConfig GetFaceRecognitionConfig()
        {
            // The reply is expected as JSON text; the as-cast turns any other reply type into null
            // before deserialising.
            var data = _projectService.RPCInvoke(CommandName.ESignCmd.ToString(), "GetFaceRecognitionConfig", null) as string;
            return JsonHelper.JsonDeserialize<FaceRecognitionConfig>(data);
        }

        /// <summary>
        /// 保存人脸识别配置信息
        /// </summary>
        /// <returns></returns>
        public bool SaveFaceRecognitionConfig(FaceRecognitionConfig config)
        {
            // The reply is not read, so this returns true whenever the call returns without
            // throwing.
            _projectService.RPCInvoke(CommandName.ESignCmd.ToString(), "SaveFaceRecognitionConfig", config);
            return true;
        }
        /// <summary>
        /// 通过用户Id 获取用户的照片信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserIdPhotoInfo GetUserdPhotoInfoByUserId(int userId)
        {
            // ToString runs on the raw reply. No reply or an empty result gives null, and a
            // deserialisation failure is logged and gives null.
            var data = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "GetUserdPhotoInfoByUserId", userId)?.ToString();
            if (string.IsNullOrEmpty(data)) return null;
            try
            {
                return DataConvert.DeserializeJsonToObject<UserIdPhotoInfo>(data.ToString());
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Error($"GetUserdPhotoInfoByUserId Failed." + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 获取用户登录设备配置信息
        /// </summary>
        public UserLoginEquipmentInfo GetUserLoginEquipmentInfo()
        {
            // Same path as GetFaceRecognitionConfig: JSON text from ESignCmd, deserialised on the
            // client.
            var data = _projectService.RPCInvoke(CommandName.ESignCmd.ToString(), "GetUserLoginEquipmentInfo", null) as string;
            return JsonHelper.JsonDeserialize<UserLoginEquipmentInfo>(data);
        }

        /// <summary>
        /// 根据加密信息查找同步的用户信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public User GetUserInfoByCardNo(string cardNo)
        {
            // The lookup goes through UserCmd, and the reply is JSON for one user; a non-string
            // reply becomes null before deserialising.
            var data = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "GetUserInfoByCardNo", cardNo) as string;
            return JsonHelper.JsonDeserialize<User>(data);
        }

        public void SaveUserLoginEquipmentInfo(UserLoginEquipmentInfo equipmentInfo)
        {
            // Serialised to JSON here, whereas SaveFaceRecognitionConfig passes its object
            // directly; the reply is ignored.
            var json = JsonHelper.JsonSerialize(equipmentInfo);
            _projectService.RPCInvoke(CommandName.ESignCmd.ToString(), "SaveUserLoginEquipmentInfo", json);
        }

        /// <summary>
        /// 判断用户密码是否修改
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool GetIsChangedPassword(string userName)
        {
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "GetIsChangedPassword", userName);
            // A null reply counts as the password not having been changed.
            return result == null ? false : (bool)result;
        }

        public string UpdateUsers(string json)
        {
            // The JSON is sent as given, and the reply is returned only if it is a string; any
            // other reply type gives null.
            var result = _projectService.RPCInvoke(CommandName.UserCmd.ToString(), "UpdateUsers", json);
            return result as string;
        }
    }
}
