/*
 * Lets the user choose which alarm properties are spoken and in what order, listing only the
 * entries of the view model's AlarmPropertyFormats whose IsSpeech is set. The list is rebuilt from
 * that filter after loading, after each checkbox click and after each move. A LINQ query raises no
 * change notifications, so the list only shows new flags or order when it is rebuilt. Save asks
 * the view model to persist and then closes the window, and closing detaches the view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View
{
    /// <summary>
    /// AudioContentView.xaml 的交互逻辑
    /// </summary>
    public partial class AudioContentView : Window, IDisposable
    {
        private AlarmAudioFormatViewModel _audioFormatViewModel;

        public AudioContentView(AlarmAudioFormatViewModel audioFormatViewModel)
        {
            _audioFormatViewModel = audioFormatViewModel;
            this.DataContext = _audioFormatViewModel;
            InitializeComponent();
        }

        private void PropertyListBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            ReFrashItemSource();
        }

        private void CheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            ReFrashItemSource();
        }


        private void ReFrashItemSource()
        {
            // Each call builds a new query, and reassigning ItemsSource makes the list enumerate
            // it again against the current flags and order.
            PropertyListBox.ItemsSource = _audioFormatViewModel.AlarmPropertyFormats.Where(n => n.IsSpeech);
        }

        private void SaveButton_OnClick(object sender, RoutedEventArgs e)
        {
            _audioFormatViewModel.Save();
            Close();
        }

        private void UpButton_OnClick(object sender, RoutedEventArgs e)
        {
            var selected = PropertyListBox.SelectedItem as AlarmPropertyFormat;
            if (selected != null)
            {
                _audioFormatViewModel.Move(selected, true);
            }

            // The list is refreshed even when nothing was selected. Reselecting the same item
            // afterwards keeps it selected, so repeated clicks keep moving it.
            ReFrashItemSource();
            PropertyListBox.SelectedItem = selected;
        }

        private void DownButton_OnClick(object sender, RoutedEventArgs e)
        {
            var selected = PropertyListBox.SelectedItem as AlarmPropertyFormat;
            if (selected != null)
            {
                _audioFormatViewModel.Move(selected, false);
            }

            ReFrashItemSource();

            PropertyListBox.SelectedItem = selected;
        }

        public void Dispose()
        {
            // This only detaches the view model. It runs from the Closed handler.
            this.DataContext = null;
        }

        private void AudioContentView_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
