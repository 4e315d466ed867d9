/*
 * WPF user control whose layout and behavior come from its XAML markup.
 */
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.HistoryVariable.View
{
    /// <summary>
    /// DataBaseSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class DataBaseSettingView : UserControl
    {
        public DataBaseSettingView()
        {
            // Builds the markup's content; its named elements stay null until this call.
            InitializeComponent();
        }
    }
}
