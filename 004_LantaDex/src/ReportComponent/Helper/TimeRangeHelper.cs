using System;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent.Helper
{
    /// <summary>
    /// Checks a query's time range against its interval units and rulers.
    /// </summary>
    public static class TimeRangeHelper
    {
        // The interval units of ToolBarCommands by Index: seconds, minutes, hours, days.
        private static readonly double[] UnitMilliseconds = { 1000d, 60000d, 3600000d, 86400000d };

        /// <summary>
        /// Shows each interval unit only when one interval of it fits in the range from start to end.
        /// </summary>
        public static void CheckCount(DateTime start, DateTime end, ToolBarCommands viewModel, int interval)
        {
            if (viewModel == null)
            {
                return;
            }
            double range = (end - start).TotalMilliseconds;
            foreach (IntervalRulerViewModel unit in viewModel.IntervalUnitNames)
            {
                if (unit.Index < 0 || unit.Index >= UnitMilliseconds.Length)
                {
                    continue;
                }
                unit.IsVisiable = interval > 0 && range >= interval * UnitMilliseconds[unit.Index];
            }
        }

        /// <summary>
        /// True when the range from start to end is not empty and lies within count spans of the ruler.
        /// </summary>
        public static bool IsShowRuleBetweenOnTime(DateTime start, DateTime end, int count, double ruleMilliseconds)
        {
            double range = (end - start).TotalMilliseconds;
            return range > 0 && range <= count * ruleMilliseconds;
        }
    }
}
