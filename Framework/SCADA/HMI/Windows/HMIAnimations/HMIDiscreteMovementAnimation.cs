namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Moves to positions chosen by the expression value.
    /// </summary>
    public class HMIDiscreteMovementAnimation : HMIDiscreteAnimation
    {
    }
}
