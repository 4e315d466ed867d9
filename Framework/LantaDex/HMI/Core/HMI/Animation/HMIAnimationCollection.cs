using System.Collections.ObjectModel;

namespace LantaDex.HMI.Core.HMI.Animation
{
    /// <summary>
    /// The animations of an element.
    /// </summary>
    public class HMIAnimationCollection : ObservableCollection<HMIAnimation>
    {
    }
}
