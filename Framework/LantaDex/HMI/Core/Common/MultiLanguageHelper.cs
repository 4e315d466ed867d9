namespace LantaDex.HMI.Core.Common
{
    /// <summary>
    /// Texts of the project that may stand for an entry of its language table.
    /// </summary>
    public static class MultiLanguageHelper
    {
        /// <summary>
        /// The culture name of the language the project is shown in.
        /// </summary>
        public static string CurrentLanguage { get; set; } = System.Globalization.CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// The text in the running language. No language table is loaded in this library, so the text is
        /// shown as it was written.
        /// </summary>
        public static string GetValueOrResource(string text)
        {
            return text;
        }
    }
}
