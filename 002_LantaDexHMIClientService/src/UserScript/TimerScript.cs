/*
 * Timer-triggered user script. Its schedule values are the start and end time, whether the end
 * time applies, and the weekday and month-day lists, and they live in the DataCenter under the
 * script's AbsolutePath. Each getter fetches the current value from there and casts it to the
 * property's type, and each setter passes the new value to UpdateObjectValue. The parameterless
 * constructor sets TriggerMode to Start, while the applet constructor leaves the trigger mode as
 * the base class sets it.
 */
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;
using System;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    /// 定时器执行脚本类
    /// </summary>
    [Serializable]
    public class TimerScript : UserScript
    {
        private DateTime _startTime;
        private string _monthDays;
        #region properties

        /// <summary>
        /// 开始时间
        /// </summary>
        [ScriptVisible]
        public DateTime StartTime
        {
            // The cast to DateTime expects the stored value to already be a DateTime.
            get { return (DateTime)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "StartTime"); }
            set { UpdateObjectValue("StartTime", value); }
        }

        /// <summary>
        /// 结束时间是否有效
        /// </summary>
        [ScriptVisible]
        public bool IsEnableEndTime
        {
            get { return (bool)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "IsEnableEndTime"); }
            set { UpdateObjectValue("IsEnableEndTime", value); }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        [ScriptVisible]
        public DateTime EndTime
        {
            get { return (DateTime)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "EndTime"); }
            set { UpdateObjectValue("EndTime", value); }
        }

        /// <summary>
        /// 每周满足条件日期
        /// </summary>
        [ScriptVisible]
        public string WeekDays
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "WeekDays"); }
            set { UpdateObjectValue("WeekDays", value); }
        }

        /// <summary>
        /// 输入范围为1-31，每月满足条件日期
        /// </summary>
        [ScriptVisible(new string[] { "Script_Description_TimerScript_MonthDays", "\"1,20,22,25\"" })]
        public string MonthDays
        {
            // Kept as one comma-separated string of days from 1 to 31, such as "1,20,22,25" from
            // the attribute's example; it is not parsed here.
            get { return (string)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "MonthDays"); }
            set { UpdateObjectValue("MonthDays", value); }
        }

        #endregion

        #region constructors

        public TimerScript()
            : base()
        {
            this.TriggerMode = LantaDex.HMI.ClientService.UserScript.TriggerMode.Start;
        }

        public TimerScript(UserScriptApplet applet)
            : base(applet)
        {
        }

        #endregion
    }
}
