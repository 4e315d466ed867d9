using System;
using System.Threading;
using System.Windows;
using PackageGenerator.ViewModel;

namespace PackageGenerator.ViewModel.View
{
    /// <summary>
    /// Shows the packing progress while the view model packs on a worker thread; the view model
    /// closes it when done.
    /// </summary>
    public partial class PackingProgressView : Window
    {
        private readonly PackingProgressViewModel viewModel;

        public PackingProgressView(PackingProgressViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            viewModel.OwnerWindow = this;
            DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(viewModel.StartCreateSetup);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            viewModel.DisposeTimer();
        }
    }
}
