using System.Collections.ObjectModel;

namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// The extended properties of a group.
    /// </summary>
    public class HMIExtendPropertyCollection : ObservableCollection<ExtendProperty>
    {
    }
}
