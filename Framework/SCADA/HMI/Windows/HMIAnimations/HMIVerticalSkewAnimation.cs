namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Skews vertically.
    /// </summary>
    public class HMIVerticalSkewAnimation : HMILinearAnimation
    {
    }
}
