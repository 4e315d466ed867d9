/*
 * A configuration window for a one-shot or periodic timer script. It builds a
 * TimerUserScriptConfigureViewModel from the given timer script view model and uses it as
 * DataContext. The confirm button copies the edited values back to that view model, saves them
 * when the window was opened with isReflectionCall, and closes the window. Closing clears
 * DataContext through Dispose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.RTDB.Config.UserScripts.ViewModel;

namespace LantaDex.RTDB.Config.UserScripts.View
{
    /// <summary>
    /// OneShotAndPeriodicConfigure.xaml 的交互逻辑
    /// </summary>
    public partial class OneShotAndPeriodicConfigure : Window, IDisposable
    {
        #region Private members

        /// <summary>
        /// When true, confirming also calls Save on the timer script view model, not only copying
        /// values into it.
        /// </summary>
        private readonly bool _isReflectionCall;

        #endregion

        #region Public properties

        public TimerUserScriptConfigureViewModel ViewModel
        {
            get; set;
        }

        #endregion

        #region Constructors

        public OneShotAndPeriodicConfigure(TimerUserScriptViewModel timerUserScriptViewModel, bool isReflectionCall = false)
        {
            this._isReflectionCall = isReflectionCall;
            ViewModel = new TimerUserScriptConfigureViewModel(timerUserScriptViewModel);
            DataContext = ViewModel;
            InitializeComponent();
            // Only the group box for the script's trigger mode is shown. Any mode other than
            // "OneShot" or "Periodic" leaves both boxes at their XAML visibility.
            if (timerUserScriptViewModel.TriggerMode == "OneShot")
            {
                OneShotGroupBox.Visibility = Visibility.Visible;
                PeriodicGroupBox.Visibility = Visibility.Collapsed;
            }
            if (timerUserScriptViewModel.TriggerMode == "Periodic")
            {
                PeriodicGroupBox.Visibility = Visibility.Visible;
                OneShotGroupBox.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Private events

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Values are copied back before the optional Save, so the save includes the edited
            // settings.
            ViewModel.CloneToTimerUserScriptViewModel();
            if (_isReflectionCall)
            {
                ViewModel.TimerUserScriptViewModel.Save();
            }
            Close();
        }

        private void OneShotAndPeriodicConfigure_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// 屏蔽输入法,键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // If an input method is active, it is switched off, digit keys from the main row and
            // the number pad pass through, and every other key is swallowed for that keystroke.
            if (InputMethod.Current != null && InputMethod.Current.ImeState == InputMethodState.On)
            {
                InputMethod.Current.ImeState = InputMethodState.Off;
                if (e.Key <= Key.D9 && e.Key >= Key.D0 ||
                    (e.Key <= Key.NumPad9 && e.Key >= Key.NumPad0))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            // The E key is always blocked, whether or not an input method was active.
            if (e.Key == Key.E) e.Handled = true;

        }

        #endregion

        public void Dispose()
        {
            DataContext = null;
        }
    }
}
