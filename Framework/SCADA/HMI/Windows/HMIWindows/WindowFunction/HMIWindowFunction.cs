using System.Collections.ObjectModel;

namespace SCADA.HMI.Windows.HMIWindows.WindowFunction
{
    /// <summary>
    /// A function of a window that its scripts can call.
    /// </summary>
    public class HMIWindowFunction
    {
        /// <summary>
        /// The function name.
        /// </summary>
        public string FunName { get; set; }

        /// <summary>
        /// The script text.
        /// </summary>
        public string ScriptContent { get; set; }
    }

    /// <summary>
    /// The functions of a window.
    /// </summary>
    public class HMIWindowFunctionCollection : ObservableCollection<HMIWindowFunction>
    {
    }
}
