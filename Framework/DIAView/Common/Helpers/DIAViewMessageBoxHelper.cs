using System.Windows;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The designer's message boxes, over its main window unless another owner is given.
    /// </summary>
    public static class DIAViewMessageBoxHelper
    {
        private static MessageBoxResult Show(string message, string caption, MessageBoxButton buttons, MessageBoxImage image, Window owner)
        {
            owner = owner ?? Application.Current?.MainWindow;
            return owner != null && owner.IsLoaded
                ? MessageBox.Show(owner, message, caption ?? string.Empty, buttons, image)
                : MessageBox.Show(message, caption ?? string.Empty, buttons, image);
        }

        /// <summary>
        /// Tells something.
        /// </summary>
        public static void ShowMessageBox(string message, Window owner = null)
        {
            Show(message, null, MessageBoxButton.OK, MessageBoxImage.Information, owner);
        }

        /// <summary>
        /// Tells an error.
        /// </summary>
        public static void ShowErrorMessageBox(string message, Window owner = null)
        {
            Show(message, null, MessageBoxButton.OK, MessageBoxImage.Error, owner);
        }

        /// <summary>
        /// Asks; true for OK.
        /// </summary>
        public static bool ShowConfirmDialog(string message, Window owner = null)
        {
            return Show(message, null, MessageBoxButton.OKCancel, MessageBoxImage.Question, owner) == MessageBoxResult.OK;
        }

        /// <summary>
        /// Warns and asks yes or no (e.g. before deleting).
        /// </summary>
        public static MessageBoxResult ShowAlarmMessageBoxDialog(string message, string caption, Window owner = null)
        {
            return Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Warning, owner);
        }
    }
}
