using System.Collections.ObjectModel;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// The series of a chart.
    /// </summary>
    public class HMISeriesCollection : ObservableCollection<HMISeries>
    {
    }
}
