using System.Windows;
using System.Windows.Controls;
using PackageGenerator.ViewModel;

namespace PackageGenerator
{
    /// <summary>
    /// The packing window; its DataContext is the MainWindowViewModel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Language_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as MainWindowViewModel)?.LanguageSelectionChangedCommand.Execute(null);
        }
    }
}
