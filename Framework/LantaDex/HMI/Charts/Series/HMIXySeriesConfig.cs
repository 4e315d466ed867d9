using LantaDex.HMI.Core.HMI.Core.CustomType;
namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A series of an XY chart.
    /// </summary>
    public class HMIXySeriesConfig : HMISeries
    {
        /// <summary>
        /// The variable expression of the Y values.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string VarExpY { get; set; }

        /// <summary>
        /// When a new point is taken.
        /// </summary>
        public ChangedDataUpdateType ChangeDataUpdate { get; set; }

        /// <summary>
        /// The X expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression VarExpression
        {
            get { return new HMIVarExpression(VarExp); }
            set { VarExp = value == null ? null : value.Expression; }
        }

        /// <summary>
        /// The Y expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression VarExpressionY
        {
            get { return new HMIVarExpression(VarExpY); }
            set { VarExpY = value == null ? null : value.Expression; }
        }
    }
}
