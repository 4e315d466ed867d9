/*
 * Holds one static lookup that maps a control type name, such as "HMIRtXyChart", to the names of
 * that control's properties that hold expressions or value paths. The table is built once by a
 * collection initializer when the class is first used. The instance constructor does nothing, so
 * the data is reached only through the static field. Keys use the default string comparer, so they
 * are matched exactly and case-sensitively, and a type name that is not listed finds no entry.
 */
using System.Collections.Generic;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Search
{
    public class AdvanceControlDictionary
    {
        public AdvanceControlDictionary()
        {
        }

        /// <summary>
        /// Readonly fixes only the field's reference: entries can still be added, and the lists
        /// changed in place, and every reader would see those changes. Strings must be matched
        /// exactly as written. For example, HMIHtColumnChart lists plural names ending in "Exps",
        /// while HMIRtColumnChart lists the singular forms.
        /// </summary>
        public static readonly Dictionary<string, List<string>> AdvanceControlDic = new Dictionary<string, List<string>>()
        {
            {
                "HMIRtLineChart",
                new List<string>()
                {
                    "MaxLineVarExp",
                    "MinLineVarExp",
                    "VarExp"
                }
            },
            {
                "HMIRtXyChart",
                new List<string>()
                {
                    "MaxLineVarExp",
                    "MinLineVarExp",
                    "VarExp",
                    "VarExpY"
                }
            },
            {
                "HMIHtLineChart",
                new List<string>()
                {
                    "MaxLineVarExp",
                    "MinLineVarExp",
                    "VarExp"
                }
            },
            {
                "HMIRtPieChart3D",
                new List<string>()
                {
                    "ValuePath"
                }
            },
            {
                "HMICircleGauge",
                new List<string>()
                {
                    "CircleVarExpValue"
                }
            },
            {
                "HMILineGauge",
                new List<string>()
                {
                    "VarValueExpression"
                }
            },
            {
                "HMIHtColumnChart",
                new List<string>()
                {
                    "MaxLineVarExps",
                    "MinLineVarExps",
                    "ValuePath"
                }
            },
            {
                "HMIRtColumnChart",
                new List<string>()
                {
                    "MaxLineVarExp",
                    "MinLineVarExp",
                    "ValuePath"
                }
            },
            {
                "HMIRtPieChart",
                new List<string>()
                {
                    "ValuePath"
                }
            },
            {
                "HMIExtensionChart",
                new List<string>()
                {
                    "MaxLineVarExp",
                    "MinLineVarExp"
                }
            }
        };

    }
}
