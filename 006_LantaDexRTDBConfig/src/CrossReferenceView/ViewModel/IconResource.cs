/*
 * Static lookup from a display type name to a relative image path used as a tree icon. VisualNode
 * looks keys up by DisplayType, and VisualObject.IconPath swaps a key for its path.
 */
using System;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel
{
    public class IconResource
    {
        /// <summary>
        /// Keys match case-sensitively under the default string comparer. Several keys share an
        /// image: "Folder" and "WindowFolder" both map to Folder.png, "Sound" reuses Alarm.png, and
        /// "Operation", "VariableRecordGroup" and "Variable" all use Variable.png. "Report" points
        /// to an .ico file rather than a .png. Callers check ContainsKey first, so a type without
        /// an entry simply gets no icon. The field is public, static and mutable, so any entry
        /// added at runtime changes every later lookup.
        /// </summary>
        public static Dictionary<string, string> ImagePathDictionary = new Dictionary<string, string>
        {
            {"UserScript", "../../Resources/Images/UserScript.png"},
            {"EventUserScript", "../../Resources/Images/ConditionalScript.png"},
            {"TimerUserScript", "../../Resources/Images/TimerScript.png"},
            {"WindowRoot", "../../Resources/Images/WindowGroup.png"},
            {"WindowFolder", "../../Resources/Images/Folder.png"},
            {"Folder", "../../Resources/Images/Folder.png"},
            {"Window", "../../Resources/Images/Window.png"},
            {"Recipe", "../../Resources/Images/recipe.png"},
            {"RecipeRoot", "../../Resources/Images/RecipeGroup.png"},
            {"VariableRecord", "../../Resources/Images/HistoryVariable.png"},
            {"Operation", "../../Resources/Images/Variable.png"},
            {"OperationRoot", "../../Resources/Images/OperatingVariables.png"},
            {"VariableRecordGroup", "../../Resources/Images/Variable.png"},
            {"IO", "../../Resources/Images/io.png"},
            {"IOServer", "../../Resources/Images/ioserver.png"},
            {"AlarmRoot", "../../Resources/Images/Alarm.png"},
            {"Alarm", "../../Resources/Images/AlarmGroup.png"},
            {"Project", "../../Resources/Images/ProjectView.png"},
            {"ReportRoot", "../../Resources/Images/ReportGroup.png"},
            {"Report", "../../Resources/Images/Report.ico"},
            {"Variable", "../../Resources/Images/Variable.png"},
            {"VariableRoot", "../../Resources/Images/VariableGroup.png"},
            {"YellowLight", "../../Resources/Images/Referenced.png"},
            {"GrayLight", "../../Resources/Images/NotReferenced.png"},
            {"Window1", "../../Resources/Images/window1.png"},
            {"Control", "../../Resources/Images/control.png"},
            {"SecurityArea", "../../Resources/Images/SecurityArea.png"},
            {"HistoryVariableRoot", "../../Resources/Images/History.png"},
            {"VariableGroupRecordRoot", "../../Resources/Images/HistoryGroups.png"},
            {"Animation", "../../Resources/Images/Animation.png"},
            {"Event", "../../Resources/Images/EventView.png"},
            {"Language", "../../Resources/Images/Language.png"},
            {"String", "../../Resources/Images/Text.png"},
            {"Image", "../../Resources/Images/Image.png"},
            {"Sound", "../../Resources/Images/Alarm.png"},
            {"GlobalScript", "../../Resources/Images/ScriptModule.png"},
            {"Module", "../../Resources/Images/Module.png"},
            {"WebWindow", "../../Resources/Images/Window.png"},
            {"StructVariable", "../../Resources/Images/StructVariablegROUP.png"},
            {"ElementGray", "../../Resources/Images/element-gray.png"},
            {"ElementLight", "../../Resources/Images/element-light.png"},
        };
    }
}
