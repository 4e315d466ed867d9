using System.Windows;
using System.Windows.Controls;
using DVStudio.ResourceStyle.ViewModel;

namespace DVStudio.ResourceStyle.View
{
    /// <summary>
    /// The fonts of the project's languages: a row per language, with Save.
    /// </summary>
    public class ResourceFontStyle : UserControl
    {
        public ResourceFontStyle(ResourceFontStyleViewModel viewModel)
        {
            DataContext = viewModel;
            var grid = new DataGrid { ItemsSource = viewModel.FontStyles, CanUserAddRows = false, CanUserDeleteRows = false };
            var save = new Button { Content = DVStudio.Resources.Resource.ButtonSave, MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Left };
            save.Click += (s, e) => viewModel.Save();
            var panel = new DockPanel();
            DockPanel.SetDock(save, Dock.Top);
            panel.Children.Add(save);
            panel.Children.Add(grid);
            Content = panel;
        }
    }
}
