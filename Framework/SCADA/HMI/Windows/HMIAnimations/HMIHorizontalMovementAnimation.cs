namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Moves horizontally.
    /// </summary>
    public class HMIHorizontalMovementAnimation : HMILinearAnimation
    {
    }
}
