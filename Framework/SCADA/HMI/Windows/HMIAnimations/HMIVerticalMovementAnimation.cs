namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Moves vertically.
    /// </summary>
    public class HMIVerticalMovementAnimation : HMILinearAnimation
    {
    }
}
