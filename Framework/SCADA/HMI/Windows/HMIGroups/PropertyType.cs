using System.Windows.Media;

namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// Type of an extended property of a group.
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Bool
        /// </summary>
        Bool,
        /// <summary>
        /// Double
        /// </summary>
        Double,
        /// <summary>
        /// String
        /// </summary>
        String,
        /// <summary>
        /// Brush
        /// </summary>
        Brush,
        /// <summary>
        /// Pen
        /// </summary>
        Pen,
        /// <summary>
        /// Font
        /// </summary>
        Font
    }
}
