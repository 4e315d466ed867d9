namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Colours the text with a brush chosen by the expression value.
    /// </summary>
    public class HMITextColorAnimation : HMIDiscreteAnimation
    {
    }
}
