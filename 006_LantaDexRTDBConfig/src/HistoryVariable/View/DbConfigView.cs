using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;

namespace LantaDex.RTDB.Config.HistoryVariable.View
{
    /// <summary>
    /// The database of the old history records: its connection and how records are kept, as the
    /// project holds them.
    /// </summary>
    public class DbConfigView : Window
    {
        public DbConfigView()
        {
            Title = "Database";
            Width = 520;
            SizeToContent = SizeToContent.Height;
            var viewModel = new DbConfigViewModel();
            var databaseView = new DataBaseConfigView();
            var databaseViewModel = new DataBaseConfigViewModel();
            databaseView.DataContext = databaseViewModel;
            viewModel.InitialConfigUI(databaseView, databaseViewModel);
            var settings = new DataBaseSettingView { DataContext = viewModel };
            var ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(4), IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => DialogResult = true;
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(databaseView);
            panel.Children.Add(settings);
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
