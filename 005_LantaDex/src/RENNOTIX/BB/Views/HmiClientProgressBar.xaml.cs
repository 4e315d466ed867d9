/*
 * Progress window that binds its progress bar to the given view model and places itself flush with
 * the right edge of the work area.
 */
using LantaDex.RENNOTIX.BB.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RENNOTIX.BB.Views
{
    /// <summary>
    /// HmiClientProgressBar.xaml 的交互逻辑
    /// </summary>
    public partial class HmiClientProgressBar : Window
    {
        internal HmiClientProgressBar(ProgressBarViewModel viewModel)
        {
            InitializeComponent();
            PbStatus.DataContext = viewModel;
            Left = SystemParameters.WorkArea.Width - Width;
        }
    }
}
