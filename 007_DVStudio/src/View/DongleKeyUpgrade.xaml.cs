using System.IO;
using System.Windows;
using DVStudio.Resources;
using Microsoft.Win32;
using SCADA.SafeLock;

namespace DVStudio.View
{
    /// <summary>
    /// Writes a licence upgrade file to the dongle.
    /// </summary>
    public partial class DongleKeyUpgrade : Window
    {
        public DongleKeyUpgrade()
        {
            InitializeComponent();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = Resource.DongleKeyUpgradeFilter };
            if (dialog.ShowDialog(this) == true)
            {
                FilePathBox.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Hands the file to the dongle library and tells the outcome; the window stays open on a refusal.
        /// </summary>
        private void Upgrade_Click(object sender, RoutedEventArgs e)
        {
            string file = FilePathBox.Text;
            if (string.IsNullOrWhiteSpace(file) || !File.Exists(file))
            {
                return;
            }
            if (VerifySafeLock.UpgradeDongle(file) == VerifyResult.Pass)
            {
                MessageBox.Show(this, Resource.DongleKeyUpgradeDone, Title);
                Close();
            }
            else
            {
                MessageBox.Show(this, Resource.DongleKeyUpgradeFailed, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
