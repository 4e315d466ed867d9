/*
 * Maps node type keys, such as display types or cross-reference type names, to relative image
 * paths used as icons in the search result tree. The map is a public static dictionary, so lookups
 * need no instance, and TryGetValue on an unknown key yields a null path. Several keys share one
 * image, for example Folder and WindowFolder, or Variable, Operation and VariableRecordGroup.
 */
using System.Collections.Generic;

namespace DVStudio.WindowSearchAndReplace.Helper
{
    /// <summary>
    /// 图标路径
    /// </summary>
    public class IconResource
    {
        /// <summary>
        /// The constructor does nothing; every member is static.
        /// </summary>
        public IconResource() { }
        /// <summary>
        /// Keys use the default case-sensitive string comparer, so a lookup key must match the
        /// DisplayType or CrossRefType name exactly. The field is public and writable, so any code
        /// can add or replace entries.
        /// </summary>
        public static Dictionary<string, string> ImagePathDictionary = new Dictionary<string, string>
        {
            {"UserScript","../../../../Images/SearchReplace/UserScript.png" },
            {"EventUserScript","../../../../Images/SearchReplace/ConditionalScript.png" },
            {"TimerUserScript","../../../../Images/SearchReplace/TimerScript.png" },
            {"WindowRoot","../../../../Images/SearchReplace/WindowGroup.png" },
            {"WindowFolder","../../../../Images/SearchReplace/Folder.png" },
            {"Window","../../../../Images/SearchReplace/Window.png" },
            {"Recipe","../../../../Images/SearchReplace/recipe.png" },
            {"RecipeRoot","../../../../Images/SearchReplace/RecipeGroup.png" },
            {"VariableRecord","../../../../Images/SearchReplace/HistoryVariable.png" },
            {"Operation","../../../../Images/SearchReplace/Variable.png" },
            {"OperationRoot","../../../../Images/SearchReplace/OperatingVariables.png" },
            {"VariableRecordGroup","../../../../Images/SearchReplace/Variable.png" },
            {"IO","../../../../Images/SearchReplace/io.png" },
            {"IOServer","../../../../Images/SearchReplace/ioserver.png" },
            {"IOTag","../../../../Images/SearchReplace/iotag.ico" },
            {"AlarmRoot","../../../../Images/SearchReplace/Alarm.png" },
            {"Folder","../../../../Images/SearchReplace/Folder.png" },
            {"Alarm","../../../../Images/SearchReplace/AlarmGroup.png" },
            {"Project","../../../../Images/SearchReplace/ProjectView.png" },
            {"ReportRoot","../../../../Images/SearchReplace/ReportGroup.png" },
            {"Report","../../../../Images/SearchReplace/Report.ico" },
            {"Variable","../../../../Images/SearchReplace/Variable.png" },
            {"VariableRoot","../../../../Images/SearchReplace/VariableGroup.png" },
            {"YellowLight","../../../../Images/SearchReplace/Referenced.png" },
            {"GrayLight","../../../../Images/SearchReplace/NotReferenced.png" },
            {"Window1","../../../../Images/SearchReplace/window1.png" },
            {"HistoryVariableRoot","../../../../Images/SearchReplace/History.png" },
            {"VariableGroupRecordRoot","../../../../Images/SearchReplace/HistoryGroups.png" },
            { "GlobalScript","../../../../Images/TreeItem/ScriptModule.png" },

        };


    }
}
