using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.Resources;
using Xceed.Wpf.Toolkit;

namespace LantaDex.RTDB.Config.HistGroupsStorage.View.ExpressionConfig
{
    /// <summary>
    /// The condition of expression-triggered history records: the expression (edited in the expression
    /// editor or cleared) and, for the periodic kinds, the interval in seconds.
    /// </summary>
    public class Express : UserControl
    {
        /// <summary>
        /// Creates the panel.
        /// </summary>
        public Express()
        {
            var expression = new TextBox { IsReadOnly = true, MinWidth = 200, Margin = new Thickness(0, 0, 4, 0) };
            expression.SetBinding(TextBox.TextProperty, new Binding("Expression"));
            var edit = new Button { Content = "...", MinWidth = 30, Margin = new Thickness(0, 0, 4, 0) };
            edit.Click += (sender, e) => (DataContext as HistConditionsConfigViewModel)?.OpenExpressionEditView(Window.GetWindow(this));
            var clear = new Button { Content = "X", MinWidth = 30 };
            clear.Click += (sender, e) => (DataContext as HistConditionsConfigViewModel)?.ClearExpression();
            var expressionRow = new DockPanel { Margin = new Thickness(2) };
            DockPanel.SetDock(clear, Dock.Right);
            DockPanel.SetDock(edit, Dock.Right);
            expressionRow.Children.Add(clear);
            expressionRow.Children.Add(edit);
            expressionRow.Children.Add(expression);

            IntervalUpDown = new IntegerUpDown { Minimum = 1 };
            IntervalUpDown.SetBinding(IntegerUpDown.ValueProperty, new Binding("Interval") { Mode = BindingMode.TwoWay });
            var intervalRow = new DockPanel { Margin = new Thickness(2) };
            var label = new TextBlock { Text = Resource.IntervalSeconds, Width = 110, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(label, Dock.Left);
            intervalRow.Children.Add(label);
            intervalRow.Children.Add(IntervalUpDown);

            var panel = new StackPanel();
            panel.Children.Add(expressionRow);
            panel.Children.Add(intervalRow);
            Content = new GroupBox { Header = Resource.Expression, Content = panel, Margin = new Thickness(0, 4, 0, 0) };
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The interval box (enabled only for the periodic kinds).
        /// </summary>
        public IntegerUpDown IntervalUpDown { get; }
    }
}
