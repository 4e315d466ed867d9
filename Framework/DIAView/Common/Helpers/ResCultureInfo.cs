using System.Collections.Generic;
using System.Globalization;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The cultures of the open project's multi-language resources, and those the system texts ship in.
    /// </summary>
    public static class ResCultureInfo
    {
        private static readonly Dictionary<string, CultureInfo> _cultureInfos = new Dictionary<string, CultureInfo>();

        /// <summary>
        /// The project's cultures, by name.
        /// </summary>
        public static Dictionary<string, CultureInfo> CultureInfos
        {
            get { return _cultureInfos; }
        }

        /// <summary>
        /// The cultures the system texts ship in (Chinese, traditional Chinese, English), by name.
        /// </summary>
        public static Dictionary<string, CultureInfo> SysResourceSupportCultureInfos { get; } = new Dictionary<string, CultureInfo>
        {
            { "zh-CN", new CultureInfo("zh-CN") },
            { "zh-CHT", new CultureInfo("zh-CHT") },
            { "en", new CultureInfo("en") }
        };

        /// <summary>
        /// Makes the project's cultures those named (unknown names are left out).
        /// </summary>
        public static void SetCultures(IEnumerable<string> names)
        {
            _cultureInfos.Clear();
            foreach (var name in names)
            {
                if (string.IsNullOrEmpty(name) || _cultureInfos.ContainsKey(name))
                {
                    continue;
                }
                try
                {
                    _cultureInfos.Add(name, new CultureInfo(name));
                }
                catch (CultureNotFoundException)
                {
                }
            }
        }
    }
}
