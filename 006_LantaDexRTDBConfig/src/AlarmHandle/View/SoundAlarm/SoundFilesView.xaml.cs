/*
 * Lets the user pick, add, preview and remove the WAV files that an alarm's sound format can use,
 * working on a private copy of the alarm handle's resource file list. The constructor fills that
 * copy and the list box together, so entry i of _audioFiles is the name shown at list item i, and
 * add and delete keep the two in step. Each selection change rewrites the detail text and
 * immediately points AlarmAudioFormat.AudioFile at the selected file. Submit copies the working
 * list back and saves, cancel clears the chosen file, and closing the window in any way runs
 * Dispose, which stops playback.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    /// <summary>
    /// SoundFilesView.xaml 的交互逻辑
    /// </summary>
    public partial class SoundFilesView : Window, IDisposable
    {
        /// <summary>
        /// Owner of the shared ResourceFiles list; this view reads it at construction and writes it
        /// only on submit.
        /// </summary>
        private readonly AlarmHandleViewModel _alarmHandleViewModel;
        private readonly AlarmAudioFormatViewModel _alarmAudioFormatViewModel;
        /// <summary>
        /// Working copy changed by import and delete, and dropped unless submit copies it back.
        /// </summary>
        private readonly AudioFileCollection _audioFiles = new AudioFileCollection();

        /// <summary>
        /// AlarmAudioFormat must be assigned before InitListBox because ShowFileDetail writes the
        /// selected file into it, and InitializeComponent must run first so AudiosListBox exists.
        /// </summary>
        public SoundFilesView(AlarmAudioFormatViewModel alarmAudioFormatViewModel)
        {
            _alarmHandleViewModel = alarmAudioFormatViewModel.AlarmHandleViewModel;
            _alarmAudioFormatViewModel = alarmAudioFormatViewModel;
            AlarmAudioFormat = alarmAudioFormatViewModel.AlarmAudioFormat;
            InitializeComponent();
            this.InitListBox();
        }

        /// <summary>
        /// Copies each shared resource file into the working list and the list box in the same
        /// order, selecting the one whose ResourceName matches the format's current one. If several
        /// match, the last one wins, and with no match the first entry is selected.
        /// </summary>
        private void InitListBox()
        {
            var i = 0;
            foreach (var audioFile in this._alarmHandleViewModel.ResourceFiles)
            {
                this._audioFiles.Add(audioFile);
                this.AudiosListBox.Items.Add(audioFile.FileName);

                if (audioFile.ResourceName == this._alarmAudioFormatViewModel.ResourceName)
                {
                    this.AudiosListBox.SelectedItem = this.AudiosListBox.Items[i];
                }

                i++;
            }

            if (this.AudiosListBox.SelectedIndex < 0)
            {
                this.AudiosListBox.SelectedIndex = 0;
            }

            this.ShowFileDetail();
        }

        public AlarmAudioFormat AlarmAudioFormat { get; set; }

        /// <summary>
        /// Imports a WAV file by copying it into the project's Data\AudioFiles folder, overwriting
        /// any file of the same name, and gives it a generated unique resource name.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog
            {
                Filter = @"WAV files (*.WAV)|*.WAV",
                Multiselect = false,
                Title = Resource.Open
            };
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            var fileName = ofd.FileName;
            var fi = new FileInfo(fileName);
            var directory = CommonInstance.Project.GetProjectDirectory() + @"\Data\AudioFiles";
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var destFile = System.IO.Path.Combine(directory, fi.Name);
            fi.CopyTo(destFile, true);

            var audioFile = new AudioFile
            {
                FilePath = destFile,
                FileName = fi.Name,
                ResourceName = this.GetDefaultResourceName(),
                ModifyTime = fi.CreationTime
            };

            // Duplicates are matched by file name. A new name is appended and selected at Count -
            // 1, which is its index in both lists. An existing name keeps its entry and resource
            // name and is only selected, though its file on disk has already been overwritten by
            // the copy above.
            if (this._audioFiles.Find(n => n.FileName == audioFile.FileName) == null)
            {
                this._audioFiles.Add(audioFile);
                this.AudiosListBox.Items.Add(audioFile.FileName);
                this.AudiosListBox.SelectedIndex = this._audioFiles.Count - 1;
            }
            else
            {
                var file = this._audioFiles.Find(n => n.FileName == audioFile.FileName);
                this.AudiosListBox.SelectedIndex = this._audioFiles.IndexOf(file);
            }
            this.ShowFileDetail();
        }

        /// <summary>
        /// An empty basename falls back to the localized Resource.Sound text, and the result is
        /// trimmed, passed through ConverHelper.SpiltName and made unique against the working list.
        /// </summary>
        public string GetDefaultResourceName(string basename = "")
        {
            if (basename == "") basename = Resource.Sound;
            basename = basename.Trim();
            basename = ConverHelper.SpiltName(basename, "");
            return this.GenerateDefaultUniqueName(basename);
        }

        /// <summary>
        /// Appends 1, 2 and so on to the base until a name is free. For example, with base B and
        /// both B and B1 taken, B2 is returned.
        /// </summary>
        private string GenerateDefaultUniqueName(string baseName)
        {
            var testName = baseName;
            var i = 1;
            while (true)
            {
                if (IsUniqueUsername(testName))
                    return testName;
                testName = $"{baseName}{i}";
                i++;
            }
        }

        /// <summary>
        /// True when the working list's indexer has no entry for name, or that entry is the given
        /// file, so a file can keep its own name when checked against itself.
        /// </summary>
        internal bool IsUniqueUsername(string name, AudioFile file = null)
        {
            return this._audioFiles == null ||
                   this._audioFiles[name] == null ||
                   this._audioFiles[name] == file;
        }

        private void AudiosListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ShowFileDetail();
        }

        /// <summary>
        /// Looks up the selected name in the working list and shows its name, resource name, path,
        /// size and modify time separated by blank lines. It then makes that file the format's
        /// current audio file. Nothing changes when no item is selected or the name is not found.
        /// </summary>
        private void ShowFileDetail()
        {
            var AudiosListBoxSelectedItem = this.AudiosListBox.SelectedItem;
            if (AudiosListBoxSelectedItem != null)
            {
                var audioFileName = AudiosListBoxSelectedItem.ToString();

                var audioFile = this._audioFiles.Find(n => n.FileName == audioFileName);
                if (audioFile == null) return;
                var sb = new StringBuilder();
                sb.Append(Resource.FileName1);
                sb.Append(audioFile.FileName);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);

                sb.Append(Resource.ResourceName);
                sb.Append(audioFile.ResourceName);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);

                sb.Append(Resource.Location);
                sb.Append(audioFile.FilePath);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);

                sb.Append(Resource.Size);
                sb.Append(audioFile.Size);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);

                sb.Append(Resource.ModifyTime1);
                sb.Append(audioFile.ModifyTime);
                this.AudioTextBox.Text = sb.ToString();
                this.AlarmAudioFormat.AudioFile = audioFile;
            }
        }

        /// <summary>
        /// Play and stop act only when the current audio file has a path, so an empty placeholder
        /// file is never played.
        /// </summary>
        private void FilePlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.AlarmAudioFormat.AudioFile.FilePath))
            {
                this.AlarmAudioFormat.PlayAudioFile();
            }
        }

        private void StopPlayerButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.AlarmAudioFormat.AudioFile.FilePath))
            {
                this.AlarmAudioFormat.StopPlayer();
            }
        }

        /// <summary>
        /// Replaces the shared ResourceFiles contents with the working list, then resolves the
        /// selection against that list to set the format's file and resource name. With no
        /// selection and an empty list, the format gets an empty AudioFile and an empty resource
        /// name. With no selection but files left, the file set by the last selection stays.
        /// Playback stops before the save and close.
        /// </summary>
        private void SubmitButton_OnClick(object o, RoutedEventArgs e)
        {
            this._alarmHandleViewModel.ResourceFiles.Clear();
            foreach (var audioFile in this._audioFiles)
            {
                this._alarmHandleViewModel.ResourceFiles.Add(audioFile);
            }

            var AudiosListBoxSelectedItem = this.AudiosListBox.SelectedItem;
            if (AudiosListBoxSelectedItem != null)
            {
                var audioFileName = AudiosListBoxSelectedItem.ToString();

                var audioFile = this._alarmHandleViewModel.ResourceFiles.Find(n => n.FileName == audioFileName);
                if (audioFile != null)
                {
                    this.AlarmAudioFormat.AudioFile = audioFile;
                    this._alarmAudioFormatViewModel.ResourceName = audioFile.ResourceName;
                }
            }
            else if (this._alarmHandleViewModel.ResourceFiles.Count <= 0)
            {
                this.AlarmAudioFormat.AudioFile = new AudioFile();
                this._alarmAudioFormatViewModel.ResourceName = "";
            }

            if (!string.IsNullOrEmpty(this.AlarmAudioFormat.AudioFile.FilePath))
            {
                this.AlarmAudioFormat.StopPlayer();
            }
            this._alarmAudioFormatViewModel.Save();
            this.SoundFilesWindow.Close();
        }

        /// <summary>
        /// Cancel drops the working list, sets the format's file to null and empties the resource
        /// name without saving.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.AlarmAudioFormat.AudioFile?.FilePath))
            {
                this.AlarmAudioFormat.StopPlayer();
            }
            this.AlarmAudioFormat.AudioFile = null;

            this._alarmAudioFormatViewModel.ResourceName = "";
            this.SoundFilesWindow.Close();
        }

        /// <summary>
        /// Removes the selected file from both the working list and the list box at once so their
        /// indices stay aligned. The copied file on disk is left in place, and the shared list only
        /// loses the entry on submit.
        /// </summary>
        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            var AudiosListBoxSelectedItem = this.AudiosListBox.SelectedItem;
            if (AudiosListBoxSelectedItem != null)
            {
                var audioFileName = AudiosListBoxSelectedItem.ToString();

                var audioFile = this._audioFiles.Find(n => n.FileName == audioFileName);
                if (audioFile != null)
                {
                    this._audioFiles.Remove(audioFile);
                    this.AudiosListBox.Items.Remove(AudiosListBoxSelectedItem);
                }
                this.AudioTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Also runs from the Closed handler, so every way of closing stops playback and releases
        /// the data context.
        /// </summary>
        public void Dispose()
        {
            if (!string.IsNullOrEmpty(this.AlarmAudioFormat.AudioFile?.FilePath))
            {
                this.AlarmAudioFormat.StopPlayer();
            }
            DataContext = null;
        }

        private void SoundFilesView_OnClosed(object sender, EventArgs e)
        {
            this.Dispose();
        }
    }
}
