using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Language.ViewModel;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Language.View
{
    /// <summary>
    /// Chooses the project's languages: the cultures used (moved between two lists), the default culture and
    /// the designer's and runtime's cultures. OK saves them.
    /// </summary>
    public class ResourceConfigView : Window
    {
        private readonly ResourceConfigViewModel _viewModel;
        private readonly ListBox _nonSelected = new ListBox { DisplayMemberPath = "EnglishName", Width = 220, Height = 260 };
        private readonly ListBox _selected = new ListBox { DisplayMemberPath = "EnglishName", Width = 220, Height = 260 };

        /// <summary>
        /// Shows the languages of the view model.
        /// </summary>
        public ResourceConfigView(ResourceConfigViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            Title = Resource.Language;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _nonSelected.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("NonSelectedCultureInfos"));
            _selected.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SelectedCultureInfos"));
            _selected.SelectionChanged += (sender, e) =>
                _viewModel.CanDelete = _selected.SelectedItem != null && !Equals(_selected.SelectedItem, _viewModel.DefaultCulture);

            var add = new Button { Content = ">", MinWidth = 40, Margin = new Thickness(5) };
            add.Click += (sender, e) =>
            {
                var culture = _nonSelected.SelectedItem as CultureInfo;
                if (culture != null) _viewModel.AddCulture(culture);
            };
            var remove = new Button { Content = "<", MinWidth = 40, Margin = new Thickness(5) };
            remove.SetBinding(IsEnabledProperty, new Binding("CanDelete"));
            remove.Click += (sender, e) =>
            {
                var culture = _selected.SelectedItem as CultureInfo;
                if (culture != null) _viewModel.DelCulture(culture);
            };
            var moveButtons = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            moveButtons.Children.Add(add);
            moveButtons.Children.Add(remove);
            var lists = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(5) };
            lists.Children.Add(_nonSelected);
            lists.Children.Add(moveButtons);
            lists.Children.Add(_selected);

            var grid = new Grid { Margin = new Thickness(5) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            AddCombo(grid, 0, Resource.DefaultLanguage, "DefaultCultureList", "DefaultCulture");
            AddCombo(grid, 1, Resource.DesignerLanguage, "SelectedCultureInfos", "DevCulture");
            AddCombo(grid, 2, Resource.RuntimeLanguage, "SelectedCultureInfos", "RunCulture");

            var ok = new Button { Content = Resource.OK, MinWidth = 75, Margin = new Thickness(0, 0, 5, 0), IsDefault = true };
            ok.Click += (sender, e) =>
            {
                _viewModel.Save(Dispatcher);
                DialogResult = true;
            };
            var cancel = new Button { Content = Resource.Cancel, MinWidth = 75, IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(5) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            var panel = new StackPanel();
            panel.Children.Add(lists);
            panel.Children.Add(grid);
            panel.Children.Add(buttons);
            Content = panel;
        }

        private static void AddCombo(Grid grid, int row, string label, string itemsPath, string selectedPath)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(0, 0, 5, 5), VerticalAlignment = VerticalAlignment.Center };
            var combo = new ComboBox { DisplayMemberPath = "EnglishName", Margin = new Thickness(0, 0, 0, 5) };
            combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(itemsPath));
            combo.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(selectedPath) { Mode = BindingMode.TwoWay });
            Grid.SetRow(text, row);
            Grid.SetRow(combo, row);
            Grid.SetColumn(combo, 1);
            grid.Children.Add(text);
            grid.Children.Add(combo);
        }
    }
}
