using System.Windows;

namespace LantaDex.ChartsComponent
{
    /// <summary>
    /// An axis of a chart, with its title.
    /// </summary>
    public abstract class ChartAxis : FrameworkElement
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ChartAxis));

        /// <summary>The axis title.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
    }

    /// <summary>
    /// An axis of categories (the x values as text).
    /// </summary>
    public class CategoryAxis : ChartAxis
    {
    }

    /// <summary>
    /// An axis of numbers, with an optional fixed range.
    /// </summary>
    public class NumericalAxis : ChartAxis
    {
        /// <summary>The lowest value shown (null: from the data).</summary>
        public double? Minimum { get; set; }

        /// <summary>The highest value shown (null: from the data).</summary>
        public double? Maximum { get; set; }
    }
}
