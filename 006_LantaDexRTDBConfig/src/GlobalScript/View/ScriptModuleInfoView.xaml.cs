/*
 * Code-behind for a module-property dialog bound to a ModulePropertyViewModel. OK saves through
 * the view model and then sets DialogResult to true, which closes the dialog when it was opened
 * with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// ScriptModuleInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class ScriptModuleInfoView
    {
        private readonly ModulePropertyViewModel _modulePropertyViewModel;

        public ScriptModuleInfoView(ModulePropertyViewModel modulePropertyViewModel)
        {
            InitializeComponent();
            _modulePropertyViewModel = modulePropertyViewModel;
            DataContext = _modulePropertyViewModel;
        }

        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            _modulePropertyViewModel.Save();
            // Set after Save, so the dialog reports true only if Save returned without throwing.
            DialogResult = true;
        }
    }
}
