/*
 * Export dialog where the user picks windows and a target folder. The embedded hmiUi control
 * supplies the window selection, and a folder browser fills the path box. OK checks the path
 * before calling hmiUi.SetStartUI and ending with a true result. Callers then read UIDict and
 * FolderDictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using LantaDex.HMI.Core.Common;
using DVStudio.Resources;

namespace DVStudio.View
{
    /// <summary>
    /// 画面包选择界面
    /// </summary>
    public partial class WebWindowExport
    {
        public WebWindowExport()
        {
            this.InitializeComponent();
            hmiUi.Initial(null);
            hmiUi.SetHeaderLabel(Resource.WindowsList, Resource.ExportWindowsList);
        }

        private void BtnExportPath(object sender, RoutedEventArgs e)
        {
            var path = new FolderBrowserDialog();
            // The path box changes only when the folder dialog is confirmed, so cancelling it
            // keeps the previous text.
            if (path.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtPath.Text = path.SelectedPath;
            }
        }

        public Dictionary<string, string> UIDict
        {
            get
            {
                    return hmiUi.StartUIDict;
            }
        }

        public string FolderDictionary
        {
            get { return txtPath.Text; }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // An empty path or a folder that doesn't exist shows an error and returns early, which
            // leaves the dialog open with DialogResult unset.
            if (string.IsNullOrEmpty(txtPath.Text))
            {
                MessageBoxShow.Error(Resource.WindowsExportPathCannotBeNull);
                return;
            }
            if (!Directory.Exists(txtPath.Text))
            {
                MessageBoxShow.Error(Resource.WindowsExportPathNonExistent);
                return;
            }
            // Runs only after both path checks pass. Setting DialogResult to true then ends a
            // dialog shown with ShowDialog.
            hmiUi.SetStartUI();
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // DialogResult is never set here, so a ShowDialog call returns false.
            Close();
        }

    }
}
