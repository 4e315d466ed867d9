using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SCADA.HMI.Windows.BaseDataStruct;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A pipe with liquid flowing in it.
    /// </summary>
    public class HMIPipe : HMIShape
    {
        private HMIPointCollection _points = new HMIPointCollection();
        private double _pipeWidth = 15;
        private double _liquidWidth = 5;
        private Color _pipeColor = Colors.Black;
        private Color _liquidColor = Colors.Blue;

        /// <summary>
        /// The points of the pipe.
        /// </summary>
        public HMIPointCollection Points { get { return _points; } set { _points = value; Draw(); } }

        /// <summary>
        /// Whether the liquid flows along the points.
        /// </summary>
        public bool ForwardFlow { get; set; } = true;

        /// <summary>
        /// Width of the pipe.
        /// </summary>
        public double PipeWidth { get { return _pipeWidth; } set { _pipeWidth = value; Draw(); } }

        /// <summary>
        /// Width of the liquid.
        /// </summary>
        public double LiquidWidth { get { return _liquidWidth; } set { _liquidWidth = value; Draw(); } }

        /// <summary>
        /// Colour of the pipe.
        /// </summary>
        public Color PipeColor { get { return _pipeColor; } set { _pipeColor = value; Draw(); } }

        /// <summary>
        /// Colour of the liquid.
        /// </summary>
        public Color LiquidColor { get { return _liquidColor; } set { _liquidColor = value; Draw(); } }

        /// <summary>
        /// The pipe along its points in its colour and width, with the liquid inside it.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            var pipe = new Grid();
            pipe.Children.Add(new Polyline { Points = new PointCollection(Points), Stroke = new SolidColorBrush(PipeColor), StrokeThickness = PipeWidth, StrokeLineJoin = PenLineJoin.Round });
            pipe.Children.Add(new Polyline { Points = new PointCollection(Points), Stroke = new SolidColorBrush(LiquidColor), StrokeThickness = LiquidWidth, StrokeLineJoin = PenLineJoin.Round });
            return pipe;
        }
    }
}
