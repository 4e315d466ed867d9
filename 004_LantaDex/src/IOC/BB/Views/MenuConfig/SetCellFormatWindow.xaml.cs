/*
 * A cell-format dialog bound to a SetCellFormatViewModel. It shows the Spanel options only for the
 * date-time format, both when it is built from the view model's current CellFormat and whenever
 * the list selection changes. OK and Cancel only set DialogResult, so the caller reads the edited
 * view model after the dialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.IOC.BB.Model.MenuConfig;
using LantaDex.IOC.BB.ViewModel.MenuConfig;

namespace LantaDex.IOC.BB.Views.MenuConfig
{
    /// <summary>
    /// SetCellFormatWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SetCellFormatWindow : Window
    {
        private SetCellFormatViewModel _viewModel;

        public SetCellFormatWindow(SetCellFormatViewModel viewModel)
        {
            InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            _viewModel = viewModel;
            this.DataContext = _viewModel;

            UpdateVisible(_viewModel.CellFormat);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Close();
        }

        private void FormatType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            object obj = ((ListBox)sender).SelectedValue;
            // SelectedValue is null when the selection is cleared, and then no visibility change
            // is made.
            if (obj == null) return;

            CellFormatEnum format = (CellFormatEnum)obj;
            UpdateVisible(format);
        }

        private void UpdateVisible(CellFormatEnum enumValue)
        {
            switch (enumValue)
            {
                case CellFormatEnum.GeneralType:
                    // Hidden keeps the panel's layout space, so the window does not resize when
                    // the format changes.
                    Spanel.Visibility = Visibility.Hidden;
                    break;
                case CellFormatEnum.DateTimeType:
                    Spanel.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
