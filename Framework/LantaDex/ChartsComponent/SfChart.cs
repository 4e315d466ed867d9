using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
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
            Series.CollectionChanged += (sender, e) => InvalidateVisual();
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

        #region Drawing

        private static readonly Brush[] Palette = { Brushes.SteelBlue, Brushes.DarkOrange, Brushes.SeaGreen, Brushes.IndianRed, Brushes.MediumPurple, Brushes.Goldenrod, Brushes.Teal, Brushes.SlateGray };

        /// <summary>
        /// Draws the header, the axes and the series: columns, bars (stacked, or to 100% for the
        /// *100 kinds), lines, areas, points, or a pie for a pie series.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            double width = ActualWidth, height = ActualHeight;
            dc.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(0, 0, width, height));
            double top = 4;
            string header = TextOf(Header);
            if (header.Length > 0)
            {
                FormattedText title = Text(header, 14);
                dc.DrawText(title, new Point(Math.Max(0, (width - title.Width) / 2), top));
                top += title.Height + 4;
            }
            List<ChartSeries> series = Series.Where(x => x.ItemsSource != null).ToList();
            Rect plot = new Rect(40, top, Math.Max(1, width - 48), Math.Max(1, height - top - 24));
            if (series.Count == 0 || width <= 0 || height <= 0)
            {
                return;
            }
            List<List<KeyValuePair<string, double>>> points = series.Select(x => x.ItemsSource.Cast<object>()
                .Select(i => new KeyValuePair<string, double>(Convert.ToString(Read(i, x.XBindingPath), CultureInfo.CurrentCulture), ToDouble(Read(i, x.YBindingPath)))).ToList()).ToList();
            if (series[0] is PieSeries)
            {
                DrawPie(dc, points[0], plot);
                return;
            }
            List<string> categories = points.SelectMany(p => p.Select(k => k.Key)).Distinct().ToList();
            double[,] values = new double[series.Count, categories.Count];
            for (int i = 0; i < series.Count; i++)
            {
                foreach (KeyValuePair<string, double> point in points[i])
                {
                    values[i, categories.IndexOf(point.Key)] += point.Value;
                }
            }
            string kind = series[0].GetType().Name;
            bool stacked = kind.StartsWith("Stacking", StringComparison.Ordinal);
            bool full = kind.EndsWith("100Series", StringComparison.Ordinal);
            bool horizontal = kind.Contains("Bar");
            if (full)
            {
                for (int c = 0; c < categories.Count; c++)
                {
                    double sum = Enumerable.Range(0, series.Count).Sum(i => Math.Abs(values[i, c]));
                    for (int i = 0; i < series.Count; i++)
                    {
                        values[i, c] = sum > 0 ? values[i, c] * 100 / sum : 0;
                    }
                }
            }
            double max = stacked ? Enumerable.Range(0, categories.Count).Select(c => Enumerable.Range(0, series.Count).Sum(i => Math.Max(0, values[i, c]))).DefaultIfEmpty(0).Max()
                : values.Cast<double>().DefaultIfEmpty(0).Max();
            double min = Math.Min(0, values.Cast<double>().DefaultIfEmpty(0).Min());
            NumericalAxis axis = SecondaryAxis as NumericalAxis;
            max = axis != null && axis.Maximum.HasValue ? axis.Maximum.Value : max <= min ? min + 1 : max;
            min = axis != null && axis.Minimum.HasValue ? axis.Minimum.Value : min;
            Pen axisPen = new Pen(Brushes.Gray, 1);
            dc.DrawLine(axisPen, plot.BottomLeft, plot.TopLeft);
            dc.DrawLine(axisPen, plot.BottomLeft, plot.BottomRight);
            dc.DrawText(Text(max.ToString("G4", CultureInfo.CurrentCulture), 10), new Point(0, plot.Top));
            double slot = (horizontal ? plot.Height : plot.Width) / Math.Max(1, categories.Count);
            Func<double, double> scale = v => (v - min) / (max - min) * (horizontal ? plot.Width : plot.Height);
            double[] bases = new double[categories.Count];
            for (int i = 0; i < series.Count; i++)
            {
                Brush brush = series[i].Interior ?? Palette[i % Palette.Length];
                PointCollection line = new PointCollection();
                for (int c = 0; c < categories.Count; c++)
                {
                    double from = stacked ? bases[c] : 0, to = from + values[i, c];
                    bases[c] = to;
                    if (series[i] is ColumnSeries || series[i] is StackingColumnSeries || series[i] is StackingColumn100Series || horizontal)
                    {
                        double thickness = stacked ? slot * 0.6 : slot * 0.8 / series.Count;
                        double offset = slot * (stacked ? 0.2 : 0.1) + (stacked ? 0 : thickness * i);
                        double a = scale(Math.Min(from, to)), b = scale(Math.Max(from, to));
                        dc.DrawRectangle(brush, null, horizontal ? new Rect(plot.Left + a, plot.Top + slot * c + offset, b - a, thickness)
                            : new Rect(plot.Left + slot * c + offset, plot.Bottom - b, thickness, b - a));
                    }
                    else
                    {
                        line.Add(new Point(plot.Left + slot * (c + 0.5), plot.Bottom - scale(to)));
                    }
                }
                if (line.Count > 0)
                {
                    DrawLine(dc, series[i], brush, line, plot.Bottom - scale(Math.Max(min, 0)));
                }
            }
            for (int c = 0; c < categories.Count; c++)
            {
                FormattedText label = Text(categories[c], 10);
                dc.DrawText(label, horizontal ? new Point(0, plot.Top + slot * (c + 0.5) - label.Height / 2) : new Point(plot.Left + slot * (c + 0.5) - label.Width / 2, plot.Bottom + 2));
            }
        }

        private static void DrawLine(DrawingContext dc, ChartSeries series, Brush brush, PointCollection line, double baseline)
        {
            if (series is ScatterSeries)
            {
                foreach (Point point in line)
                {
                    dc.DrawEllipse(brush, null, point, 3, 3);
                }
                return;
            }
            StreamGeometry geometry = new StreamGeometry();
            bool area = series is AreaSeries || series is StackingArea100Series;
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(area ? new Point(line[0].X, baseline) : line[0], area, area);
                context.PolyLineTo(area ? line.Concat(new[] { new Point(line[line.Count - 1].X, baseline) }).ToList() : line.Skip(1).ToList(), true, false);
            }
            dc.DrawGeometry(area ? brush : null, area ? null : new Pen(brush, 2), geometry);
        }

        private void DrawPie(DrawingContext dc, List<KeyValuePair<string, double>> slices, Rect plot)
        {
            double total = slices.Sum(x => Math.Max(0, x.Value));
            double radius = Math.Min(plot.Width, plot.Height) / 2;
            Point centre = new Point(plot.Left + plot.Width / 2, plot.Top + plot.Height / 2);
            double angle = -Math.PI / 2;
            for (int i = 0; i < slices.Count && total > 0; i++)
            {
                double sweep = Math.Max(0, slices[i].Value) / total * 2 * Math.PI;
                Point start = new Point(centre.X + radius * Math.Cos(angle), centre.Y + radius * Math.Sin(angle));
                angle += sweep;
                Point end = new Point(centre.X + radius * Math.Cos(angle), centre.Y + radius * Math.Sin(angle));
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(centre, true, true);
                    context.LineTo(start, true, false);
                    context.ArcTo(end, new Size(radius, radius), 0, sweep > Math.PI, SweepDirection.Clockwise, true, false);
                }
                dc.DrawGeometry(Palette[i % Palette.Length], new Pen(Brushes.White, 1), geometry);
            }
        }

        private FormattedText Text(string text, double size)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), size, Foreground ?? Brushes.Black);
        }

        private static string TextOf(object content)
        {
            TextBlock block = content as TextBlock;
            return block != null ? block.Text ?? string.Empty : Convert.ToString(content, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private static object Read(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return item;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[path];
            return property != null ? property.GetValue(item) : null;
        }

        private static double ToDouble(object value)
        {
            double result;
            return value is IConvertible && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        #endregion Drawing
    }
}
