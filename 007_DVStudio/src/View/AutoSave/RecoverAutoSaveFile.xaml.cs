using System.Windows;
using System.Windows.Input;
using DVStudio.Resources;
using DVStudio.ViewModel.AutoSave;

namespace DVStudio.View.AutoSave
{
    /// <summary>
    ///     RecoverAutoSaveFile.xaml 的交互逻辑
    /// </summary>
    public partial class RecoverAutoSaveFile : Window
    {
        public RecoverAutoSaveFile()
        {
            InitializeComponent();

            _viewModel = new RecoverAutoSaveFileViewModel
                             {
                                 IsAutoFileChecked = true,
                                 IsOriginalFileChecked = false
                             };
            DataContext = _viewModel;
        }

        private RecoverAutoSaveFileViewModel _viewModel;
        public RecoverAutoSaveFileViewModel ViewModel => _viewModel;

        private void YesBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        private void AutoSavedFileChk_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.IsOriginalFileChecked = !(_viewModel.IsOriginalFileChecked);
        }

        private void OriginalFileChk_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.IsAutoFileChecked = !(_viewModel.IsAutoFileChecked);
        }
        private string saveTime;
        /// <summary>
        /// 显示备份文件保存时间
        /// </summary>
        public void ShowAutoSaveTime(System.DateTime dateTime)
        {
            _viewModel.AutoSaveInfo = Resource.LastSaveTime + dateTime;
        }

        /// <summary>
        /// 显示手动保存文件保存时间
        /// </summary>
        public void ShowManualSaveTime(System.DateTime dateTime)
        {
            _viewModel.ManualSaveInfo = Resource.LastSaveTime + dateTime;
        }
    }

}
