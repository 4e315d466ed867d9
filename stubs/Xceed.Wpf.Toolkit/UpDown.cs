// Stand-in for Xceed.Wpf.Toolkit (IntegerUpDown, DoubleUpDown): a text box holding a number, only the
// members the suite calls, written from its callers.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A text box whose text is a number between Minimum and Maximum; Value follows the text.
    /// </summary>
    public class NumericUpDown<T> : TextBox where T : struct, IComparable<T>
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?), typeof(NumericUpDown<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(T?), typeof(NumericUpDown<T>));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(T?), typeof(NumericUpDown<T>));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(NumericUpDown<T>));

        private bool syncing;

        /// <summary>
        /// The number shown, or null when the text is empty or not a number.
        /// </summary>
        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// The smallest value allowed.
        /// </summary>
        public T? Minimum
        {
            get { return (T?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// The largest value allowed.
        /// </summary>
        public T? Maximum
        {
            get { return (T?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Raised when Value changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            NumericUpDown<T> upDown = (NumericUpDown<T>)d;
            if (baseValue == null)
            {
                return null;
            }
            T value = (T)baseValue;
            if (upDown.Minimum.HasValue && value.CompareTo(upDown.Minimum.Value) < 0)
            {
                return upDown.Minimum.Value;
            }
            if (upDown.Maximum.HasValue && value.CompareTo(upDown.Maximum.Value) > 0)
            {
                return upDown.Maximum.Value;
            }
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown<T> upDown = (NumericUpDown<T>)d;
            if (!upDown.syncing)
            {
                upDown.syncing = true;
                upDown.Text = e.NewValue == null ? string.Empty : Convert.ToString(e.NewValue, CultureInfo.CurrentCulture);
                upDown.syncing = false;
            }
            upDown.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (syncing)
            {
                return;
            }
            syncing = true;
            try
            {
                Value = (T)Convert.ChangeType(Text, typeof(T), CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                Value = null;
            }
            syncing = false;
        }
    }

    /// <summary>
    /// An up-down box for whole numbers.
    /// </summary>
    public class IntegerUpDown : NumericUpDown<int>
    {
    }

    /// <summary>
    /// An up-down box for real numbers.
    /// </summary>
    public class DoubleUpDown : NumericUpDown<double>
    {
    }
}
