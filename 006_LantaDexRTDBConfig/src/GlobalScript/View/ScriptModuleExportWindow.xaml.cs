/*
 * Code-behind for a dialog that exports script modules. It forwards the file choice, the selected
 * module's description, the encryption flag and the check-box states to the view model, which is
 * both the stored field and the DataContext. On OK it calls Confirm only when a target path has
 * been set. Dispose clears the field and the DataContext, so it must come after the last call into
 * the view model, as the OK handler does before Close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using LantaDex.RTDB.Config.Resources;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// ScriptModuleExportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ScriptModuleExportWindow : IDisposable
    {
        private ScriptModuleExportViewModel _scriptModuleExportViewModel;

        public ScriptModuleExportWindow(ScriptModuleExportViewModel scriptModuleExportViewModel)
        {
            _scriptModuleExportViewModel = scriptModuleExportViewModel;
            // DataContext is set before InitializeComponent, and Init runs after it because Init
            // reads ModuleListBox, which exists only once the XAML has loaded.
            DataContext = _scriptModuleExportViewModel;
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            if (ModuleListBox.Items.Count > 0)
            {
                // Preselects the first module so the dialog opens with a selection; an empty list
                // leaves nothing selected.
                ModuleListBox.SelectedIndex = 0;
            }
        }

        private void ChooseButton_OnClick(object sender, RoutedEventArgs e)
        {
            _scriptModuleExportViewModel.SelectFileOrDir();
        }

        private void ListBox_OnSelectChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Only the first newly selected item is used, and items that are not
                // ScriptModuleExportInfo are skipped. A pure deselection has no added items, so
                // Description keeps its last value.
                var info = e.AddedItems[0] as ScriptModuleExportInfo;
                if (info != null)
                {
                    _scriptModuleExportViewModel.Description = info.Description;
                }
            }
        }

       

        public void Dispose()
        {
            DataContext = null;
            _scriptModuleExportViewModel = null;
        }

        private void PwdCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // IsChecked is a nullable bool, so an indeterminate state counts as not encrypted.
                _scriptModuleExportViewModel.IsEncrypted = checkBox.IsChecked == true;
            }
        }

        /// <summary>
        /// OK_OnClick Event, export2file
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            // Without an address the dialog stays open and only shows a message box owned by the
            // main window.
            if (string.IsNullOrEmpty(_scriptModuleExportViewModel.Address))
            {
                MessageBox.Show(Application.Current.MainWindow, Resource.NoPathSeleced);
            }
            else
            {
                _scriptModuleExportViewModel.Confirm();
                // Confirm must run before Dispose, because Dispose sets the view model reference
                // to null.
                Dispose();
                Close();
            }
        }

        private void SelectAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var ckb = sender as CheckBox;
            if (ckb != null && _scriptModuleExportViewModel != null)
            {
                _scriptModuleExportViewModel.SelectAllModules(ckb.IsChecked == true);
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var ckb = sender as CheckBox;
            if (ckb != null && _scriptModuleExportViewModel != null)
            {
                // Keeps the select-all box in step with single boxes: checking one sets
                // IsSelectedAll only when CheckIsSelectAll reports that all are now checked, and
                // unchecking any box clears it.
                if (ckb.IsChecked == true && _scriptModuleExportViewModel.CheckIsSelectAll())
                {
                    _scriptModuleExportViewModel.IsSelectedAll = true;
                }
                if (ckb.IsChecked == false && _scriptModuleExportViewModel.IsSelectedAll)
                {
                    _scriptModuleExportViewModel.IsSelectedAll = false;
                }
            }
        }
    }
}
