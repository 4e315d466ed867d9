using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DVStudio.ViewModel.Wizard;

namespace DVStudio.View.Wizard
{
    /// <summary>
    /// TemplateView.xaml 的交互逻辑
    /// </summary>
    /// Interaction logic for TemplateView.xaml
    public partial class TemplateView : Window
    {
        public TemplateView(TemplateViewModel viewModel)
        {
            InitializeComponent();

            // Insert code required on object creation below this point.
            Owner = Application.Current.MainWindow;
            this.DataContext = viewModel;
            this.Templatelbx.Focus();
        }

        private void ConfirmBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = (TemplateViewModel)this.DataContext;
            var image = (Image)sender;
            var window = new PreviewTemplate(viewModel.SelectItem, (int)image.Tag)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.ShowDialog();
        }

        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    var childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        public class PicItem
        {
            public string Name { get; set; }
            public string SourceUrl { get; set; }
        }
    }
}
