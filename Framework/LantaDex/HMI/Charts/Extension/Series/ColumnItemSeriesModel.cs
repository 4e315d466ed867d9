using System.Collections.ObjectModel;
using LantaDex.HMI.Charts.Model;

namespace LantaDex.HMI.Charts.Extension.Series
{
    /// <summary>
    /// A series of a column chart with its categories.
    /// </summary>
    public class ColumnItemSeriesModel : SeriesModel
    {
        /// <summary>
        /// The categories.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ObservableCollection<HMIPieCategory> Items { get; set; } = new ObservableCollection<HMIPieCategory>();

        /// <summary>
        /// The columns (another name of the items).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<HMIPieCategory> VariableItems
        {
            get { return Items; }
        }
    }
}
