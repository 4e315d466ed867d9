using System.Collections.Generic;
using System.IO;
using System.Windows;
using LantaDex.HMI.Core.Common;

namespace DVStudio.View
{
    /// <summary>
    /// WindowExport.xaml 的交互逻辑
    /// </summary>
    /// Interaction logic for WindowExport.xaml
    public partial class WindowExport
    {
        public WindowExport()
        {
            InitializeComponent();

            hmiUi.Initial(null);

            hmiUi.SetHeaderLabel(DVStudio.Resources.Resource.WindowsList, DVStudio.Resources.Resource.ExportWindowsList);
        }

        /// <summary>
        /// Export Path
        /// </summary>
        private void BtnExportPath(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) txtPath.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// Windows List
        /// </summary>
        public Dictionary<string, string> UIDict => hmiUi.StartUIDict;

        /// <summary>
        /// Folder Dictionary
        /// </summary>
        public string FolderDictionary => txtPath.Text;

        /// <summary>
        /// OK
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtPath.Text))
            {
                MessageBoxShow.Error(DVStudio.Resources.Resource.WindowsExportPathCannotBeNull);
                return;
            }

            if (!Directory.Exists(txtPath.Text))
            {
                MessageBoxShow.Error(DVStudio.Resources.Resource.WindowsExportPathNonExistent);
                return;
            }

            hmiUi.SetStartUI();

            DialogResult = true;
        }

        /// <summary>
        /// Cancel
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
