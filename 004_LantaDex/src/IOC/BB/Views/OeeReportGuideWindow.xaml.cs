using System.Windows;
using LantaDex.IOC.BB.ViewModel;

namespace LantaDex.IOC.BB.Views
{
    /// <summary>
    /// The OEE report wizard: three pages bound to an OeeReportGuideWindowViewModel, whose OK and
    /// Cancel commands close the window with its dialog result.
    /// </summary>
    public partial class OeeReportGuideWindow : Window
    {
        public OeeReportGuideWindow(OeeReportGuideWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
