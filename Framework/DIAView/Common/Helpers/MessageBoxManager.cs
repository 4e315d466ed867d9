using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Keeps the language of the program's standard dialogs (message boxes, file dialogs): the language set at
    /// start-up is the one a dialog opened between <see cref="BeginForSaveLanguage"/> and
    /// <see cref="EndForSaveLanguage"/> runs under.
    /// </summary>
    public static class MessageBoxManager
    {
        private static CultureInfo _language;
        private static readonly Stack<CultureInfo> Saved = new Stack<CultureInfo>();

        /// <summary>
        /// Takes the current UI language as the language of the dialogs.
        /// </summary>
        public static void InitLanguage()
        {
            _language = Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// Before a dialog opens: runs the thread under the dialogs' language, keeping the current one.
        /// </summary>
        public static void BeginForSaveLanguage()
        {
            lock (Saved)
            {
                Saved.Push(Thread.CurrentThread.CurrentUICulture);
            }
            if (_language != null)
            {
                Thread.CurrentThread.CurrentUICulture = _language;
            }
        }

        /// <summary>
        /// After the dialog closed: gives the thread back the language it had (nothing when none was kept).
        /// </summary>
        public static void EndForSaveLanguage()
        {
            lock (Saved)
            {
                if (Saved.Count > 0)
                {
                    Thread.CurrentThread.CurrentUICulture = Saved.Pop();
                }
            }
        }
    }
}
