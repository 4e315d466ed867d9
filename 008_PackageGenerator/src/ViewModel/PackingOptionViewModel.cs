/*
 * Backs the packing-options dialog: it copies the shortcut name, icon, install folder and license
 * path from the main view model, previews the icon and license text, and lets the user change or
 * reset them. Empty values fall back to defaults: Program Files (x86), the bundled HMI.ico and the
 * license for the main window's current language. The view must assign RichTextBox and
 * ShortcutIconImage before Init or any icon or license change, because the loaders write into
 * them. Save and Close only set the dialog result, and the main window reads the properties back
 * when the result is true.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PackageGenerator.Utils;
using PackageGenerator.Service;
using PackageGenerator.Resources;
using FileUtils = PackageGenerator.Utils.FileUtils;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace PackageGenerator.ViewModel
{
    public class PackingOptionViewModel:ViewModelBase
    {
        private MainWindowViewModel mainWindowViewModel;
        private string _setupDir;
        private string _hmiRunShortcutIcon;
        private string _hmiRunShortcutName;
        private string _licenseFile;
        private bool _isPersistedSave;

        private ICommand saveCommand;
        private ICommand closeCommand;
        private ICommand resetCommand;
        private ICommand selectLicenseFileCommand;
        private ICommand selectShortcutIconCommand;

        /// <summary>
        /// Both defaults live under the WiX project folder; the license name follows the main
        /// window's language when it is read, so en gives License\license_en.rtf.
        /// </summary>
        private string DefaultShortcutIconFile => Path.Combine(PackageGenerator.Service.WixSetupGeneratorBase.WixProjectDir, "Images", "HMI.ico");
        private string DefaultLicenseFile => Path.Combine(PackageGenerator.Service.WixSetupGeneratorBase.WixProjectDir, "License", "license_" + mainWindowViewModel.SelectedLanguage.LanguageId + ".rtf");

        public RichTextBox RichTextBox { get; set; }
        public Image ShortcutIconImage { get; set; }
        public string ShortCutImageSource { get; set; }
        public string LanguageName => mainWindowViewModel.SelectedLanguage.LanguageText;

        private readonly string DefaultInstallDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        public string SetupDir
        {
            // Null or empty is replaced by the default, so after Save the main window always gets
            // a non-empty install folder back.
            get { return !string.IsNullOrEmpty(_setupDir) ? _setupDir : DefaultInstallDirectory; }
            set
            {
                if (string.Compare(_setupDir, value, ignoreCase: true) != 0)
                {
                    _setupDir = value;
                    RaisePropertyChanged("SetupDir");
                }
            }
        }
        public string HmiRunShortcutIcon
        {
            get { return !string.IsNullOrEmpty(_hmiRunShortcutIcon) ? _hmiRunShortcutIcon : DefaultShortcutIconFile; }
            // A real change reloads the preview image; this setter raises no property
            // notification.
            set
            {
                if (string.Compare(_hmiRunShortcutIcon, value, ignoreCase: true) != 0)
                {
                    _hmiRunShortcutIcon = value;
                    LoadShortcutImage();
                }
            }
        }
        public string HmiRunShortcutName
        {
            get { return _hmiRunShortcutName; }
            set
            {
                if (string.Compare(_hmiRunShortcutName, value, ignoreCase: true) != 0)
                {
                    _hmiRunShortcutName = value;
                    RaisePropertyChanged("HmiRunShortcutName");
                }
            }
        }

        public string LicenseFile
        {
            get { return !string.IsNullOrEmpty(_licenseFile) ? _licenseFile : DefaultLicenseFile; }
            // A new path is loaded straight into the rich text box, and the loader also copies a
            // custom license to the install cache.
            set
            {
                if (string.Compare(_licenseFile, value, ignoreCase: true) != 0)
                {
                    _licenseFile = value;
                    LoadLicenseFile();
                }
            }
        }
        public bool IsPersistedSave
        {
            get { return _isPersistedSave; }
            set
            {
                _isPersistedSave = value;
                RaisePropertyChanged("IsPersistedSave");
            }
        }

        /// <summary>
        /// Only the fields are set here, so the loaders in the setters do not run before the view
        /// has supplied its controls; Init does the first load.
        /// </summary>
        public PackingOptionViewModel(MainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;
            this._hmiRunShortcutName = mainWindowViewModel.HmiRunShortcutName;
            this._hmiRunShortcutIcon = mainWindowViewModel.HmiRunShortcutIcon;
            this._setupDir = mainWindowViewModel.SetupDir;
            this._licenseFile = mainWindowViewModel.LicenseFile;
        }

        public void Init()
        {
            LoadInstallDir();
            LoadShortcutImage();
            LoadLicenseFile();
        }

        private void LoadInstallDir()
        {

        }
        public void UseDefaultSetting()
        {
            ShortCutImageSource = DefaultShortcutIconFile;
        }

        private void LoadShortcutImage()
        {
            // The getter falls back to HMI.ico; a missing or invalid file gives an empty image.
            var bitmapImage = GetBitmapImage(this.HmiRunShortcutIcon);
            this.ShortcutIconImage.Source = bitmapImage;
        }

        /// <summary>
        /// Replaces the whole document of the rich text box, loading it as RTF when the extension
        /// is .rtf in any case and as plain text otherwise. A missing file shows an error and skips
        /// both the load and the copy.
        /// </summary>
        private void LoadLicenseFile()
        {
            var licenseFile = LicenseFile;
            var richTextBox = RichTextBox;
            if (string.IsNullOrEmpty(licenseFile))
                throw new ArgumentNullException();
            if (!File.Exists(licenseFile))
            {
                ShowErrorMessageBox(string.Format(Resource.PackingCheck_LicenseFileNotExist, licenseFile));
                return;
            }
            using (FileStream reader = File.OpenRead(licenseFile))
            {
                TextRange textRange = new TextRange(
                    richTextBox.Document.ContentStart,
                    richTextBox.Document.ContentEnd
                );
                string dataFormat = DataFormats.Text;
                if (string.Compare(Path.GetExtension(licenseFile), ".rtf", ignoreCase: true) == 0)
                    dataFormat = DataFormats.Rtf;
                textRange.Load(reader, dataFormat);
            }
            //if there is not preinstalled, copy file to WixEnclosure\InstallCache
            if (!LicenseFile.Equals(DefaultLicenseFile,StringComparison.OrdinalIgnoreCase))
            {
                var licenseFileName = Path.GetFileName(licenseFile);
                var backupFile = Path.Combine(mainWindowViewModel.DIAViewDir, @"WixEnclosure\InstallCache", mainWindowViewModel.ProjectName, licenseFileName);
                FileUtils.CopyFile(LicenseFile, backupFile, true);
            }
        }

        public ICommand SelectLicenseFileCommand
        {
            get
            {
                if (selectLicenseFileCommand == null)
                {
                    selectLicenseFileCommand = new RelayCommand(
                        param => this.SelectLicenseFile(param)
                    );
                }
                return this.selectLicenseFileCommand;
            }
        }
        public void SelectLicenseFile(object param)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                Filter = " *.rtf|*.rtf",
                CheckFileExists = true
            };

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LicenseFile = dlg.FileName;
            }
        }
        public ICommand SelectShortcutIconCommand
        {
            get
            {
                if (selectShortcutIconCommand == null)
                {
                    selectShortcutIconCommand = new RelayCommand(
                        param => this.SelectShortcutIcon(param)
                    );
                }
                return this.selectShortcutIconCommand;
            }
        }

        public void SelectShortcutIcon(object param)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                Filter = " *.ico|*.ico",
                CheckFileExists = true
            };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                IconHelper ico = new IconHelper();
                // The .ico filter only checks the extension; IconHelper checks the content, and a
                // rejected file leaves the current icon in place.
                if (!ico.IsIconFile(dlg.FileName))
                {
                    ShowErrorMessageBox(Resource.MainWindow_InvalidIcon);
                    return;
                }
                HmiRunShortcutIcon = dlg.FileName;

            }
        }
        #region command
        public BitmapImage GetBitmapImage(string imagePath)
        {
            //Load icon
            BitmapImage b = new BitmapImage();
            if (File.Exists(imagePath))
            {
                IconHelper h = new IconHelper();
                if (!h.IsIconFile(imagePath))
                {
                    return b;
                }
                b.BeginInit();
                // Reading all bytes first leaves the icon file unlocked; OnLoad decodes during
                // EndInit so the memory stream can be disposed afterwards, and Freeze makes the
                // image usable from other threads.
                b.CacheOption = BitmapCacheOption.OnLoad;
                using (Stream imageStreamSource = new MemoryStream(File.ReadAllBytes(imagePath)))
                {
                    b.StreamSource = imageStreamSource;
                    b.EndInit();
                    b.Freeze();
                }
            }
            return b;
        }

        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(
                        param => this.Save(param)
                    );
                }
                return this.saveCommand;
            }
        }
        /// <summary>
        /// Setting DialogResult closes the modal window; true tells OpenPackingOptionView to copy
        /// the values back.
        /// </summary>
        private void Save(object param)
        {
            OwnerWindow.DialogResult = true;
        }

        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand(
                        param => this.Close(param)
                    );
                }
                return this.closeCommand;
            }
        }
        private void Close(object param)
        {
            OwnerWindow.DialogResult = false;
        }

        public ICommand ResetCommand
        {
            get
            {
                if (resetCommand == null)
                {
                    resetCommand = new RelayCommand(
                        param => this.Reset(param)
                    );
                }
                return this.resetCommand;
            }
        }
        private void Reset(object param)
        {
            // The setters skip their loaders when the value matches ignoring case, so the explicit
            // loads at the end refresh both previews even when nothing changed.
            this.SetupDir = DefaultInstallDirectory;
            this.HmiRunShortcutIcon = DefaultShortcutIconFile;
            this.LicenseFile = DefaultLicenseFile;
            this.HmiRunShortcutName=mainWindowViewModel.ProjectName;
            LoadShortcutImage();
            LoadLicenseFile();
        }
        #endregion
    }

}
