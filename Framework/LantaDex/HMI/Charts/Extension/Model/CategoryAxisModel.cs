namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// A category axis.
    /// </summary>
    public class CategoryAxisModel : AxisModel
    {
    }
}
