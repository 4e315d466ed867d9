/*
 * Exposes clock, project, user and alarm values to scripts as read-only properties, and resolves
 * the same values from "Sys." path strings for polled reads. Each property is computed at the
 * moment it is read, so two properties read one after another may reflect different instants.
 * SystemVariableApplet registers an instance under the name "Sys" and forwards paths to
 * GetSystemVariable.
 */
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Common;
using System;

namespace LantaDex.HMI.ClientService.SystemVariable
{
    [Serializable]
    public class SystemVariable : ContextBoundObject
    {
        /// <summary>
        /// 取得当前年份
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Year { get { return DateTime.Now.Year; } }
        /// <summary>
        /// 取得当前月份
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Month { get { return DateTime.Now.Month; } }
        /// <summary>
        /// 取得当前天
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Day { get { return DateTime.Now.Day; } }
        /// <summary>
        /// 取得当前小时
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Hour { get { return DateTime.Now.Hour; } }
        /// <summary>
        /// 取得当前分钟
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Minute { get { return DateTime.Now.Minute; } }
        /// <summary>
        /// 取得当前秒
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Second { get { return DateTime.Now.Second; } }
        /// <summary>
        /// 取得当前毫秒
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int Millisecond { get { return DateTime.Now.Millisecond; } }
        /// <summary>
        /// 一年中的天数
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int DayOfYear { get { return DateTime.Now.DayOfYear; } }
        /// <summary>
        /// 一周中的天数
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public int DayOfWeek { get { return (int)DateTime.Now.DayOfWeek; } }
        /// <summary>
        /// 当前日期
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public string Date { get { return DateTime.Now.Date.ToShortDateString(); } }
        /// <summary>
        /// 当前时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public string Time { get { return DateTime.Now.ToLongTimeString(); } }
        /// <summary>
        /// 当前日期时间 类型为DateTime
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public DateTime Now { get { return DateTime.Now; } }
        /// <summary>
        /// 工程启动时间，类型为DateTime
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public DateTime StartTime { get { return Project.GetInstance().ProjectConfigInfo.Project.ProjectStartTime; } }
        /// <summary>
        /// 工程所在目录
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public string ProjectDir { get { if (!ClientHelper.IsLocalServer) return FileManagerService.GetInstance().ClientProjectDirectory; else return Project.GetInstance().ProjectConfigInfo.Project.ProjectDirectory; } }
        /// <summary>
        /// 工程运行总计时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public double ElapsedTime { get { return Math.Round((Now - StartTime).TotalSeconds,0); } }

        /// <summary>
        /// 当前用户名
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public string CurrentUserName { get { return User.CurrentUser.UserName; } }
        /// <summary>
        /// 当前是否有报警
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.User)]
        public bool HasAlarm { get { return Project.GetInstance().AlarmApplet.GetIsAlarm(); } }

        public SystemVariable()
        {

        }

        /// <summary>
        /// Compares path by exact, case-sensitive equality against fixed "Sys." names and returns
        /// the boxed value of the matching property. A null path throws NullReferenceException at
        /// the first Equals call.
        /// </summary>
        public object GetSystemVariable(string path)
        {
            if (path.Equals("Sys.Year"))
            {
                return Year;
            }
            else if (path.Equals("Sys.Month"))
            {
                return Month;
            }
            else if (path.Equals("Sys.Day"))
            {
                return Day;
            }
            else if (path.Equals("Sys.Hour"))
            {
                return Hour;
            }
            else if (path.Equals("Sys.Minute"))
            {
                return Minute;
            }
            else if (path.Equals("Sys.Second"))
            {
                return Second;
            }
            else if (path.Equals("Sys.Millisecond"))
            {
                return Millisecond;
            }
            else if (path.Equals("Sys.DayOfYear"))
            {
                return DayOfYear;
            }
            else if (path.Equals("Sys.DayOfWeek"))
            {
                // Sunday is 0 and Saturday is 6, following the System.DayOfWeek numbering.
                return DayOfWeek;
            }
            else if (path.Equals("Sys.Date"))
            {
                // Short date in the current culture's format, so the text differs between machines
                // with different regional settings.
                return Date;
            }
            else if (path.Equals("Sys.Time"))
            {
                // Long time string in the current culture's format.
                return Time;
            }
            else if (path.Equals("Sys.Now"))
            {
                // Full local DateTime. ElapsedTime reads this and StartTime separately at the time
                // it is called.
                return Now;
            }
            else if (path.Equals("Sys.StartTime"))
            {
                // Read from the project configuration each time it is requested.
                return StartTime;
            }
            else if (path.Equals("Sys.ProjectDir"))
            {
                // Client project directory when the server is not local, otherwise the directory
                // stored in the project configuration.
                return ProjectDir;
            }
            else if (path.Equals("Sys.ElapsedTime"))
            {
                // Whole seconds since project start, rounded with Math.Round's default
                // round-half-to-even rule: 90.5 s gives 90 and 91.5 s gives 92.
                return ElapsedTime;
            }
            else if (path.Equals("Sys.CurrentUserName"))
            {
                // User name of User.CurrentUser at the moment of the call.
                return CurrentUserName;
            }
            else if (path.Equals("Sys.HasAlarm"))
            {
                // Asks the alarm applet whether any alarm is currently active.
                return HasAlarm;
            }
            // Any other path, including one with different letter case such as "sys.Year", gives
            // null.
            return null;
        }
    }
}
