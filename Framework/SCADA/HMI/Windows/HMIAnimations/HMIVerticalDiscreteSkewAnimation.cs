namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Skews vertically by the expression value.
    /// </summary>
    public class HMIVerticalDiscreteSkewAnimation : HMIDiscreteAnimation
    {
    }
}
