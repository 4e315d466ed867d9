using System.Windows;

namespace LantaDex.HMI.Core.Common
{
    /// <summary>
    /// The designer's message boxes, by kind.
    /// </summary>
    public static class MessageBoxShow
    {
        private static MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxImage image)
        {
            var owner = Application.Current == null ? null : Application.Current.MainWindow;
            return owner != null && owner.IsVisible
                ? MessageBox.Show(owner, message, owner.Title, button, image)
                : MessageBox.Show(message, string.Empty, button, image);
        }

        public static void Error(string message)
        {
            Show(message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void Information(string message)
        {
            Show(message, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void Warning(string message)
        {
            Show(message, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// OK or Cancel.
        /// </summary>
        public static MessageBoxResult OkCancelResult(string message)
        {
            return Show(message, MessageBoxButton.OKCancel, MessageBoxImage.Question);
        }

        /// <summary>
        /// Yes or No.
        /// </summary>
        public static MessageBoxResult QuestionResult(string message)
        {
            return Show(message, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Yes or No, as a warning.
        /// </summary>
        public static MessageBoxResult WarningResult(string message)
        {
            return Show(message, MessageBoxButton.YesNo, MessageBoxImage.Warning);
        }
    }
}
