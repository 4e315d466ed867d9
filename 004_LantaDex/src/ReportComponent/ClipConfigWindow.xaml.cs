
/*
 * Confirmation dialog for deleting a sub-report. It shows the name and lets the caller decide
 * whether OK is clickable.
 */
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// DeleteSubReportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteSubReportWindow : Window
    {
        public DeleteSubReportWindow(bool enable, string subReportName)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            TbSubReportName.Text = subReportName;
            // When enable is false the dialog can only be cancelled.
            BtnOK.IsEnabled = enable;
        }

        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window also closes it, so no Close call is needed
            // here.
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
