/*
 * WPF dialog for editing variable parameters, bound to the view model passed to its constructor.
 * OK saves through that view model and sets DialogResult. Closing the window detaches its
 * DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Variable.ViewModel;

namespace LantaDex.RTDB.Config.Variable.View
{
    /// <summary>
    ///     VariableParamSetting.xaml 的交互逻辑
    /// </summary>
    public partial class VariableParamSetting : Window, IDisposable
    {
        private readonly VariableParamSettingViewModel _variableParamSettingViewModel;

        public VariableParamSetting(VariableParamSettingViewModel variableParamSettingViewModel)
        {
            InitializeComponent();
            _variableParamSettingViewModel = variableParamSettingViewModel;
            DataContext = _variableParamSettingViewModel;
        }

        /// <summary>
        /// This constructor skips InitializeComponent and leaves the view model null, while
        /// OkButton_Click uses that field.
        /// </summary>
        public VariableParamSetting()
        {
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            _variableParamSettingViewModel.SaveVariableParam();
            // Setting DialogResult closes a window shown with ShowDialog and returns true to the
            // caller. It runs only after the save returns, so a thrown exception leaves the dialog
            // open.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void VariableParamSetting_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void VariableParamSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        public void Dispose()
        {
            // Only the binding link is cleared. The view model itself is not disposed here.
            DataContext = null;
        }
    }
}
