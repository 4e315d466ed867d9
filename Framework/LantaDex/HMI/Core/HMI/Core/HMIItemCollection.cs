using System.Collections.ObjectModel;

namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// The items of a combo box.
    /// </summary>
    public class HMIItemCollection : ObservableCollection<HMIComboItem>
    {
    }
}
