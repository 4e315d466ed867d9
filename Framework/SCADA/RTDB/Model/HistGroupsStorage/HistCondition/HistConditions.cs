using System;
using System.Collections.Generic;
using SCADA.RTDB.Model.UserScript;

namespace SCADA.RTDB.Model.HistGroupsStorage.HistCondition
{
    /// <summary>
    /// When a storage group writes a row.
    /// </summary>
    public abstract class HistCondition : INamedObject
    {
        protected HistCondition()
        {
        }

        protected HistCondition(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public bool IsEnabled { get; set; } = true;

        public TriggerMode TriggerMode { get; set; }

        /// <summary>
        /// Milliseconds between two rows while the condition holds (periodic triggers).
        /// </summary>
        public int IntervalTime { get; set; }
    }

    /// <summary>
    /// A row on a schedule: at start or stop of the runtime, once, periodically, weekly or monthly.
    /// </summary>
    public class HistTimeCondition : HistCondition
    {
        public HistTimeCondition()
        {
        }

        public HistTimeCondition(string name) : base(name)
        {
        }

        public DateTime StartTime { get; set; } = DateTime.Today;

        public bool IsEnabledEndTime { get; set; }

        public DateTime EndTime { get; set; } = DateTime.Today.AddHours(23).AddMinutes(59);

        /// <summary>
        /// The days of the week (0 = Sunday).
        /// </summary>
        public List<int> WeekDays { get; set; } = new List<int>();

        /// <summary>
        /// The days of the month (1 to 31).
        /// </summary>
        public List<int> MonthDays { get; set; } = new List<int>();
    }

    /// <summary>
    /// A row when an expression changes, becomes or stays true or false.
    /// </summary>
    public class HistGeneralCondition : HistCondition
    {
        public HistGeneralCondition()
        {
        }

        public HistGeneralCondition(string name) : base(name)
        {
        }

        public string Expression { get; set; } = string.Empty;
    }

    /// <summary>
    /// The conditions of a storage group.
    /// </summary>
    public class HistStorageConditions
    {
        public NamedCollection<HistCondition> ConditionItems { get; set; } = new NamedCollection<HistCondition>();
    }
}
