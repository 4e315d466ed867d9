/*
 * Classifies a cell format string and formats a DateTime with it, treating empty, "General" and
 * "@" as having no pattern.
 */
using LantaDex.IOC.BB.Model.MenuConfig;
using System;

namespace LantaDex.IOC.BB.CellDataFormat
{
    /// <summary>
    /// 单元格格式化工具类
    /// </summary>
    public class CellDataFormatter
    {
        public static CellFormatEnum GetDataFormatType(string format)
        {
            if (string.IsNullOrEmpty(format) || format == "General")
            {
                // 常规
                return CellFormatEnum.GeneralType;
            }
            else if (format == "@")
            {
                // "@" and every other string that is not empty or "General" map to DateTimeType.
                return CellFormatEnum.DateTimeType;
            }
            else
            {
                return CellFormatEnum.DateTimeType;
            }
        }

        public static string Format(DateTime dateTime, string format)
        {
            if (string.IsNullOrEmpty(format) || format == "General" || format == "@")
            {
                return dateTime.ToString();
            }
            else
            {
                if (format.Length == 1)
                {
                    // .NET reads a one-character format string as a standard format specifier. The
                    // trailing space makes it a custom pattern, so "d" prints the day number and a
                    // space instead of the short date.
                    format += " ";
                }
                return dateTime.ToString(format);
            }
        }
    }
}
