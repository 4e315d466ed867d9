using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A Bezier curve.
    /// </summary>
    public class HMIBezierCurve : HMIShape
    {
        private HMIPointCollection _points = new HMIPointCollection();

        /// <summary>
        /// The points.
        /// </summary>
        public HMIPointCollection Points { get { return _points; } set { _points = value; Draw(); } }

        /// <summary>
        /// The Bézier curve from the first point, each next three points being two control points and an end point.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            var figure = new PathFigure { StartPoint = Points.FirstOrDefault(), IsFilled = false };
            figure.Segments.Add(new PolyBezierSegment(Points.Skip(1), true));
            return new Path { Data = new PathGeometry(new[] { figure }) };
        }
    }
}
