using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;

namespace LantaDex.RTDB.DatabaseUI.GeneralConfig.View
{
    /// <summary>
    /// The state of a connection test: running (with a tick count) or over.
    /// </summary>
    public class ConnectionTestData : EventArgs
    {
        public bool IsConnection { get; set; }

        public int TimerIndex { get; set; }

        /// <summary>
        /// The outcome of a finished test: null when it connected, else the reason.
        /// </summary>
        public string Error { get; set; }
    }

    /// <summary>
    /// The panel the settings of a database connection are edited in: the kind of server, then its settings,
    /// and a connection test.
    /// </summary>
    public class DataBaseConfigView : UserControl, IDisposable
    {
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private int _ticks;

        public DataBaseConfigView()
        {
            DataBaseConfigViewModel = new DataBaseConfigViewModel();
            DataContext = DataBaseConfigViewModel;
            _timer.Tick += (s, e) => OnConnectingTest?.Invoke(this, new ConnectionTestData { IsConnection = true, TimerIndex = ++_ticks });
            Content = BuildContent();
        }

        public DataBaseConfigViewModel DataBaseConfigViewModel { get; }

        /// <summary>
        /// The settings of each kind of server.
        /// </summary>
        public Dictionary<DatabaseType, ViewModelBase> ViewModelBaseDic
        {
            get { return DataBaseConfigViewModel.ViewModels; }
        }

        /// <summary>
        /// Raised each second of a connection test, and at its end (IsConnection false).
        /// </summary>
        public event EventHandler<ConnectionTestData> OnConnectingTest;

        /// <summary>
        /// The window the panel is shown in.
        /// </summary>
        public DisplayWindow DisplayWindow { get; private set; }

        public void SetConfigWindowsStyle(DisplayWindow window)
        {
            DisplayWindow = window;
        }

        public void SetSelectableDbType(params string[] names)
        {
            DataBaseConfigViewModel.SetSelectableDbType(names);
        }

        /// <summary>
        /// True when the settings may be kept; else tells the user what is missing.
        /// </summary>
        public bool ExcuteConfirmTabItemProjectCongfig()
        {
            if (DataBaseConfigViewModel.Validate())
            {
                return true;
            }
            MessageBox.Show(Window.GetWindow(this), "The database settings are incomplete.");
            return false;
        }

        /// <summary>
        /// Tries to open a connection with the chosen settings.
        /// </summary>
        public void TestConnection()
        {
            var vm = DataBaseConfigViewModel.CurrentViewModel;
            if (vm == null)
            {
                return;
            }
            string provider = vm.ProviderNameString, connectionString = vm.ConnectionString;
            _ticks = 0;
            _timer.Start();
            Task.Run(() =>
            {
                string error = null;
                try
                {
                    using (var connection = DbProviderFactories.GetFactory(provider).CreateConnection())
                    {
                        connection.ConnectionString = connectionString;
                        connection.Open();
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    _timer.Stop();
                    OnConnectingTest?.Invoke(this, new ConnectionTestData { IsConnection = false, Error = error });
                    MessageBox.Show(Window.GetWindow(this), error ?? "Connected.");
                }));
            });
        }

        private UIElement BuildContent()
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            var types = new ComboBox { Margin = new Thickness(2), DisplayMemberPath = "Value", SelectedValuePath = "Key" };
            types.ItemsSource = SelectableItems();
            types.SetBinding(Selector.SelectedValueProperty, new Binding("CurrentDbType") { Mode = BindingMode.TwoWay });
            DataBaseConfigViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "SelectableTypes")
                {
                    types.ItemsSource = SelectableItems();
                }
            };
            panel.Children.Add(types);
            foreach (var field in new[] { "DataSource", "DatabaseName", "UserName", "Password", "Port", "ConnectionTimeout" })
            {
                var row = new DockPanel { Margin = new Thickness(2) };
                var label = new TextBlock { Text = field, Width = 140 };
                DockPanel.SetDock(label, Dock.Left);
                row.Children.Add(label);
                var box = new TextBox();
                box.SetBinding(TextBox.TextProperty, new Binding("CurrentViewModel." + field) { Mode = BindingMode.TwoWay });
                row.Children.Add(box);
                panel.Children.Add(row);
            }
            var windows = new CheckBox { Content = "IsWindowsAuthentication", Margin = new Thickness(2) };
            windows.SetBinding(ToggleButton.IsCheckedProperty, new Binding("CurrentViewModel.IsWindowsAuthentication") { Mode = BindingMode.TwoWay });
            panel.Children.Add(windows);
            var test = new Button { Content = "Test", Margin = new Thickness(2), HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
            test.Click += (s, e) => TestConnection();
            panel.Children.Add(test);
            return panel;
        }

        private List<KeyValuePair<DatabaseType, string>> SelectableItems()
        {
            var items = new List<KeyValuePair<DatabaseType, string>>();
            foreach (var type in DataBaseConfigViewModel.SelectableTypes)
            {
                items.Add(new KeyValuePair<DatabaseType, string>(type, DataBaseConfigViewModel.GetBaseViewModelIndex(type).DisplayName));
            }
            return items;
        }

        public void Dispose()
        {
            _timer.Stop();
            OnConnectingTest = null;
        }
    }
}
