using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A closed curve.
    /// </summary>
    public class HMIClosedCurve : HMIShape
    {
        private HMIPointCollection _points = new HMIPointCollection();

        /// <summary>
        /// The points.
        /// </summary>
        public HMIPointCollection Points { get { return _points; } set { _points = value; Draw(); } }

        /// <summary>
        /// A smooth closed curve through the points (a cardinal spline, as Bézier segments).
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            var figure = new PathFigure { StartPoint = Points.FirstOrDefault(), IsClosed = true };
            int count = Points.Count;
            for (int i = 0; i < count; i++)
            {
                Point before = Points[(i + count - 1) % count], from = Points[i], to = Points[(i + 1) % count], after = Points[(i + 2) % count];
                figure.Segments.Add(new BezierSegment(from + (to - before) / 6, to - (after - from) / 6, to, true));
            }
            return new Path { Data = new PathGeometry(new[] { figure }) };
        }
    }
}
