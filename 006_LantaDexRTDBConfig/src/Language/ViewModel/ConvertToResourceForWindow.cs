using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.CrossReferenceModel.ScriptHelper;
using DIAView.Common.Helpers.ResourceHelpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    /// <summary>
    /// Puts the plain texts of a part of the project (windows, panels, alarms...) into the
    /// multi-language resources: each text becomes a string resource, and the text is to be
    /// replaced by its resource form "@Res(guid)text".
    /// </summary>
    public static class ConvertToResourceForWindow
    {
        private const CrossRefType TextTypes = CrossRefType.MultiLanguageProperty | CrossRefType.Text | CrossRefType.TextResource;

        /// <summary>
        /// Adds a string resource per distinct plain text of the tree's multi-language terminals and
        /// gives, for each resource form, the places to write it; empty when the project has no
        /// resources.
        /// </summary>
        public static Dictionary<string, List<CrossRefInfo>> ExtractMultiLanguage(CrossRefModel model)
        {
            var result = new Dictionary<string, List<CrossRefInfo>>(StringComparer.Ordinal);
            var applet = ProjectManager.CreateInstance().CurrentProject?.ServerApplets["Resource"] as ResourceApplet;
            if (model == null || applet == null)
            {
                return result;
            }
            var byText = new Dictionary<string, string>(StringComparer.Ordinal);
            var newItems = new List<ResourceItem>();
            foreach (CrossRefModel terminal in model.GetTerminals())
            {
                string text = terminal.ModelInfo?.Text;
                var type = terminal.ModelInfo?.TypeInfo?.CrossRefType;
                if (string.IsNullOrEmpty(text) || text.IsResourceFormat() || type == null || (type.Value & TextTypes) == 0)
                {
                    continue;
                }
                string resourceForm;
                if (!byText.TryGetValue(text, out resourceForm))
                {
                    var item = new ResourceItem(ResourceType.String, Guid.NewGuid().ToString(), UniqueName(applet, newItems, text), text);
                    newItems.Add(item);
                    resourceForm = AnalyzeResourceHelper.GenerateResourceFormat(text, item.Guid);
                    byText.Add(text, resourceForm);
                    result.Add(resourceForm, new List<CrossRefInfo>());
                }
                var info = new ScriptInfo { Value = text, Index = 0, Length = text.Length, LineNum = 1, ColumnNum = 1, CurrentLine = text, TotalRows = 1 };
                result[resourceForm].Add(new CrossRefInfo(info, terminal));
            }
            if (newItems.Count > 0)
            {
                foreach (string culture in applet.Cultures.DefaultIfEmpty(applet.DefaultCulture))
                {
                    applet.RootGroup.AddCulture(culture);
                    foreach (var item in newItems)
                    {
                        applet.RootGroup.ResourceItmes[culture].Add(new ResourceItem(ResourceType.String, item.Guid, item.Name, item.Value) { CurrentCulture = culture });
                    }
                }
                applet.OnSave();
            }
            return result;
        }

        /// <summary>
        /// Extracts the texts of the part of the project at that path of the reference tree
        /// ("Project\MainWindow\A\W": the window W in the folder A of the windows) and writes their
        /// resource forms in place.
        /// </summary>
        public static void WindowToRessourceConverter(string path)
        {
            string[] segments = path.Split('\\');
            CrossRefModel node = CrossRefMap.Search();
            for (int i = 1; i < segments.Length && node != null; i++)
            {
                node = node.Children[segments[i]];
            }
            if (node == null)
            {
                return;
            }
            foreach (var pair in ExtractMultiLanguage(node))
            {
                CrossRefMap.Replace(pair.Value, pair.Key);
            }
        }

        private static string UniqueName(ResourceApplet applet, List<ResourceItem> added, string text)
        {
            string baseName = new string(text.Where(char.IsLetterOrDigit).Take(20).ToArray());
            if (baseName.Length == 0)
            {
                baseName = "Text";
            }
            var names = new HashSet<string>(applet.RootGroup.ResourceItmes.Values.SelectMany(c => c).Select(r => r.Name)
                .Concat(added.Select(r => r.Name)), StringComparer.OrdinalIgnoreCase);
            string name = baseName;
            for (int i = 1; names.Contains(name); i++)
            {
                name = baseName + i;
            }
            return name;
        }
    }
}
