
/*
 * Holds the current language file path in one static property shared process-wide.
 */
namespace LantaDex.HMI.Report
{
    public class GlobalLanguageReport
    {
        private static string currentLanguageFile;

        public static string CurrentLanguageFile
        {
            get { return currentLanguageFile; }
            set { currentLanguageFile = value; }
        }
    }
}
