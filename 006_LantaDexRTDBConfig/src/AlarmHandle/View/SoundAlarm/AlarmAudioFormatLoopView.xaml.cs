/*
 * Code-behind of a WPF window where the user picks one of several alarm sound types and previews
 * it before saving. The AlarmAudioFormat object from the view model does all playing. The window
 * calls its play and stop methods and listens to its start and complete events to switch each
 * preview button between Play and Pause and to keep four playing flags. Checking a radio button
 * stores the pending type in _rawAlarmType and runs InitSoundRadio, which enables only that type's
 * controls, stops other previews and re-evaluates the submit button. The type reaches the model
 * only on submit, before the view model's Save; the Closed handler disposes the window, stopping
 * previews and removing the event subscriptions.
 */
using System;
using System.Linq;
using System.Windows;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    /// <summary>
    /// AlarmAudioFormatLoopView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmAudioFormatLoopView : IDisposable
    {
        /// <summary>
        /// Source of the AlarmAudioFormat model, the system sound lookup, the speech text and Save;
        /// it is also the DataContext.
        /// </summary>
        private readonly AlarmAudioFormatViewModel _alarmAudioFormatViewModel;
        /// <summary>
        /// Sound type chosen in this window but not yet committed; SubButton_OnClick copies it into
        /// AlarmAudioFormat.SoundAlarmType, so closing without submitting leaves the model's type
        /// unchanged.
        /// </summary>
        private SoundAlarmType _rawAlarmType;
        /// <summary>
        /// One flag per preview kind, true while that preview plays; each play button's click
        /// handler reads its flag to decide between starting and stopping.
        /// </summary>
        private bool _isplayingFile;
        private bool _isplayingspeech;
        private bool _isplaySystemSound;
        private bool _isplayBeep;
        
        /// <summary>
        /// DataContext is set before InitializeComponent so XAML bindings resolve against the view
        /// model from the start, and the named controls exist only after InitializeComponent, so
        /// the initialisation below must follow it.
        /// </summary>
        public AlarmAudioFormatLoopView(AlarmAudioFormatViewModel viewModel)
        {
            DataContext = viewModel;
            _alarmAudioFormatViewModel = viewModel;
            InitializeComponent();

            // Selects the combo item for the model's current system sound; if the sound is not
            // among the lookup's values the index is -1 and nothing is selected.
            SystemSoundComboBox.SelectedIndex= GetSystemSoundIndex(AlarmAudioFormat.SystemSound);
            SpeechTextBox.Text = _alarmAudioFormatViewModel.GetSpeechContent();
            // Applies the model's stored type so the window opens with the matching radio checked
            // and only its controls enabled.
            InitSoundRadio(AlarmAudioFormat.SoundAlarmType);
            // Subscribes to all eight start/complete events; Dispose removes the same handlers, so
            // the two lists must be kept in step.
            AlarmAudioFormat.PlayFileStart+=AlarmAudioFormat_PlayFileStart;
            AlarmAudioFormat.PlayFileComplete+=AlarmAudioFormat_PlayFileComplete;
            AlarmAudioFormat.PlayAudioStart+=AlarmAudioFormat_PlayAudioStart;
            AlarmAudioFormat.PlayAudioComplete+=AlarmAudioFormat_PlayAudioComplete;
            AlarmAudioFormat.PlaySystemSoundStart+=AlarmAudioFormat_PlaySystemSoundStart;
            AlarmAudioFormat.PlaySystemSoundComplete+=AlarmAudioFormat_PlaySystemSoundComplete;
            AlarmAudioFormat.PlayBeepStart+=AlarmAudioFormat_PlayBeepStart;
            AlarmAudioFormat.PlayBeepComplete+=AlarmAudioFormat_PlayBeepComplete;
            // Reset to the model's value last, after InitSoundRadio may have triggered a radio
            // Checked handler that also writes this field.
            _rawAlarmType = AlarmAudioFormat.SoundAlarmType;

        }

        /// <summary>
        /// Every start/complete handler follows one pattern: queue the button caption change and
        /// update that preview's playing flag.
        /// </summary>
        private void AlarmAudioFormat_PlayBeepComplete(object sender, EventArgs e)
        {
            Action action = () => BeebPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Play;
            // BeginInvoke queues the caption change on the window's UI thread, so the handler
            // works whichever thread raises the model's event; the flag below is set at once,
            // before the queued change runs.
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayBeep = false;
        }

        private void AlarmAudioFormat_PlayBeepStart(object sender, EventArgs e)
        {
            Action action = () => BeebPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Pause;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayBeep = true;
        }

        /// <summary>
        /// Reads through to the view model every time, so the window and the view model always work
        /// on the same AlarmAudioFormat instance.
        /// </summary>
        public SCADA.RTDB.Model.AlarmHandle.AlarmAudioFormat AlarmAudioFormat
        {
            get
            {
                return _alarmAudioFormatViewModel.AlarmAudioFormat;
            }
        }

        private void AlarmAudioFormat_PlaySystemSoundComplete(object sender, EventArgs e)
        {
            Action action = ()=>SystemPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplaySystemSound = false;
        }

        private void AlarmAudioFormat_PlaySystemSoundStart(object sender, EventArgs e)
        {
            Action action = () => SystemPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Pause;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplaySystemSound = true;
        }

        private void AlarmAudioFormat_PlayFileStart(object sender, EventArgs e)
        {
             Action action = ()=>SoundPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Pause;
             Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayingFile = true;
        }

        private void AlarmAudioFormat_PlayFileComplete(object sender, EventArgs e)
        {
            Action action = () => SoundPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayingFile = false;
        }

        private void AlarmAudioFormat_PlayAudioStart(object sender, EventArgs e)
        {
             Action action = ()=>SpeechPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Pause;
             Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayingspeech = true;
        }

        private void AlarmAudioFormat_PlayAudioComplete(object sender, EventArgs e)
        {
            Action action = ()=>SpeechPlayButton.Content = LantaDex.RTDB.Config.Resources.Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayingspeech = false;
        }

        /// <summary>
        /// Each radio handler records its type as pending and reconfigures the controls; nothing is
        /// written to the model here.
        /// </summary>
        private void SilentRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            _rawAlarmType = SoundAlarmType.静音;
            InitSoundRadio(SoundAlarmType.静音);
        }

        private void BiRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            _rawAlarmType = SoundAlarmType.蜂鸣音;
            InitSoundRadio(SoundAlarmType.蜂鸣音);
        }


        private void SystemRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            _rawAlarmType = SoundAlarmType.系统声音;
            InitSoundRadio(SoundAlarmType.系统声音);
        }

        private void SpeechRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            _rawAlarmType = SoundAlarmType.语音告警;
            InitSoundRadio(SoundAlarmType.语音告警);
        }

        /// <summary>
        /// Unlike the sound type, the chosen system sound is written straight into the model, so it
        /// changes even if the window is closed without submitting.
        /// </summary>
        private void SystemSoundComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var comboBoxItem = SystemSoundComboBox.SelectedItem as System.Windows.Controls.ComboBoxItem;
            if (comboBoxItem != null)
            {
                // The item's displayed text is the lookup key into SystemSoundTypes, so the combo
                // item texts must match the lookup's keys.
                string item = comboBoxItem.Content.ToString();
                AlarmAudioFormat.SystemSound = _alarmAudioFormatViewModel.SystemSoundTypes[item];
            }
        }

        /// <summary>
        /// Converts a sound value back to a combo position by its place in the lookup's Values.
        /// This lines up only when the combo items are in the same order as those values; for
        /// example, a sound that is third in Values selects index 2.
        /// </summary>
        private int GetSystemSoundIndex(SystemSoundType soundType)
        {
            int index = _alarmAudioFormatViewModel.SystemSoundTypes.Values.ToList().IndexOf(soundType);
            return index;
        }

        /// <summary>
        /// ShowDialog blocks until the file picker closes, so EnableSubmit then sees whatever file
        /// the dialog left in the text box.
        /// </summary>
        private void SoundSelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            SoundFilesView soundFilesView = new SoundFilesView(_alarmAudioFormatViewModel);
            soundFilesView.Owner = Application.Current.MainWindow;
            soundFilesView.ShowDialog();
            EnableSubmit();
        }

        /// <summary>
        /// Central state switch: shows only the controls that belong to the given type, unchecks
        /// the option boxes of the other types and stops their previews. StopBeep is not called in
        /// any case here and is left to StopAll.
        /// </summary>
        private void InitSoundRadio(SoundAlarmType soundAlarmType)
        {
            switch (soundAlarmType)
            {
                case SoundAlarmType.系统声音:
                    SystemSoundComboBox.IsEnabled = true;
                    SystemPlayButton.IsEnabled = true;
                    SoundPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;

                    // Setting IsChecked raises the radio's Checked event only when it was
                    // unchecked, so the handler's call back into this method runs once and then
                    // finds the radio already checked.
                    SystemRadio.IsChecked = true;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    AudioCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = true;
                    BeepCheck.IsEnabled = false;
                    BeebPlayButton.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    // Stops the previews that belong to other types; the system sound preview is
                    // left running because it is this type's own.
                    AlarmAudioFormat.StopPlayer();
                    AlarmAudioFormat.StopSpeechVoice();
                    break;
                case SoundAlarmType.语音告警:
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = true;
                    SpeechPlayButton.IsEnabled = true;
                    SpeechSelectButton.IsEnabled = true;

                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = true;
                    SpeechRadio.IsChecked = true;
                    SystemSoundCheck.IsEnabled = false;
                    AudioCheck.IsChecked = false;
                    AlarmAudioFormat.StopPlayer();
                    AlarmAudioFormat.StopSystemSound();
                    SystemSoundCheck.IsChecked = false;
                    BeepCheck.IsEnabled = false;
                    BeebPlayButton.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    break;
                case SoundAlarmType.声音文件:
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = true;
                    SoundSelectButton.IsEnabled = true;
                    SoundFileTextBox.IsEnabled = true;
                    SpeechTextBox.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;

                    AudioCheck.IsEnabled = true;
                    SpeechCheck.IsEnabled = false;
                    SoundFileRadio.IsChecked = true;
                    SpeechCheck.IsChecked = false;
                    SystemSoundCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    AlarmAudioFormat.StopSystemSound();
                    AlarmAudioFormat.StopSpeechVoice();
                    BeepCheck.IsEnabled = false;
                    BeebPlayButton.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    break;
                case SoundAlarmType.蜂鸣音:
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;

                    BiRadio.IsChecked = true;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    AudioCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    AlarmAudioFormat.StopPlayer();
                    AlarmAudioFormat.StopSpeechVoice();
                    AlarmAudioFormat.StopSystemSound();
                    SystemSoundCheck.IsChecked = false;
                    BeepCheck.IsEnabled = true;
                    BeebPlayButton.IsEnabled = true;
                    break;
                    // The silent case shares the beep case's layout but enables neither BeepCheck
                    // nor the beep button and stops all three other previews.
                    case SoundAlarmType.静音:
                        SystemSoundComboBox.IsEnabled = false;
                        SystemPlayButton.IsEnabled = false;
                        SoundPlayButton.IsEnabled = false;
                        SpeechPlayButton.IsEnabled = false;
                        SoundSelectButton.IsEnabled = false;
                        SpeechSelectButton.IsEnabled = false;
                        SoundFileTextBox.IsEnabled = false;
                        SpeechTextBox.IsEnabled = false;

                        SilentRadio.IsChecked = true;
                     AudioCheck.IsEnabled = false;
                     SpeechCheck.IsEnabled = false;
                     SpeechCheck.IsChecked = false;
                     AudioCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;
                    AlarmAudioFormat.StopPlayer();
                    AlarmAudioFormat.StopSpeechVoice();
                    AlarmAudioFormat.StopSystemSound();
                    BeepCheck.IsEnabled = false;
                    BeebPlayButton.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    break;
                // Any other value disables every control and checks no radio, so no preview can
                // start; EnableSubmit still enables submit because neither speech nor file is
                // checked.
                default:
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    AudioCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;
                    AlarmAudioFormat.StopPlayer();
                    AlarmAudioFormat.StopSpeechVoice();
                    AlarmAudioFormat.StopSystemSound();
                    BeepCheck.IsEnabled = false;
                    BeebPlayButton.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    break;
            }

            // Runs after every case so the submit button always matches the newly selected type.
            EnableSubmit();
        }

        /// <summary>
        /// Speaks the trimmed text; the flag is changed only by the model's events, so a second
        /// click before the start event arrives calls SpeechVoice again.
        /// </summary>
        private void SpeechPlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!_isplayingspeech)
            {
                AlarmAudioFormat.SpeechVoice(SpeechTextBox.Text.Trim());
            }
            else
            {
                AlarmAudioFormat.StopSpeechVoice();
            }
        }

        private void SpeechSelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog gets its own view model wrapping the same AlarmAudioFormat and
            // AlarmHandleViewModel, so its edits act on the shared model object.
            var audioContentViewModel = new AlarmAudioFormatViewModel(_alarmAudioFormatViewModel.AlarmAudioFormat, _alarmAudioFormatViewModel.AlarmHandleViewModel);
            AudioContentView audio = new AudioContentView(audioContentViewModel);
            audio.Owner = Application.Current.MainWindow;
            audio.ShowDialog();
            // Re-reads the speech content through this window's view model after the modal dialog
            // returns, then re-evaluates submit for the new text.
            SpeechTextBox.Text = _alarmAudioFormatViewModel.GetSpeechContent();
            EnableSubmit();
        }

        /// <summary>
        /// Submit requires non-blank text only for the speech and sound file types. For example,
        /// speech checked with text "   " disables it, and beep checked enables it whatever the
        /// text boxes hold.
        /// </summary>
        private void EnableSubmit()
        {
            if (SpeechRadio.IsChecked == true)
                SubButton.IsEnabled = !string.IsNullOrWhiteSpace(SpeechTextBox.Text);
            else if (SoundFileRadio.IsChecked == true)
                SubButton.IsEnabled = !string.IsNullOrWhiteSpace(SoundFileTextBox.Text);
            else SubButton.IsEnabled = true;
        }

        private void SoundFileRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            _rawAlarmType = SoundAlarmType.声音文件;
            InitSoundRadio(SoundAlarmType.声音文件);
        }

        /// <summary>
        /// As with speech, the flag comes from the model's events, so play or stop depends on
        /// whether PlayFileStart has already been received.
        /// </summary>
        private void SoundPlayButton_OnClick(object sender, RoutedEventArgs e)
        {

            if (!_isplayingFile)
            {
                AlarmAudioFormat.PlayAudioFile();
            }
            else
            {
                AlarmAudioFormat.StopPlayer();
            }
        }

        private void SystemPlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!_isplaySystemSound)
            {
                // The flag is set before the call so that a second click stops the sound even
                // before PlaySystemSoundStart is handled.
                _isplaySystemSound = true;
                AlarmAudioFormat.PlaySystemSound();
            }
            else
            {
                AlarmAudioFormat.StopSystemSound();
            }
        }

        /// <summary>
        /// Unlike the other play buttons, this handler sets the flag in both branches itself,
        /// before the model's beep events arrive.
        /// </summary>
        private void BeebPlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!_isplayBeep)
            {
                _isplayBeep = true;
                AlarmAudioFormat.Beep();
            }
            else
            {
                _isplayBeep = false;
                AlarmAudioFormat.StopBeep();
            }
        }

        /// <summary>
        /// Commits the pending type to the model, saves through the view model, stops all previews
        /// and closes; closing raises Closed, whose handler disposes the window.
        /// </summary>
        private void SubButton_OnClick(object sender, RoutedEventArgs e)
        {
            AlarmAudioFormat.SoundAlarmType = _rawAlarmType;
            _alarmAudioFormatViewModel.Save();
            // Stopping after Save means a preview started in this window keeps playing until the
            // save returns.
            StopAll();
            Close();
        }

        /// <summary>
        /// Stops previews and then unsubscribes, so the model holds no references back to this
        /// window or its controls after it is gone.
        /// </summary>
        public void Dispose()
        {
            StopAll();
            AlarmAudioFormat.PlayFileStart -= AlarmAudioFormat_PlayFileStart;
            AlarmAudioFormat.PlayFileComplete -= AlarmAudioFormat_PlayFileComplete;
            AlarmAudioFormat.PlayAudioStart -= AlarmAudioFormat_PlayAudioStart;
            AlarmAudioFormat.PlayAudioComplete -= AlarmAudioFormat_PlayAudioComplete;
            AlarmAudioFormat.PlaySystemSoundStart -= AlarmAudioFormat_PlaySystemSoundStart;
            AlarmAudioFormat.PlaySystemSoundComplete -= AlarmAudioFormat_PlaySystemSoundComplete;
            AlarmAudioFormat.PlayBeepStart -= AlarmAudioFormat_PlayBeepStart;
            AlarmAudioFormat.PlayBeepComplete -= AlarmAudioFormat_PlayBeepComplete;
            // Clearing DataContext detaches the XAML bindings from the view model.
            DataContext = null;
        }

        /// <summary>
        /// Closing always leads to Dispose here, including the close after submitting.
        /// </summary>
        private void AlarmAudioFormatLoopView_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Calls each of the model's four stop methods, so no preview of any type continues after
        /// submit or dispose.
        /// </summary>
        private void StopAll()
        {
            AlarmAudioFormat.StopPlayer();
            AlarmAudioFormat.StopSpeechVoice();
            AlarmAudioFormat.StopSystemSound();
            AlarmAudioFormat.StopBeep();
        }

        /// <summary>
        /// Re-evaluated on each key release from the speech text alone, whichever radio is checked.
        /// </summary>
        private void SpeechTextBox_OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            SubButton.IsEnabled = SpeechTextBox.Text.Trim() != "";
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {

        }
    }
}
