using System;

namespace LantaDex.ReportComponent.Helper
{
    /// <summary>
    /// Text forms of times for the report exports.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The time in timeFormat, preceded by the date in dateFormat when isShowDate; an empty
        /// format leaves its part out.
        /// </summary>
        public static string ToDateTimeString(this DateTime time, string dateFormat, string timeFormat, bool isShowDate)
        {
            string format = isShowDate && !string.IsNullOrEmpty(dateFormat)
                ? (string.IsNullOrEmpty(timeFormat) ? dateFormat : dateFormat + " " + timeFormat)
                : timeFormat;
            return string.IsNullOrEmpty(format) ? time.ToString() : time.ToString(format);
        }
    }
}
