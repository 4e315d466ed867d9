namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A button.
    /// </summary>
    public class HMIButton : HMIControl
    {
    }
}
