using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.AdvancedAlarmWindow
{
    /// <summary>
    /// A scrolling line of the current alarms, as its filter selects them.
    /// </summary>
    public class ScrollAlarm : HMIAdvancedControl
    {
        public AlarmFilter AlarmFilter { get; set; } = new Model.Filter();
    }
}
