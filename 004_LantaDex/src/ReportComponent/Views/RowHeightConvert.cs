/*
 * Turns the ToolBarCommands view model into a row height: a single star share when interval units
 * or rulers are shown, and zero height otherwise or when the value is null or of another type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent.Views
{
    public class RowHeightConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return new GridLength(0);
            }

            var viewModel = value as ToolBarCommands;
            if (viewModel == null)
            {
                return new GridLength(0);
            }

            if (!viewModel.IsShowIntervalUnits && !viewModel.IsShowRulers)
            {
                return new GridLength(0);
            }

            return new GridLength(1, GridUnitType.Star);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion runs one way only.
            throw new NotSupportedException();
        }
    }
}
