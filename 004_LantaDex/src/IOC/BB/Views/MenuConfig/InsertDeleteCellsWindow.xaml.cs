/*
 * A dialog that asks whether to act on an entire row or an entire column. The caller reads
 * RowColumn after ShowDialog returns true.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.IOC.BB.ViewModel.MenuConfig;

namespace LantaDex.IOC.BB.Views.MenuConfig
{
    /// <summary>
    /// InsertDeleteCellsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InsertDeleteCellsWindow : Window
    {
        public InsertDeleteCellsWindow(string title)
        {
            InitializeComponent();
            // The window is owned by the application's main window so it stays above it.
            this.Owner = System.Windows.Application.Current.MainWindow;
            this.Title = title;
        }

        public RowColumnEnum RowColumn { get; set; }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            if (EntireRow.IsChecked == true)
            {
                RowColumn = RowColumnEnum.EntireRow;
            }
            else if (EntireColumn.IsChecked == true)
            {
                RowColumn = RowColumnEnum.EntireColumn;
            }
            else
            {
                // When neither option is checked, the choice falls back to EntireRow.
                this.RowColumn = RowColumnEnum.EntireRow;
            }

            this.DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves RowColumn at whatever value it held before.
            this.DialogResult = false;
            Close();
        }
    }
}
