namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Shows a text chosen by the expression value.
    /// </summary>
    public class HMIAnalogValueStringAnimation : HMIDiscreteAnimation
    {
    }
}
