using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate;

namespace LantaDex.HMI.ExtendPropertyEditor.View.Faceplate
{
    /// <summary>
    /// Picks the panel templates to export and the folder; Export hands them to the view model.
    /// </summary>
    public class ExportFaceplateView : Window
    {
        public ExportFaceplateView()
        {
            ViewModel = new ExportFaceplateViewModel();
            Title = "Export panels";
            Width = 450;
            Height = 350;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var list = new ListBox { ItemsSource = ViewModel.Files };
            var template = new DataTemplate();
            var check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(ContentControl.ContentProperty, new Binding("Name"));
            check.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding("IsChecked"));
            template.VisualTree = check;
            list.ItemTemplate = template;
            var folder = new TextBox { Margin = new Thickness(4) };
            folder.SetBinding(TextBox.TextProperty, new Binding("SaveDirectory") { Source = ViewModel });
            var export = new Button { Content = "Export", MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            export.Click += (s, e) =>
            {
                if (!string.IsNullOrEmpty(ViewModel.SaveDirectory) && System.IO.Directory.Exists(ViewModel.SaveDirectory))
                {
                    ViewModel.DoExport();
                    Close();
                }
            };
            var panel = new DockPanel();
            DockPanel.SetDock(export, Dock.Bottom);
            DockPanel.SetDock(folder, Dock.Bottom);
            panel.Children.Add(export);
            panel.Children.Add(folder);
            panel.Children.Add(list);
            Content = panel;
        }

        public ExportFaceplateViewModel ViewModel { get; private set; }
    }

    /// <summary>
    /// The property dialog of a panel template; IsChanged when a value was edited and OK pressed.
    /// </summary>
    public class HMIPropertyView : Window
    {
        public HMIPropertyView(HMIPropertyViewModel viewModel)
        {
            Title = "Properties";
            Width = 400;
            Height = 500;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var grid = new DiaView.PropertyGrid.PropertyGrid { SelectedObject = viewModel.Property };
            bool edited = false;
            grid.PropertyValueChanged += (s, e) => edited = true;
            var ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) =>
            {
                IsChanged = edited;
                DialogResult = true;
            };
            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(grid);
            Content = panel;
        }

        public bool IsChanged { get; private set; }
    }
}
