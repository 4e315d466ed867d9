/*
 * Panel for phone alarm send options. It only loads its XAML layout and adds no code-behind
 * behaviour.
 */
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.AlarmHandle.View.PhoneAlarm
{
    /// <summary>
    /// SendOptionView.xaml 的交互逻辑
    /// </summary>
    public partial class SendOptionView : UserControl
    {
        public SendOptionView()
        {
            InitializeComponent();
        }


    }
}
