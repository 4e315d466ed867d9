/*
 * Shows a topmost preview window for one image file. Assigning ImagePath drives it: the path is
 * resolved against ProjectPath, handed to ThrumbImage and shown, or the window is hidden.
 * ProjectPath is set in the constructor, before any ImagePath assignment.
 */
using LantaDex.RTDB.Config.Language.ViewModel;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.Language.View
{
    /// <summary>
    /// ThrumbWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ThrumbWindow : Window
    {
        private ThrumbImage _thrumbImage;
        public ThrumbImage ThrumbImage
        {
            get { return _thrumbImage ?? (_thrumbImage = new ThrumbImage()); }
            set { _thrumbImage = value; }
        }
        private string _imagePath;
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;

                // When disabled, the raw value is kept unresolved and the window hides.
                if(!IsEnable)
                {
                    Hide(); return;
                }

                // Example: "a.png" becomes ProjectPath\Image\a.png, while "\sub\a.png" counts as
                // rooted, so its backslashes are trimmed, giving ProjectPath\sub\a.png.
                if(!Path.IsPathRooted(_imagePath))
                    _imagePath = Path.Combine(ProjectPath, "Image", _imagePath);
                else if (_imagePath.StartsWith("\\"))
                    _imagePath = Path.Combine(ProjectPath, _imagePath.Trim('\\'));

                if (File.Exists(_imagePath))
                {
                    ThrumbImage.ThrumbImageSource = _imagePath;
                    this.Activate();
                    Show();
                }
                else
                {
                    ThrumbImage.ThrumbImageSource = "";
                    // A missing file leaves ImagePath empty, not the unresolved path.
                    _imagePath = "";
                    Hide();
                }
            }
        }

        public bool IsEnable { get; set; }

        public ThrumbWindow(string projectPath)
            :base()
        {
            InitializeComponent();

            ProjectPath = projectPath;

            // Bindings in the XAML resolve against this window, for example ThrumbImage.
            DataContext = this;
            IsEnable = true;
            Topmost = true;
        }

        public string ProjectPath { get; set; }
    }
}
