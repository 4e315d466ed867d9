/*
 * Holds one record-cycle definition: name, time unit, factor, absolute start time, description and
 * object path, each in a plain field with no validation. GetIntervalTime turns the unit and factor
 * into a single interval length. TimeUnit is an alias over TimeBase, so both read and write the
 * same field. VarRecordApplet fills instances by JSON deserialization.
 */
using System;
using DIAView.Common.Interface;

namespace LantaDex.HMI.ClientService.VarRecord
{
    public class CycleRule : ICycleRule
    {
        #region private variables

        private string _name;
        private int _timeBase;
        private int _timeFactor;
        private DateTime _absoluteTime;
        private string _description;

        #endregion

        #region public properties

        /// <summary>
        /// 记录周期名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 获取或设置变量记录周期的时间范围。
        /// 取值为 TimeSpanBase 中的一个成员。
        /// </summary>
        public int TimeBase
        {
            get { return _timeBase; }
            set { _timeBase = value; }
        }

        /// <summary>
        /// 获取或设置变量记录周期的时间范围。
        /// 取值为 TimeSpanBase 中的一个成员。
        /// </summary>
        public int TimeUnit
        {
            get { return TimeBase; }
            
            // Writes through TimeBase, so setting either TimeUnit or TimeBase changes the value
            // the other returns.
            set { TimeBase = value; }
        }

        /// <summary>
        /// 获取或设置变量记录周期的相对时间标尺基数。
        /// </summary>
        public int TimeFactor
        {
            get { return _timeFactor; }
            set { _timeFactor = value; }
        }

        /// <summary>
        /// 获取或设置变量记录周期的绝对起始时间。
        /// </summary>
        public DateTime AbsoluteTime
        {
            get { return _absoluteTime; }
            set { _absoluteTime = value; }
        }

        /// <summary>
        /// 获取或设置变量记录周期的描述文字。
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// 对象路径
        /// </summary>
        public string ObjectPath { get; set; }
        #endregion

        /// <summary>
        /// Scales the factor by unit: 0 returns it as is, 1 multiplies by 1000, 2 by 60 000, 3 by 3
        /// 600 000 and 4 by 86 400 000. These steps match milliseconds, seconds, minutes, hours and
        /// days. For example, unit 2 with factor 5 gives 300 000. The 1000L literal promotes the
        /// int factor to long before multiplying, so large factors don't overflow int.
        /// </summary>
        public long GetIntervalTime()
        {
            switch (TimeUnit)
            {
                case 0: return TimeFactor;
                case 1: return TimeFactor * 1000L;
                case 2: return TimeFactor * 1000L * 60L;
                case 3: return TimeFactor * 1000L * 60L * 60L;
                case 4: return TimeFactor * 1000L * 60L * 60L * 24L;
            }
            // Any other unit, including a negative one, yields 0.
            return 0;
        }
    }
}
