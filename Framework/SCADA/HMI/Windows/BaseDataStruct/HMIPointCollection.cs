using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace SCADA.HMI.Windows.BaseDataStruct
{
    /// <summary>
    /// The points of a shape.
    /// </summary>
    [TypeConverter(typeof(HMIPointCollectionConverter))]
    public class HMIPointCollection : ObservableCollection<Point>
    {
        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public HMIPointCollection()
        {
        }
        
        /// <summary>
        /// Creates a collection holding the given points.
        /// </summary>
        public HMIPointCollection(PointCollection points)
            : base(points)
        {
        }
    }
}
