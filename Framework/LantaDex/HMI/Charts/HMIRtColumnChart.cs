using LantaDex.HMI.Core.HMI.Core.CustomType;
using System;
using System.Windows.Media;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.Extension.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts
{
    /// <summary>
    /// The real-time column chart.
    /// </summary>
    public class HMIRtColumnChart : HMIAdvancedControl
    {
        /// <summary>
        /// The chart title.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string ChartHeader { get; set; }

        /// <summary>
        /// The refresh interval.
        /// </summary>
        public TimeSpan RefreshTime { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Whether the legend is shown.
        /// </summary>
        public bool IsShowLegend { get; set; } = true;

        /// <summary>
        /// Whether the limit lines are shown.
        /// </summary>
        public bool IsShowMaxMinLine { get; set; }

        /// <summary>
        /// The colour of the upper limit line.
        /// </summary>
        public Brush MaxMinLineColor { get; set; }

        /// <summary>
        /// The colour of the lower limit line.
        /// </summary>
        public Brush MinLineColor { get; set; }

        /// <summary>
        /// The category axis.
        /// </summary>
        public HMIAxisExt XAxis { get; set; } = new HMIAxisExt { AxisModel = new CategoryAxisModel() };

        /// <summary>
        /// The value axis.
        /// </summary>
        public HMIAxisExt YAxis { get; set; } = new HMIAxisExt { AxisModel = new NumericalAxisModel() };

        /// <summary>
        /// The series.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SeriesModelCollection SeriesModelCollection { get; set; } = new SeriesModelCollection();

        /// <summary>
        /// The expression of the maximum line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MaxLineVarExp { get; set; }

        /// <summary>
        /// The expression of the minimum line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MinLineVarExp { get; set; }

        /// <summary>
        /// The maximum line's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression MaxLineVarExpression
        {
            get { return new HMIVarExpression(MaxLineVarExp); }
            set { MaxLineVarExp = value == null ? null : value.Expression; }
        }

        /// <summary>
        /// The minimum line's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression MinLineVarExpression
        {
            get { return new HMIVarExpression(MinLineVarExp); }
            set { MinLineVarExp = value == null ? null : value.Expression; }
        }

        /// <summary>
        /// The series (another name of the collection).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Collections.Generic.List<ColumnItemSeriesModel> SeriesList
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<ColumnItemSeriesModel>(SeriesModelCollection)); }
        }
    }
}
