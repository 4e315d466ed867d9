namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Fills with a brush chosen by the expression value.
    /// </summary>
    public class HMIFillAnimation : HMIDiscreteAnimation
    {
    }
}
