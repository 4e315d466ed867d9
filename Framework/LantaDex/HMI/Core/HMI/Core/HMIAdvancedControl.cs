using SCADA.HMI.Windows.HMIControls;

namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// Base of the advanced controls (charts, gauges, alarm window, report, browser).
    /// </summary>
    public class HMIAdvancedControl : HMIControl
    {
    }
}
