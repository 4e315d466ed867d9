using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;

namespace LantaDex.RTDB.Config.Language.View
{
    /// <summary>
    /// Picks a sound file for a sound resource; on OK the file is copied into the sound folder (when it is
    /// not there) and ValidPath names the copy.
    /// </summary>
    public class SoundSelector : Window
    {
        private readonly string _soundDir;
        private readonly TextBox _pathBox = new TextBox { IsReadOnly = true, MinWidth = 300, Margin = new Thickness(0, 0, 5, 0) };

        /// <summary>
        /// Creates the selector for the sound folder.
        /// </summary>
        public SoundSelector(string soundDir)
        {
            _soundDir = soundDir;
            Title = Resource.Sound;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var browse = new Button { Content = "...", MinWidth = 30 };
            browse.Click += Browse_Click;
            var ok = new Button { Content = Resource.OK, MinWidth = 75, Margin = new Thickness(0, 0, 5, 0), IsDefault = true };
            ok.Click += Ok_Click;
            var cancel = new Button { Content = Resource.Cancel, MinWidth = 75, IsCancel = true };

            var pathRow = new DockPanel { Margin = new Thickness(5) };
            DockPanel.SetDock(browse, Dock.Right);
            pathRow.Children.Add(browse);
            pathRow.Children.Add(_pathBox);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(5) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(pathRow);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// Whether a sound was chosen.
        /// </summary>
        public bool IsChanged { get; private set; }

        /// <summary>
        /// The chosen file, in the sound folder.
        /// </summary>
        public string ValidPath { get; private set; }

        /// <summary>
        /// Shows the sound of that path (a file name in the sound folder, or a full path).
        /// </summary>
        public void SetSoundPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            _pathBox.Text = Path.IsPathRooted(path) ? path : Path.Combine(_soundDir, path);
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = Resource.WaveFileFilter };
            if (dialog.ShowDialog(this) == true)
            {
                _pathBox.Text = dialog.FileName;
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            var source = _pathBox.Text;
            if (string.IsNullOrEmpty(source) || !File.Exists(source))
            {
                Close();
                return;
            }
            try
            {
                Directory.CreateDirectory(_soundDir);
                var target = Path.Combine(_soundDir, Path.GetFileName(source));
                if (!string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(source, target, true);
                }
                ValidPath = target;
                IsChanged = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            Close();
        }
    }
}
