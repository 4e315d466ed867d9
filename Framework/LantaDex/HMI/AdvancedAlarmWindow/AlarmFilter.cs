namespace LantaDex.HMI.AdvancedAlarmWindow
{
    /// <summary>
    /// The alarm kinds and levels an alarm table shows.
    /// </summary>
    public class AlarmFilter
    {
        /// <summary>
        /// The filter's text (the alarm groups it shows, "Alarm.Group1...").
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string FilterName { get; set; }

        /// <summary>
        /// Low-low alarms.
        /// </summary>
        public bool DoubleLow { get; set; } = true;

        /// <summary>
        /// Low alarms.
        /// </summary>
        public bool Low { get; set; } = true;

        /// <summary>
        /// High alarms.
        /// </summary>
        public bool Hight { get; set; } = true;

        /// <summary>
        /// High-high alarms.
        /// </summary>
        public bool DoubleHigh { get; set; } = true;

        /// <summary>
        /// Rate of change alarms.
        /// </summary>
        public bool ChangeRate { get; set; } = true;

        /// <summary>
        /// Large deviation alarms.
        /// </summary>
        public bool LargeDeviation { get; set; } = true;

        /// <summary>
        /// Small deviation alarms.
        /// </summary>
        public bool SmallDeviation { get; set; } = true;

        /// <summary>
        /// Digital alarms.
        /// </summary>
        public bool OnOff { get; set; } = true;

        /// <summary>
        /// Open alarms.
        /// </summary>
        public bool Open { get; set; } = true;

        /// <summary>
        /// Close alarms.
        /// </summary>
        public bool Close { get; set; } = true;

        /// <summary>
        /// Common level.
        /// </summary>
        public bool Common { get; set; } = true;

        /// <summary>
        /// Light level.
        /// </summary>
        public bool Light { get; set; } = true;

        /// <summary>
        /// Lighter level.
        /// </summary>
        public bool Lighter { get; set; } = true;

        /// <summary>
        /// Heavier level.
        /// </summary>
        public bool Heavier { get; set; } = true;

        /// <summary>
        /// Serious level.
        /// </summary>
        public bool Serious { get; set; } = true;

        /// <summary>
        /// Alarms raised.
        /// </summary>
        public bool Alarm { get; set; } = true;

        /// <summary>
        /// Alarms acknowledged.
        /// </summary>
        public bool Ack { get; set; } = true;

        /// <summary>
        /// Alarms recovered.
        /// </summary>
        public bool Recovery { get; set; } = true;
    }
}
