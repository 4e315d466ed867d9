/*
 * Sets the current thread's culture and UI culture, then reinitialises the message box language.
 * The language comes from the argument or, when that is empty, from the DefaultLanguage setting in
 * DVStudio.exe.config beside the executing assembly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace DIAView.Common.Helpers
{
    public class DefaultUiCultureSettingHelper
    {
        public static void SetDefaultUiCulture(string lan ="")
        {
            if (String.IsNullOrEmpty(lan))
            {
                lan = GetDevStudioLanguage();
            }

            // If neither source yields a name, the thread's culture is left unchanged.
            if (String.IsNullOrEmpty(lan))
            {
                return;
            }

            // GetCultureInfo throws CultureNotFoundException for an unknown name, and only the
            // calling thread is affected.
            CultureInfo language = CultureInfo.GetCultureInfo(lan);
          
            Thread.CurrentThread.CurrentCulture
                = Thread.CurrentThread.CurrentUICulture
                = language;
            DIAView.Common.Helpers.MessageBoxManager.InitLanguage();
        }

        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI; the path is unescaped so that characters such as spaces
                // ("%20") are restored before its folder is taken.
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        public static string GetDevStudioLanguage()
        {
            string dvsDir = AssemblyDirectory;
            string lang = "";
            string dvsConfigPath = Path.Combine(dvsDir, "DVStudio.exe.config");
            if (File.Exists(dvsConfigPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(dvsConfigPath);
                XmlNode node = doc.DocumentElement.SelectSingleNode("appSettings/add[@key=\"DefaultLanguage\"]");
                if (node != null)
                {
                    // The value is matched ignoring case and normalised to one of three names,
                    // e.g. "ZH-CN" becomes "zh-CN"; any other value leaves the result empty.
                    switch (node.Attributes["value"].Value.ToLower())
                    {
                        case "zh-cn":
                            lang = "zh-CN";
                            break;
                        case "zh-cht":
                            lang = "zh-CHT";
                            break;
                        case "en":
                            lang = "en";
                            break;
                        default:
                            break;
                    }
                }
            }

            return lang;
        }
    }
}
