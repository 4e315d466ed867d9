/*
 * Startup window whose code-behind only loads its XAML-defined content.
 */
using System.Windows;

namespace DVStudio
{
    /// <summary>
    /// StartWindow.xaml 的交互逻辑
    /// </summary>
    public partial class StartWindow : Window
    {
        public StartWindow()
        {
            InitializeComponent();
        }
    }
}
