using Microsoft.VisualBasic;

namespace PackageGenerator.Utils
{
    /// <summary>
    /// Converts Chinese text between simplified and traditional characters (Windows' conversion).
    /// </summary>
    public static class ChineseStringConverter
    {
        private const int SimplifiedChineseLocale = 0x0804;

        public static string SimplifiedToTraditional(string text)
        {
            return Strings.StrConv(text, VbStrConv.TraditionalChinese, SimplifiedChineseLocale);
        }

        public static string TraditionalToSimplified(string text)
        {
            return Strings.StrConv(text, VbStrConv.SimplifiedChinese, SimplifiedChineseLocale);
        }
    }
}
