using System;
using System.Diagnostics;

namespace SCADA.RTDB.Model.SystemVariable
{
    /// <summary>
    /// The system's own variables (clock and computer) that scripts and expressions read as "Sys".
    /// </summary>
    public class SystemVariable
    {
        /// <summary>Current date and time.</summary>
        public DateTime Now { get { return DateTime.Now; } }

        /// <summary>Current year.</summary>
        public int Year { get { return DateTime.Now.Year; } }

        /// <summary>Current month.</summary>
        public int Month { get { return DateTime.Now.Month; } }

        /// <summary>Current day of the month.</summary>
        public int Day { get { return DateTime.Now.Day; } }

        /// <summary>Current hour.</summary>
        public int Hour { get { return DateTime.Now.Hour; } }

        /// <summary>Current minute.</summary>
        public int Minute { get { return DateTime.Now.Minute; } }

        /// <summary>Current second.</summary>
        public int Second { get { return DateTime.Now.Second; } }

        /// <summary>Current millisecond.</summary>
        public int Millisecond { get { return DateTime.Now.Millisecond; } }

        /// <summary>Current day of the week (0 is Sunday).</summary>
        public int DayOfWeek { get { return (int)DateTime.Now.DayOfWeek; } }

        /// <summary>The computer's name.</summary>
        public string ComputerName { get { return Environment.MachineName; } }

        /// <summary>Milliseconds since the program started.</summary>
        public long RunTime { get { return (long)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalMilliseconds; } }
    }
}
