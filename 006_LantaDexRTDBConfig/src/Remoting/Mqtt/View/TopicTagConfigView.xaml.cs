/*
 * WPF user control that displays a tag DataGrid and forwards its actions to a
 * TopicTagConfigViewModel. Assigning ViewModel makes it the DataContext and hands it the grid. The
 * routed Save command is enabled only while the view model reports changes. Close drops the view
 * model, which disables the command.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;
using DIAView.Common.Helpers;


namespace LantaDex.RTDB.Config.Remoting.Mqtt.View
{
    /// <summary>
    /// Interaction logic for TopicTagConfigView.xaml
    /// </summary>
    public partial class TopicTagConfigView : UserControl
    {
        private TopicTagConfigViewModel _viewModel;

        public TopicTagConfigViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                DataContext = value;
                _viewModel = value;
                // The view model keeps a direct reference to the grid, so this setter needs
                // InitializeComponent to have run first.
                _viewModel.TagDataGrid = Datagrid;
            }
        }

        public TopicTagConfigView()
        {
            InitializeComponent();
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(Datagrid, e);
        }

        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Datagrid.Focus();
        }

        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1 and the tenth shows 10.
            e.Row.Header = (e.Row.GetIndex() + 1);
        }

        private void TagConfiView_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        
        private void SaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null check keeps Save disabled before ViewModel is set and after Close.
            if (_viewModel != null && _viewModel.IsChanged)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The sender is passed as the command parameter, whereas Save passes null.
            _viewModel.SaveCommand.Execute(sender);
        }

        public void Save()
        {
            _viewModel.SaveCommand.Execute(null);
        }

        public void Refresh()
        {
            _viewModel.Refresh();
        }
        public void Close()
        {
            // Save and Refresh dereference _viewModel, so they need ViewModel assigned again after
            // this.
            _viewModel = null;
        }
    }
}
