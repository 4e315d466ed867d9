namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// An ellipse.
    /// </summary>
    public class HMIEllipse : HMIShape
    {
    }
}
