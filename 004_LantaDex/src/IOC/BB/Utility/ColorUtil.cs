/*
 * Flags a colour string as illegal when it has any character outside 0-9, A-F or a-f, so "#FF0000"
 * is illegal because of '#'. An empty string has no such character and counts as legal.
 */
using System.Text.RegularExpressions;

namespace LantaDex.IOC.BB.Utility
{
    public class ColorUtil
    {
        public const string PATTERN = @"([^A-Fa-f0-9]|\s+?)+";

        /// <summary>
        /// 验证颜色合法性
        /// </summary>
        /// <param name="hex"></param>
        /// <returns>true：非法，false：合法</returns>
        public static bool IsIllegalHexadecimal(string hex)
        {
            return Regex.IsMatch(hex, PATTERN);
        }
    }
}
