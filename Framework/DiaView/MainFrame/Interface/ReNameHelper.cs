using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Helpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.WebHMI;
using SCADA.HMI.Windows.HMIFaceplate.Data;
using SCADA.HMI.Windows.HMIWindows;

namespace DiaView.MainFrame.Interface
{
    /// <summary>
    /// Checks the names given to windows, elements and other script-visible objects.
    /// </summary>
    public static class ReNameHelper
    {
        /// <summary>
        /// Why the name cannot be used; empty when it can.
        /// </summary>
        public static string InValidMessage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "The name is empty.";
            }
            if (!NameValidationHelper.IsValidIdentifierName(name))
            {
                return "The name may hold only letters, digits and underscores, and may not start with a digit.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Whether the name is a reserved word of the script language.
        /// </summary>
        public static bool IsContainKeyword(string name)
        {
            return NameValidationHelper.CheckIsKeyword(name);
        }

        /// <summary>
        /// The names of the current project's global script modules.
        /// </summary>
        public static List<string> GlobalScriptModule()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            var applet = project == null ? null : project.ServerApplets.Values.OfType<GlobalScriptApplet>().FirstOrDefault();
            return applet == null ? new List<string>() : applet.RootGroup.ModuleNames.ToList();
        }
    
        /// <summary>
        /// The current project's desktop HMI; null when it has none.
        /// </summary>
        public static HMIApplet GetHMIApplet()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            return project == null ? null : project.ServerApplets.Values.OfType<HMIApplet>().FirstOrDefault();
        }

        /// <summary>
        /// The current project's web HMI; null when it has none.
        /// </summary>
        public static WebHMIApplet GetWebHMIApplet()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            return project == null ? null : project.ServerApplets.Values.OfType<WebHMIApplet>().FirstOrDefault();
        }

        /// <summary>
        /// Whether an element of the panel may take that name: a valid name, no keyword and no
        /// other element of the panel of that name (ignoring case); message says why not.
        /// </summary>
        public static bool IsValidHMIElementName(string name, HMIPanel panel, out string message)
        {
            message = InValidMessage(name);
            if (!string.IsNullOrEmpty(message))
            {
                return false;
            }
            if (IsContainKeyword(name))
            {
                message = "The name is a reserved word.";
                return false;
            }
            if (panel != null && Descendants(panel).Any(e => string.Equals(e.Name, name, System.StringComparison.OrdinalIgnoreCase)))
            {
                message = "An element of the panel has that name.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether no panel template of the current project has that name (ignoring case).
        /// </summary>
        public static bool IsUniqueHMIFaceplateName(string name)
        {
            var data = FaceplateData.TryGet();
            return data == null || !Templates(data.Root).Any(c => string.Equals(c.Name, name, System.StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<FaceplateConfig> Templates(FaceplateConfig config)
        {
            if (config == null)
            {
                yield break;
            }
            if (!config.IsDir())
            {
                yield return config;
            }
            foreach (var child in config.Children.SelectMany(Templates))
            {
                yield return child;
            }
        }

        private static IEnumerable<LantaDex.HMI.Core.HMI.Core.HMIElement> Descendants(LantaDex.HMI.Core.HMI.Core.HMIElement parent)
        {
            var children = parent is HMIPanel ? ((HMIPanel)parent).Children
                : parent is SCADA.HMI.Windows.HMIGroups.HMIGroup ? ((SCADA.HMI.Windows.HMIGroups.HMIGroup)parent).Children : null;
            if (children == null)
            {
                yield break;
            }
            foreach (var element in children)
            {
                yield return element;
                foreach (var child in Descendants(element))
                {
                    yield return child;
                }
            }
        }
    }
}
