using System.Collections.ObjectModel;

namespace LantaDex.HMI.Core.HMI.Action
{
    /// <summary>
    /// The actions of an element.
    /// </summary>
    public class HMIActionCollection : ObservableCollection<HMIAction>
    {
    }
}
