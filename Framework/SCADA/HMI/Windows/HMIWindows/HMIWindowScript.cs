namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// A script of a window, run on an event or a timer.
    /// </summary>
    public class HMIWindowScript
    {
        /// <summary>
        /// The event that runs the script (e.g. Loaded, TimerTicked).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The function name.
        /// </summary>
        public string FunName { get; set; }

        /// <summary>
        /// The description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The timer interval in milliseconds.
        /// </summary>
        public int InteverTime { get; set; }

        /// <summary>
        /// Whether the script runs.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// The script text.
        /// </summary>
        public string ScriptContent { get; set; }
    }
}
