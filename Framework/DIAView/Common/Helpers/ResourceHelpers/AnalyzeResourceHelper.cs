using System.Text.RegularExpressions;

namespace DIAView.Common.Helpers.ResourceHelpers
{
    /// <summary>
    /// Reads and writes resource expressions: a text that names a multi-language resource by its guid and
    /// carries its default content, "@Res(guid)content".
    /// </summary>
    public static class AnalyzeResourceHelper
    {
        private static readonly Regex ResourceRegex = new Regex(@"^@Res\(([0-9A-Fa-f\-]{36})\)(.*)$", RegexOptions.Singleline);

        /// <summary>
        /// The expression of the resource of that guid, with that default content.
        /// </summary>
        public static string GenerateResourceFormat(string value, string guid)
        {
            return "@Res(" + guid + ")" + (value ?? string.Empty);
        }

        /// <summary>
        /// Whether the text is a resource expression.
        /// </summary>
        public static bool IsResourceFormat(this string value)
        {
            return value != null && ResourceRegex.IsMatch(value);
        }

        /// <summary>
        /// The default content of a resource expression; any other text as it is.
        /// </summary>
        public static string GetDefaultContent(this string value)
        {
            if (value == null)
            {
                return null;
            }
            var match = ResourceRegex.Match(value);
            return match.Success ? match.Groups[2].Value : value;
        }

        /// <summary>
        /// The guid of a resource expression; null for any other text.
        /// </summary>
        public static string GetResourceGuid(string value)
        {
            if (value == null)
            {
                return null;
            }
            var match = ResourceRegex.Match(value);
            return match.Success ? match.Groups[1].Value : null;
        }
    }
}
