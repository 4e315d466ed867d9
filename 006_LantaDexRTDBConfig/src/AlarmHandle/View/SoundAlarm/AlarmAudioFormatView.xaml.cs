/*
 * Edits how one alarm sounds: radio buttons pick silent, beep, system sound, speech or sound file,
 * and InitSoundRadio enables only the controls for that mode and then re-evaluates whether the
 * submit button may be pressed. The radio choice is held in _rawAlarmType and reaches the shared
 * AlarmAudioFormat only when submit is clicked, just before the view model saves. The system sound
 * choice, by contrast, is written to the model as soon as the combo box changes. Playback start
 * and complete events from AlarmAudioFormat switch the play buttons between play and pause and set
 * the flags that decide whether a click starts or stops playback. Dispose stops all sound and
 * detaches those event handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    /// <summary>
    /// AlarmAudioFormatView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmAudioFormatView : IDisposable
    {
        readonly AlarmAudioFormatViewModel _alarmAudioFormatViewModel;

        /// <summary>
        /// Mode chosen by the radio buttons but not yet committed; SubButton_OnClick copies it into
        /// AlarmAudioFormat.SoundAlarmType, so leaving this view without submitting leaves the
        /// model's type as it was.
        /// </summary>
        private SoundAlarmType _rawAlarmType;

        public AlarmAudioFormatView(AlarmAudioFormatViewModel viewModel)
        {
            DataContext = viewModel;
            _alarmAudioFormatViewModel = viewModel;
            InitializeComponent();
            // GetSystemSoundIndex gives -1 when the stored sound is not among the view model's
            // values, which leaves the combo box with no selection.
            SystemSoundComboBox.SelectedIndex = GetSystemSoundIndex(AlarmAudioFormat.SystemSound);
            SpeechTextBox.Text = _alarmAudioFormatViewModel.GetSpeechContent();
            // Must come after InitializeComponent because it sets IsEnabled on the named controls
            // and checks the radio for the stored mode; checking that radio may run its handler,
            // and the next line then sets the pending mode straight from the model.
            InitSoundRadio(AlarmAudioFormat.SoundAlarmType);
            _rawAlarmType = AlarmAudioFormat.SoundAlarmType;
            // The model holds these handlers, and through them this view, until Dispose removes
            // them.
            AlarmAudioFormat.PlayFileStart += AlarmAudioFormat_PlayFileStart;
            AlarmAudioFormat.PlayFileComplete += AlarmAudioFormat_PlayFileComplete;
            AlarmAudioFormat.PlayAudioStart += AlarmAudioFormat_PlayAudioStart;
            AlarmAudioFormat.PlayAudioComplete += AlarmAudioFormat_PlayAudioComplete;
        }

        /// <summary>
        /// Set by the playback events; the play buttons read them to choose between starting and
        /// stopping.
        /// </summary>
        private bool _isplayingFile;
        private bool _isplayingspeech;

        /// <summary>
        /// Read through the view model on every access rather than cached in this view.
        /// </summary>
        public AlarmAudioFormat AlarmAudioFormat
        {
            get
            {
                return _alarmAudioFormatViewModel.AlarmAudioFormat;
            }
        }

        private void AlarmAudioFormat_PlayFileStart( object sender, EventArgs e )
        {
            Action action = () => SoundPlayButton.Content = Resource.Pause;
            // BeginInvoke queues the caption change on the window's dispatcher so it runs on the
            // UI thread whatever thread raises the event; the flag below is set at once, before
            // that queued change runs.
            Dispatcher.BeginInvoke( action, DispatcherPriority.Normal, null );
            _isplayingFile = true;
        }

        private void AlarmAudioFormat_PlayFileComplete( object sender, EventArgs e )
        {
            Action action = () => SoundPlayButton.Content = Resource.Play;
            Dispatcher.BeginInvoke( action, DispatcherPriority.Normal, null );
            _isplayingFile = false;
        }

        private void AlarmAudioFormat_PlayAudioStart( object sender, EventArgs e )
        {
            // Same pattern as the file playback handlers, applied to the speech button and its
            // flag.
            Action action = () => SpeechPlayButton.Content = Resource.Pause;
            Dispatcher.BeginInvoke( action, DispatcherPriority.Normal, null );
            _isplayingspeech = true;
        }

        private void AlarmAudioFormat_PlayAudioComplete( object sender, EventArgs e )
        {
            Action action = () => SpeechPlayButton.Content = Resource.Play;
            Dispatcher.BeginInvoke( action, DispatcherPriority.Normal, null );
            _isplayingspeech = false;
        }

        private void SilentRadio_OnChecked( object sender, RoutedEventArgs e )
        {
            // Each radio handler only records the pending mode and reconfigures the controls;
            // nothing is written to the model here.
            _rawAlarmType = SoundAlarmType.Silent;
            InitSoundRadio( SoundAlarmType.Silent );
        }

        private void BiRadio_OnChecked( object sender, RoutedEventArgs e )
        {
            _rawAlarmType = SoundAlarmType.Beep;
            InitSoundRadio( SoundAlarmType.Beep );
        }

        private void SystemRadio_OnChecked( object sender, RoutedEventArgs e )
        {
            _rawAlarmType = SoundAlarmType.SystrmSound;
            InitSoundRadio( SoundAlarmType.SystrmSound );
        }

        private void SpeechRadio_OnChecked( object sender, RoutedEventArgs e )
        {
            _rawAlarmType = SoundAlarmType.Speech;
            InitSoundRadio( SoundAlarmType.Speech );
        }

        /// <summary>
        /// Writes the chosen sound straight into the model, unlike the mode, which waits for
        /// submit; the item's displayed text is the key looked up in SystemSoundTypes.
        /// </summary>
        private void SystemSoundComboBox_OnSelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            var selectitem = SystemSoundComboBox.SelectedItem as ComboBoxItem;

            if ( selectitem != null )
            {
                var text = selectitem.Content.ToString();
                AlarmAudioFormat.SystemSound = _alarmAudioFormatViewModel.SystemSoundTypes[ text ];
            }
        }

        private int GetSystemSoundIndex( SystemSoundType soundType )
        {
            // The combo index is the value's position within SystemSoundTypes.Values, so the combo
            // items must be listed in the same order as those entries; for example, if the stored
            // sound is the third value, index 2 is selected.
            var index = _alarmAudioFormatViewModel.SystemSoundTypes.Values.ToList().IndexOf( soundType );
            return index;
        }

        private void SystemPlayButton_OnClick( object sender, RoutedEventArgs e )
        {
            AlarmAudioFormat.PlaySystemSound();
        }

        private void SoundSelectButton_OnClick( object sender, RoutedEventArgs e )
        {
            // ShowDialog blocks until the file dialog closes; that dialog receives this same view
            // model, and submit is re-evaluated afterwards because the sound file text may now
            // differ.
            var view = new SoundFilesView( _alarmAudioFormatViewModel ) { Owner = Application.Current.MainWindow };
            view.ShowDialog();
            EnableSubmit();
        }

        /// <summary>
        /// Each case enables the controls of one mode, disables the rest and checks that mode's
        /// radio; Beep and Silent need no input, so they enable nothing, and an unlisted value
        /// disables every mode control and checks no radio.
        /// </summary>
        private void InitSoundRadio( SoundAlarmType soundAlarmType )
        {
            switch ( soundAlarmType )
            {
                case SoundAlarmType.SystrmSound:
                SystemSoundComboBox.IsEnabled = true;
                SystemPlayButton.IsEnabled = true;
                SoundPlayButton.IsEnabled = false;
                SoundSelectButton.IsEnabled = false;
                SoundFileTextBox.IsEnabled = false;
                SpeechTextBox.IsEnabled = false;
                SpeechPlayButton.IsEnabled = false;
                SpeechSelectButton.IsEnabled = false;
                SystemRadio.IsChecked = true;
                break;
                case SoundAlarmType.Speech:
                SystemSoundComboBox.IsEnabled = false;
                SystemPlayButton.IsEnabled = false;
                SoundPlayButton.IsEnabled = false;
                SoundSelectButton.IsEnabled = false;
                SoundFileTextBox.IsEnabled = false;
                SpeechTextBox.IsEnabled = true;
                SpeechPlayButton.IsEnabled = true;
                SpeechSelectButton.IsEnabled = true;
                SpeechRadio.IsChecked = true;
                break;
                case SoundAlarmType.SoundFile:
                SystemSoundComboBox.IsEnabled = false;
                SystemPlayButton.IsEnabled = false;
                SoundPlayButton.IsEnabled = true;
                SoundSelectButton.IsEnabled = true;
                SoundFileTextBox.IsEnabled = true;
                SpeechTextBox.IsEnabled = false;
                SpeechPlayButton.IsEnabled = false;
                SpeechSelectButton.IsEnabled = false;
                SoundFileRadio.IsChecked = true;
                break;
                case SoundAlarmType.Beep:
                SystemSoundComboBox.IsEnabled = false;
                SystemPlayButton.IsEnabled = false;
                SoundPlayButton.IsEnabled = false;
                SpeechPlayButton.IsEnabled = false;
                SoundSelectButton.IsEnabled = false;
                SpeechSelectButton.IsEnabled = false;
                SoundFileTextBox.IsEnabled = false;
                SpeechTextBox.IsEnabled = false;
                BiRadio.IsChecked = true;
                break;
                case SoundAlarmType.Silent:
                SystemSoundComboBox.IsEnabled = false;
                SystemPlayButton.IsEnabled = false;
                SoundPlayButton.IsEnabled = false;
                SpeechPlayButton.IsEnabled = false;
                SoundSelectButton.IsEnabled = false;
                SpeechSelectButton.IsEnabled = false;
                SoundFileTextBox.IsEnabled = false;
                SpeechTextBox.IsEnabled = false;
                SilentRadio.IsChecked = true;
                break;
                default:
                SystemSoundComboBox.IsEnabled = false;
                SystemPlayButton.IsEnabled = false;
                SoundPlayButton.IsEnabled = false;
                SpeechPlayButton.IsEnabled = false;
                SoundSelectButton.IsEnabled = false;
                SpeechSelectButton.IsEnabled = false;
                SoundFileTextBox.IsEnabled = false;
                SpeechTextBox.IsEnabled = false;
                break;
            }
            // Runs after the radio is checked because EnableSubmit decides from the radios'
            // IsChecked state.
            EnableSubmit();
        }

        private void SpeechPlayButton_OnClick( object sender, RoutedEventArgs e )
        {
            // Trimmed text is spoken; while speech runs, _isplayingspeech turns the same button
            // into a stop control.
            if ( !_isplayingspeech )
            {
                AlarmAudioFormat.SpeechVoice( SpeechTextBox.Text.Trim() );
            }
            else
            {
                AlarmAudioFormat.StopSpeechVoice();
            }
        }

        private void SpeechSelectButton_OnClick( object sender, RoutedEventArgs e )
        {
            // The content dialog gets a new view model wrapping the same AlarmAudioFormat and
            // AlarmHandleViewModel; after it closes, the speech text is reloaded through this
            // view's own view model, which wraps that same AlarmAudioFormat.
            var view = new AudioContentView(
                new AlarmAudioFormatViewModel( _alarmAudioFormatViewModel.AlarmAudioFormat,
                                               _alarmAudioFormatViewModel.AlarmHandleViewModel ) )
            {
                Owner = Application.Current.MainWindow,
            };
            view.ShowDialog();
            SpeechTextBox.Text = _alarmAudioFormatViewModel.GetSpeechContent();
            EnableSubmit();
        }

        /// <summary>
        /// Speech and sound file modes need non-blank text before submitting; for example, speech
        /// mode with "   " disables the button. Every other mode, and the state with no radio
        /// checked, enables it.
        /// </summary>
        private void EnableSubmit()
        {
            if ( SpeechRadio.IsChecked == true )
            {
                SubButton.IsEnabled = !string.IsNullOrWhiteSpace( SpeechTextBox.Text );
            }
            else if ( SoundFileRadio.IsChecked == true )
            {
                SubButton.IsEnabled = !string.IsNullOrWhiteSpace( SoundFileTextBox.Text );
            }
            else SubButton.IsEnabled = true;
        }

        private void SoundFileRadio_OnChecked( object sender, RoutedEventArgs e )
        {
            _rawAlarmType = SoundAlarmType.SoundFile;
            InitSoundRadio( SoundAlarmType.SoundFile );
        }

        private void SoundPlayButton_OnClick( object sender, RoutedEventArgs e )
        {
            // Starts file playback, or stops it once PlayFileStart has marked it as playing.
            if ( !_isplayingFile )
            {
                AlarmAudioFormat.PlayAudioFile();
            }
            else
            {
                AlarmAudioFormat.StopPlayer();
            }
        }

        private void SubButton_OnClick( object sender, RoutedEventArgs e )
        {
            // The pending mode is committed before Save so the saved model carries it; any preview
            // is then silenced before the window closes.
            AlarmAudioFormat.SoundAlarmType = _rawAlarmType;
            _alarmAudioFormatViewModel.Save();
            StopAll();
            Close();
        }
        /// <summary>
        /// Stops every kind of preview regardless of the selected mode, so none keeps playing after
        /// this view.
        /// </summary>
        private void StopAll()
        {
            AlarmAudioFormat.StopPlayer();
            AlarmAudioFormat.StopSpeechVoice();
            AlarmAudioFormat.StopSystemSound();
            AlarmAudioFormat.StopBeep();
        }


        /// <summary>
        /// Removing the handlers stops the model from calling back into this view and from keeping
        /// it reachable; clearing DataContext drops the bindings' link to the view model.
        /// </summary>
        public void Dispose()
        {
            StopAll();
            AlarmAudioFormat.PlayFileStart -= AlarmAudioFormat_PlayFileStart;
            AlarmAudioFormat.PlayFileComplete -= AlarmAudioFormat_PlayFileComplete;
            AlarmAudioFormat.PlayAudioStart -= AlarmAudioFormat_PlayAudioStart;
            AlarmAudioFormat.PlayAudioComplete -= AlarmAudioFormat_PlayAudioComplete;
            DataContext = null;
        }

        private void AlarmAudioFormatView_OnClosed( object sender, EventArgs e )
        {
            // Closing the window runs the same cleanup as an explicit Dispose.
            Dispose();
        }

        private void SpeechTextBox_OnKeyDown( object sender, System.Windows.Input.KeyEventArgs e )
        {
            // Re-evaluates submit from the trimmed speech text on each key press, without checking
            // which mode is selected.
            SubButton.IsEnabled = SpeechTextBox.Text.Trim() != "";
        }

        private void ButtonBase_OnClick( object sender, RoutedEventArgs e )
        {

        }
    }
}
