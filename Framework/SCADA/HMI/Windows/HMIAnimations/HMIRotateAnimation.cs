namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Rotates by the expression.
    /// </summary>
    public class HMIRotateAnimation : HMILinearAnimation
    {
    }
}
