// Stand-in for Xceed.Wpf.Toolkit (DateTimePicker_HMI, DateTimeUpDown, DateTimeFormat): a text box holding a date and
// time, only the members the suite calls, written from its callers.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// How a date-time picker shows its value.
    /// </summary>
    public enum DateTimeFormat
    {
        FullDateTime,
        LongDate,
        Year_Month_Day,
        Custom
    }

    /// <summary>
    /// A text box showing a date and time in Format and CultureInfo; Value follows the text.
    /// </summary>
    public class DateTimePicker_HMI : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateTimePicker_HMI),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(DateTimeFormat), typeof(DateTimePicker_HMI),
            new PropertyMetadata(DateTimeFormat.FullDateTime, OnFormatChanged));
        public static readonly DependencyProperty CultureInfoProperty = DependencyProperty.Register("CultureInfo", typeof(CultureInfo), typeof(DateTimePicker_HMI),
            new PropertyMetadata(CultureInfo.CurrentCulture, OnFormatChanged));
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register("FormatString", typeof(string), typeof(DateTimePicker_HMI),
            new PropertyMetadata(null, OnFormatChanged));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(DateTimePicker_HMI));

        private bool syncing;

        /// <summary>
        /// The date and time shown, or null.
        /// </summary>
        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// How the value is shown.
        /// </summary>
        public DateTimeFormat Format
        {
            get { return (DateTimeFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        /// <summary>
        /// The pattern used when Format is Custom.
        /// </summary>
        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        /// <summary>
        /// The culture the value is shown and read in.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get { return (CultureInfo)GetValue(CultureInfoProperty); }
            set { SetValue(CultureInfoProperty, value); }
        }

        /// <summary>
        /// Raised when Value changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private string Pattern
        {
            get
            {
                DateTimeFormatInfo info = (CultureInfo ?? CultureInfo.CurrentCulture).DateTimeFormat;
                switch (Format)
                {
                    case DateTimeFormat.LongDate:
                        return info.LongDatePattern;
                    case DateTimeFormat.Year_Month_Day:
                        return "yyyy-MM-dd";
                    case DateTimeFormat.Custom:
                        return string.IsNullOrEmpty(FormatString) ? info.FullDateTimePattern : FormatString;
                    default:
                        return info.FullDateTimePattern;
                }
            }
        }

        private void ShowValue()
        {
            syncing = true;
            Text = Value.HasValue ? Value.Value.ToString(Pattern, CultureInfo ?? CultureInfo.CurrentCulture) : string.Empty;
            syncing = false;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimePicker_HMI picker = (DateTimePicker_HMI)d;
            if (!picker.syncing)
            {
                picker.ShowValue();
            }
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimePicker_HMI)d).ShowValue();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (syncing)
            {
                return;
            }
            DateTime value;
            syncing = true;
            if (DateTime.TryParse(Text, CultureInfo ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
            {
                Value = value;
            }
            else if (string.IsNullOrWhiteSpace(Text))
            {
                Value = null;
            }
            syncing = false;
        }
    }

    /// <summary>
    /// A date-time box with up/down spinning in the original; here the same text box as DateTimePicker_HMI.
    /// </summary>
    public class DateTimeUpDown : DateTimePicker_HMI
    {
    }
}
