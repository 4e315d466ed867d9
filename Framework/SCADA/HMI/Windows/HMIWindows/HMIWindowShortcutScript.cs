using System.Collections.ObjectModel;

namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// A script of a window run by a shortcut key.
    /// </summary>
    public class HMIWindowShortcutScript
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
    /// The shortcut scripts of a window.
    /// </summary>
    public class HMIWindowShortcutScriptCollection : ObservableCollection<HMIWindowShortcutScript>
    {
    }
}
