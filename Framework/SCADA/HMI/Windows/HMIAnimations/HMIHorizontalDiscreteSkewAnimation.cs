namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Skews horizontally by the expression value.
    /// </summary>
    public class HMIHorizontalDiscreteSkewAnimation : HMIDiscreteAnimation
    {
    }
}
