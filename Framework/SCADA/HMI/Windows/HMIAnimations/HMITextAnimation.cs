using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Shows the expression as text.
    /// </summary>
    public class HMITextAnimation : HMIExpressionAnimation
    {
    }
}
