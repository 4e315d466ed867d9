using System.Collections.Generic;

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

        /// <summary>
        /// The text as the designer shows it: a resource ("@Res(guid)default") in the project's
        /// designer language, any other text as written.
        /// </summary>
        public static string DevGetResValue(string text)
        {
            if (!DIAView.Common.Helpers.ResourceHelpers.AnalyzeResourceHelper.IsResourceFormat(text))
            {
                return text;
            }
            var resources = DIAView.Common.Project.ProjectConfigManager.GetInstance<DIAView.Common.Interface.IResourceCommand>();
            return resources == null
                ? DIAView.Common.Helpers.ResourceHelpers.AnalyzeResourceHelper.GetDefaultContent(text)
                : resources.GetResourceValue(resources.GetDevCulture(), text);
        }

        /// <summary>
        /// The multi-language properties of each kind of element (the texts shown to the user).
        /// </summary>
        public static Dictionary<string, List<string>> ControlPropertyDic { get; } = new Dictionary<string, List<string>>
        {
            { "HMIText", new List<string> { "Text" } },
            { "HMILabel", new List<string> { "Text" } },
            { "HMIButton", new List<string> { "Content" } },
            { "HMICheckBox", new List<string> { "Content" } },
            { "HMIComboBox", new List<string> { "Text" } },
            { "HMITextBox", new List<string> { "Text" } },
            { "HMIWindow", new List<string> { "Title" } },
            { "HMIRtLineChart", new List<string> { "Header" } },
            { "HMIHtLineChart", new List<string> { "Header" } },
            { "HMITrendChart", new List<string> { "Header" } },
            { "HMIRtXyChart", new List<string> { "Header" } },
            { "HMIExtensionChart", new List<string> { "ChartHeader" } },
            { "HMIRtColumnChart", new List<string> { "ChartHeader" } },
            { "HMIHtColumnChart", new List<string> { "ChartHeader" } }
        };

        /// <summary>
        /// For each kind of element, the title key under which a property is shown (when it differs
        /// from the property's name).
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> ControlPropertyMapDic { get; } = new Dictionary<string, Dictionary<string, string>>
        {
            { "HMIButton", new Dictionary<string, string> { { "Content", "Text" } } },
            { "HMICheckBox", new Dictionary<string, string> { { "Content", "Text" } } }
        };
    }
}
