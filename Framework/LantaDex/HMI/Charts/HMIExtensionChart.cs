using LantaDex.HMI.Core.HMI.Core.CustomType;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using LantaDex.ChartsComponent;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.Extension.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts
{
    /// <summary>
    /// The custom (extension) chart.
    /// </summary>
    public class HMIExtensionChart : HMIAdvancedControl
    {
        /// <summary>
        /// The chart title.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string ChartHeader { get; set; }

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
        /// The horizontal axis.
        /// </summary>
        public HMIAxisConfig XAxisType { get; set; } = new HMIAxisConfig { Axis = ChartValueType.DateTime, AxisConfig = new DateTimeAxisModel() };

        /// <summary>
        /// The vertical axis.
        /// </summary>
        public HMIAxisConfig YAxisType { get; set; } = new HMIAxisConfig { Axis = ChartValueType.Double, AxisConfig = new NumericalAxisModel() };

        /// <summary>
        /// The series (a file holds them under this name, where the variable search and replace read them).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<SeriesModel> SeriesModelCollection { get; } = new List<SeriesModel>();

        /// <summary>
        /// The series (another name of the collection).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public List<SeriesModel> SeriesList
        {
            get { return SeriesModelCollection; }
        }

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
    }
}
