using System;
using System.Collections.ObjectModel;
using LantaDex.HMI.Charts.Model;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts
{
    /// <summary>
    /// The real-time pie chart.
    /// </summary>
    public class HMIRtPieChart : HMIAdvancedControl
    {
        /// <summary>
        /// The chart title.
        /// </summary>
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
        /// The series settings.
        /// </summary>
        public HMIPieSeries Series { get; set; } = new HMIPieSeries();

        /// <summary>
        /// The categories.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ObservableCollection<HMIPieCategory> Items { get; set; } = new ObservableCollection<HMIPieCategory>();

        /// <summary>
        /// The sectors (another name of the items).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<HMIPieCategory> CategoryCollection
        {
            get { return Items; }
        }
    }
}
