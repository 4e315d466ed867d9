using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Helpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;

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
    }
}
