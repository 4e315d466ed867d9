using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DIAView.ElectronicSignature.FaceRecognition.Models;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace DIAView.ElectronicSignature.FaceRecognition
{
    /// <summary>
    /// Where a project keeps its users' ID photos and face model, and the settings face recognition runs with.
    /// </summary>
    public static class FaceRecognizeHelper
    {
        private static string _projectDirectory;

        private static FaceRecognitionConfig _config;

        /// <summary>
        /// Sets the project folder and the settings (<paramref name="isDesign"/> when the designer calls).
        /// </summary>
        public static void Init(string projectDirectory, FaceRecognitionConfig config, bool isDesign = false)
        {
            _projectDirectory = projectDirectory;
            _config = config;
        }

        /// <summary>
        /// The folder of the users' ID photos (and face model) of a project.
        /// </summary>
        public static string GetUserIdPhotoBaseDir(string projectDirectory)
        {
            return Path.Combine(projectDirectory ?? string.Empty, "UserIdPhoto");
        }

        /// <summary>
        /// Shows the face recognition settings and the users' ID photos; OK hands them to onSave, and the window
        /// closes when it accepts them. (The camera capture of the real library is a photo file picked here.)
        /// </summary>
        public static void ShowConfigWindow(Window owner, List<UserIdPhotoInfo> userIdPhotos, Func<BiometricsConfigViewModel, bool> onSave)
        {
            var viewModel = new BiometricsConfigViewModel(_config, userIdPhotos);
            var settings = viewModel.FaceRecognitionConfigViewModel;
            var grid = new Grid { Margin = new Thickness(5) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            foreach (var name in new[] { "EnableFaceRecognition", "VideoIndex", "VideoResolutionWidth", "VideoResolutionHeigh", "FacePhotoWidth", "FacePhotoHeight", "RecognitionThreshold", "EnableAliveTest", "AliveTestThreshold" })
            {
                int row = grid.RowDefinitions.Count;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                var label = new TextBlock { Text = name, Margin = new Thickness(0, 2, 8, 2) };
                FrameworkElement editor = name.StartsWith("Enable") ? (FrameworkElement)new CheckBox() : new TextBox();
                editor.SetBinding(name.StartsWith("Enable") ? CheckBox.IsCheckedProperty : TextBox.TextProperty, new Binding(name) { Source = settings, Mode = BindingMode.TwoWay });
                editor.Margin = new Thickness(0, 2, 0, 2);
                Grid.SetRow(label, row);
                Grid.SetRow(editor, row);
                Grid.SetColumn(editor, 1);
                grid.Children.Add(label);
                grid.Children.Add(editor);
            }
            var photos = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, IsReadOnly = true, ItemsSource = viewModel.FaceCollectViewModel.Photos, Height = 250 };
            photos.Columns.Add(new DataGridTextColumn { Header = "User", Binding = new Binding("UserName") });
            photos.Columns.Add(new DataGridTextColumn { Header = "Photo", Binding = new Binding("IdPhotoPath") });
            var choose = new Button { Content = "Photo...", Margin = new Thickness(0, 5, 5, 0) };
            choose.Click += (sender, e) =>
            {
                var user = photos.SelectedItem as UserIdPhotoInfo;
                var dialog = new OpenFileDialog { Filter = "Image (*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp" };
                if (user != null && dialog.ShowDialog() == true)
                {
                    viewModel.FaceCollectViewModel.SetPhoto(user, dialog.FileName);
                    photos.Items.Refresh();
                }
            };
            var clear = new Button { Content = "Clear", Margin = new Thickness(0, 5, 5, 0) };
            clear.Click += (sender, e) =>
            {
                var user = photos.SelectedItem as UserIdPhotoInfo;
                if (user != null)
                {
                    viewModel.FaceCollectViewModel.ClearPhoto(user);
                    photos.Items.Refresh();
                }
            };
            var window = new Window { Owner = owner, Title = "Biometrics", SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            var ok = new Button { Content = "OK", MinWidth = 75, IsDefault = true, Margin = new Thickness(0, 5, 5, 0) };
            ok.Click += (sender, e) =>
            {
                if (onSave == null || onSave(viewModel))
                {
                    window.DialogResult = true;
                }
            };
            var cancel = new Button { Content = "Cancel", MinWidth = 75, IsCancel = true, Margin = new Thickness(0, 5, 0, 0) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var button in new[] { choose, clear, ok, cancel })
            {
                buttons.Children.Add(button);
            }
            var right = new StackPanel { Margin = new Thickness(10, 5, 5, 5) };
            right.Children.Add(photos);
            right.Children.Add(buttons);
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(grid);
            panel.Children.Add(right);
            window.Content = panel;
            window.ShowDialog();
        }

        /// <summary>
        /// Takes away the photo folders of users not in userIds (users that were deleted).
        /// </summary>
        public static void ClearUserPhotoDir(string projectDirectory, List<int> userIds)
        {
            var baseDir = GetUserIdPhotoBaseDir(projectDirectory);
            if (!Directory.Exists(baseDir))
            {
                return;
            }
            foreach (var dir in Directory.GetDirectories(baseDir))
            {
                int id;
                if (int.TryParse(Path.GetFileName(dir), out id) && !userIds.Contains(id))
                {
                    Directory.Delete(dir, true);
                }
            }
        }

        /// <summary>
        /// Takes away the ID photos of the user.
        /// </summary>
        public static void ClearUserPhotoFile(string projectDirectory, int uniqueIdentifier)
        {
            var dir = Path.Combine(GetUserIdPhotoBaseDir(projectDirectory), Convert.ToString(uniqueIdentifier));
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Makes the user's ID photos those of srcBaseDir.
        /// </summary>
        public static void ResetUserPhotoFile(string projectDirectory, int uniqueIdentifier, string srcBaseDir)
        {
            ClearUserPhotoFile(projectDirectory, uniqueIdentifier);
            if (!Directory.Exists(srcBaseDir))
            {
                return;
            }
            var dir = Path.Combine(GetUserIdPhotoBaseDir(projectDirectory), Convert.ToString(uniqueIdentifier));
            Directory.CreateDirectory(dir);
            foreach (var file in Directory.GetFiles(srcBaseDir))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            }
        }

        /// <summary>
        /// Records which users have ID photos, for the face recognition of the runtime (FaceModel.json in the
        /// photo folder). The recognition engine itself is outside this suite.
        /// </summary>
        public static void UpdateTrainModel(string projectDirectory, List<UserIdPhotoInfo> changedIdPhotos, List<UserIdPhotoInfo> allUsers)
        {
            var dir = GetUserIdPhotoBaseDir(projectDirectory);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "FaceModel.json"), JsonConvert.SerializeObject(allUsers.Where(u => !u.IsDeleted).ToList(), Formatting.Indented));
        }
    }
}
