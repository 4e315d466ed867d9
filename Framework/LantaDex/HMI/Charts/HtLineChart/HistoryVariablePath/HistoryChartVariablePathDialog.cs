using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Core.HMI.Core.CustomType;

namespace LantaDex.HMI.Charts.HtLineChart.HistoryVariablePath
{
    /// <summary>
    /// Chooses the history variable of a trend series: typed, or picked from the offered paths.
    /// </summary>
    public class HistoryChartVariablePathDialog : Window
    {
        private readonly TextBox _text = new TextBox { Margin = new Thickness(5) };

        /// <summary>
        /// Opens on the given expression, with no paths offered.
        /// </summary>
        public HistoryChartVariablePathDialog(HMIVarExpression expression)
            : this(expression, new List<WebPath>())
        {
        }

        /// <summary>
        /// Opens on the given expression, offering the given paths.
        /// </summary>
        public HistoryChartVariablePathDialog(HMIVarExpression expression, List<WebPath> paths)
        {
            Expression = expression;
            Title = "History variable";
            Width = 420;
            Height = 360;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _text.Text = expression != null ? expression.Expression : string.Empty;

            var list = new ListBox { Margin = new Thickness(5), ItemsSource = paths };
            list.SelectionChanged += (sender, e) =>
            {
                if (list.SelectedItem != null)
                {
                    _text.Text = list.SelectedItem.ToString();
                }
            };
            var ok = new Button { Content = "OK", Width = 75, Margin = new Thickness(5), IsDefault = true };
            ok.Click += (sender, e) =>
            {
                Expression = new HMIVarExpression(_text.Text.Trim());
                DialogResult = true;
            };
            var cancel = new Button { Content = "Cancel", Width = 75, Margin = new Thickness(5), IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel.SetDock(_text, Dock.Top);
            panel.Children.Add(buttons);
            panel.Children.Add(_text);
            panel.Children.Add(list);
            Content = panel;
        }

        /// <summary>
        /// The expression chosen (the one given until OK).
        /// </summary>
        public HMIVarExpression Expression { get; private set; }
    }
}
