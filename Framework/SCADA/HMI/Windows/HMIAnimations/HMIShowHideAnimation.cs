using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Shows or hides the element.
    /// </summary>
    public class HMIShowHideAnimation : HMIExpressionAnimation
    {
    }
}
