/*
 * Supplies lookup tables from variable type keys to display names, each built on first read.
 * VariableTypes holds the analog, digital and text types plus every structure type with at least
 * one element found in the current project's structure type applet. ElementVariableTypes holds
 * only the three basic types. Each table is built once, and assigning null to it makes the next
 * read rebuild it.
 */
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    public static class VariableType
    {

        private static ObservableDictionary<string, string> _variableTypes;
        public static ObservableDictionary<string, string> VariableTypes
        {
            get
            {
                // Built only once, so structure types added to the project afterwards stay out of
                // the table until it is set to null.
                if (_variableTypes == null)
                {
                    _variableTypes = new ObservableDictionary<string, string>();
                    _variableTypes.Clear();
                    _variableTypes.Add("AnalogVariable", Resource.Analog);
                    _variableTypes.Add("DigitalVariable", Resource.Digital);
                    _variableTypes.Add("TextVariable", Resource.Text);

                    ProjectManager projectManager = ProjectManager.CreateInstance();
                    // Adds the applet if the project lacks it, so that the lookup below always
                    // finds the key.
                    if (!projectManager.CurrentProject.ServerApplets.ContainsKey("StructVariableType"))
                        projectManager.CurrentProject.AddApplet("StructVariableType", "", false, false, false);
                    // If the applet is not a StructVariableTypeApplet, the cast gives null and
                    // only the three basic types are listed.
                    var appLet = projectManager.CurrentProject.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
                    if (appLet != null)
                    {

                        foreach (var type in appLet.StructVariableTypes.StructVariableTypes)
                        {
                            // Structure types with no elements are skipped; the ones kept use
                            // their name as both key and display text.
                            if (type.Elements.Count > 0)
                            {
                                _variableTypes.Add(type.Name, type.Name);
                            }
                        }
                    }
                }
                return _variableTypes;
            }
            set { _variableTypes = value; }
        }
        //再為字段類型和ReceptionIO類型重寫一個Dictionay v1.3
        private static Dictionary<string, string> _elementVariableTypes;
        public static Dictionary<string, string> ElementVariableTypes
        {
            get
            {
                // Holds no structure types, only the three basic kinds.
                if (_elementVariableTypes == null)
                {
                    _elementVariableTypes = new Dictionary<string, string>();
                    _elementVariableTypes.Add("AnalogVariable", Resource.Analog);
                    _elementVariableTypes.Add("DigitalVariable", Resource.Digital);
                    _elementVariableTypes.Add("TextVariable", Resource.Text);
                }
                return _elementVariableTypes;
            }
            set { _elementVariableTypes = value; }
        }
    }
}
