/*
 * Holds a lazily built, replaceable map from variable type names to their localized display text
 * in Resource.
 */
using LantaDex.RTDB.Config.Resources;
using System.Collections.Generic;


namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
    /// <summary>
    /// 变量类型字典
    /// </summary>
    public static class VariableType
    {
        private static Dictionary<string, string> _variableTypes;
        /// <summary>
        /// 变量类型字典
        /// </summary>
        public static Dictionary<string, string> VariableTypes
        {
            get
            {
                // Built on first read; setting the property to null makes the next read rebuild
                // the three default entries.
                return _variableTypes ?? (_variableTypes = new Dictionary<string, string>
                 {
                        { "AnalogVariable", Resource.Analog },
                        { "DigitalVariable" , Resource.Digital },
                        { "TextVariable" , Resource.Text }
                 });
            }
            set
            {
                _variableTypes = value;
            }
        }
    }
}
