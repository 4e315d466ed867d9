using System;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 系统变量
    /// </summary>
    public class SystemVariable
    {
        /// <summary>
        /// 当前用户名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_CurrentUserName")]
        public string CurrentUserName { get; private set; }

        /// <summary>
        /// 启动到系统计时器触发事件后经过的时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_ElapsedTime")]
        public double ElapsedTime { get; private set; }

        /// <summary>
        /// 启动时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_StartTime")]
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// 当前时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Now")]
        public DateTime Now { get; private set; }

        /// <summary>
        /// 系统的时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Time")]
        public string Time { get; private set; }

        /// <summary>
        /// 当前系统的日期
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Date")]
        public string Date { get; private set; }

        /// <summary>
        /// 获取一周中的某一天，由int类型表示，从 0 到 6
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_DayOfWeek")]
        public int DayOfWeek { get; private set; }

        /// <summary>
        /// 报警系统中是否存在报警
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_HasAlarm")]
        public bool HasAlarm { get; private set; }

        /// <summary>
        /// 获取是一年之中的某一天，由int类型表示，从 1 到 366（闰年）
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_DayOfYear")]
        public int DayOfYear { get; private set; }

        /// <summary>
        /// 获取此实例的时间一分钟内的秒数
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Second")]
        public int Second { get; private set; }

        /// <summary>
        /// 获取此实例的时间小时的分钟部分
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Minute")]
        public int Minute { get; private set; }

        /// <summary>
        /// 获取此实例的时刻的小时部分
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Hour")]
        public int Hour { get; private set; }

        /// <summary>
        /// 获取此实例所表示的日期为该月中的第几天，Day属性的返回值介于 1 到 31 之间。若要返回星期几，请使用 DayOfWeek 属性
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Day")]
        public int Day { get; private set; }


        /// <summary>
        /// 返回这个日期是在一个月内的哪个月，每年第一个月都对应为1
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Month")]
        public int Month { get; private set; }

        /// <summary>
        /// 返回这个日期时哪一年
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_Year")]
        public int Year { get; private set; }

        /// <summary>
        /// 获取当前项目所在的目录
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_SystemVariable_ProjectDir")]
        public string ProjectDir { get; private set; }

    }
}
