using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.AdvancedAlarmWindow
{
    /// <summary>
    /// The alarm window.
    /// </summary>
    public class HMIAdvancedAlarmWindow : HMIAdvancedControl
    {
        /// <summary>
        /// The tab shown first.
        /// </summary>
        public enum AlarmTabEnum
        {
            Realtime,
            Hisorty
        }

        /// <summary>
        /// The size of the toolbar icons.
        /// </summary>
        public enum AlarmIcoSizeType
        {
            Large,
            Small,
            Minimum
        }

        /// <summary>
        /// The tab shown first.
        /// </summary>
        public AlarmTabEnum StartTab { get; set; }

        /// <summary>
        /// Whether the real-time tab is shown.
        /// </summary>
        public bool IsShowRelTableItem { get; set; } = true;

        /// <summary>
        /// Whether the history tab is shown.
        /// </summary>
        public bool IsShowHistoryTabItem { get; set; } = true;

        /// <summary>
        /// Whether the tool bar is shown.
        /// </summary>
        public bool IsShowTollBarFirst { get; set; } = true;

        /// <summary>
        /// Whether real-time alarms load when the window opens.
        /// </summary>
        public bool AutoLoadRealTimeAlarm { get; set; } = true;

        /// <summary>
        /// The columns of the real-time table.
        /// </summary>
        public AlarmColumnVisiable RelColumnVisiable { get; set; } = new AlarmColumnVisiable();

        /// <summary>
        /// The columns of the history table.
        /// </summary>
        public AlarmColumnVisiable ColumnVisiable { get; set; } = new AlarmColumnVisiable();

        /// <summary>
        /// The filter of the real-time table.
        /// </summary>
        public AlarmFilter RelAlarmFilter { get; set; } = new Model.Filter();

        /// <summary>
        /// The filter of the history table.
        /// </summary>
        public AlarmFilter HtAlarmFilter { get; set; } = new Model.Filter();
    }
}
