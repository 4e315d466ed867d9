using System.Collections.ObjectModel;
using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// An animation choosing a value from a table by the expression value.
    /// </summary>
    public abstract class HMIDiscreteAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// The table rows, tried in order.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ObservableCollection<HMIDiscreteItem> ExpressionTable { get; set; } = new ObservableCollection<HMIDiscreteItem>();
    }
}
