using System.Windows;

namespace LantaDex.RTDB.DatabaseUI.Common.View
{
    /// <summary>
    /// Tells an error over the designer's main window.
    /// </summary>
    public static class ErrorMessageDialog
    {
        public static void ShowErrorMessage(string message)
        {
            var owner = Application.Current?.MainWindow;
            if (owner != null && owner.IsLoaded)
            {
                MessageBox.Show(owner, message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
