/*
 * Turns a double-click on the error list box into the view model's locate command.
 */
using System.Windows.Controls;
using System.Windows.Input;
using DVStudio.ViewModel;

namespace DVStudio.View
{
    /// <summary>
    ///     ErrorListView.xaml 的交互逻辑
    /// </summary>
    public partial class ErrorListView : UserControl
    {
        public ErrorListView()
        {
            InitializeComponent();
        }

        private void ListBox1_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            ErrorListViewModel errListViewModel = ListBox1.DataContext as ErrorListViewModel;
            // With any other data context, or none, the double-click is ignored.
            if (errListViewModel != null)
            {
                errListViewModel.LocateCommand.Execute(null);
            }
        }
    }
}
