namespace LantaDex.HMI.AdvancedAlarmWindow
{
    /// <summary>
    /// The columns of an alarm table: which are shown and their widths.
    /// </summary>
    public class AlarmColumnVisiable
    {
        /// <summary>
        /// Whether the name column is shown.
        /// </summary>
        public bool IsShowAlarmName { get; set; } = true;

        /// <summary>
        /// Width of the name column.
        /// </summary>
        public double Name { get; set; } = 100;

        /// <summary>
        /// Whether the variable column is shown.
        /// </summary>
        public bool IsShowVariblePath { get; set; } = true;

        /// <summary>
        /// Width of the variable column.
        /// </summary>
        public double VariablePath { get; set; } = 100;

        /// <summary>
        /// Whether the type column is shown.
        /// </summary>
        public bool IsShowAlarmType { get; set; } = true;

        /// <summary>
        /// Width of the type column.
        /// </summary>
        public double AlarmType { get; set; } = 100;

        /// <summary>
        /// Whether the level column is shown.
        /// </summary>
        public bool IsShowAlarmLevel { get; set; } = true;

        /// <summary>
        /// Width of the level column.
        /// </summary>
        public double AlarmLevel { get; set; } = 100;

        /// <summary>
        /// Whether the text column is shown.
        /// </summary>
        public bool IsShowAlarmText { get; set; } = true;

        /// <summary>
        /// Width of the text column.
        /// </summary>
        public double AlarmText { get; set; } = 100;

        /// <summary>
        /// Whether the description column is shown.
        /// </summary>
        public bool IsShowAlarmDiscript { get; set; } = true;

        /// <summary>
        /// Width of the description column.
        /// </summary>
        public double AlarmDescription { get; set; } = 100;

        /// <summary>
        /// Whether the source column is shown.
        /// </summary>
        public bool IsShowAlarmSource { get; set; } = true;

        /// <summary>
        /// Width of the source column.
        /// </summary>
        public double AlarmSource { get; set; } = 100;

        /// <summary>
        /// Whether the value column is shown.
        /// </summary>
        public bool IsShowAlarmValue { get; set; } = true;

        /// <summary>
        /// Width of the value column.
        /// </summary>
        public double AlarmValue { get; set; } = 100;

        /// <summary>
        /// Whether the limit column is shown.
        /// </summary>
        public bool IsShowLimitValue { get; set; } = true;

        /// <summary>
        /// Width of the limit column.
        /// </summary>
        public double LimitValue { get; set; } = 100;

        /// <summary>
        /// Whether the trigger time column is shown.
        /// </summary>
        public bool IsShowTriggerTime { get; set; } = true;

        /// <summary>
        /// Width of the trigger time column.
        /// </summary>
        public double TriggerTime { get; set; } = 100;

        /// <summary>
        /// Whether the acknowledge time column is shown.
        /// </summary>
        public bool IsShowAckTime { get; set; } = true;

        /// <summary>
        /// Width of the acknowledge time column.
        /// </summary>
        public double AckTime { get; set; } = 100;

        /// <summary>
        /// Whether the recovery time column is shown.
        /// </summary>
        public bool IsShowRecoveryTime { get; set; } = true;

        /// <summary>
        /// Width of the recovery time column.
        /// </summary>
        public double RecoveryTime { get; set; } = 100;

        /// <summary>
        /// Whether the recovery type column is shown.
        /// </summary>
        public bool IsShowRecoveryType { get; set; } = true;

        /// <summary>
        /// Width of the recovery type column.
        /// </summary>
        public double RecoveryType { get; set; } = 100;

        /// <summary>
        /// Whether the recovery value column is shown.
        /// </summary>
        public bool IsShowRecoveryValue { get; set; } = true;

        /// <summary>
        /// Width of the recovery value column.
        /// </summary>
        public double RecoveryValue { get; set; } = 100;
    }
}
