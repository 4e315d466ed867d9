using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.IOC.BB.Resources;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Picks a database access and one of its columns; CurrentValue is the cell text that reads
    /// that column, #GetDataAccess("access,column").
    /// </summary>
    public class DataAccessWindows : Window
    {
        private readonly DiaViewMainControl control;
        private readonly ComboBox accesses = new ComboBox { Margin = new Thickness(8), MinWidth = 200 };
        private readonly ListBox columns = new ListBox { Margin = new Thickness(8), Height = 200 };

        public DataAccessWindows(DiaViewMainControl control)
        {
            this.control = control;
            Title = Resource.IOC_BB_Ribbon_DataAccess;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            accesses.ItemsSource = control.GetDataAccessNames();
            accesses.SelectionChanged += (s, e) =>
                columns.ItemsSource = accesses.SelectedItem != null ? control.GetColumnNamesForTable(accesses.SelectedItem.ToString()) : null;
            Button ok = new Button { Content = Resource.IOC_BB_OK, Width = 70, Margin = new Thickness(4), IsDefault = true };
            Button cancel = new Button { Content = Resource.IOC_BB_Cancel, Width = 70, Margin = new Thickness(4), IsCancel = true };
            ok.Click += (s, e) =>
            {
                if (accesses.SelectedItem != null && columns.SelectedItem != null)
                {
                    CurrentValue = "#GetDataAccess(\"" + accesses.SelectedItem + "," + columns.SelectedItem + "\")";
                    DialogResult = true;
                }
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(accesses);
            panel.Children.Add(columns);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>The cell text chosen.</summary>
        public string CurrentValue { get; private set; }
    }

    /// <summary>
    /// Picks one of the functions the formula engine computes; FunctionName is the one chosen.
    /// </summary>
    public class LantaDexCommonFunction : Window
    {
        private readonly ListBox functions = new ListBox { Margin = new Thickness(8), Height = 260, MinWidth = 200 };

        public LantaDexCommonFunction(DiaViewMainControl control)
        {
            Title = Resource.IOC_BB_Functions;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current != null ? Application.Current.MainWindow : null;
            IEnumerable<string> names = control.ActiveGrid != null
                ? control.ActiveGrid.Model.FormulaEngine.LibraryFunctions.Keys.OfType<string>().OrderBy(n => n)
                : Enumerable.Empty<string>();
            functions.ItemsSource = names.ToList();
            Button ok = new Button { Content = Resource.IOC_BB_OK, Width = 70, Margin = new Thickness(4), IsDefault = true };
            Button cancel = new Button { Content = Resource.IOC_BB_Cancel, Width = 70, Margin = new Thickness(4), IsCancel = true };
            ok.Click += (s, e) =>
            {
                if (functions.SelectedItem != null)
                {
                    FunctionName = functions.SelectedItem.ToString();
                    DialogResult = true;
                }
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(functions);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>The function chosen.</summary>
        public string FunctionName { get; private set; }
    }
}
