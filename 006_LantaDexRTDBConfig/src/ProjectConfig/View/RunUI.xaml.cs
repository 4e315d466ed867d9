/*
 * Runtime-settings panel for the active project: on load it copies each standard check box,
 * chkStopFileOperator and the two image paths from a ProjectConfigViewModel into the controls and
 * hooks events that write every later change back. The auto-run box is enabled only when the
 * active project is the one currently open. Image paths are filled by a picker dialog or cleared
 * by links, and the TextChanged handlers pass either change on to the view model.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Common;

namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    /// <summary>
    /// 运行参数配置
    /// </summary>
    public partial class RunUI : UserControl, IDisposable
    {
        public RunUI()
        {
            InitializeComponent();

            string acviePath = SCADA.RTDB.Framework.ScadaServer.GetActiveProjectPath(true, true);
            string curFile = SCADA.RTDB.Framework.ScadaServer.GetInstance(true).Project.ProjectFile;
            // CompareOrdinal is case-sensitive, so paths that differ only in letter case still
            // disable auto-run, as does an empty or null active path.
            if (string.IsNullOrEmpty(acviePath) || string.CompareOrdinal(acviePath, curFile) != 0)
            {
                cbxAutoRun.IsEnabled = false;
            }
            else
            {
                cbxAutoRun.IsEnabled = true;
            }
        }

        // 保存图片资源的目录，位于工程目录下的Image文件夹中
        private static readonly string ImageDirPath = Path.Combine(CommonInstance.Project.GetProjectDirectory(), "Image");

        public void Dispose()
        {
            // Dropping the view model reference lets the control stop showing and editing the
            // project's settings.
            DataContext = null;
        }

        private void FibAll_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked raises Checked or Unchecked, so handlers attached in
            // RunUI_OnLoaded also run for these four boxes.
            if (FibAll.IsChecked == true)
            {
                FibExit.IsChecked = true;
                FibF11.IsChecked = true;
                FibStartMenu.IsChecked = true;
                FibSwitchAllWindow.IsChecked = true;
            }
            else
            {
                FibExit.IsChecked = false;
                FibF11.IsChecked = false;
                FibStartMenu.IsChecked = false;
                FibSwitchAllWindow.IsChecked = false;
            }
        }

        private void Screen_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void RunUI_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The check boxes (chkStopFileOperator too) and image paths show the project's settings and
            // write back to them.
            var viewModel = DataContext as ViewModel.ProjectConfigViewModel;
            // Without a ProjectConfigViewModel nothing is filled or hooked, and the controls keep
            // their XAML defaults.
            if (viewModel == null) return;
            foreach (var box in gdStandardSet.Children.OfType<CheckBox>().Concat(new[] { chkStopFileOperator }))
            {
                bool value;
                // Options are keyed by the box's Name; a missing key leaves the box unchecked.
                box.IsChecked = viewModel.RunUiOptions.TryGetValue(box.Name, out value) && value;
                box.Checked += (s, args) => viewModel.RunUiOptions[box.Name] = true;
                box.Unchecked += (s, args) => viewModel.RunUiOptions[box.Name] = false;
            }
            LoadingImage.Text = viewModel.LoadingImagePath;
            RuntimeImage.Text = viewModel.RuntimeImagePath;
            // Links and the picker only set Text, so these handlers are what carry their changes
            // to the view model.
            LoadingImage.TextChanged += (s, args) => viewModel.LoadingImagePath = LoadingImage.Text;
            RuntimeImage.TextChanged += (s, args) => viewModel.RuntimeImagePath = RuntimeImage.Text;
        }

        private void LoadingImagePath_Click(object sender, RoutedEventArgs e)
        {
            LoadingImage.Text = OpenImageSelector(LoadingImage.Text, false);
        }

        private void RuntimeImagePath_Click(object sender, RoutedEventArgs e)
        {
            RuntimeImage.Text = OpenImageSelector(RuntimeImage.Text, true);
        }

        public string OpenImageSelector(string imagepath, bool isNeedIco)
        {
            var result = imagepath;

            var nDialog = new DIAView.Common.Helpers.ImageSelector.UrlImageEditorDialog(imagepath, true, false, true)
            {
                Owner = Application.Current.MainWindow,
                IsNeedIco = isNeedIco
            };
            nDialog.ClearConvertToResButtonClick();
            // Cancelling, or confirming with an empty Url, returns the path passed in unchanged.
            if (nDialog.ShowDialog() == true)
            {
                if (!string.IsNullOrEmpty(nDialog.Url))
                {
                    // Only the file name is kept: a Url of C:\img\logo.png is stored as logo.png.
                    result = Path.GetFileName(nDialog.Url);
                }
            }
            return result;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            LoadingImage.Text = string.Empty;
        }

        private void Hyperlink_Click_1(object sender, RoutedEventArgs e)
        {
            RuntimeImage.Text = string.Empty;
        }
    }
}
