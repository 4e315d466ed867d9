using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DVStudio.Resources;
using DVStudio.ViewModel.AutoSave;
using SCADA.RTDB.Framework;
using System.Windows.Forms;
using System.IO;

namespace DVStudio.View.AutoSave
{
    /// <summary>
    ///     SetAutoSaveParam.xaml 的交互逻辑
    /// </summary>
    public partial class SetAutoSaveParam : Window
    {
        public SetAutoSaveParam()
        {
            this.InitializeComponent();
            isConfirmed = false;
            this._viewModel = SetAutoSaveParamViewModel.GetInstance();
            this.DataContext = this._viewModel;
        }

        private bool isConfirmed;

        private SetAutoSaveParamViewModel _viewModel;
        public SetAutoSaveParamViewModel ViewModel => _viewModel;

        private void CancelBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.isConfirmed = false;
            this.Close();
        }
        private void PathBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog
            {
                Description = Resource.SelectAutoSavePath,
                SelectedPath = _viewModel.AutoSaveAddress
            };

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var projectPath = ProjectManager.CreateInstance().ProjectPath;
                if (string.IsNullOrEmpty(projectPath)) return;
                if (folderBrowserDialog.SelectedPath.Length > Path.GetDirectoryName(projectPath).Length)
                {
                    return;
                }
                _viewModel.AutoSaveAddress = folderBrowserDialog.SelectedPath;
            }
        }

        private void YesBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            isConfirmed = true;
            this.Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!isConfirmed)
            {
                _viewModel.ReCover();
            }
            base.OnClosing(e);
        }
    }
}
