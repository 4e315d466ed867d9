using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using SCADA.RTDB.Framework;

namespace DIAView.Common.Helpers.ImageSelector
{
    /// <summary>
    /// Chooses an image: a file picked from the disk or a path or address typed in.
    /// </summary>
    public class UrlImageEditorDialog : Window
    {
        private bool _allowConvertToResource;

        private string _picked;

        private readonly TextBox _path = new TextBox { Margin = new Thickness(5), MinWidth = 300 };

        /// <summary>
        /// Opens on the given image; isImage tells whether it is set; isWebPath gives the value with
        /// forward slashes, as web pages write paths; allowConvertToResource lets the image become a resource.
        /// </summary>
        public UrlImageEditorDialog(string imagePath, bool isImage, bool isWebPath, bool allowConvertToResource)
        {
            IsWebPath = isWebPath;
            _allowConvertToResource = allowConvertToResource;
            Title = "Image";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _path.Text = isImage ? imagePath ?? string.Empty : string.Empty;

            var browse = new Button { Content = "...", Width = 30, Margin = new Thickness(5) };
            browse.Click += (sender, e) =>
            {
                var dialog = new OpenFileDialog { Filter = IsNeedIco ? "Icons|*.ico" : "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.ico|All files|*.*" };
                if (dialog.ShowDialog(this) == true)
                {
                    _path.Text = _picked = dialog.FileName;
                }
            };
            var ok = new Button { Content = "OK", Width = 75, Margin = new Thickness(5), IsDefault = true };
            ok.Click += (sender, e) =>
            {
                // A picked file is taken into the project's Image folder (replacing one of its name, as
                // the resource image selector does), and the value names it there.
                if (_picked != null && _path.Text == _picked)
                {
                    string imageDir = Path.Combine(ProjectManager.CreateInstance().CurrentProject.GetProjectDirectory(), "Image");
                    string file = Path.Combine(imageDir, Path.GetFileName(_picked));
                    Directory.CreateDirectory(imageDir);
                    if (!string.Equals(Path.GetFullPath(_picked), Path.GetFullPath(file), StringComparison.OrdinalIgnoreCase))
                    {
                        File.Copy(_picked, file, true);
                    }
                    _path.Text = "\\Image\\" + Path.GetFileName(_picked);
                }
                DialogResult = true;
            };
            var cancel = new Button { Content = "Cancel", Width = 75, Margin = new Thickness(5), IsCancel = true };

            var row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(_path);
            row.Children.Add(browse);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(row);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// Whether the value is written with forward slashes.
        /// </summary>
        public bool IsWebPath { get; }

        /// <summary>
        /// Whether the image may become a resource.
        /// </summary>
        public bool AllowConvertToResource
        {
            get { return _allowConvertToResource; }
        }

        /// <summary>
        /// The image chosen.
        /// </summary>
        public string GetValue()
        {
            var path = _path.Text.Trim();
            return IsWebPath ? path.Replace("\\", "/") : path;
        }

        /// <summary>
        /// Whether only icon files may be chosen.
        /// </summary>
        public bool IsNeedIco { get; set; }

        /// <summary>
        /// The image chosen (as GetValue gives it).
        /// </summary>
        public string Url
        {
            get { return GetValue(); }
        }

        /// <summary>
        /// Takes away the choice of turning the image into a resource.
        /// </summary>
        public void ClearConvertToResButtonClick()
        {
            _allowConvertToResource = false;
        }
    }
}
