/*
 * Code-behind for a window that only loads its XAML layout; its Loaded handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace DIAViewUpdate
{
    /// <summary>
    /// Info.xaml 的交互逻辑
    /// </summary>
    public partial class Info : Window
    {
        public Info()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
