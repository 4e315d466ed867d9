using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Core.CustomType;

namespace LantaDex.HMI.Charts.Model
{
    /// <summary>
    /// A category of a pie or column chart.
    /// </summary>
    public class HMIPieCategory
    {
        /// <summary>
        /// The category name.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// The value.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// The variable giving the value.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string ValuePath { get; set; }

        /// <summary>
        /// The expression giving the value.
        /// </summary>
        public HMIVarExpression Expression { get; set; }

        /// <summary>
        /// The colour.
        /// </summary>
        public Brush Color { get; set; }
    }
}
