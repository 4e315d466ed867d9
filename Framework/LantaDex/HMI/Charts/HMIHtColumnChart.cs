using System.Collections.ObjectModel;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.Model;
using LantaDex.HMI.Charts.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts
{
    /// <summary>
    /// A history column chart: a column per category and series, read from the history records.
    /// </summary>
    public class HMIHtColumnChart : HMIAdvancedControl
    {
        [System.ComponentModel.DefaultValue(null)]
        public string ChartHeader { get; set; }

        public bool IsShowLegend { get; set; } = true;

        public bool IsShowMaxMinLine { get; set; }

        /// <summary>
        /// The expression of the maximum line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MaxLineVarExps { get; set; }

        /// <summary>
        /// The expression of the minimum line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MinLineVarExps { get; set; }

        public HMICategoryAxis CategoryAxis { get; set; } = new HMICategoryAxis();

        public HMINumericalAxis NumericalAxis { get; set; } = new HMINumericalAxis();

        /// <summary>
        /// The categories (declared before ColumnNumericalAxis: a file holds them as the chart's third
        /// property element, where the variable replace reads them).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ObservableCollection<HMIPieCategory> CategoryList { get; set; } = new ObservableCollection<HMIPieCategory>();

        public ViewModel.HtColumnChartNumAxis ColumnNumericalAxis { get; set; } = new ViewModel.HtColumnChartNumAxis();

        /// <summary>
        /// The series.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMISeriesCollection SeriesCollection { get; set; } = new HMISeriesCollection();
    }

    /// <summary>
    /// A 3D pie chart: a sector per category.
    /// </summary>
    public class HMIRtPieChart3D : HMIAdvancedControl
    {
        public string ChartHeader { get; set; }

        /// <summary>
        /// The categories as a file holds them: the items of the chart's series, its first property element
        /// (where the variable search and replace read them).
        /// </summary>
        public HMIDoughnutSeries3D Series
        {
            get { return new HMIDoughnutSeries3D { Items = CategoryCollection }; }
            set { CategoryCollection = value.Items; }
        }

        /// <summary>
        /// The categories.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<HMICategory> CategoryCollection { get; set; } = new ObservableCollection<HMICategory>();
    }

    /// <summary>
    /// The series of a 3D pie chart: its categories.
    /// </summary>
    public class HMIDoughnutSeries3D
    {
        /// <summary>
        /// The categories.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ObservableCollection<HMICategory> Items { get; set; } = new ObservableCollection<HMICategory>();
    }

    /// <summary>
    /// A category of a 3D pie chart and the expression of its value.
    /// </summary>
    public class HMICategory
    {
        public string Category { get; set; }

        public System.Windows.Media.Brush Color { get; set; }

        /// <summary>
        /// The expression of the value.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string ValuePath { get; set; }

        /// <summary>
        /// The value's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public LantaDex.HMI.Core.HMI.Core.CustomType.HMIVarExpression VarExpression
        {
            get { return new LantaDex.HMI.Core.HMI.Core.CustomType.HMIVarExpression(ValuePath); }
            set { ValuePath = value == null ? null : value.Expression; }
        }
    }
}
