using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LantaDex.ChartsComponent
{
    /// <summary>
    /// A chart: header, category and value axes, legend and series. It keeps what it is given and
    /// draws as a plain control (stand-in for the chart renderer); <see cref="Save"/> gives a PNG of
    /// what it shows.
    /// </summary>
    public class SfChart : Control
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(SfChart));

        public static readonly DependencyProperty PrimaryAxisProperty =
            DependencyProperty.Register("PrimaryAxis", typeof(ChartAxis), typeof(SfChart));

        public static readonly DependencyProperty SecondaryAxisProperty =
            DependencyProperty.Register("SecondaryAxis", typeof(ChartAxis), typeof(SfChart));

        public static readonly DependencyProperty LegendProperty =
            DependencyProperty.Register("Legend", typeof(object), typeof(SfChart));

        public SfChart()
        {
            Series = new ObservableCollection<ChartSeries>();
        }

        /// <summary>The title shown above the chart.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>The x (category) axis.</summary>
        public ChartAxis PrimaryAxis
        {
            get { return (ChartAxis)GetValue(PrimaryAxisProperty); }
            set { SetValue(PrimaryAxisProperty, value); }
        }

        /// <summary>The y (value) axis.</summary>
        public ChartAxis SecondaryAxis
        {
            get { return (ChartAxis)GetValue(SecondaryAxisProperty); }
            set { SetValue(SecondaryAxisProperty, value); }
        }

        /// <summary>The legend.</summary>
        public object Legend
        {
            get { return GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        /// <summary>The series drawn.</summary>
        public ObservableCollection<ChartSeries> Series { get; private set; }

        /// <summary>
        /// The chart as it is shown, as PNG bytes (at least one pixel square).
        /// </summary>
        public byte[] Save()
        {
            int width = Math.Max(1, (int)Math.Ceiling(ActualWidth));
            int height = Math.Max(1, (int)Math.Ceiling(ActualHeight));
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
