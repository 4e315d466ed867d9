namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Flows at a speed chosen by the expression value.
    /// </summary>
    public class HMIFlowingAnimation : HMIDiscreteAnimation
    {
    }
}
