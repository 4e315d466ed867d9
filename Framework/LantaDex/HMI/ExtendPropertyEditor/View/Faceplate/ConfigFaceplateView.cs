using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate;

namespace LantaDex.HMI.ExtendPropertyEditor.View.Faceplate
{
    /// <summary>
    /// The configuration of a panel template: a tab per list of slots, each with Add and Remove.
    /// Double-clicking a row that stands for an element raises SelectFaceplateElement.
    /// </summary>
    public class ConfigFaceplateView : Window
    {
        public ConfigFaceplateView(ConfigFaceplateViewModel viewModel)
        {
            ViewModel = viewModel;
            Title = "Panel";
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current == null ? null : Application.Current.MainWindow;
            var tabs = new TabControl();
            foreach (ConfigFaceplateListViewModel list in viewModel.Lists)
            {
                var grid = new DataGrid { ItemsSource = list.Items, CanUserAddRows = false };
                grid.MouseDoubleClick += (s, e) => OnSelectFaceplateElement(grid.SelectedItem);
                var add = new Button { Content = "Add", MinWidth = 75, Margin = new Thickness(4) };
                ConfigFaceplateListViewModel current = list;
                add.Click += (s, e) => { current.Add(); grid.Items.Refresh(); };
                var remove = new Button { Content = "Remove", MinWidth = 75, Margin = new Thickness(4) };
                remove.Click += (s, e) =>
                {
                    if (grid.SelectedItem != null)
                    {
                        current.Items.Remove(grid.SelectedItem);
                        grid.Items.Refresh();
                    }
                };
                var buttons = new StackPanel { Orientation = Orientation.Horizontal };
                buttons.Children.Add(add);
                buttons.Children.Add(remove);
                var panel = new DockPanel();
                DockPanel.SetDock(buttons, Dock.Top);
                panel.Children.Add(buttons);
                panel.Children.Add(grid);
                tabs.Items.Add(new TabItem { Header = list.Title, Content = panel });
            }
            Content = tabs;
        }

        public ConfigFaceplateViewModel ViewModel { get; private set; }

        /// <summary>
        /// Raised with the row (an IFaceplateElement) whose element is to be selected in the designer.
        /// </summary>
        public event EventHandler SelectFaceplateElement;

        private void OnSelectFaceplateElement(object row)
        {
            var handler = SelectFaceplateElement;
            if (handler != null && row is IFaceplateElement)
            {
                handler(row, EventArgs.Empty);
            }
        }
    }
}
