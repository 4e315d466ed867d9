namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Strokes with a brush chosen by the expression value.
    /// </summary>
    public class HMIStrokeAnimation : HMIDiscreteAnimation
    {
    }
}
