/*
 * Code-behind for a WPF user control that edits alarm sound settings: the kind of sound an alarm
 * uses (silent, beep, system sound, sound file or speech), sound alarm groups, per-variable
 * alarming and recovery sounds, and the priority and type grids. The control wraps an
 * AudioFormatViewModel and edits its AlarmAudioFormat directly; radio buttons and the system sound
 * combo box change that object, InitSoundRadio enables the matching controls, and edits are
 * followed by Save on the view model. Play buttons start or stop playback through AlarmAudioFormat
 * and track it in one bool per sound kind, and AlarmAudioFormat's Start/Complete events update the
 * same flags and the button captions through the Dispatcher. Grid buttons open modal dialogs owned
 * by the main window, copy the result back to the selected row and usually save. Dispose detaches
 * the collection error handlers and the file and speech playback handlers, then clears
 * DataContext.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Input;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;

namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    /// <summary>
    /// AudioFormatView.xaml 的交互逻辑
    /// </summary>
    public partial class AudioFormatView : System.Windows.Controls.UserControl, IDisposable
    {

        /// <summary>
        /// Source of every setting shown here; AlarmAudioFormat, the sound type lists and the grid
        /// collections are all read through it, and Save on it persists each edit.
        /// </summary>
        private readonly AudioFormatViewModel _audioFormatViewModel;

        /// <summary>
        /// Order matters: collection error handlers are attached before InitializeComponent, and
        /// the named controls are only used after it, because InitSoundRadio, the combo box and
        /// SpeechTextBox do not exist until then.
        /// </summary>
        public AudioFormatView(AudioFormatViewModel audioFormatViewModel)
        {
            // Stored before anything else because the AlarmAudioFormat property below reads
            // through this field.
            _audioFormatViewModel = audioFormatViewModel;
            // Bindings in the XAML resolve against the view model passed in, not against this
            // control.
            DataContext = audioFormatViewModel;
            // Both grids are redrawn by the UpdateError handlers below when their backing
            // collections report a change.
            _audioFormatViewModel.AlarmVariableViewModels.UpdateError +=
                AlarmVariableViewModels_UpdateError;
            _audioFormatViewModel.AudioAlarmGroupViewModels.UpdateError +=
                 AudioAlarmGroupViewModels_UpdateError;
            // Builds the named controls; everything after this line touches them.
            InitializeComponent();

            //初始化SoundRadio
           
            InitSoundRadio(AlarmAudioFormat.SoundAlarmType);
            //初始化SystemSoundComboBox
           
            SystemSoundComboBox.SelectedIndex = GetSystemSoundIndex(AlarmAudioFormat.SystemSound);

            // Shows the speech text the view model derives from the current settings; it is read
            // again after the speech dialog closes.
            SpeechTextBox.Text = _audioFormatViewModel.GetSpeechContent();
            
            //单个报警声音形式
          
            AlarmAudioFormat.PlayFileStart -= AlarmAudioFormat_PlayFileStart;
            // Removing the handler before adding it leaves at most one subscription of this view's
            // handler on the shared AlarmAudioFormat; the same pattern is used for each of the
            // eight playback events below.
            AlarmAudioFormat.PlayFileStart += AlarmAudioFormat_PlayFileStart;
            
            //单个报警声音形式
           
            AlarmAudioFormat.PlayFileComplete -= AlarmAudioFormat_PlayFileComplete;
            // The Complete event resets the sound-file button even when playback ends on its own,
            // not through a second click.
            AlarmAudioFormat.PlayFileComplete += AlarmAudioFormat_PlayFileComplete;
           
            //单个报警语言形式
           
            AlarmAudioFormat.PlayAudioStart -= AlarmAudioFormat_PlayAudioStart;
            // Speech playback reports start and end separately from sound-file playback, so each
            // has its own button and flag.
            AlarmAudioFormat.PlayAudioStart += AlarmAudioFormat_PlayAudioStart;
           
            //单个报警语言形式
          
            AlarmAudioFormat.PlayAudioComplete -= AlarmAudioFormat_PlayAudioComplete;
            // Resets SpeechPlayButton and _isplayingspeech when speech output finishes.
            AlarmAudioFormat.PlayAudioComplete += AlarmAudioFormat_PlayAudioComplete;


            //System sound
            AlarmAudioFormat.PlaySystemSoundStart -= AlarmAudioFormat_PlaySystemSoundStart;
            // System sound playback events drive SystemPlayButton and _isplaySystemSound.
            AlarmAudioFormat.PlaySystemSoundStart += AlarmAudioFormat_PlaySystemSoundStart;

            AlarmAudioFormat.PlaySystemSoundComplete -= AlarmAudioFormat_PlaySystemSoundComplete;
            // Paired with the Start handler so the caption returns to Play when the system sound
            // ends.
            AlarmAudioFormat.PlaySystemSoundComplete += AlarmAudioFormat_PlaySystemSoundComplete;

            //beep
            AlarmAudioFormat.PlayBeepStart -= AlarmAudioFormat_PlayBeepStart;
            // Beep events drive BeepPlayButton and _isplayBeep.
            AlarmAudioFormat.PlayBeepStart += AlarmAudioFormat_PlayBeepStart;

            AlarmAudioFormat.PlayBeepComplete -= AlarmAudioFormat_PlayBeepComplete;
            // Last subscription; Dispose detaches the file and speech handlers but these system
            // sound and beep handlers are not listed there.
            AlarmAudioFormat.PlayBeepComplete += AlarmAudioFormat_PlayBeepComplete;
           
        }

        /// <summary>
        /// Runs when a beep finishes; the caption change is queued with BeginInvoke so the handler
        /// also works when the event is raised off the UI thread. The flag is cleared at once,
        /// before the queued caption update runs.
        /// </summary>
        private void AlarmAudioFormat_PlayBeepComplete(object sender, EventArgs e)
        {
            Action action = () => BeepPlayButton.Content = Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);   
            _isplayBeep = false;
        }

        /// <summary>
        /// Marks the system sound as playing so the next click on SystemPlayButton stops it instead
        /// of starting it again.
        /// </summary>
        private void AlarmAudioFormat_PlaySystemSoundStart(object sender, EventArgs e)
        {
            Action action = () => SystemPlayButton.Content = Resource.Pause;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplaySystemSound = true;
        }

        /// <summary>
        /// Shows Pause on the beep button while a beep plays; the flag set here makes
        /// BeepPlayButton_Click call StopBeep next.
        /// </summary>
        private void AlarmAudioFormat_PlayBeepStart(object sender, EventArgs e)
        {
            Action action = () => BeepPlayButton.Content = Resource.Pause;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplayBeep = true;
        }
        /// <summary>
        /// Returns the system sound button to Play and clears the flag so the next click starts
        /// playback again.
        /// </summary>
        private void AlarmAudioFormat_PlaySystemSoundComplete(object sender, EventArgs e)
        {
            Action action = () => SystemPlayButton.Content = Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            _isplaySystemSound = false;
        }

        /// <summary>
        /// Reset means the whole collection changed, so the grid is fully refreshed; any other
        /// action only needs the row numbers in the header renumbered.
        /// </summary>
        private void AudioAlarmGroupViewModels_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.Refresh(AlarmGroupItemsDatagrid);
            }
            else
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(AlarmGroupItemsDatagrid);
            }
        }

        /// <summary>
        /// Same split as the group grid handler: Reset refreshes AlarmVariableDatagrid fully, other
        /// changes only renumber its rows.
        /// </summary>
        private void AlarmVariableViewModels_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.Refresh(AlarmVariableDatagrid);
            }
            else
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(AlarmVariableDatagrid);
            }
        }

        /// <summary>
        /// Read through the view model on every access, so each use, including the event
        /// unsubscription in Dispose, acts on whatever instance the view model holds at that
        /// moment.
        /// </summary>
        public AlarmAudioFormat AlarmAudioFormat
        {
            get { return _audioFormatViewModel.AlarmAudioFormat; }
        }
        /// <summary>
        /// 单个报警声音形式
        /// </summary>
        private void AlarmAudioFormat_PlayFileStart(object sender, EventArgs e)
        {
            // Queued on the Dispatcher so the button can be updated from the thread that raised
            // the event.
            Action action = () => SoundPlayButton.Content = Resource.Pause;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            // Flag set here too, so a playback started elsewhere still makes the next click call
            // StopPlayer.
            _isplayingFile = true;
        }


        /// <summary>
        /// 单个报警声音形式
        /// </summary>
        private void AlarmAudioFormat_PlayFileComplete(object sender, EventArgs e)
        {
            Action action = () => SoundPlayButton.Content = Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            // Cleared so SoundPlayButton_OnClick starts the file again on the next click rather
            // than calling StopPlayer.
            _isplayingFile = false;
        }

        /// <summary>
        /// 单个报警语言形式
        /// </summary>
        private void AlarmAudioFormat_PlayAudioStart(object sender, EventArgs e)
        {
            Action action = () => SpeechPlayButton.Content = Resource.Pause;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            // Keeps SpeechPlayButton_OnClick in step with the actual speech state.
            _isplayingspeech = true;

        }

        /// <summary>
        ///  单个报警语言形式
        /// </summary>
        private void AlarmAudioFormat_PlayAudioComplete(object sender, EventArgs e)
        {
            Action action = () => SpeechPlayButton.Content = Resource.Play;
            Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            // Cleared when speech ends so the next click speaks the text again.
            _isplayingspeech = false;
        }


        /// <summary>
        /// 无声音报警
        /// </summary>
        private void SilentRadio_OnChecked(object sender, RoutedEventArgs e)
        {

            // The model is changed first, then the controls are switched, then the change is
            // saved; the same three steps follow for each radio below.
            AlarmAudioFormat.SoundAlarmType = SoundAlarmType.Silent;
            // The radio is already checked here, so setting IsChecked to true again inside
            // InitSoundRadio does not raise Checked a second time.
            InitSoundRadio(SoundAlarmType.Silent);
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// 蜂鸣器报警
        /// </summary>
        private void BiRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            // Beep mode enables only BeepPlayButton and BeepCheck among the mode controls.
            AlarmAudioFormat.SoundAlarmType = SoundAlarmType.BeepSound;
            InitSoundRadio(SoundAlarmType.BeepSound);
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// 系统通知声音报警
        /// </summary>
        private void SystemRadio_OnChecked(object sender, RoutedEventArgs e)
        {

            // System sound mode enables the combo box and its play button; the chosen sound is
            // kept in AlarmAudioFormat.SystemSound.
            AlarmAudioFormat.SoundAlarmType = SoundAlarmType.SystemSound;
            InitSoundRadio(SoundAlarmType.SystemSound);
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// 声音文件报警
        /// </summary>
        private void SoundFileRadio_OnChecked(object sender, RoutedEventArgs e)
        {

            // Sound file mode enables the file text box, select button, play button and
            // AudioCheck.
            AlarmAudioFormat.SoundAlarmType = SoundAlarmType.SoundFile;
            InitSoundRadio(SoundAlarmType.SoundFile);
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// 文字语音报警
        /// </summary>
        private void SpeechRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            // Speech mode enables the speech text box, its select and play buttons and
            // SpeechCheck.
            AlarmAudioFormat.SoundAlarmType = SoundAlarmType.SpeechVoice;
            InitSoundRadio(SoundAlarmType.SpeechVoice);
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// 系统声音处理
        /// </summary>
        private void SystemSoundComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items are matched by their displayed content, which is used as the key into
            // SystemSoundTypes.
            var cobitem = SystemSoundComboBox.SelectedItem as ComboBoxItem;
            if (cobitem != null)
            {
                // The content text must be a key of SystemSoundTypes; the dictionary indexer
                // throws for a text that is not.
                var key = cobitem.Content.ToString();
                // Example: picking an item whose content is a key mapped to some SystemSoundType
                // stores that value on AlarmAudioFormat, then Save persists it.
                AlarmAudioFormat.SystemSound = _audioFormatViewModel.SystemSoundTypes[key];
                _audioFormatViewModel.Save();
            }
        }

        /// <summary>
        /// 获取系统声音检索
        /// </summary>
        private int GetSystemSoundIndex(SystemSoundType soundType)
        {
            // Position of the value among the dictionary's values; it matches the combo box index
            // only while the items are listed in the same order as those values. A value not
            // present gives -1, which leaves the combo box with no selection.
            var index = _audioFormatViewModel.SystemSoundTypes.Values.ToList().IndexOf(soundType);
            return index;
        }

        /// <summary>
        /// 播放系统声音
        /// </summary>
        private void SystemPlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Toggle: the flag is flipped before the call, and the Start/Complete events set it
            // again, so a click during playback always stops it.
            if (!_isplaySystemSound)
            {
                _isplaySystemSound = true;
                AlarmAudioFormat.PlaySystemSound();
            }
            else
            {
                _isplaySystemSound = false;
                AlarmAudioFormat.StopSystemSound();
            }
        }

        /// <summary>
        /// 文件选择器
        /// </summary>
        private void SoundSelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog gets a new AlarmAudioFormatViewModel over the current AlarmAudioFormat
            // and the shared AlarmHandleViewModel.
            var audioFormatViewModel = new AlarmAudioFormatViewModel(AlarmAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
            var soundFilesView = new SoundFilesView(audioFormatViewModel) { Owner = System.Windows.Application.Current.MainWindow };
            // Modal, so the line after it runs only once the dialog is closed.
            soundFilesView.ShowDialog();
            // Copies the file's resource name from AlarmAudioFormat back to the view model so the
            // text shown follows whatever the dialog left there.
            _audioFormatViewModel.ResourceName = AlarmAudioFormat.AudioFile.ResourceName;
        }

        /// <summary>
        /// InitSoundRadio
        /// </summary>
        /// <param name="soundAlarmType"></param>
        private void InitSoundRadio(SoundAlarmType soundAlarmType)
        {
            // Each case enables only the controls of its mode, checks its radio, and unchecks and
            // disables the check boxes of the other modes; the check box of the chosen mode is
            // enabled but its checked state is left as it was.
            switch (soundAlarmType)
            {
                //系统声音
                case SoundAlarmType.SystemSound:
                    // System sound: combo box, its play button and SystemSoundCheck on; file,
                    // speech and beep controls off.
                    SystemSoundComboBox.IsEnabled = true;
                    SystemPlayButton.IsEnabled = true;
                    SoundPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SystemRadio.IsChecked = true;
                    BeepPlayButton.IsEnabled = false;
                    AudioCheck.IsChecked = false;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    BeepCheck.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = true;
                    break;
                
                //语音
                case SoundAlarmType.SpeechVoice:
                    // Speech: text box, select and play buttons and SpeechCheck on; SpeechCheck
                    // keeps its current checked state.
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = true;
                    SpeechPlayButton.IsEnabled = true;
                    SpeechSelectButton.IsEnabled = true;
                    SpeechRadio.IsChecked = true;
                    BeepPlayButton.IsEnabled = false;
                    AudioCheck.IsChecked = false;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = true;
                    BeepCheck.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;
                    break;
                //音频文件
                case SoundAlarmType.SoundFile:
                    // Sound file: AudioCheck is enabled but not unchecked here, unlike the other
                    // modes.
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = true;
                    SoundSelectButton.IsEnabled = true;
                    SoundFileTextBox.IsEnabled = true;
                    SpeechTextBox.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SoundFileRadio.IsChecked = true;
                    BeepPlayButton.IsEnabled = false;
                    AudioCheck.IsEnabled = true;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    BeepCheck.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;
                    break;
                //蜂鸣器
                case SoundAlarmType.BeepSound:
                    // Beep: only BeepPlayButton and BeepCheck stay usable.
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;
                    BiRadio.IsChecked = true;
                    BeepPlayButton.IsEnabled = true;
                    AudioCheck.IsChecked = false;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    BeepCheck.IsEnabled = true;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;
                    break;
                //静默
                case SoundAlarmType.Silent:
                    // Silent: every control and check box is disabled and unchecked, and only
                    // SilentRadio is checked.
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;
                    SilentRadio.IsChecked = true;
                    BeepPlayButton.IsEnabled = false;
                    AudioCheck.IsChecked = false;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    BeepCheck.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;

                    break;

                // An unknown type disables and unchecks the same controls as Silent but checks no
                // radio, so the radio group keeps whatever it showed before.
                default:
                    SystemSoundComboBox.IsEnabled = false;
                    SystemPlayButton.IsEnabled = false;
                    SoundPlayButton.IsEnabled = false;
                    SpeechPlayButton.IsEnabled = false;
                    SoundSelectButton.IsEnabled = false;
                    SpeechSelectButton.IsEnabled = false;
                    SoundFileTextBox.IsEnabled = false;
                    SpeechTextBox.IsEnabled = false;
                    BeepPlayButton.IsEnabled = false;
                    AudioCheck.IsChecked = false;
                    AudioCheck.IsEnabled = false;
                    SpeechCheck.IsEnabled = false;
                    SpeechCheck.IsChecked = false;
                    BeepCheck.IsEnabled = false;
                    BeepCheck.IsChecked = false;
                    SystemSoundCheck.IsEnabled = false;
                    SystemSoundCheck.IsChecked = false;
                    break;
            }
        }

        /// <summary>
        ///   打开声音报警组内容对话框
        /// </summary>
        private void SelectAlarmGroup(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless a row of the group grid is selected and it is an
            // AudioAlarmGroupViewModel.
            var audioAlarmGroupViewMode = AlarmGroupItemsDatagrid.SelectedItem as AudioAlarmGroupViewModel;
            if (audioAlarmGroupViewMode != null)
            {
                // A fresh AlarmGroupsViewModel over the shared AlarmHandleViewModel is built for
                // the dialog, with an empty string as its second argument.
                var audioFormatViewModel = new AlarmGroupsViewModel(_audioFormatViewModel.AlarmHandleViewModel, "");
                var alarmGroupSingle = new AlarmGroupSingle(audioFormatViewModel, audioAlarmGroupViewMode)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                alarmGroupSingle.ShowDialog();              
                // Saved after the modal dialog closes, whatever the dialog did.
                _audioFormatViewModel.Save();
            }
       }

        /// <summary>
        /// True from the click or PlayFileStart until the next click or PlayFileComplete; decides
        /// whether SoundPlayButton plays or stops.
        /// </summary>
        private bool _isplayingFile;
        /// <summary>
        /// Same role for speech: true while SpeechPlayButton should stop rather than start.
        /// </summary>
        private bool _isplayingspeech;

        private void SoundPlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Flag flipped before the call so a Start event raised during the call leaves it true,
            // and a click while playing calls StopPlayer.
            if (!_isplayingFile)
            {
                _isplayingFile = true;
                AlarmAudioFormat.PlayAudioFile();
            }
            else
            {
                _isplayingFile = false;
                AlarmAudioFormat.StopPlayer();
            }
        }

        private void SpeechPlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!_isplayingspeech)
            {
                _isplayingspeech = true;
                // Leading and trailing spaces are trimmed from the text before it is spoken.
                AlarmAudioFormat.SpeechVoice(SpeechTextBox.Text.Trim());
            }
            else
            {
                _isplayingspeech = false;
                AlarmAudioFormat.StopSpeechVoice();
            }
        }

        private void SpeechSelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The speech content dialog edits the current AlarmAudioFormat through a new
            // AlarmAudioFormatViewModel.
            var audioViewModel = new AlarmAudioFormatViewModel(AlarmAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
            var audioFormatView = new AudioContentView(audioViewModel)
            {
                Owner = System.Windows.Application.Current.MainWindow
            };
            audioFormatView.ShowDialog();
            // Re-reads the speech text after the dialog, because the dialog may have changed what
            // GetSpeechContent returns.
            SpeechTextBox.Text = _audioFormatViewModel.GetSpeechContent();
        }


       
       


        /// <summary>
        ///  增加声音报警组
        /// </summary>
        private void AddButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commits any cell being edited so the pending value is not lost when the new row
                // is added and selected.
                AlarmGroupItemsDatagrid.CommitEdit();
                // The new group view model becomes the selected row; saving follows at once.
                AlarmGroupItemsDatagrid.SelectedItem = _audioFormatViewModel.CreateAudioAlarmGroupViewModel();
                _audioFormatViewModel.Save();
                AlarmGroupItemsDatagrid.Focus();

            }
            catch (Exception)
            {
                // Any failure while adding only redraws the grid items; the exception is not
                // reported.
                AlarmGroupItemsDatagrid.Items.Refresh();
            }
        }

        /// <summary>
        /// 删除声音报警组
        /// </summary>
        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {

                // Does nothing while the left mouse button is held down.
                if (Mouse.LeftButton == MouseButtonState.Pressed) return;
                // SelectedItems is in selection order, so the last entry is the item selected
                // last, not necessarily the lowest row.
                var audioAlarmGroupViewModels = AlarmGroupItemsDatagrid.SelectedItems.OfType<AudioAlarmGroupViewModel>()
                    .ToList();
                if (audioAlarmGroupViewModels.Count <= 0)

                {
                    return;
                }
                var index = AlarmGroupItemsDatagrid.Items.IndexOf(audioAlarmGroupViewModels[audioAlarmGroupViewModels.Count - 1]);
                // Example: rows 2, 3 and 4 selected top to bottom gives index 4 - 3 + 1 = 2, the
                // first deleted row, which after deletion holds the row that followed them.
                index = index - audioAlarmGroupViewModels.Count + 1;

                // The grid's own SelectedItems list is handed to the view model to remove.
                _audioFormatViewModel.DeleteAudioAlarmGroupViewModel(AlarmGroupItemsDatagrid.SelectedItems);
                _audioFormatViewModel.Save();
                // Clamped to the last remaining row: with 5 rows, deleting rows 3 and 4 gives
                // index 3, and 3 rows remain, so index becomes 2. An empty grid gives -1 and no
                // selection.
                index = index >= AlarmGroupItemsDatagrid.Items.Count ? AlarmGroupItemsDatagrid.Items.Count - 1 : index;
                AlarmGroupItemsDatagrid.SelectedItem = index >= 0 ? AlarmGroupItemsDatagrid.Items[index] : null;
                AlarmGroupItemsDatagrid.Focus();

            }
            catch (Exception)
            {
                // A failed delete only redraws the grid.
                AlarmGroupItemsDatagrid.Items.Refresh();
            }


        }

        private void AudioButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Edits the sound format of the selected alarm group; no selection does nothing.
            var itemsource = AlarmGroupItemsDatagrid.SelectedItem as AudioAlarmGroupViewModel;
            if (itemsource != null)
            {
                var audioFormatViewModel = new AlarmAudioFormatViewModel(itemsource.AlarmAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
                var audioFormatView = new AlarmAudioFormatView(audioFormatViewModel)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                audioFormatView.ShowDialog();
                // The result is written back to the row and its change notification raised; no
                // Save is called in this handler.
                itemsource.AlarmAudioFormat = audioFormatViewModel.AlarmAudioFormat;
                itemsource.RaiseAlarmAudioFormatChanged();
            }

        }






        /// <summary>
        /// AlarmLeveItemsDatagrid Select
        /// </summary>


        private void PriorityButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Same dialog flow as the group button, for the selected row of the priority grid.
            var itemsource = AlarmLeveItemsDatagrid.SelectedItem as AlarmPriorityViewModel;
            if (itemsource != null)
            {
                var audioFormatViewModel = new AlarmAudioFormatViewModel(itemsource.AlarmAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
                var audioFormatView = new AlarmAudioFormatView(audioFormatViewModel)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                audioFormatView.ShowDialog();
                itemsource.AlarmAudioFormat = audioFormatViewModel.AlarmAudioFormat;
                // Unlike the group button, the priority edit is saved before the change
                // notification is raised.
                _audioFormatViewModel.Save();
                itemsource.RaiseAlarmAudioFormatChanged();

            }
        }

        /// <summary>
        ///  AlarmTypeItemsDatagrid Select
        /// </summary>
        private void TypeButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Same flow for the selected alarm type row, also saved after the dialog.
            var itemsource = AlarmTypeItemsDatagrid.SelectedItem as AlarmTypeViewModel;
            if (itemsource != null)
            {
                var audioFormatViewModel = new AlarmAudioFormatViewModel(itemsource.AlarmAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
                var audioFormatView = new AlarmAudioFormatView(audioFormatViewModel)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                audioFormatView.ShowDialog();
                itemsource.AlarmAudioFormat = audioFormatViewModel.AlarmAudioFormat;
                _audioFormatViewModel.Save();
                itemsource.RaiseAlarmAudioFormatChanged();
            }
        }

        /// <summary>
        /// AlarmVariableDatagrid Select
        /// </summary>
        private void AlarmingButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Edits the sound used while the selected variable is alarming, through the loop
            // variant of the format dialog.
            var itemsource = AlarmVariableDatagrid.SelectedItem as AlarmVariableViewModel;
            if (itemsource != null)
            {
                var audioFormatViewModel = new AlarmAudioFormatViewModel(itemsource.AlarmingAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
                var audioFormatLoopView = new AlarmAudioFormatLoopView(audioFormatViewModel)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                audioFormatLoopView.ShowDialog();
                itemsource.AlarmingAudioFormat = audioFormatViewModel.AlarmAudioFormat;
                itemsource.RaiseAlarmingAlarmAudioFormatChanged();
            }
            // Outside the null check, so Save runs even when no variable row is selected.
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// Alarm Record AudioFormat
        /// </summary>
        private void RecoverButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Edits the selected variable's RecordAudioFormat, shown as its recovery sound,
            // through the same loop dialog.
            var itemsource = AlarmVariableDatagrid.SelectedItem as AlarmVariableViewModel;
            if (itemsource != null)
            {
                var audioFormatViewModel = new AlarmAudioFormatViewModel(itemsource.RecordAudioFormat, _audioFormatViewModel.AlarmHandleViewModel);
                var audioFormatLoopView = new AlarmAudioFormatLoopView(audioFormatViewModel)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                audioFormatLoopView.ShowDialog();
                itemsource.RecordAudioFormat = audioFormatViewModel.AlarmAudioFormat;
                // Raises the recovery change notification; Save below runs whether or not a row
                // was selected.
                itemsource.RaiseRecoverAlarmAudioFormatChanged();
            }
            _audioFormatViewModel.Save();
        }

        private void DeleteVariableButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {

                // Same guard and selection arithmetic as DeleteButton_OnClick, applied to the
                // variable grid.
                if (Mouse.LeftButton == MouseButtonState.Pressed) return;
                var alarmVariableViewModels = AlarmVariableDatagrid.SelectedItems.OfType<AlarmVariableViewModel>().ToList();
                if (alarmVariableViewModels.Count <= 0)
                {
                    return;
                }
                var index = AlarmVariableDatagrid.Items.IndexOf(alarmVariableViewModels[alarmVariableViewModels.Count - 1]);
                // Example: 2 variables selected with the last selected at row 5 gives index 4, the
                // row to select after removal.
                index = index - alarmVariableViewModels.Count + 1;

                _audioFormatViewModel.DeleteAlarmVariableViewModel(AlarmVariableDatagrid.SelectedItems);
                _audioFormatViewModel.Save();
                // Clamped to the remaining rows; an empty grid leaves nothing selected.
                index = index >= AlarmVariableDatagrid.Items.Count ? AlarmVariableDatagrid.Items.Count - 1 : index;
                AlarmVariableDatagrid.SelectedItem = index >= 0 ? AlarmVariableDatagrid.Items[index] : null;
                AlarmVariableDatagrid.Focus();

            }
            catch (Exception)
            {
                AlarmVariableDatagrid.Items.Refresh();
            }
        }

        private void AddVariableButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commits the current cell edit before a new variable row is created.
                AlarmVariableDatagrid.CommitEdit();
                var variableViewModel = _audioFormatViewModel.CreateAlarmVariableViewModel();
                // The new variable is selected and the grid focused before saving.
                AlarmVariableDatagrid.SelectedItem = variableViewModel;
                AlarmVariableDatagrid.Focus();
                _audioFormatViewModel.Save();
            }
            catch (Exception)
            {
                // A failed add only redraws the variable grid.
                AlarmVariableDatagrid.Items.Refresh();
            }
        }

        private void SelectVariableButton_OnClick(object sender, RoutedEventArgs e)
        {
            
            // May be null when no variable row is selected; it is passed on to the browser as is.
            var itemsource = AlarmVariableDatagrid.SelectedItem as AlarmVariableViewModel;

            _audioFormatViewModel.OpenAlarmVariableBrowser(itemsource, this);
              
        }

        private void FrameworkElement_OnUnloaded(object sender, RoutedEventArgs e)
        {
            
            // Saves whenever the control is unloaded, so edits not saved by a handler are still
            // written.
            _audioFormatViewModel.Save();
        }

        /// <summary>
        /// Detaches the file and speech playback handlers and the collection error handlers, then
        /// clears DataContext so the bindings stop reading the view model.
        /// </summary>
        public void Dispose()
        {

            AlarmAudioFormat.PlayFileStart -= AlarmAudioFormat_PlayFileStart;
            AlarmAudioFormat.PlayFileComplete -= AlarmAudioFormat_PlayFileComplete;
            AlarmAudioFormat.PlayAudioStart -= AlarmAudioFormat_PlayAudioStart;
            AlarmAudioFormat.PlayAudioComplete -= AlarmAudioFormat_PlayAudioComplete;
            // The field is readonly and set in the constructor; the check guards the collection
            // unsubscription only.
            if (_audioFormatViewModel != null)
            {
                _audioFormatViewModel.AlarmVariableViewModels.UpdateError -=
                AlarmVariableViewModels_UpdateError;
                _audioFormatViewModel.AudioAlarmGroupViewModels.UpdateError -=
                     AudioAlarmGroupViewModels_UpdateError;
            }
            DataContext = null;
        }

        private void AudioFormatView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Column widths depend on the rendered grids, so they are adjusted once the control
            // has loaded.
            UpdateLastColumnWidth();
        }

        /// <summary>
        /// Adjusts the last column of each of the four grids; also called when the control loads, a
        /// grid loads or the selection changes.
        /// </summary>
        public void UpdateLastColumnWidth()
        {
            DataGridCustomStyles.UpdateLastColumnWidth(AlarmGroupItemsDatagrid);
            DataGridCustomStyles.UpdateLastColumnWidth(AlarmVariableDatagrid);
            DataGridCustomStyles.UpdateLastColumnWidth(AlarmLeveItemsDatagrid);
            DataGridCustomStyles.UpdateLastColumnWidth(AlarmTypeItemsDatagrid);
        }
        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based row numbers: row index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        /// <summary>
        /// Recomputes the last column widths after a selection change.
        /// </summary>
        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateLastColumnWidth();
        }

        private void Datagrid_OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateLastColumnWidth();
        }

        private void AlarmGroupItemsDatagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorting of each grid is handled by DataGridCustomStyles.Sorting with that grid and
            // the event arguments.
            DataGridCustomStyles.Sorting(AlarmGroupItemsDatagrid, e);
        }

        private void AlarmLeveItemsDatagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(AlarmLeveItemsDatagrid, e);
        }

        private void AlarmTypeItemsDatagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(AlarmTypeItemsDatagrid, e);
        }

        private void AlarmVariableDatagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(AlarmVariableDatagrid, e);
        }

        private void BeepPlayButton_Click(object sender, RoutedEventArgs e)
        {

            // Toggle like the other play buttons: the first click beeps, the next calls StopBeep
            // unless PlayBeepComplete has already cleared the flag.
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
        /// True while the system sound plays, set by the click and PlaySystemSoundStart and cleared
        /// by the click and PlaySystemSoundComplete.
        /// </summary>
        private bool _isplaySystemSound = false;
        /// <summary>
        /// Same role for the beep button; false at start, so the first click beeps.
        /// </summary>
        private bool _isplayBeep = false;

    }
}
