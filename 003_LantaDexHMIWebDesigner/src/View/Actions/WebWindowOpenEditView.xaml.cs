using System.Windows;
using System.Windows.Input;

namespace LantaDex.HMI.WebDesigner.View.Actions
{
    /// <summary>
    /// WebWindowOpenEditView.xaml 的交互逻辑
    /// </summary>
    public partial class WebWindowOpenEditView : Window
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nameDict"></param>
        public WebWindowOpenEditView(string nameDict)
        {
            //初始化窗口样式
            InitializeComponent();
            // The comma-separated names become the preselected list, and their paths are resolved
            // only on save.
            WindowSelection.Initial(nameDict);
        }

        /// <summary>
        /// Yes after saving and Cancel after cancelling. Closing by the title bar leaves the
        /// default, None.
        /// </summary>
        public MessageBoxResult WindowResult { get; set; }
        /// <summary>
        /// 保存命令响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SaveCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // SetStartUI must run before Close so that StartUIDict holds the final list order.
            WindowSelection.SetStartUI();
            WindowResult = MessageBoxResult.Yes;
            Close();
        }


        /// <summary>
        /// 取消命令响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CancelCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WindowResult= MessageBoxResult.Cancel;
            Close();
        }
    }
}
