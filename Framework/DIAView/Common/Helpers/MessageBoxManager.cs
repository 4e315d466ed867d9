using System.Globalization;
using System.Threading;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Labels the buttons of the message boxes in the suite's language.
    /// </summary>
    public static class MessageBoxManager
    {
        private static CultureInfo language = CultureInfo.InvariantCulture;

        /// <summary>
        /// Takes the calling thread's UI culture as the language of the message box buttons.
        /// </summary>
        public static void InitLanguage()
        {
            language = Thread.CurrentThread.CurrentUICulture;
        }
    }
}
