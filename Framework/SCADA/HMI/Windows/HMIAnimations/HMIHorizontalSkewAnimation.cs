namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Skews horizontally.
    /// </summary>
    public class HMIHorizontalSkewAnimation : HMILinearAnimation
    {
    }
}
