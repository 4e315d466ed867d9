using System.Configuration;

namespace LantaDex.HMI.ShapeLib.Helper
{
    /// <summary>
    /// The language the shape library shows its texts in.
    /// </summary>
    public static class XamlHelper
    {
        /// <summary>
        /// The language (zh-CN, zh-CHT or en); starts as the DefaultLanguage setting.
        /// </summary>
        public static string Language { get; set; } = ConfigurationManager.AppSettings["DefaultLanguage"] ?? "en";
    }
}
