namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Rotates to angles chosen by the expression value.
    /// </summary>
    public class HMIDiscreteRotateAnimation : HMIDiscreteAnimation
    {
    }
}
