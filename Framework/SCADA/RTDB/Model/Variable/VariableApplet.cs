using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Variable
{
    /// <summary>
    /// The variables of a project, under the root group "Var", and the values given to bad-quality variables.
    /// </summary>
    public class VariableApplet : ServerApplet
    {
        public VariableApplet()
        {
            Context = new VariableAppletContext(this);
        }

        public VariableGroup RootGroup { get; set; } = new VariableGroup("Var");

        /// <summary>
        /// Every variable of the project, by absolute path (case ignored); made when asked.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, VariableBase> VariableMaps
        {
            get
            {
                var maps = new Dictionary<string, VariableBase>(StringComparer.OrdinalIgnoreCase);
                foreach (var variable in AllVariables(RootGroup))
                {
                    maps[variable.AbsolutePath] = variable;
                }
                return maps;
            }
        }

        /// <summary>
        /// Every variable of the project, by its unique identifier; made when asked.
        /// </summary>
        [JsonIgnore]
        public Dictionary<int, VariableBase> VariableMapsFromId
        {
            get
            {
                var maps = new Dictionary<int, VariableBase>();
                foreach (var variable in AllVariables(RootGroup))
                {
                    maps[variable.UniqueIdentifier] = variable;
                }
                return maps;
            }
        }

        private static IEnumerable<VariableBase> AllVariables(VariableGroup group)
        {
            foreach (var variable in group.ChildVariables)
            {
                yield return variable;
            }
            foreach (var child in group.ChildGroups)
            {
                foreach (var variable in AllVariables(child))
                {
                    yield return variable;
                }
            }
        }

        public VariableParam VariableParam { get; set; } = new VariableParam();

        /// <summary>
        /// The context the groups reach the applet through.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public VariableAppletContext Context { get; }

        /// <summary>
        /// Writes the applet (the bad-value settings with it).
        /// </summary>
        public void SaveParam()
        {
            OnSave();
        }

        protected internal override void OnLoaded()
        {
            RootGroup.VariableAppletContext = Context;
        }
    }

    /// <summary>
    /// The applet a variable group belongs to.
    /// </summary>
    public class VariableAppletContext
    {
        public VariableAppletContext(VariableApplet applet)
        {
            VariableApplet = applet;
        }

        public VariableApplet VariableApplet { get; }
    }

    /// <summary>
    /// What the runtime gives a variable whose value is bad: per type, the choice (1: keep the last value)
    /// and the value it stands for.
    /// </summary>
    public class VariableParam
    {
        public int AnalogEnum { get; set; } = 1;

        public int DigitEnum { get; set; } = 1;

        public int TextEnum { get; set; } = 1;

        public int AnalogValue { get; set; }

        public bool DigitValue { get; set; } = true;

        public string TextValue { get; set; } = string.Empty;
    }
}
