using System.Collections.ObjectModel;

namespace LantaDex.HMI.Charts.Extension.Series
{
    /// <summary>
    /// The series of a column chart.
    /// </summary>
    public class SeriesModelCollection : ObservableCollection<SeriesModel>
    {
    }
}
