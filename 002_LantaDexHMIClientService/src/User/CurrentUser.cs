using System;
using System.Xml.Serialization;

namespace LantaDex.HMI.ClientService.User
{
    /// <summary>
    /// 当前操作用户
    /// </summary>
    public static class CurrentUser
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public static String UserName { get; set; }

        /// <summary>
        /// 用户类型
        /// </summary>
        public static String UserType { get; set; }

        /// <summary>
        /// 有权安全区域
        /// 用以分号隔开的字符串格式
        /// </summary>
        public static String UserSecurityAreas { get; set; }
    }
}
