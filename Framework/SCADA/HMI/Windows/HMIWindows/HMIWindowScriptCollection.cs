using System.Collections.ObjectModel;

namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// The scripts of a window.
    /// </summary>
    public class HMIWindowScriptCollection : ObservableCollection<HMIWindowScript>
    {
    }
}
