namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A rectangle.
    /// </summary>
    public class HMIRectangle : HMIShape
    {
    }
}
