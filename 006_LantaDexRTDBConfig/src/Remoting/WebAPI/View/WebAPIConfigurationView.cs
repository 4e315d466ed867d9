using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.WebApi;

namespace LantaDex.RTDB.Config.Remoting.WebAPI.View
{
    /// <summary>
    /// The web API page of the third-party services: whether it runs, its address, port and data
    /// format, written to the project's "WebAPI" applet by Save.
    /// </summary>
    public class WebAPIConfigurationView : UserControl
    {
        private readonly Project _project;

        public WebAPIConfigurationView(WebAPIConfigViewModel viewModel, Project project)
        {
            _project = project;
            DataContext = viewModel;
            var panel = new StackPanel { Margin = new Thickness(8) };
            var use = new CheckBox { Content = Resource.Enable, Margin = new Thickness(2) };
            use.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding("IsUse"));
            panel.Children.Add(use);
            panel.Children.Add(Labelled(Resource.Address, "ServerAddress"));
            panel.Children.Add(Labelled(Resource.Port, "Port"));
            var format = new ComboBox { Margin = new Thickness(2) };
            format.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DataFormatItems"));
            format.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("CurrentSeleted"));
            panel.Children.Add(format);
            var save = new Button { Content = Resource.Save, MinWidth = 75, Margin = new Thickness(2), HorizontalAlignment = HorizontalAlignment.Left };
            save.Click += (s, e) => Save();
            panel.Children.Add(save);
            Content = panel;
        }

        /// <summary>
        /// Reads the settings of the project again.
        /// </summary>
        public void RefreshData()
        {
            DataContext = new WebAPIConfigViewModel(_project);
        }

        private void Save()
        {
            var viewModel = DataContext as WebAPIConfigViewModel;
            if (!_project.ServerApplets.ContainsKey("WebAPI"))
            {
                _project.AddApplet("WebAPI", "", false, false, false);
            }
            var applet = _project.ServerApplets["WebAPI"] as WebApiApplet;
            if (viewModel == null || applet == null)
            {
                return;
            }
            var config = applet.WebApiConfiguration.WebApiAppletConfig;
            config.IsUse = viewModel.IsUse;
            config.Ip = viewModel.ServerAddress;
            config.Port = viewModel.Port;
            config.Formatter = viewModel.CurrentSeleted;
            applet.OnSave();
        }

        private static FrameworkElement Labelled(string label, string path)
        {
            var row = new DockPanel { Margin = new Thickness(2) };
            var text = new TextBlock { Text = label, Width = 80 };
            row.Children.Add(text);
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(path));
            row.Children.Add(box);
            return row;
        }
    }
}
